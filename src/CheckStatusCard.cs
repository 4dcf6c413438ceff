/*
 * Fetches the card-sale status once at start and switches between the real and the placeholder
 * message. A reply of the form "1=<percent>=<notes>" stores the percent in Modules.percentSale,
 * which CardControler later uses for its bonus. The same reply raises each listed value label by
 * that percent and shows the server note for the current language. Any other reply falls back to
 * SetStatusFailed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CheckStatusCard : MonoBehaviour {
    public GameObject messageCardFake;
    public GameObject messageCardReal;
    public GameObject textNoteDefault;
    public GameObject textNoteOnline;
    public List<Text> listTextValue = new List<Text>();

    private string linkPHP = Modules.urlServer + "magiccard/GetStatusCard.php";
    public float requestTime = 0.1f;
    /// <summary>
    /// The polling loop counts up in requestTime steps and leaves after maxTime seconds; the
    /// request is then yielded directly.
    /// </summary>
    public float maxTime = 10;

	void Start () {
        StartCoroutine(GetStatusCard());
	}
    #region GetStatus
    IEnumerator GetStatusCard()
    {
        WWWForm form = new WWWForm();
        form.AddField("table", "CardFunnyMercenary");
        WWW _resuilt = new WWW(linkPHP, form);
        float runTime = 0;
        while (!_resuilt.isDone && runTime < maxTime)
        {
            runTime += requestTime;
            yield return new WaitForSeconds(requestTime);
        }
        yield return _resuilt;
        if(_resuilt.text != "null" && _resuilt.text != string.Empty)
        {
            string[] data = _resuilt.text.Split('=');
            if(data[0] == "1")
            {
                messageCardFake.SetActive(false);
                messageCardReal.SetActive(true);
                Modules.percentSale = Modules.IntParseFast(data[1]);
                //set
                foreach (Text txt in listTextValue)
                {
                    int valueNow = Modules.IntParseFast(txt.text);
                    // Labels are rewritten in place from their current text, so "100" with percent
                    // 20 becomes "120"; this runs only once per Start.
                    txt.text =((valueNow + Mathf.RoundToInt(valueNow * Modules.percentSale / 100f)).ToString());
                }
                string[] dataNote = data[2].Split(';');
                // Notes are ';'-separated, one per language; the online note is used only when
                // their count matches the language list, otherwise the default note stays.
                if(dataNote.Length == AllTextLanguage.boardLanguageButText.Count)
                {
                    textNoteOnline.GetComponent<Text>().text = dataNote[Modules.language];
                    textNoteDefault.SetActive(false);
                    textNoteOnline.SetActive(true);
                }else
                {
                    textNoteDefault.SetActive(true);
                    textNoteOnline.SetActive(false);
                }
            }else
            {
                SetStatusFailed();
            }
        }else
        {
            SetStatusFailed();
        }
    }

    void SetStatusFailed()
    {
        messageCardFake.SetActive(true);
        messageCardReal.SetActive(false);
        textNoteDefault.SetActive(true);
        textNoteOnline.SetActive(false);
    }
    #endregion
}
