public interface IInventoryWeapon
{
	void Init();
}
