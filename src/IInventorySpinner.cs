public interface IInventorySpinner
{
	void Init();
}
