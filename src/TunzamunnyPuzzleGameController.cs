/// <summary>
/// Slot controller for the tomb machine that turns paylines into inventory drops and forces set
/// outcomes at fixed spin counts, with all progress kept in DataAdapter flags.
/// </summary>
public class TunzamunnyPuzzleGameController : SlotGameController {
	private HighPaySymbolTracker symbolTracker = new HighPaySymbolTracker();	
	
	public TunzamunnyPuzzleGameController():base(){
	}
	
	public override void Awake() {
		base.Awake();
		DrawUtils.SetAspectRatio(AspectRatios.AR_4X3);
		// Each listener added here is removed in OnDestroy, so the handler set stays the same for
		// both.
		SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.FINISHED_LOADING, HandleFinishedLoading);
		SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.PAYOUT, HandlePayout);
		SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.READY_FOR_NEW_SPIN, HandleReadyForNewSpin);
	}
	
	public override void OnDestroy() {
		SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.FINISHED_LOADING, HandleFinishedLoading);
		SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.PAYOUT, HandlePayout);
		SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.READY_FOR_NEW_SPIN, HandleReadyForNewSpin);
		symbolTracker.Release();
		// Listeners are removed before base teardown, so no handler runs against a half-destroyed
		// controller.
		base.OnDestroy();
	}

    /// <summary>
    /// Handles the SlotEvent dispatched when it is ready for a new spin which can be initiated by the player.
    /// </summary>
    /// <param name="e">The SlotEvent containing the relevant information.</param>
	public void HandleReadyForNewSpin(SlotEvent e) {

        // Increment number of spins
        int numSpins = DataAdapter.getInt(DataAdapter.Flag.tunzNumSpins);
        // numSpins holds the count from before this increment, so the checks below compare against
        // 0 on the first call, then 1, 2 and so on.
        DataAdapter.setInt(DataAdapter.Flag.tunzNumSpins, numSpins + 1);

        // Activate large key once the player starts spinning
        if (!DataAdapter.getBool(DataAdapter.Flag.bigKeyActivated)) {
            DataAdapter.setBool(DataAdapter.Flag.bigKeyActivated);
        }
		
        // Show cashout arrow if the player has finished their first spin.
        if (!DataAdapter.getBool(DataAdapter.Flag.cashoutPromptShown)) {
            // The flag is set right after showing, so the arrow appears once per save and not on
            // every spin.
            PopupText.showArrowLeftDownPopup("Click to leave the slot machine and view your inventory.", 2000f, 0.38f, 0.75f);
            DataAdapter.setBool(DataAdapter.Flag.cashoutPromptShown);
        }

        // Force scarab wins at set spin counts while scarabs are still missing
        if(numSpins == 20) {
            // Scarabs already placed on the circle room table count toward the total, so a player
            // who has spent them is not handed extra ones.
            if(Inventory.GetQuantity(Inventory.ItemID.scarab) + DataAdapter.getInt(DataAdapter.Flag.circleRoomScarabCount) < 2) {
                SlotEventDispatcher.Broadcast(new SlotEventSetCheatForNextSpin(63, 4, 62, 62, 1));
            }
        } else if (numSpins == 5) {
            // This forced spin is not gated on scarab count, unlike the ones at 20, 40, 60 and 80.
            SlotEventDispatcher.Broadcast(new SlotEventSetCheatForNextSpin(49, 38, 32, 38, 30));
        } else if(numSpins == 40) {
            if(Inventory.GetQuantity(Inventory.ItemID.scarab) + DataAdapter.getInt(DataAdapter.Flag.circleRoomScarabCount) < 3) {
                SlotEventDispatcher.Broadcast(new SlotEventSetCheatForNextSpin(63, 4, 63, 0, 1));
            }
        } else if (numSpins == 60) {
            if (Inventory.GetQuantity(Inventory.ItemID.scarab) + DataAdapter.getInt(DataAdapter.Flag.circleRoomScarabCount) < 4) {
                SlotEventDispatcher.Broadcast(new SlotEventSetCheatForNextSpin(63, 5, 63, 63, 9));

            }
        } else if (numSpins == 80) {
            if (Inventory.GetQuantity(Inventory.ItemID.scarab) + DataAdapter.getInt(DataAdapter.Flag.circleRoomScarabCount) < 5) {
                SlotEventDispatcher.Broadcast(new SlotEventSetCheatForNextSpin(63, 4, 62, 62, 1));
            }       
        }
    }

    /// <summary>
    /// Handles the SlotEvent dispatched when payouts (which could include 'no payout') occur.
    /// </summary>
    /// <param name="e">The SlotEvent containing the relevant information.</param>
    public void HandlePayout(SlotEvent e)
    {
        // Check if 4 or 5 scarabs in a line
        if (symbolTracker.GetPayoutForRank(3) == 4) {
            // The first 4-scarab line always drops one and sets tunzForcedFirstSpin, which ends
            // the forced opening spin and lifts the cash-out veto.
            if (!DataAdapter.getBool(DataAdapter.Flag.tunzExplainedScarabDrop))  //player won their first scarab
            {
                DataAdapter.setBool(DataAdapter.Flag.tunzForcedFirstSpin);
                DataAdapter.setBool(DataAdapter.Flag.tunzExplainedScarabDrop);
                PopupText.showPopup("It's a good thing you took the time to spin the slot machine. You won a payline of 4 scarabs and along with the coins, a scarab trinket THUNKED out!",
                    Inventory.InventoryFactory(Inventory.ItemID.scarab, 1).icon,
                    true);
                PopupText.showPopup("The scarab has been added to your inventory. Your inventory is available on the right when you leave the slot machine.");
                Inventory.AddItem(Inventory.ItemID.scarab);
            }
            else if (Inventory.GetQuantity(Inventory.ItemID.scarab) + DataAdapter.getInt(DataAdapter.Flag.circleRoomScarabCount) < 5) {
                Inventory.AddItem(Inventory.ItemID.scarab);
                PopupText.showPopup("4 Pay of Scarabs", "The slot machine dropped a scarab!",
                    Inventory.InventoryFactory(Inventory.ItemID.scarab, 1).icon,
                    true);
            }
        } else if(symbolTracker.GetPayoutForRank(3) == 5) {
            // Check the quantity first, and drop only the needed amount.
            if(Inventory.GetQuantity(Inventory.ItemID.scarab) + DataAdapter.getInt(DataAdapter.Flag.circleRoomScarabCount) < 4) {
                // A 5-line drops two only while the total is 3 or less, so with 3 held or placed
                // the total reaches exactly 5 and never 6.
                Inventory.AddItem(Inventory.ItemID.scarab, 2);
                PopupText.showPopup("5 Pay of Scarabs", "The slot machine dropped two scarabs!",
                    Inventory.InventoryFactory(Inventory.ItemID.scarab, 2).icon,
                    true);
            } else if(Inventory.GetQuantity(Inventory.ItemID.scarab) + DataAdapter.getInt(DataAdapter.Flag.circleRoomScarabCount) < 5) {
                Inventory.AddItem(Inventory.ItemID.scarab, 1);
                PopupText.showPopup("5 Pay of Scarabs", "The slot machine dropped a scarab!",
                    Inventory.InventoryFactory(Inventory.ItemID.scarab, 1).icon,
                    true);
            }
        }

        // Check if 4 ankhs
        if (symbolTracker.GetPayoutForRank(4) >= 4 && !DataAdapter.getBool(DataAdapter.Flag.tunzAnkhAwarded)) {
            DataAdapter.setBool(DataAdapter.Flag.tunzAnkhAwarded);
            Inventory.AddItem(Inventory.ItemID.ankh);
            PopupText.showPopup(symbolTracker.GetPayoutForRank(4) + " Pay of Ankhs", "You won an Ankh!",
                    Inventory.InventoryFactory(Inventory.ItemID.ankh, 1).icon,
                    true);
        }

        // Check if 4 scrolls in a line
        if(symbolTracker.GetPayoutForRank(7) >= 4) {
            // Scroll pieces are handed out in order, one per qualifying line, and after all four a
            // scroll line drops nothing.
            int payNum = symbolTracker.GetPayoutForRank(7);
            if (!DataAdapter.getBool(DataAdapter.Flag.tunzScroll1Awarded)) {
                DataAdapter.setBool(DataAdapter.Flag.tunzScroll1Awarded);
                Inventory.AddItem(Inventory.ItemID.scroll1);
                PopupText.showPopup(payNum + " Pay of Scrolls", "You won part of a broken scroll!",
                    Inventory.InventoryFactory(Inventory.ItemID.scroll1, 1).icon,
                    true);
            } else if (!DataAdapter.getBool(DataAdapter.Flag.tunzScroll2Awarded)) {
                DataAdapter.setBool(DataAdapter.Flag.tunzScroll2Awarded);
                Inventory.AddItem(Inventory.ItemID.scroll2);
                PopupText.showPopup(payNum + " Pay of Scrolls", "You won part of a broken scroll!",
                    Inventory.InventoryFactory(Inventory.ItemID.scroll2, 1).icon,
                    true);
            }
            else if (!DataAdapter.getBool(DataAdapter.Flag.tunzScroll3Awarded)) {
                DataAdapter.setBool(DataAdapter.Flag.tunzScroll3Awarded);
                Inventory.AddItem(Inventory.ItemID.scroll3);
                PopupText.showPopup(payNum + " Pay of Scrolls", "You won part of a broken scroll!",
                    Inventory.InventoryFactory(Inventory.ItemID.scroll3, 1).icon,
                    true);
            }
            else if (!DataAdapter.getBool(DataAdapter.Flag.tunzScroll4Awarded)) {
                DataAdapter.setBool(DataAdapter.Flag.tunzScroll4Awarded);
                Inventory.AddItem(Inventory.ItemID.scroll4);
                PopupText.showPopup(payNum + " Pay of Scrolls", "You won part of a broken scroll!",
                    Inventory.InventoryFactory(Inventory.ItemID.scroll4, 1).icon,
                    true);
            }
        }

        // Check if all unique items have been awarded and no duplicate items awarded after all opportunities have been spent
        if (Inventory.GetQuantity(Inventory.ItemID.scarab) + DataAdapter.getInt(DataAdapter.Flag.circleRoomScarabCount) == 5
            && DataAdapter.getBool(DataAdapter.Flag.tunzScroll1Awarded)
            && DataAdapter.getBool(DataAdapter.Flag.tunzScroll2Awarded)
            && DataAdapter.getBool(DataAdapter.Flag.tunzScroll3Awarded)
            && DataAdapter.getBool(DataAdapter.Flag.tunzScroll4Awarded)
            && DataAdapter.getBool(DataAdapter.Flag.tunzAnkhAwarded)
            && !DataAdapter.getBool(DataAdapter.Flag.tunzEmptyPopupShown))
        {
            DataAdapter.setBool(DataAdapter.Flag.tunzEmptyPopupShown);
            PopupText.showPopup("You heard a hollow grinding within the machine as that item dropped out.  " +
                "It sounds like this slot machine won't drop any more items.  But keep playing to earn cash!");
        }
    }

    /// <summary>
    /// Handles the SlotEvent dispatched when all requisite state and content loading operations have concluded.
    /// </summary>
    /// <param name="e">The SlotEvent containing the relevant information.</param>
    public void HandleFinishedLoading(SlotEvent e)
    {
        // Until the first scarab is won, every load queues a forced result for the next spin, so
        // the opening spin is set on each session until the drop happens.
        if (!DataAdapter.getBool(DataAdapter.Flag.tunzForcedFirstSpin)) {
            SlotEventDispatcher.Broadcast(new SlotEventSetCheatForNextSpin(63, 5, 26, 63, 9));
        }
    }

    /// <summary>
    /// Handles the SlotEvent dispatched when the player attempts to cash out of the game and return to the hub.  Returns whether or not doing so should be vetoed.
    /// </summary>
    /// <param name="e">The SlotEvent containing the relevant information.</param>
    /// <returns>The outcome of the veto vote.</returns>
    public override VetoVote VetoSlotCashOut(SlotEvent e)
    {
        // Cash-out stays blocked until the forced first win sets tunzForcedFirstSpin in
        // HandlePayout.
        if(!DataAdapter.getBool(DataAdapter.Flag.tunzForcedFirstSpin)) {
            PopupText.showPopup("Try clicking on the Play button to spin!");
            return VetoVote.DENY;
        }

        return VetoVote.ALLOW;
    }
}
