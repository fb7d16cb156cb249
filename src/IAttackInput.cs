/// <summary>
/// Attack input bound to a weapon by Init, then polled for attack and charge state.
/// </summary>
public interface IAttackInput
{
	void Init(BaseWeapon weapon);
	bool IsAttackTriggered();
	bool IsChargeTriggered();
	bool IsCharging();
	void OnUpdate();
}
