/*
 * Runs slot machine levels in fresh processes, checking the printed reels, credits, wins and
 * prizes, and what is saved to the prefs. SlotRuleTests instead loads Tunzamunny in this process
 * to call a purchase and raise a handpay directly. Play puts its defaults ahead of each test's
 * keys. The stub PlayerPrefs keeps the last value read for a key, so a test's own line wins.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SlotTests
{
	const string Spin = "tap .73 .85;wait 2500;";
	const string CashOut = "tap .27 .85;wait 500;";
	const string Close = "tap .5 .63;wait 1000;";
	// After the first spin: the forced scarab won, the key activated, the cash-out hint shown.
	const string Played = "p0_b_10=1;p0_b_11=1;p0_b_4=1;p0_b_2=1;p0_i_18=100;";

	static Run Play(string save, string commands, int seed = 1)
	{
		return new Run("Tunzamunny", "wait 500;" + commands + "wait 500", ("p0_b_0=1;initialSpins=1;spinsRemaining=100;" + save).Replace(";", "\n"), seed);
	}

	[Fact]
	public void ASpinTakesTheBetStopsTheReelsAndPaysTheLines()
	{
		// A 100 bet takes 5000 credits to 4900, and the 300 won brings them to 5200, which is
		// saved as the coin count.
		Run run = Play("p0_inv_7=5000", Spin);
		Assert.Contains("text Credits 4900\n", run.output);
		Assert.Contains("text Row 1: 0 7 10 0 4\ntext Row 2: 2 2 2 2 4\ntext Row 3: 5 5 0 5 6\ntext Credits 5200\ntext Win 300\n", run.output);
		Assert.Equal("5200", run.Pref("p0_inv_7"));
	}

	[Fact]
	public void TheForcedFirstSpinDropsAScarabAndUnlocksCashOut()
	{
		// Without Played's flags, cashing out only prompts a spin. The first spin gives the scarab
		// (p0_inv_19) and sets p0_b_2, and cashing out then reaches the map.
		Run run = Play("p0_inv_7=5000", CashOut + Close + Spin + Close + Close + "wait 3000;" + CashOut);
		string[] texts = { "text Try clicking on the Play button to spin!", "text It's a good thing you took the time to spin the slot machine.",
			"text The scarab has been added to your inventory.", "text Click to leave the slot machine and view your inventory.", "level Map" };
		int at = 0;
		foreach (string text in texts) {
			at = run.output.IndexOf(text, at);
			Assert.True(at >= 0, text + "\n" + run.output);
		}
		Assert.Equal("1", run.Pref("p0_inv_19"));
		Assert.Equal("1", run.Pref("p0_b_2"));

		// With p0_i_18 cut from 100 to 5, two spins are enough for the Ankh (p0_inv_17).
		Run ankh = Play("p0_inv_7=5000;" + Played.Replace("p0_i_18=100", "p0_i_18=5"), Spin + Close + Spin);
		Assert.Contains("text You won an Ankh!", ankh.output);
		Assert.Equal("1", ankh.Pref("p0_inv_17"));
	}

	[Fact]
	public void WildReelsAndThePickBonusPayIntoTheCredits()
	{
		string spins = string.Concat(Enumerable.Repeat(Spin + "tap .5 .63;wait 300;", 5));
		Run wild = Play("p0_inv_7=50000;unlimitedSpins=1;" + Played, spins, 20);
		// Seed 20 brings up 9 on reels two and five in every row.
		Assert.Contains("text Row 1: 5 9 2 4 9\ntext Row 2: 3 9 5 0 9\ntext Row 3: 4 9 10 3 9", wild.output);

		string statues = "";
		// Eighteen taps, six across by three down, one on each statue.
		foreach (string y in new[] { ".582", ".704", ".827" })
			foreach (string x in new[] { ".271", ".362", ".454", ".546", ".638", ".729" })
				statues += "tap " + x + " " + y + ";wait 2000;";
		Run bonus = Play("p0_inv_7=50000;" + Played, string.Concat(Enumerable.Repeat(Spin + "tap .5 .63;wait 300;", 3)) + "wait 3000;" + statues, 2);
		// Reel rows are dropped so that the counter, credit and win lines sit together.
		string seen = string.Join("\n", bonus.output.Split('\n').Where(line => !line.StartsWith("text Row")));
		// The spin count is hidden while the statues are played, then the bonus pays 500 and the lines 50.
		Assert.Contains("text Spins Remaining 98\ntext Credits 9800\ntext 1\ntext 0\ntext 100\n", seen);
		// 9800 plus the 500 bonus and the 50 from the lines gives 10350, shown with the total win
		// of 550.
		Assert.Contains("text Spins Remaining 98\ntext Cash out\ntext Pay table\ntext Spin\ntext Credits 9800\ntext Bet 100\ntext Win 500\ntext Credits 10350\ntext Win 550\n", seen);
	}

	[Fact]
	public void SpinsAreCountedUnlessUnlimited()
	{
		// A counted spin shows 100, then 99, which is saved. Unlimited play shows no count and
		// leaves 100.
		Run counted = Play("p0_inv_7=5000;" + Played, Spin);
		Assert.Contains("text Spins Remaining 100\n", counted.output);
		Assert.Contains("text Spins Remaining 99\n", counted.output);
		Assert.Equal("99", counted.Pref("spinsRemaining"));

		Run unlimited = Play("p0_inv_7=5000;unlimitedSpins=1;" + Played, Spin);
		Assert.DoesNotContain("Spins Remaining", unlimited.output);
		Assert.Equal("100", unlimited.Pref("spinsRemaining"));
	}

	[Fact]
	public void OutOfSpinsTheStoreAnswersUnpaidAndAnAdGivesSpins()
	{
		// spinsRemaining=0 is appended after Play's default of 100, so the player starts with
		// none.
		string empty = "p0_inv_7=5000;" + Played.Replace("spinsRemaining", "") + "spinsRemaining=0;";
		// Both store items come back cancelled and grant nothing, and .89 .1 then leaves for the
		// map. After the ad, the same tap keeps the player in the level with 10 spins.
		Run store = Play(empty, "tap .5 .44;wait 300;tap .3 .58;wait 300;tap .89 .1;wait 500");
		Assert.Contains("text $4.99", store.output);
		Assert.Contains("log purchased cancelled: unlimited_spins", store.output);
		Assert.Contains("log purchased cancelled: 1000_spins", store.output);
		Assert.Null(store.Pref("unlimitedSpins"));
		Assert.Equal("0", store.Pref("spinsRemaining"));
		Assert.Contains("level Map", store.output);

		Run ad = Play(empty, "tap .5 .85;wait 500;tap .89 .1;wait 500;" + Close);
		Assert.Contains("text 10 free spins have been awarded!", ad.output);
		Assert.Equal("10", ad.Pref("spinsRemaining"));
		Assert.DoesNotContain("level Map", ad.output);
	}

	[Fact]
	public void TheMachineTakesCoinsUpToTenThousandAndTopsUpUnlimitedPlay()
	{
		// Only 10000 of 50000 coins go in, so a 100 bet shows 9900. With unlimited spins, credits
		// bet down to 0 are topped up to 5000 while the saved coins stay 100.
		Run rich = Play("p0_inv_7=50000;" + Played, Spin);
		Assert.Contains("text Credits 9900", rich.output);

		Run topUp = Play("p0_inv_7=100;unlimitedSpins=1;" + Played, Spin);
		Assert.Contains("text Credits 0\n", topUp.output);
		Assert.Contains("text Credits 5000\n", topUp.output);
		Assert.Equal("100", topUp.Pref("p0_inv_7"));

		// Fewer coins than one bet: every tap puts the same 50 in, and nothing spins.
		Run poor = Play("p0_inv_7=50;" + Played, Spin + Spin + Spin);
		Assert.DoesNotContain("text Credits -", poor.output);
		Assert.Equal("50", poor.Pref("p0_inv_7"));
		Assert.Equal("100", poor.Pref("spinsRemaining"));
	}

	[Fact]
	public void TheInventoryPanelOfASlotLevel()
	{
		// The tap at .98 .5 opens the panel, showing the coins as 5000 before their description;
		// cashing out still reaches the map.
		Run run = Play("p0_inv_7=5000;p0_inv_19=2;" + Played, "tap .98 .5;wait 1000;tap .95 .5;wait 500;" + Close + "tap .3 .3;wait 1000;" + CashOut);
		int panel = run.output.IndexOf("text 5000");
		Assert.True(panel > 0);
		Assert.True(run.output.IndexOf("text A pack of metal coins") > panel);
		Assert.Contains("level Map", run.output);
	}
}

// Rules no run reaches by playing: the store's confirmed purchase and a 50000 credit handpay.
// They run the Tunzamunny level in this process, so they stay in one class.
public class SlotRuleTests
{
	static StringWriter Load(string save)
	{
		// The file is set before the level loads because the stub reads it on first access and
		// keeps what it read.
		PlayerPrefs.file = Path.GetTempFileName();
		File.WriteAllText(PlayerPrefs.file, save);
		StringWriter screen = new StringWriter();
		Engine.output = screen;
		Levels.Fill();
		Engine.LoadLevel("Tunzamunny");
		Engine.Frame();
		return screen;
	}

	[Fact]
	public void AConfirmedPurchaseGrantsItsSpinsAndAHandpayShowsUntilATap()
	{
		StringWriter screen = Load("p0_b_0=1\ninitialSpins=1\nspinsRemaining=0\np0_b_10=1\n");
		// Buying "100_spins" takes spinsRemaining from 0 to 100.
		GameObject.Find("Controller").GetComponent<TunzamunnyPuzzleGameController>().purchaseSuccessful("100_spins");
		Assert.Equal(100, PlayerPrefs.GetInt("spinsRemaining"));

		SlotEventReadyForNewSpin ready = new SlotEventReadyForNewSpin();
		// An event reporting 60000 credits in brings up the handpay text on the next frame.
		ready.creditsIn = 60000;
		SlotEventDispatcher.Broadcast(ready);
		Engine.Frame();
		Assert.Contains("text Congratulations!\ntext 60000 Coins\n", screen.ToString());
		// With mouseDown set, three more frames run, yet the handpay text must be printed only
		// once.
		Engine.mouseDown = true;
		Engine.Frame();
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(1, screen.ToString().Split("60000 Coins").Length - 1);
		Engine.End();
	}
}

public class MachineTests
{
	/// <summary>
	/// 24 spins, each followed by three close taps for any prize popups.
	/// </summary>
	static readonly string Spins = string.Concat(Enumerable.Repeat("tap .73 .85;wait 2500;tap .5 .63;wait 500;tap .5 .63;wait 500;tap .5 .63;wait 500;", 24));

	static Run Play(string level, string save, int seed)
	{
		return new Run(level, "wait 500;" + Spins, ("p0_inv_7=50000;p0_b_0=1;initialSpins=1;spinsRemaining=100;unlimitedSpins=1;" + save).Replace(";", "\n"), seed);
	}

	static int Count(string output, string text)
	{
		return output.Split(text).Length - 1;
	}

	[Fact]
	public void RichesOfRaGivesTheCatOnceAndSixFirePotsInAll()
	{
		Run run = Play("RichesofRaSlotGame", "", 2);
		Assert.Equal(1, Count(run.output, "text You won a cat!"));
		Assert.Contains("text You won a Fire Pot!", run.output);
		Assert.Contains("text You won two Fire Pots!", run.output);
		Assert.Equal(1, Count(run.output, "text You heard a hollow grinding"));
		Assert.Equal("1", run.Pref("p0_inv_1"));
		Assert.Equal("6", run.Pref("p0_inv_6"));

		// With 3 and 2 pots already placed in p0_i_44 and p0_i_45, and p0_b_19 set, the same seed
		// gives no cat and one pot, making six in all.
		Run placed = Play("RichesofRaSlotGame", "p0_i_44=3;p0_i_45=2;p0_b_19=1", 2);
		Assert.DoesNotContain("You won a cat!", placed.output);
		Assert.Equal("1", placed.Pref("p0_inv_6"));
	}

	[Fact]
	public void MayanClimberGivesTheMaskTheNecklaceAndTwoDaggersAsScissors()
	{
		// Seed 12 brings the mask, the necklace and a won dagger once each; p0_inv_3 ends at 0
		// while p0_inv_4 is 1.
		Run run = Play("MayanClimber", "", 12);
		Assert.Equal(1, Count(run.output, "text You won a mask!"));
		Assert.Equal(1, Count(run.output, "text You won a necklace!"));
		Assert.Contains("text A dagger dropped from the slot machine!", run.output);
		Assert.Equal(1, Count(run.output, "text You won a dagger!"));
		Assert.Equal(1, Count(run.output, "text You heard a hollow grinding"));
		Assert.Equal("1", run.Pref("p0_inv_10"));
		Assert.Equal("1", run.Pref("p0_inv_9"));
		Assert.Equal("1", run.Pref("p0_inv_4"));
		Assert.Equal("0", run.Pref("p0_inv_3"));
	}
}
