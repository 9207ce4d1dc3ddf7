// The example plays the engine's part: it registers the scenes, starts in the main menu, feeds the
// typed commands to the scripts as keys and button clicks, and prints the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    public static void Main(string[] args)
    {
        // The optional first argument seeds Random so a run can be repeated; a non-numeric one
        // makes int.Parse throw before anything starts.
        Start(args.Length > 0 ? int.Parse(args[0]) : (int?)null);
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null) Do(line);
    }

    /// <summary>A fresh engine in the main menu; a seed makes the run repeatable.</summary>
    public static void Start(int? seed = null)
    {
        Engine.Reset();
        if (seed != null) UnityEngine.Random.InitState(seed.Value);
        // The loader is registered before use because SceneManager builds every later LoadScene
        // through it; the menu is built directly, so it exists before the first frame.
        SceneManager.loader = new Scenes().Load;
        SceneManager.loader("menu");
    }

    /// <summary>One typed command.</summary>
    public static void Do(string line)
    {
        // Repeated spaces give no empty words, so a blank line does nothing.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        string rest = string.Join(" ", w.Skip(1));
        switch (w[0])
        {
            case "wait":
                // Seconds become whole frames of 0.02: wait 1 plays 50.
                Engine.Run(Number(w[1]));
                break;
            case "hold":
                // Words between the command and the last are key names, the last is seconds: hold
                // w a 0.5 holds W and A for 25 frames.
                KeyCode[] keys = w.Skip(1).SkipLast(1).Select(Input.Key).ToArray();
                foreach (KeyCode k in keys) Input.Press(k);
                Engine.Run(Number(w.Last()));
                foreach (KeyCode k in keys) Input.Release(k);
                // This frame reports the release through GetKeyUp; the step after the switch draws
                // the result.
                Engine.Step();
                break;
            case "tap":
                // Input compares held keys with the previous frame's, so the first step sees
                // GetKeyDown and the second GetKeyUp.
                Input.Press(Input.Key(w[1]));
                Engine.Step();
                Input.Release(Input.Key(w[1]));
                Engine.Step();
                break;
            case "click":
                Click(w[1]);
                break;
            case "scroll":
                // Sets the first Scrollbar among the scene objects, active or not, and plays no
                // frame; with none at all, First throws.
                Engine.sceneObjects.Select(g => g.GetComponent<Scrollbar>()).First(s => s != null).value = Number(w[1]);
                break;
            case "axis":
                // Axis names can hold spaces, as in Mouse X, so every word but the last forms the
                // name; the value stays until set again or the engine is reset.
                Input.SetAxis(string.Join(" ", w.Skip(1).SkipLast(1)), Number(w.Last()));
                break;
            case "show":
                Console.Write(Show());
                break;
            default:
                Console.WriteLine("? " + line + " (wait, hold, tap, click, scroll, axis, show)");
                break;
        }
        // A key or a click ends with the frame that draws its result.
        if (w[0] == "hold" || w[0] == "tap" || w[0] == "click") Engine.Step();
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>A UI button: the public method of the active, enabled component of that type.</summary>
    static void Click(string target)
    {
        string[] tm = target.Split('.');
        // Matches the type's short name; only the first enabled component on an active object is
        // used.
        MonoBehaviour c = Engine.sceneObjects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<MonoBehaviour>())
           .FirstOrDefault(b => b.enabled && b.GetType().Name == tm[0]);
        if (c == null) Console.WriteLine("no button " + target);
        else
        {
            // Only public methods are found; an exception thrown by the button is unwrapped and
            // printed like a script error, and the run goes on.
            try { c.GetType().GetMethod(tm[1]).Invoke(c, null); }
            catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
        }
    }

    /// <summary>The screen as text: the open UI, the ship and each tagged object.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        foreach (GameObject canvas in Engine.sceneObjects.Where(g => g.name == "Canvas" && g.activeInHierarchy))
            Tree(sb, canvas.transform, "");
        GameObject ship = GameObject.Find("Jugador");
        if (ship != null)
        {
            Jugador j = ship.GetComponent<Jugador>();
            // Names of the thruster objects active right now; Hangar creates them all inactive.
            var lit = new[] { j.avan, j.avanb, j.avanc, j.reve, j.girIz, j.girDer }.Where(t => t.activeSelf).Select(t => t.name);
            // Heading is eulerAngles.y, from 0 up to 360, rounded to whole degrees.
            sb.AppendLine($"ship {ship.transform.position} heading {ship.transform.rotation.eulerAngles.y:0} thrusters: {string.Join(" ", lit)}");
        }
        foreach (GameObject g in Engine.sceneObjects.Where(g => g.tag != "Untagged" && g.tag != "Jugador" && g.activeInHierarchy))
            sb.AppendLine($"{g.tag} {g.name} {g.transform.position}");
        return sb.ToString();
    }

    /// <summary>
    /// Depth first, two more spaces per level; an inactive child is skipped with all that lies
    /// under it, since the check comes before the recursion.
    /// </summary>
    static void Tree(StringBuilder sb, Transform t, string indent)
    {
        foreach (Transform c in t)
        {
            if (!c.gameObject.activeSelf) continue;
            sb.Append(indent + c.gameObject.name);
            Text text = c.GetComponent<Text>();
            Image image = c.GetComponent<Image>();
            Animation anim = c.GetComponent<Animation>();
            Scrollbar bar = c.GetComponent<Scrollbar>();
            if (bar != null) sb.Append($": {bar.value:0.00}");
            if (text != null) sb.Append($": \"{text.text}\" ({text.color})");
            if (image != null) sb.Append($": fill {image.fillAmount:0.00} ({image.color})");
            if (anim != null && anim.played != null) sb.Append($" [{anim.played}]");
            sb.AppendLine();
            Tree(sb, c, indent + "  ");
        }
    }
}
