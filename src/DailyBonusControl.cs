using UnityEngine;

public class DailyBonusControl
{
    /// <summary>
    /// True on the first call of a calendar day; the day is kept in PlayerPrefs.
    /// </summary>
    public static bool TodayIsFirstEnterGame()
    {
        string today = System.DateTime.Now.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString("DailyBonusDay", string.Empty) == today)
        {
            return false;
        }
        PlayerPrefs.SetString("DailyBonusDay", today);
        return true;
    }
}
