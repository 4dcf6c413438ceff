// Builds prefabs from plain data (JSON): each entry names an object, its child objects (bones) and, per
// component, the values of its fields. A field of type GameObject names another prefab of the same file;
// a Texture names its blank; a LayerMask lists layer names; an AnimationClip gives a length and becomes a
// clip named after the field, added to the object's Animation. What the data leaves out gets Unity's
// inspector defaults (Inspector.Fill).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using UnityEngine;

public static class PlainData
{
	static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
	static readonly Dictionary<string, List<GameObject>> lists = new Dictionary<string, List<GameObject>> ();

	public static string DataPath (string file) { return Path.Combine (AppContext.BaseDirectory, "Data", file); }

	/// <summary>The prefabs of a file that are marked with that list name, in file order (built once).</summary>
	public static List<GameObject> List (string file, string list)
	{
		Load (file);
		return lists.TryGetValue (file + ":" + list, out List<GameObject> found) ? new List<GameObject> (found) : new List<GameObject> ();
	}

	public static GameObject Prefab (string file, string name)
	{
		Load (file);
		return prefabs [file + ":" + name];
	}

	static void Load (string file)
	{
		if (lists.ContainsKey (file)) return;
		lists [file] = null;
		using JsonDocument doc = JsonDocument.Parse (File.ReadAllText (DataPath (file)), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip });
		List<(GameObject, JsonElement)> made = new List<(GameObject, JsonElement)> ();
		foreach (JsonElement e in doc.RootElement.GetProperty ("prefabs").EnumerateArray ()) {
			GameObject go = new GameObject (e.GetProperty ("name").GetString ());
			if (e.TryGetProperty ("children", out JsonElement children))
				foreach (JsonElement c in children.EnumerateArray ()) new GameObject (c.GetString ()).transform.SetParent (go.transform, false);
			if (e.TryGetProperty ("layer", out JsonElement layer)) go.layer = LayerMask.NameToLayer (layer.GetString ());
			Host.Prefab (go);
			prefabs [file + ":" + go.name] = go;
			if (e.TryGetProperty ("list", out JsonElement list)) {
				string key = file + ":" + list.GetString ();
				if (!lists.ContainsKey (key)) lists [key] = new List<GameObject> ();
				lists [key].Add (go);
			}
			made.Add ((go, e));
		}
		// Components after all objects exist, so that references between prefabs resolve.
		foreach ((GameObject go, JsonElement e) in made) {
			if (!e.TryGetProperty ("components", out JsonElement comps)) continue;
			foreach (JsonProperty comp in comps.EnumerateObject ()) {
				Type type = Type.GetType (comp.Name + ", Assembly-CSharp") ?? Type.GetType ("UnityEngine." + comp.Name + ", UnityEngine");
				Component c = go.GetComponent (type) ?? go.AddComponent (type);
				if (comp.Value.ValueKind == JsonValueKind.Object) Set (c, comp.Value, file, go);
				foreach (FieldInfo f in type.GetFields ())
					if (f.FieldType == typeof (AnimationClip) && f.GetValue (c) == null) f.SetValue (c, Clip (go, f.Name, 1f));
				Inspector.Fill (c);
			}
		}
	}

	static void Set (object target, JsonElement values, string file, GameObject owner)
	{
		foreach (JsonProperty p in values.EnumerateObject ()) {
			FieldInfo f = target.GetType ().GetField (p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f == null) throw new InvalidDataException (file + ": " + target.GetType ().Name + " has no field " + p.Name);
			f.SetValue (target, Value (f.FieldType, p.Value, file, owner, p.Name));
		}
	}

	static object Value (Type t, JsonElement v, string file, GameObject owner, string field)
	{
		if (t == typeof (string)) return v.GetString ();
		if (t == typeof (float)) return v.GetSingle ();
		if (t == typeof (int)) return v.GetInt32 ();
		if (t == typeof (bool)) return v.GetBoolean ();
		if (t == typeof (Vector2)) return new Vector2 (N (v, 0), N (v, 1));
		if (t == typeof (Vector3)) return new Vector3 (N (v, 0), N (v, 1), N (v, 2));
		if (t == typeof (Vector4)) return new Vector4 (N (v, 0), N (v, 1), N (v, 2), N (v, 3));
		if (t == typeof (GameObject)) return prefabs [file + ":" + v.GetString ()];
		if (t == typeof (Texture)) return Inspector.Blank (t, v.GetString ());
		if (t == typeof (LayerMask)) {
			List<string> names = new List<string> ();
			foreach (JsonElement n in v.EnumerateArray ()) names.Add (n.GetString ());
			return (LayerMask)LayerMask.GetMask (names.ToArray ());
		}
		if (t == typeof (AnimationClip)) return Clip (owner, field, v.GetSingle ());
		if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) {
			IList list = (IList)Activator.CreateInstance (t);
			foreach (JsonElement item in v.EnumerateArray ()) list.Add (Value (t.GetGenericArguments () [0], item, file, owner, field));
			return list;
		}
		object made = RuntimeHelpers.GetUninitializedObject (t);
		Set (made, v, file, owner);
		return Inspector.Fill (made);
	}

	static AnimationClip Clip (GameObject owner, string name, float length)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length };
		Animation anim = owner.GetComponent<Animation> () ?? owner.AddComponent<Animation> ();
		anim.AddClip (clip, clip.name);
		return clip;
	}

	static float N (JsonElement v, int i) { return v [i].GetSingle (); }
}
