// Stand-in for the native message-box plugin (Prime31 NativeDialogs; the device can't be had here); only the members src/ calls.
using System;

namespace Prime31
{
    public class NativeDialogs
    {
        static NativeDialogs instance;
        public static NativeDialogs Instance => instance ??= new NativeDialogs();

        // Prints the box and answers at once with its first button.
        public void ShowMessageBox(string title, string message, string[] buttons, bool cancelable, Action<string> onButton)
        {
            string first = buttons != null && buttons.Length > 0 ? buttons[0] : string.Empty;
            Console.WriteLine("[NativeDialogs] " + title + " | " + message + " | [" + string.Join("] [", buttons ?? new string[0]) + "] -> " + first);
            onButton?.Invoke(first);
        }
    }
}

namespace Ninepatch
{
    // Stand-in for the Ninepatch plugin's namespace: src/ only names it in using directives.
    internal static class NinepatchNamespace { }
}
