using UnityEngine;

/// <summary>
/// The player's cash, saved under "UltraRampAvailCash" (LevelComplete also reads that key), and the
/// replay flag that LevelComplete clears before the next race.
/// </summary>
public class GameManager
{
    public static bool replay;

    public static void AddCash(int cash)
    {
        PlayerPrefs.SetInt("UltraRampAvailCash", GetAvailableCash() + cash);
    }

    public static int GetAvailableCash()
    {
        return PlayerPrefs.GetInt("UltraRampAvailCash", 0);
    }
}
