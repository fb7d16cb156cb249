/// <summary>
/// Data record for a warrior component: id, price, the ids of its basic weapon and spinner, an
/// asset name, and pickable and buyable flags; New() returns a default instance with both flags
/// false.
/// </summary>
public class BeyWarriorStaticData
{
	[UnityEngine.NotRenamed]
	public int componentId;

	[UnityEngine.NotRenamed]
	public int price;

	[UnityEngine.NotRenamed]
	public int basicWeaponId;

	[UnityEngine.NotRenamed]
	public int basicSpinnerId;

	[UnityEngine.NotRenamed]
	public string gameAsset;

	[UnityEngine.NotRenamed]
	public bool pickable;

	[UnityEngine.NotRenamed]
	public bool buyable;

	[UnityEngine.NotRenamed]
	public static BeyWarriorStaticData New()
	{
		return new BeyWarriorStaticData();
	}
}
