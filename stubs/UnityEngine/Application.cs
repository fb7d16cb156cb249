// Stand-in for Unity's engine (Unity 4): Application (level loading through the host's scene builder, OpenURL and
// ExternalCall printed), Resources over the Resources folder beside the program, PlayerPrefs kept in a text file,
// Screen, and AndroidJavaClass calls printed. systemLanguage is the machine's language (the process's UI culture, so
// LANG=fr_FR.UTF-8 gives French), English when it is not one of SystemLanguage's.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Imitates parts of UnityEngine for running the game outside Unity; SystemLanguage lists the
	/// names that MachineLanguage matches a culture's English name against.
	/// </summary>
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian,
		Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish,
		Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public static class Application
	{
		static string pendingLevel;

		// set by the host: builds the objects of the named level (called inside Engine.Build)
		public static Action<string> sceneBuilder;
		/// <summary>
		/// Both can be set here, whereas Unity's are read-only.
		/// </summary>
		public static string loadedLevelName { get; set; }
		public static SystemLanguage systemLanguage { get; set; }

		static Application() { Reset(); }

		internal static void Reset() { pendingLevel = null; sceneBuilder = null; loadedLevelName = ""; systemLanguage = MachineLanguage(); }

		static SystemLanguage MachineLanguage()
		{
			CultureInfo culture = CultureInfo.CurrentUICulture;
			SystemLanguage language;
			return Enum.TryParse((culture.IsNeutralCulture ? culture : culture.Parent).EnglishName, out language) ? language : SystemLanguage.English;
		}

		// done at the end of the frame
		public static void LoadLevel(string name) { pendingLevel = name; }

		internal static void LoadPending()
		{
			if (pendingLevel == null) return;
			string name = pendingLevel;
			pendingLevel = null;
			Engine.DestroyScene();
			loadedLevelName = name;
			Engine.Build(() => { if (sceneBuilder != null) sceneBuilder(name); });
			Engine.SendToAll("OnLevelWasLoaded");
		}

		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }

		public static void ExternalCall(string functionName, params object[] args)
		{
			Console.WriteLine("[ExternalCall] " + functionName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Always true, since this stub's operations finish before returning; Unity's becomes true
		/// only once the operation completes.
		/// </summary>
		public bool isDone { get { return true; } }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static void Reset() { loaded.Clear(); }

		// `path` without extension under the Resources folder beside the program (names matched ignoring case)
		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset)) return asset;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length - 1 && dir != null; i++) dir = Find(Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0], parts[i], false);
			string file = dir == null || !Directory.Exists(dir) ? null : Find(Directory.GetFiles(dir), parts[parts.Length - 1], true);
			if (file == null) return null;
			string ext = Path.GetExtension(file).ToLowerInvariant(), name = Path.GetFileNameWithoutExtension(file);
			if (ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".tga" || ext == ".psd") asset = new Texture { name = name };
			else asset = new TextAsset { name = name, text = File.ReadAllText(file) };
			return loaded[path] = asset;
		}

		static string Find(string[] entries, string name, bool dropExtension)
		{
			Array.Sort(entries, StringComparer.Ordinal);
			foreach (string e in entries)
			{
				if (e.EndsWith(".meta")) continue;
				string n = dropExtension ? Path.GetFileNameWithoutExtension(e) : Path.GetFileName(e);
				if (string.Equals(n, name, StringComparison.OrdinalIgnoreCase) && (!dropExtension || Path.HasExtension(e))) return e;
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			foreach (var pair in new List<KeyValuePair<string, Object>>(loaded)) if (!pair.Value) loaded.Remove(pair.Key);
			return new AsyncOperation();
		}
	}

	// kept as key=value lines in the file PlayerPrefs.filePath, written on each Set
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string path = Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt");

		public static string filePath { get { return path; } set { path = value; values = null; } }

		internal static void Reset() { values = null; }

		static Dictionary<string, string> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) values[Unescape(line.Substring(0, eq))] = Unescape(line.Substring(eq + 1));
				}
			return values;
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e"); }

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 'e' ? '=' : c);
			}
			return sb.ToString();
		}

		static void Set(string key, string value)
		{
			Values()[key] = value;
			var sb = new StringBuilder();
			foreach (var pair in values) sb.Append(Escape(pair.Key)).Append('=').Append(Escape(pair.Value)).Append('\n');
			File.WriteAllText(path, sb.ToString());
		}

		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }

		public static string GetString(string key) { string v; return Values().TryGetValue(key, out v) ? v : ""; }

		public static int GetInt(string key)
		{
			string v;
			int i;
			return Values().TryGetValue(key, out v) && int.TryParse(v, out i) ? i : 0;
		}
	}

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }

		static Screen() { Reset(); }

		/// <summary>
		/// Fixed at 1024x768 until a caller sets them; Unity reports the actual window size and
		/// does not allow setting these.
		/// </summary>
		internal static void Reset() { width = 1024; height = 768; }
	}

	public class AndroidJavaObject
	{
		protected string className;

		public void SetStatic<FieldType>(string fieldName, FieldType val) { Console.WriteLine("[Android] " + className + ".SetStatic(" + fieldName + ", " + val + ")"); }

		public void CallStatic(string methodName, params object[] args)
		{
			Console.WriteLine("[Android] " + className + ".CallStatic(" + methodName + (args.Length > 0 ? ", " + string.Join(", ", args) : "") + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { this.className = className; }
	}
}
