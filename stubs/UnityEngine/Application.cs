// Stand-in for Unity's UnityEngine.Application and RuntimePlatform.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Path.GetTempPath(), "survival-data");

        // Settable here (not in Unity) so that each run and test has its own folder; it always exists.
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }

        public static RuntimePlatform platform { get; set; } =
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer :
            OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static string identifier { get; set; } = "com.example.survival";

        public static void OpenURL(string url) { Console.Out.WriteLine("[url] " + url); }
    }
}
