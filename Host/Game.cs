// The Host's runner: Unity's part of a run. It registers the scenes and resources, loads a scene by
// name, runs frames at a fixed step, feeds timed inputs and prints what the game draws.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TimedInput
{
	public string kind, what;
	public float value = 1f, from, to;

	// kind:what[=value]@from[-to], e.g. key:Escape@2, axis:Vertical=1@1-4, click:GoButton@3,
	// touch:StartMission1@5-6 (the car inside the object's trigger from 5 to 6 s), gui:640,360@2, tap:100,200@1-2
	// (each tap its own finger; tap:100,200>300,200@1-2 moves it), tilt:0.3,0,-1@1-4, slide:SliderQuality=0@3,
	// where:TrafficCar@3 (prints where the active objects whose names start so are)
	public static TimedInput Parse(string s)
	{
		var at = s.LastIndexOf('@');
		var head = s.Substring(0, at);
		var times = s.Substring(at + 1).Split('-');
		var input = new TimedInput { kind = head.Substring(0, head.IndexOf(':')), what = head.Substring(head.IndexOf(':') + 1) };
		input.from = float.Parse(times[0], CultureInfo.InvariantCulture);
		input.to = times.Length > 1 ? float.Parse(times[1], CultureInfo.InvariantCulture) : input.from + 0.05f;
		var eq = input.what.IndexOf('=');
		if (eq > 0) { input.value = float.Parse(input.what.Substring(eq + 1), CultureInfo.InvariantCulture); input.what = input.what.Substring(0, eq); }
		return input;
	}
}

public static class Game
{
	public const float Step = 0.02f;
	public static bool Print = true;
	static readonly HashSet<string> lastDrawn = new HashSet<string>();
	static readonly Dictionary<int, string> lastTexts = new Dictionary<int, string>();
	static readonly HashSet<string> lastButtons = new HashSet<string>();

	// A fresh world: the engine cleared, the game's statics back to their first values, scenes registered.
	public static void Reset()
	{
		Engine.Reset();
		ResetStatics();
		Scenes.Register();
		Application.platform = RuntimePlatform.LinuxPlayer;
		lastDrawn.Clear(); lastTexts.Clear(); lastButtons.Clear();
	}

