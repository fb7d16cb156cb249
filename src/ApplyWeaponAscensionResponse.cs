/// <summary>
/// Data holder for a weapon ascension result: success flag, error, session id and gold count; New()
/// returns a default instance.
/// </summary>
public class ApplyWeaponAscensionResponse
{
	[UnityEngine.NotRenamed]
	public bool success;

	[UnityEngine.NotRenamed]
	public HAMError error;

	[UnityEngine.NotRenamed]
	public string sessionId;

	[UnityEngine.NotRenamed]
	public int gold;

	[UnityEngine.NotRenamed]
	public static ApplyWeaponAscensionResponse New()
	{
		return new ApplyWeaponAscensionResponse();
    }
}
