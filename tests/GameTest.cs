using System.IO;
using System.Reflection;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Each test starts the game as the host does, with its own save file.
    public abstract class GameTest
    {
        protected readonly string prefs = Path.Combine(Path.GetTempPath(), "oitoku-test-" + System.Guid.NewGuid().ToString("N") + ".json");

        // A saved game past the help pages, with more saved values (JSON members of "ints" and of "strings").
        protected Game Play(string ints = "", string strings = "", bool debug = false)
        {
            File.WriteAllText(prefs, "{\"ints\":{" + ints + "},\"strings\":{\"viewTutorial\":\"true\"" + strings + "}}");
            return Start(debug);
        }

        // Each start is a new process for the game: IAPManager's static store controller is empty again, so its Awake initializes the store.
        protected Game Start(bool debug = false, string scene = "main")
        {
            foreach (string f in new[] { "m_StoreController", "m_StoreExtensionProvider" }) typeof(IAPManager).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            return Game.Start(scene, debug, prefs);
        }
    }
}
