// Stand-in for the maker's framework: bitmap fonts and text objects. Headless, a text reports
// what it says to the screen when it is drawn visible.
using UnityEngine;

public class PhantomFont
{
	public PhantomFont(Texture2D tex, int texPixelWidth, int texPixelHeight)
	{
	}

	public PhantomFont(Texture2D tex, int cellWidth, int cellHeight, int cellsPerRow, float texPixelWidth, float texPixelHeight)
	{
	}

	public void AddCharacter(char c, PhantomRect uv)
	{
	}

	public void AddCharacter(char c, int pixelWidth)
	{
	}

	public void AddStandardAsciiCharacters(int[] widths, int count)
	{
	}
}

public class PhantomText
{
	public const int PHANTOM_TEXT_ALIGN_CENTER = 1;
	public const int PHANTOM_TEXT_ALIGN_MIDDLE = 2;
	private string text;

	public PhantomText(PhantomFont font)
	{
	}

	public static void UpdateAllObjects()
	{
	}

	public void SetText(string text)
	{
		this.text = text;
	}

	public void SetCenterAligned()
	{
	}

	public void SetMiddleAligned()
	{
	}

	public void SetAnchorPosition(PhantomPoint p)
	{
	}

	public void Draw(RenderTransform transform)
	{
		if (text != null)
			Engine.Draw(text);
	}
}

public class PhantomTextArea
{
	private string text;

	public void Create(PhantomRect rect)
	{
	}

	public void SetFont(PhantomFont font)
	{
	}

	public void SetJustification(int flags)
	{
	}

	public void SetText(string text)
	{
		this.text = text;
	}

	public void Update()
	{
	}

	public void Draw(RenderTransform transform = null)
	{
		if (text != null)
			Engine.Draw(text);
	}
}

// A text sprite wrapped to a rectangle, with the sprite's queue of timed actions.
public class PhantomWordWrapText : PhantomSprite
{
	public PhantomWordWrapText(PhantomFont font, PhantomRect rect)
	{
		setRect(rect);
		SetMidPosition(rect.x + rect.w / 2f, rect.y + rect.h / 2f);
	}

	public void SetColor(PhantomColor color)
	{
	}

	public void SetTextOrientation(int flags)
	{
	}

	public void setRect(PhantomRect rect)
	{
		width = rect.w;
		height = rect.h;
	}
}
