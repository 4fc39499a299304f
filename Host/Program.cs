// The start: dotnet run --project Host -- <Scene> <seconds> [options] [inputs]
// Options: --android, --screen=WIDTHxHEIGHT@DPI, --prefs=FILE. Inputs: see TimedInput.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Both the scene name and the run length are required; with fewer than two arguments only
		// the usage line is printed, and the exit code is 2.
		if (args.Length < 2)
		{
			Console.WriteLine("usage: Host <Scene> <seconds> [--android] [--screen=1920x1080@320] [--prefs=FILE] [key:Name@t0-t1] [axis:Name=v@t0-t1] [click:Object@t] [touch:Object@t] [gui:x,y@t] [tap:x,y[>x2,y2]@t0-t1] [tilt:x,y,z@t0-t1] [slide:Slider=v@t]");
			return 2;
		}
		Game.Reset();
		var inputs = new List<TimedInput>();
		// Every argument after the first two is either one of the three options or is handed to
		// TimedInput.Parse, so options and inputs may come in any order.
		foreach (var a in args[2..])
		{
			if (a == "--android") Application.platform = RuntimePlatform.Android;
			else if (a.StartsWith("--prefs=")) PlayerPrefs.Path = a.Substring(8);
			else if (a.StartsWith("--screen="))
			{
				// For --screen=1920x1080@320 the split gives 1920, 1080 and 320; the part after @
				// is optional, and a number that cannot be parsed throws a FormatException.
				var p = a.Substring(9).Split('x', '@');
				Screen.width = int.Parse(p[0]); Screen.height = int.Parse(p[1]);
				if (p.Length > 2) Screen.dpi = float.Parse(p[2], CultureInfo.InvariantCulture);
			}
			else inputs.Add(TimedInput.Parse(a));
		}
		if (Application.platform == RuntimePlatform.Android) AdPluginStandIn.Install();
		Game.Load(args[0]);
		// The invariant culture makes a value such as 2.5 read the same way whatever the machine's
		// locale.
		Game.Run(float.Parse(args[1], CultureInfo.InvariantCulture), inputs);
		PlayerPrefs.Save(); // as Unity writes the saved settings when the player quits
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0:0.00}] end of run in scene {1}", Time.realtimeSinceStartup, Engine.CurrentScene));
		return 0;
	}
}
