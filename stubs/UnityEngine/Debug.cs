// Stand-in for UnityEngine.Debug, Application, Screen, QualitySettings and their enums (Unity can't be had here); only the members src/ calls.
using System;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public interface ILogger
    {
        bool logEnabled { get; set; }
        LogType filterLogType { get; set; }
        void Log(object message);
    }

    public class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;
        public LogType filterLogType { get; set; } = LogType.Log;
        public void Log(object message) => Write("[Log] ", message, LogType.Log);
        internal void Write(string prefix, object message, LogType type)
        {
            if (!logEnabled || type > filterLogType && type != LogType.Exception) return;
            Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        }
    }

    public static class Debug
    {
        static readonly Logger s_Logger = new Logger();
        public static ILogger unityLogger => s_Logger;
        public static bool isDebugBuild => Player.DebugBuild;
        public static bool developerConsoleVisible { get; set; }

        public static void Log(object message) => s_Logger.Write("[Log] ", message, LogType.Log);
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => s_Logger.Write("[Warning] ", message, LogType.Warning);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => s_Logger.Write("[Error] ", message, LogType.Error);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception exception) => Engine.Report(exception);
        public static void LogException(Exception exception, Object context) => Engine.Report(exception);
        public static void Assert(bool condition) { if (!condition) s_Logger.Write("[Assert] ", "Assertion failed", LogType.Assert); }
        public static void Assert(bool condition, object message) { if (!condition) s_Logger.Write("[Assert] ", message, LogType.Assert); }
        public static void Break() { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public enum SystemLanguage { Japanese = 22, English = 10, Chinese = 6, ChineseSimplified = 40, ChineseTraditional = 41, Korean = 23, Unknown = 42 }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isMobilePlatform => true;
        public static bool isPlaying => true;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string identifier => "jp.co.pririmex.oitoku";
        public static string bundleIdentifier => identifier;
        public static string productName => "OITOKU";
        public static string companyName => "Pririmex";
        public static string version => "1.0";
        public static string unityVersion => "2018.4.0f1";
        public static SystemLanguage systemLanguage => SystemLanguage.Japanese;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static string temporaryCachePath => Folder("cache");
        public static string persistentDataPath => Folder("data");
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        static string Folder(string kind)
        {
            var p = Path.Combine(Path.GetTempPath(), "unity-standin", identifier, kind);
            Directory.CreateDirectory(p);
            return p;
        }
        public static void OpenURL(string url) => Console.Out.WriteLine("[OpenURL] " + url);
        public static void Quit() { Player.QuitRequested = true; Engine.s_QuitPending = true; }
        public static void Quit(int exitCode) => Quit();
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
        public static float dpi => 320f;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static int sleepTimeout { get; set; }
        public static bool fullScreen { get; set; } = true;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }
}
