using UnityEngine;

/// <summary>
/// Five-reel slot behind the Mayan room wall. Masks, necklaces and daggers on a line drop the items the
/// Sphinx room and the Mayan room shelves need.
/// </summary>
public class MayanClimberSlotGame : PhantomFiveReelConvertedSlotGame
{
	public override void Init()
	{
		base.Init();
		InitGameVariables();
		InitSymbolPays();
		InitReels();
		InitReelProbs();
	}

	/// <summary>
	/// 20 lines at 5 credits a line, so a spin bets 100.
	/// </summary>
	public override void InitGameVariables()
	{
		base.InitGameVariables();
		animatingSymbolCount = 9;
		m_iNumberOfPaylines = 20;
		m_iPaylinesBetCount = m_iNumberOfPaylines;
		m_iBetPerLine = 5;
	}

	/// <summary>
	/// Symbols: 0 pyramid, 1 necklace, 2 mask, 3 dagger, 4 jaguar, 5 calendar, 6 ace, 7 king, 8 wild.
	/// Ranks place the wild first and then symbols 0..7 in order, so the necklace pays at rank 2, the
	/// mask at rank 3 and the dagger at rank 4.
	/// </summary>
	public override void InitSymbolPays()
	{
		base.InitSymbolPays();
		iSymbolRank[8] = 0;
		iSymbolRank[0] = 1;
		iSymbolRank[1] = 2;
		iSymbolRank[2] = 3;
		iSymbolRank[3] = 4;
		iSymbolRank[4] = 5;
		iSymbolRank[5] = 6;
		iSymbolRank[6] = 7;
		iSymbolRank[7] = 8;
		AddSymbolPay(0, 0, 0, 20, 100, 500);
		AddSymbolPay(1, 0, 0, 10, 40, 150);
		AddSymbolPay(2, 0, 0, 10, 40, 150);
		AddSymbolPay(3, 0, 0, 10, 40, 150);
		AddSymbolPay(4, 0, 0, 5, 25, 100);
		AddSymbolPay(5, 0, 0, 5, 25, 100);
		AddSymbolPay(6, 0, 0, 5, 15, 75);
		AddSymbolPay(7, 0, 0, 5, 15, 75);
		AddSymbolPay(8, 0, 0, 25, 200, 1000);
	}

	/// <summary>
	/// Each reel holds 10 necklaces, 10 masks, 10 daggers and 4 wilds in 64 stops, so 4 of each on a
	/// line come up every few dozen spins.
	/// </summary>
	public override void InitReelProbs()
	{
		base.InitReelProbs();
		int[][] reelStrips = new int[5][]
		{
			new int[64]
			{
				3, 6, 1, 3, 7, 6, 3, 2, 5, 6,
				2, 5, 7, 4, 7, 1, 2, 7, 3, 4,
				3, 5, 2, 1, 2, 1, 7, 4, 6, 3,
				8, 1, 3, 6, 4, 8, 4, 2, 1, 3,
				8, 1, 5, 0, 8, 6, 1, 6, 7, 5,
				0, 3, 5, 4, 0, 7, 3, 2, 1, 2,
				0, 2, 1, 2
			},
			new int[64]
			{
				3, 7, 6, 5, 1, 0, 8, 2, 7, 1,
				3, 2, 7, 5, 2, 3, 2, 0, 4, 6,
				3, 4, 2, 3, 5, 1, 6, 1, 0, 3,
				2, 7, 2, 7, 4, 8, 6, 4, 8, 1,
				7, 1, 4, 2, 1, 0, 5, 1, 7, 4,
				2, 8, 1, 3, 6, 1, 3, 6, 3, 5,
				6, 3, 2, 5
			},
			new int[64]
			{
				1, 5, 2, 1, 4, 2, 0, 1, 6, 0,
				7, 5, 1, 5, 4, 3, 1, 0, 7, 1,
				3, 8, 3, 7, 1, 0, 8, 6, 3, 2,
				7, 6, 3, 7, 4, 2, 5, 4, 3, 8,
				4, 5, 1, 3, 7, 6, 1, 4, 5, 3,
				6, 2, 3, 6, 2, 3, 2, 6, 2, 1,
				2, 8, 7, 2
			},
			new int[64]
			{
				6, 7, 1, 4, 1, 4, 0, 7, 3, 4,
				2, 4, 2, 8, 5, 1, 0, 3, 2, 6,
				1, 7, 2, 6, 2, 8, 1, 0, 7, 3,
				5, 3, 1, 2, 5, 6, 2, 6, 1, 8,
				2, 4, 5, 0, 1, 3, 6, 3, 7, 3,
				2, 4, 3, 1, 3, 5, 1, 2, 3, 7,
				8, 7, 6, 5
			},
			new int[64]
			{
				3, 8, 5, 2, 4, 1, 6, 1, 7, 0,
				5, 3, 6, 2, 4, 8, 5, 2, 1, 5,
				2, 6, 7, 1, 8, 7, 3, 7, 6, 4,
				2, 5, 0, 2, 3, 4, 3, 2, 6, 3,
				8, 0, 1, 0, 3, 1, 3, 7, 2, 3,
				7, 1, 2, 4, 5, 3, 1, 6, 1, 4,
				7, 6, 2, 1
			}
		};
		for (int i = 0; i < 5; i++)
		{
			slotReels[i].InitReelStrip(reelStrips[i], 64);
			slotReels[i].SetReelPosition(UnityEngine.Random.Range(0, 64));
		}
	}

	public override int GetWildSymbol()
	{
		return 8;
	}
}
