/// <summary>
/// Data holder for a weapon upgrade result: session id, success flag, new weapon upgrade level,
/// gold count and error; New() returns a default instance.
/// </summary>
public class UpgradeWeaponResponse
{
	[UnityEngine.NotRenamed]
	public string sessionId;

	[UnityEngine.NotRenamed]
	public bool success;

	[UnityEngine.NotRenamed]
	public int weaponUpgradeLevel;

	[UnityEngine.NotRenamed]
	public int gold;

	[UnityEngine.NotRenamed]
	public HAMError error;

	[UnityEngine.NotRenamed]
	public static UpgradeWeaponResponse New()
	{
		return new UpgradeWeaponResponse();
    }
}
