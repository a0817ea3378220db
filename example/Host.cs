// The console host: it plays the Unity player's part. It builds the scenes (Scenes.cs), runs the
// frames and turns each typed line into a UI event, a key, a tap or a trigger contact, then runs
// one frame.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Run ends every line it handles with one Engine.Frame, so even an empty or unknown line advances
/// simulated time by a frame.
/// </summary>
public static class Host
{
    const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static void Main()
    {
        Boot();
        string line;
        // Stops when input ends, with ReadLine giving null, or once Application.Quit has set
        // Engine.quit; the quit check comes first, so no line is read after quitting.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Boot()
    {
        // The invariant culture lets float.Parse read 0.5 and makes printed numbers use a dot on
        // any locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.LoadNow(0);
        // Two frames are run because a coroutine started in Start takes its next step only on a
        // later frame than the one it began in, so the second frame lets it do so before the first
        // typed line.
        Engine.Frame();
        Engine.Frame();
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        switch (words[0])
        {
            case "":
                break;
            case "wait":
                // The total is Round(seconds × 60) frames, with the loop running one fewer and
                // Run's closing Frame supplying the last: wait 0.5 gives 30 and the loop runs 29,
                // while wait 0 still runs that one closing frame.
                for (int i = (int)Math.Round(float.Parse(words[1]) * 60); i > 1; i--) Engine.Frame();
                break;
            case "key":
                // The name must match a KeyCode member exactly, and the press lasts only through
                // the frame run next.
                Input.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "tap":
                string[] xy = words[1].Split(' ');
                Input.Tap(float.Parse(xy[0]), float.Parse(xy[1]));
                break;
            case "touch":
                Touch(words[1]);
                break;
            case "show":
                Show();
                break;
            default:
                try { Member(line.Trim()); }
                catch (Exception e) { Console.WriteLine("Error: " + (e.InnerException ?? e).Message); }
                break;
        }
        Engine.Frame();
    }

    // Active objects first, so a live copy wins over its prefab.
    static GameObject Find(string name) =>
        Resources.FindObjectsOfTypeAll<GameObject>().Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();

    // OBJECT.MEMBER [VALUE]: a method of the object or of one of its components is called, or a
    // field or property is set, or printed when no value is given.
    static void Member(string line)
    {
        // The first dot ends the object name, so that name cannot hold a dot; a line with no dot
        // or a leading dot leaves go null.
        int dot = line.IndexOf('.');
        GameObject go = dot > 0 ? Find(line.Substring(0, dot)) : null;
        if (go == null)
        {
            Console.WriteLine("Unknown line: " + line);
            return;
        }
        string[] rest = line.Substring(dot + 1).Split(' ', 2);
        string member = rest[0], value = rest.Length > 1 ? rest[1] : null;
        // The GameObject is searched first, then its components in order, and the first target
        // that has the member wins.
        foreach (object target in new object[] { go }.Concat(go.GetComponents<Component>()))
        {
            Type type = target.GetType();
            // A method is matched by name and arity, with no parameters when no value is typed and
            // one when a value is; among overloads of that arity, the first one GetMethods returns
            // is used.
            MethodInfo method = type.GetMethods(Members).FirstOrDefault(m => m.Name == member && m.GetParameters().Length == (value == null ? 0 : 1));
            if (method != null)
            {
                object[] args = value == null ? null : new[] { Convert(value, method.GetParameters()[0].ParameterType) };
                object result = method.Invoke(method.IsStatic ? null : target, args);
                // A returned IEnumerator is started as a coroutine rather than printed, and a void
                // method prints nothing.
                if (result is IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
                else if (method.ReturnType != typeof(void)) Console.WriteLine(line + " = " + Format(result));
                return;
            }
            // A field wins over a property of the same name.
            FieldInfo field = type.GetField(member, Members);
            PropertyInfo property = field == null ? type.GetProperty(member, Members) : null;
            if (field == null && property == null) continue;
            if (value == null) Console.WriteLine(line + " = " + Format(field != null ? field.GetValue(target) : property.GetValue(target)));
            else if (field != null) field.SetValue(target, Convert(value, field.FieldType));
            else property.SetValue(target, Convert(value, property.PropertyType));
            return;
        }
        Console.WriteLine("Unknown member: " + line);
    }

    /// <summary>
    /// The checks run in order: a GameObject is found by name, a component is taken from the object
    /// of that name (null when there is none), a Sprite is found by name among all loaded ones, and
    /// an enum is parsed by member name. Anything else goes through ChangeType, so 3, 0.5 and True
    /// become int, float and bool.
    /// </summary>
    static object Convert(string value, Type type)
    {
        if (type == typeof(string)) return value;
        if (type == typeof(GameObject)) return Find(value);
        if (typeof(Component).IsAssignableFrom(type)) return Find(value)?.GetComponent(type);
        if (type == typeof(Sprite)) return Resources.FindObjectsOfTypeAll<Sprite>().FirstOrDefault(s => s.name == value);
        if (type.IsEnum) return Enum.Parse(type, value);
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A collection other than a string prints its items, each formatted the same way and joined by
    /// spaces, so a list of RED and BLUE prints RED BLUE.
    /// </summary>
    static string Format(object value)
    {
        if (value is Sprite sprite) return SpriteName(sprite);
        if (value is IEnumerable items && !(value is string)) return string.Join(" ", items.Cast<object>().Select(Format));
        return value == null ? "null" : value.ToString();
    }

    static string SpriteName(Sprite sprite) =>
        sprite == null ? "" : sprite.name != "" ? sprite.name : sprite.texture.width + "×" + sprite.texture.height;

    // touch A B: each object's scripts get OnTriggerEnter2D with the other's collider. A name may
    // hold spaces, so every split of the line is tried.
    static void Touch(string names)
    {
        // Splits are tried left to right, so for RedPlayerI Safe House the first split gives
        // RedPlayerI and Safe House. The first split that names two existing objects decides, even
        // when it then reports no contact.
        for (int i = names.IndexOf(' '); i > 0; i = names.IndexOf(' ', i + 1))
        {
            GameObject a = Find(names.Substring(0, i)), b = Find(names.Substring(i + 1));
            if (a == null || b == null) continue;
            Collider2D colA = a.GetComponent<Collider2D>(), colB = b.GetComponent<Collider2D>();
            if (colA && colB && colA.isActiveAndEnabled && colB.isActiveAndEnabled)
            {
                a.SendMessage("OnTriggerEnter2D", colB);
                b.SendMessage("OnTriggerEnter2D", colA);
            }
            else Console.WriteLine("No contact: " + names);
            return;
        }
        Console.WriteLine("Unknown objects: " + names);
    }

    static void Show()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        foreach (Behaviour b in Resources.FindObjectsOfTypeAll<Behaviour>().Where(b => b.isActiveAndEnabled))
        {
            if (b is Text text) Console.WriteLine(text.name + ": " + text.text);
            else if (b is Image image) Console.WriteLine(image.name + ": [" + SpriteName(image.sprite) + "]");
        }
    }
}
