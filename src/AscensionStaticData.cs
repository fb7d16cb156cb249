/// <summary>
/// Data record for an ascension component: id, price, separate weapon and armor costs, and an asset
/// name; New() returns a default instance.
/// </summary>
public class AscensionStaticData
{
	[UnityEngine.NotRenamed]
	public int componentId;

	[UnityEngine.NotRenamed]
	public int price;

	[UnityEngine.NotRenamed]
	public int weaponCost;

	[UnityEngine.NotRenamed]
	public int armorCost;

	[UnityEngine.NotRenamed]
	public string gameAsset;

	[UnityEngine.NotRenamed]
	public static AscensionStaticData New()
	{
		return new AscensionStaticData();
	}
}
