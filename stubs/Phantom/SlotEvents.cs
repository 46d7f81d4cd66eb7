// Stand-in for the maker's framework: the slot events. Listeners and vetoes per event type are
// called in the order they were added; one DENY from a veto stops the listeners and tells the
// sender not to do its own default action. A listener or veto may broadcast in its turn.
using System.Collections.Generic;

public enum SlotEventTypes
{
	SPIN_STARTED,
	READY_FOR_NEW_SPIN,
	PAYOUT,
	SHOW_PAYCHARTS,
	CLOSE_PAYCHARTS,
	CASH_OUT,
	SHOW_INSERT_MONEY,
	BONUS_STARTED,
	BONUS_ENDED,
	LINE_PAY,
	SCATTER_PAY,
	FINISHED_LOADING,
	DO_CASHOUT,
	HAND_PAY,
	INSERT_MONEY,
	SET_CHEAT_FOR_NEXT_SPIN
}

public enum VetoVote
{
	ALLOW,
	DENY
}

public delegate void SlotEventHandler(SlotEvent e);
public delegate VetoVote SlotEventVetoHandler(SlotEvent e);

public class SlotEvent
{
	public SlotEventTypes type;

	public SlotEvent(SlotEventTypes type)
	{
		this.type = type;
	}
}

public class SlotEventDispatcher
{
	private static Dictionary<SlotEventTypes, List<SlotEventHandler>> listeners = new Dictionary<SlotEventTypes, List<SlotEventHandler>>();
	private static Dictionary<SlotEventTypes, List<SlotEventVetoHandler>> vetoes = new Dictionary<SlotEventTypes, List<SlotEventVetoHandler>>();

	private static List<T> For<T>(Dictionary<SlotEventTypes, List<T>> table, SlotEventTypes type)
	{
		if (!table.ContainsKey(type))
			table[type] = new List<T>();
		return table[type];
	}

	public static void AddSlotEventListener(SlotEventTypes type, SlotEventHandler handler)
	{
		For(listeners, type).Add(handler);
	}

	public static void AddSlotEventListener(SlotEventTypes type, SlotEventHandler handler, SlotEventVetoHandler veto)
	{
		AddSlotEventListener(type, handler);
		For(vetoes, type).Add(veto);
	}

	public static void RemoveSlotEventListener(SlotEventTypes type, SlotEventHandler handler)
	{
		For(listeners, type).Remove(handler);
	}

	public static void RemoveSlotEventListener(SlotEventTypes type, SlotEventHandler handler, SlotEventVetoHandler veto)
	{
		RemoveSlotEventListener(type, handler);
		For(vetoes, type).Remove(veto);
	}

	// False when a veto denied the event.
	public static bool Broadcast(SlotEvent e)
	{
		foreach (SlotEventVetoHandler veto in For(vetoes, e.type).ToArray()) {
			if (veto(e) == VetoVote.DENY)
				return false;
		}
		foreach (SlotEventHandler handler in For(listeners, e.type).ToArray())
			handler(e);
		return true;
	}
}

public class SlotEventSpinStarted : SlotEvent
{
	public int creditsPerLine, linesPlayed;
	public bool bFreeSpin;

	public SlotEventSpinStarted() : base(SlotEventTypes.SPIN_STARTED)
	{
	}
}

public class SlotEventReadyForNewSpin : SlotEvent
{
	public int creditsIn, denom;

	public SlotEventReadyForNewSpin() : base(SlotEventTypes.READY_FOR_NEW_SPIN)
	{
	}
}

public class SlotEventPayout : SlotEvent
{
	public int creditsPaid;

	public SlotEventPayout() : base(SlotEventTypes.PAYOUT)
	{
	}
}

public class SlotEventLinePay : SlotEvent
{
	public int symbolRank, symbolCount;

	public SlotEventLinePay() : base(SlotEventTypes.LINE_PAY)
	{
	}
}

public class SlotEventScatterPay : SlotEvent
{
	public int symbolCount;

	public SlotEventScatterPay() : base(SlotEventTypes.SCATTER_PAY)
	{
	}
}

public class SlotEventCashOut : SlotEvent
{
	public bool bLeaveMachine;

	public SlotEventCashOut() : base(SlotEventTypes.CASH_OUT)
	{
	}
}

public class SlotEventBonusStarted : SlotEvent
{
	public bool bHideHUDItems;

	public SlotEventBonusStarted() : base(SlotEventTypes.BONUS_STARTED)
	{
	}
}

public class SlotEventDoCashout : SlotEvent
{
	public SlotEventDoCashout() : base(SlotEventTypes.DO_CASHOUT)
	{
	}
}

public class SlotEventHandPay : SlotEvent
{
	public SlotEventHandPay() : base(SlotEventTypes.HAND_PAY)
	{
	}
}

public class SlotEventInsertMoney : SlotEvent
{
	public int credits;

	public SlotEventInsertMoney(int credits, int i2, bool b3) : base(SlotEventTypes.INSERT_MONEY)
	{
		this.credits = credits;
	}
}

public class SlotEventSetCheatForNextSpin : SlotEvent
{
	public int[] stops;

	public SlotEventSetCheatForNextSpin(int reel0Stop, int reel1Stop, int reel2Stop, int reel3Stop, int reel4Stop) : base(SlotEventTypes.SET_CHEAT_FOR_NEXT_SPIN)
	{
		stops = new int[] { reel0Stop, reel1Stop, reel2Stop, reel3Stop, reel4Stop };
	}
}
