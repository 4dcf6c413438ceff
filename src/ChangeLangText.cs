/*
 * At start, replaces the attached Text with the entry in textInput at the current Modules.language
 * index, so the list needs one string per language.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ChangeLangText : MonoBehaviour {

    // Use this for initialization
    public System.Collections.Generic.List<string> textInput = new System.Collections.Generic.List<string>();

    void Start () {
        Text _txt = transform.GetComponent<Text>();
        _txt.text = textInput[Modules.language];
    }
}
