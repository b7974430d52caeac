/*
 * Keeps four per-placement counters in PlayerPrefs and refills them once per calendar day. The
 * first read of Instance or call to Init builds the singleton, and its constructor runs the day
 * check. On a new day, the check stores today's midnight as the launch timestamp. It then resets
 * each counter to the cap read from PluginsManager under the placement name plus "_Cap". The parse
 * helpers turn bad input into a default, and the two converters map between DateTime and whole
 * seconds since 1970.
 */
using RGPlugins;
using System;
using UnityEngine;
public class AdMonetizationVariables
{
    private AdMonetizationVariables()
    {
        CheckForDayChange();
    }

    public static string FREE_CARROTS_HOME = "Free_Carrots_Home";
    public static string FREE_CARROTS_STORE = "Free_Carrots_Store";
    public static string FREE_MINIGAME = "Free_MiniGame";
    public static string FREE_REVIVE = "Free_Revive";
    public static string GAME_EXIT = "Game_Exit";
    public static string RESULT_SCREEN = "Result_Screen";
    public static string MINIGAME_EXIT = "MiniGame_Exit";
    public static string STORE_EXIT = "Store_Exit";
    public static string SETTING_EXIT = "Setting_Exit";

    /// <summary>
    /// PlayerPrefs.GetInt yields 0 for a key never set, so each count reads 0 until the first
    /// day-change refill writes it.
    /// </summary>
    public static int FREE_CARROTS_HOME_COUNT
    {
        get
        {
              return PlayerPrefs.GetInt("FREE_CARROTS_HOME_COUNT");
        }
        set
        {
            PlayerPrefs.SetInt("FREE_CARROTS_HOME_COUNT", value);
        }
    }
    public static int FREE_CARROTS_STORE_COUNT
    {
        get
        {
            return PlayerPrefs.GetInt("FREE_CARROTS_STORE_COUNT");
        }
        set
        {
            PlayerPrefs.SetInt("FREE_CARROTS_STORE_COUNT", value);
        }
    }
    public static int FREE_MINIGAME_COUNT
    {
        get
        {
            return PlayerPrefs.GetInt("FREE_MINIGAME_COUNT");
        }
        set
        {
            PlayerPrefs.SetInt("FREE_MINIGAME_COUNT", value);
        }
    }
    public static int FREE_REVIVE_COUNT
    {
        get
        {
            return PlayerPrefs.GetInt("FREE_REVIVE_COUNT");
        }
        set
        {
            PlayerPrefs.SetInt("FREE_REVIVE_COUNT", value);
        }
    }

    private static AdMonetizationVariables instance;
    public static AdMonetizationVariables Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AdMonetizationVariables();
            }

            return instance;
        }
    }

    /// <summary>
    /// Builds the singleton without returning it, so the day check runs at most once per process,
    /// whichever of Init or Instance comes first.
    /// </summary>
    public static void Init()
    {
        if (instance == null)
        {
            instance = new AdMonetizationVariables();
        }
    }

    private void CheckForDayChange()
    {
        // A missing or unparsable timestamp parses to 0, which maps to 1970-01-01 and never
        // matches today, so a first launch always fills the counts.
        DateTime lastLoginTime = ConvertFromUnixTimestamp(ParseStrToInt64(PlayerPrefs.GetString("LaunchTimeStamp")));
        // Only dates are compared, so storing midnight is enough; both conversions ignore time
        // zone, so the stored value round-trips to the same local date.
        if (lastLoginTime.Date != DateTime.Now.Date)
        {
            //Day Changed
            PlayerPrefs.SetString("LaunchTimeStamp", ConvertToUnixTimestamp(DateTime.Now.Date).ToString());
            // A cap that is absent or not an integer sets that count to 0.
            FREE_CARROTS_HOME_COUNT = ParseStrToInt(PluginsManager.GetVariableValue(FREE_CARROTS_HOME + "_Cap"));
            FREE_CARROTS_STORE_COUNT = ParseStrToInt(PluginsManager.GetVariableValue(FREE_CARROTS_STORE + "_Cap"));
            FREE_MINIGAME_COUNT = ParseStrToInt(PluginsManager.GetVariableValue(FREE_MINIGAME + "_Cap"));
            FREE_REVIVE_COUNT = ParseStrToInt(PluginsManager.GetVariableValue(FREE_REVIVE + "_Cap"));
        }
    }

    /// <summary>
    /// Any exception from int.Parse, such as null, "abc" or overflow, returns a_default; "12"
    /// returns 12.
    /// </summary>
    public static int ParseStrToInt(string a_value, int a_default = 0)
    {
        int t_intVal = a_default;

        try
        {
            t_intVal = int.Parse(a_value);
        }
        catch
        {
            t_intVal = a_default;
        }

        return t_intVal;
    }

    public static long ParseStrToInt64(string a_value, long a_default = 0)
    {
        long t_intVal = a_default;

        try
        {
            t_intVal = long.Parse(a_value);
        }
        catch
        {
            t_intVal = a_default;
        }

        return t_intVal;
    }

    static DateTime originDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
    public static DateTime ConvertFromUnixTimestamp(double timestamp)
    {
        return originDateTime.AddSeconds(timestamp);
    }

    public static long ConvertToUnixTimestamp(DateTime date)
    {
        // Floor drops fractional seconds, so a date 1.9 s after the origin gives 1.
        return (long)Math.Floor((date - originDateTime).TotalSeconds);
    }
}
