public class TokenUpgradeStaticData
{
    [UnityEngine.NotRenamedAttribute]
	public int componentId;
    [UnityEngine.NotRenamedAttribute]
	public string gameAsset;
	
	[UnityEngine.NotRenamedAttribute]
	public static TokenUpgradeStaticData New()
	{
		TokenUpgradeStaticData vResult = new TokenUpgradeStaticData() {
		};
		
		return vResult;
	}
}
