public interface IInventoryArmor
{
	void Init();
}
