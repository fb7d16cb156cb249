public interface IShrineMenu
{
	void Init();
}
