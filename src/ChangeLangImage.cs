/*
 * At start, swaps the attached Image's sprite for the entry in imageInput at the current
 * Modules.language index, so the list needs one sprite per language.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ChangeLangImage : MonoBehaviour {

    // Use this for initialization
    public System.Collections.Generic.List<Sprite> imageInput = new System.Collections.Generic.List<Sprite>();

    void Start () {
        Image _img = transform.GetComponent<Image>();
        _img.sprite = imageInput[Modules.language];
    }
}
