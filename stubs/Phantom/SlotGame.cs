// Stand-in for the maker's five-reel slot engine, written from what the game's slot machines ask
// of it: reels from the game's strips, pays from its table, 20 lines with wilds, scatters, the
// bonus queue, credits and the slot events. Its on-screen buttons are hit by a tap (screen
// fractions, y down): Cash out 0.20-0.34, Pay table 0.43-0.57 and Spin 0.66-0.80, all at y
// 0.80-0.90. Headless, it draws its meters, buttons and reel window as text.
using System.Collections;
using UnityEngine;

public class PhantomFiveReelConvertedSlotGame : PhantomGame
{
	public const int PHANTOM_H_ALIGN_CENTER = 1;
	public const int PHANTOM_V_ALIGN_MIDDLE = 2;

	// The 20 lines, a row (0 top to 2 bottom) for each reel.
	private static readonly string[] paylines = { "11111", "00000", "22222", "01210", "21012", "10001", "12221", "00122", "22100", "12101",
		"10121", "01110", "21112", "01010", "21212", "11011", "11211", "00200", "22022", "02220" };
	private static readonly PhantomRect cashOutRect = new PhantomRect(0.20f, 0.80f, 0.14f, 0.10f);
	private static readonly PhantomRect payTableRect = new PhantomRect(0.43f, 0.80f, 0.14f, 0.10f);
	private static readonly PhantomRect spinRect = new PhantomRect(0.66f, 0.80f, 0.14f, 0.10f);

	protected bool bDreamWorld;
	protected int animatingSymbolCount;
	protected AnimatingTileMap[] animatingSymbols;
	protected int m_iNumberOfPaylines, m_iNumberOfPaycharts, m_iPaylinesBetCount, m_iBetPerLine, m_iMaxBetPerLine;
	protected int m_iNumberOfSmallPaySounds, m_iNumberOfNormalPayCounterLoops;
	protected int[] iSymbolRank;
	protected SlotReel[] slotReels;
	protected PhantomPoint[,] symbolCoords;
	protected PhantomTexture pLeftSkittles, pRightSkittles;
	protected PhantomPoint leftSkittlesCoord, rightSkittlesCoord;
	protected bool m_bDoingFreeSpins, m_bNeedToPlayWinningWildSound;
	protected int m_iCurrentReel, m_nBonusTriggerSoundsPlayed;
	protected long m_i64BonusWinAmount;
	protected PhantomArrayList<SlotWinningLine> currentWinningLines = new PhantomArrayList<SlotWinningLine>();

	private enum SpinState { Idle, Spinning, ShowingTrigger, InBonus, Paying }

	private SpinState state = SpinState.Idle;
	private int[,] pays;
	private int credits, lineWin;
	private long bonusWin;
	private int[] cheatStops;
	private float spinStartTime, triggerEndTime;
	private PhantomArrayList<BonusInformation> bonusQueue = new PhantomArrayList<BonusInformation>();
	private int bonusIndex;
	private bool linesPaid, showingPayTable;

