// The player's commands (see README): frames, click, key, hold/release, drag, send, gui, set,
// menu, inspect and screen. An unknown object, member or command prints one line and is skipped.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    const BindingFlags Public = BindingFlags.Public | BindingFlags.Instance;

    /// <summary>
    /// Splits the line into words: the first picks the command and the rest are its arguments. Any
    /// exception a command throws is caught and printed as one error line, so the read loop in Main
    /// keeps going.
    /// </summary>
    public static void Run(string line)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            switch (w[0])
            {
                // With no count, one frame runs. "frames 30" passes 30, and a count that is not a
                // number prints int.Parse's message.
                case "frames": Host.Frames(w.Length > 1 ? int.Parse(w[1]) : 1); break;
                case "click": Click(Find(w[1])); break;
                case "key": Host.PressKey(Parse<KeyCode>(w[1])); break;
                case "hold": Host.HoldButton(w[1]); break;
                case "release": Host.ReleaseButton(w[1]); break;
                case "drag": Get<EnhancedUI.EnhancedScroller.EnhancedScroller>(Find(w[1])).Drag(int.Parse(w[2])); break;
                // The optional fourth word names an object whose Collider goes along with the
                // message; without it, null is passed.
                case "send": Send(Find(w[1]), w[2], w.Length > 3 ? Get<Collider>(Find(w[3])) : null); break;
                case "gui": Gui(w); break;
                // The words after the member are joined again with single spaces, so a text value
                // may hold spaces, though repeated spaces become one.
                case "set": Set(Find(w[1]), w[2], string.Join(" ", w.Skip(3))); break;
                case "menu": Menu(Find(w[1]), string.Join(" ", w.Skip(2))); break;
                case "inspect": Inspect(Find(w[1])); break;
                case "screen": Screen(); break;
                default: throw new ArgumentException("unknown command " + w[0]);
            }
        }
        catch (Exception e)
        {
            // Reflection wraps what the called code threw, as with Menu's Invoke or a property
            // setter in Set; the inner exception has the game's own message.
            if (e is TargetInvocationException) e = e.InnerException;
            // Reading a word the line lacks, such as w[1] for a bare "click", throws
            // IndexOutOfRangeException.
            Console.WriteLine("error: " + (e is IndexOutOfRangeException ? "missing argument" : e.Message));
        }
    }

    /// <summary>An object of the scene by name or "Parent/Child" path, inactive ones too.</summary>
    public static GameObject Find(string path)
    {
        // At most two parts: the first must equal a scene object's name, and the rest, slashes and
        // all, is looked up below it. "WidgetManager/ShopPanel/Cash1" gives "WidgetManager" and
        // "ShopPanel/Cash1".
        string[] parts = path.Split(new[] { '/' }, 2);
        // Objects that share the first name are tried in SceneObjects order. The first one under
        // which the rest of the path exists wins, and a plain name returns the first match.
        foreach (GameObject g in Host.SceneObjects())
        {
            if (g.name != parts[0]) continue;
            Transform t = parts.Length == 1 ? g.transform : g.transform.Find(parts[1]);
            if (t != null) return t.gameObject;
        }
        throw new ArgumentException("no object " + path);
    }

    /// <summary>
    /// Works for interfaces too, as with Click's IPointerUpHandler. A missing component becomes an
    /// error that names the object and the type.
    /// </summary>
    static T Get<T>(GameObject g)
    {
        T c = g.GetComponent<T>();
        if (c == null) throw new ArgumentException(g.name + " has no " + typeof(T).Name);
        return c;
    }

    static T Parse<T>(string name) where T : struct
    {
        if (!Enum.TryParse(name, out T value)) throw new ArgumentException("unknown " + typeof(T).Name + " " + name);
        return value;
    }

    /// <summary>Only the engine's own messages: the game's methods are not the player's to call.</summary>
    static void Send(GameObject g, string message, Collider other)
    {
        if (!EngineMessages.Contains(message)) throw new ArgumentException(message + " is not an engine message");
        Host.Send(g, message, other);
    }

    static readonly string[] EngineMessages = { "OnTriggerEnter", "OnTriggerExit", "OnBecameVisible", "OnBecameInvisible", "OnDrawGizmos" };

    /// <summary>Active and not scaled to zero: what the player sees and can tap.</summary>
    public static bool Shown(GameObject g) { return g.activeInHierarchy && g.transform.lossyScale.x != 0 && g.transform.lossyScale.y != 0; }

    /// <summary>A tap on a shown object: its Button, Toggle or pointer-up handler.</summary>
    public static void Click(GameObject g)
    {
        if (!Shown(g)) throw new ArgumentException(g.name + " is not shown");
        // Checked in order: a Button runs its onClick, else a Toggle flips isOn, else an
        // IPointerUpHandler gets an empty PointerEventData. With none of them, Get throws.
        if (g.GetComponent<Button>() is Button b) b.onClick.Invoke();
        else if (g.GetComponent<Toggle>() is Toggle t) t.isOn = !t.isOn;
        else Get<IPointerUpHandler>(g).OnPointerUp(new PointerEventData());
    }

    /// <summary>
    /// "gui drag 10 -5" sends MouseDrag (10, -5), "gui scroll 3" sends ScrollWheel (0, 3), and "gui
    /// click" sends MouseDown with the remaining words joined.
    /// </summary>
    static void Gui(string[] w)
    {
        // Invariant culture, so "1.5" parses the same whatever the machine's locale.
        float F(int i) { return float.Parse(w[i], CultureInfo.InvariantCulture); }
        switch (w[1])
        {
            case "drag": Host.SetGuiEvent(EventType.MouseDrag, new Vector2(F(2), F(3))); break;
            case "scroll": Host.SetGuiEvent(EventType.ScrollWheel, new Vector2(0, F(2))); break;
            case "click": Host.SetGuiEvent(EventType.MouseDown, Vector2.zero, string.Join(" ", w.Skip(2))); break;
            default: throw new ArgumentException("unknown gui event " + w[1]);
        }
    }

    /// <summary>The inspector: sets a public field or property of the first component that has it.</summary>
    public static void Set(GameObject g, string member, string text)
    {
        // Components are tried in GetComponents order, and the first with a writable member of
        // that name takes the value. A field wins over a same-named property, and a read-only
        // property falls through to the next component.
        foreach (Component c in g.GetComponents<Component>())
        {
            FieldInfo f = c.GetType().GetField(member, Public);
            PropertyInfo p = f == null ? c.GetType().GetProperty(member, Public) : null;
            if (f == null && (p == null || !p.CanWrite)) continue;
            object value = Value(f != null ? f.FieldType : p.PropertyType, text);
            if (f != null) f.SetValue(c, value); else p.SetValue(c, value);
            return;
        }
        throw new ArgumentException(g.name + " has no member " + member);
    }

    /// <summary>
    /// Vector3 takes "x,y,z". A Quaternion takes Euler degrees, so "0,90,0" turns 90 degrees about
    /// y. Enums go by name; other types go through Convert.ChangeType, so "true" suits a bool.
    /// </summary>
    static object Value(Type type, string text)
    {
        float[] n = type == typeof(Vector3) || type == typeof(Quaternion)
            ? text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray() : null;
        if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
        if (type == typeof(Quaternion)) return Quaternion.Euler(n[0], n[1], n[2]);
        if (type.IsEnum) return Enum.Parse(type, text);
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Public and non-public instance methods of every component are searched for a ContextMenu
    /// item with exactly this text, and the first match runs with no arguments.
    /// </summary>
    static void Menu(GameObject g, string item)
    {
        foreach (Component c in g.GetComponents<Component>())
            foreach (MethodInfo m in c.GetType().GetMethods(Public | BindingFlags.NonPublic))
                if (m.GetCustomAttributes<ContextMenu>().Any(a => a.menuItem == item))
                {
                    m.Invoke(c, null);
                    return;
                }
        throw new ArgumentException(g.name + " has no menu item " + item);
    }

    static void Inspect(GameObject g)
    {
        Console.WriteLine(g.name + (g.activeInHierarchy ? "" : " (inactive)"));
        foreach (Component c in g.GetComponents<Component>())
        {
            Console.WriteLine("  " + c.GetType().Name);
            Members(c, "    ", true);
        }
    }

    /// <summary>
    /// Lists public fields and parameterless readable properties, skipping those declared on
    /// Component, UnityEngine.Object or object, such as name and transform. deeper is true only at
    /// the top level, so plain reference values expand one level and no further.
    /// </summary>
    static void Members(object o, string indent, bool deeper)
    {
        Type stop = o is Component ? typeof(Component) : typeof(object);
        foreach (MemberInfo m in o.GetType().GetMembers(Public))
        {
            if (m.DeclaringType == stop || m.DeclaringType == typeof(UnityEngine.Object) || m.DeclaringType == typeof(object)) continue;
            object value;
            if (m is FieldInfo f) value = f.GetValue(o);
            else if (m is PropertyInfo p && p.GetIndexParameters().Length == 0 && p.CanRead) value = Read(p, o);
            else continue;
            Console.WriteLine(indent + m.Name + " = " + Show(value));
            // Unity objects, strings, collections and value types are not expanded, because Show
            // prints them on one line.
            if (deeper && value != null && !(value is UnityEngine.Object) && !(value is string) && !(value is IEnumerable) && !value.GetType().IsValueType)
                Members(value, indent + "  ", false);
        }
    }

    static object Read(PropertyInfo p, object o)
    {
        // A getter that throws shows its exception's type in parentheses, so one failing property
        // does not end the listing.
        try { return p.GetValue(o); }
        catch (TargetInvocationException e) { return "(" + e.InnerException.GetType().Name + ")"; }
    }

    static string Show(object value)
    {
        // The string check comes before the collection check, since a string is also IEnumerable;
        // collections print their items recursively, as [1, 2].
        if (value is string s) return "\"" + s + "\"";
        if (value is GameDataEditor.IGDEData d) return d.Key;
        if (value is IEnumerable list && !(value is UnityEngine.Object)) return "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]";
        // A destroyed Unity object tests false through Unity's bool conversion but is not a null
        // reference.
        return value == null ? "null" : value is UnityEngine.Object o && !o ? "null (destroyed)" : value.ToString();
    }

    /// <summary>What the screen shows: each visible object with a Text, and its text.</summary>
    static void Screen()
    {
        // Newlines become spaces so each entry stays on one line. PathOf gives "Root/Child", the
        // same form Find accepts.
        foreach (GameObject g in Host.SceneObjects())
        {
            Text t = g.GetComponent<Text>();
            if (t != null && t.enabled && Shown(g))
                Console.WriteLine(PathOf(g.transform) + ": " + t.text.Replace("\n", " "));
        }
    }

    /// <summary>
    /// Climbs the parents to the root: the dashboard's Speed bar gives "Dashboard/Speed".
    /// </summary>
    static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }
}
