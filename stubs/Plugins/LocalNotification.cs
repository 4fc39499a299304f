// Stands in for the Android local-notification plug-in (LocalNotification): it keeps and logs what it is asked to send.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
	public enum NotificationExecuteMode { Inexact }

	public class Sent
	{
		public int id;
		public long delaySeconds;
		public string title, message, bigIcon;
		public Color32 bgColor;
		public bool sound, vibrate, lights;
		public NotificationExecuteMode executeMode;
		public override string ToString() { return "#" + id + " in " + delaySeconds + "s: " + title + " | " + message; }
	}

	public static readonly List<Sent> Notifications = new List<Sent>();

	public static void SendNotification(int id, long delaySeconds, string title, string message, Color32 bgColor,
		bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", NotificationExecuteMode executeMode = NotificationExecuteMode.Inexact)
	{
		var n = new Sent { id = id, delaySeconds = delaySeconds, title = title, message = message, bgColor = bgColor,
			sound = sound, vibrate = vibrate, lights = lights, bigIcon = bigIcon, executeMode = executeMode };
		// Unlike the plug-in, which schedules a real notification on the device, nothing is shown
		// here; only the latest 50 requests are kept.
		Notifications.Add(n);
		if (Notifications.Count > 50) Notifications.RemoveAt(0);
		Debug.Log("LocalNotification " + n);
	}
}
