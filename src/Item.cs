/*
 * Serializable record for one listed app, filled from the server reply by ListAppControls and read
 * by the list UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Sprites;
using UnityEngine.EventSystems;


[System.Serializable]
public class Item
{
    public string Name;
    public string urlIcon;
    public string Description;
    public string Link;
    public float Star;
    public Sprite imageIcon;
    public string stateIcon;
}
