public interface IStartMenu
{
	void Init();
}
