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

        public static void Log(object message) => s_Logger.Write("[Log] ", message, LogType.Log);
        /// <summary>
        /// The context is ignored; Unity uses it to highlight that object in the Console.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => s_Logger.Write("[Warning] ", message, LogType.Warning);
        public static void LogError(object message) => s_Logger.Write("[Error] ", message, LogType.Error);
        /// <summary>
        /// Does nothing, whereas Unity pauses the Editor.
        /// </summary>
        public static void Break() { }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        /// <summary>
        /// Fixed to Android, unlike Unity, which reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string identifier => "jp.co.pririmex.oitoku";
        public static string productName => "OITOKU";
        public static int targetFrameRate { get; set; } = -1;
        public static string temporaryCachePath => Folder("cache");
        static string Folder(string kind)
        {
            var p = Path.Combine(Path.GetTempPath(), "unity-standin", identifier, kind);
            Directory.CreateDirectory(p);
            return p;
        }
        public static void OpenURL(string url) => Console.Out.WriteLine("[OpenURL] " + url);
        public static void Quit() { Player.QuitRequested = true; Engine.s_QuitPending = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed size in pixels; Unity reports the real screen or window size.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }
}
