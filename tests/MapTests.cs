/*
 * Launches the game at Start or straight at the map, one fresh process per run. Checks the popups
 * it prints, the daily bonus, travel, the inventory panel and the email offer, with the counts and
 * flags left in the prefs. Returning and InRoom build saves as key=value lines. Save turns one
 * run's final prefs into the next run's start, so progress can be checked across launches.
 */
using System;
using Xunit;

public class MapTests
{
	const string Intro = "wait 6500;tap .5 .5;wait 5000;tap .5 .5;wait 5000;tap .5 .5;wait 4500";
	const string Close = "tap .5 .63;wait 1000";

	// A player who has seen the intro and had today's bonus.
	static string Returning(string more = "", long lastFreeSpins = -1)
	{
		// lastFreeSpins holds DateTime ticks. The default -1 stands for now, so no bonus is due.
		// Ticks 25 hours back make one due, taking spinsRemaining from 100 to 110.
		return "p0_b_0=1\np0_b_1=1\np0_b_56=1\np0_b_57=1\ninitialSpins=1\nspinsRemaining=100\np0_inv_7=5000\nlastFreeSpins=" + (lastFreeSpins < 0 ? DateTime.Now.Ticks : lastFreeSpins) + "\n" + more;
	}

	// Back from a slot machine: the map opens slid out on the last room (TunzDoor).
	static string InRoom(string more = "")
	{
		return Returning("p0_b_55=1\np0_i_54=9\n" + more);
	}

	/// <summary>
	/// Each search starts just past the previous match, so the texts must come in this order and
	/// one match can't serve two entries.
	/// </summary>
	static void InOrder(string output, params string[] texts)
	{
		int at = 0;
		foreach (string text in texts) {
			int found = output.IndexOf(text, at);
			Assert.True(found >= 0, "missing after " + at + ": " + text + "\n" + output);
			at = found + text.Length;
		}
	}

	[Fact]
	public void FirstRunPlaysTheIntroAndGivesCoinsAndSpinsOnce()
	{
		Run run = new Run("Start", Intro + ";" + Close + ";wait 3000;" + Close + ";" + Close + ";" + Close + ";wait 2000");
		InOrder(run.output, "level Map", "text Uncle Morty has always been a strange duck", "text After a quick internet search",
			"text The coordinates led you", "text Right inside the sinkhole", "text The sand at your feet", "text As soon as you were inside", "text Click the Sphinx");
		Assert.Equal("1", run.Pref("p0_b_56"));
		Assert.Equal("1", run.Pref("p0_b_1"));
		Assert.Equal("5000", run.Pref("p0_inv_7"));
		Assert.Equal("100", run.Pref("spinsRemaining"));

		// Started from the first run's prefs, the game must neither replay the intro nor grant the
		// coins and spins again.
		Run again = new Run("Start", "wait 5000", Save(run));
		Assert.Equal("5000", again.Pref("p0_inv_7"));
		Assert.Equal("100", again.Pref("spinsRemaining"));
		Assert.DoesNotContain("Uncle Morty has always", again.output);
	}

	static string Save(Run run)
	{
		// Writes the same key=value lines that Run's save argument is written as, so the next run
		// starts from this one's end state.
		string save = "";
		foreach (var kv in run.prefs)
			save += kv.Key + "=" + kv.Value + "\n";
		return save;
	}

	[Fact]
	public void ReturningLaunchGivesTheDailySpinsOnceADay()
	{
		Run due = new Run("Map", "wait 7500", Returning("", DateTime.Now.AddHours(-25).Ticks));
		Assert.Contains("text You have been awarded 10 spins for your daily bonus", due.output);
		Assert.Equal("110", due.Pref("spinsRemaining"));

		Run notDue = new Run("Map", "wait 7500", Returning());
		Assert.DoesNotContain("daily bonus", notDue.output);
		Assert.Equal("100", notDue.Pref("spinsRemaining"));
	}

	[Fact]
	public void TravelAndTheMapTab()
	{
		// The tap at .04 .8 opens the map tab; without it, the tap at .3 .5 loads nothing.
		// Travelling to Door4 leaves 3 in p0_i_54.
		Run run = new Run("Map", "wait 7000;tap .6 .3;wait 3000;tap .04 .8;wait 2000;tap .3 .5;wait 3000", Returning());
		InOrder(run.output, "log loading TunzDoor", "log loading Door4");
		Assert.Equal("3", run.Pref("p0_i_54"));

		Run noTab = new Run("Map", "wait 7000;tap .6 .3;wait 3000;tap .3 .5;wait 3000", Returning());
		Assert.DoesNotContain("loading Door4", noTab.output);
	}