	// Static fields keep their values between runs in one process; a new run of the game starts
	// from the values they had before the first run.
	static System.Collections.Generic.Dictionary<System.Reflection.FieldInfo, object> initialStatics;
	static void ResetStatics()
	{
		const System.Reflection.BindingFlags all = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
		if (initialStatics == null)
		{
			initialStatics = new Dictionary<System.Reflection.FieldInfo, object>();
			foreach (var t in typeof(Config).Assembly.GetTypes())
			{
				if (t.IsGenericTypeDefinition) continue;
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (var f in t.GetFields(all)) if (!f.IsLiteral && !f.IsInitOnly) initialStatics[f] = Copy(f.GetValue(null));
			}
		}
		foreach (var kv in initialStatics) kv.Key.SetValue(null, Copy(kv.Value));
	}
	static object Copy(object v)
	{
		if (v is Array a) return a.Clone();
		if (v is System.Collections.IList l && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), l);
		return v;
	}

	// Loads a scene and runs its first frame.
	public static void Load(string scene)
	{
		Engine.LoadNow(scene);
		Engine.Frame(Step);
		Report();
	}

	// Runs frames for the given time, feeding the inputs whose times fall in each frame.
	public static void Run(float seconds, IList<TimedInput> inputs = null)
	{
		float end = Time.realtimeSinceStartup + seconds; // the player's clock: it runs on while timeScale is 0 (pause)
		inputs = inputs ?? new List<TimedInput>();
		var fired = new HashSet<TimedInput>();
		var ended = new HashSet<TimedInput>();
		while (Time.realtimeSinceStartup < end - 1e-4f && !Application.quitRequested) // Quit ends the run as closing the app would
		{
			float now = Time.realtimeSinceStartup + Step;
			Input.Held.RemoveWhere(k => inputs.Any(i => i.kind == "key" && i.what == k || i.kind == "gui" && k == "Mouse0"));
			foreach (var i in inputs.Where(i => i.kind == "axis")) Input.Axes.Remove(i.what);
			Input.Touches.Clear();
			if (inputs.Any(i => i.kind == "tilt")) Input.acceleration = Vector3.zero;
			foreach (var i in inputs)
			{
				bool on = now >= i.from && now < i.to + 1e-4f;
				if (i.kind == "key" && on) Input.Held.Add(i.what);
				if (i.kind == "axis" && on) Input.Axes[i.what] = i.value;
				if (i.kind == "gui" && on) { var p = Point(i.what); Input.Held.Add("Mouse0"); Input.mousePosition = new Vector3(p.x, Screen.height - p.y, 0f); } // the mouse too
				if (i.kind == "tilt" && on) { var p = i.what.Split(','); Input.acceleration = new Vector3(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture)); }
				if (i.kind == "tap" && (on || now - Step >= i.from && now - Step < i.to + 1e-4f)) // the frame after: the finger lifted
				{
					var ends = i.what.Split('>');
					Vector2 a = Point(ends[0]), b = ends.Length > 1 ? Point(ends[1]) : a;
					Vector2 at = Vector2.Lerp(a, b, (now - i.from) / (i.to - i.from)), before = Vector2.Lerp(a, b, (now - Step - i.from) / (i.to - i.from));
					var phase = !on ? TouchPhase.Ended : now - Step < i.from ? TouchPhase.Began : at != before ? TouchPhase.Moved : TouchPhase.Stationary;
					Input.Touches.Add(new Touch { fingerId = inputs.IndexOf(i), position = at, deltaPosition = at - before, phase = phase });
				}
				if (i.kind == "touch" && fired.Contains(i) && !ended.Contains(i))
				{
					if (on) Touch(i.what, "Stay");
					else { ended.Add(i); Touch(i.what, "Exit"); }
				}
				if (now >= i.from && !fired.Contains(i) && (i.kind == "click" || i.kind == "touch" || i.kind == "gui" || i.kind == "where" || i.kind == "slide"))
				{
					fired.Add(i);
					if (Print) Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0:0.00}] > {1}:{2}", now, i.kind, i.what));
					if (i.kind == "click") Click(i.what);
					if (i.kind == "slide") { var go = GameObject.Find(i.what); var slider = go != null ? go.GetComponent<Slider>() : null; if (slider != null) slider.value = i.value; else Console.WriteLine("No slider " + i.what + " on screen"); }
					if (i.kind == "touch") Touch(i.what);
					if (i.kind == "where") foreach (var go in Engine.AllObjects()) if (go.activeInHierarchy && go.name.StartsWith(i.what)) Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0:0.00}] where {1}: {2:0.0}, {3:0.0}, {4:0.0}", now, go.name, go.transform.position.x, go.transform.position.y, go.transform.position.z));
					if (i.kind == "gui") GUI.PendingClick = Point(i.what);
				}
			}
			Engine.Frame(Step);
			Report();
		}
		// What this run held is let go when it ends.
		Input.Held.RemoveWhere(k => inputs.Any(i => i.kind == "key" && i.what == k));
		foreach (var i in inputs.Where(i => i.kind == "axis")) Input.Axes.Remove(i.what);
	}

	static Vector2 Point(string xy) { var p = xy.Split(','); return new Vector2(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture)); }

	// A uGUI button (or toggle) clicked by its object's name, as a player's tap on it.
	public static void Click(string name)
	{
		var go = GameObject.Find(name);
		var button = go != null ? go.GetComponent<Button>() : null;
		var toggle = go != null ? go.GetComponent<Toggle>() : null;
		if (toggle != null) { toggle.Press(); return; }
		if (button == null) { Console.WriteLine("No button " + name + " on screen"); return; }
		button.onClick.Invoke();
	}

	// The player's car touching an object by name: a trigger where the object's collider is one,
	// else a collision; the phase is Enter, Stay or Exit.
	public static void Touch(string name, string phase = "Enter")
	{
		var other = GameObject.Find(name);
		var car = GameObject.Find("Player");
		if (other == null || car == null) { Console.WriteLine("Nothing to touch: " + name); return; }
		var col = other.GetComponent<Collider>();
		if (col != null && !col.isTrigger) Engine.Collide(car, other, car.GetComponent<Rigidbody>() != null ? car.GetComponent<Rigidbody>().velocity : Vector3.zero, phase);
		else Engine.Trigger(car, other, phase);
	}

	// Prints what changed on screen: IMGUI lines drawn, uGUI texts, buttons shown.
	static void Report()
	{
		if (!Print) return;
		string t = Time.realtimeSinceStartup.ToString("0.00", CultureInfo.InvariantCulture);
		var drawn = new HashSet<string>(GUI.Drawn);
		foreach (var d in GUI.Drawn.Distinct()) if (!lastDrawn.Contains(d)) Console.WriteLine("[" + t + "] gui " + d);
		lastDrawn.Clear(); lastDrawn.UnionWith(drawn);
		var buttons = new HashSet<string>();
		foreach (var go in Engine.AllObjects())
		{
			if (!go.activeInHierarchy) continue;
			foreach (var text in go.GetComponents<Text>())
			{
				if (!text.enabled) continue;
				if (!lastTexts.TryGetValue(text.GetInstanceID(), out var old) || old != text.text)
				{
					if (!string.IsNullOrEmpty(text.text)) Console.WriteLine("[" + t + "] text " + go.name + ": " + text.text.Replace("\n", " | "));
					lastTexts[text.GetInstanceID()] = text.text;
				}
			}
			if (go.GetComponent<Button>() != null) buttons.Add(go.name);
		}
		foreach (var b in buttons) if (!lastButtons.Contains(b)) Console.WriteLine("[" + t + "] button " + b);
		lastButtons.Clear(); lastButtons.UnionWith(buttons);
	}
}
