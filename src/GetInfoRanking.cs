/*
 * Lets the player set the name and status shown in the ranking. Input is cut to the length limits
 * and saved to PlayerPrefs, then the ranking is reloaded before the box closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetInfoRanking : MonoBehaviour {
    public GameObject boxInputInfor;
    public InputField myInputName;
    public InputField myInputStatus;

    public int maxLengthName = 50;
    public int maxLengthStatus = 100;

    public void GetInfor()
    {
        string _name = myInputName.text;
        // With the default limit, a 60-character name keeps only its first 50 characters.
        if(_name.Length > maxLengthName)
        {
            _name = _name.Substring(0, maxLengthName);
        }
        string _status = myInputStatus.text;
        if (_status.Length > maxLengthStatus)
        {
            _status = _status.Substring(0, maxLengthStatus);
        }

        PlayerPrefs.SetString("OtherNameRanking", _name);
        PlayerPrefs.SetString("OtherStatusRanking", _status);

        // Writes the prefs to storage before the ranking reload is started.
        PlayerPrefs.Save();

        RankControl.getTop.ReLoadData();
        CloseMes();
    }

    public void CloseMes()
    {
        boxInputInfor.SetActive(false);
    }
    public void OpenMes()
    {
        boxInputInfor.SetActive(true);
    }
}
