// A Button's "On Click ()" entry as a scene keeps it: the public method of a target object, with a string
// argument when the method takes one. Saved with the button, so a copy of the button calls the copy's target.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class PersistentCall : MonoBehaviour
{
	public Component target;
	public string method;
	public string argument;

	void Awake ()
	{
		GetComponent<Button> ().onClick.AddListener (() => {
			MethodInfo m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public);
			m.Invoke (target, m.GetParameters ().Length == 1 ? new object[] { argument } : null);
		});
	}
}
