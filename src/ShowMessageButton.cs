/*
 * Shows one timed message banner at a time. Start puts the prefab, and this object as parent, into
 * static fields. After that, RunMessageButton can be called from anywhere: it clones the prefab,
 * tints the banner and its text, and destroys it after timeDestroy seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowMessageButton : MonoBehaviour
{
    public GameObject prefabsContent;
    static GameObject objContent;
    static GameObject objParent;

    // Use this for initialization
    void Start()
    {
        objContent = prefabsContent;
        objParent = this.gameObject;
    }

    public static void RunMessageButton(string content, Color color, float timeDestroy = 1.9f)
    {
        // Earlier banners are found by the name Unity gives clones of a prefab called
        // MessageButton and are destroyed, so a new message replaces the old one.
        foreach(Transform t in objParent.transform)
        {
            if(t.gameObject.name == "MessageButton(Clone)")
            {
                Destroy(t.gameObject);
            }
        }
        GameObject msg = Instantiate(objContent, Vector3.zero, Quaternion.identity) as GameObject;
        msg.transform.GetComponent<Image>().color = color;
        msg.transform.GetComponentInChildren<Text>().text = content;
        msg.transform.GetComponentInChildren<Text>().color = color;
        msg.transform.SetParent(objParent.transform, false);
        Destroy(msg, timeDestroy);
    }
}