	private void Start()
	{
		SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.INSERT_MONEY, OnInsertMoney);
		SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.SET_CHEAT_FOR_NEXT_SPIN, OnSetCheat);
		SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.DO_CASHOUT, OnDoCashout);
		SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.HAND_PAY, OnHandPay);
		Init();
		SlotEventDispatcher.Broadcast(new SlotEvent(SlotEventTypes.FINISHED_LOADING));
	}

	private void OnDestroy()
	{
		SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.INSERT_MONEY, OnInsertMoney);
		SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.SET_CHEAT_FOR_NEXT_SPIN, OnSetCheat);
		SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.DO_CASHOUT, OnDoCashout);
		SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.HAND_PAY, OnHandPay);
		DeInit();
	}

	// The player's coins are the bank: an insert leaves the machine holding the amount inserted.
	private void OnInsertMoney(SlotEvent e)
	{
		credits = ((SlotEventInsertMoney)e).credits;
	}

	private void OnSetCheat(SlotEvent e)
	{
		cheatStops = ((SlotEventSetCheatForNextSpin)e).stops;
	}

	private void OnDoCashout(SlotEvent e)
	{
		CashOut();
	}

	private void OnHandPay(SlotEvent e)
	{
		credits = 0;
	}

	// The game's own Init runs the chain; the engine itself has nothing to set up.
	public virtual void Init()
	{
	}

	public virtual void InitGameVariables()
	{
		m_eSlotType = SlotTypes.FIVE_REEL;
		m_iMaxBetPerLine = 5;
	}

	protected void InitPaylineRenderer()
	{
	}

	public virtual void InitSymbolPays()
	{
		iSymbolRank = new int[animatingSymbolCount];
		pays = new int[animatingSymbolCount, 5];
		for (int i = 0; i < animatingSymbolCount; i++)
			iSymbolRank[i] = -1;
	}

	protected void AddSymbolPay(int symbol, int pay1, int pay2, int pay3, int pay4, int pay5)
	{
		int[] p = { pay1, pay2, pay3, pay4, pay5 };
		for (int i = 0; i < 5; i++)
			pays[symbol, i] = p[i];
	}

	protected void InitReels()
	{
		slotReels = new SlotReel[5];
		symbolCoords = new PhantomPoint[5, 5];
		for (int reel = 0; reel < 5; reel++) {
			slotReels[reel] = new SlotReel();
			for (int row = 0; row < 5; row++)
				symbolCoords[reel, row] = new PhantomPoint(0.1875f + 0.15625f * reel, 0.5f + 0.20833333f * (row - 2));
		}
	}

	public virtual void InitReelProbs()
	{
	}

	protected void SetSavedReels()
	{
	}

	protected void InitBonusCoords()
	{
	}

	public virtual void InitGraphics()
	{
		leftSkittlesCoord = new PhantomPoint(0.05f, 0.5f);
		rightSkittlesCoord = new PhantomPoint(0.95f, 0.5f);
	}

	public virtual void InitSounds()
	{
	}

	public virtual void DeleteSounds()
	{
	}

	public virtual void DeInit()
	{
	}

	public virtual void DeleteAllocatedResources()
	{
	}

	public virtual void UnloadTextures()
	{
	}

	public virtual string GetSlotSoundFilename(SoundTypes eSoundType)
	{
		return "";
	}

	public virtual string GetStoryboardMusicFilename()
	{
		return "";
	}

	public virtual string GetWinningWildSoundFilename()
	{
		return "";
	}

	public virtual string GetTriggeredFeatureSoundFilename(int triggeringSymbol)
	{
		return "";
	}

	public virtual string GetWinningSymbolSoundFilename()
	{
		return "";
	}

	public virtual void PlaySymbolLandingSound()
	{
	}

	public virtual float GetCounterLoopBeatTime(CreditCounterLoopTypes eType)
	{
		return 0f;
	}

	public virtual string GetCounterLoopSFXFilename(CreditCounterLoopTypes eType)
	{
		return "";
	}

	public virtual string GetStingerSFXFilename(CreditCounterLoopTypes eType)
	{
		return "";
	}

	public virtual string GetSmallPaySFXFilename()
	{
		return "";
	}

	public virtual int GetWildSymbol()
	{
		return -1;
	}

	public virtual int GetScatterSymbol()
	{
		return -1;
	}

	public virtual int GetBonusSymbol()
	{
		return -1;
	}

	public virtual bool SymbolIsWild(int symbolType)
	{
		return symbolType == GetWildSymbol();
	}

	public virtual bool IsABonusSymbol(int symbol)
	{
		return symbol == GetBonusSymbol();
	}

	protected bool IsAFreeSpinSymbol(int symbol)
	{
		return false;
	}

	protected bool IsAnOnReelsSpecialSymbol(int symbol)
	{
		return false;
	}

	public virtual int GetSymbolImageIndex(int reel, int row)
	{
		return slotReels[reel].GetReelSymbol(row);
	}

	protected int GetNumberOfSymbolsOnThisReel(int reel, int symbol)
	{
		int count = 0;
		for (int row = 1; row <= 3; row++) {
			if (GetSymbolImageIndex(reel, row) == symbol)
				count++;
		}
		return count;
	}

	protected int GetNumberOfSymbolsOnReels(int symbol)
	{
		int count = 0;
		for (int reel = 0; reel < 5; reel++)
			count += GetNumberOfSymbolsOnThisReel(reel, symbol);
		return count;
	}

	protected long GetTotalWinAmount()
	{
		return lineWin + bonusWin;
	}

	protected float timeGetTime()
	{
		return PhantomUtil.PhantomGetTimeMS();
	}

	protected void InitPoint(out PhantomPoint p, double x, double y)
	{
		p = new PhantomPoint((float)x, (float)y);
	}

	protected void InitRect(out PhantomRect r, double x, double y, double w, double h)
	{
		r = new PhantomRect((float)x, (float)y, (float)w, (float)h);
	}

	protected bool IsPointInRect(PhantomPoint p, PhantomRect r)
	{
		return r.Contains(p);
	}

	// The camera shake is visual only.
	protected IEnumerator DoScreenShake(float startTime, float duration, float intensity)
	{
		yield break;
	}

	// The bonus queue: pre-pay rounds run once the reels stop, post-pay rounds after the lines pay.
	protected virtual void AddPrePayBonusRoundsToQueue(PhantomArrayList<BonusInformation> pQueue)
	{
	}

	protected virtual void AddPostPayBonusRoundsToQueue(PhantomArrayList<BonusInformation> pQueue)
	{
	}

	protected void AddBonusToQueue(BonusInformation info, PhantomArrayList<BonusInformation> pQueue)
	{
		pQueue.PushBack(info);
	}

	protected int GetCurrentBonusID()
	{
		return bonusQueue[bonusIndex].iUniqueID;
	}

	public virtual void InitBonus()
	{
	}

	public virtual void UpdateBonus()
	{
	}

	public virtual void HandleBonusInput()
	{
	}

	public virtual void RenderBonusRound()
	{
	}

	protected void CheckPostOnReelsSpecialStatus()
	{
		EndBonus();
	}

	// The second-screen bonus pays what it won into the spin's win.
	protected void CheckPostSecondScreenBonusStatus()
	{
		if (state == SpinState.InBonus)
			bonusWin += m_i64BonusWinAmount;
		EndBonus();
	}

	private void EndBonus()
	{
		if (state != SpinState.InBonus)
			return;
		state = SpinState.Paying;
		bonusIndex++;
		SlotEventDispatcher.Broadcast(new SlotEvent(SlotEventTypes.BONUS_ENDED));
	}

	public virtual void ResetSpinBasedVariables()
	{
	}

	public virtual void UpdateSymbolOverlayLayer()
	{
	}

	public virtual void RenderSymbolOverlayLayer()
	{
	}

	public virtual void RenderSkittles()
	{
	}

	public virtual void RenderReelPlateLayer()
	{
	}

	protected void RenderCaseDenomination()
	{
	}

	protected void RenderGameLogoAndInfoBanners()
	{
	}

	protected void RenderSlotCaseButtons()
	{
		Engine.Draw("Cash out");
		Engine.Draw("Pay table");
		Engine.Draw("Spin");
	}

	protected void RenderPreSymbolLayer()
	{
	}

	// The reel window, a line a row, once the reels have stopped.
	protected void RenderSymbolsLayer()
	{
		if (state == SpinState.Spinning)
			return;
		for (int row = 1; row <= 3; row++) {
			string symbols = "";
			for (int reel = 0; reel < 5; reel++)
				symbols += " " + GetSymbolImageIndex(reel, row);
			Engine.Draw("Row " + row + ":" + symbols);
		}
	}

	protected void RenderSavedSymbolsLayer()
	{
	}

	protected void RenderPaylineLayer()
	{
	}

	protected void RenderPaylineOverlayLayer()
	{
	}

	protected void RenderCreditAndBetInformation()
	{
		Engine.Draw("Credits " + credits);
		Engine.Draw("Bet " + m_iBetPerLine * m_iPaylinesBetCount);
		Engine.Draw("Win " + GetTotalWinAmount());
	}

	protected void RenderDashboardInformationText()
	{
	}

	protected void RenderGameOverlay()
	{
		if (!showingPayTable)
			return;
		for (int symbol = 0; symbol < animatingSymbolCount; symbol++)
			Engine.Draw("Pays " + symbol + ": " + pays[symbol, 0] + " " + pays[symbol, 1] + " " + pays[symbol, 2] + " " + pays[symbol, 3] + " " + pays[symbol, 4]);
	}

	private void RenderLayers()
	{
		RenderReelPlateLayer();
		RenderCaseDenomination();
		RenderGameLogoAndInfoBanners();
		RenderSlotCaseButtons();
		RenderPreSymbolLayer();
		RenderSymbolsLayer();
		RenderSavedSymbolsLayer();
		RenderSymbolOverlayLayer();
		RenderPaylineLayer();
		RenderPaylineOverlayLayer();
		RenderCreditAndBetInformation();
		RenderDashboardInformationText();
		RenderSkittles();
		RenderGameOverlay();
	}

	public override void UpdateGame()
	{
		if (state == SpinState.InBonus) {
			UpdateBonus();
			if (state == SpinState.InBonus)
				RenderBonusRound();
			return;
		}
		UpdateSymbolOverlayLayer();
		RenderLayers();
		if (state == SpinState.Spinning) {
			// The reels stop one after another, 250 ms apart.
			while (m_iCurrentReel < 5 && timeGetTime() >= spinStartTime + 500f + 250f * m_iCurrentReel) {
				PlaySymbolLandingSound();
				m_iCurrentReel++;
			}
			if (m_iCurrentReel == 5) {
				AddPrePayBonusRoundsToQueue(bonusQueue);
				state = SpinState.Paying;
			}
		}
		if (state == SpinState.ShowingTrigger && timeGetTime() >= triggerEndTime)
			StartBonus();
		if (state == SpinState.Paying)
			NextBonusOrPay();
	}

	public override void HandleInput()
	{
		if (state == SpinState.InBonus) {
			HandleBonusInput();
			return;
		}
		if (state != SpinState.Idle || !Input.GetMouseButtonUp(0))
			return;
		PhantomPoint p = PhantomUtil.GetCurrentMouseCoord();
		if (showingPayTable) {
			showingPayTable = false;
			SlotEventDispatcher.Broadcast(new SlotEvent(SlotEventTypes.CLOSE_PAYCHARTS));
		} else if (spinRect.Contains(p)) {
			Spin();
		} else if (cashOutRect.Contains(p)) {
			CashOut();
		} else if (payTableRect.Contains(p)) {
			showingPayTable = true;
			SlotEventDispatcher.Broadcast(new SlotEvent(SlotEventTypes.SHOW_PAYCHARTS));
		}
	}

	private void CashOut()
	{
		SlotEventCashOut e = new SlotEventCashOut();
		e.bLeaveMachine = true;
		if (SlotEventDispatcher.Broadcast(e))
			credits = 0;
	}

	private void Spin()
	{
		int bet = m_iBetPerLine * m_iPaylinesBetCount;
		if (credits < bet)
			SlotEventDispatcher.Broadcast(new SlotEvent(SlotEventTypes.SHOW_INSERT_MONEY));
		if (credits < bet)
			return;
		currentWinningLines.Clear();
		bonusQueue.Clear();
		bonusIndex = 0;
		lineWin = 0;
		bonusWin = 0;
		m_i64BonusWinAmount = 0;
		m_nBonusTriggerSoundsPlayed = 0;
		m_iCurrentReel = 0;
		linesPaid = false;
		ResetSpinBasedVariables();
		credits -= bet;
		SlotEventSpinStarted started = new SlotEventSpinStarted();
		started.creditsPerLine = m_iBetPerLine;
		started.linesPlayed = m_iPaylinesBetCount;
		SlotEventDispatcher.Broadcast(started);
		for (int reel = 0; reel < 5; reel++)
			slotReels[reel].SetReelPosition(cheatStops != null ? cheatStops[reel] : UnityEngine.Random.Range(0, 64));
		cheatStops = null;
		spinStartTime = timeGetTime();
		state = SpinState.Spinning;
	}

	private void NextBonusOrPay()
	{
		if (bonusIndex < bonusQueue.Size()) {
			BonusInformation bonus = bonusQueue[bonusIndex];
			triggerEndTime = timeGetTime() + (bonus.bNeedsToShowPaylineInfo ? bonus.fTimeToShowTriggered : 0f);
			state = SpinState.ShowingTrigger;
			if (triggerEndTime <= timeGetTime())
				StartBonus();
			return;
		}
		if (!linesPaid) {
			linesPaid = true;
			PayLines();
			AddPostPayBonusRoundsToQueue(bonusQueue);
			if (bonusIndex < bonusQueue.Size()) {
				NextBonusOrPay();
				return;
			}
		}
		Payout();
	}

	private void StartBonus()
	{
		state = SpinState.InBonus;
		SlotEventBonusStarted e = new SlotEventBonusStarted();
		e.bHideHUDItems = bonusQueue[bonusIndex].bHideHUDItems;
		SlotEventDispatcher.Broadcast(e);
		InitBonus();
	}

	// Each line pays its best run from the left: the wilds alone, or a symbol with the wilds
	// standing in for it (never for a bonus or scatter symbol). Then the scatters anywhere.
	private void PayLines()
	{
		for (int line = 0; line < m_iNumberOfPaylines; line++) {
			int[] s = new int[5];
			for (int reel = 0; reel < 5; reel++)
				s[reel] = GetSymbolImageIndex(reel, paylines[line][reel] - '0' + 1);
			int wilds = 0;
			while (wilds < 5 && SymbolIsWild(s[wilds]))
				wilds++;
			int symbol = wilds < 5 ? s[wilds] : -1, count = wilds;
			if (symbol >= 0 && !IsABonusSymbol(symbol) && symbol != GetScatterSymbol()) {
				while (count < 5 && (s[count] == symbol || SymbolIsWild(s[count])))
					count++;
			}
			int wildPay = wilds > 0 ? pays[s[0], wilds - 1] : 0;
			int symbolPay = count > wilds ? pays[symbol, count - 1] : 0;
			if (wildPay >= symbolPay) {
				symbol = s[0];
				count = wilds;
				symbolPay = wildPay;
			}
			if (symbolPay > 0)
				AddWin(symbol, count, symbolPay * m_iBetPerLine);
		}
		int scatter = GetScatterSymbol();
		if (scatter >= 0) {
			int count = GetNumberOfSymbolsOnReels(scatter);
			int scatterPay = count > 0 ? pays[scatter, Mathf.Min(count, 5) - 1] : 0;
			if (scatterPay > 0) {
				AddWin(scatter, count, scatterPay * m_iBetPerLine * m_iPaylinesBetCount);
				SlotEventScatterPay e = new SlotEventScatterPay();
				e.symbolCount = count;
				SlotEventDispatcher.Broadcast(e);
			}
		}
		for (int i = 0; i < currentWinningLines.Size(); i++) {
			SlotWinningLine won = currentWinningLines[i];
			if (won.symbolCount > 0 && !won.IsWinningSymbolType(scatter)) {
				SlotEventLinePay e = new SlotEventLinePay();
				for (int symbol = 0; symbol < animatingSymbolCount; symbol++) {
					if (won.IsWinningSymbolType(symbol))
						e.symbolRank = iSymbolRank[symbol];
				}
				e.symbolCount = won.symbolCount;
				SlotEventDispatcher.Broadcast(e);
			}
		}
		GetWinningSymbolSoundFilename();
	}

	private void AddWin(int symbol, int count, int creditsWon)
	{
		SlotWinningLine won = new SlotWinningLine();
		won.AddWinningSymbol(symbol);
		won.symbolCount = count;
		won.creditsWon = creditsWon;
		currentWinningLines.PushBack(won);
		lineWin += creditsWon;
	}

	private void Payout()
	{
		state = SpinState.Idle;
		credits += (int)GetTotalWinAmount();
		SlotEventPayout payout = new SlotEventPayout();
		payout.creditsPaid = (int)GetTotalWinAmount();
		SlotEventDispatcher.Broadcast(payout);
		SlotEventReadyForNewSpin ready = new SlotEventReadyForNewSpin();
		ready.creditsIn = credits;
		ready.denom = (int)SlotMachineDenominations.ONE_CENT;
		SlotEventDispatcher.Broadcast(ready);
	}
}
