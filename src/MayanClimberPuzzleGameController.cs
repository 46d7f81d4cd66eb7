/// <summary>
/// Grants puzzle items from slot wins: the tracker, created with the controller, collects each
/// spin's largest line-pay counts, and when the machine is ready for a new spin, ranks 3, 2 and 4
/// with 4 or more symbols award a mask, a necklace and a dagger. DataAdapter flags make each award
/// happen once, a second dagger win turns the dagger into scissors, and OnDestroy removes the
/// listeners and releases the tracker.
/// </summary>
public class MayanClimberPuzzleGameController : SlotGameController
{
	private HighPaySymbolTracker symbolTracker = new HighPaySymbolTracker();

	// Use this for initialization
	public override void Awake ()
	{
		base.Awake ();
		DrawUtils.SetAspectRatio (AspectRatios.AR_4X3);
		
		SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.SPIN_STARTED, HandleSpinStarted);
		SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.PAYOUT, HandlePayout);
		SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.READY_FOR_NEW_SPIN, HandleReadyForNewSpin);
	}
	
	public override void OnDestroy()
	{
		SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.SPIN_STARTED, HandleSpinStarted);
		SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.PAYOUT, HandlePayout);
		SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.READY_FOR_NEW_SPIN, HandleReadyForNewSpin);
		symbolTracker.Release();
		base.OnDestroy();
	}
	
	public void HandleSpinStarted(SlotEvent e)
	{

	}
	
	public void HandleReadyForNewSpin(SlotEvent e)
	{
		// The flag is set before the item is added, and the popup reads the count again, so a
		// 5-symbol mask win shows "5 Pay of Masks".
		if(symbolTracker.GetPayoutForRank(3) >= 4 && !DataAdapter.getBool(DataAdapter.Flag.mayanClimberMaskAwarded)){
			DataAdapter.setBool(DataAdapter.Flag.mayanClimberMaskAwarded);
			Inventory.AddItem(Inventory.ItemID.mask);
			// InventoryFactory builds a fresh item here only to supply the popup icon; it is not
			// added to the list.
			PopupText.showPopup(symbolTracker.GetPayoutForRank(3) + " Pay of Masks", "You won a mask!", Inventory.InventoryFactory(Inventory.ItemID.mask,1).icon,true);
		}
		if(symbolTracker.GetPayoutForRank(2) >= 4 && !DataAdapter.getBool(DataAdapter.Flag.mayanClimberNecklaceAwarded)){
			DataAdapter.setBool(DataAdapter.Flag.mayanClimberNecklaceAwarded);
			Inventory.AddItem(Inventory.ItemID.necklace);
			PopupText.showPopup(symbolTracker.GetPayoutForRank(2) + " Pay of Necklaces", "You won a necklace!", Inventory.InventoryFactory(Inventory.ItemID.necklace,1).icon,true);
		}
		if(symbolTracker.GetPayoutForRank(4) >= 4 && !DataAdapter.getBool(DataAdapter.Flag.mayanClimberDoubleDaggerAwarded)){
			// The first qualifying dagger win sets the dagger flag and adds one dagger; a later
			// one, with that flag set, adds scissors and removes one dagger, leaving 0 if only the
			// awarded dagger was held.
			if(DataAdapter.getBool(DataAdapter.Flag.mayanClimberDaggerAwarded)){
				DataAdapter.setBool(DataAdapter.Flag.mayanClimberDoubleDaggerAwarded);
				Inventory.AddItem(Inventory.ItemID.scissors);
				Inventory.RemoveItem(Inventory.ItemID.dagger);
				PopupText.showPopup(symbolTracker.GetPayoutForRank(4) + " Pay of Daggers", "You won a dagger!\n Hey, that looks peculiar...", Inventory.InventoryFactory(Inventory.ItemID.scissors,1).icon,true);
				PopupText.showPopup("You examine this new dagger and the one you had in your pack. There's a pin on one and a hole on the other. They fit together into scissors!");
				PopupText.showPopup("You're better than that guy on television, what was his name? MacGolver somebody? Oh well, you've made scissors!");
			}else{
				DataAdapter.setBool(DataAdapter.Flag.mayanClimberDaggerAwarded);
				Inventory.AddItem(Inventory.ItemID.dagger);
				PopupText.showPopup(symbolTracker.GetPayoutForRank(4) + " Pay of Daggers", "A dagger dropped from the slot machine!", Inventory.InventoryFactory(Inventory.ItemID.dagger,1).icon,true);
			}
		}

		// Runs after the awards in the same call, so the spin that sets the last of the three
		// flags also shows the closing popup, once.
		if(DataAdapter.getBool(DataAdapter.Flag.mayanClimberMaskAwarded) && DataAdapter.getBool(DataAdapter.Flag.mayanClimberNecklaceAwarded) && DataAdapter.getBool(DataAdapter.Flag.mayanClimberDoubleDaggerAwarded) && !DataAdapter.getBool(DataAdapter.Flag.MayanClimberEmptyPopupShown)){
			DataAdapter.setBool(DataAdapter.Flag.MayanClimberEmptyPopupShown);
			PopupText.showPopup("You heard a hollow grinding within the machine as that item dropped out.  It sounds like this slot machine won't drop any more items.  But keep playing to earn cash!");
		}
	}
	
	public void HandlePayout(SlotEvent e)
	{
		
	}

}
