/// <summary>
/// Data holder for an equip weapon result: session id, success flag and error; New() returns a
/// default instance.
/// </summary>
public class EquipWeaponResponse
{
	[UnityEngine.NotRenamed]
	public string sessionId;

	[UnityEngine.NotRenamed]
	public bool success;

	[UnityEngine.NotRenamed]
	public HAMError error;

	[UnityEngine.NotRenamed]
	public static EquipWeaponResponse New()
	{
		return new EquipWeaponResponse();
	}
}
