/*
 * Two facts check the shared string table and the JSON decoder: one loads the common English table
 * twice and looks keys up, the other decodes a save answer and a failed login into their types and
 * reads their fields back.
 */
using Xunit;

// The rules that every screen and every web answer rest on: the string table and the JSON decoding.
public class RulesTests
{
	[Fact]
	public void LocalizationReloadsItsTableAndFallsBackToTheKeyOrToNothing()
	{
		Localization.Init();
		Assert.True(Localization.LoadFile("xml/localization/en-us/common", "common", true));
		// Loading the same table a second time still reports success, so a reload over a table
		// already held is accepted.
		Assert.True(Localization.LoadFile("xml/localization/en-us/common", "common", true));

		Assert.Equal("OK", Localization.Localize("Login", "btn_ok"));
		Assert.Equal("OK", Localization.Localize("Login", "btn_ok", true, "common"));
		Assert.Equal("missingKey", Localization.Localize("Login", "missingKey"));
		// With false as the third argument, an absent key gives an empty string instead of the
		// key, and a present one keeps its placeholder unfilled.
		Assert.Equal(string.Empty, Localization.Localize("Login", "missingKeyTitle", false));
		Assert.Contains("{error}", Localization.Localize("Login", "loginFailedContent", false));
	}

	[Fact]
	public void JsonAnswersFillNestedFieldsAndLeaveAbsentOnesAlone()
	{
		// The gold arrives as the quoted string 1500 and still lands in an int field as 1500.
		UserProgression progression = BUFjson.Decode<UserProgression>(
			"{\"gold\":\"1500\",\"riftKeys\":[\"K1\"],\"saveGame\":{\"lastCheckPoint\":\"2-1\",\"finishedGame\":true," +
			"\"options\":{\"musicVolume\":40},\"weaponConfigs\":[{\"weaponId\":104,\"weaponUpgradeLevel\":2}]},\"error\":null}");

		Assert.Null(progression.error);
		Assert.Equal(1500, progression.gold);
		Assert.Equal(new[] { "K1" }, progression.riftKeys);
		Assert.Equal("2-1", progression.saveGame.lastCheckPoint);
		Assert.True(progression.saveGame.finishedGame);
		Assert.Equal(40, progression.saveGame.options.musicVolume);
		Assert.Equal(2, progression.saveGame.weaponConfigs[0].weaponUpgradeLevel);

		LoginData failed = BUFjson.Decode<LoginData>("{\"error\":{\"errorCode\":\"HAM002\",\"message\":\"Wrong password\"}}");
		// A field missing from the answer stays null.
		Assert.Null(failed.sessionId);
		Assert.Equal("[HAMError] [HAM002] 'Wrong password'", failed.error.ToString());
	}
}
