using UnityEngine;
using System.Collections.Generic;

/// Controller for saving and retrieving game data
public class DataAdapter
{
    /// Enum listing all BuildTypes
    public enum BuildTypes
    {
        mobile,
        boxed,
    }

    public const BuildTypes buildType = BuildTypes.mobile;

    /// Enum listing all Data flags.  The flag values are ints and set consecutively and are used in
    /// the stored keys, so if you need more, add to the end
    public enum Flag
    {
        initialCoinsGiven, // 0
        introPopupShown, // 1
        bigKeyActivated, // 2
        keyPickupPrompted, // 3
        cashoutPromptShown, // 4
        promptDoorClick, // 5
        promptCircleRoomClick, // 6
        circleRoomScarabExplained, // 7
        tutorialDoorOpen, // 8
        RaDoorOpen, // 9
        tunzForcedFirstSpin, // 10
        tunzExplainedScarabDrop, // 11
        tunzKeyAwarded, // 12
        tunzAnkhAwarded, // 13
        tunzScroll1Awarded, // 14
        tunzScroll2Awarded, // 15
        tunzScroll3Awarded, // 16
        tunzScroll4Awarded, // 17
        tunzNumSpins, // 18
        
        richesOfRaCatAwarded, // 19
        
        mayanClimberDaggerAwarded, // 20
        mayanClimberDoubleDaggerAwarded, // 21
        mayanClimberMaskAwarded, // 22
        mayanClimberNecklaceAwarded, // 23
        mayanClimberUnlocked, // 24

        mayanRoomRock, // 25
        mayanRoomPaper, // 26
        mayanRoomScissors, // 27
        mayanRoomMiniGameActivated, // 28
        mayanRoomGoldPlaced, // 29
        mayanRoomScroll1, // 30
        mayanRoomScroll2, // 31
        mayanRoomScroll3, // 32
        mayanRoomScroll4, // 33

        rpsIntroShown, // 34
        rockPaperScissorsWon, // 35
        circleRoomRatsGone, // 36
        circleRoomSecretDoorOpen, // 37
        circleRoomScarabCount, // 38
        ticTacToeIntroShown, // 39
        ticTacToeWon, // 40

        sarcophagusRoomRockTaken, // 41
        sarcophagusRoomSarcophagusOpen, // 42
        sarcophagusRoomDwAwrTaken, // 43
        SphinxRoomLeftPotCount, // 44
        SphinxRoomRightPotCount, // 45
        SphinxRoomMaskOn, // 46
        SphinxRoomNecklaceOn, // 47
        SphinxRoomWhipAndStaffTaken, // 48
        SphinxRoomScrollTaken, // 49
        door3DwAwrPlaced, // 50
        door3StaffPlaced, // 51
        door3HeadDressPlaced, // 52
        door3Opened, // 53
        lastArea, // 54
        notFreshLoad, // 55
        introScrollShown, // 56
        tunzamunnyRoomVisited, // 57
        totalSpins, // 58
        mapVisibleOnReturn, // 59
        doNotShowBonusSlotPopup, // 60
        tunzEmptyPopupShown, // 61
        RaEmptyPopupShown, // 62
        MayanClimberEmptyPopupShown, // 63
        emailSubmitted, // 64
        emailAddress, // 65
		freeSpinsAwarded, // 66
    }

	/// Set the current player to pid
    public static int playerId = 0;
	/// <summary>
	/// Switching player must clear the cache, or the new player would read the previous player's
	/// cached values.
	/// </summary>
	public static void setCurrentPlayer(int pid) {
		playerId = pid;
		data.Clear();
	}

	public static void deleteDataForPlayer(int pid) {
		// Wipes every flag index under all three key prefixes, including "_inv_", which no
		// accessor here reads or writes. Deleting the current player clears the memory cache too.
		if (pid == playerId) data.Clear();
		int count = System.Enum.GetValues(typeof(Flag)).Length;
		for (int i=0; i<count; i++) {
    		string key = "p"+pid+"_inv_"+i;
    		PlayerPrefs.DeleteKey(key);
    		key = "p"+pid+"_i_"+i;
    		PlayerPrefs.DeleteKey(key);
    		key = "p"+pid+"_b_"+i;
    		PlayerPrefs.DeleteKey(key);
		}
	}

