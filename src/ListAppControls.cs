/*
 * Loads the list of other apps from the server when the scene starts or on a ReLoad click, and
 * exposes it through the static Instance for the list UI. The request sends the platform and a
 * language key, and the reply is parsed into Item records. The loading panel shows during the
 * request and the no-network panel shows on an empty reply. listObject is shown once loading ends
 * either way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class ListAppControls : MonoBehaviour {
    #region GAMEOBJECT
    [Header("------ GAMEOBJECT ------")]
    public GameObject listObject;
    public GameObject loadingPanel;
    public GameObject noNetworkPanel;
    #endregion

    #region REGISTER
    public static ListAppControls Instance;
    [HideInInspector]
    public List<Item> listAPP;
    static Dictionary<string, int> ev;
    #endregion

    #region STRING
    private string urlSource = Modules.urlServer + "othergames/GetOtherGame.php";
    private string urlIcon = Modules.urlServer + "othergames/IconAPP/";
    #endregion

    void Start()
    {
        Instance = this;
        listObject.SetActive(false);
        StartCoroutine(LoadData());
    }

    public void OnButtonClick(string nameClick)
    {
        switch (nameClick)
        {
            case "ReLoad":
                StartCoroutine(LoadData());
                break;
        }
    }

    IEnumerator LoadData()
    {
        loadingPanel.SetActive(true);
        noNetworkPanel.SetActive(false);
        WWWForm form = new WWWForm();
        form.AddField("PLATFORM", "ANDROID");
        // Language index 0 sends "ENG"; any other index sends "VIE".
        string res = "ENG";
        if(Modules.language != 0)
        {
            res = "VIE";
        }
        form.AddField("IDKEY", res);
        WWW _info = new WWW(urlSource, form);
        while (!_info.isDone)
        {
            yield return new WaitForSeconds(0.1f);
        }
        if (_info.text != string.Empty)
        {
            // Records are separated by '~' and fields by '|'; only records with exactly four
            // fields (name, description, link, rating) are kept, and the rest are skipped.
            string[] _resuilt = _info.text.Split('~');
            foreach (string _str in _resuilt)
            {
                string[] _strItem = _str.Split('|');
                if (_strItem.Length == 4) {
                    Item _item = new Item();
                    _item.Name = _strItem[0];
                    // The icon file name is the app name with spaces removed, so "My Game" gives
                    // "MyGame.png" under the icon folder.
                    _item.urlIcon = urlIcon + _strItem[0].Replace(" ", string.Empty) + ".png";
                    _item.Description = _strItem[1];
                    _item.Link = _strItem[2];
                    // Invariant culture makes a rating like "4.5" parse the same on any device
                    // locale.
                    _item.Star = float.Parse(_strItem[3], CultureInfo.InvariantCulture.NumberFormat);
                    _item.stateIcon = string.Empty;
                    listAPP.Add(_item);
                }
            }
        }else
        {
            noNetworkPanel.SetActive(true);
        }

        loadingPanel.SetActive(false);
        listObject.SetActive(true);
    }
}
