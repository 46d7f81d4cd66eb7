/*
 * Starts the map on one room from a built save and plays its puzzle with taps and drags. Each test
 * checks the texts, the level or room loaded next, and the items and flags left in the prefs. Play
 * pads the commands with short waits and passes the seed, which the tic-tac-toe and
 * rock-paper-scissors results here depend on. A drag from Centre moves the inventory item shown
 * there.
 */
using System;
using Xunit;

// Each room is reached as a player comes back to the map from a slot machine: the map opens
// slid out on the last room, with the items and flags of a save.
public class RoomTests
{
	const string Close = "tap .5 .63;wait 1000";
	const string Centre = ".95 .5";

	static string Room(int area, string more)
	{
		// The shared flags come first, then the area number as p0_i_54, then the test's own keys,
		// turned from semicolon-separated pairs into lines.
		return "p0_b_0=1\np0_b_1=1\np0_b_56=1\np0_b_57=1\np0_b_3=1\np0_b_7=1\np0_b_34=1\np0_b_39=1\ninitialSpins=1\nspinsRemaining=100\nlastFreeSpins="
			+ DateTime.Now.Ticks + "\np0_b_55=1\np0_i_54=" + area + "\n" + more.Replace(";", "\n") + "\n";
	}

	static Run Play(int area, string save, string commands, int seed = 1)
	{
		return new Run("Map", "wait 500;" + commands + ";wait 500", Room(area, save), seed);
	}

	[Fact]
	public void TunzDoorLeadsToTheSlotAndGivesTheKeyOnce()
	{
		// Area 9 is TunzDoor: tapping .49 .5 enters the slot. With p0_b_2 set, the spot at .58 .85
		// gives the key once and sets p0_b_12, even though it is tapped twice.
		Assert.Contains("level Tunzamunny", Play(9, "p0_inv_7=5000", "tap .49 .5").output);

		Run key = Play(9, "p0_b_2=1", "tap .58 .85;wait 500;" + Close + ";" + Close + ";" + Close + ";tap .5 .5;tap .58 .85;wait 500");
		Assert.Contains("text You picked up a key!", key.output);
		Assert.Equal("1", key.Pref("p0_inv_0"));
		Assert.Equal("1", key.Pref("p0_b_12"));

		Run wrong = Play(9, "p0_inv_0=1", "drag " + Centre + " .2 .5");
		Assert.Contains("text The key doesn't go there.", wrong.output);
	}

	[Fact]
	public void Door4OpensWithTheKeyAndLeadsToItsRooms()
	{
		// Door4 is area 3; without the key it only shows the keyhole and locked texts.
		Run locked = Play(3, "p0_inv_7=5000", "tap .5 .65;wait 500;" + Close + ";tap .3 .5;wait 500");
		Assert.Contains("text That's the largest keyhole you've ever seen!", locked.output);
		Assert.Contains("text This door is locked, there must be some way to get the key for it.", locked.output);

		// After the key opens Door4 and sets p0_b_8, the tap at .5 .48 loads RaDoor. The spent key
		// may be saved as 0 or removed, and either passes.
		Run open = Play(3, "p0_inv_0=1", "drag " + Centre + " .5 .5;wait 4000;" + Close + ";" + Close + ";" + Close + ";tap .5 .5;wait 4000;tap .5 .48");
		Assert.Contains("text The Huge Key obviously fit", open.output);
		Assert.Equal("1", open.Pref("p0_b_8"));
		Assert.Equal("0", open.Pref("p0_inv_0") ?? "0");
		Assert.Contains("log loading RaDoor", open.output);

		// Each entry is x, y and a room name, split on spaces. With p0_b_8 set, each tap loads its
		// room.
		string[] exits = { ".38 .5 MayanRoom", ".42 .5 SphinxRoom", ".58 .5 CircleRoom", ".65 .5 SarcophagusRoomA" };
		foreach (string exit in exits) {
			string[] e = exit.Split(' ');
			Assert.Contains("log loading " + e[2], Play(3, "p0_b_8=1", "tap " + e[0] + " " + e[1]).output);
		}
	}

	[Fact]
	public void CircleRoomScarabsRatsLeverAndDoorway()
	{
		// The first scarab on the table sets p0_i_38 to 1. With four already placed, the next one
		// loads TicTacToe.
		Run first = Play(1, "p0_inv_19=1", "drag " + Centre + " .2 .7;wait 500");
		Assert.Contains("text The scarab fits perfectly", first.output);
		Assert.Equal("1", first.Pref("p0_i_38"));

		Assert.Contains("log loading TicTacToe", Play(1, "p0_inv_19=1;p0_i_38=4", "drag " + Centre + " .2 .7;wait 500").output);

		// The cat (p0_inv_1) dropped at .5 .7 sets p0_b_36 and p0_b_37. After that, the doorway at
		// .74 .65 loads SarcophagusRoomB.
		Run rats = Play(1, "p0_inv_1=1", "drag " + Centre + " .5 .7;wait 1000;tap .5 .65;wait 4000;tap .74 .65;wait 500");
		Assert.Equal("1", rats.Pref("p0_b_36"));
		Assert.Equal("1", rats.Pref("p0_b_37"));
		Assert.Contains("log loading SarcophagusRoomB", rats.output);
	}

