// Stand-in for the maker's framework: the small types of the five-reel slot engine.
using System.Collections.Generic;

public enum SoundTypes
{
	INTRO,
	LEVER_PULL,
	REEL_STOP,
	SMALL_JACKPOT,
	LARGE_JACKPOT
}

public enum CreditCounterLoopTypes
{
	GENERIC_DING,
	NORMAL,
	SMALL_JACKPOT,
	LARGE_JACKPOT
}

public enum BonusRoundTasks
{
	BONUS
}

public enum WinningLineTypes
{
	PAY_LINE,
	SPECIFIC_SYMBOLS
}

public class SVideoSlotCreditCounterLoop
{
}

public struct GhostedInteger
{
	private int value;

	public static explicit operator GhostedInteger(int v)
	{
		GhostedInteger g = new GhostedInteger();
		g.value = v;
		return g;
	}

	public static explicit operator int(GhostedInteger v)
	{
		return v.value;
	}

	public static GhostedInteger operator +(GhostedInteger a, int b)
	{
		return (GhostedInteger)(a.value + b);
	}
}

// A reel: its strip and where it stands. Row 0 is the row above the window, rows 1 to 3 are seen.
public class SlotReel
{
	private int[] strip;
	private int length, position;

	public void InitReelStrip(int[] strip, int length)
	{
		this.strip = strip;
		this.length = length;
	}

	public void SetReelPosition(int position)
	{
		this.position = position;
	}

	public int GetReelSymbol(int row)
	{
		return strip[(position + row) % length];
	}
}

// A win: a pay line (its symbol, count and credits), or the symbols a bonus was triggered by.
public class SlotWinningLine
{
	public WinningLineTypes winningLineType = WinningLineTypes.PAY_LINE;
	public int creditsWon, symbolCount;
	private List<int> symbols = new List<int>();

	public bool IsWinningSymbolType(int symbol)
	{
		return symbols.Contains(symbol);
	}

	public void AddWinningSymbol(int symbol)
	{
		symbols.Add(symbol);
	}

	public void AddSymbolOfInterest(int reel, int row)
	{
	}
}

public class BonusInformation
{
	public BonusRoundTasks eTaskType;
	public int iUniqueID;
	public float fTimeToShowTriggered = 2000f;
	public bool bNeedsToShowPaylineInfo;
	public bool bHideHUDItems = true;
	public SlotWinningLine line = new SlotWinningLine();
}
