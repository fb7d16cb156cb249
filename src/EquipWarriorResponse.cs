/// <summary>
/// Data holder for an equip warrior result: session id, success flag and error; New() returns a
/// default instance.
/// </summary>
public class EquipWarriorResponse
{
	[UnityEngine.NotRenamed]
	public string sessionId;

	[UnityEngine.NotRenamed]
	public bool success;

	[UnityEngine.NotRenamed]
	public HAMError error;

	[UnityEngine.NotRenamed]
	public static EquipWarriorResponse New()
	{
		return new EquipWarriorResponse();
	}
}
