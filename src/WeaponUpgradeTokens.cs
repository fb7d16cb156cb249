/*
 * Shows a weapon's level as five token clips set to on or off, with the first tokens lit up to the
 * level.
 */
using pumpkin.display;

public class WeaponUpgradeTokens : BUFAsset {
	private MovieClip token1;
	private MovieClip token2;
	private MovieClip token3;
	private MovieClip token4;
	private MovieClip token5;

	private MovieClip[] tokens;

	private const int MAX_TOKENS = 5;
	private int level = 0;

	public WeaponUpgradeTokens(MovieClip _display) : base(_display) {
		token1 = display.getChildByName<MovieClip>("mc_upgrade1");
		token2 = display.getChildByName<MovieClip>("mc_upgrade2");
		token3 = display.getChildByName<MovieClip>("mc_upgrade3");
		token4 = display.getChildByName<MovieClip>("mc_upgrade4");
		token5 = display.getChildByName<MovieClip>("mc_upgrade5");

		tokens = new MovieClip[]{token1,token2,token3,token4,token5};
	}

	/// <summary>
	/// At level 3, tokens 0 to 2 go to on and tokens 3 to 4 go to off. Any level of 5 or more turns
	/// all five on.
	/// </summary>
	public void SetLevel(int _level){
		level = _level;

		for(int i = 0; i < tokens.Length; i++){
			tokens[i].gotoAndStop(i < level ? "on" : "off");
		}
	}

	/// <summary>
	/// Clamps at MAX_TOKENS, so at level 5 it turns the last token on again.
	/// </summary>
	public void AddLevel(){
		level ++;
		if(level > MAX_TOKENS) level = MAX_TOKENS;

		tokens[level-1].gotoAndStop("on");
	}
}
