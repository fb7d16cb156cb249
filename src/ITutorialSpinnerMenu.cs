public interface ITutorialSpinnerMenu
{
	void Init();
}
