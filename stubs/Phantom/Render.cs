// Stand-in for the maker's framework: the renderer. There is no screen to draw on.
using UnityEngine;

public enum AspectRatios
{
	AR_4X3,
	AR_1024X680
}

public enum StretchMode
{
	FILL_SCREEN
}

public class RenderTransform
{
	public PhantomColor color = new PhantomColor(1f, 1f, 1f, 1f);
	public float rotate;
	public float globalScale = 1f;

	public RenderTransform()
	{
	}

	public RenderTransform(float rotate, PhantomColor color, float globalScale)
	{
		this.rotate = rotate;
		this.color = color;
		this.globalScale = globalScale;
	}
}

public class DrawUtils
{
	public static void SetStretchMode(StretchMode mode)
	{
	}

	public static void SetAspectRatio(AspectRatios ratio)
	{
	}

	public static void SetGameRenderer(GameRenderer renderer)
	{
	}

	public static void StartRender()
	{
	}

	public static void SetClipRect(PhantomRect rect)
	{
	}

	public static void UnSetClipRect()
	{
	}
}

public class GameRenderer : MonoBehaviour
{
}
