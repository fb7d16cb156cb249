public interface IOtherInput
{
	bool GetInventoryInput();
	bool GetPauseInput();
}
