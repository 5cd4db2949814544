// Stand-in for the phone: UnityEngine's AndroidJavaClass and AndroidJavaObject answer the Java
// calls that the game makes (the current activity, its installed packages, the offer-wall plug-in
// and the alert plug-in), and GCM's toasts and LocalNotification's notifications are printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>The phone's own state: its installed apps, its country and its network.</summary>
	public static class Phone
	{
		public static readonly List<string> InstalledPackages = new List<string> ();
		/// <summary>The country code, from the PHONE_COUNTRY variable (US by default).</summary>
		public static string Country = Environment.GetEnvironmentVariable ("PHONE_COUNTRY") ?? "US";
		public static bool NetworkConnected = true;
	}

	public class AndroidJavaObject
	{
		protected readonly string className;
		readonly object value;

		/// <summary>
		/// The constructor arguments are ignored here; Unity passes them to the Java constructor.
		/// </summary>
		public AndroidJavaObject (string className, params object[] args) { this.className = className; }
		AndroidJavaObject (string className, object value) : this (className) { this.value = value; }

		public void Call (string method, params object[] args) => Answer (method, args);
		public T Call<T> (string method, params object[] args) => (T)Answer (method, args);
		public T Get<T> (string field) => field == "packageName" ? (T)value : default (T);
		public void CallStatic (string method, params object[] args) => Answer (method, args);
		public T CallStatic<T> (string method, params object[] args) => (T)Answer (method, args);
		public T GetStatic<T> (string field) => field == "currentActivity" ? (T)(object)new AndroidJavaObject ("android.app.Activity") : default (T);

		/// <summary>
		/// Unlike Unity, which invokes the named Java method, this answers from a fixed table by
		/// method name alone, whatever the object's class; any other method is logged and gives
		/// null.
		/// </summary>
		object Answer (string method, object[] args)
		{
			switch (method) {
			case "getPackageManager":
				return new AndroidJavaObject ("android.content.pm.PackageManager");
			case "getInstalledPackages":
				return new AndroidJavaObject ("java.util.List", new List<string> (Phone.InstalledPackages));
			case "size":
				return ((List<string>)value).Count;
			case "get":
				return new AndroidJavaObject ("android.content.pm.PackageInfo", ((List<string>)value)[(int)args[0]]);
			case "getLocation":
				return Phone.Country.ToLower ();
			case "isNetworkConnected":
				return Phone.NetworkConnected;
			case "call":
				Debug.Log ("[phone] offer wall opened");
				return null;
			default:
				Debug.Log ("[phone] " + method + " " + string.Join (" ", Array.ConvertAll (args, a => a is AndroidJavaObject ? "activity" : a?.ToString ())));
				return null;
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
	}
}

public static class GCM
{
	public static void ShowToast (string text) => UnityEngine.Debug.Log ("[toast] " + text);
}

public static class LocalNotification
{
	public enum NotificationExecuteMode { Inexact, Exact, ExactAndAllowWhileIdle }

	public static void SendNotification (int id, long delaySeconds, string title, string message, UnityEngine.Color32 bgColor,
		bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", NotificationExecuteMode executeMode = NotificationExecuteMode.Inexact)
	{
		UnityEngine.Debug.Log ("[notification] #" + id + " in " + delaySeconds + " s: " + title + " - " + message);
	}
}
