/// <summary>
/// Storm-token upgrade entry with a component id and a game asset name, listed in
/// StaticData.stormTokenUpgrades.
/// </summary>
public class TokenUpgradeStaticData
{
    [UnityEngine.NotRenamedAttribute]
	public int componentId;
    [UnityEngine.NotRenamedAttribute]
	public string gameAsset;
	
	[UnityEngine.NotRenamedAttribute]
	public static TokenUpgradeStaticData New()
	{
		return new TokenUpgradeStaticData() {
		};
	}
}
