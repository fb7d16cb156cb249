/// <summary>
/// Effects and music volume settings as integers; New() returns both at zero.
/// </summary>
public class Option
{
	[UnityEngine.NotRenamed]
	public int fxVolume;

	[UnityEngine.NotRenamed]
	public int musicVolume;

	[UnityEngine.NotRenamed]
	public static Option New()
	{
		return new Option();
	}
}
