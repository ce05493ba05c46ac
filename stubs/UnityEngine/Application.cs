// Stand-in for Unity's UnityEngine.Application, Screen, SleepTimeout and their enums (a 1080x1920 Android phone).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string identifier => "com.example.spaceshooter";
        public static string version => "1.0";
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static SystemLanguage systemLanguage => SystemLanguage.English;

        // Reachable, unless the environment variable GAME_OFFLINE is 1.
        public static NetworkReachability internetReachability => Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1"
            ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        // The data folder: $GAME_DATA_DIR, else ~/.spaceshooter-data.
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".spaceshooter-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// Only logs; Unity opens the link.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
        /// <summary>
        /// Only logs; a Unity player would close.
        /// </summary>
        public static void Quit() => Debug.Log("Application.Quit");
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        /// <summary>
        /// Only stored here; Unity uses it to keep the device screen awake.
        /// </summary>
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

    public enum SystemLanguage
    {
        English
    }
}
