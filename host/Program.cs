// The one example program: it does the engine's and the scenes' part. It builds the first scene,
// builds each level's objects when the game loads that level, steps frames and takes typed
// commands, one a line, until the input ends (see README).
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string android = null;
            // Arguments are read in pairs. A single word left over at the end is ignored, because
            // the loop needs i + 1 to exist.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                // The territory name is matched without regard to case, so "ukcastillian" also
                // works.
                if (args[i] == "--territory") Translator.currentTerritory = (Translator.Territory)Enum.Parse(typeof(Translator.Territory), args[i + 1], true);
                else if (args[i] == "--seed") UnityEngine.Random.seed = int.Parse(args[i + 1]);
                else if (args[i] == "--android") android = args[i + 1];
                else
                {
                    Console.Error.WriteLine("usage: host [--territory UsLatinAmerican|UkCastillian] [--seed N] [--android FOLDER]");
                    // Any flag not listed stops the program with exit code 2 before anything is
                    // built.
                    return 2;
                }
            }
            Start(android);
            // When commands come from a file or pipe, each one is printed with "> " in front, so
            // the output shows it before its results.
            bool echo = Console.IsInputRedirected;
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Blank lines and lines whose first non-space character is '#' are skipped and not
                // echoed.
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                if (echo) Engine.Print("> " + line);
                Command(line);
            }
            // Reaching the end of input is the only way to exit with code 0.
            return 0;
        }

        /// <summary>Registers the levels and builds the first scene: the splash, or with an
        /// expansion folder the Android expansion-file check.</summary>
        public static void Start(string android)
        {
            // Levels must be registered before BuildLevel looks up the first one.
            Levels.Register();
            // Passing a folder both turns on android mode and sets the expansion folder.
            GooglePlayDownloader.android = android != null;
            GooglePlayDownloader.expansionFolder = android;
            Engine.BuildLevel(android != null ? Levels.ObbCheck : Levels.Splash, false);
        }

        public static void Command(string line)
        {
            // words[0] is read outside the try block, so the line must not be blank. Main already
            // drops blank lines.
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string verb = words[0];
            try
            {
                switch (verb)
                {
                    // wait hands its number to Engine.Run. The input commands below each step
                    // exactly one frame after acting.
                    case "wait": Engine.Run(Number(words[1])); break;
                    // "press x y" gives a point whose z is 0.
                    case "press": Input.Press(Point(words)); Engine.Frame(); break;
                    case "move": Input.Move(Point(words)); Engine.Frame(); break;
                    case "release": Input.Release(); Engine.Frame(); break;
                    case "swipe": Input.Swipe(Number(words[1])); Engine.Frame(); break;
                    case "click": Click(Find(words[1])); break;
                    case "trigger": Find(words[1]).GetComponent<SmoothMoves.BoneAnimation>().FireUserTrigger(words[2]); break;
                    case "call": Call(Find(words[1]), words[2], words.Length > 3 ? words[3] : null); break;
                    case "show": Show(Find(words[1])); break;
                    case "objects":
                        // Only objects active in the hierarchy are listed.
                        foreach (GameObject go in Engine.Objects) if (go.activeInHierarchy) Engine.Print(go.name + " at " + go.transform.position);
                        break;
                    default: Engine.Print("unknown command " + verb + ": wait, click, press, move, release, swipe, trigger, call, show, objects"); break;
                }
            }
            catch (HostException e) { Engine.Print(e.Message); }
            catch (IndexOutOfRangeException) { Engine.Print("missing a word: " + line); }
            catch (FormatException) { Engine.Print("not a number: " + line); }
        }

        /// <summary>
        /// The message of this exception is printed as it is, without a stack trace.
        /// </summary>
        class HostException : Exception
        {
            public HostException(string message) : base(message) { }
        }

        /// <summary>
        /// With the invariant culture, "0.5" means one half whatever the machine's locale.
        /// </summary>
        static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }
        static Vector3 Point(string[] words) { return new Vector3(Number(words[1]), Number(words[2])); }

        static GameObject Find(string name)
        {
            // GameObject.Find only finds active objects, so inactive ones look missing here.
            GameObject go = GameObject.Find(name);
            if (go == null) throw new HostException("no active object named " + name);
            return go;
        }

        /// <summary>An NGUI click: OnPress true, OnPress false and OnClick, unless the object's collider
        /// or button is switched off; then one frame.</summary>
        public static void Click(GameObject go)
        {
            Collider c3 = go.GetComponent<Collider>();
            Collider2D c2 = go.GetComponent<Collider2D>();
            UIButton button = go.GetComponent<UIButton>();
            // A switched-off 3D collider, 2D collider or button is each enough on its own to block
            // the click.
            if ((c3 != null && !c3.enabled) || (c2 != null && !c2.enabled) || (button != null && !button.isEnabled))
            {
                Engine.Print(go.name + " takes no click: it is switched off");
                return;
            }
            // The order follows a tap: OnPress(true), then OnPress(false), then OnClick with no
            // argument, since the third argument says whether a value is passed.
            Engine.SendMessage(go, "OnPress", true, true);
            Engine.SendMessage(go, "OnPress", true, false);
            Engine.SendMessage(go, "OnClick", false, null);
            Engine.Frame();
        }

        public static void Call(GameObject go, string method, string arg)
        {
            // The value starts as the raw string. It is converted only if a component has a
            // one-parameter method with that name.
            object value = arg;
            foreach (Component c in go.components)
            {
                MethodInfo m = Engine.FindMethod(c.GetType(), method);
                if (arg != null && m != null && m.GetParameters().Length == 1)
                {
                    Type type = m.GetParameters()[0].ParameterType;
                    if (type != typeof(string)) value = Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
                    // The first component that matches decides the type. For example, "2" becomes
                    // 2f for a float parameter, and every receiver then gets that same value.
                    break;
                }
            }
            // If SendMessage returns false, no component took the message, and that is printed
            // instead.
            if (!Engine.SendMessage(go, method, arg != null, value)) Engine.Print(go.name + " has no method " + method);
        }

        static void Show(GameObject go)
        {
            Engine.Print(go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position);
            foreach (Component c in go.components)
            {
                // The position is already on the header line, so the Transform is skipped.
                if (c is Transform) continue;
                string line = "  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (off)" : "") + ":";
                // Only public instance fields are listed. Properties do not appear.
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    line += " " + f.Name + "=" + Text(f.GetValue(c));
                }
                Engine.Print(line);
            }
        }

        static string Text(object value)
        {
            // Unity's == null also catches destroyed objects, so they print as "null".
            if (value is UnityEngine.Object o) return o == null ? "null" : o.name;
            // Strings are checked before IEnumerable because a string is itself enumerable and
            // would otherwise print as a list of characters.
            if (value is string s) return "\"" + s + "\"";
            if (value is IEnumerable list)
            {
                string text = "";
                // Items are printed recursively and joined with commas, for example [1,2] or
                // [a,b].
                foreach (object item in list) text += (text.Length > 0 ? "," : "") + Text(item);
                return "[" + text + "]";
            }
            return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