	[Fact]
	public void InventoryPanelScrollsAndDescribesItems()
	{
		string items = "p0_inv_0=1\np0_inv_3=1\np0_inv_7=12345\np0_inv_12=1\n";
		// 12345 coins show as 12K. The tap at .95 .05 and the upward drag move the list so that
		// later items come under .95 .5.
		Run run = new Run("Map", "wait 500;tap .95 .5;wait 500;" + Close + ";tap .95 .05;wait 800;tap .95 .5;wait 500;" + Close +
			";drag .95 .5 .95 .2;wait 500;tap .95 .5;wait 500", InRoom(items));
		InOrder(run.output, "text 12K", "text A pack of metal coins", "text Sharp, pointy, and stabby", "text It's a rock.");

		// With the coins at 0, opening the panel and dragging from it must not throw.
		Run empty = new Run("Map", "wait 500;tap .95 .5;wait 500;drag .95 .5 .5 .5;wait 500", InRoom("p0_inv_7=0\n"));
		Assert.DoesNotContain("Exception", empty.output);
	}

	[Fact]
	public void DraggingAnItemOntoARoom()
	{
		Run wrong = new Run("Map", "wait 500;drag .95 .5 .2 .5;wait 500", InRoom());
		Assert.Contains("text You put your money there, but nothing happened", wrong.output);

		Run right = new Run("Map", "wait 500;drag .95 .5 .5 .5;wait 500", InRoom());
		Assert.Contains("level Tunzamunny", right.output);
	}

	[Fact]
	public void ProgressIsKeptBetweenRuns()
	{
		Run first = new Run("Map", "wait 7000;tap .3 .5;wait 3000", Returning());
		Assert.Equal("3", first.Pref("p0_i_54"));
		Run second = new Run("Start", "wait 500", Save(first));
		InOrder(second.output, "level Map", "log loading Door4");
		Assert.Equal("5000", second.Pref("p0_inv_7"));
	}

	[Fact]
	public void EmailOfferRefusesBadAddressesAndWrongCodes()
	{
		// bad@x is refused and nothing is stored. A valid address sets p0_i_65 and p0_b_64, but
		// the code 123456 grants no spins and leaves p0_b_66 unset.
		Run run = new Run("Map", "wait 7000;tap .94 .9;wait 300;tap .5 .5;type bad@x;tap .5 .62;wait 300", Returning());
		Assert.Null(run.Pref("p0_i_65"));

		run = new Run("Map", "wait 7000;tap .94 .9;wait 300;tap .5 .5;type player@example.com;tap .5 .62;wait 300;tap .5 .74;type 123456;tap .5 .84;wait 1000", Returning());
		Assert.Equal("player@example.com", run.Pref("p0_i_65"));
		Assert.Equal("1", run.Pref("p0_b_64"));
		Assert.Equal("100", run.Pref("spinsRemaining"));
		Assert.Null(run.Pref("p0_b_66"));
		Assert.DoesNotContain("25 free spins awarded", run.output);
	}

	[Fact]
	public void MapPromptsAfterTheKeyAndTheDoor()
	{
		// Each prompt flag shows its text and is then set back to 0.
		Run run = new Run("Map", "wait 7000;tap .5 .5;wait 1000", Returning("p0_b_5=1\np0_b_6=1\n"));
		InOrder(run.output, "text Click the door", "text Visit this room");
		Assert.Equal("0", run.Pref("p0_b_5"));
		Assert.Equal("0", run.Pref("p0_b_6"));
	}

	[Fact]
	public void PopupsComeOneAtATime()
	{
		// With no tap after the intro, the third popup stays up and the fourth never shows.
		Run waiting = new Run("Start", Intro + ";wait 10000");
		Assert.Contains("text The coordinates led you", waiting.output);
		Assert.DoesNotContain("Right inside the sinkhole", waiting.output);

		// The arrow hint goes with any tap, and the same tap reaches the map.
		Run arrow = new Run("Map", "wait 8000;" + Close + ";" + Close + ";wait 3000;" + Close + ";" + Close + ";wait 2000;tap .6 .3;wait 3000",
			Returning().Replace("p0_b_1=1\n", ""));
		InOrder(arrow.output, "text Click the Sphinx", "log loading TunzDoor");
	}
}
