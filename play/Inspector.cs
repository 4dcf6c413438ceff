// Gives the fields of a script what Unity's inspector would: serialized strings, lists and [Serializable]
// objects are never null, and each asset field the scene leaves empty gets a blank placeholder (art is not
// part of this project): a blank texture, a silent clip, an empty font or material.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class Inspector
{
	static readonly Dictionary<string, UnityEngine.Object> blanks = new Dictionary<string, UnityEngine.Object> ();

	// One blank asset of a type, shared; textures are one a name, so that the screen listing tells them apart.
	public static UnityEngine.Object Blank (Type type, string name)
	{
		if (type == typeof (Texture)) type = typeof (Texture2D);
		string key = type == typeof (Texture2D) ? name : type.Name;
		if (!blanks.TryGetValue (key, out UnityEngine.Object asset)) {
			if (type == typeof (Texture2D)) asset = new Texture2D (2, 2);
			else if (type == typeof (Material)) asset = new Material (Shader.Find ("Diffuse"));
			else asset = (UnityEngine.Object)Activator.CreateInstance (type, true);
			asset.name = type == typeof (Texture2D) ? name : "Blank" + type.Name;
			blanks [key] = asset;
		}
		return asset;
	}

	static bool IsAsset (Type t)
	{
		return t == typeof (Texture) || t == typeof (Texture2D) || t == typeof (Font) || t == typeof (AudioClip)
			|| t == typeof (AnimationClip) || t == typeof (Material) || t == typeof (Shader) || t == typeof (Sprite);
	}

	/// <summary>Fills the public and [SerializeField] fields of a script; returns it.</summary>
	public static T Fill<T> (T target)
	{
		Fill ((object)target, 0);
		return target;
	}

	static void Fill (object target, int depth)
	{
		if (depth > 6) return;
		for (Type t = target.GetType (); t != null && t != typeof (MonoBehaviour) && t != typeof (object); t = t.BaseType) {
			foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (f.IsInitOnly || f.IsDefined (typeof (NonSerializedAttribute), false)) continue;
				if (!f.IsPublic && !f.IsDefined (typeof (SerializeField), false)) continue;
				object value = f.GetValue (target);
				Type ft = f.FieldType;
				if (value == null) {
					if (ft == typeof (string)) f.SetValue (target, string.Empty);
					else if (IsAsset (ft)) f.SetValue (target, Blank (ft, f.Name));
					else if (ft == typeof (RectOffset)) f.SetValue (target, new RectOffset ());
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition () == typeof (List<>)) f.SetValue (target, Activator.CreateInstance (ft));
					else if (ft.IsClass && ft.IsDefined (typeof (SerializableAttribute), false) && ft.Namespace == null && !ft.IsAbstract) {
						object made = ft.GetConstructor (Type.EmptyTypes) != null ? Activator.CreateInstance (ft) : RuntimeHelpers.GetUninitializedObject (ft);
						Fill (made, depth + 1);
						f.SetValue (target, made);
					}
				} else if (value is IList list && ft.IsGenericType) {
					Type item = ft.GetGenericArguments () [0];
					if (list.Count == 0 && IsAsset (item)) list.Add (Blank (item, f.Name));
					else if (list.Count == 0 && item == typeof (InputDoubleTexture))
						for (int i = 0; i < 2; i++) list.Add (new InputDoubleTexture ((Texture)Blank (typeof (Texture), f.Name), (Texture)Blank (typeof (Texture), f.Name)));
				}
			}
		}
	}
}
