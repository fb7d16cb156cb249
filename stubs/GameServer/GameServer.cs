// Stand-in for the BeyWarrior game web server: serves the client's web methods (EWebService) on
// http://127.0.0.1:<port>/app/<method>, form-urlencoded POST in, JSON in the shapes of the response classes of src/ out,
// errors as {"error":{"errorCode":"HAMxxx","message":"..."}}. Accounts, sessions and progress live in memory.
// Port: first argument, else env GAMESERVER_PORT, else 8085. Redeem codes: env GAMESERVER_CODES, else redeem-codes.txt beside it.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Web;

namespace GameServerStandIn;

public class HamException : Exception
{
	public string code;
	public HamException(string code, string message) : base(message) { this.code = code; }
}

// One class for every static data entry (warriors, weapons, spinners, upgrades, ascensions).
public class StaticItem
{
	public int componentId, price, level, weaponCost, armorCost, basicWeaponId, basicSpinnerId;
	public string gameAsset;
	public bool pickable, buyable;
}

public class StaticData
{
	public StaticItem[] weapons, spinners, weaponUpgrades, ascensions, healthUpgrades, stormTokenUpgrades, beyWarriors;
}

public class BeyWarriorConfig { public int beyWarriorConfigId, beyWarriorId, weaponConfigId, spinnerId, ascensionId; public bool eboniteArmorEquipped, eboniteArmorUnlocked; }
public class WeaponConfig { public int weaponConfigId, weaponId, weaponUpgradeLevel, ascensionId; }
public class UnlockedComponent { public int componentId, levelUnlocked; public string type; }
public class Preference { public string key, data; }
public class Option { public int fxVolume = 100, musicVolume = 100; }
public class ShrineInventoryData { public int componentId, levelUnlocked; }
public class ShrineSaveData { public int gold, currentHealth, stormToken; public string lastCheckPoint; public int[] eboniteArmorsUnlocked; public ShrineInventoryData[] inventory; }

public class SaveGame
{
	public int equippedBeyWarriorConfigId, stormToken, currentHealth;
	public string lastCheckPoint = "";
	public bool finishedGame;
	public Option options = new Option();
	public List<BeyWarriorConfig> beyWarriorConfigs = new List<BeyWarriorConfig>();
	public List<WeaponConfig> weaponConfigs = new List<WeaponConfig>();
	public List<UnlockedComponent> unlockedComponents = new List<UnlockedComponent>();
	public List<Preference> preferences = new List<Preference>();
}

public class Account
{
	public string username, password;
	public int[] questionIds;
	public string[] answers;
	public int gold, lastConfigId;
	public List<string> riftKeys = new List<string>();
	public SaveGame saveGame;
}

public static class GameServer
{
	private const int startHealth = 100;
	private const int riftKeyPrice = 10000;
	private const int minDigits = 4, maxDigits = 4;
	private static readonly string[] userNameHead = { "Storm", "Blaze", "Shadow", "Thunder", "Crystal", "Iron" };
	private static readonly string[] userNameTail = { "Blader", "Warrior", "Striker", "Dragon", "Knight", "Spinner" };
	private static readonly string[] challengeQuestions = { "What is the name of your first pet?", "What is your favourite colour?",
		"In which city were you born?", "What is your favourite food?", "What is the name of your best friend?" };

	private static readonly HashSet<string> sessionMethods = new HashSet<string> { "getUserProgression", "startNewGame", "startNewGamePlus",
		"finishGame", "updateUserPreferences", "updateConfig", "setWeapon", "setArmor", "setEquippedBeyWarrior", "purchaseComponent",
		"purchaseRiftKey", "upgradeWeapon", "updateWeaponAscension", "updateBeyWarriorAscension", "shrineUpdate", "saveBonusGame" };