	// The player taps the cells in this order; taken cells are passed over, as in the game.
	const string Cells = "tap .3 .17;wait 1500;tap .7 .76;wait 1500;tap .7 .17;wait 1500;tap .5 .17;wait 1500;tap .3 .76;wait 1500;tap .5 .47;wait 1500;tap .3 .47;wait 1500;tap .7 .47;wait 1500;tap .5 .76;wait 1500";

	[Fact]
	public void TicTacToeWinGivesTheTurquoiseOnce()
	{
		string table = "p0_i_38=5";
		// With p0_i_38 at 5, the tap at .2 .7 starts the game. The same taps win under seed 3 and
		// lose under seed 2. If p0_b_40 is already set, no second turquoise is given.
		Run win = Play(1, table, "tap .2 .7;wait 500;" + Cells + ";wait 4000", 3);
		Assert.Equal("1", win.Pref("p0_b_40"));
		Assert.Equal("1", win.Pref("p0_inv_5"));
		Assert.Contains("turquoise gemstone", win.output);
		Assert.Contains("log loading CircleRoom", win.output);

		Run again = Play(1, table + ";p0_b_40=1", "tap .2 .7;wait 500;" + Cells + ";wait 4000", 3);
		Assert.Null(again.Pref("p0_inv_5"));

		Run lost = Play(1, table, "tap .2 .7;wait 500;" + Cells + ";wait 4000", 2);
		Assert.Null(lost.Pref("p0_b_40"));
		Assert.Null(lost.Pref("p0_inv_5"));
	}

	[Fact]
	public void RaDoorOpensWithTheTurquoise()
	{
		// The turquoise (p0_inv_5) dropped at .5 .75 sets p0_b_9, and the tap after it loads the
		// Riches of Ra slot.
		Run run = Play(5, "p0_inv_5=1", "drag " + Centre + " .5 .75;wait 3500;tap .5 .5");
		Assert.Equal("1", run.Pref("p0_b_9"));
		Assert.Contains("level RichesofRaSlotGame", run.output);
	}

	[Fact]
	public void SarcophagusRoomsGiveTheRockAndTheBeard()
	{
		// Two taps with a popup closed between them leave a single rock.
		Run rock = Play(6, "", "tap .69 .8;wait 500;" + Close + ";tap .69 .8;wait 500");
		Assert.Contains("text What an interesting rock. Maybe you should keep it.", rock.output);
		Assert.Equal("1", rock.Pref("p0_inv_12"));

		// The Ankh (p0_inv_17) dropped at .4 .55 sets p0_b_42; the tap just below then gives the
		// beard.
		Run beard = Play(7, "p0_inv_17=1", "drag " + Centre + " .4 .55;wait 3000;tap .4 .62;wait 500");
		Assert.Equal("1", beard.Pref("p0_b_42"));
		Assert.Contains("text You have found a false beard!", beard.output);
		Assert.Equal("1", beard.Pref("p0_inv_2"));
	}

	[Fact]
	public void SphinxRoomNecklacePotsAndMask()
	{
		Run necklace = Play(8, "p0_inv_9=1", "drag " + Centre + " .5 .4;wait 3500;" + Close + ";wait 2000;tap .33 .83;wait 500");
		Assert.Contains("text The necklace looks great", necklace.output);
		Assert.Equal("1", necklace.Pref("p0_inv_11"));

		// pot drags from .95 .3. The mask at .5 .4 first does nothing. Then three of the six fire
		// pots go to each side, bringing p0_i_44 and p0_i_45 to 3, and the mask dropped again
		// works.
		string pot = ";wait 3000;drag .95 .3 ";
		Run mask = Play(8, "p0_inv_6=6;p0_inv_10=1", "drag " + Centre + " .5 .4;wait 500;" + Close
			+ pot + ".7 .3" + pot + ".7 .3" + pot + ".7 .3" + pot + ".27 .3" + pot + ".27 .3" + pot + ".27 .3;wait 5000;"
			+ Close + ";" + Close + ";" + Close + ";drag " + Centre + " .5 .4;wait 3500;" + Close + ";wait 3000;tap .67 .84;wait 500");
		Assert.Contains("text The mask seems to fit here, but nothing happens.", mask.output);
		Assert.Equal("3", mask.Pref("p0_i_44"));
		Assert.Equal("3", mask.Pref("p0_i_45"));
		Assert.Contains("text The sphinx purred appreciatively", mask.output);
		Assert.Equal("1", mask.Pref("p0_inv_18"));
	}

