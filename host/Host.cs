// The host plays Unity's part: it builds each scene from code, runs the frames and takes a player's
// input as typed commands, one a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static partial class Scenes
{
    public static readonly Dictionary<string, Action> all = new Dictionary<string, Action>
    {
        ["MainMenu"] = MainMenuScene,
        ["Game"] = GameScene,
        ["Night"] = NightScene,
        ["FreeRoam"] = FreeRoamScene,
        ["Drift"] = DriftScene,
        ["Traffic"] = TrafficScene,
    };

    public static void Build(string name)
    {
        if (all.TryGetValue(name, out var build)) Engine.Build(build);
        else Console.WriteLine("no scene " + name);
    }
}

public static class Host
{
    public static void Start()
    {
        var data = Environment.GetEnvironmentVariable("CARGAME_DATA");
        if (!string.IsNullOrEmpty(data)) Application.persistentDataPath = data;
        Engine.Reset();
        Engine.sceneBuilder = Scenes.Build;
        Engine.LoadScene("MainMenu");
        Engine.Frame(FrameTime);
    }

    static float FrameTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);

    /// <summary>Runs one command, then a frame; returns what it printed.</summary>
    public static string Run(string line)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            Execute(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static void Execute(string[] a)
    {
        if (a.Length == 0) return;
        string rest = string.Join(" ", a.Skip(2));
        switch (a[0])
        {
            case "load":
                Engine.LoadScene(a[1]);
                Console.WriteLine("loaded " + a[1]);
                break;
            case "click":
                var button = FindButton(string.Join(" ", a.Skip(1)));
                button.onClick.Invoke();
                Console.WriteLine("clicked " + button.name);
                break;
            case "press":
                foreach (var h in Find(a[1]).GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData());
                Console.WriteLine("pressed " + a[1]);
                break;
            case "release":
                foreach (var h in Find(a[1]).GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData());
                Console.WriteLine("released " + a[1]);
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(a[1], true));
                Console.WriteLine("key " + a[1]);
                break;
            case "type":
                Find(a[1]).GetComponent<InputField>().text = rest;
                Console.WriteLine($"typed '{rest}' in {a[1]}");
                break;
            case "slide":
                Find(a[1]).GetComponent<Slider>().value = Number(a[2]);
                Console.WriteLine($"{a[1]} at {a[2]}");
                break;
            case "drag":
                foreach (var h in Handlers<IDragHandler>()) h.OnDrag(new PointerEventData { delta = new Vector2(Number(a[1]), Number(a[2])) });
                Console.WriteLine($"dragging by {a[1]}, {a[2]}");
                break;
            case "enddrag":
                foreach (var h in Handlers<IEndDragHandler>()) h.OnEndDrag(new PointerEventData());
                Console.WriteLine("drag ended");
                break;
            case "tilt":
                Input.acceleration = new Vector3(Number(a[1]), 0, 0);
                Console.WriteLine("tilted to " + a[1]);
                break;
            case "enter":
            case "exit":
                Contact(Find(a[1]), Find(a[2]), a[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", go => Collider(go));
                Console.WriteLine($"{a[2]} {a[0]}s {a[1]}");
                break;
            case "hit":
                Contact(Find(a[1]), Find(a[2]), "OnCollisionEnter", go => new Collision(go));
                Console.WriteLine($"{a[1]} hits {a[2]}");
                break;
            case "set":
                Set(Find(a[1]), a[2], string.Join(" ", a.Skip(3)));
                Console.WriteLine($"{a[1]} {a[2]} = {string.Join(" ", a.Skip(3))}");
                break;
            case "wait":
                for (float t = Number(a[1]); t > 1e-4f && !Engine.quitRequested; t -= FrameTime) Engine.Frame(FrameTime);
                Console.WriteLine("waited " + a[1] + " s");
                return;
            case "show":
                if (a.Length == 1) foreach (var root in Engine.Live().Where(g => g.transform.parent == null && g.activeSelf)) Tree(root, "");
                else Show(Find(a[1]));
                return;
            case "quit":
                Application.Quit();
                return;
            default:
                Console.WriteLine("unknown command " + a[0] + "; commands: load click press release key type slide drag enddrag tilt enter exit hit set wait show quit");
                return;
        }
        Engine.Frame(FrameTime);
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static IEnumerable<T> Handlers<T>() => Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToList();

    static string Plain(GameObject go) => go.name.EndsWith("(Clone)") ? go.name[..^7] : go.name;

    /// <summary>An active object by its name (a copy's too, without "(Clone)"), by a path ending "Parent/Name", or a button by its label.</summary>
    public static GameObject Find(string name)
    {
        var found = Engine.Live().Where(g => g.activeInHierarchy && Path(g).EndsWith("/" + name)).ToList();
        return found.Count > 0 ? found.Last() : FindButton(name).gameObject;
    }

    static string Path(GameObject go) => (go.transform.parent == null ? "" : Path(go.transform.parent.gameObject)) + "/" + Plain(go);

    static Button FindButton(string name)
    {
        var buttons = Handlers<Button>();
        return buttons.LastOrDefault(b => Path(b.gameObject).EndsWith("/" + name))
            ?? buttons.FirstOrDefault(b => b.GetComponentInChildren<Text>()?.text == name)
            ?? throw new ArgumentException("no active object or button " + name);
    }

    static Collider Collider(GameObject go) => go.GetComponent<Collider>() ?? go.AddComponent<BoxCollider>();

    static void Contact(GameObject a, GameObject b, string message, Func<GameObject, object> with)
    {
        a.SendMessage(message, with(b));
        b.SendMessage(message, with(a));
    }

    /// <summary>Sets Component.field (or Component.array.field, on every element) from text.</summary>
    static void Set(GameObject go, string path, string value)
    {
        var parts = path.Split('.');
        object target = go.GetComponents<Component>().First(c => c.GetType().Name == parts[0]);
        IEnumerable<object> targets = new[] { target };
        foreach (var member in parts.Skip(1).SkipLast(1))
            targets = targets.SelectMany(t => Get(t, member) is IEnumerable list && !(list is string) ? list.Cast<object>() : new[] { Get(t, member) }).ToList();
        foreach (var t in targets)
        {
            var f = t.GetType().GetField(parts[^1]);
            if (f != null) f.SetValue(t, Parse(value, f.FieldType));
            else t.GetType().GetProperty(parts[^1]).SetValue(t, Parse(value, t.GetType().GetProperty(parts[^1]).PropertyType));
        }
    }

    static object Get(object t, string member) =>
        t.GetType().GetField(member)?.GetValue(t) ?? t.GetType().GetProperty(member).GetValue(t);

    static object Parse(string s, Type type)
    {
        if (type == typeof(Vector3))
        {
            var v = s.Split(',').Select(Number).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        if (type.IsEnum) return Enum.Parse(type, s, true);
        return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
    }

    static void Tree(GameObject go, string indent)
    {
        var text = go.GetComponent<Text>()?.text ?? go.GetComponent<TMPro.TextMeshPro>()?.text;
        Console.WriteLine(indent + go.name + (string.IsNullOrEmpty(text) ? "" : $" \"{text}\""));
        for (int i = 0; i < go.transform.childCount; i++)
            if (go.transform.GetChild(i).gameObject.activeSelf) Tree(go.transform.GetChild(i).gameObject, indent + "  ");
    }

    static void Show(GameObject go)
    {
        var t = go.transform;
        Console.WriteLine($"{go.name} at {t.position} turned {t.eulerAngles} scaled {t.localScale}");
        foreach (var c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            var sb = new StringBuilder(c.GetType().Name + ":");
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public))
                sb.Append($" {f.Name}={Describe(f.GetValue(c))}");
            foreach (var p in c.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(p => p.GetIndexParameters().Length == 0))
                sb.Append($" {p.Name}={Describe(p.GetValue(c))}");
            Console.WriteLine("  " + sb);
        }
    }

    static string Describe(object v) => v switch
    {
        null => "null",
        Object o => o ? o.name : "null",
        string s => $"\"{s}\"",
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Take(13).Select(Describe)) + "]",
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => v.ToString()
    };
}
