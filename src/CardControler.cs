/*
 * Runs a prepaid-card top-up dialog: the player picks a card type, enters PIN and serial, and
 * SubmitCard checks them locally and then posts them to the server in a coroutine. The boxes
 * switch in order from select to submit to result, and the waiting panel shows while the request
 * runs. On success, the card value the server reports becomes diamonds, scaled by the shared
 * Modules.percentSale. Those diamonds are added to the stored total and the total label is
 * refreshed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CardControler : MonoBehaviour {

    public GameObject boxSelectCard;
    public GameObject boxSubmitCard;
    public GameObject boxResultCard;
    public GameObject panelWating;

    public InputField pinNumber;
    public InputField serialNumber;
    public Text resultText;
    public Text textTotalDiamonds;

    /// <summary>
    /// Card codes accepted by SubmitCard; a code passed to ShowSubmitCard that is not listed is
    /// rejected before any request is made.
    /// </summary>
    private List<string> listIDCard = new List<string>() { "VIETEL", "VINA", "MOBI", "VTC", "GATE" };
    /// <summary>
    /// Set by ShowSubmitCard; it stays empty until a card type is chosen, which makes SubmitCard
    /// fail validation.
    /// </summary>
    private string currentIDCard = string.Empty;
	
    public void ShowSelectCard()
    {
        boxSelectCard.SetActive(true);
    }

    public void ShowSubmitCard(string codeCard)
    {
        boxSelectCard.SetActive(false);
        boxSubmitCard.SetActive(true);
        // Hides the waiting panel left on by an earlier request, so the form can be used again.
        panelWating.SetActive(false);

        currentIDCard = codeCard;
    }
    public void CloseSubmitCard()
    {
        boxSubmitCard.SetActive(false);
    }

    void ShowResultCard(string content, bool error)
    {
        resultText.text = content;
        // Yellow for success, red for errors.
        Color _col = new Color(1, 1, 0, 1);
        if (error)
        {
            _col = new Color(1, 0, 0, 1);
        }
        resultText.color = _col;
        boxSubmitCard.SetActive(false);
        boxResultCard.SetActive(true);
    }

    public void CloseResultCard()
    {
        boxResultCard.SetActive(false);
    }

    public void SubmitCard()
    {
        string idCard = currentIDCard;
        string pin = pinNumber.text;
        string sernel = serialNumber.text;

        // An empty PIN or serial, or no valid card type, shows the input error without contacting
        // the server.
        if(!listIDCard.Contains(idCard) || pin == string.Empty || sernel == string.Empty)
        {
            ShowResultCard(AllTextLanguage.otherErrorCardInput[Modules.language], true);
            return;
        }
        StartCoroutine(SubmitCard(pin, sernel, idCard));
    }

    /// <summary>
    /// Maps the card value string from the server to a base diamond amount, then adds the sale
    /// bonus rounded to an int. For example, "50000" with percentSale 20 gives 350 + 70 = 420. Any
    /// value not listed gives 0, so a successful reply can still report 0 diamonds.
    /// </summary>
    int GetDiamondsCard(string moneyCard)
    {
        int _bonusMoney = 0;
        if(moneyCard == "10000")
        {
            _bonusMoney = 50;
        }else if(moneyCard == "20000")
        {
            _bonusMoney = 120;
        }
        else if (moneyCard == "30000")
        {
            _bonusMoney = 200;
        }
        else if (moneyCard == "50000")
        {
            _bonusMoney = 350;
        }
        else if (moneyCard == "100000")
        {
            _bonusMoney = 1000;
        }
        else if (moneyCard == "200000")
        {
            _bonusMoney = 2500;
        }
        else if (moneyCard == "300000")
        {
            _bonusMoney = 4000;
        }
        else if (moneyCard == "500000")
        {
            _bonusMoney = 7000;
        }
        else if (moneyCard == "1000000")
        {
            _bonusMoney = 20000;
        }
        return _bonusMoney + Mathf.RoundToInt(_bonusMoney * Modules.percentSale / 100f);
    }

    IEnumerator SubmitCard(string pin, string serial, string id_card)
    {
        string urlAddCard = Modules.urlServer + "magiccard/Transaction.php";
        panelWating.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("seri_field", serial);
        form.AddField("pin_field", pin);
        form.AddField("card_id", id_card);
        WWW _download = new WWW(urlAddCard, form);
        // Polls every 0.1 s until the request completes.
        while (!_download.isDone)
        {
            yield return new WaitForSeconds(0.1f);
        }
        yield return _download;
        // An empty body is treated as a network failure.
        if(_download.text == string.Empty)
        {
            ShowResultCard(AllTextLanguage.otherErrorCardInternet[Modules.language], true);
        }else
        {
            // The expected reply is "Done=<value>"; anything else, including a reply without '=',
            // shows the generic error.
            string[] _resuilt = _download.text.Split('=');
            if (_resuilt.Length > 1)
            {
                if(_resuilt[0] == "Done")
                {
                    int bonusDiamonds = GetDiamondsCard(_resuilt[1]);
                    // The total is saved before the label is rebuilt, so the label reads the new
                    // value.
                    Modules.SetDiamondTotal(Modules.GetDiamondTotal() + bonusDiamonds);
                    ShowResultCard(AllTextLanguage.otherDoneCardBegin[Modules.language] + " " + bonusDiamonds.ToString() + " " + AllTextLanguage.otherDoneCardEnd[Modules.language], false);
                    textTotalDiamonds.text = AllTextLanguage.otherTotalDiamonds[Modules.language] + " " + Modules.GetDiamondTotal();
                }else
                {
                    ShowResultCard(AllTextLanguage.otherErrorCardOther[Modules.language], true);
                }
            }else
            {
                ShowResultCard(AllTextLanguage.otherErrorCardOther[Modules.language], true);
            }
        }
    }
}
