// The Unity player's part: starts a scene, runs frames, and carries out a player's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Pointer = UnityEngine.StandIn.Pointer;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.StandIn;

namespace Host
{
    public class Game
    {
        readonly StringWriter output = new StringWriter();
        bool paused;

        /// <summary>
        /// Start runs its steps in a fixed order: redirect the console, set the player's settings,
        /// reset the player, register scene builders, run the BeforeSceneLoad initializers, build
        /// the scene between BeginScene and EndScene, then run the AfterSceneLoad initializers and
        /// one frame, so the first command meets a scene that has already updated once.
        /// </summary>
        public static Game Start(string scene = "main", bool debug = false, string prefsPath = "playerprefs.json", bool echo = false)
        {
            Game game = new Game();
            // When echoing and Console.Out is already a Tee from an earlier Start, its console is
            // reused, so Tees do not chain and an earlier game's buffer stops receiving output;
            // without echo only the game's buffer sees anything.
            Console.SetOut(new Tee(echo ? Console.Out is Tee t ? t.console : Console.Out : TextWriter.Null, game.output));
            Player.PrefsPath = prefsPath;
            Player.DebugBuild = debug;
            Player.QuitRequested = false;
            Player.Reset();
            // Makes the "HouseAd" scene buildable by SdkGlue.BuildHouseAd once the player is
            // reset.
            Player.SceneBuilders["HouseAd"] = SdkGlue.BuildHouseAd;
            RunInitializers(RuntimeInitializeLoadType.BeforeSceneLoad);
            Player.BeginScene(scene);
            // Only the names "test" and "samples" pick their own scenes; any other name, the
            // default "main" included, builds the main scene under that name.
            if (scene == "test") TestScene();
            else if (scene == "samples") SamplesScene();
            else MainScene();
            // The scene is sealed before EndScene, and AfterSceneLoad initializers run only after
            // both, so they see the finished scene.
            Scene.Seal();
            Player.EndScene();
            RunInitializers(RuntimeInitializeLoadType.AfterSceneLoad);
            Player.Frame(Player.Step);
            return game;
        }

        static void MainScene()
        {
            // The MainCamera tag is what lets Camera.main, used by Tap and OffScreen, find this
            // camera.
            Scene.Add<Camera>("Main Camera").tag = "MainCamera";
            // Economy is built before the other parts, so the Canvas-global paths that
            // BookGachaWorks uses may already exist when it runs.
            Economy.Build();
            SeasonStrategyUi.Build();
            CustomersCatDebug.Build();
            BookGachaWorks.Build();
            SdkGlue.Build();
        }

        static void TestScene()
        {
            Scene.Add<Camera>("Main Camera").tag = "MainCamera";
            Scene.Add<testSceneGameManager>("testSceneGameManager");
            Scene.Add<TimeManager>("TimeManager");
            Scene.Add<ExecManager>("ExecManager");
            Scene.Add<Text>("Canvas/sleepSecText");
            Scene.Add<Canvas>("Canvas");
        }

        static void SamplesScene()
        {
            Scene.Add<Camera>("Main Camera").tag = "MainCamera";
            Basics basics = Scene.Add<Basics>("Basics");
            // The sample components get their targets from Scene.Obj, so no Inspector wiring is
            // needed.
            basics.cubeA = Scene.Obj("CubeA").transform;
            basics.cubeB = Scene.Obj("CubeB").transform;
            Sequences sequences = Scene.Add<Sequences>("Sequences");
            sequences.target = Scene.Obj("Cube").transform;
        }

        static void RunInitializers(RuntimeInitializeLoadType when)
        {
            // Scans every type in GameManager's assembly for static methods, public or not, that
            // carry RuntimeInitializeOnLoadMethod with the matching load type, and invokes each
            // with no arguments, in reflection order.
            foreach (Type type in typeof(GameManager).Assembly.GetTypes())
                foreach (MethodInfo m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    RuntimeInitializeOnLoadMethodAttribute a = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                    if (a != null && a.loadType == when) m.Invoke(null, null);
                }
        }

