using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The console host: loads MainMenu, then runs one command a line from standard input or from the
/// file given as the argument, printing each command's result or error.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register();
        // MainMenu loads first; its first frame runs the Start methods before the player can do anything.
        Engine.LoadScene("MainMenu");
        Engine.Frame();
        var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        for (string line; !Engine.HasQuit && (line = input.ReadLine()) != null;)
        {
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Console.Write(Run(line.Trim())); }
            catch (Exception e) { Console.WriteLine("error: " + (e is TargetInvocationException t ? t.InnerException : e).Message); }
        }
        return 0;
    }

    /// <summary>Runs one command and returns what it prints.</summary>
    public static string Run(string line)
    {
        var parts = line.Split(' ', 2);
        string arg = parts.Length > 1 ? parts[1] : "";
        switch (parts[0])
        {
            case "scene": Engine.LoadScene(arg); return "";
            case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); return "";
            case "key": Engine.PressKey(Enum.Parse<KeyCode>(arg)); Engine.Frame(); return "";
            case "show": return Show(arg);
            case "quit": Engine.Quit(); return "";
            case "click": return Click(arg);
            case "type": return SetWidget(arg, w => ((InputField)w).text = Rest(arg));
            case "slide": return SetWidget(arg, w => ((Slider)w).value = float.Parse(Rest(arg), CultureInfo.InvariantCulture));
            case "move":
                var m = arg.Split(' ');
                Find(m[0]).transform.position = new Vector3(float.Parse(m[1], CultureInfo.InvariantCulture), float.Parse(m[2], CultureInfo.InvariantCulture), 0);
                return "";
            case "hit":
                var h = arg.Split(' ');
                var target = Find(h[1]);
                var box = new GameObject("hit " + h[0]) { tag = h[0] };
                box.transform.position = target.transform.position;
                box.AddComponent<BoxCollider2D>().isTrigger = true;
                Engine.Frame();
                box.SetActive(false);
                return "";
            default: throw new ArgumentException("unknown command " + parts[0]);
        }
    }

    static string Rest(string arg) { var p = arg.Split(' ', 2); return p.Length > 1 ? p[1] : ""; }

    /// <summary>TYPE or TYPE#N: the N-th live instance of a script of that type, in scene order.</summary>
    static Component Find(string address)
    {
        var p = address.Split('#');
        int n = p.Length > 1 ? int.Parse(p[1]) : 0;
        var found = Engine.Objects.SelectMany(o => o.GetComponents<Component>()).Where(c => c.GetType().Name == p[0]).ToList();
        if (n >= found.Count) throw new ArgumentException("no " + address);
        return found[n];
    }

    static string Click(string arg)
    {
        var p = arg.Split(' ', 2);
        int dot = p[0].LastIndexOf('.');
        var target = Find(p[0].Substring(0, dot));
        var method = target.GetType().GetMethod(p[0].Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance);
        if (method == null) throw new ArgumentException("no method " + p[0]);
        // A button that a player could not press: the script's field named like the method, or "btn" and the method.
        foreach (var f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            if (string.Equals(f.Name, method.Name, StringComparison.OrdinalIgnoreCase) || string.Equals(f.Name, "btn" + method.Name, StringComparison.OrdinalIgnoreCase))
            {
                var go = Scenes.ObjectOf(f.GetValue(target));
                if (go != null && !go.activeInHierarchy) return "refused: " + f.Name + " is hidden\n";
                if (go != null && go.GetComponent<Button>() is Button b && !b.interactable) return "refused: " + f.Name + " is off\n";
            }
        object[] args = method.GetParameters().Select(x => (object)(x.ParameterType == typeof(int) ? int.Parse(p[1]) : p.Length > 1 ? p[1] : null)).ToArray();
        method.Invoke(target, args);
        Engine.Frame(); // the frame that draws what the click changed
        return "";
    }

    /// <summary>TYPE[#N].FIELD[#I] VALUE: a widget named by a script's field, or the I-th of a list field.</summary>
    static string SetWidget(string arg, Action<Component> set)
    {
        var address = arg.Split(' ')[0];
        int dot = address.IndexOf('.');
        var target = Find(address.Substring(0, dot));
        var f = address.Substring(dot + 1).Split('#');
        var value = target.GetType().GetField(f[0]).GetValue(target);
        set((Component)(value is IList list ? list[int.Parse(f[1])] : value));
        return "";
    }

    /// <summary>What a player would see: each active object's path with its text, sprite, slider value,
    /// button and sound state, and the scripts on it as click addresses them; an object that a script's
    /// field names though it holds none of these, by its path alone.</summary>
    public static string Show(string filter)
    {
        var counts = new System.Collections.Generic.Dictionary<string, int>();
        var named = new System.Collections.Generic.HashSet<GameObject>();
        foreach (var script in Engine.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()))
            foreach (var value in script.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Select(f => f.GetValue(script)))
                foreach (var v in value is IList list ? list.Cast<object>() : new[] { value })
                    if (Scenes.ObjectOf(v) is GameObject g) named.Add(g);
        var sb = new System.Text.StringBuilder();
        foreach (var go in Engine.Objects.ToList())
        {
            var parts = go.GetComponents<Component>().Select(c =>
            {
                string type = c.GetType().Name;
                counts[type] = counts.TryGetValue(type, out var n) ? n + 1 : 1;
                switch (c)
                {
                    case Text t: return "\"" + t.text + "\"";
                    case Image i: return "image " + (i.sprite == null ? "none" : i.sprite.name) + (i.fillAmount < 1 ? " fill " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "");
                    case Slider s: return "slider " + s.value.ToString(CultureInfo.InvariantCulture) + "/" + s.maxValue.ToString(CultureInfo.InvariantCulture);
                    case Button b: return b.interactable ? "button" : "button (off)";
                    case InputField f: return "input \"" + f.text + "\"";
                    case AudioSource a: return a.mute ? "sound muted" : "sound on";
                    case Spine.Unity.SkeletonAnimation a: return "[" + type + "#" + (counts[type] - 1) + "] " + a.AnimationName + " x " + a.transform.position.x.ToString("0.0", CultureInfo.InvariantCulture);
                    case MonoBehaviour _: return "[" + type + "#" + (counts[type] - 1) + "]";
                    default: return null;
                }
            }).Where(x => x != null).ToList();
            if (!go.activeInHierarchy || (parts.Count == 0 && !named.Contains(go))) continue;
            string path = go.name;
            for (var t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
            string row = parts.Count == 0 ? path : path + ": " + string.Join(" ", parts);
            if (row.Contains(filter)) sb.AppendLine(row);
        }
        return sb.ToString();
    }
}
