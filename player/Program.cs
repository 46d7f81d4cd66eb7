// The start of the game: does what the engine does for a built game. It loads a level from the
// table of the game's scenes, then runs frames for the commands typed on standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string level = "Start";
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--seed")
				UnityEngine.Random.InitState(int.Parse(args[++i]));
			else if (args[i] == "--prefs")
				PlayerPrefs.file = args[++i];
			else
				level = args[i];
		}
		Levels.Fill();
		Engine.LoadLevel(level);
		Engine.Frame();
		string line;
		while (!Engine.ended && (line = Console.ReadLine()) != null) {
			string[] word = line.Trim().Split(' ', 2);
			switch (word[0]) {
			case "tap":
				float[] t = Numbers(word[1]);
				Press(t[0], t[1]);
				Release(t[0], t[1]);
				Engine.Frame();
				break;
			case "drag":
				float[] d = Numbers(word[1]);
				Press(d[0], d[1]);
				for (int i = 1; i <= 10; i++)
					Move(d[0] + (d[2] - d[0]) * i / 10f, d[1] + (d[3] - d[1]) * i / 10f);
				Release(d[2], d[3]);
				break;
			case "type":
				Engine.typed = word.Length > 1 ? word[1] : "";
				Engine.Frame();
				break;
			case "wait":
				for (double ms = 0; ms < double.Parse(word[1], CultureInfo.InvariantCulture); ms += Engine.FrameMs)
					Engine.Frame();
				break;
			case "quit":
				Engine.End();
				break;
			case "":
				break;
			default:
				Engine.Print("log", "unknown command " + word[0]);
				break;
			}
		}
		Engine.End();
	}

	private static float[] Numbers(string text)
	{
		return Array.ConvertAll(text.Split(' ', StringSplitOptions.RemoveEmptyEntries), s => float.Parse(s, CultureInfo.InvariantCulture));
	}

	// x, y are fractions of the screen, y downwards; the mouse is in pixels, y upwards.
	private static void Point(float x, float y)
	{
		Engine.mouse = new Vector3(x * Screen.width, (1f - y) * Screen.height, 0f);
	}

	private static void Press(float x, float y)
	{
		Point(x, y);
		Engine.lastTap = Engine.mouse;
		Engine.mouseDown = Engine.mouseHeld = true;
		Engine.Frame();
	}

	private static void Move(float x, float y)
	{
		Point(x, y);
		Engine.Frame();
	}

	private static void Release(float x, float y)
	{
		Point(x, y);
		Engine.mouseHeld = false;
		Engine.mouseUp = true;
		Engine.Frame();
	}
}
