// Other half of GameFeature: the feature keys (none used yet)
public partial class GameFeature
{
	public enum Feature
	{
	}
}
