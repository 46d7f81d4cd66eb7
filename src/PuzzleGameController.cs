/*
 * Drives a slot machine scene on top of GameController. Awake loads popup textures, grants a
 * one-time 100 spins, caches spin state from DataAdapter, and subscribes to slot, ad and Android
 * billing events; OnDestroy removes those subscriptions. Each frame, Update advances and draws the
 * game, then either runs the buy-spins popup or passes input to popups, the handpay screen and the
 * game. Slot events count down paid spins, move coins between Inventory and the machine, and open
 * the popup once spins run out. Opening the popup starts the billing service, and purchase or
 * rewarded-ad callbacks add spins in DataAdapter and refresh the cached count.
 */
using UnityEngine;
using System.Collections;

public class PuzzleGameController : GameController
{
	/// <summary>
	/// Price labels drawn by drawGUI; Awake fills them with fixed strings.
	/// </summary>
	public string[] spinPrices = new string[5];
	
	// IAP stuff
	private const string googlePublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	private const int SCREEN_WIDTH  = 1024;
	private const int SCREEN_HEIGHT  = 680;
	private const int REFRESH_DEPOSIT_AMOUNT = 5000;
	protected bool unlimitedSpins;  // Do we have unlimited spins and can we play.
	/// <summary>
	/// Cached copy of the stored spin count. It is decremented alongside DataAdapter on paid spins
	/// and re-read from DataAdapter after rewards and purchases, so the two stay equal.
	/// </summary>
	protected int spinsRemaining;
	protected bool showingPaychart;
	private int betAmount;
	
	protected Texture2D PurchasePromptScreenTexture2D;
	
	protected PhantomTexture buySpinsPopupPhantomTexture;
	private PhantomTexture popupDarkenTexture;
	
	
	protected PhantomTexture watchAdButtonPhantomTexture;
	private Texture2D blackSquareTexture2D;
	
	
	private Texture2D LoadingTex2D;
	private PhantomTexture loadingTexture;
	
	/// <summary>
	/// True from showPurchasePopup until transaction restore finishes or fails; while it is set,
	/// the loading image is drawn and popup clicks are ignored.
	/// </summary>
	private bool loadingPrices;
	
	/// <summary>
	/// Set by showPurchasePopup and cleared by hidePurchasePopup; it only has an effect while
	/// unlimitedSpins is false.
	/// </summary>
	protected bool showBuySpinsPopup;
    // Handpay class
	protected PyramidHandpayClass handpayClass;
	
	protected GUISkin purchaseSkin;
	
	
	private bool iosCanMakePayments;
	
	public PuzzleGameController() {
		
	}

