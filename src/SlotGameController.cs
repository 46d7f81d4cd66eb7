/*
 * Base controller for slot scenes. On Awake it shows the purchase popup when no spins remain and
 * enables the inventory. It hides the inventory during bonuses that ask for HUD items to be
 * hidden, and draws a spin counter in a scaled 1024×768 GUI space.
 */
using UnityEngine;

public class SlotGameController : PuzzleGameController
{
	protected bool inSecondScreenBonus;
		
	public override void Awake()
	{
	    base.Awake();
		
		PopupText.EnableInventory();
		
		if (spinsRemaining <= 0)
		{
			showPurchasePopup();
		}
		
		// Set after the purchase popup call, from the same spinsRemaining test.
		showBuySpinsPopup = (spinsRemaining <= 0);
		
	    SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.BONUS_ENDED, OnBonusEndedForInventory);
	    SlotEventDispatcher.AddSlotEventListener(SlotEventTypes.BONUS_STARTED, OnBonusStartedForInventory);
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
	    SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.BONUS_ENDED, OnBonusEndedForInventory);
	    SlotEventDispatcher.RemoveSlotEventListener(SlotEventTypes.BONUS_STARTED, OnBonusStartedForInventory);
	}
	
	public void OnApplicationFocus(bool focused)
	{
	}
	
	public void OnBonusStartedForInventory(SlotEvent se)
	{
		// The cast assumes each BONUS_STARTED event is a SlotEventBonusStarted; the inventory is
		// hidden only when the event asks for it.
		if(((SlotEventBonusStarted)se).bHideHUDItems)
		{
			PopupText.DisableInventory();
			inSecondScreenBonus = true;
		}
	}
	
	public void OnBonusEndedForInventory(SlotEvent se)
	{
		// It is enabled on every bonus end, including bonuses that never disabled it.
		PopupText.EnableInventory();
		inSecondScreenBonus = false;
	}
	
	public override void OnGUI()
	{	     
	    GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 1024.0f, Screen.height / 768.0f, 1.0f));
		// The counter is hidden for unlimited spins, while the paychart is showing and during a
		// second-screen bonus; base.OnGUI runs after it, with this scaling matrix already set.
		if(!unlimitedSpins && !showingPaychart && !inSecondScreenBonus) {
         GUI.Label(new Rect(10, 710, 350, 60), "Spins Remaining " + spinsRemaining, purchaseSkin.customStyles[0]);
		}

		base.OnGUI();
		
	}
}
