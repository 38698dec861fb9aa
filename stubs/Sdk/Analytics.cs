// Stand-in for the Flurry analytics SDK (namespace Analytics): nothing is sent; each call is printed
// as "[flurry] ..." and kept in Flurry.Log.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Analytics
{
    public enum LogLevel
    {
        All
    }

    public interface IAnalytics
    {
        void SetLogLevel(LogLevel level);
        void StartSession(string iOSApiKey, string androidApiKey);
        void LogEvent(string eventName, Dictionary<string, string> parameters);
        void BeginLogEvent(string eventName);
        void EndLogEvent(string eventName);
    }

    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }
    }

    public class Flurry : MonoSingleton<Flurry>, IAnalytics
    {
        /// <summary>Stand-in's own: every call so far, as printed.</summary>
        public static readonly List<string> Log = new List<string>();

        internal static bool sessionStarted;

        static void Keep(string line)
        {
            Log.Add(line);
            if (!Host.Quiet)
                Console.WriteLine("[flurry] " + line);
        }

        public void SetLogLevel(LogLevel level) { Keep("SetLogLevel " + level); }

        public void StartSession(string iOSApiKey, string androidApiKey)
        {
            sessionStarted = true;
            Keep("StartSession");
        }

        public void LogEvent(string eventName, Dictionary<string, string> parameters)
        {
            Keep("LogEvent " + eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
        }

        public void BeginLogEvent(string eventName) { Keep("BeginLogEvent " + eventName); }
        public void EndLogEvent(string eventName) { Keep("EndLogEvent " + eventName); }
    }

    public static class FlurryAndroid
    {
        /// <summary>
        /// These two setters have empty bodies here, so crash capture and SDK logging stay
        /// unchanged, unlike Flurry's Android SDK, which applies them.
        /// </summary>
        public static void SetCaptureUncaughtExceptions(bool capture) { }
        public static bool IsSessionActive() { return Flurry.sessionStarted; }
        public static void SetLogEnabled(bool enabled) { }
    }
}
