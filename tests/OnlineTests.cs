/*
 * Runs the start screen's online paths against a local game server. OnlineServer starts
 * GameServerStandIn.GameServer on a background thread the first time Url is read, and the tests
 * use it two ways: directly through Post to create accounts and save data, and through the game's
 * UI. Start boots the game and points Singletons.webService at that server. Answers arrive in real
 * time, not in game frames, so the tests wait with Host.Until, which keeps stepping frames while
 * it polls. Accounts get distinct usernames from one shared counter.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using pumpkin.display;
using pumpkin.text;
using pumpkin.ui;
using UnityEngine;
using Xunit;

// The game server stand-in, started once per test run on a free loopback port.
public static class OnlineServer
{
	/// <summary>
	/// A single HttpClient serves every request.
	/// </summary>
	static readonly HttpClient client = new HttpClient();
	static string url;
	/// <summary>
	/// The counter starts at a random value from 1000 to 8999, so separate runs are unlikely to
	/// make the same usernames.
	/// </summary>
	static int accounts = new System.Random().Next(1000, 9000);

	public static string Url
	{
		get
		{
			// The server is started once; later reads reuse the stored address.
			if (url != null) return url;
			// Port 0 lets the system pick a free loopback port, which is read and then passed to
			// the server.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			new Thread(() => GameServerStandIn.GameServer.Main(new[] { port.ToString() })) { IsBackground = true }.Start();
			string address = "http://127.0.0.1:" + port + "/app/";
			// Polls every 50 ms for up to ten seconds. Any answer to getRegistrationInfo means the
			// server is up; a refused connection comes out of .Result as an AggregateException.
			for (DateTime end = DateTime.Now.AddSeconds(10); ; Thread.Sleep(50))
			{
				try { Send(address + "getRegistrationInfo"); return url = address; }
				catch (AggregateException) { Assert.True(DateTime.Now < end, "the game server did not start"); }
			}
		}
	}

	// Posts form fields (name, value, name, value...) to a web method; gives the JSON answer.
	public static string Post(string method, params string[] fields)
	{
		return Send(Url + method, fields);
	}

	static string Send(string address, params string[] fields)
	{
		List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
		// Fields are read in name/value pairs.
		for (int i = 0; i < fields.Length; i += 2) form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
		// Blocks on .Result, so a failed request throws AggregateException, which the retry loop
		// in Url catches.
		return client.PostAsync(address, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
	}

	// A new account on the server: its username; its session in `session`.
	public static string NewAccount(string password, out string session)
	{
		// The counter is padded to four digits, for example 1234 incremented to 1235 gives the
		// username IronKnight1235.
		string digits = Interlocked.Increment(ref accounts).ToString("0000");
		string answer = Post("register", "usernamePart1", "Iron", "usernamePart2", "Knight", "usernamePart3", digits, "password", password,
			"challengeQuestionId", "1", "challengeAnswer", "a", "secondChallengeQuestionId", "2", "secondChallengeAnswer", "b");
		// Reads sessionId from the register answer; GetProperty throws if the answer has none.
		session = JsonDocument.Parse(answer).RootElement.GetProperty("sessionId").GetString();
		return "IronKnight" + digits;
	}
}

// Jobs 2, 3, 6-9 and 11: the start screen's online paths, through the game's classes against the server stand-in.
public class OnlineTests
{
	// Starts the game (as example/ does) pointed at the test server.
	static void Start()
	{
		Host.Boot();
		// Init runs after Boot, so the booted game's web service targets the local server.
		Singletons.webService.Init(OnlineServer.Url);
	}

	// Lets real time pass while the frames run (for answers with nothing on screen to wait for).
	static void Wait(float seconds)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		// Until steps frames with 5 ms sleeps until the wall-clock time has passed, then adds half
		// a second of frames.
		Host.Until(() => DateTime.Now > end, "time");
	}

	static void Type(string name, string text)
	{
		UserInputHelper.Type(name, text);
		Host.Frames(0.1f);
	}

	static string Text(string name)
	{
		return ((TextField)Host.Find(name)).text;
	}

	static string StartLabel()
	{
		return ((MovieClip)Host.Find("view_StartScreen")).currentLabel;
	}

	static string PopupText()
	{
		// Waits for the popup, reads its text, then dismisses it so the form underneath can be
		// used again.
		Host.Until(() => Host.Find("prompt_CancelPopup") != null, "the popup");
		string text = Text("prompt_CancelPopup.mc_content.txt_label");
		Host.Click("prompt_CancelPopup.btn_cancel");
		return text;
	}

	static void LogIn(string username, string password)
	{
		Host.Click("btn_login");
		Type("mc_username.txt_label", username);
		Type("mc_password.txt_label", password);
		Host.Click("prompt_Login.btn_ok");
		// The login counts as done once the start screen leaves its startGame label.
		Host.Until(() => StartLabel() != "startGame", "the login");
	}

	static void Pick(string dropDown, int option)
	{
		Host.Click(dropDown);
		// Options in a drop-down are named by their index under obj_message.
		Host.Click("obj_message." + option);
		Host.Click("obj_message.btn_ok");
	}

	[Fact]
	public void RegisterFormRefusesBadFieldsThenRegistersAndLogsIn()
	{
		Start();
		Host.Click("btn_register");
		Wait(1f);
		Pick("mc_usernamePart1", 1);
		Pick("mc_usernamePart2", 2);
		// Three digits for the third part are refused with the four-digit message.
		Type("mc_usernamePart3.txt_label", "123");
		Type("mc_inputPassword.txt_label", "secret99");
		Type("mc_inputPasswordConfirmation.txt_label", "secret99");
		Host.Click("btn_next");
		Assert.Equal(Localization.Localize("Register", "need4DigitsMessage"), PopupText());
		// Four digits from the clock's ticks: ticks ending in 0042 give "0042".
		string digits = (DateTime.Now.Ticks % 10000).ToString("0000");
		Type("mc_usernamePart3.txt_label", digits);
		Type("mc_inputPasswordConfirmation.txt_label", "secret98");
		Host.Click("btn_next");
		Assert.Equal(Localization.Localize("Register", "passwordNotMatchErrorMessage"), PopupText());
		// Both refusals keep the form on its first page, without the register button.
		Assert.Equal(1, ((MovieClip)Host.Find("prompt_Register")).currentFrame);
		Assert.Null(Host.Find("prompt_Register.btn_register"));

		Type("mc_inputPasswordConfirmation.txt_label", "secret99");
		string username = Text("mc_usernamePart1.txt_label") + Text("mc_usernamePart2.txt_label") + digits;
		Host.Click("btn_next");
		// The second page appears only once the server has answered.
		Host.Until(() => ((MovieClip)Host.Find("prompt_Register")).currentFrame == 2, "the second page");
		Pick("mc_inputSecretQuestion1", 0);
		Pick("mc_inputSecretQuestion2", 0);
		Type("mc_inputAnswer1.txt_label", "Rex");
		Type("mc_inputAnswer2.txt_label", "blue");
		Host.Click("prompt_Register.btn_register");
		Host.Until(() => StartLabel() == "continue", "the registration");

		Assert.Equal("BlazeStriker" + digits, username);
		Assert.Equal(username, Singletons.userManager.username);
		Assert.Null(Host.Find("prompt_Register"));
		Assert.Null(Host.Find("btn_continue"));
	}

	[Fact]
	public void LoginShowsTheServersErrorThenLogsInAndIsRememberedAtTheNextStart()
	{
		string session, username = OnlineServer.NewAccount("secret99", out session);
		Start();
		Host.Click("btn_login");
		Type("mc_username.txt_label", username);
		Type("mc_password.txt_label", "wrong99");
		Host.Click("prompt_Login.btn_ok");
		// The localized text has its {error} placeholder replaced by the server's error.
		Assert.Equal(Localization.Localize("Login", "loginFailedContent").Replace("{error}", "Wrong password"), PopupText());
		Type("mc_username.txt_label", "");
		Host.Click("prompt_Login.btn_ok");
		Assert.Equal(Localization.Localize("Login", "loginFailedContent").Replace("{error}", "Unknown username"), PopupText());
		Assert.Equal("startGame", StartLabel());

		Type("mc_username.txt_label", username);
		Type("mc_password.txt_label", "secret99");
		Host.Click("tgl_rememberMe");
		Host.Click("prompt_Login.btn_ok");
		Host.Until(() => StartLabel() == "continue", "the login");
		Assert.Null(Host.Find("prompt_Login"));
		Assert.NotNull(Host.Find("btn_continue"));

		// Boot gives every start a new temporary prefs file, so the path is saved and set back
		// after the second start to read the remembered login.
		string prefs = PlayerPrefs.filePath;
		Start();
		PlayerPrefs.filePath = prefs;
		Host.Click("btn_login");
		Assert.Equal(username, Text("prompt_Login.mc_username.txt_label"));
		// Only the username is remembered; the password text must not appear in the prefs file.
		Assert.DoesNotContain("secret99", System.IO.File.ReadAllText(prefs));
		Assert.Equal("", Text("prompt_Login.mc_password.txt_label"));
		Assert.Equal("on", ((MovieClip)Host.Find("tgl_rememberMe")).currentLabel);
		Host.Click("prompt_Login.btn_ok");
		Host.Until(() => StartLabel() == "continue", "the login at the next start");
		Assert.Equal(username, Singletons.userManager.username);
	}

	[Fact]
	public void RedeemCodeGivesItsResultThenIsUsedAndUnknownCodesAreInvalid()
	{
		string session, username = OnlineServer.NewAccount("secret99", out session);
		Start();
		LogIn(username, "secret99");
		Host.Click("btn_redeemCode");
		Type("mc_inputField.txt_label", "6698-7654-321");
		Host.Click("prompt_RedeemCode.btn_redeemCode");
		Host.Until(() => Host.Find("prompt_YesNoPopup") != null, "the rift popup");
		Assert.Equal(Localization.Localize("Promocode", "redeem_success"), Text("mc_description.txt_label"));
		Assert.Contains("RIFT-SAMPLE-0001", Singletons.inventory.SecretKey);
		Host.Click("prompt_YesNoPopup.btn_no");

		Host.Click("btn_redeemCode");
		// The same digits without dashes are answered as the already used code.
		Type("mc_inputField.txt_label", "66987654321");
		Host.Click("prompt_RedeemCode.btn_redeemCode");
		Host.Until(() => Text("mc_description.txt_label") != "", "the second answer");
		Assert.Equal(Localization.Localize("Promocode", "redeem_failure_used"), Text("mc_description.txt_label"));
		Type("mc_inputField.txt_label", "12121212121");
		Host.Click("prompt_RedeemCode.btn_redeemCode");
		// Waits for the text to change from the previous answer, because the field is not empty
		// between tries.
		Host.Until(() => Text("mc_description.txt_label") != Localization.Localize("Promocode", "redeem_failure_used"), "the third answer");
		Assert.Equal(Localization.Localize("Promocode", "redeem_failure_invalid"), Text("mc_description.txt_label"));
		Assert.Single(Singletons.inventory.SecretKey);
	}

	[Fact]
	public void ContinueNewGameAndNewGamePlusAskForTheirLevel()
	{
		string session, username = OnlineServer.NewAccount("secret99", out session);
		// Save data posted straight to the server: 500 gold and checkpoint 2-1, which Continue
		// turns into Level_02.
		string shrine = "{\"gold\":500,\"lastCheckPoint\":\"2-1\",\"currentHealth\":100,\"stormToken\":1}";
		OnlineServer.Post("shrineUpdate", "sessionId", session, "data", shrine);
		Start();
		LogIn(username, "secret99");
		Host.Click("btn_continue");
		Host.Until(() => Application.loadedLevelName == "Level_02", "the saved level");

		// the guest's try-game prompt answered no and the registration cancelled first
		Start();
		Host.Click("btn_newGame");
		Host.Click("btn_no");
		Host.Click("btn_register");
		Host.Click("prompt_Register.btn_close");
		LogIn(username, "secret99");
		Assert.Equal(500, Singletons.inventory.currentMoney);
		Assert.NotNull(Host.Find("btn_continue"));
		Host.Click("btn_newGame");
		Assert.Equal("confirmation", StartLabel());
		// UserInputHelper.Click is used without Host's half second of frames, so the SceneLoader
		// is still loaded when checked.
		UserInputHelper.Click("btn_yes");
		Host.Frames(0.1f);
		Assert.Equal("SceneLoader", Application.loadedLevelName);
		Host.Until(() => Application.loadedLevelName == "Level_01", "the first level");
		// A new game clears the money and the checkpoint.
		Assert.Equal(0, Singletons.inventory.currentMoney);
		Assert.Equal("", Singletons.userManager.saveGame.lastCheckPoint);

		OnlineServer.Post("shrineUpdate", "sessionId", session, "data", shrine);
		// finishGame marks the save finished, so the start screen offers new game plus, which
		// keeps the 500 gold and clears finishedGame.
		OnlineServer.Post("finishGame", "sessionId", session);
		Start();
		LogIn(username, "secret99");
		Assert.Equal("continueNewGamePlus", StartLabel());
		Host.Click("btn_newGamePlus");
		Host.Click("btn_yes");
		Host.Until(() => Application.loadedLevelName == "Level_01", "the first level");
		Assert.False(Singletons.userManager.saveGame.finishedGame);
		Assert.Equal(500, Singletons.inventory.currentMoney);
	}

	[Fact]
	public void WebSiteLoginAsksTheSitesServerForTheProgression()
	{
		string session, username = OnlineServer.NewAccount("secret99", out session);
		Host.Boot();
		// The login string holds four parts split by '|': locale, the server's base address
		// without /app/, username and session.
		Singletons.userManager.OnLoginWebSite("en-us|" + OnlineServer.Url.Replace("/app/", "") + "|" + username + "|" + session);
		Host.Until(() => Singletons.userManager.progression != null, "the progression");
		Assert.Null(Singletons.userManager.progression.error);
		Assert.NotNull(Singletons.userManager.saveGame);
	}

	[Fact]
	public void NewGameAndNewGamePlusRefusedByTheServerAnswerTheirCaller()
	{
		Start();
		// A session the server does not know: both calls must still answer their callback, with a
		// failure.
		Singletons.userManager.sessionId = "expired";
		WebServiceInfo newGame = null, newGamePlus = null;
		Singletons.userManager.StartNewGame(info => newGame = info);
		Host.Until(() => newGame != null, "the new game's answer");
		Singletons.userManager.StartNewGamePlus(info => newGamePlus = info);
		Host.Until(() => newGamePlus != null, "the new game plus's answer");
		Assert.False(newGame.isSuccess || newGamePlus.isSuccess);
		Assert.Contains("Invalid session", newGame.error + newGamePlus.error);
	}

	[Fact]
	public void OptionsSavedWithOkComeBackAtTheNextLogin()
	{
		string session, username = OnlineServer.NewAccount("secret99", out session);
		Start();
		LogIn(username, "secret99");
		Host.Click("btn_options");
		Host.Click("obj_musicScroll", 0.3f);
		Host.Click("obj_fxScroll", 0.6f);
		float music = AudioController.GetCategoryVolume("Music"), sfx = AudioController.GetCategoryVolume("SFX");
		Assert.InRange(music, 0.2f, 0.4f);
		Host.Click("prompt_Options.btn_ok");
		// Polls the server until the saved progression no longer reports a musicVolume of 100.
		Host.Until(() => !OnlineServer.Post("getUserProgression", "sessionId", session).Contains("\"musicVolume\":100"), "the saved options");

		Start();
		// Before any login, the music volume is back at full.
		Assert.Equal(1f, AudioController.GetCategoryVolume("Music"));
		LogIn(username, "secret99");
		// the game sends and restores whole percents, cut down
		Assert.InRange(AudioController.GetCategoryVolume("Music"), music - 0.011f, music + 0.001f);
		Assert.InRange(AudioController.GetCategoryVolume("SFX"), sfx - 0.011f, sfx + 0.001f);
	}
}
