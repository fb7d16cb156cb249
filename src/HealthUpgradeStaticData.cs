/// <summary>
/// Data record for a health upgrade component: its id and asset name; New() returns a default
/// instance.
/// </summary>
public class HealthUpgradeStaticData
{
	[UnityEngine.NotRenamed]
	public int componentId;

	[UnityEngine.NotRenamed]
	public string gameAsset;

	[UnityEngine.NotRenamed]
	public static HealthUpgradeStaticData New()
	{
		return new HealthUpgradeStaticData();
	}
}
