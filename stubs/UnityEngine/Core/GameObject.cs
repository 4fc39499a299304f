// Engine stand-in: GameObject and Component, the object tree that the scripts walk.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		internal bool isPrefab;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			isPrefab = Engine.buildingPrefab;
			AddComponentNoAwake(new Transform());
			if (!isPrefab) Engine.roots.Add(this);
			foreach (var t in types) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isPrefab) return false;
				for (var t = transform; t != null; t = t.parent) if (!t.gameObject.activeSelfFlag) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfFlag) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			bool now = activeInHierarchy;
			if (was && !now) Engine.Deactivated(this);
			if (!was && now) Engine.Activated(this);
		}

		public bool CompareTag(string t) { return tag == t; }

		internal Component AddComponentNoAwake(Component c)
		{
			c.owner = this;
			components.Add(c);
			return c;
		}
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) && !(components[0] is RectTransform))
			{
				var old = transform; var rt = new RectTransform();
				rt.owner = this; components[0] = rt;
				rt.localPosition = old.localPosition; rt.localRotation = old.localRotation; rt.localScale = old.localScale;
				rt.parentT = old.parentT;
				if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
				foreach (var ch in old.children) { ch.parentT = rt; rt.children.Add(ch); }
				return rt;
			}
			// RequireComponent attributes are ignored here. Unity also adds the components that a
			// type requires.
			var c = AddComponentNoAwake((Component)Activator.CreateInstance(type));
			if (activeInHierarchy) Engine.Wake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (var c in components) if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { return Collect<T>(false, true, false).ToArray(); }
		public Component[] GetComponents(Type type) { return Collect<Component>(false, true, false).FindAll(type.IsInstanceOfType).ToArray(); }
		public T GetComponentInChildren<T>() { var l = Collect<T>(true, false, false); return l.Count > 0 ? l[0] : default(T); }
		public T[] GetComponentsInChildren<T>() { return Collect<T>(true, false, false).ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(true, includeInactive, false).ToArray(); }
		public Component[] GetComponentsInChildren(Type type) { return Collect<Component>(true, false, false).FindAll(type.IsInstanceOfType).ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Collect<Component>(true, includeInactive, false).FindAll(type.IsInstanceOfType).ToArray(); }
		public T GetComponentInParent<T>() { var l = Collect<T>(false, false, true); return l.Count > 0 ? l[0] : default(T); }

		List<T> Collect<T>(bool children, bool includeInactive, bool parents)
		{
			var list = new List<T>();
			var stack = new List<GameObject> { this };
			while (stack.Count > 0)
			{
				var go = stack[0];
				stack.RemoveAt(0);
				if (includeInactive || go.activeInHierarchy || go == this && !children && !parents)
					foreach (var c in go.components) if (!c.destroyed && c is T t) list.Add(t);
				if (children) { int i = 0; foreach (var ch in go.transform.children) stack.Insert(i++, ch.gameObject); }
				if (parents && go.transform.parent != null) stack.Add(go.transform.parent.gameObject);
			}
			return list;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb) found |= Engine.Call(mb, methodName, value);
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// RequireReceiver is ignored here, so no error is logged when nothing receives the
			// message. Unity logs one.
			foreach (var mb in GetComponentsInChildren<MonoBehaviour>()) Engine.Call(mb, methodName, value);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (var root in Engine.roots)
					if (!root.destroyed && root.name == parts[0])
					{
						var t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			foreach (var go in Engine.AllObjects()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (var go in Engine.AllObjects()) if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (var go in Engine.AllObjects()) if (go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}

		internal static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.layer = src.layer; go.tag = src.tag; go.activeSelfFlag = src.activeSelfFlag;
			map[src] = go;
			if (src.transform is RectTransform) go.AddComponent(typeof(RectTransform));
			var t = go.transform;
			if (parent != null) t.SetParent(parent, false);
			t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
			map[src.transform] = t;
			for (int i = 1; i < src.components.Count; i++)
			{
				var c = src.components[i];
				if (c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType());
				go.AddComponentNoAwake(nc);
				map[c] = nc;
			}
			foreach (var ch in src.transform.children) CloneTree(ch.gameObject, t, map);
			return go;
		}

		// Unity 4 shortcuts.
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool CompareTag(string t) { return owner.tag == t; }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return owner.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return owner.GetComponentsInChildren(type, includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.BroadcastMessage(methodName, value, options); }

		public AudioSource audio { get { return owner.audio; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public ParticleEmitter particleEmitter { get { return owner.particleEmitter; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public GUIText guiText { get { return owner.guiText; } }
		public Animation animation { get { return owner.animation; } }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (value == enabledFlag) return;
				enabledFlag = value;
				if (this is MonoBehaviour mb && owner != null && owner.activeInHierarchy)
				{
					if (value) Engine.Wake(mb);
					else Engine.Call(mb, "OnDisable", null);
				}
			}
		}
		public bool isActiveAndEnabled { get { return enabledFlag && owner != null && owner.activeInHierarchy; } }
	}
}
