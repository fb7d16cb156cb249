public interface IInventory
{
	void Init();
}
