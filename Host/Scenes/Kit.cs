// What the Unity editor would hold: small helpers to lay out scene objects and prefabs in code.
using System;
using UnityEngine;

public static partial class Scenes
{
	public static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(GameObject go, Action<T> init = null) where T : Component
	{
		var c = go.AddComponent<T>();
		init?.Invoke(c);
		return c;
	}

	public static GameObject Inactive(GameObject go) { go.SetActive(false); return go; }
}

public static partial class Scenes
{
	// Missing art is a blank placeholder: every texture, sprite, material, shader or sound that a
	// script's inspector field leaves empty gets one, named after the field (arrays get four).
	static readonly Type[] artTypes = { typeof(Texture2D), typeof(Texture), typeof(Sprite), typeof(Material), typeof(Shader), typeof(AudioClip) };
	static object Blank(Type t, string name)
	{
		if (t == typeof(Texture2D) || t == typeof(Texture)) return new Texture2D(4, 4) { name = name };
		if (t == typeof(Material)) return new Material((Shader)null) { name = name };
		var o = (UnityEngine.Object)Activator.CreateInstance(t);
		o.name = name;
		return o;
	}
	public static void Art(GameObject root)
	{
		foreach (var mb in root.GetComponentsInChildren<MonoBehaviour>(true))
			for (var t = mb.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
				{
					var ft = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
					if (Array.IndexOf(artTypes, ft) < 0) continue;
					var v = f.GetValue(mb);
					if (!f.FieldType.IsArray && (v as UnityEngine.Object) == null) f.SetValue(mb, Blank(ft, f.Name));
					if (f.FieldType.IsArray && (v == null || ((Array)v).Length == 0))
					{
						var a = Array.CreateInstance(ft, 4);
						for (int i = 0; i < 4; i++) a.SetValue(Blank(ft, f.Name + i), i);
						f.SetValue(mb, a);
					}
				}
	}
}
