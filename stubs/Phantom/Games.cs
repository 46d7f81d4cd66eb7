// Stand-in for the maker's framework: the bases of a level's controller and of its game.
using System.Collections;
using UnityEngine;

public enum SlotTypes
{
	FIVE_REEL
}

public enum SlotMachineDenominations
{
	ONE_CENT
}

public class GameController : MonoBehaviour
{
	protected PhantomGame myGame;
	protected GameRenderer gameRenderer;

	public virtual void Awake()
	{
	}

	public virtual IEnumerator Start()
	{
		return null;
	}

	public virtual void Update()
	{
	}

	public virtual void OnDestroy()
	{
	}
}

public class PhantomGame : MonoBehaviour
{
	protected bool isPaused;
	protected SlotTypes m_eSlotType;

	public virtual void UpdateGame()
	{
	}

	public virtual void HandleInput()
	{
	}

	public SlotTypes GetSlotType()
	{
		return m_eSlotType;
	}
}

// Sizes of the slot case, in screen fractions.
public class SlotUtilityFunctions
{
	public static int GetDenomInPennies(SlotMachineDenominations denom)
	{
		return 1;
	}

	public static float GetReelPlateDrawWidth(SlotTypes t)
	{
		return 1f;
	}

	public static PhantomPoint GetReelPlateMidCoord(SlotTypes t)
	{
		return new PhantomPoint(0.5f, 0.5f);
	}

	public static int GetSlotRowCount(SlotTypes t)
	{
		return 3;
	}

	public static float GetSymbolWidth(SlotTypes t)
	{
		return 0.15625f;
	}

	public static float GetSymbolHeight(SlotTypes t)
	{
		return 0.20833333f;
	}

	public static PhantomPoint GetSymbolSizeRatio(SlotTypes t)
	{
		return new PhantomPoint(1f, 1f);
	}
}
