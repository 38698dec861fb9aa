/*
 * Wraps an analytics singleton in a component that is found or created on first access. Awake
 * starts a session only when a key lookup succeeds, then keeps part of the bundle identifier as
 * the app name. Start logs an init event tagged with that name. The public p-methods forward
 * events, key/value pairs and timed begin/end markers to the same singleton.
 */
using System;
using Analytics;
using UnityEngine;
using Random = UnityEngine.Random;

public class FlurryTracker : MonoBehaviour
{
	private static FlurryTracker _instance;

	/// <summary>
	/// Returns the cached instance, or else the first one in the scene, or else a component on a
	/// new GameObject. Unity treats a destroyed component as equal to null, so a destroyed instance
	/// is replaced.
	/// </summary>
	public static FlurryTracker Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<FlurryTracker>();
				if (_instance == null)
				{
					var gameObj = new GameObject("LYXVF6749OlDf2286FGGT964t");
					_instance = gameObj.AddComponent<FlurryTracker>();
				}
			}

			return _instance;
		}
	}

	string appname;
	string _androidGooglePlayApiKey = string.Empty;
	string _iosFreeApiKey = string.Empty;

	void Awake()
	{
		IAnalytics analytics = MonoSingleton<Flurry>.Instance;
		_androidGooglePlayApiKey = zHAi1970Jw2293Swe1835KOuU.SDKInfo.GetKey("GucPP0570y1013MsIs9292RuigJB");

		// The iOS key is never assigned here, so the session starts only when the Android key is
		// non-empty. Otherwise appname stays null and the Start event ends in an empty name.
		if (string.IsNullOrEmpty(_iosFreeApiKey) && string.IsNullOrEmpty(_androidGooglePlayApiKey)) return;

		analytics.SetLogLevel(LogLevel.All);
		FlurryAndroid.SetCaptureUncaughtExceptions(false);
		analytics.StartSession(_iosFreeApiKey, _androidGooglePlayApiKey);


		appname = zHAi1970Jw2293Swe1835KOuU.krrdnwkkK4134m2294v9593crGnNQqA.bundleIdentifier;
		string[] appParts = appname.Split('.');
		// For a bundle id "com.studio.game" this gives "game ". An id with fewer than three parts
		// throws IndexOutOfRangeException.
		appname = appParts[2] + " ";
	}


	public bool CheckFlurrySession()
	{
		return FlurryAndroid.IsSessionActive();
	}

	public void pSetEventNameKeyVal(string name, string key, string val)
	{
		MonoSingleton<Flurry>.Instance.LogEvent(name, new System.Collections.Generic.Dictionary<string, string> {
					{ key, val }
				});
	}

	/// <summary>
	/// The key also serves as the event name.
	/// </summary>
	public void pSetEventKeyVal(string key, string val)
	{
		MonoSingleton<Flurry>.Instance.LogEvent(key, new System.Collections.Generic.Dictionary<string, string> {
					{ key, val }
				});
	}

	public void pSetEventStr(string str)
	{
		MonoSingleton<Flurry>.Instance.LogEvent(str, new System.Collections.Generic.Dictionary<string, string> {
					{ str, str }
				});
	}

	public void GoldEarnedShop()
	{
		pSetEventStr("Gold Earned Shop");
	}

	public void pBeginTimedEvent(string str)
	{
		MonoSingleton<Flurry>.Instance.BeginLogEvent(str);

	}

	public void pEndTimedEvent(string str)
	{
		MonoSingleton<Flurry>.Instance.EndLogEvent(str);
	}

	void Start()
	{
		FlurryAndroid.SetLogEnabled(true);
		pSetEventStr("Init Flurry for " + appname);
	}

	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	void Assert(bool condition, string message, UnityEngine.Object context)
	{
		if (!condition)
			Debug.LogError(message, context);
	}

	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	void AssertNotNull(object target, string message, UnityEngine.Object context)
	{
	}
}
