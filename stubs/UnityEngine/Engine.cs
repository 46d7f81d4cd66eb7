// Stand-in for the Unity engine: the frame loop of a built game, run headless. Levels come from a
// table that the start program fills; instead of pixels the screen prints what a player would read,
// one line a thing, each starting with a word: level, text, log, quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Game time here is the number of frames run times this fixed step, never the wall clock
		/// as in Unity. So a WaitForSeconds of one second resumes after about 30 calls of Frame,
		/// however fast or slow those calls come.
		/// </summary>
		public const double FrameMs = 1000.0 / 30.0;

		// The game's scenes: name -> what builds its objects.
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static TextWriter output = Console.Out;
		public static bool ended;

		internal static long frame;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static string loadedLevel = "";
		internal static string pendingLevel;
		internal static bool quitRequested;

		// Input of the current frame.
		public static Vector3 mouse;
		public static bool mouseDown, mouseHeld, mouseUp;
		public static Vector3 lastTap = new Vector3(-1f, -1f, 0f);
		public static string typed;

		private static HashSet<Component> started = new HashSet<Component>();
		private static List<Coroutine> coroutines = new List<Coroutine>();
		private static List<string> drawn = new List<string>();
		private static List<string> shown = new List<string>();
		private static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		public static double TimeMs
		{
			get { return frame * FrameMs; }
		}

		public static void Print(string word, string text)
		{
			output.WriteLine(word + " " + text.Replace("\r", "").Replace("\n", " ").Trim());
			output.Flush();
		}

		// The headless screen: a text is printed on the frame it starts to be drawn.
		public static void Draw(string text)
		{
			if (!string.IsNullOrEmpty(text.Trim()) && !drawn.Contains(text))
				drawn.Add(text);
		}

		public static void LoadLevel(string name)
		{
			foreach (Component c in AllComponents())
				SendMessage(c, "OnDestroy");
			objects.Clear();
			started.Clear();
			coroutines.Clear();
			pendingLevel = null;
			if (!levels.ContainsKey(name)) {
				Print("level", name + " is not part of this game");
				End();
				return;
			}
			loadedLevel = name;
			Print("level", name);
			levels[name]();
			if (quitRequested)
				End();
		}

		public static void Frame()
		{
			if (ended)
				return;
			foreach (Component c in AllComponents()) {
				if (started.Add(c)) {
					IEnumerator routine = SendMessage(c, "Start") as IEnumerator;
					if (routine != null)
						StartCoroutine(routine);
				}
			}
			foreach (Component c in AllComponents())
				SendMessage(c, "Update");
			foreach (Coroutine co in coroutines.ToArray())
				Step(co);
			coroutines.RemoveAll(co => co.done);
			foreach (Component c in AllComponents())
				SendMessage(c, "OnGUI");
			foreach (string text in drawn) {
				if (!shown.Contains(text))
					Print("text", text);
			}
			shown = drawn;
			drawn = new List<string>();
			mouseDown = mouseUp = false;
			typed = null;
			frame++;
			if (quitRequested)
				End();
			else if (pendingLevel != null)
				LoadLevel(pendingLevel);
		}

		public static void End()
		{
			if (ended)
				return;
			ended = true;
			foreach (Component c in AllComponents())
				SendMessage(c, "OnApplicationQuit");
			output.WriteLine("quit");
			output.Flush();
		}

		internal static Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.stack.Push(routine);
			Step(co);
			if (!co.done)
				coroutines.Add(co);
			return co;
		}

		private static void Step(Coroutine co)
		{
			while (co.stack.Count > 0) {
				if (TimeMs < co.resumeAt)
					return;
				IEnumerator top = co.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					LogException(e);
					break;
				}
				if (!more) {
					co.stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is WaitForSeconds) {
					co.resumeAt = TimeMs + ((WaitForSeconds)current).seconds * 1000.0;
					return;
				}
				if (current is IEnumerator) {
					co.stack.Push((IEnumerator)current);
					continue;
				}
				return;
			}
			co.done = true;
		}

		private static List<Component> AllComponents()
		{
			List<Component> all = new List<Component>();
			foreach (GameObject o in objects.ToArray())
				all.AddRange(o.components);
			return all;
		}

		// Calls a message by name, as the engine does: private ones too, the most derived first.
		internal static object SendMessage(Component c, string message)
		{
			string key = c.GetType().FullName + "." + message;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method)) {
				for (Type t = c.GetType(); t != null && method == null; t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = method;
			}
			if (method == null)
				return null;
			try {
				return method.Invoke(c, null);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException);
				return null;
			}
		}

		private static void LogException(Exception e)
		{
			string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Print("log", e.GetType().Name + ": " + e.Message + " " + where);
		}
	}
}
