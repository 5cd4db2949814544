/*
 * Typed, persistent player settings and progress stored in PlayerPrefs. The static constructor
 * maps each enum value to its own name, and every property uses that name as its PlayerPrefs key,
 * so renaming an enum member changes the key and leaves the old stored value unread. Every setter
 * saves at once. Boolean values are stored as 1 or 0 and read back as true when above zero. The
 * first use of the class also flags the tutorial to be shown on a fresh install.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class PlayerDataFile
{

    public static Dictionary<PlayerDataEnum, string> KeyMap;

    static PlayerDataFile ()
    {
        KeyMap = new Dictionary<PlayerDataEnum, string> ();
        string[] names = Enum.GetNames (typeof(PlayerDataEnum));
        Array values = Enum.GetValues (typeof(PlayerDataEnum));

        int i = 0;
        // GetNames and GetValues both return entries in value order, so index i pairs each value
        // with its own name.
        foreach (PlayerDataEnum val in values) {
            KeyMap.Add (val, names [i]);
            i++;
        }

        // This must follow the loop, since IsFirstTime reads KeyMap. The key defaults to 1 when
        // absent, so on a fresh install ShowTutorial is set and 0 is written, and later runs skip
        // this block.
        if (IsFirstTime) {
            GameConstants.ShowTutorial = true;
            IsFirstTime = false;
        }
    }

    public enum PlayerDataEnum
    {
        HIGH_SCORE,
        SLEDGES,
        SLEDGE_LVL,
        TOTAL_COINS,
        IS_SFX_OFF,
        IS_MUSIC_OFF,
        IS_FIRST_TIME,
        LAST_SESSION_TIME,
        PACKAGE_COUNTS,
        GCM_ID,
        RATE_US,
		RATE_COUNT
    }

    public static DateTime LastSessionTime {
        get {
            // With no stored value, the fixed default string is parsed instead. The setter writes
            // value.ToString(), so reading and writing both use the same culture-dependent text
            // form.
            return DateTime.Parse (PlayerPrefs.GetString (KeyMap [PlayerDataEnum.LAST_SESSION_TIME], "1/1/1990 0:00:00 PM"));
        }

        set {
            PlayerPrefs.SetString (KeyMap [PlayerDataEnum.LAST_SESSION_TIME], value.ToString ());
            PlayerPrefs.Save ();
        }
    }

    public static int HighScore {
        get {
            return PlayerPrefs.GetInt (KeyMap [PlayerDataEnum.HIGH_SCORE]);
        }

        set {
            // Only a higher score is stored and passed to AndroidInterface.PostScoreGPS_LB; an
            // equal or lower value is dropped without any write.
            if (value > PlayerPrefs.GetInt (KeyMap [PlayerDataEnum.HIGH_SCORE])) {
                AndroidInterface.PostScoreGPS_LB (value);
                PlayerPrefs.SetInt (KeyMap [PlayerDataEnum.HIGH_SCORE], value);
                PlayerPrefs.Save ();
            }
        }
    }

    public static int PackageCount {
        get {
            return PlayerPrefs.GetInt (KeyMap [PlayerDataEnum.PACKAGE_COUNTS], 0);
        }

        set {
            PlayerPrefs.SetInt (KeyMap [PlayerDataEnum.PACKAGE_COUNTS], value);
            PlayerPrefs.Save ();
        }
    }

    public static string Gcm_ID {
        get {
            return PlayerPrefs.GetString (KeyMap [PlayerDataEnum.GCM_ID], string.Empty);
        }

        set {
            PlayerPrefs.SetString (KeyMap [PlayerDataEnum.GCM_ID], value);
            PlayerPrefs.Save ();
        }
    }

    public static int Sledges {
        get {
            return PlayerPrefs.GetInt (KeyMap [PlayerDataEnum.SLEDGES]);
        }

        set {
            PlayerPrefs.SetInt (KeyMap [PlayerDataEnum.SLEDGES], value);
            PlayerPrefs.Save ();
        }
    }

    public static int SledgesLvl {
        get {
            return PlayerPrefs.GetInt (KeyMap [PlayerDataEnum.SLEDGE_LVL]);
        }

        set {
            PlayerPrefs.SetInt (KeyMap [PlayerDataEnum.SLEDGE_LVL], value);
            PlayerPrefs.Save ();
        }
    }

    public static int TotalCoins {
        get {
            return PlayerPrefs.GetInt (KeyMap [PlayerDataEnum.TOTAL_COINS]);
        }

        set {
            PlayerPrefs.SetInt (KeyMap [PlayerDataEnum.TOTAL_COINS], value);
            PlayerPrefs.Save ();
        }
    }

	public static int RateCount {
		get {
			// With no stored value this returns GameConstants.RATE_COUNT rather than 0.
			return PlayerPrefs.GetInt (KeyMap [PlayerDataEnum.RATE_COUNT], GameConstants.RATE_COUNT);
		}
		
		set {
			PlayerPrefs.SetInt (KeyMap [PlayerDataEnum.RATE_COUNT], value);
			PlayerPrefs.Save ();
		}
	}


    public static bool IsSFXOff {
        get {
            return PlayerPrefs.GetInt (KeyMap [PlayerDataEnum.IS_SFX_OFF]) > 0 ? true : false;
        }

        set {
            // The GamePlaySounds mute flag is set before the value is stored, so the change takes
            // effect at once as well as being persisted.
            GamePlaySounds.IsMute = value;
            if (value) {
                PlayerPrefs.SetInt (KeyMap [PlayerDataEnum.IS_SFX_OFF], 1);
            } else {
                PlayerPrefs.SetInt (KeyMap [PlayerDataEnum.IS_SFX_OFF], 0);
            }
            PlayerPrefs.Save ();
        }
    }

    public static bool IsMusicOff {
        get {
            return PlayerPrefs.GetInt (KeyMap [PlayerDataEnum.IS_MUSIC_OFF]) > 0 ? true : false;
        }

        set {
            GamePlayMusic.IsMute = value;
            if (value) {
                PlayerPrefs.SetInt (KeyMap [PlayerDataEnum.IS_MUSIC_OFF], 1);
            } else {
                PlayerPrefs.SetInt (KeyMap [PlayerDataEnum.IS_MUSIC_OFF], 0);
            }
            PlayerPrefs.Save ();
        }
    }

    public static bool IsFirstTime {
        get {
            // A missing key reads as true, which is what makes a fresh install count as the first
            // run.
            return PlayerPrefs.GetInt (KeyMap [PlayerDataEnum.IS_FIRST_TIME], 1) > 0 ? true : false;
        }

        set {
            if (value) {
                PlayerPrefs.SetInt (KeyMap [PlayerDataEnum.IS_FIRST_TIME], 1);
            } else {
                PlayerPrefs.SetInt (KeyMap [PlayerDataEnum.IS_FIRST_TIME], 0);
            }
            PlayerPrefs.Save ();
        }
    }

    public static bool RateUs {
        get {
            // As with IsFirstTime, a missing key reads as true.
            return PlayerPrefs.GetInt (KeyMap [PlayerDataEnum.RATE_US], 1) > 0 ? true : false;
        }

        set {
            if (value) {
                PlayerPrefs.SetInt (KeyMap [PlayerDataEnum.RATE_US], 1);
            } else {
                PlayerPrefs.SetInt (KeyMap [PlayerDataEnum.RATE_US], 0);
            }
            PlayerPrefs.Save ();
        }
    }
}
