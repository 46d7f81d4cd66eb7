// Stand-in for the Unity engine: the application, clock, input, screen, saved preferences,
// resources and the network, as the game uses them.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName
		{
			get { return Engine.loadedLevel; }
		}

		// Takes effect after the current frame.
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		public static void Quit()
		{
			Engine.quitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print("log", "" + message);
		}

		/// <summary>
		/// Printed with the same "log" tag as Log, unlike Unity, which records it as a warning.
		/// </summary>
		public static void LogWarning(object message)
		{
			Engine.Print("log", "" + message);
		}
	}

	public static class Time
	{
		public static float time
		{
			get { return (float)(Engine.TimeMs / 1000.0); }
		}

		public static float deltaTime
		{
			get { return (float)(Engine.FrameMs / 1000.0); }
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 in this stub, unlike Unity, which reports the real window size.
		/// </summary>
		public static int width
		{
			get { return 1024; }
		}

		public static int height
		{
			get { return 768; }
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition
		{
			get { return Engine.mouse; }
		}

		/// <summary>
		/// Only button 0 can ever read as pressed here, while Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button)
		{
			return button == 0 && Engine.mouseHeld;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && Engine.mouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && Engine.mouseUp;
		}
	}

	// Kept in a plain text file, one key=value a line, written on every change.
	public static class PlayerPrefs
	{
		public static string file = "PlayerPrefs.txt";
		private static Dictionary<string, string> keys;

		private static Dictionary<string, string> Keys
		{
			get {
				if (keys == null) {
					keys = new Dictionary<string, string>();
					if (File.Exists(file)) {
						foreach (string line in File.ReadAllLines(file)) {
							int eq = line.IndexOf('=');
							if (eq > 0)
								keys[line.Substring(0, eq)] = line.Substring(eq + 1);
						}
					}
				}
				return keys;
			}
		}

		private static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Keys)
				lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(file, lines);
		}

		public static bool HasKey(string key)
		{
			return Keys.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Keys.Remove(key))
				Save();
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Keys.ContainsKey(key) && int.TryParse(Keys[key], out value) ? value : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			return Keys.ContainsKey(key) ? Keys[key] : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static void SetString(string key, string value)
		{
			Keys[key] = value;
			Save();
		}
	}

	// No art ships with the game: every resource is a blank placeholder of the kind its path names.
	public static class Resources
	{
		/// <summary>
		/// Never gives null, unlike Unity, which returns null when no asset exists at the path.
		/// </summary>
		public static Object Load(string path)
		{
			Object o;
			if (path.EndsWith("Skin"))
				o = new GUISkin();
			else if (path.EndsWith("Material"))
				o = new Material();
			else
				o = new Texture2D();
			o.name = path;
			return o;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
	}

	public class AudioClip : Object
	{
	}

	// Silent: there is no sound device.
	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
		}
	}

	// There is no network: a request is only logged.
	public class WWW
	{
		public WWW(string url)
		{
			Engine.Print("log", "WWW " + url);
		}

		public static string EscapeURL(string s)
		{
			return System.Uri.EscapeDataString(s);
		}
	}
}
