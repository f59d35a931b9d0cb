// The host's part of Unity's player: starts the game at its first scene (or the one named), runs frames,
// takes the player's input as typed commands and prints what the GUI draws. See shared/DESIGN.md, "The player".
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Both the default for new threads and the current thread use the invariant culture, so
		// parsing and printing numbers does not depend on the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		string scene = "MainMenu", prefs = "player-prefs.txt";
		// "--prefs" takes the next argument as the prefs file, and any other argument becomes the
		// scene name, so the last one wins; a trailing "--prefs" with nothing after it is taken as
		// a scene name.
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else scene = args[i];
		}
		Engine.Reset();
		Engine.LoadPrefs(prefs);
		Engine.BuildScene = Scenes.Build;
		Engine.LoadLevel(scene);
		string line;
		// The loop ends on a quit request or at the end of input, and prefs are saved below in
		// both cases.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// Only format, index and argument errors are reported for the line; any other
			// exception leaves Main without saving prefs.
			try { Command(line.Trim()); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("? " + line + ": " + e.Message);
			}
			Console.Out.Flush();
		}
		Engine.SavePrefs(prefs);
		return 0;
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	public static void Command(string line)
	{
		// Main passes trimmed lines, so w[0] below exists; a line of only spaces passed straight
		// to Command would throw IndexOutOfRangeException.
		if (line.Length == 0 || line.StartsWith("#")) return;
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// rest keeps everything after the command word, inner spaces included, so "press New Game"
		// looks for a button named "New Game".
		string rest = line.Substring(w[0].Length).Trim();
		switch (w[0])
		{
			// A missing or non-numeric argument throws here and Main prints it as a "?" line.
			case "wait": Engine.Run(F(w[1])); break;
			case "screen":
				// Prints only items whose rectangle overlaps the screen: an item at x = -50 with
				// width 40 ends at -10 and is skipped.
				foreach (GuiItem item in Engine.Gui)
					if (item.Rect.x < Screen.width && item.Rect.y < Screen.height && item.Rect.x + item.Rect.width > 0 && item.Rect.y + item.Rect.height > 0)
						Console.WriteLine(item);
				break;
			case "press": if (!Engine.Press(rest)) Console.WriteLine("no button \"" + rest + "\" on the screen"); break;
			case "tap": Engine.Tap(F(w[1]), F(w[2])); break;
			// The fifth number is optional and defaults to 0.5.
			case "drag": Engine.Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4]), w.Length > 5 ? F(w[5]) : 0.5f); break;
			case "pinch": Engine.Pinch(F(w[1])); break;
			case "key": Engine.Key(w[1]); break;
			case "scroll": Engine.Scroll(F(w[1])); break;
			case "objects":
				foreach (GameObject g in Engine.Objects(w.Length > 1 ? w[1] : null)) Console.WriteLine(Engine.Describe(g));
				break;
			case "prefs": foreach (string p in Engine.PrefLines()) Console.WriteLine(p); break;
			case "quit": Application.Quit(); break;
			default: Console.WriteLine("? unknown command " + w[0] + " (wait, screen, press, tap, drag, pinch, key, scroll, objects, prefs, quit)"); break;
		}
	}
}