        // Carries out one command line and returns what it printed.
        public string Do(string line)
        {
            // Splitting drops empty entries, so runs of spaces count as one; a blank line returns
            // "" and runs nothing.
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return "";
            // Numbers are parsed with the invariant culture, so "1.5" reads the same on any
            // machine; a word that is not a number throws out of Do.
            float Num(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
            // rest is the whole line after the command word with its inner spaces kept, so "tap
            // Canvas-help/ViewObserver/IMAGE_help" passes the full path even if a name holds a
            // space.
            string rest = w.Length > 1 ? line.TrimStart().Substring(w[0].Length).TrimStart().TrimEnd('\r', '\n') : "";
            switch (w[0])
            {
                case "tap": Tap(rest); break;
                // The path is every word between "drag" and the last two numbers: "drag My Panel
                // 10 -5" drags "My Panel" by (10, -5).
                case "drag": Drag(string.Join(" ", w.Skip(1).Take(w.Length - 3)), Num(w.Length - 2), Num(w.Length - 1)); break;
                case "swipe": Swipe(Num(1), Num(2), Num(3), Num(4)); break;
                case "hold": Hold(Num(1)); break;
                case "key": Player.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); Player.Frame(Player.Step); break;
                // While paused no frames run, so wait only moves the saved clock back; otherwise
                // it runs frames for the given seconds, at the optional step or Player.Step.
                case "wait": if (paused) Away(Num(1)); else Player.Run(Num(1), w.Length > 2 ? Num(2) : Player.Step); break;
                case "screen": Console.WriteLine(Screen()); break;
                case "show": Console.WriteLine(Show(rest)); break;
                // The assignment inside the call both stores the flag and passes it on.
                case "pause": Player.Pause(paused = true); break;
                case "resume": Player.Pause(paused = false); Player.Frame(Player.Step); break;
                case "quit": Player.Quit(); break;
                default: Console.WriteLine("unknown command: " + w[0]); break;
            }
            // Everything printed since the last command, frames included, is returned once and
            // then cleared.
            string said = output.ToString();
            output.GetStringBuilder().Clear();
            return said;
        }

        // In the background no frame runs; the phone's clock moves on, as TimeManager finds it when the game comes back.
        static void Away(float seconds)
        {
            TimeManager time = UnityEngine.Object.FindObjectOfType<TimeManager>();
            // TimeManager's saved time lives under its object name plus "time"; with no
            // TimeManager or no saved value the wait does nothing.
            string key = time != null ? time.name + "time" : null;
            if (key == null || !PlayerPrefs.HasKey(key)) return;
            // The saved value is read as ticks and moved back by the wait, so 60 seconds subtracts
            // 600,000,000 ticks and the game sees that much time as gone by.
            PlayerPrefs.SetString(key, (long.Parse(PlayerPrefs.GetString(key)) - (long)(seconds * TimeSpan.TicksPerSecond)).ToString());
        }

