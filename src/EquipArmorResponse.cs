/// <summary>
/// Data holder for an equip armor result: session id, success flag and error; New() returns a
/// default instance.
/// </summary>
public class EquipArmorResponse
{
	[UnityEngine.NotRenamed]
	public string sessionId;

	[UnityEngine.NotRenamed]
	public bool success;

	[UnityEngine.NotRenamed]
	public HAMError error;

	[UnityEngine.NotRenamed]
	public static EquipArmorResponse New()
	{
		return new EquipArmorResponse();
	}
}
