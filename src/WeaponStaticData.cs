/// <summary>
/// Static entry for a weapon: component id, price, game asset name, and pickable and buyable flags.
/// StaticData lists these in weapons.
/// </summary>
public class WeaponStaticData
{
    [UnityEngine.NotRenamedAttribute]
	public int componentId;
    [UnityEngine.NotRenamedAttribute]
	public int price;
    [UnityEngine.NotRenamedAttribute]
	public string gameAsset;
    [UnityEngine.NotRenamedAttribute]
	public bool pickable;
    [UnityEngine.NotRenamedAttribute]
	public bool buyable;
	
	[UnityEngine.NotRenamedAttribute]
	public static WeaponStaticData New()
	{
		return new WeaponStaticData() {
		};
	}
}
