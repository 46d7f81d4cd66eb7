using UnityEngine;

/// <summary>
/// Five-reel slot of the Ra door. Fire pots on a line and cats anywhere on the reels drop the items the
/// Sphinx room and the circle room need.
/// </summary>
public class RichesOfRaSlotGame : PhantomFiveReelConvertedSlotGame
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
		animatingSymbolCount = 10;
		m_iNumberOfPaylines = 20;
		m_iPaylinesBetCount = m_iNumberOfPaylines;
		m_iBetPerLine = 5;
	}

	/// <summary>
	/// Symbols: 0 Ra, 1 eye, 2 Anubis, 3 scarab, 4 lotus, 5 fire pot, 6 ten, 7 jack, 8 wild, 9 cat.
	/// Ranks place the wild first and then symbols 0..7 in order, so the fire pot pays at rank 6. The cat is
	/// the scatter: its row pays times the whole bet, wherever 3 or more land.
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
		AddSymbolPay(1, 0, 0, 15, 75, 250);
		AddSymbolPay(2, 0, 0, 10, 50, 200);
		AddSymbolPay(3, 0, 0, 10, 40, 150);
		AddSymbolPay(4, 0, 0, 5, 25, 100);
		AddSymbolPay(5, 0, 0, 5, 20, 100);
		AddSymbolPay(6, 0, 0, 5, 15, 75);
		AddSymbolPay(7, 0, 0, 5, 15, 75);
		AddSymbolPay(8, 0, 0, 25, 200, 1000);
		AddSymbolPay(9, 0, 0, 2, 10, 50);
	}

	/// <summary>
	/// Each reel holds 10 fire pots and 4 wilds in 64 stops, so 4 pots on a line come up every few
	/// dozen spins. The 4 cats stand at least 3 stops apart, so a reel never shows two.
	/// </summary>
	public override void InitReelProbs()
	{
		base.InitReelProbs();
		int[][] reelStrips = new int[5][]
		{
			new int[64]
			{
				7, 3, 4, 6, 3, 7, 6, 5, 1, 7,
				9, 2, 3, 6, 8, 2, 9, 0, 4, 1,
				8, 5, 4, 0, 8, 6, 9, 8, 5, 7,
				5, 1, 7, 2, 0, 7, 2, 1, 5, 4,
				7, 6, 0, 5, 6, 1, 3, 5, 2, 3,
				6, 5, 4, 5, 6, 7, 4, 9, 0, 4,
				3, 5, 1, 2
			},
			new int[64]
			{
				1, 6, 7, 5, 3, 9, 5, 7, 6, 9,
				5, 6, 5, 0, 3, 7, 3, 1, 4, 8,
				3, 9, 6, 5, 6, 2, 1, 4, 7, 2,
				8, 6, 7, 5, 4, 2, 1, 8, 7, 6,
				4, 7, 5, 8, 1, 3, 0, 4, 2, 5,
				4, 0, 2, 4, 6, 0, 5, 2, 3, 1,
				9, 7, 5, 0
			},
			new int[64]
			{
				7, 9, 8, 6, 1, 6, 7, 6, 8, 2,
				4, 0, 5, 7, 5, 1, 6, 2, 4, 0,
				2, 5, 3, 5, 9, 7, 3, 2, 7, 3,
				2, 0, 6, 3, 5, 6, 5, 4, 7, 1,
				5, 4, 8, 1, 8, 3, 4, 9, 4, 5,
				1, 0, 3, 6, 1, 7, 4, 5, 7, 9,
				0, 2, 5, 6
			},
			new int[64]
			{
				9, 1, 5, 7, 9, 5, 0, 7, 6, 2,
				3, 6, 4, 2, 3, 7, 3, 5, 4, 3,
				1, 0, 4, 5, 2, 7, 9, 3, 6, 4,
				8, 1, 7, 0, 7, 1, 2, 6, 8, 5,
				6, 8, 6, 1, 4, 5, 2, 9, 5, 2,
				6, 8, 7, 4, 5, 0, 3, 5, 6, 5,
				7, 1, 4, 0
			},
			new int[64]
			{
				4, 0, 2, 9, 5, 2, 4, 6, 7, 1,
				9, 7, 2, 5, 6, 5, 8, 0, 2, 6,
				5, 1, 6, 7, 3, 8, 7, 0, 3, 4,
				0, 5, 3, 1, 9, 5, 6, 0, 2, 5,
				8, 4, 7, 6, 3, 4, 1, 3, 8, 5,
				9, 1, 6, 4, 3, 1, 4, 7, 2, 6,
				5, 7, 5, 7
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

	public override int GetScatterSymbol()
	{
		return 9;
	}
}