	public override void Awake()
	{	
		base.Awake();
		purchaseSkin = (GUISkin) Resources.Load("PurchaseSkin");
        DrawUtils.SetStretchMode(StretchMode.FILL_SCREEN);
		DrawUtils.SetAspectRatio(AspectRatios.AR_1024X680);
	    PopupText.Init();
		
		handpayClass = new PyramidHandpayClass();
		
		PurchasePromptScreenTexture2D = (Texture2D) Resources.Load("Textures/PurchasePromptScreen");
		buySpinsPopupPhantomTexture = new PhantomTexture(PurchasePromptScreenTexture2D, 0.87890625f, 0.88235295f);
		watchAdButtonPhantomTexture = new PhantomTexture((Texture2D) Resources.Load("Textures/WatchAd"), 0.5498047f, 0.11764706f);
		
		blackSquareTexture2D = (Texture2D) Resources.Load("Textures/blackSquare");
		popupDarkenTexture = new PhantomTexture(blackSquareTexture2D);
		
		LoadingTex2D = (Texture2D) Resources.Load("Textures/Loading");
		loadingTexture = new PhantomTexture(LoadingTex2D, 0.5f, 0.09411765f);
		
		// First-launch grant: the flag is stored before the 100 spins are added, so later Awakes
		// skip the grant.
		if (!DataAdapter.getInitialSpinsGiven()) {
			DataAdapter.setInitialSpinsGiven();
			DataAdapter.adjustSpinsRemaining(100);
		}
			
		// Both values are read once here, so any later change must update this copy as well as
		// DataAdapter.
		unlimitedSpins = DataAdapter.getUnlimitedSpins();
	    spinsRemaining = DataAdapter.getSpinsRemaining();
		
        // Register event listeners.
        SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.SPIN_STARTED, onSpinStarted);
        SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.READY_FOR_NEW_SPIN, onReadyForNewSpin);
        SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.PAYOUT, HandleSlotPayout);
        SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.SHOW_PAYCHARTS, onShowPaycharts);
        SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.CLOSE_PAYCHARTS, onClosePaycharts);
        
		// These two registrations also pass a veto handler; OnDestroy removes them with the same
		// handler pair, so both arguments must stay matched.
		SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.CASH_OUT, HandleSlotCashOut, VetoSlotCashOut);
        SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.SHOW_INSERT_MONEY, HandleShowInsertMoney, VetoShowInsertMoney);
		
		AdColony.OnV4VCResult = OnV4VCResult;
		
		
	    // listen to all store events
		IABAndroidManager.purchaseSucceededEvent += purchaseSuccessful;
		IABAndroidManager.purchaseRefundedEvent += purchaseRefunded;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelled;
		IABAndroidManager.purchaseFailedEvent += purchaseFailed;
		IABAndroidManager.transactionsRestoredEvent += restoreTransactionsFinished;
		IABAndroidManager.transactionRestoreFailedEvent += restoreTransactionsFailed;
		
		// Where each index appears on screen is decided in drawGUI, not by array order.
		spinPrices[0] = "$4.99";
		spinPrices[1] = "$3.99";
		spinPrices[2] = "$2.99";
		spinPrices[3] = "$1.99";
		spinPrices[4] = "$0.99";
	}
	
	
	 public override IEnumerator Start()
    {
		                
        // Requires a scene object named ParentObject that carries both a PhantomGame and a
        // GameRenderer.
        myGame = GameObject.Find("ParentObject").GetComponent<PhantomGame>();
        gameRenderer = GameObject.Find("ParentObject").GetComponent<GameRenderer>();
        DrawUtils.SetGameRenderer(gameRenderer);
        PhantomTexture.SetGameRenderer(gameRenderer);
				
		// Create the handpay class and init with the game type
		handpayClass.Init(myGame.GetSlotType());
		return null;
    }
	
    public override void OnDestroy()
    {
        // Remove the Event Listeners we registered on awake.
        SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.SPIN_STARTED, onSpinStarted);
        SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.READY_FOR_NEW_SPIN, onReadyForNewSpin);
        SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.PAYOUT, HandleSlotPayout);
        SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.SHOW_PAYCHARTS, onShowPaycharts);
        SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.CLOSE_PAYCHARTS, onClosePaycharts);
               
		
		PopupText.Deinit();
		
        SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.CASH_OUT, HandleSlotCashOut, VetoSlotCashOut);
        SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.SHOW_INSERT_MONEY, HandleShowInsertMoney, VetoShowInsertMoney);
        
		// stop listening for store events
		
		IABAndroid.stopBillingService();
		
		IABAndroidManager.purchaseSucceededEvent -= purchaseSuccessful;
		IABAndroidManager.purchaseRefundedEvent -= purchaseRefunded;
		IABAndroidManager.purchaseCancelledEvent -= purchaseCancelled;
		IABAndroidManager.purchaseFailedEvent -= purchaseFailed;
		IABAndroidManager.transactionsRestoredEvent -= restoreTransactionsFinished;
		IABAndroidManager.transactionRestoreFailedEvent -= restoreTransactionsFailed;
		
	}
	
	public override void Update() {
		
		
		// Order matters: text objects update and rendering starts before the game updates and
		// draws, and PopupText draws before the handpay screen, which stays hidden while a popup
		// message is showing.
		PhantomText.UpdateAllObjects();
		
		DrawUtils.StartRender();		
		
		myGame.UpdateGame();
	    PopupText.Update();
		
		PopupText.AllowPopup(true);
		
		
        PopupText.Draw();
		
		if (!PopupText.isShowing())
		{
			handpayClass.Draw();
		}
		
		
		// While the buy-spins popup is open it takes all of the frame's input, so the game,
		// PopupText and the handpay screen get none until it closes.
		if (!unlimitedSpins && showBuySpinsPopup)
		{
			// A half-transparent black overlay dims the game behind the popup.
			popupDarkenTexture.DrawMid(0.5f, 0.5f, new RenderTransform(0.0f, new PhantomColor(1.0f, 1.0f, 1.0f, 0.5f), 1.0f));
			buySpinsPopupPhantomTexture.DrawMid(0.5f, 0.5f, null);
			
			// only show watch ad button if ad is ready
			if (AdColony.IsV4VCAvailable())
			{
				watchAdButtonPhantomTexture.DrawMid(0.5f, 0.85f, null);
			}
			
			if (loadingPrices)
			{
				loadingTexture.DrawMid(0.5f, 0.5f, null);
			}
			
			
			// check if purchase is clicked
			
			//forget about buttons, calculate rectangles from popup image
			//minX=0.27, maxX=0.76
			//minY=0.379, maxY=0.5
			
			
			if (!loadingPrices && Input.GetMouseButtonDown(0))
			{
				// Hit areas are normalized screen rectangles given as x, y, width, height. The
				// unlimited area spans 0.27 to 0.27+0.49=0.76 across and 0.379 to 0.379+0.121=0.5
				// down. The chain below tests the areas in order, and the first match wins.
				PhantomRect unlimitedSpinsRect = new PhantomRect(0.270f, 0.379f, 0.48999998f, 0.12099999f);
				
				PhantomRect spin1000Rect = new PhantomRect(0.1258681f, 0.5240905f, 0.3664385f, 0.11021799f);
				PhantomRect spin250Rect = new PhantomRect(0.1258681f, 0.6550211f, 0.3664385f, 0.11481881f);
				PhantomRect spin500Rect = new PhantomRect(0.5107766f, 0.5240905f, 0.3654884f, 0.11021799f);
				PhantomRect spin100Rect = new PhantomRect(0.5107766f, 0.6550211f, 0.3654884f, 0.11481881f);
				
				// The ad area is tested even when its button is not drawn, so the click handler
				// checks IsV4VCAvailable again.
				PhantomRect watchAdToPlayRect = new PhantomRect(0.215f, 0.782f, 0.566f, 0.15100002f);
				
				
				PhantomRect buySpinsCancelButtonRect = new PhantomRect(0.823f, 0.04f, 0.139f, 0.15f);
				
				Debug.Log(PhantomUtil.GetCurrentMouseCoord().x + ", " + PhantomUtil.GetCurrentMouseCoord().y);
				
				// A click only starts a purchase; spins are granted later in purchaseSuccessful,
				// once the store reports success.
				if (unlimitedSpinsRect.Contains(PhantomUtil.GetCurrentMouseCoord()))
						IABAndroid.purchaseProduct("unlimited_spins");
				else if (spin1000Rect.Contains(PhantomUtil.GetCurrentMouseCoord()))
						IABAndroid.purchaseProduct("1000_spins");
				else if (spin500Rect.Contains(PhantomUtil.GetCurrentMouseCoord()))
						IABAndroid.purchaseProduct("500_spins");
				else if (spin250Rect.Contains(PhantomUtil.GetCurrentMouseCoord()))
						IABAndroid.purchaseProduct("250_spins");
				else if (spin100Rect.Contains(PhantomUtil.GetCurrentMouseCoord()))
						IABAndroid.purchaseProduct("100_spins");
						
				else if (watchAdToPlayRect.Contains(PhantomUtil.GetCurrentMouseCoord()))
				{
					if (AdColony.IsV4VCAvailable())
					{
						Debug.Log("showing v4vc ad");
						AdColony.ShowV4VC(false);
					}
				}	
				else if (buySpinsCancelButtonRect.Contains(PhantomUtil.GetCurrentMouseCoord()))
				{
					// Closing also stops the billing service and drops the billingSupported
					// listener.
					hidePurchasePopup();
					
					// if no spins remaining, just cash out
					if (spinsRemaining <= 0)
						SlotEventDispatcher.Broadcast(new SlotEventDoCashout());
				}
			}
		}
		else
		{
			// Input falls through in order: PopupText first, then the handpay screen, and the game
			// only if neither used the click.
			if (!PopupText.HandleInput() && !handpayClass.HandleInput())
				myGame.HandleInput();
		}
	}
	
	 public virtual void OnGUI()
    {
       
        drawGUI();
    }
	
	
	
	
    public virtual VetoVote VetoSlotCashOut(SlotEvent e)
    {
        // Cash-outs are never blocked here; subclasses can override this to return another vote.
        return VetoVote.ALLOW;
    }


    public void HandleSlotCashOut(SlotEvent e)
    {
		int playerIndex = PlayerPrefs.GetInt("CurrentPlayer");
		
		
		Inventory.Hide();
		// Marks the next load as not fresh before any scene switch.
		DataAdapter.setBool(DataAdapter.Flag.notFreshLoad, true);
		
		// check if leaving machine
		SlotEventCashOut ee = (SlotEventCashOut) e;
		if (ee.bLeaveMachine)
		{
			// Only the leave-machine variant changes scene, and Map is not reloaded when it is
			// already the loaded level.
			if (Application.loadedLevelName != "Map")
				Application.LoadLevel("Map");
		}
    }
	
	
    public void HandleShowInsertMoney(SlotEvent e)
    {
    }
    /// <summary>
    /// Does the insert-money step itself: it broadcasts an insert of the player's coins capped at
    /// 10000 (25000 coins inserts 10000, 800 inserts 800), then returns DENY for the event it was
    /// asked about.
    /// </summary>
    public VetoVote VetoShowInsertMoney(SlotEvent e)
    {
		// insert all the player's money
		int playerCoins = Inventory.GetQuantity(Inventory.ItemID.coins);
		
		if (playerCoins > 10000)
			playerCoins = 10000;
			
		SlotEventDispatcher.Broadcast(new SlotEventInsertMoney(playerCoins, 0, true));
		
        return VetoVote.DENY;
    }


    public void onSpinStarted(SlotEvent e)
    {
		SlotEventSpinStarted ee = (SlotEventSpinStarted) e;
		// The stake is credits per line times lines played, e.g. 5 × 20 = 100. It is stored even
		// for free spins and unlimited mode, because onReadyForNewSpin uses it for its top-up
		// check.
		betAmount = ee.creditsPerLine * ee.linesPlayed;
		// Free spins and unlimited mode cost neither a spin nor coins.
		if (!unlimitedSpins && !ee.bFreeSpin)
		{
			spinsRemaining--;
			
			// decrement spins in dataadapter
			DataAdapter.adjustSpinsRemaining(-1);
		
			// Coins leave Inventory when the spin starts; HandleSlotPayout adds any winnings back.
			Inventory.SetQuantity(Inventory.ItemID.coins, Inventory.GetQuantity(Inventory.ItemID.coins) - betAmount);
		}
    }

    public void onReadyForNewSpin(SlotEvent e)
    {
		// In limited mode, the purchase popup opens whenever the count is zero or below.
		if (!unlimitedSpins)
		{
			// check if spins are out
			if (spinsRemaining <= 0)
			{
				// popup for buying spins
				showPurchasePopup();
			}
		}
		
			
        // Request more money when we need more
        SlotEventReadyForNewSpin ee = (SlotEventReadyForNewSpin) e;

        if (ee != null)
        {
			// In unlimited mode, a top-up happens when the last stake exceeds the credits in the
			// machine: the wallet is raised to 5000 if it cannot cover the stake, then 5000
			// credits are inserted. With a stake of 100, 40 credits in and 60 coins, coins become
			// 5000 and 5000 is inserted.
			if (unlimitedSpins)
			{
				// automatically deposit money if player cannot afford spin
				if (betAmount > ee.creditsIn)
				{
					//make sure player has enough to deposit
					int playerCoins = Inventory.GetQuantity(Inventory.ItemID.coins);
					if (playerCoins < betAmount)
						Inventory.SetQuantity(Inventory.ItemID.coins, REFRESH_DEPOSIT_AMOUNT);
						
					SlotEventDispatcher.Broadcast(new SlotEventInsertMoney(REFRESH_DEPOSIT_AMOUNT, 0, true));
				}
			}			
        }

        // Automatically put up handpay screen if needed
        SlotEventReadyForNewSpin e2 = (SlotEventReadyForNewSpin)e;

        // At 50000 credits or more the handpay screen opens. Its value is credits times the
        // denomination in pennies, widened to long before multiplying, e.g. 50000 × 25 = 1250000.
        if (e2.creditsIn >= 50000)
        {
            SlotEventDispatcher.Broadcast(new SlotEventHandPay());

            // Show the handpay value
            handpayClass.Show((long)e2.creditsIn * SlotUtilityFunctions.GetDenomInPennies((SlotMachineDenominations)e2.denom));
        }
    }

    public void HandleSlotPayout(SlotEvent e)
    {
        // Winnings go straight into the player's Inventory coins.
        SlotEventPayout e2 = (SlotEventPayout)e;

		// adjust inventory
		Inventory.SetQuantity(Inventory.ItemID.coins, Inventory.GetQuantity(Inventory.ItemID.coins) + e2.creditsPaid);
    }

	public void onShowPaycharts(SlotEvent e) {
		showingPaychart = true;
	}
	 public void onClosePaycharts(SlotEvent e) {
		showingPaychart = false;
	}
	
	public void drawGUI() {
		// Scales a 1024-wide layout to the real screen width, so the label rectangles below are
		// given in layout pixels.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3((float)Screen.width / SCREEN_WIDTH, Screen.height/768f,1));
	
		if (!unlimitedSpins && showBuySpinsPopup)
		{
			// buy spin popup
			GUI.skin = purchaseSkin;
			// Labels are placed by screen position, not array order: index 0 sits on top, 1 and 3
			// form the left column, and 2 and 4 the right column.
			GUI.Label(new Rect(545, 315, 160, 50), spinPrices[0]);
			GUI.Label(new Rect(335, 415, 160, 50), spinPrices[1]);
			GUI.Label(new Rect(335, 515, 160, 50), spinPrices[3]);
			GUI.Label(new Rect(728, 415, 160, 50), spinPrices[2]);
			GUI.Label(new Rect(728, 515, 160, 50), spinPrices[4]);
		}
		
		
	}
	
	
	public void OnApplicationQuit()
	{
		
		// auto forcing cashout
		SlotEventDispatcher.Broadcast(new SlotEventDoCashout());
		
		
		IABAndroid.stopBillingService();
	}
	
	
	/// <summary>
	/// Rewarded-ad callback: on success it adds 10 stored spins and re-reads the count so the
	/// cached field matches DataAdapter; name and amount are only logged.
	/// </summary>
	void OnV4VCResult(bool success, string name, int amount)
	{
		if(success)
		{
			Debug.LogWarning("V4VC SUCCESS: " + amount + " " + name);
			DataAdapter.adjustSpinsRemaining(10);
			spinsRemaining = DataAdapter.getSpinsRemaining();
			PopupText.showPopup("10 free spins have been awarded!");
		}
		else
		{
			Debug.LogWarning("V4VC FAILED!");
		}
	}
	
	
	
	
	// method is called only once, after the BillingService has been sucesfully bound
	public void onBillingSupported( bool supported )
	{
		// Restore runs whether or not billing is supported, and its finished or failed callback is
		// what clears loadingPrices.
		Debug.Log("Billing supported callback: " + supported);
		
		// restore any old purchases
		IABAndroid.restoreTransactions();
	}
	
	/// <summary>
	/// Starts the chain that ends the loading state: billing init and availability check, then
	/// onBillingSupported, then the restore callbacks. hidePurchasePopup removes the
	/// billingSupported handler; without that, each reopening would add another copy of it.
	/// </summary>
	protected void showPurchasePopup() {
		
		showBuySpinsPopup = true;
		
		loadingPrices = true;
		
		
		// register a callback for this to get prices
		IABAndroidManager.billingSupportedEvent += onBillingSupported;
		
		IABAndroid.init(googlePublicKey);
		IABAndroid.startCheckBillingAvailableRequest();
	}
	
	protected void hidePurchasePopup() {
		IABAndroid.stopBillingService();
		
		IABAndroidManager.billingSupportedEvent -= onBillingSupported;
		
		showBuySpinsPopup = false;
	}

	public void purchaseSuccessful( string productId )
	{
		Debug.Log( "purchased product: " + productId );
		
		// A product ID that matches no case changes nothing and leaves the popup open.
		switch (productId) {
		case "unlimited_spins":
			
			// Stored so that Awake reads unlimited mode back on the next load; setting the field
			// also stops the popup from drawing at once.
			DataAdapter.setUnlimitedSpins();
				
			unlimitedSpins = true;
			
			hidePurchasePopup();
			break;
			
		case "1000_spins":
			DataAdapter.adjustSpinsRemaining(1000);
			
			// check spinsRemaining because maybe it was overwritten while this popup was out
			spinsRemaining = DataAdapter.getSpinsRemaining();
			
			hidePurchasePopup();
			
			break;
		case "500_spins":
			DataAdapter.adjustSpinsRemaining(500);
			
			// check spinsRemaining because maybe it was overwritten while this popup was out
			spinsRemaining = DataAdapter.getSpinsRemaining();
			
			hidePurchasePopup();
			break;
		case "250_spins":
			DataAdapter.adjustSpinsRemaining(250);
			
			// check spinsRemaining because maybe it was overwritten while this popup was out
			spinsRemaining = DataAdapter.getSpinsRemaining();
			
			hidePurchasePopup();
			break;
		case "100_spins":
			DataAdapter.adjustSpinsRemaining(100);
			
			// check spinsRemaining because maybe it was overwritten while this popup was out
			spinsRemaining = DataAdapter.getSpinsRemaining();
			
			hidePurchasePopup();
			break;
		
		}
	}
	
	
	public void purchaseRefunded( string productId ) {
		Debug.Log( "purchased refunded: " + productId );
	}
	
	
	public void purchaseFailed( string productId )
	{
		Debug.Log( "purchased failed: " + productId );
	}
	
	
	public void purchaseCancelled( string productId ) {
		Debug.Log( "purchased cancelled: " + productId );
	}
	
	// Called when restoreTransactions failed
	public void restoreTransactionsFailed( string error )
	{
		Debug.Log( "restoreTransactionsFailed: " + error );
		// Clearing the flag on failure as well keeps the popup clickable after a failed restore.
		loadingPrices = false;
	}

	
	// Called when restoreTransactions finished.
	public void restoreTransactionsFinished()
	{
		Debug.Log( "restoreTransactionsFinished" );
		// Ends the loading state, which lets popup clicks through.
		loadingPrices = false;
	}
	
	
}
