/*
 * Runs a repeating seven-day coin reward. On first launch it sets Modules.showGuide and stamps the
 * current time; then, once a second, it compares now with the stamp. When the full cooldown has
 * passed it pays coinBonus and restamps, and it always shows the time left. The stamp is kept as
 * six PlayerPrefs integers whose keys start with the given prefix.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeBonus : MonoBehaviour
{
    public Text cooldown;
    public Text leftDay;
    public int coinBonus = 30000;
    /// <summary>
    /// Cooldown in seconds: 604800, one week.
    /// </summary>
    public double colldownTime = 7 * 24 * 3600;

    void Start()
    {
        if (PlayerPrefs.GetInt("FirstTime", 1) == 1)
        {
            Modules.showGuide = true;
            PlayerPrefs.SetInt("FirstTime", 0);
            SaveNewDateTime("GetKey");
        }

        InvokeRepeating("UpdateTime", 0, 1);
    }

    private void UpdateTime()
    {
        System.DateTime timeNow = System.DateTime.Now;
        System.DateTime oldTime = LoadOldDateTime("GetKey");

        double timeDelta = (timeNow - oldTime).TotalSeconds;
        // A stamp in the future, as after the clock is set back, is replaced by now, so the
        // countdown restarts.
        if (timeDelta < 0)
        {
            SaveNewDateTime("GetKey");
            return;
        }

        double timeRemaining = colldownTime - timeDelta;
        if (timeRemaining < 0)
        {
            Modules.UpdatePlayerCoin(coinBonus, true);
            timeRemaining = 0;
            SaveNewDateTime("GetKey");
        }

        // For 90061 seconds left this gives 1 day and 01:01:01, since 90061 is 86400 plus 3600
        // plus 60 plus 1.
        int day = Mathf.FloorToInt((float)timeRemaining / (1f * 3600f * 24f));
        int hour = Mathf.FloorToInt((float)timeRemaining % (1f * 3600f * 24f) / (1f * 3600f));
        int minutes = Mathf.FloorToInt(((float)timeRemaining % (1f * 3600f * 24f) % (1f * 3600f)) / (1f * 60f));
        int second = Mathf.FloorToInt((float)timeRemaining % (1f * 3600f * 24f) % (1f * 3600f) % (1f * 60f));

        string txtHour = hour.ToString();
        if (txtHour.Length == 1)
            txtHour = "0" + txtHour;
        string txtMinutes = minutes.ToString();
        if (txtMinutes.Length == 1)
            txtMinutes = "0" + txtMinutes;
        string txtSeconds = second.ToString();
        if (txtSeconds.Length == 1)
            txtSeconds = "0" + txtSeconds;

        cooldown.text = txtHour + ":" + txtMinutes + ":" + txtSeconds;
        leftDay.text = "剩余时间：" + day + "天";
    }

    public System.DateTime LoadOldDateTime(string firstSave)
    {
        System.DateTime timeNow = System.DateTime.Now;

        // Each missing part defaults to now, so with nothing saved the stamp is the current time
        // and elapsed time is about zero.
        int year = PlayerPrefs.GetInt(firstSave + "Year", timeNow.Year);
        int month = PlayerPrefs.GetInt(firstSave + "Month", timeNow.Month);
        int day = PlayerPrefs.GetInt(firstSave + "Day", timeNow.Day);
        int hour = PlayerPrefs.GetInt(firstSave + "Hour", timeNow.Hour);
        int minute = PlayerPrefs.GetInt(firstSave + "Minute", timeNow.Minute);
        int second = PlayerPrefs.GetInt(firstSave + "Second", timeNow.Second);

        return new System.DateTime(year, month, day, hour, minute, second);
    }

    public void SaveNewDateTime(string firstSave)
    {
        System.DateTime timeNow = System.DateTime.Now;

        PlayerPrefs.SetInt(firstSave + "Year", timeNow.Year);
        PlayerPrefs.SetInt(firstSave + "Month", timeNow.Month);
        PlayerPrefs.SetInt(firstSave + "Day", timeNow.Day);
        PlayerPrefs.SetInt(firstSave + "Hour", timeNow.Hour);
        PlayerPrefs.SetInt(firstSave + "Minute", timeNow.Minute);
        PlayerPrefs.SetInt(firstSave + "Second", timeNow.Second);
        PlayerPrefs.Save();
    }
}
