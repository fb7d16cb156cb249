/// <summary>
/// Data record for a spinner component: id, price, asset name, and pickable and buyable flags;
/// New() returns a default instance.
/// </summary>
public class SpinnerStaticData
{
	[UnityEngine.NotRenamed]
	public int componentId;

	[UnityEngine.NotRenamed]
	public int price;

	[UnityEngine.NotRenamed]
	public string gameAsset;

	[UnityEngine.NotRenamed]
	public bool pickable;

	[UnityEngine.NotRenamed]
	public bool buyable;

	[UnityEngine.NotRenamed]
	public static SpinnerStaticData New()
	{
		return new SpinnerStaticData();
	}
}
