/// <summary>
/// Records, for the spin in progress, the largest symbol count paid on any line for each symbol
/// rank from 0 to 39, and the largest scatter count. The constructor subscribes to the dispatcher,
/// SPIN_STARTED zeroes both through Reset, and the pay events only ever raise the stored values, so
/// callers read each spin's maxima until the next spin starts.
/// </summary>
public class HighPaySymbolTracker
{
	private int[] payoutForRank = new int[40];
	private int scatterPayout = 0;

	public HighPaySymbolTracker ()
	{
		SlotEventDispatcher.AddSlotEventListener (SlotEventTypes.SCATTER_PAY, HandleScatterPay);
		SlotEventDispatcher.AddSlotEventListener (SlotEventTypes.LINE_PAY, HandleLinePay);
		SlotEventDispatcher.AddSlotEventListener (SlotEventTypes.SPIN_STARTED, HandleSpinStarted);
	}

	/// <summary>
	/// The dispatcher holds the listeners, so the owner removes them when it is destroyed.
	/// </summary>
	public void Release ()
	{
		SlotEventDispatcher.RemoveSlotEventListener (SlotEventTypes.SCATTER_PAY, HandleScatterPay);
		SlotEventDispatcher.RemoveSlotEventListener (SlotEventTypes.LINE_PAY, HandleLinePay);
		SlotEventDispatcher.RemoveSlotEventListener (SlotEventTypes.SPIN_STARTED, HandleSpinStarted);
	}

	private void HandleLinePay(SlotEvent e){
		// Ranks outside 0 to 39 are ignored; for rank 3, line pays of 3, then 5, then 4 symbols
		// leave 5 stored.
		if ( ((SlotEventLinePay)e).symbolRank >= 0 && ((SlotEventLinePay)e).symbolRank < 40 && payoutForRank[((SlotEventLinePay)e).symbolRank] < ((SlotEventLinePay)e).symbolCount ) {
			payoutForRank[((SlotEventLinePay)e).symbolRank] = ((SlotEventLinePay)e).symbolCount;
		}
	}

	private void HandleScatterPay(SlotEvent e){
		int current = ((SlotEventScatterPay)e).symbolCount;
		if (scatterPayout < current) {
			scatterPayout = current;
		}
	}
	
	private void HandleSpinStarted(SlotEvent e){
		Reset ();
	}
	
	public void Reset(){
		for(int i=0; i<40; i++){
			payoutForRank[i] = 0;
		}
		scatterPayout = 0;
	}
	
	/// <summary>
	/// rank must be 0 to 39, or the array index throws.
	/// </summary>
	public int GetPayoutForRank(int rank){
		return payoutForRank[rank];
	}

	public int GetScatterPayout(){
		return scatterPayout;
	}
}
