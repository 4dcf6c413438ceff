/*
 * Counts game launches in PlayerPrefs, capping the stored count at 1000. On the first launch
 * (stored count 0) it sets firstTimeGame, records a new cooldown time, and saves a random code
 * under two keys, but only when both keys are still empty.
 */
using UnityEngine;

public class CountTimeUseGame : MonoBehaviour
{
    public static int totalUseGame = 0;
    public static bool firstTimeGame = false;

	void Start ()
    {
        totalUseGame = PlayerPrefs.GetInt("MenuTotalUseGame", 0);
        if (totalUseGame == 0)
        {
            firstTimeGame = true;
            CooldownButtonAds.SaveNewDateTime();
            // The int overload of Random.Range excludes its upper bound, so the code is 100 to
            // 999.
            int codeFirstTime = Mathf.RoundToInt(Random.Range(100, 1000));
            if (SaveLoadData.LoadData("MenuCodeFirstTime", true) == string.Empty && SaveLoadData.LoadData("MenuRemindShareFB", true) == string.Empty)
            {
                SaveLoadData.SaveData("MenuCodeFirstTime", codeFirstTime.ToString(), true);
                SaveLoadData.SaveData("MenuRemindShareFB", "NoShareFB" + codeFirstTime.ToString(), true);
            }
        }

        totalUseGame += 1;
        // The counter stops at 1000, so a value of 0 only ever means no launch has been saved yet.
        if (totalUseGame > 1000)
        {
            totalUseGame = 1000;
        }
        PlayerPrefs.SetInt("MenuTotalUseGame", totalUseGame);
        PlayerPrefs.Save();
	}
}
