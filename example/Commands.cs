/*
 * Turns one typed line into an action on the running game and writes a short answer to a
 * TextWriter. Run splits the line on whitespace and dispatches on the first word plus the word
 * count, capped at 4. Each command either drives the game through Host or reads its state. Obj
 * turns names into scene objects, Click finds and invokes a public method by reflection using
 * Convert for its arguments, and Describe renders values for the answers. A CommandError prints as
 * its bare message. Any other exception prints its type, message and first stack line, and Run
 * still returns true so the input loop continues.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example;

/// <summary>Runs one typed command line against the running game and writes its answer.</summary>
public class Commands
{
    /// <summary>
    /// Appended to the answer whenever a line matches no case, so the caller sees the full syntax
    /// after a mistake.
    /// </summary>
    public const string Help = "commands: frames N, seconds S, scene NAME, click OBJECT METHOD [ARG], press OBJECT, enter|leave OBJECT [OTHER], " +
        "drag OBJECT SLOT, axis NAME VALUE, screen, show OBJECT [FIELD], items, prefs KEY, sdk EVENT, vpn CHOICE, quit";

    readonly TextWriter output;

    public Commands(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>
    /// Flushes after every line so a process reading the other end of a pipe gets each answer as
    /// soon as it is written.
    /// </summary>
    void Say(string text)
    {
        output.WriteLine(text);
        output.Flush();
    }

    /// <summary>Runs the line; false once it is "quit".</summary>
    public bool Run(string line)
    {
        // A null separator array splits on any whitespace, and RemoveEmptyEntries drops the empty
        // pieces that runs of spaces would leave.
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are ignored but keep the loop running.
        if (w.Length == 0 || w[0].StartsWith("#"))
            return true;
        try
        {
            // The key joins the verb with the word count, capped at 4. For example, "click Label
            // SetText hello world" has 5 words and becomes "click/4", so click takes any number of
            // extra arguments. "show X FIELD extra" also becomes "show/4", matches no case and
            // falls to default.
            switch (w[0] + "/" + Math.Min(w.Length, 4))
            {
                case "quit/1":
                    Say("bye");
                    return false;
                case "frames/2":
                case "seconds/2":
                    // Frames truncates through the int cast, so "frames 2.7" runs 2 frames, while
                    // the reply still echoes the typed "2.7".
                    if (w[0] == "frames")
                        Host.RunFrames((int)Num(w[1]));
                    else
                        Host.RunSeconds(Num(w[1]));
                    Say("ran " + w[1] + " " + w[0] + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
                    break;
                case "scene/2":
                    // An all-digit argument is always taken as a build index, so a scene whose
                    // name is a number cannot be loaded by name.
                    if (int.TryParse(w[1], out int index))
                        Host.LoadScene(index);
                    else
                        Host.LoadScene(w[1]);
                    Say("active scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                    break;
                case "click/3":
                case "click/4":
                    Click(Obj(w[1]), w[2], w.Skip(3).ToArray());
                    break;
                case "press/2":
                    GameObject button = Obj(w[1]);
                    // Visibility is checked first, so Host.Press is never called for an object
                    // that is inactive in the hierarchy.
                    Say(!button.activeInHierarchy ? w[1] + " is not shown" : Host.Press(button) ? "pressed " + w[1] : w[1] + " has no EventTrigger");
                    break;
                case "enter/2":
                case "enter/3":
                case "leave/2":
                case "leave/3":
                    // Defaults to the player object that Scenes.Game creates under this name.
                    string other = w.Length > 2 ? w[2] : "FPSController";
                    if (w[0] == "enter")
                        Host.TriggerEnter(Obj(w[1]), Obj(other));
                    else
                        Host.TriggerExit(Obj(w[1]), Obj(other));
                    Say(other + (w[0] == "enter" ? " entered " : " left ") + w[1]);
                    break;
                case "drag/3":
                    Host.Drag(Obj(w[1]), Obj(w[2]));
                    Say("dragged " + w[1] + " onto " + w[2]);
                    break;
                case "axis/3":
                    Host.SetAxis(w[1], Num(w[2]));
                    Say("axis " + w[1] + " = " + w[2]);
                    break;
                case "screen/1":
                    var texts = Host.Screen();
                    // Maps "name\ntext" to a queue of the active objects with an enabled Text
                    // showing that pair, in SceneObjects order. The queues are used below to tell
                    // apart texts that share an object name.
                    var shown = Host.SceneObjects().Where(g => g.activeInHierarchy && g.GetComponent<Text>() is Text x && x.enabled)
                        .GroupBy(g => g.name + "\n" + g.GetComponent<Text>().text).ToDictionary(g => g.Key, g => new Queue<GameObject>(g));
                    Say("screen: " + texts.Count + " texts");
                    // When the same object name appears more than once in the list, a parent name
                    // is prefixed, taken from the next object queued for that name and text.
                    // Newlines show as " | ", and a trailing separator is trimmed.
                    foreach (var t in texts)
                        Say("  " + (texts.Count(o => o.obj == t.obj) > 1 && shown.TryGetValue(t.obj + "\n" + t.text, out var q) && q.Count > 0
                            && q.Peek().transform.parent ? q.Dequeue().transform.parent.name + "/" : "") + t.obj + ": " + t.text.Replace("\n", " | ").TrimEnd(' ', '|'));
                    break;
                case "show/2":
                case "show/3":
                    Show(Obj(w[1]), w.Length > 2 ? w[2] : "");
                    break;
                case "items/1":
                    Items();
                    break;
                case "prefs/2":
                    string k = w[1];
                    // Reads the key as a string first. If that gives null, it tries an int, with
                    // int.MinValue as the "not an int" sentinel, and otherwise falls back to a
                    // float printed in invariant culture.
                    Say(k + (!PlayerPrefs.HasKey(k) ? " is not set" : " = " + (PlayerPrefs.GetString(k, null) ?? (PlayerPrefs.GetInt(k, int.MinValue) != int.MinValue
                        ? PlayerPrefs.GetInt(k).ToString() : PlayerPrefs.GetFloat(k).ToString(CultureInfo.InvariantCulture)))));
                    break;
                case "sdk/2":
                    // The event name is passed through unchanged.
                    gyMzZ6850k2483MPPtuKC2845VKWJsip.Dispatch(w[1]);
                    Say("sdk raised " + w[1]);
                    break;
                case "vpn/2":
                    // The listener is attached only for this one call, and finally detaches it
                    // even if the call throws, so later commands do not print stray consent lines.
                    Action<bool> heard = ok => Say("Hola hands on consent " + ok);
                    Hola.SubscribeSelectionListener(heard);
                    try { io.topvpn.vpn_api.api.selection_listener((int)Num(w[1])); }
                    finally { Hola.UnsubscribeSelectionListener(heard); }
                    break;
                default:
                    Say("unknown command or wrong arguments: " + line.Trim() + "; " + Help);
                    break;
            }
        }
        catch (CommandError e)
        {
            Say(e.Message);
        }
        catch (Exception e)
        {
            // Method.Invoke in Click wraps the thrown exception in TargetInvocationException, so
            // the inner one is reported instead.
            if (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            // Only the first frame of the stack trace is kept, or an empty string when there is
            // none.
            string at = (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim() ?? "";
            Say("error: " + e.GetType().Name + ": " + e.Message + " " + at);
        }
        return true;
    }

    /// <summary>
    /// Marks failures caused by the typed line, such as a bad number or a missing object; Run
    /// prints these without a type name or stack.
    /// </summary>
    class CommandError : Exception
    {
        public CommandError(string message) : base(message) { }
    }

    static float Num(string s)
    {
        // Invariant culture makes "0.5" parse the same on any machine locale; "abc" becomes the
        // answer "not a number: abc".
        if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
            throw new CommandError("not a number: " + s);
        return f;
    }

    /// <summary>The object of that name (Host.Find); "NAME#N" is the N-th scene object of that name.</summary>
    static GameObject Obj(string name)
    {
        // hash > 0 means a name that starts with # is never split. "Slot#2" is the second scene
        // object named "Slot", counted from 1 in SceneObjects order. #0, a negative number or a
        // number past the count gives null and so an error. A suffix that is not a number sends
        // the whole string to Host.Find.
        int hash = name.LastIndexOf('#');
        GameObject go = hash > 0 && int.TryParse(name.Substring(hash + 1), out int n)
            ? Host.SceneObjects().Where(g => g.name == name.Substring(0, hash)).ElementAtOrDefault(n - 1) : Host.Find(name);
        return go ?? throw new CommandError("no object named '" + name + "'");
    }

    /// <summary>A public method of a component of go, or of go itself, as a UI button calls it.</summary>
    void Click(GameObject go, string method, string[] args)
    {
        // Components are tried in GetComponents order, then the GameObject itself.
        var targets = go.GetComponents<Component>().Cast<object>().Append(go);
        // The first pass uses the words as typed. The second pass retries one-parameter methods
        // with all the words joined by spaces, so "SetText hello world" fails the first pass (two
        // arguments for one parameter) and then calls SetText("hello world").
        foreach (bool join in new[] { false, true })
        foreach (object target in targets)
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == method))
            {
                ParameterInfo[] ps = m.GetParameters();
                string[] given = join && ps.Length == 1 && args.Length > 1 ? new[] { string.Join(" ", args) } : args;
                // Skips overloads that would get too many arguments or too few for their required
                // parameters.
                if (given.Length > ps.Length || given.Length < ps.Count(p => !p.IsOptional))
                    continue;
                var values = new object[ps.Length];
                bool ok = true;
                // Missing trailing parameters take their declared defaults. One failed conversion
                // rejects this overload and moves on to the next.
                for (int i = 0; i < ps.Length && ok; i++)
                    if (i < given.Length)
                        ok = Convert(given[i], ps[i].ParameterType, out values[i]);
                    else
                        values[i] = ps[i].DefaultValue;
                if (!ok)
                    continue;
                // The first method that converts is invoked and no others are tried, so pass
                // order, component order and overload order decide which one runs.
                object result = m.Invoke(target, values);
                Say(go.name + ": " + target.GetType().Name + "." + method + "(" + string.Join(", ", given) + ")" +
                    (m.ReturnType == typeof(void) || result is IEnumerator ? "" : " -> " + Describe(result)));
                return;
            }
        // Reached only after both passes found no method whose parameters fit.
        Say("no public method " + method + " taking (" + string.Join(", ", args) + ") on " + go.name + " or its components");
    }

    /// <summary>
    /// Tries the branches in order and reports success only when value ends up non-null, so a
    /// lookup that finds nothing counts the same as a parse failure. Only "true"/"false" convert to
    /// bool, and enums match their names ignoring case. Primitives parse as a double and are then
    /// converted, which rounds to the nearest value, so "2.7" becomes 3 for an int; an out-of-range
    /// value throws and Run's general handler reports it. Items match by itemName or itemID among
    /// instances of the requested type.
    /// </summary>
    static bool Convert(string arg, Type type, out object value)
    {
        value = null;
        if (type == typeof(string))
            value = arg;
        else if (type == typeof(bool) && bool.TryParse(arg, out bool b))
            value = b;
        else if (type.IsEnum)
        {
            if (Enum.TryParse(type, arg, true, out object e))
                value = e;
        }
        else if (type.IsPrimitive && double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
            value = System.Convert.ChangeType(d, type, CultureInfo.InvariantCulture);
        else if (typeof(GeneralItem).IsAssignableFrom(type))
            value = ItemsSetup.Instance.itemsDictionary.Values.FirstOrDefault(i => type.IsInstanceOfType(i) && (i.itemName == arg || i.itemID == arg));
        else if (type == typeof(Recipe))
            value = ItemsSetup.Instance.recipes.FirstOrDefault(r => r.name == arg);
        else if (type == typeof(GameObject))
            value = Host.Find(arg);
        else if (typeof(Component).IsAssignableFrom(type))
            value = Host.Find(arg)?.GetComponent(type);
        return value != null;
    }

    /// <summary>
    /// Order matters. A destroyed Unity object tests false and prints "null". Dictionaries are
    /// matched before ICollection, so they print only their count. Other collections show at most
    /// six elements: eight elements print the first six followed by ", ...".
    /// </summary>
    static string Describe(object v)
    {
        switch (v)
        {
            case null: return "null";
            case UnityEngine.Object o: return o ? o.name : "null";
            case string s: return "\"" + s + "\"";
            // For example, min 2 and max 4 prints "wood x2-4", and equal counts print only "x3".
            case Loot l: return l.item + " x" + l.minCount + (l.maxCount != l.minCount ? "-" + l.maxCount : "");
            // At most three decimals with no trailing zeros: 1.5f prints "1.5" and 2f prints "2".
            case float f: return f.ToString("0.###", CultureInfo.InvariantCulture);
            case Vector3 p: return "(" + Describe(p.x) + ", " + Describe(p.y) + ", " + Describe(p.z) + ")";
            case IDictionary d: return "{" + d.Count + "}";
            case ICollection c: return "[" + string.Join(", ", c.Cast<object>().Take(6).Select(Describe)) + (c.Count > 6 ? ", ...]" : "]");
            default: return System.Convert.ToString(v, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Read-only: the object's state and its components' public fields (those whose name holds part).</summary>
    void Show(GameObject go, string part)
    {
        // The first answer line gives active state, world position, Euler rotation, parent and
        // child names. Then each component gets one line with its public instance fields whose
        // names contain part, ignoring case; an empty part lists every field.
        Transform t = go.transform;
        Say(go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + Describe(t.position) + " turned " + Describe(t.eulerAngles) +
            (t.parent ? " under " + t.parent.name : "") + (t.childCount > 0 ? ", children: " + string.Join(", ", t.Cast<Transform>().Select(k => k.name)) : ""));
        foreach (Component c in go.GetComponents<Component>())
            Say("  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : "") + ": " + string.Join(", ", c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => f.Name.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(f => f.Name + "=" + Describe(f.GetValue(c)))));
    }

    /// <summary>Read-only: what the backpack holds, the score and the level.</summary>
    void Items()
    {
        // Reads the singletons, so the game scene must be loaded. It prints every backpack key as
        // "name xcount (id)", then all known item ids, which are the values Convert accepts as an
        // itemID.
        var pack = InventoryBackpack.Instance;
        var pd = GameController.Instance.playerData;
        Say("backpack " + pack.itemsDictionary.Count + "/" + pack.maxSize + ": " + string.Join(", ", pack.itemsDictionary.Keys
            .Select(k => ItemsSetup.Instance.GetName(k) + " x" + pack.GetItemCount(k) + " (" + k + ")")) +
            "; score " + pd.scores + ", level " + pd.playerLVL + ", xp " + pd.playerXP);
        Say("ids: " + string.Join(", ", ItemsSetup.Instance.itemsDictionary.Keys));
    }
}
