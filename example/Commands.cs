/*
 * Runs typed command lines against the live game and writes a text reply. Run splits a line on
 * spaces, finds the named object for call, move and inspect, and passes it to Do. Do clicks, sends
 * messages, presses keys or waits by advancing Host. Run then prints any Host errors raised during
 * that command. The screen and inspect commands give text views of the scene: Screen prints only
 * the active branches that show text, a toggle or a fill, and Inspect lists public fields through
 * Val. Start has to run before any command so that prefabs are registered and a scene is loaded.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands
{
    const string Usage = "commands: call <object> <method> [arg] (a click, then one frame; method onClick clicks the object's Button) | key <KeyCode> | hold <KeyCode> <seconds> | wait <seconds> | move <object> <x> <y> <z> | screen | inspect <object> | quit";
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    // Starts the game as Unity would: fresh state, prefabs registered, the Cover scene loaded.
    public static void Start(string prefsPath = null)
    {
        if (prefsPath != null) Host.Reset(prefsPath);
        GameDataEditor.GDEDataManager.Init();
        Host.SceneBuilder = Scenes.Build;
        Host.Build(Prefabs.Register);
        SceneManager.LoadScene("Cover");
    }

    public static string Run(string line)
    {
        var w = new StringWriter();
        Run(line, w);
        return w.ToString();
    }

    public static void Run(string line, TextWriter o)
    {
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        // The pattern binds as one `is` test, so only call, move or inspect with at least one more
        // word looks up an object by name.
        bool named = a.Length > 1 && a[0] is "call" or "move" or "inspect";
        var go = named ? GameObject.Find(a[1]) : null;
        // An unknown name ends the command with a message and nothing runs.
        if (named && go == null) { o.WriteLine("no object " + a[1]); return; }
        // The error count is taken before the command runs, so only new errors are printed. For
        // example, with 2 errors before and 3 after, only the third is written.
        int errors = Host.Errors.Count;
        Do(a, go, o);
        foreach (var e in Host.Errors.Skip(errors)) o.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
    }

    static void Do(string[] a, GameObject go, TextWriter o)
    {
        switch (a[0])
        {
            // This case must come before the general call case. With a Button on the object, "call
            // X onClick" runs the Button's listeners. Without one, it falls through and sends a
            // message named onClick.
            case "call" when a.Length == 3 && a[2] == "onClick" && go.GetComponent<Button>() != null:
                go.GetComponent<Button>().onClick.Invoke(); Host.Frame(1 / 30f); break;
            case "call" when a.Length > 2:
                // The rest of the line is joined back into one argument, so "call X SetName Big
                // Bus" passes "Big Bus". With no fourth word, SendMessage gets null.
                var arg = a.Length > 3 ? Arg(string.Join(" ", a.Skip(3))) : null;
                // A toggle's click: the toggle named after its handler (OnSound -> Sound) takes the value too.
                if (arg is bool on && a[2].StartsWith("On") && GameObject.Find(a[2].Substring(2))?.GetComponent<Toggle>() is Toggle tg) tg.isOn = on;
                go.SendMessage(a[2], arg); Host.Frame(1 / 30f); break;
            // KeyCode names match without regard to case. A name that doesn't parse fails the
            // guard and prints Usage.
            case "key" when a.Length == 2 && Enum.TryParse(a[1], true, out KeyCode k):
                Host.Press(k); Host.Frame(1 / 30f); break;
            case "hold" when a.Length == 3 && Enum.TryParse(a[1], true, out KeyCode h):
                // The key stays down for the whole run of the given seconds and is released
                // afterwards.
                Host.Hold(h, true); Host.Run(F(a[2])); Host.Hold(h, false); break;
            case "wait" when a.Length == 2:
                Host.Run(F(a[1])); break;
            case "move" when a.Length == 5:
                // The position is set in world space with no frame advanced, so scripts see it on
                // the next key, call or wait.
                go.transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4])); break;
            case "screen":
                o.WriteLine("Scene: " + Application.loadedLevelName);
                foreach (var r in Host.Roots()) Screen(r.transform, 0, o); break;
            case "inspect" when a.Length == 2:
                Inspect(go, o); break;
            // Does nothing here; Program stops its loop when it reads quit.
            case "quit": break;
            default: o.WriteLine(Usage); break;
        }
    }

    /// <summary>
    /// Parses with the invariant culture, so "1.5" always reads as one and a half.
    /// </summary>
    static float F(string s) => float.Parse(s, Inv);

    /// <summary>
    /// The order of tests decides the type: "True" gives bool true, "3" gives int 3, "1.5" gives
    /// float 1.5, and "Big Bus" stays a string. Int is tried before float so whole numbers arrive
    /// as int.
    /// </summary>
    static object Arg(string s)
    {
        if (bool.TryParse(s, out var b)) return b;
        if (int.TryParse(s, NumberStyles.Integer, Inv, out var i)) return i;
        if (float.TryParse(s, NumberStyles.Float, Inv, out var f)) return f;
        return s;
    }

    // What an object shows: its Text, Toggle state, filled Image amount (enabled components only).
    static string Shows(GameObject g)
    {
        string s = "";
        var t = g.GetComponent<Text>();
        // Line breaks are escaped so each object stays on one output line.
        if (t != null && t.enabled) s += ": \"" + (t.text ?? "").Replace("\n", "\\n") + "\"";
        var tg = g.GetComponent<Toggle>();
        // The toggle's state is shown even when the Toggle component is disabled.
        if (tg != null) s += tg.isOn ? " [on]" : " [off]";
        var im = g.GetComponent<Image>();
        // The fill is written with two decimals, for example 0.5 becomes "fill 0.50".
        if (im != null && im.enabled && im.type == Image.Type.Filled) s += " fill " + im.fillAmount.ToString("0.00", Inv);
        return s;
    }

    // Writes the object when it (or something active below it) shows something; returns whether it wrote.
    static bool Screen(Transform t, int depth, TextWriter o)
    {
        // Inactive objects and everything below them are skipped.
        if (!t.gameObject.activeInHierarchy) return false;
        // Children are written into a buffer first, so the parent's line can be put above them
        // only when something below or the parent itself shows anything.
        var below = new StringWriter();
        bool any = false;
        for (int i = 0; i < t.childCount; i++) any |= Screen(t.GetChild(i), depth + 1, below);
        string s = Shows(t.gameObject);
        // A bare container still prints when a child shows something, which keeps the indented
        // path to that child.
        if (s == "" && !any) return false;
        // Each level of depth indents by two spaces.
        o.WriteLine(new string(' ', depth * 2) + t.name + s);
        o.Write(below.ToString());
        return true;
    }

    static void Inspect(GameObject go, TextWriter o)
    {
        // Inactive here means activeSelf, so an active object under an inactive parent is not
        // marked.
        o.WriteLine(go.name + (go.activeSelf ? "" : " (inactive)") + " at " + V(go.transform.position) + " rot " + V(go.transform.eulerAngles));
        foreach (var c in go.GetComponents<Component>())
        {
            string n = c.GetType().Name;
            // Transform is skipped because the header line already gives position and rotation.
            if (c is Transform) continue;
            if (c is Behaviour b && !b.enabled) o.WriteLine(n + ".enabled = False");
            // Only public instance fields are listed, not properties. Disabled behaviours still
            // list theirs after the enabled line.
            foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                o.WriteLine(n + "." + f.Name + " = " + Val(f.GetValue(c), true));
        }
    }

    /// <summary>
    /// "0.##" drops trailing zeros, so (1.5, 2.0, 0) prints as (1.5, 2, 0).
    /// </summary>
    static string V(Vector3 v) => "(" + v.x.ToString("0.##", Inv) + ", " + v.y.ToString("0.##", Inv) + ", " + v.z.ToString("0.##", Inv) + ")";

    /// <summary>
    /// top is true only for a field's own value. Lists there show their count and up to 8 items.
    /// Nested lists show only their count.
    /// </summary>
    static string Val(object v, bool top)
    {
        switch (v)
        {
            case null: return "null";
            // Material must be tested before UnityEngine.Object, because it is one and would
            // otherwise print only its name.
            case Material m: return "Material color " + Val(m.color, false);
            // Unity's == on a destroyed object returns true even though the reference is not null.
            // Unnamed objects print their type in parentheses.
            case UnityEngine.Object u: return u == null ? "null (destroyed)" : u.name != "" ? u.name : "(" + u.GetType().Name + ")";
            case string s: return "\"" + s.Replace("\n", "\\n") + "\"";
            case float f: return f.ToString("0.###", Inv);
            case Vector3 vec: return V(vec);
            case IList l when top:
                var items = l.Cast<object>().Take(8).Select(e => Val(e, false)).ToList();
                // For example, a list of 10 objects prints "[10]", then the first 8 values, then
                // ", ...".
                return "[" + l.Count + "]" + (items.Count > 0 ? " " + string.Join(", ", items) + (l.Count > 8 ? ", ..." : "") : "");
            case IList l: return "[" + l.Count + "]";
        }
        var ty = v.GetType();
        if (ty.IsPrimitive || ty.IsEnum) return Convert.ToString(v, Inv);
        // Other structs print their public fields in order. For example, Color.white gives (1, 1,
        // 1, 1).
        if (ty.IsValueType) return "(" + string.Join(", ", ty.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => Val(f.GetValue(v), false))) + ")";
        // Other reference types print their Key property, else their name field, else the type
        // name. A null Key or name value prints as null.
        var key = (object)ty.GetProperty("Key") ?? ty.GetField("name");
        return key is PropertyInfo p ? p.GetValue(v)?.ToString() : key is FieldInfo f2 ? f2.GetValue(v)?.ToString() : ty.Name;
    }
}
