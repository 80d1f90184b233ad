// Stand-in for the Android bridge (AndroidJavaObject, AndroidJavaClass): the device prints each call and returns defaults (Unity can't be had here); only the members src/ calls.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string m_Class;
        public AndroidJavaObject(string className, params object[] args)
        {
            m_Class = className;
        }
        internal AndroidJavaObject(string className, bool quiet) { m_Class = className; }

        internal static string Args(object[] args) => args == null ? "" : string.Join(", ", args.Select(a => a is string s ? "\"" + s + "\"" : a is AndroidJavaObject j ? j.m_Class : a?.ToString() ?? "null"));
        protected void Print(string method, object[] args) => Console.Out.WriteLine("[Android] " + m_Class + "." + method + "(" + Args(args) + ")");

        public void Call(string methodName, params object[] args) => Print(methodName, args);
        public T Call<T>(string methodName, params object[] args) { Print(methodName, args); return default; }
        public T Get<T>(string fieldName) { PrintField(fieldName, ""); return Default<T>(fieldName); }
        public void Set<T>(string fieldName, T val) => PrintField(fieldName, " = " + Args(new object[] { val }));
        public T GetStatic<T>(string fieldName) { PrintField(fieldName, ""); return Default<T>(fieldName); }
        public void SetStatic<T>(string fieldName, T val) => PrintField(fieldName, " = " + Args(new object[] { val }));
        void PrintField(string field, string rest) => Console.Out.WriteLine("[Android] " + m_Class + "." + field + rest);

        // A Java object field (such as UnityPlayer.currentActivity) comes back as a bridge object, so that calls on it print too.
        T Default<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(m_Class + "." + fieldName, true) : default;

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }
}
