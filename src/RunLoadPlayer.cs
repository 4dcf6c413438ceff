/*
 * Shows the localized loading-player message followed by a run of dots that changes every half
 * second.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunLoadPlayer : MonoBehaviour
{
    public Text textShow;
 
    int numDot = 0;
    string textLoad = string.Empty;


	// Use this for initialization
	void Start ()
    {
        textLoad = AllTextLanguage.gameMessageLoadingPlayer[Modules.language];
        InvokeRepeating("RunDotChar", 0, 0.5f);
    }

    void RunDotChar()
    {
        numDot++;
        // numDot cycles 1, 2, 3, 0, so the text shows one, two, then three dots, then none, and
        // repeats.
        if(numDot>3)
        {
            numDot = 0;
        }
        string strRun = string.Empty;
        for (int i = 0; i < numDot; i++)
        {
            strRun += ".";
        }
        textShow.text = textLoad+strRun;
    }

    void OnDestroy()
    {
        // Stops the repeating dot update along with the object.
        CancelInvoke();
    }
}