    private static Dictionary<Flag, int> data = new Dictionary<Flag, int>();
    
    /// Return int datum; flag the key used to record the datum; fallback a default value if key is not present
    public static int getInt(Flag flag)
    {
        return getInt(flag, 0);
    }

    public static int getInt(Flag flag, int fallback)
    {
        if (data.ContainsKey(flag))
        {
            return data[flag];
        }
        
        // Key is "p{player}_i_{flag index}", e.g. player 2, lastArea (54) gives "p2_i_54".
        // Reordering Flag would orphan stored values.
        string key = "p" + playerId + "_i_" + ((int)flag);

        if (PlayerPrefs.HasKey(key))
        {
            // Only keys that exist are cached. A missing key returns the fallback uncached, so a
            // later call with a different fallback still works.
            data[flag] = PlayerPrefs.GetInt(key, fallback);
            return data[flag];
        }
        else
        {
            return fallback;
        }
    }

    /// Set int datum to val; value of flag key
    public static void setInt(Flag flag, int val)
    {
        // Cache and storage are written together so later reads from either agree.
        data[flag] = val;

        string key = "p" + playerId + "_i_" + ((int)flag);

        PlayerPrefs.SetInt(key, val);
    }

    // boolean gettors and setters
    public static bool getBool(Flag flag)
    {
        if (data.ContainsKey(flag))
        {
            return data[flag] != 0;
        }

        // Bools use the "_b_" prefix, so the same flag can hold an int and a bool under separate
        // keys. They do share one cache entry, though.
        string key = "p" + playerId + "_b_" + ((int)flag);

        if (PlayerPrefs.HasKey(key))
        {
            // Any nonzero stored int reads as true.
            data[flag] = PlayerPrefs.GetInt(key, 0);
            return data[flag] != 0;
        }
        else
        {
            return false;
        }
    }

    // set to true
    public static void setBool(Flag flag)
    {
        // The overload already writes 1 under the same key, so the write below repeats it.
        setBool(flag, true);
        
        string key = "p" + playerId + "_b_" + ((int)flag);

        PlayerPrefs.SetInt(key, 1);
    }
    
    /// set to any value  
    public static void setBool(Flag flag, bool val)
    {
        data[flag] = (val ? 1 : 0);
        
        string key = "p" + playerId + "_b_" + ((int)flag);

        PlayerPrefs.SetInt(key, (val ? 1 : 0));
    }

    // string gettors and setters

    public static string getString(Flag flag)
    {
        // Strings share the "_i_" prefix with ints but bypass the cache, so getInt on a
        // string-valued flag does not return its text.
        string key = "p" + playerId + "_i_" + ((int)flag);

        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key, string.Empty);
        }
        else
        {
            return string.Empty;
        }
    }

    public static void setString(Flag flag, string val)
    {
        string key = "p" + playerId + "_i_" + ((int)flag);

        PlayerPrefs.SetString(key, val);
    }
    
    /// <summary>
    /// Spin and starting-spin keys are global, not per player, and deleteDataForPlayer leaves them
    /// in place.
    /// </summary>
    public static bool getUnlimitedSpins() {
    	return PlayerPrefs.GetInt("unlimitedSpins",0)==1;
    }
    
    public static void setUnlimitedSpins() {
    	PlayerPrefs.SetInt("unlimitedSpins",1);
	}
	
    public static int getSpinsRemaining() {
		return PlayerPrefs.GetInt("spinsRemaining",0);
	}

    public static void setSpinsRemaining(int s) {
    	PlayerPrefs.SetInt("spinsRemaining",s);
	}
	
	/// Allows you to add or detract spins (not to go below 0)
	public static void adjustSpinsRemaining(int d) {
		// Clamped at zero: with 3 remaining, adjusting by -5 stores 0.
		int ns = getSpinsRemaining() + d;
		if(ns < 0) ns = 0;
		setSpinsRemaining(ns);
	}
	
	public static void setInitialSpinsGiven() {
		PlayerPrefs.SetInt("initialSpins",1);
	}
	
	public static bool getInitialSpinsGiven() {
		return PlayerPrefs.GetInt("initialSpins",0)==1;
	}
}
