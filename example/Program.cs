// The host: what Unity's player would do for the boot scene. It has the scenes built (Scenes.cs), runs the engine
// stand-in's frames in real time, and turns the typed lines on standard input into what a player's finger does.
// Commands (one a line): wait <seconds> | click <name> [at] | press <name> [at] | release <name> |
// type <name> <text> | key <KeyCode> | joystick <x> <y> | screen | quit
// A <name> is a display object's name or dotted path on the screen (e.g. btn_login, mc_username.txt_label);
// <at> (0..1) is the point along it that the finger touches. Every command but wait and screen lets 0.5 s pass.
using System;
using System.Globalization;
using System.Threading;
using pumpkin.display;
using pumpkin.text;
using pumpkin.ui;
using UnityEngine;

public static class Program
{
	const float frameTime = 1f / 30f;

	public static void Main(string[] args)
	{
		// a level name as argument: the developer start, as ticking GameRoot's CheatActivated and sceneToPlay would
		if (args.Length > 0) Scenes.developerScene = (LevelManager.Scene)Enum.Parse(typeof(LevelManager.Scene), args[0]);
		Application.sceneBuilder = Scenes.Build;
		Application.LoadLevel("SceneLoader");
		Run(1f);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			if (!Command(words)) break;
		}
	}

	// Runs the frames of that much game time, paced in real time so that the web server's answers arrive meanwhile.
	public static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += frameTime)
		{
			Engine.Step(frameTime);
			Thread.Sleep((int)(frameTime * 1000));
		}
	}

	static bool Command(string[] words)
	{
		string arg = words.Length > 1 ? words[1] : "";
		float at = words.Length > 2 && words[0] != "type" ? Number(words[2]) : 0.5f;
		switch (words[0])
		{
		case "quit":
			return false;
		case "wait":
			Run(Number(arg));
			return true;
		case "screen":
			PrintScreen();
			return true;
		case "click":
			UserInputHelper.Click(arg, at);
			break;
		case "press":
			UserInputHelper.Press(arg, at);
			break;
		case "release":
			UserInputHelper.Release(arg);
			break;
		case "type":
			UserInputHelper.Type(arg, words.Length > 2 ? words[2] : "");
			break;
		case "key":
			KeyCode key;
			if (!Enum.TryParse(arg, true, out key))
			{
				Console.WriteLine("unknown key: " + arg);
				return true;
			}
			UserInputHelper.Key(key);
			Input.SetKey(key, true);
			Run(frameTime);
			Input.SetKey(key, false);
			break;
		case "joystick":
			EasyJoystick.hostAxis = new Vector2(Number(arg), words.Length > 2 ? Number(words[2]) : 0);
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			return true;
		}
		Run(0.5f);
		return true;
	}

	static float Number(string text)
	{
		float number;
		if (!float.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out number))
			Console.WriteLine("not a number: '" + text + "'");
		return number;
	}

	// The open views and prompts, with their visible buttons and texts.
	public static void PrintScreen()
	{
		Console.WriteLine("--- screen ---");
		Print(MovieClipOverlayCameraBehaviour.instance.stage, "");
		Console.WriteLine("--------------");
	}

	static void Print(DisplayObjectContainer container, string indent)
	{
		for (int i = 0; i < container.numChildren; i++)
		{
			DisplayObject child = container.getChildAt<DisplayObject>(i);
			if (child == null || !child.visible) continue;
			TextField text = child as TextField;
			if (text != null)
			{
				if (!string.IsNullOrEmpty(text.text) && !UnderDots(container, text)) Console.WriteLine(indent + child.name + ": " + text.text.Replace("\n", " / "));
				continue;
			}
			string name = child.name ?? "";
			if (name == "obj_health" || name == "obj_stormTokens")
			{
				PrintGauge((MovieClip)child, indent);
				continue;
			}
			// a password's dots clip shows one dot a typed character (frame = length + 1)
			if (name.StartsWith("mc_passwordDots") && child is MovieClip && ((MovieClip)child).currentFrame > 1) Console.WriteLine(indent + name + ": " + new string('\u2022', ((MovieClip)child).currentFrame - 1));
			bool shown = name.StartsWith("view_") || name.StartsWith("prompt_") || name.StartsWith("btn_") || name.StartsWith("tgl_");
			MovieClip clip = child as MovieClip;
			if (shown) Console.WriteLine(indent + name + (clip != null && clip.currentLabel != null ? " [" + clip.currentLabel + "]" : ""));
			if (child is DisplayObjectContainer) Print((DisplayObjectContainer)child, shown ? indent + "  " : indent);
		}
	}

	// The HUD's gauges: the health bar's fill and the storm tokens that are on.
	static void PrintGauge(MovieClip gauge, string indent)
	{
		if (gauge.name == "obj_health")
		{
			Console.WriteLine(indent + "health: " + Mathf.RoundToInt(100 * gauge.getChildByName<MovieClip>("mc_life").scaleX / gauge.getChildByName<MovieClip>("mc_full").scaleX) + "%");
			return;
		}
		int on = 0, shown = 0;
		for (int i = 0; i < gauge.numChildren; i++)
		{
			MovieClip token = gauge.getChildAt<MovieClip>(i);
			if (token == null || !token.visible) continue;
			shown++;
			if (token.currentLabel == "on") on++;
		}
		Console.WriteLine(indent + "storm tokens: " + on + "/" + shown);
	}

	// A typed password lies under the dots clip that shows its length, while that clip is visible.
	static bool UnderDots(DisplayObjectContainer field, TextField text)
	{
		if (field.parent == null || field.name == null || !field.name.Contains("assword") || field.name.EndsWith("Label")) return false;
		for (int i = 0; i < field.parent.numChildren; i++)
		{
			MovieClip dots = field.parent.getChildAt<MovieClip>(i);
			if (dots != null && dots.visible && dots.name != null && dots.name.StartsWith("mc_passwordDots") && dots.currentFrame == Math.Min(text.text.Length + 1, dots.totalFrames)) return true;
		}
		return false;
	}
}
