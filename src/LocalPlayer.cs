/*
 * Holds the local player's level, points, point cap, balances, bonus times and unlocked-slot
 * string, and copies them to and from Unity PlayerPrefs under fixed keys. loadLocalPlayer sets
 * every property, using defaults for missing keys, and saveLocalPlayer writes them all back and
 * flushes. DateTime values are stored as a 64-bit binary form written as a decimal string.
 */
using UnityEngine;
using Parse;
using System;

/*
 *  Class holds all information about player.
 *  Saves data to preferences and loads from.
 */
public class LocalPlayer
{

    public static readonly string LVL_TAG = "localPlayerLevel";
    public static readonly string POINTS_TAG = "localPlayerPoints";
    public static readonly string POINT_CAP_TAG = "localPlayerPointsCap";
    public static readonly string BALANCE_TAG = "localPlayerBalance";
    public static readonly string DIAMOND_TAG = "localPlayerDiamondBalance";
    public static readonly string BONUS1_TAG = "localPlayerBonusOne";
    public static readonly string BONUS2_TAG = "localPlayerBonusTwo";
    public static readonly string BONUS3_TAG = "localPlayerBonusThree";
    public static readonly string UPDATED_AT_TAG = "localPlayerUpdatedAt";
    public static readonly string UNLOCKED_SLOTS_TAG = "unlocked_slots_tag";







    public int level { get; set; }
    public int points { get; set; }
    public int PointCap { get; set; }
    public float balance { get; set; }
    public float diamond { get; set; }
    public DateTime bonus1 { get; set; }
    public DateTime bonus2 { get; set; }
    public DateTime bonus3 { get; set; }
    public DateTime updatedAt { get; set; }
    public string unlocked_slots { get; set; }


    

    /*
     * Loads player data from player preferences.
     */
    public void loadLocalPlayer()
    {
        // With no saved keys the player starts at level 1 with 0 points, a 1000 point cap, a
        // balance of 1000 and 1 diamond.
        level = PlayerPrefs.GetInt(LVL_TAG, 1);
        points = PlayerPrefs.GetInt(POINTS_TAG, 0);
        PointCap = PlayerPrefs.GetInt(POINT_CAP_TAG, 1000);
        balance = PlayerPrefs.GetFloat(BALANCE_TAG, 1000);
        diamond = PlayerPrefs.GetFloat(DIAMOND_TAG, 1);

        // A missing bonus time reads as an empty string, which stringToDate turns into
        // DateTime.MinValue.
        bonus1 = stringToDate(PlayerPrefs.GetString(BONUS1_TAG, string.Empty));
        bonus2 = stringToDate(PlayerPrefs.GetString(BONUS2_TAG, string.Empty));
        bonus3 = stringToDate(PlayerPrefs.GetString(BONUS3_TAG, string.Empty));

		unlocked_slots = PlayerPrefs.GetString( UNLOCKED_SLOTS_TAG, Settings.FIRST_SLOTS_UNLOCKED );
        updatedAt = stringToDate(PlayerPrefs.GetString(UPDATED_AT_TAG, string.Empty));




    }

    /*
     * Save player data to player preferences
     */
    public void saveLocalPlayer()
    {
        PlayerPrefs.SetInt(LVL_TAG, level);
        PlayerPrefs.SetInt(POINTS_TAG, points);
        PlayerPrefs.SetInt(POINT_CAP_TAG, PointCap);
        PlayerPrefs.SetFloat(BALANCE_TAG, balance);
        PlayerPrefs.SetFloat(DIAMOND_TAG, diamond);

        PlayerPrefs.SetString(BONUS1_TAG, dateToString(bonus1));
        PlayerPrefs.SetString(BONUS2_TAG, dateToString(bonus2));
        PlayerPrefs.SetString(BONUS3_TAG, dateToString(bonus3));

		PlayerPrefs.SetString( UNLOCKED_SLOTS_TAG, unlocked_slots );
        
        PlayerPrefs.SetString(UPDATED_AT_TAG, dateToString(updatedAt));

        
        // Forces the values to be written to storage now, instead of waiting for Unity to save
        // them when the app exits.
        PlayerPrefs.Save();

    }

    public static string dateToString(DateTime date)
    {
        // ToBinary packs the ticks and the DateTime kind into one long, so stringToDate gets both
        // back.
        return date.ToBinary().ToString();

    }
    public static DateTime stringToDate(string str)
    {

        // Only the empty string is handled here; any other text that is not a long integer makes
        // Convert.ToInt64 throw.
        if (str.Equals(string.Empty))
        {
            return DateTime.MinValue;
        }
        else
        {
            return DateTime.FromBinary(System.Convert.ToInt64(str));
        }
    }
}
