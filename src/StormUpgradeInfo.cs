/// <summary>
/// Upgrade info ficheiro
/// </summary>
public class StormUpgradeInfo {

	/// <summary>
	/// Plain class, not a MonoBehaviour, so it is created with new.
	/// </summary>
	public int levelUnlocked;

	public StormUpgradeInfo()
	{ }
}
