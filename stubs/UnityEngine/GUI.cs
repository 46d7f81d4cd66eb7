// Stand-in for the Unity engine's immediate-mode GUI: labels are printed by the headless screen,
// buttons are hit by a mouse release inside their rectangle, scaled by GUI.matrix.
namespace UnityEngine
{
	public class GUIStyle
	{
		public bool wordWrap;
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[] { new GUIStyle(), new GUIStyle(), new GUIStyle(), new GUIStyle() };
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		// A point of the screen (pixels, y up) in the GUI's own units (y down), through the matrix.
		private static bool Hits(Rect position, Vector3 screen)
		{
			Vector2 p = new Vector2((screen.x - matrix.position.x) / matrix.scale.x, (Screen.height - screen.y - matrix.position.y) / matrix.scale.y);
			return position.Contains(p);
		}

		public static void Label(Rect position, string text)
		{
			Engine.Draw(text);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Engine.Draw(text);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Engine.mouseUp && Hits(position, Engine.mouse);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}

		public static void SetNextControlName(string name)
		{
		}

		// Returns what was typed into the field under the last tap, else the text it was given.
		public static string TextField(Rect position, string text)
		{
			if (Engine.typed != null && Hits(position, Engine.lastTap))
				return Engine.typed;
			return text;
		}
	}
}
