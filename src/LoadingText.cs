/*
 * Animates the loading label by cycling through four language-specific frames every 0.25 s;
 * ChangeText schedules itself again with Invoke, so the cycle keeps repeating.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingText : MonoBehaviour {
	public Text loadingText;
	private int textCount = 0;

	void Start() {
        // This is when the Invoke is called
        Invoke("ChangeText", 0.25f);
    }

	void ChangeText(){

		// Wraps after frame 3 so the index stays within four entries.
		if(textCount == 4){
			textCount = 0;
		}

		//this part handles the animation of the text "Loading"
		loadingText.text = AllTextLanguage.otherListLoading[Modules.language][textCount];
		
		//we increase the value textCount
		textCount += 1;

		// This is when the Invoke is called
        Invoke("ChangeText", 0.25f);    
	}
}
