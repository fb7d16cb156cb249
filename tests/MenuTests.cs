/*
 * Exercises the start screen's prompts with no server. Host.Boot brings up the start screen,
 * Host.Click presses display objects by name, and the asserts read text fields, clip frames and
 * labels, and audio category volumes. Printed swaps Console.Out for a StringWriter around an
 * action, so tests can check the lines the game writes for opened pages and analytics calls.
 */
using System;
using System.IO;
using pumpkin.display;
using pumpkin.text;
using pumpkin.ui;
using Xunit;

// The start screen's prompts, offline: login form, options, redeem code, privacy policy.
public class MenuTests
{
	static string Text(string name)
	{
		return ((TextField)Host.Find(name)).text;
	}

	// What the game prints (opened pages, analytics calls) while the action runs.
	static string Printed(Action action)
	{
		// The old writer is restored in finally, so a failing assert inside the action still
		// leaves the console as it was.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	[Fact]
	public void LoginFormFillsItsFieldsShowsThePasswordAsDotsAndCloses()
	{
		Host.Boot();
		string printed = Printed(() => Host.Click("btn_login"));
		Assert.Contains("SetStatic(page, login)", printed);
		Assert.Contains("CallStatic(sendPageView)", printed);
		UserInputHelper.Type("mc_username.txt_label", "player1");
		UserInputHelper.Type("mc_password.txt_label", "secret");
		Host.Frames(0.5f);

		Assert.Equal("player1", Text("prompt_Login.mc_username.txt_label"));
		Assert.Equal("secret", Text("prompt_Login.mc_password.txt_label"));
		// Six characters were typed and the dots clip stands at frame 7.
		Assert.Equal(7, ((MovieClip)Host.Find("prompt_Login.mc_passwordDots")).currentFrame);
		// Turning on hide-password removes the dots clip from the prompt.
		Host.Click("tgl_hidePassword");
		Assert.Null(Host.Find("prompt_Login.mc_passwordDots"));
		Host.Click("btn_close");
		Assert.Null(Host.Find("prompt_Login"));
		Assert.NotNull(Host.Find("view_StartScreen.btn_login"));
	}

	[Fact]
	public void OptionsSlidersAndTogglesSetTheVolumesUntilClosed()
	{
		Host.Boot();
		Host.Click("btn_options");
		float music = AudioController.GetCategoryVolume("Music"), sfx = AudioController.GetCategoryVolume("SFX");

		// A click 30% along the music slider sets the Music volume to 0.3.
		Host.Click("obj_musicScroll", 0.3f);
		Assert.Equal(0.3f, AudioController.GetCategoryVolume("Music"));
		Host.Click("tgl_sfx");
		Assert.Equal(0f, AudioController.GetCategoryVolume("SFX"));
		Assert.Equal("off", ((MovieClip)Host.Find("tgl_sfx")).currentLabel);
		// Closing without OK puts back both volumes read when the prompt opened.
		Host.Click("btn_close");
		Assert.Null(Host.Find("prompt_Options"));
		Assert.Equal(music, AudioController.GetCategoryVolume("Music"));
		Assert.Equal(sfx, AudioController.GetCategoryVolume("SFX"));
	}

	[Fact]
	public void RedeemCodeWhileNotLoggedInShowsThePopup()
	{
		Host.Boot();
		Host.Click("btn_redeemCode");

		// When not logged in, redeem opens a cancel popup with the offline text instead of the
		// redeem prompt.
		Assert.Equal(Localization.Localize("StartScreen", "promocodeOffline"), Text("prompt_CancelPopup.mc_content.txt_label"));
		Assert.Null(Host.Find("prompt_RedeemCode"));
		Host.Click("btn_cancel");
		Assert.Null(Host.Find("prompt_CancelPopup"));
	}

	[Fact]
	public void PrivacyPolicyOpensItsPageOnlyOnYes()
	{
		Host.Boot();
		const string url = "http://www.privacy-portal.example/app_privacy.cfm";

		// The first pass answers no, and nothing printed may contain the page address.
		string printed = Printed(() => {
			Host.Click("btn_privacyPolicy");
			Assert.Equal(Localization.Localize("StartScreen", "message_privacyPolicy"), Text("prompt_YesNoPopup.mc_content.txt_label"));
			Host.Click("prompt_YesNoPopup.btn_no");
		});
		Assert.Null(Host.Find("prompt_YesNoPopup"));
		Assert.DoesNotContain(url, printed);
		printed = Printed(() => {
			Host.Click("btn_privacyPolicy");
			Host.Click("prompt_YesNoPopup.btn_yes");
		});
		Assert.Null(Host.Find("prompt_YesNoPopup"));
		Assert.Contains("[OpenURL] " + url, printed);
	}

	[Fact]
	public void LockedToggleIgnoresPresses()
	{
		Host.Boot();
		// A login prompt is put straight on the stage, so the toggle can be tested apart from the
		// start screen's own flow.
		MovieClip prompt = new MovieClip("60-Swf/GameLogin.swf:prompt_Login");
		MovieClipOverlayCameraBehaviour.instance.stage.addChild(prompt);
		AnimatedToggle toggle = new AnimatedToggle(prompt.getChildByName<MovieClip>("tgl_rememberMe"));
		toggle.SetOFF();
		toggle.SetLocked();
		Host.Click("tgl_rememberMe");
		Host.Frames(0.5f);
		// Still on frame 3 after the click, so the press did not change the locked toggle.
		Assert.Equal(3, toggle.display.currentFrame);
	}

	[Fact]
	public void WarriorSelectionFromTheStartOffersToStartTheGame()
	{
		Host.Boot();
		// Warrior 0 is unlocked before the selection menu is opened from the start.
		Singletons.inventory.UnlockBeywarrior(0, true);
		Singletons.menu.ShowWarriorMenuStart();
		Host.Frames(0.5f);
		Assert.Equal(Localization.Localize("WarriorSelection", "btn_startGame"), Text("obj_panelBeywarrior.btn_startGame.txt_label"));
	}
}
