/// <summary>
/// Adds item rewards to the Riches of Ra slot machine on each payout event. It awards a cat once
/// for a scatter payout of at least 3, and fire pots for rank-6 payouts of 4 or 5, limited by a
/// total that counts pots in two saved room counts plus the pots held. When that total reaches 6
/// and the cat has been given, it shows a one-time message that no more items will drop. The
/// listeners are added in Awake and removed in OnDestroy.
/// </summary>
public class RichesOfRaPuzzleGameController : SlotGameController
{
	private HighPaySymbolTracker symbolTracker = new HighPaySymbolTracker();
	public override void Awake() 
	{
		base.Awake();
		// Fixes the aspect ratio after base.Awake, so the base setup runs first.
		DrawUtils.SetAspectRatio(AspectRatios.AR_4X3);
		
		// Register to listen to events about the HighPaySymbolTracker
	    SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.SPIN_STARTED, HandleSpinStarted);
	    // HandlePayout runs on each PAYOUT event while this controller exists; OnDestroy must
	    // remove the same handlers.
	    SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.PAYOUT, HandlePayout);
	}
	
	public override void OnDestroy()
	{
		// Unregister for notifications
	    SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.SPIN_STARTED, HandleSpinStarted);
	    SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.PAYOUT, HandlePayout);
		// The listeners are removed before the base teardown.
		symbolTracker.Release();
		
		base.OnDestroy();
	}

	public void HandleSpinStarted(SlotEvent e)
	{
		
	}
	
	
	// Handle events for checking for High Pay Symbols...
	public void HandlePayout(SlotEvent e)
	{
		// Cats from scatters
		if(symbolTracker.GetScatterPayout() >= 3 && !DataAdapter.getBool(DataAdapter.Flag.richesOfRaCatAwarded))
		{
			// The flag is set before the item is added, so a later payout cannot award a second
			// cat.
			DataAdapter.setBool(DataAdapter.Flag.richesOfRaCatAwarded);
			Inventory.AddItem(Inventory.ItemID.cat);
			PopupText.showPopup(symbolTracker.GetScatterPayout() + " Scatter Pay of Cats", "You won a cat!", Inventory.InventoryFactory(Inventory.ItemID.cat, 1).icon, true);
		}
		
		// The cap counts pots placed in both rooms plus pots held, so pots moved out of the
		// inventory still count toward it.
		int currentPotCount = DataAdapter.getInt(DataAdapter.Flag.SphinxRoomRightPotCount) + DataAdapter.getInt(DataAdapter.Flag.SphinxRoomLeftPotCount) + Inventory.GetQuantity (Inventory.ItemID.firePot);
		
		// A 4-pay gives one pot only while the total is below 6; at 6 it gives nothing.
		if(symbolTracker.GetPayoutForRank(6) == 4 && currentPotCount < 6)
		{
			Inventory.AddItem(Inventory.ItemID.firePot);
			PopupText.showPopup("4 Pay of Fire Pots", "You won a Fire Pot!", Inventory.InventoryFactory(Inventory.ItemID.firePot, 1).icon, true);
		}
		if(symbolTracker.GetPayoutForRank(6) == 5)
		{
			// A 5-pay gives two pots only when the total stays at or under 6: with 4 it gives two
			// (total 6), with 5 it gives one, and with 6 it gives none.
			if( currentPotCount < 5)
			{
				Inventory.AddItem(Inventory.ItemID.firePot, 2);
				PopupText.showPopup("5 Pay of Fire Pots", "You won two Fire Pots!", Inventory.InventoryFactory(Inventory.ItemID.firePot, 2).icon, true);
			}
			else if( currentPotCount < 6)
			{
				Inventory.AddItem(Inventory.ItemID.firePot);
				PopupText.showPopup("5 Pay of Fire Pots", "You won a Fire Pot!", Inventory.InventoryFactory(Inventory.ItemID.firePot, 1).icon, true);
			}
		}
		
		// The total is counted again after the awards, so the message can appear on the same
		// payout that brings the total to 6. It needs the cat flag, and its own flag limits it to
		// one showing.
		if( DataAdapter.getInt(DataAdapter.Flag.SphinxRoomRightPotCount) + DataAdapter.getInt(DataAdapter.Flag.SphinxRoomLeftPotCount) + Inventory.GetQuantity(Inventory.ItemID.firePot) == 6 
			&& DataAdapter.getBool(DataAdapter.Flag.richesOfRaCatAwarded) && ! DataAdapter.getBool(DataAdapter.Flag.RaEmptyPopupShown))
		{
			DataAdapter.setBool(DataAdapter.Flag.RaEmptyPopupShown);
			PopupText.showPopup("You heard a hollow grinding within the machine as that item dropped out.  It sounds like this slot machine won't drop any more items.  But keep playing to earn cash!");
		}
	}
				
}
