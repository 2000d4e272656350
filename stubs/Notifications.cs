// Stand-in for the device notifications plugin (Assets.SimpleAndroidNotifications), which is not
// rebuilt: it keeps each notification it is sent until they are all cancelled.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon
	{
		Message
	}

	public class Notification
	{
		public DateTime Due;
		public string Title;
		public string Message;
	}

	public static class NotificationManager
	{
		public static readonly List<Notification> Pending = new List<Notification>();

		public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color color, NotificationIcon icon)
		{
			Pending.Add(new Notification { Due = DateTime.Now + delay, Title = title, Message = message });
		}

		public static void CancelAll()
		{
			Pending.Clear();
		}
	}
}
