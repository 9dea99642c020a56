using UnityEngine;

/// <summary>
/// Decides, when the menu opens, whether today's daily bonus is due and which day of the streak it is;
/// Menu.ClaimButtonClick pays it. The last bonus's date and day are kept under "DailyBonusDate" and
/// "DailyBonusDay".
/// </summary>
public class DailyBonusManager : MonoBehaviour
{
    public static DailyBonusManager obj;
    public bool dailyBonusON;
    public int day;
    public GameObject dailyBonusPopup;

    void Awake()
    {
        obj = this;
        string last = PlayerPrefs.GetString("DailyBonusDate", "");
        System.DateTime now = System.DateTime.Today;
        string today = now.ToString("yyyy-MM-dd");
        if (last == today)
            return;
        // A bonus given yesterday goes on with the streak; after a missed day it starts again at day 1.
        bool yesterday = last == now.AddDays(-1).ToString("yyyy-MM-dd");
        day = yesterday ? PlayerPrefs.GetInt("DailyBonusDay", 0) + 1 : 1;
        PlayerPrefs.SetString("DailyBonusDate", today);
        PlayerPrefs.SetInt("DailyBonusDay", day);
        dailyBonusON = true;
        dailyBonusPopup.SetActive(true);
    }
}
