using UnityEngine;

/// <summary>
/// The daily bonus panel's control.
/// </summary>
public class DailyBonusControl : MonoBehaviour
{
    /// <summary>
    /// True on the first entry of a calendar day; the day is then recorded.
    /// </summary>
    public static bool TodayIsFirstEnterGame()
    {
        string today = System.DateTime.Now.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString("LastEnterGameDay") == today)
        {
            return false;
        }
        PlayerPrefs.SetString("LastEnterGameDay", today);
        return true;
    }
}