        // Finds an object by its path from a root; a name may end in #N for the N-th (from 1) child of that name.
        public static GameObject Find(string path)
        {
            // Matching starts at the scene roots; each path part then narrows to the children of
            // the object found for the part before.
            IEnumerable<Transform> level = Player.Roots().Select(g => g.transform);
            Transform found = null;
            foreach (string part in path.Split('/'))
            {
                string name = part;
                int n = 1;
                int hash = part.LastIndexOf('#');
                // Only a # after the first character followed by a number counts, so "IMAGE_new#2"
                // is the second child named IMAGE_new; TryParse sets n to 0 on failure, hence the
                // reset to 1.
                if (hash > 0 && int.TryParse(part.Substring(hash + 1), out n)) name = part.Substring(0, hash);
                else n = 1;
                // Inactive objects match too; Need and Show decide what hidden means.
                found = level.Where(t => t != null && t.name == name).Skip(n - 1).FirstOrDefault();
                if (found == null) return null;
                Transform parent = found;
                level = Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i));
            }
            return found.gameObject;
        }

        static GameObject Need(string path)
        {
            // Need prints why an object can't be used and returns null: missing, inactive, or with
            // every active part of it off the screen.
            GameObject go = Find(path);
            if (go == null) Console.WriteLine("no object " + path);
            else if (!go.activeInHierarchy) { Console.WriteLine(path + " is not shown"); return null; }
            else if (Shown(go.transform).All(g => OffScreen(g.transform))) { Console.WriteLine(path + " is off the screen"); return null; }
            return go;
        }

        // A tap puts the finger down for a frame (objects with a collider get OnMouseOver, the UI its PointerDown) and lifts it
        // in the next; the UI gets the click at the release. A tap on a place hits the one button or trigger drawn there, or what lies over it.
        void Tap(string path)
        {
            GameObject go = Need(path);
            if (go == null) return;
            Vector3 pos = Camera.main != null ? Camera.main.WorldToScreenPoint(go.transform.position) : go.transform.position;
            // drawn holds every active Selectable or EventTrigger at or under the object; exactly
            // one of them is aimed at, otherwise the object itself.
            GameObject[] drawn = Shown(go.transform).Where(g => g.GetComponent<Selectable>() != null || g.GetComponent<UnityEngine.EventSystems.EventTrigger>() != null).ToArray();
            GameObject under = drawn.Length == 1 ? drawn[0] : go, target = Pointer.Raycast(under);
            // The raycast returns what is on top at that place, so a covered button reports what
            // hides it and the covering object gets the tap.
            if (target != under) Console.WriteLine(path + " lies under " + target.name);
            Player.SetMouse(pos, true, true, false);
            bool handled = Pointer.Down(target);
            // OnMouseOver goes only to objects with nothing pressable in them, the collider case.
            if (drawn.Length == 0) go.SendMessage("OnMouseOver", SendMessageOptions.DontRequireReceiver);
            Player.Frame(Player.Step);
            Player.SetMouse(pos, false, false, true);
            Player.Frame(Player.Step);
            // The single | makes Pointer.Up run even when the press was already handled; the
            // message appears only if there was something pressable.
            if (!(Pointer.Up(target) | handled) && drawn.Length > 0) Console.WriteLine(path + " can't be pressed");
            // One more frame lets what the click started run before the command returns.
            Player.Frame(Player.Step);
        }

        static IEnumerable<GameObject> Shown(Transform t)
        {
            // Depth-first, the object before its children; an inactive object hides its whole
            // subtree.
            if (!t.gameObject.activeInHierarchy) yield break;
            yield return t.gameObject;
            for (int i = 0; i < t.childCount; i++)
                foreach (GameObject g in Shown(t.GetChild(i))) yield return g;
        }

        void Drag(string path, float dx, float dy)
        {
            GameObject go = Need(path);
            if (go == null) return;
            Pointer.Drag(go, new Vector2(dx, dy));
            Player.Frame(Player.Step);
        }

        void Swipe(float x0, float y0, float x1, float y1)
        {
            Player.SetMouse(new Vector3(x0, y0, 0), true, true, false);
            Player.Frame(Player.Step);
            // Five moves at fifths of the way: from (0,0) to (100,50) the pointer passes (20,10),
            // (40,20) up to (100,50), then is released there, seven frames in all.
            for (int i = 1; i <= 5; i++)
            {
                Player.SetMouse(new Vector3(x0 + (x1 - x0) * i / 5, y0 + (y1 - y0) * i / 5, 0), false, true, false);
                Player.Frame(Player.Step);
            }
            Player.SetMouse(new Vector3(x1, y1, 0), false, false, true);
            Player.Frame(Player.Step);
        }

        void Hold(float seconds)
        {
            // Hold presses at the screen origin, keeps the finger down for the given seconds, then
            // lifts it.
            Vector3 pos = new Vector3(0, 0, 0);
            Player.SetMouse(pos, true, true, false);
            Player.Frame(Player.Step);
            Player.SetMouse(pos, false, true, false);
            Player.Run(seconds, Player.Step);
            Player.SetMouse(pos, false, false, true);
            Player.Frame(Player.Step);
        }

        // The text stand-in for the rendered screen: each active canvas with its texts, buttons and images.
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in Player.Roots())
            {
                // Only active roots that hold a Canvas, or whose name starts with "Canvas", are
                // listed.
                if (!root.activeInHierarchy || (root.GetComponentInChildren<Canvas>() == null && !root.name.StartsWith("Canvas"))) continue;
                sb.AppendLine("== " + root.name);
                Describe(root.transform, root.name, sb, true);
            }
            // Heard is called for every AudioSource under an active root, and it updates the
            // counts, so each one-shot is listed by one Screen call only.
            string sound = string.Concat(Player.Roots().SelectMany(r => Shown(r.transform)).SelectMany(g => g.GetComponents<AudioSource>()).Select(Heard));
            if (sound != "") sb.AppendLine("== sound").Append(sound);
            return sb.ToString().TrimEnd();
        }

        // What is heard: a source playing with its clip (and volume while it fades), and the one-shots played since the last screen.
        static readonly Dictionary<AudioSource, int> heard = new Dictionary<AudioSource, int>();

        static string Heard(AudioSource a)
        {
            string path = a.name;
            // Builds the full path by walking up the parents to the root.
            for (Transform t = a.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            StringBuilder sb = new StringBuilder();
            // Volume shows only below 1, with up to two decimals: 0.5 prints " volume 0.5".
            if (a.enabled && a.isPlaying) sb.AppendLine("  " + path + " playing <" + a.clip.name + ">" + (a.volume < 1f ? " volume " + a.volume.ToString("0.##", CultureInfo.InvariantCulture) : ""));
            heard.TryGetValue(a, out int n);
            foreach (AudioClip clip in a.oneShots.Skip(n)) sb.AppendLine("  " + path + " played <" + clip.name + ">");
            heard[a] = a.oneShots.Count;
            return sb.ToString();
        }

        public static string Show(string path)
        {
            GameObject go = Find(path);
            if (go == null) return "no object " + path;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(path + (go.activeInHierarchy ? " (shown)" : " (hidden)") + " at " + go.transform.position + " turned " + go.transform.eulerAngles + " scale " + go.transform.localScale
                + " components: " + string.Join(", ", go.GetComponents<Component>().Select(c => c.GetType().Name)));
            // Show passes activeOnly false, so hidden parts, transparent images and off-screen
            // containers are listed too, marked "(hidden)" where inactive.
            Describe(go.transform, path, sb, false);
            return sb.ToString().TrimEnd();
        }

        static void Describe(Transform t, string path, StringBuilder sb, bool activeOnly)
        {
            // An enabled CanvasGroup with alpha 0 drops its whole subtree from the screen.
            if (activeOnly && t.GetComponent<CanvasGroup>() is CanvasGroup g && g.enabled && g.alpha <= 0f) return;
            // start marks where this object's own lines begin, so the off-screen check below can
            // remove just them and keep the children's.
            int start = sb.Length;
            string hidden = t.gameObject.activeInHierarchy ? "" : " (hidden)";
            Text text = t.GetComponent<Text>();
            // Newlines are escaped so each text stays on one line.
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) sb.AppendLine("  " + path + ": \"" + text.text.Replace("\n", "\\n") + "\"" + Hue(text.color) + hidden);
            Button button = t.GetComponent<Button>();
            if (button != null && button.enabled) sb.AppendLine("  [" + path + "]" + (button.interactable ? "" : " (can't press)") + hidden);
            Image image = t.GetComponent<Image>();
            if (image != null && image.enabled && image.sprite != null && (image.color.a > 0f || !activeOnly)) sb.AppendLine("  " + path + " <" + image.sprite.name + ">" + hidden);
            if (image != null && image.enabled && image.type == Image.Type.Filled) sb.AppendLine("  " + path + " filled " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + hidden);
            SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
            if (sprite != null && sprite.enabled && sprite.sprite != null) sb.AppendLine("  " + path + " <" + sprite.sprite.name + ">" + hidden);
            Slider slider = t.GetComponent<Slider>();
            // Sliders are listed even when disabled.
            if (slider != null) sb.AppendLine("  " + path + " slider " + slider.value.ToString("0.###", CultureInfo.InvariantCulture) + hidden);
            if (activeOnly && OffScreen(t)) sb.Length = start; // a container may sit off the screen while its children are on it
            for (int i = 0; i < t.childCount; i++)
            {
                Transform c = t.GetChild(i);
                if (activeOnly && !c.gameObject.activeSelf) continue;
                // Numbering matches Find's #N: three children named Item become Item#1, Item#2,
                // Item#3, while a unique name gets no suffix, so every listed path can be tapped.
                int same = Enumerable.Range(0, i).Count(k => t.GetChild(k).name == c.name);
                bool twin = same > 0 || Enumerable.Range(i + 1, t.childCount - i - 1).Any(k => t.GetChild(k).name == c.name);
                Describe(c, path + "/" + c.name + (twin ? "#" + (same + 1) : ""), sb, activeOnly);
            }
        }

        // A coloured text (a price that can't be paid is red) shows its colour; grey and white ones don't.
        static string Hue(Color c)
        {
            // Only an exact grey (r, g and b equal, white and black included) is left out.
            if (c.r == c.g && c.g == c.b) return "";
            // Channels are truncated, so pure red gives " #FF0000" and 0.5 gives 7F.
            return " #" + ((int)(c.r * 255)).ToString("X2") + ((int)(c.g * 255)).ToString("X2") + ((int)(c.b * 255)).ToString("X2");
        }

        // Outside the screen (as the book's other pages, 640 apart): not seen. The shop's two sides stand in the world,
        // seen from the camera; the menus stand on the screen, seen from their canvas.
        static readonly string[] World = { "Game", "Canvas-customer", "Canvas-cat" };

        static bool OffScreen(Transform t)
        {
            Transform root = t.root;
            // Roots named in World are measured from the camera; every other root from its own
            // position.
            Vector3 origin = World.Contains(root.name) && Camera.main != null ? Camera.main.transform.position : root.position;
            Vector3 p = t.position - origin;
            // Beyond half the screen in x or y is off: with a width of 640 a page 640 to the side
            // lies 640 > 320 away.
            return Math.Abs(p.x) > UnityEngine.Screen.width / 2f || Math.Abs(p.y) > UnityEngine.Screen.height / 2f;
        }

        // Writes to the console (when echoing) and keeps what the game printed.
        class Tee : TextWriter
        {
            public readonly TextWriter console;
            readonly TextWriter copy;
            /// <summary>
            /// console is public so Start can unwrap an earlier Tee.
            /// </summary>
            public Tee(TextWriter console, TextWriter copy) { this.console = console; this.copy = copy; }
            public override Encoding Encoding => Encoding.UTF8;
            public override void Write(char value) { console.Write(value); copy.Write(value); }
            public override void Write(string value) { console.Write(value); copy.Write(value); }
            public override void WriteLine(string value) { console.WriteLine(value); copy.WriteLine(value); }
        }
    }
}
