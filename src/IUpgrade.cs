public interface IUpgrade
{
	void Init();
	void ShowWeaponUpgrade();
	void ShowWeaponAscension();
	void ShowArmorAscension();
}
