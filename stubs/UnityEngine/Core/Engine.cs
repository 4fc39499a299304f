// Engine stand-in: the player loop. It holds the scene, wakes and calls the scripts' messages by name,
// runs Invoke and coroutines, destroys at the end of the frame, and loads the scenes and resources
// that the Host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float at, repeat; }

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<KeyValuePair<float, Object>> delayedDestroy = new List<KeyValuePair<float, Object>>();
		internal static bool buildingPrefab;
		static int deferDepth;

		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		public static readonly Dictionary<string, Func<Object>> Resources = new Dictionary<string, Func<Object>>(StringComparer.OrdinalIgnoreCase);
		internal static readonly Dictionary<string, Object> loadedResources = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		internal static AsyncOperation pendingLoad;
		public static string CurrentScene { get; private set; }
		public static Action<Exception> OnException = e =>
		{
			var at = Array.Find((e.StackTrace ?? "").Split('\n'), l => l.Contains(".cs:line"));
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + (at ?? "").Trim());
		};

		// Clears the whole world and the clock: a fresh start, as a new run of the game.
		public static void Reset()
		{
			foreach (var go in roots.ToArray()) DestroyNow(go);
			roots.Clear(); invokes.Clear(); coroutines.Clear(); pendingDestroy.Clear(); delayedDestroy.Clear();
			loadedResources.Clear(); pendingLoad = null; CurrentScene = null; Application.quitRequested = false;
			Time.Reset(); Input.Reset(); GUI.BeginFrame(); GUI.PendingClick = null;
		}

		public static IEnumerable<GameObject> AllObjects()
		{
			var list = new List<GameObject>();
			foreach (var r in roots.ToArray()) Walk(r.transform, list);
			return list;
		}
		static void Walk(Transform t, List<GameObject> list)
		{
			if (t.destroyed) return;
			list.Add(t.gameObject);
			foreach (var c in t.children.ToArray()) Walk(c, list);
		}

		// Builds a prefab: its objects stay out of the scene and are never woken.
		public static GameObject Prefab(Func<GameObject> build)
		{
			bool was = buildingPrefab;
			buildingPrefab = true;
			try { return build(); } finally { buildingPrefab = was; }
		}

		internal static Object LoadResource(string path)
		{
			if (loadedResources.TryGetValue(path, out var o)) return o;
			if (!Resources.TryGetValue(path, out var f)) return null;
			bool was = buildingPrefab;
			buildingPrefab = true;
			try { o = f(); } finally { buildingPrefab = was; }
			loadedResources[path] = o;
			return o;
		}

		// Loads a scene at once: its objects are built and woken; Start waits for the first frame.
		public static void LoadNow(string name) { DoLoad(new AsyncOperation { scene = name }); }
		public static void LoadScene(string name) { pendingLoad = new AsyncOperation { scene = name }; }
		internal static AsyncOperation LoadSceneAsync(string name)
		{
			// Progress jumps straight to 0.9 here, and the whole scene is built at the next Frame.
			// Unity instead raises progress step by step while the scene loads in the background.
			pendingLoad = new AsyncOperation { scene = name, progress = 0.9f };
			return pendingLoad;
		}
		static void DoLoad(AsyncOperation op)
		{
			pendingLoad = null;
			foreach (var go in roots.ToArray()) if (!go.keepOnLoad) DestroyNow(go);
			invokes.RemoveAll(i => i.target.destroyed);
			coroutines.RemoveAll(c => c.owner.destroyed);
			// A scene that is not registered throws here, and the exception leaves Frame or
			// LoadNow. Unity only logs an error for an unknown scene and keeps the current one.
			if (!Scenes.TryGetValue(op.scene, out var build)) throw new ArgumentException("Scene '" + op.scene + "' couldn't be loaded: it is not registered.");
			CurrentScene = op.scene;
			using (DeferAwake()) build();
			op.progress = 1f; op.isDone = true;
			// OnLevelWasLoaded always gets 0 here, whatever scene was loaded. Unity passes the
			// build index of the loaded scene.
			foreach (var go in AllObjects()) foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) Call(mb, "OnLevelWasLoaded", 0);
		}

		sealed class Defer : IDisposable
		{
			readonly GameObject[] only;
			public Defer(GameObject[] only) { this.only = only; }
			public void Dispose()
			{
				if (--deferDepth > 0) return;
				foreach (var go in only != null ? AllObjectsUnder(only[0]) : AllObjects())
					if (go.activeInHierarchy)
						foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb && !mb.awoken) Wake(mb);
			}
		}
		// Holds Awake back until the objects built meanwhile are complete; then wakes them all, or
		// only those under one object (what Instantiate made).
		public static IDisposable DeferAwake(GameObject[] only = null) { deferDepth++; return new Defer(only); }
		static List<GameObject> AllObjectsUnder(GameObject go) { var list = new List<GameObject>(); Walk(go.transform, list); return list; }

		internal static void Wake(Component c)
		{
			if (deferDepth > 0 || !(c is MonoBehaviour mb) || mb.destroyed) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable");
		}
		internal static void Activated(GameObject go)
		{
			foreach (var c in go.components.ToArray()) Wake(c);
			foreach (var ch in go.transform.children.ToArray()) if (ch.gameObject.activeSelfFlag) Activated(ch.gameObject);
		}
		internal static void Deactivated(GameObject go)
		{
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && mb.enabled) { Call(mb, "OnDisable"); coroutines.RemoveAll(co => co.owner == (object)mb); }
			foreach (var ch in go.transform.children.ToArray()) if (ch.gameObject.activeSelfFlag) Deactivated(ch.gameObject);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (var ch in go.transform.children.ToArray()) DestroyNow(ch.gameObject);
				bool active = go.activeInHierarchy;
				foreach (var c in go.components.ToArray()) DestroyComponent(c, active);
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				roots.Remove(go);
				go.destroyed = true;
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c) { DestroyComponent(c, c.gameObject.activeInHierarchy); c.gameObject.components.Remove(c); }
			else obj.destroyed = true;
		}
		static void DestroyComponent(Component c, bool active)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb && mb.awoken)
			{
				if (active && mb.enabled) Call(mb, "OnDisable");
				if (active) Call(mb, "OnDestroy");
			}
			c.destroyed = true;
			invokes.RemoveAll(i => i.target == (object)c);
			coroutines.RemoveAll(co => co.owner == (object)c);
		}

		// Message dispatch by name, as Unity finds Update, OnTriggerEnter and the like.
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && (m == null || mi.GetParameters().Length == 0)) m = mi;
			return methods[(type, name)] = m;
		}
		internal static object Invoke(MonoBehaviour mb, string name, object arg)
		{
			var m = Method(mb.GetType(), name);
			if (m == null) return null;
			var ps = m.GetParameters();
			try { return m.Invoke(mb, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) }); }
			catch (TargetInvocationException e) { OnException(e.InnerException); return null; }
		}
		// Calls a message; returns whether the script has it. A message that returns IEnumerator runs as a coroutine.
		public static bool Call(MonoBehaviour mb, string name, object arg = null)
		{
			if (mb.destroyed || Method(mb.GetType(), name) == null) return false;
			var r = Invoke(mb, name, arg);
			if (r is IEnumerator e) mb.StartCoroutine(e);
			return true;
		}

		// Physics, as Unity's would deliver it: a trigger or a collision between two objects.
		public static void Trigger(GameObject a, GameObject b, string phase = "Enter")
		{
			foreach (var mb in a.GetComponents<MonoBehaviour>()) if (mb.isActiveAndEnabled) Call(mb, "OnTrigger" + phase, b.GetComponent<Collider>());
			foreach (var mb in b.GetComponents<MonoBehaviour>()) if (mb.isActiveAndEnabled) Call(mb, "OnTrigger" + phase, a.GetComponent<Collider>());
		}
		public static void Collide(GameObject a, GameObject b, Vector3 relativeVelocity, string phase = "Enter")
		{
			foreach (var mb in a.GetComponents<MonoBehaviour>()) if (mb.isActiveAndEnabled) Call(mb, "OnCollision" + phase, MakeCollision(b, a, relativeVelocity));
			foreach (var mb in b.GetComponents<MonoBehaviour>()) if (mb.isActiveAndEnabled) Call(mb, "OnCollision" + phase, MakeCollision(a, b, relativeVelocity));
		}
		static Collision MakeCollision(GameObject other, GameObject self, Vector3 v)
		{
			var p = (other.transform.position + self.transform.position) * 0.5f;
			// Only one contact is made, at the midpoint of the two positions, with its normal
			// along the line between them. Unity takes its contact points from the actual collider
			// surfaces.
			return new Collision
			{
				collider = other.GetComponent<Collider>(), gameObject = other, transform = other.transform, rigidbody = other.GetComponent<Rigidbody>(),
				relativeVelocity = v, contacts = new[] { new ContactPoint { point = p, normal = (self.transform.position - other.transform.position).normalized, thisCollider = self.GetComponent<Collider>(), otherCollider = other.GetComponent<Collider>() } }
			};
		}

		// One frame of the player loop, dt seconds long.
		public static void Frame(float dt)
		{
			if (pendingLoad != null && pendingLoad.allowSceneActivation) DoLoad(pendingLoad);
			Time.Advance(dt);
			Input.BeginFrame();
			var behaviours = new List<MonoBehaviour>();
			foreach (var go in AllObjects()) foreach (var c in go.components) if (c is MonoBehaviour mb) behaviours.Add(mb);
			foreach (var mb in behaviours)
				if (!mb.started && mb.awoken && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
			// Fixed steps follow scaled time, as in Unity: none while timeScale is 0.
			for (; Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f; Time.fixedTime += Time.fixedDeltaTime) Run(behaviours, "FixedUpdate");
			Run(behaviours, "Update");
			foreach (var inv in invokes.ToArray())
			{
				if (inv.at > Time.time || !invokes.Contains(inv)) continue;
				if (inv.repeat >= 0f) inv.at += Mathf.Max(inv.repeat, 0.0001f); else invokes.Remove(inv);
				if (!inv.target.destroyed) Call(inv.target, inv.method);
			}
			foreach (var co in coroutines.ToArray()) StepCoroutine(co);
			Run(behaviours, "LateUpdate");
			GUI.BeginFrame();
			Run(behaviours, "OnGUI");
			GUI.PendingClick = null;
			foreach (var d in delayedDestroy.ToArray()) if (d.Key <= Time.time) { delayedDestroy.Remove(d); pendingDestroy.Add(d.Value); }
			foreach (var o in pendingDestroy.ToArray()) DestroyNow(o);
			pendingDestroy.Clear();
		}
		static void Run(List<MonoBehaviour> list, string message)
		{
			foreach (var mb in list) if (mb.started && mb.isActiveAndEnabled) Call(mb, message);
		}

		public static void Pause(bool paused)
		{
			foreach (var go in AllObjects()) foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnApplicationPause", paused);
		}

		internal static void StepCoroutine(Coroutine co)
		{
			if (co.done || co.owner.destroyed) { coroutines.Remove(co); return; }
			if (co.waitFor is Coroutine inner && !inner.done) return;
			if (co.waitFor is AsyncOperation op && !op.isDone) return;
			if (Time.time < co.waitUntil) return;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { OnException(e); more = false; }
			if (!more) { co.done = true; coroutines.Remove(co); return; }
			if (!coroutines.Contains(co)) coroutines.Add(co);
			co.waitFor = co.routine.Current;
			co.waitUntil = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
		}

		// Copies the serialized state of a component into its clone, pointing links inside the copy at the copy.
		internal static void CopyFields(Object src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).enabled = sb.enabled;
			for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Transform) && t != typeof(Component); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Engine).Assembly;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engineType && (f.IsNotSerialized || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
					if (f.IsInitOnly) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, engineType));
				}
			}
		}
		static object CopyValue(object v, Dictionary<Object, Object> map, bool engineType)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map, engineType), i);
				return copy;
			}
			var type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var e in (IList)v) list.Add(CopyValue(e, map, engineType));
				return list;
			}
			// Any other class instance keeps pointing at the original object here. Unity's
			// Instantiate makes a fresh copy of the fields of serializable classes.
			return v;
		}
	}
}
