public interface IStore
{
	void Init(int _money);
}
