/// <summary>
/// Data holder for an armor ascension result: success flag, error, session id and gold count; New()
/// returns a default instance.
/// </summary>
public class ApplyArmorAscensionResponse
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
	public static ApplyArmorAscensionResponse New()
	{
		return new ApplyArmorAscensionResponse();
	}
}