	private static JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true,
		DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, NumberHandling = JsonNumberHandling.AllowReadingFromString };
	private static StaticData staticData;
	private static string codesPath;
	private static Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
	private static Dictionary<string, Account> sessions = new Dictionary<string, Account>();
	private static HashSet<string> usedCodes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

	public static void Main(string[] args)
	{
		string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAMESERVER_PORT");
		int port = string.IsNullOrEmpty(portText) ? 8085 : int.Parse(portText);
		staticData = JsonSerializer.Deserialize<StaticData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "beybladeStaticData.json")), json);
		codesPath = Environment.GetEnvironmentVariable("GAMESERVER_CODES") ?? Path.Combine(AppContext.BaseDirectory, "redeem-codes.txt");

		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("listening on http://127.0.0.1:" + port + "/");
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			try
			{
				Handle(context);
			}
			catch (Exception e)
			{
				Console.WriteLine("[gameserver] " + context.Request.Url.AbsolutePath + " -> not answered: " + e.Message);
			}
		}
	}

	private static void Handle(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		NameValueCollection fields = HttpUtility.ParseQueryString(request.Url.Query);
		if (request.HasEntityBody)
		{
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
			{
				fields.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
			}
		}
		string path = request.Url.AbsolutePath;
		string method = path.StartsWith("/app/") ? path.Substring(5) : null;
		object answer;
		string outcome = "ok";
		try
		{
			answer = Answer(method, fields);
		}
		catch (HamException e)
		{
			answer = new { error = new { errorCode = e.code, message = e.Message } };
			outcome = e.code + " " + e.Message;
			if (e.code == "HAM404")
			{
				context.Response.StatusCode = 404;
			}
		}
		catch (Exception e)
		{
			answer = new { error = new { errorCode = "HAM500", message = e.GetType().Name + ": " + e.Message } };
			outcome = "HAM500 " + e;
		}
		byte[] body = JsonSerializer.SerializeToUtf8Bytes(answer, answer.GetType(), json);
		context.Response.ContentType = "application/json; charset=utf-8";
		context.Response.ContentLength64 = body.Length;
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();

		string shown = string.Join(" ", fields.AllKeys.Where(k => k != null).Select(k => k + "=" + (k.Contains("assword") || k.Contains("Answer") ? "***" : fields[k])));
		Console.WriteLine("[gameserver] " + request.HttpMethod + " " + path + " " + shown + " -> " + outcome);
	}

	private static object Answer(string method, NameValueCollection f)
	{
		switch (method)
		{
		case "getRegistrationInfo":
			return new { minDigits, maxDigits, userNameHead, userNameTail,
				challengeQuestions = challengeQuestions.Select((text, i) => new { id = i + 1, text }).ToArray() };
		case "usernameValid":
			string name = f["username"] ?? string.Empty;
			return new { available = ValidUsername(name) && !accounts.ContainsKey(name), username = name };
		case "register":
			return Register(f);
		case "login":
			Account found;
			if (!accounts.TryGetValue(f["username"] ?? string.Empty, out found))
				throw new HamException("HAM001", "Unknown username");
			if (found.password != f["password"])
				throw new HamException("HAM002", "Wrong password");
			return new { username = found.username, sessionId = NewSession(found) };
		case "redeemCode":
			return RedeemCode(Session(f["session"]), f["session"], f["code"]);
		}

		if (!sessionMethods.Contains(method ?? string.Empty))
			throw new HamException("HAM404", "Unknown method: " + method);
		string sessionId = f["sessionId"];
		Account a = Session(sessionId);
		SaveGame save = a.saveGame;
		switch (method)
		{
		case "getUserProgression":
			return new { gold = a.gold, sessionId, saveGame = save, riftKeys = a.riftKeys };
		case "startNewGame":
			ResetProgress(a);
			break;
		case "startNewGamePlus":
			save.lastCheckPoint = string.Empty;
			save.finishedGame = false;
			break;
		case "finishGame":
			save.finishedGame = true;
			break;
		case "updateUserPreferences":
			string key = f["key"];
			if (string.IsNullOrEmpty(key))
				throw new HamException("HAM020", "Missing field: key");
			Preference preference = save.preferences.FirstOrDefault(p => p.key == key);
			if (preference == null)
				save.preferences.Add(preference = new Preference { key = key });
			preference.data = f["data"] ?? string.Empty;
			break;
		case "updateConfig":
			int music = Int(f, "musicVolume"), fx = Int(f, "fxVolume");
			if (music < 0 || music > 100 || fx < 0 || fx > 100)
				throw new HamException("HAM021", "Volumes go from 0 to 100");
			save.options.musicVolume = music;
			save.options.fxVolume = fx;
			break;
		case "setWeapon":
			WarriorConfig(a, Int(f, "beyWarriorId")).weaponConfigId = OwnedWeapon(a, Int(f, "componentId")).weaponConfigId;
			break;
		case "setArmor":
			WarriorConfig(a, Int(f, "componentId")).eboniteArmorEquipped = Bool(f, "eboniteArmorEquipped");
			break;
		case "setEquippedBeyWarrior":
			save.equippedBeyWarriorConfigId = WarriorConfig(a, Int(f, "beyWarriorId")).beyWarriorConfigId;
			break;
		case "purchaseComponent":
			int componentId = Int(f, "componentId");
			StaticItem item = staticData.weapons.FirstOrDefault(w => w.componentId == componentId);
			if (item == null || !item.buyable)
				throw new HamException("HAM040", "Component " + componentId + " cannot be bought");
			if (save.weaponConfigs.Any(w => w.weaponId == componentId))
				throw new HamException("HAM041", "Component " + componentId + " is already unlocked");
			Pay(a, item.price);
			UnlockWeapon(a, componentId, f["levelUnlocked"] == null ? -1 : Int(f, "levelUnlocked"));
			return new { sessionId, success = true, gold = a.gold };
		case "purchaseRiftKey":
			Pay(a, riftKeyPrice);
			string riftKey = NewRiftKey();
			a.riftKeys.Add(riftKey);
			return new { sessionId, riftKey, success = true, gold = a.gold };
		case "upgradeWeapon":
			WeaponConfig weapon = OwnedWeapon(a, Int(f, "weaponId"));
			StaticItem upgrade = staticData.weaponUpgrades.FirstOrDefault(u => u.level == weapon.weaponUpgradeLevel + 1);
			if (upgrade == null)
				throw new HamException("HAM043", "The weapon is at its highest level");
			Pay(a, upgrade.price);
			weapon.weaponUpgradeLevel = upgrade.level;
			return new { sessionId, success = true, weaponUpgradeLevel = weapon.weaponUpgradeLevel, gold = a.gold };
		case "updateWeaponAscension":
			StaticItem weaponAscension = UnlockedAscension(a, Int(f, "ascensionId"));
			WeaponConfig ascended = OwnedWeapon(a, Int(f, "weaponId"));
			Pay(a, weaponAscension.weaponCost);
			ascended.ascensionId = weaponAscension.componentId;
			return new { success = true, sessionId, gold = a.gold };
		case "updateBeyWarriorAscension":
			// the request names no warrior: the equipped one gets it
			StaticItem armorAscension = UnlockedAscension(a, Int(f, "ascensionId"));
			BeyWarriorConfig equipped = save.beyWarriorConfigs.First(c => c.beyWarriorConfigId == save.equippedBeyWarriorConfigId);
			Pay(a, armorAscension.armorCost);
			equipped.ascensionId = armorAscension.componentId;
			return new { success = true, sessionId, gold = a.gold };
		case "shrineUpdate":
			ShrineUpdate(a, f["data"]);
			break;
		case "saveBonusGame":
			SaveBonus(a, f);
			break;
		}
		return new { sessionId, success = true };
	}

	private static bool ValidUsername(string name)
	{
		foreach (string head in userNameHead)
			foreach (string tail in userNameTail)
				if (name.StartsWith(head + tail, StringComparison.OrdinalIgnoreCase) && ValidDigits(name.Substring(head.Length + tail.Length)))
					return true;
		return false;
	}

	private static bool ValidDigits(string digits)
	{
		return digits != null && digits.Length >= minDigits && digits.Length <= maxDigits && digits.All(char.IsAsciiDigit);
	}

	private static object Register(NameValueCollection f)
	{
		string head = f["usernamePart1"], tail = f["usernamePart2"], digits = f["usernamePart3"];
		if (!userNameHead.Contains(head) || !userNameTail.Contains(tail) || !ValidDigits(digits))
			throw new HamException("HAM010", "Invalid username");
		string name = head + tail + digits;
		if (accounts.ContainsKey(name))
			throw new HamException("HAM011", "Username already taken");
		if (string.IsNullOrEmpty(f["password"]))
			throw new HamException("HAM012", "Password required");
		int first = Int(f, "challengeQuestionId"), second = Int(f, "secondChallengeQuestionId");
		if (first < 1 || first > challengeQuestions.Length || second < 1 || second > challengeQuestions.Length || first == second)
			throw new HamException("HAM013", "Choose two different challenge questions");
		if (string.IsNullOrWhiteSpace(f["challengeAnswer"]) || string.IsNullOrWhiteSpace(f["secondChallengeAnswer"]))
			throw new HamException("HAM014", "Challenge answers required");

		Account a = new Account { username = name, password = f["password"], questionIds = new[] { first, second },
			answers = new[] { f["challengeAnswer"], f["secondChallengeAnswer"] } };
		ResetProgress(a);
		accounts.Add(name, a);
		return new { sessionId = NewSession(a) };
	}

	private static string NewSession(Account a)
	{
		string id = Guid.NewGuid().ToString("N");
		sessions.Add(id, a);
		return id;
	}

	private static Account Session(string sessionId)
	{
		Account a;
		if (sessionId == null || !sessions.TryGetValue(sessionId, out a))
			throw new HamException("HAM030", "Invalid session");
		return a;
	}

	// A new game: the starting warriors (neither pickable nor buyable) with their basic weapon; options, preferences and rift keys stay.
	private static void ResetProgress(Account a)
	{
		SaveGame old = a.saveGame;
		a.gold = 0;
		a.saveGame = new SaveGame { currentHealth = startHealth };
		if (old != null)
		{
			a.saveGame.options = old.options;
			a.saveGame.preferences = old.preferences;
		}
		foreach (StaticItem warrior in staticData.beyWarriors.Where(w => !w.pickable && !w.buyable))
			UnlockWarrior(a, warrior);
		a.saveGame.equippedBeyWarriorConfigId = a.saveGame.beyWarriorConfigs[0].beyWarriorConfigId;
	}

	private static void UnlockWarrior(Account a, StaticItem warrior)
	{
		if (a.saveGame.beyWarriorConfigs.Any(c => c.beyWarriorId == warrior.componentId))
			return;
		WeaponConfig weapon = UnlockWeapon(a, warrior.basicWeaponId, 0);
		a.saveGame.beyWarriorConfigs.Add(new BeyWarriorConfig { beyWarriorConfigId = ++a.lastConfigId, beyWarriorId = warrior.componentId,
			weaponConfigId = weapon.weaponConfigId, spinnerId = warrior.basicSpinnerId });
		AddUnlocked(a, warrior.componentId, 0, "BeyWarrior");
	}

	private static WeaponConfig UnlockWeapon(Account a, int weaponId, int levelUnlocked)
	{
		WeaponConfig weapon = a.saveGame.weaponConfigs.FirstOrDefault(w => w.weaponId == weaponId);
		if (weapon == null)
		{
			a.saveGame.weaponConfigs.Add(weapon = new WeaponConfig { weaponConfigId = ++a.lastConfigId, weaponId = weaponId });
			AddUnlocked(a, weaponId, levelUnlocked, "Weapon");
		}
		return weapon;
	}

	private static void AddUnlocked(Account a, int componentId, int levelUnlocked, string type)
	{
		if (!a.saveGame.unlockedComponents.Any(c => c.componentId == componentId))
			a.saveGame.unlockedComponents.Add(new UnlockedComponent { componentId = componentId, levelUnlocked = levelUnlocked, type = type });
	}

	private static string TypeOf(int componentId)
	{
		Func<StaticItem[], bool> has = list => list.Any(i => i.componentId == componentId);
		if (has(staticData.weapons)) return "Weapon";
		if (has(staticData.beyWarriors)) return "BeyWarrior";
		if (has(staticData.ascensions)) return "Ascension";
		if (has(staticData.healthUpgrades)) return "HealthUpgrade";
		if (has(staticData.stormTokenUpgrades)) return "StormTokenUpgrade";
		return null;
	}

	private static BeyWarriorConfig WarriorConfig(Account a, int warriorId)
	{
		BeyWarriorConfig config = a.saveGame.beyWarriorConfigs.FirstOrDefault(c => c.beyWarriorId == warriorId);
		if (config == null)
			throw new HamException("HAM031", "BeyWarrior " + warriorId + " is not unlocked");
		return config;
	}

	private static WeaponConfig OwnedWeapon(Account a, int weaponId)
	{
		WeaponConfig weapon = a.saveGame.weaponConfigs.FirstOrDefault(w => w.weaponId == weaponId);
		if (weapon == null)
			throw new HamException("HAM032", "Weapon " + weaponId + " is not unlocked");
		return weapon;
	}

	private static StaticItem UnlockedAscension(Account a, int ascensionId)
	{
		StaticItem ascension = staticData.ascensions.FirstOrDefault(s => s.componentId == ascensionId);
		if (ascension == null || !a.saveGame.unlockedComponents.Any(c => c.componentId == ascensionId))
			throw new HamException("HAM033", "Ascension " + ascensionId + " is not unlocked");
		return ascension;
	}

	// The client checks and takes the gold itself and ignores the gold answered; its own count comes with each shrine save,
	// which may arrive after the purchase (the shrine menu does not wait for it): so a purchase is not refused here.
	private static void Pay(Account a, int price)
	{
		a.gold = Math.Max(0, a.gold - price);
	}

	private static string NewRiftKey()
	{
		return "RK" + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpperInvariant();
	}

	private static void ShrineUpdate(Account a, string data)
	{
		ShrineSaveData shrine;
		try
		{
			shrine = JsonSerializer.Deserialize<ShrineSaveData>(data ?? string.Empty, json);
		}
		catch (JsonException)
		{
			shrine = null;
		}
		if (shrine == null)
			throw new HamException("HAM020", "Field data is not a shrine save");
		ShrineInventoryData[] inventory = shrine.inventory ?? new ShrineInventoryData[0];
		int[] ebonite = shrine.eboniteArmorsUnlocked ?? new int[0];
		foreach (ShrineInventoryData item in inventory)
			if (TypeOf(item.componentId) == null)
				throw new HamException("HAM034", "Unknown component " + item.componentId);
		foreach (int warriorId in ebonite)
			WarriorConfig(a, warriorId);

		a.gold = shrine.gold;
		a.saveGame.lastCheckPoint = shrine.lastCheckPoint ?? string.Empty;
		a.saveGame.currentHealth = shrine.currentHealth;
		a.saveGame.stormToken = shrine.stormToken;
		foreach (int warriorId in ebonite)
			WarriorConfig(a, warriorId).eboniteArmorUnlocked = true;
		foreach (ShrineInventoryData item in inventory)
		{
			string type = TypeOf(item.componentId);
			if (type == "Weapon")
				UnlockWeapon(a, item.componentId, item.levelUnlocked);
			else if (type == "BeyWarrior")
				UnlockWarrior(a, staticData.beyWarriors.First(w => w.componentId == item.componentId));
			else
				AddUnlocked(a, item.componentId, item.levelUnlocked, type);
		}
	}

	private static void SaveBonus(Account a, NameValueCollection f)
	{
		string riftKey = f["riftKey"];
		if (riftKey == null || !a.riftKeys.Contains(riftKey))
			throw new HamException("HAM060", "Invalid rift key");
		if (f["componentId"] != null)
		{
			int warriorId = Int(f, "componentId");
			StaticItem warrior = staticData.beyWarriors.FirstOrDefault(w => w.componentId == warriorId);
			if (warrior == null || a.saveGame.beyWarriorConfigs.Any(c => c.beyWarriorId == warriorId))
				throw new HamException("HAM061", "BeyWarrior " + warriorId + " cannot be unlocked");
			UnlockWarrior(a, warrior);
		}
		else
		{
			a.gold += Int(f, "gold");
		}
		a.riftKeys.Remove(riftKey);
	}

	private static object RedeemCode(Account a, string sessionId, string code)
	{
		code = (code ?? string.Empty).Replace("-", string.Empty).Trim();
		string[] line = File.Exists(codesPath) ? File.ReadLines(codesPath)
			.Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
			.FirstOrDefault(p => p.Length > 0 && !p[0].StartsWith("#") && string.Equals(p[0].Replace("-", string.Empty), code, StringComparison.OrdinalIgnoreCase)) : null;
		if (code.Length == 0 || line == null)
			throw new HamException("HAM051", "Invalid code");
		if (!usedCodes.Add(code))
			throw new HamException("HAM050", "Code already used");
		bool givesRiftKey = code.StartsWith("55") || code.StartsWith("66");
		string riftKey = givesRiftKey ? (line.Length > 1 ? line[1] : NewRiftKey()) : null;
		if (riftKey != null)
			a.riftKeys.Add(riftKey);
		return new { success = true, sessionId, productCode = code, riftKey, beyLocker = !givesRiftKey };
	}

	private static int Int(NameValueCollection f, string key)
	{
		int value;
		if (!int.TryParse(f[key], out value))
			throw new HamException("HAM020", "Missing or invalid field: " + key);
		return value;
	}

	private static bool Bool(NameValueCollection f, string key)
	{
		bool value;
		if (!bool.TryParse(f[key], out value))
			throw new HamException("HAM020", "Missing or invalid field: " + key);
		return value;
	}
}