	[Fact]
	public void MayanRoomOfferingsScrollsAndShelves()
	{
		// 20000 coins buy no offering. Starting from 80000, three offerings take 45000 in all,
		// leaving 35000 with p0_i_29 at 3.
		Run poor = Play(4, "p0_inv_7=20000", "drag " + Centre + " .57 .8");
		Assert.Contains("text Maybe you should get some more coins", poor.output);

		Run rich = Play(4, "p0_inv_7=80000;p0_inv_13=1", "drag " + Centre + " .78 .4;wait 1000;" + Close + ";drag .95 .3 .57 .8;wait 3000;drag .95 .3 .57 .8;wait 3000;drag .95 .3 .57 .8;wait 3000");
		Assert.Contains("text It's pretty clear that this piece of stone", rich.output);
		Assert.Equal("3", rich.Pref("p0_i_29"));
		Assert.Equal("35000", rich.Pref("p0_inv_7"));

		// piece closes the last popup and drops the next item at .78 .4. With four pieces in,
		// p0_b_24 is set and .78 .5 then loads MayanClimber.
		string piece = ";wait 1000;" + Close + ";drag " + Centre + " .78 .4";
		Run scrolls = Play(4, "p0_i_29=3;p0_inv_13=1;p0_inv_14=1;p0_inv_15=1;p0_inv_16=1", "drag " + Centre + " .78 .4" + piece + piece + piece
			+ ";wait 5000;" + Close + ";" + Close + ";" + Close + ";" + Close + ";tap .78 .5");
		Assert.Equal("1", scrolls.Pref("p0_b_24"));
		Assert.Contains("level MayanClimber", scrolls.output);

		// Items 4, 11 and 12 dropped on the shelves set p0_b_28 and load RockPaperScissors. Once
		// all four shelf flags are set, coins dropped there only get the money message.
		Run shelves = Play(4, "p0_inv_4=1;p0_inv_11=1;p0_inv_12=1", "drag " + Centre + " .2 .6;wait 500;drag " + Centre + " .2 .6;wait 500;drag " + Centre + " .2 .6;wait 9000");
		Assert.Equal("1", shelves.Pref("p0_b_28"));
		Assert.Contains("log loading RockPaperScissors", shelves.output);

		Run later = Play(4, "p0_b_25=1;p0_b_26=1;p0_b_27=1;p0_b_28=1;p0_inv_7=5000", "drag " + Centre + " .2 .6;wait 9000");
		Assert.Contains("text You put your money there", later.output);
		Assert.DoesNotContain("RockPaperScissors", later.output);
	}

	static readonly string Rounds = string.Concat(System.Linq.Enumerable.Repeat("tap .5 .8;wait 6500;", 16));

	[Fact]
	public void RockPaperScissorsWinGivesTheHeaddressOnce()
	{
		string shelves = "p0_b_25=1;p0_b_26=1;p0_b_27=1;p0_b_28=1";
		// Seed 2 wins the headdress (p0_inv_8) and seed 1 loses. For the loss, the MayanRoom load
		// is looked for only after RockPaperScissors appears in the output.
		Run win = Play(4, shelves, "tap .2 .6;wait 500;" + Rounds, 2);
		Assert.Contains("text You win a headdress.", win.output);
		Assert.Equal("1", win.Pref("p0_inv_8"));

		Run again = Play(4, shelves + ";p0_b_35=1", "tap .2 .6;wait 500;" + Rounds, 2);
		Assert.Null(again.Pref("p0_inv_8"));

		Run lost = Play(4, shelves, "tap .2 .6;wait 500;" + Rounds, 1);
		Assert.Contains("log loading MayanRoom", lost.output.Substring(lost.output.IndexOf("RockPaperScissors")));
		Assert.Null(lost.Pref("p0_inv_8"));
	}

	[Fact]
	public void Door3OpensWithTheThreeRelics()
	{
		// The beard, the headdress and item 18 from the Sphinx go to three spots on Door3 (area
		// 2), setting p0_b_53 and starting the ending.
		Run run = Play(2, "p0_inv_2=1;p0_inv_8=1;p0_inv_18=1", "drag " + Centre + " .48 .7;wait 1000;" + Close + ";" + Close
			+ ";drag " + Centre + " .48 .35;wait 1000;" + Close + ";drag " + Centre + " .49 .5;wait 5000");
		Assert.Equal("1", run.Pref("p0_b_53"));
		Assert.Contains("level EndingSequence", run.output);
	}
}
