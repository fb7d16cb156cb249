/*
 * Boots the game through its root and checks what the first screen rests on: Android with joystick
 * and screen-tap inputs, the local server address, and the start screen at startGame with a
 * localized login label.
 */
using pumpkin.display;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void BootThroughGameRootShowsTheLocalizedStartScreenWithTouchControls()
	{
		Host.Boot();

		Assert.Equal(GameConfig.PLATFORM.ANDROID, GameConfig.currentPlatform);
		Assert.IsType<VirtualJoystickMove>(Singletons.input.moveInput);
		Assert.IsType<ScreenTapAttack>(Singletons.input.attackInput);
		Assert.Equal("http://127.0.0.1:8085/app/", Configuration.GetConfig("Server", "Adresses"));
		MovieClip start = (MovieClip)Host.Find("view_StartScreen");
		Assert.NotNull(start);
		Assert.Equal("startGame", start.currentLabel);
		Assert.Equal(Localization.Localize("StartScreen", "btn_login"), ((pumpkin.text.TextField)Host.Find("btn_login.txt_label")).text);
	}
}
