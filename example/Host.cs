/*
 * Runs a text-driven session against the engine. The constructor registers the scenes, records
 * scene loads, loads the start scene, runs one frame and prints the starting state. Do parses a
 * line and lets Execute dispatch it to a built-in command or a reflective Type.Method call; errors
 * are printed with a "? " prefix. Report runs after every line, success or failure. It compares
 * active states and visible looks with the snapshots kept from the previous report, prints the
 * differences, then replaces the snapshots.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for a player: loads the start scene, runs frames, turns typed commands
/// into taps and contacts, and prints what each one changed on screen.
/// </summary>
public class Host
{
    private readonly TextWriter output;
    /// <summary>
    /// Filled by the sceneLoaded handler between reports and emptied by each Report.
    /// </summary>
    private readonly List<string> loaded = new List<string>();
    /// <summary>
    /// Each object's activeInHierarchy as of the last Report.
    /// </summary>
    private Dictionary<GameObject, bool> shown = new Dictionary<GameObject, bool>();
    /// <summary>
    /// The last text, sprite name or angle seen per component, as of the last Report.
    /// </summary>
    private Dictionary<Component, string> looks = new Dictionary<Component, string>();

    public Host(TextWriter output)
    {
        this.output = output;
        // Scenes are registered before the first load.
        Scenes.Register();
        // Hooked before LoadScene so the start scene's name is in the first report.
        SceneManager.sceneLoaded += (Scene scene, LoadSceneMode mode) => loaded.Add(scene.name);
        SceneManager.LoadScene("SceneStart");
        // Because shown is still empty, the first Report lists every active object whose parent is
        // active or absent.
        Engine.Frame();
        Report();
    }

    /// <summary>Every command but wait takes one frame, so what it asks for at the frame's end is done.</summary>
    public void Do(string line)
    {
        // Empty entries are dropped, so repeated spaces are harmless.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            Execute(words);
        }
        catch (Exception exception)
        {
            // Tap's method.Invoke wraps thrown exceptions in a TargetInvocationException, so the
            // inner message is the useful one.
            output.WriteLine("? " + (exception.InnerException ?? exception).Message);
        }
        // Reporting after a failure still prints any partial changes.
        Report();
    }

    private void Execute(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                // Returns early, so wait skips the single frame that other commands add.
                Engine.Run(Number(words[1]));
                return;
            case "show":
            case "hide":
                Find(words[1]).SetActive(words[0] == "show");
                break;
            case "enter":
            case "exit":
                // Each of the two named objects receives the message with the other's Collider2D.
                Contact(words, words[0] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", game_object => game_object.GetComponent<Collider2D>());
                break;
            case "stay":
                // One collision with a single contact at the first object's position; both objects
                // receive this same instance.
                Collision2D collision = new Collision2D { contacts = new[] { new ContactPoint2D { point = Find(words[1]).transform.position } } };
                Contact(words, "OnCollisionStay2D", game_object => collision);
                break;
            case "move":
                Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), 0f);
                break;
            case "drag":
                // Takes the first IDragHandler on a live object, active ones first. It must also
                // implement IPointerDownHandler, or the cast throws and the error is printed.
                IDragHandler area = Live().Select(game_object => game_object.GetComponent<IDragHandler>()).First(handler => handler != null);
                ((IPointerDownHandler)area).OnPointerDown(new PointerEventData());
                area.OnDrag(new PointerEventData { position = new Vector2(Number(words[1]), Number(words[2])) });
                break;
            case "pause":
                // True then false in one command, as if the app left and returned.
                Engine.Broadcast(false, "OnApplicationPause", true);
                Engine.Broadcast(false, "OnApplicationPause", false);
                break;
            case "quit":
                Application.Quit();
                return;
            default:
                // Any other first word is read as Type.Method.
                Tap(words);
                break;
        }
        // One frame per command lets its requested effects finish before Report.
        Engine.Frame();
    }

    /// <summary>Type.Method args: the method on the live component of that type, or a value set on it.</summary>
    private void Tap(string[] words)
    {
        // "Slider.value" splits into {"Slider", "value"}. A word with no dot fails on names[1].
        string[] names = words[0].Split('.');
        // Matches the short type name. The first match among live objects, active first, wins.
        Component component = Live().SelectMany(game_object => game_object.GetComponents<Component>())
            .FirstOrDefault(candidate => candidate.GetType().Name == names[0]) ?? throw new ArgumentException("no " + names[0]);
        // An overload is chosen only when its parameter count equals the words after the command;
        // among equals, the first returned wins.
        MethodInfo method = component.GetType().GetMethods()
            .FirstOrDefault(info => info.Name == names[1] && info.GetParameters().Length == words.Length - 1);
        if (method != null)
        {
            method.Invoke(component, method.GetParameters().Select((parameter, index) => Argument(parameter.ParameterType, words[index + 1])).ToArray());
            return;
        }
        // Fallback: "Slider.value 0.5" has no one-argument method named value, so the property is
        // set to 0.5 from words[1].
        PropertyInfo property = component.GetType().GetProperty(names[1]) ?? throw new ArgumentException("no " + words[0]);
        property.SetValue(component, Argument(property.PropertyType, words[1]));
    }

    /// <summary>
    /// Names resolve to objects, or to a component on the named object (possibly null). Anything
    /// else is converted with the invariant culture, so "0.5" always reads as a half.
    /// </summary>
    private static object Argument(Type type, string word)
    {
        if (type == typeof(GameObject))
        {
            return Find(word);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            return Find(word).GetComponent(type);
        }
        return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }

    private static void Contact(string[] words, string message, Func<GameObject, object> report)
    {
        GameObject first = Find(words[1]);
        GameObject second = Find(words[2]);
        first.SendMessage(message, report(second));
        second.SendMessage(message, report(first));
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>Active objects first, so a name or type finds what is on screen before what is hidden.</summary>
    private static IEnumerable<GameObject> Live()
    {
        // OrderBy is stable and false sorts first, so active objects lead and engine order is kept
        // within each group.
        return Engine.all_objects.OrderBy(game_object => !game_object.activeInHierarchy).ToArray();
    }

    public static GameObject Find(string name)
    {
        // With duplicate names the active one is found first.
        return Live().FirstOrDefault(game_object => game_object.name == name) ?? throw new ArgumentException("no " + name);
    }

    /// <summary>Prints the scenes loaded, the tops of what was shown or hidden, texts and sprites changed, addresses opened.</summary>
    private void Report()
    {
        // Snapshot of every object, hidden ones included, so the hidden check can compare.
        Dictionary<GameObject, bool> now_shown = Engine.all_objects.ToDictionary(game_object => game_object, game_object => game_object.activeInHierarchy);
        Dictionary<Component, string> now_looks = new Dictionary<Component, string>();
        // Only active objects give looks. A component that is hidden and then shown again counts
        // as newly seen.
        foreach (GameObject game_object in Engine.all_objects.Where(game_object => game_object.activeInHierarchy))
        {
            foreach (Component component in game_object.GetComponents<Component>())
            {
                // The look is the text, the sprite name, or a RectTransform's z rotation as signed
                // whole degrees; z 350 gives -10°.
                string look = component is Text text ? text.text : component is Image image ? image.sprite?.name
                    : component is RectTransform needle ? Mathf.Round(needle.localEulerAngles.z > 180f ? needle.localEulerAngles.z - 360f : needle.localEulerAngles.z) + "°"
                    : (component as SpriteRenderer)?.sprite?.name;
                // Null or empty looks are not stored, such as an Image with no sprite or an empty
                // text.
                if (!string.IsNullOrEmpty(look))
                {
                    now_looks[component] = look;
                }
            }
        }

        foreach (string scene in loaded)
        {
            output.WriteLine("scene " + scene);
        }
        loaded.Clear();
        // Prints only the top of each newly shown subtree. A panel shown with its children lists
        // just the panel, because the children's parent was not active before.
        Line("shown", now_shown.Where(pair => pair.Value && !Was(shown, pair.Key) && Was(shown, pair.Key.transform.parent?.gameObject, true)).Select(pair => pair.Key.name));
        // Prints only the top of each newly hidden subtree. Objects missing from the new snapshot
        // are not reported.
        Line("hidden", shown.Where(pair => pair.Value && now_shown.ContainsKey(pair.Key) && !now_shown[pair.Key] && Was(now_shown, pair.Key.transform.parent?.gameObject, true)).Select(pair => pair.Key.name));
        foreach (KeyValuePair<Component, string> pair in now_looks)
        {
            bool was_seen = looks.TryGetValue(pair.Key, out string before);
            // Renderers of the world and turned needles print only a change; texts and UI images also when they appear.
            if (before != pair.Value && (was_seen || pair.Key is Text || pair.Key is Image))
            {
                // Texts print as "name: text", rotations as "name turned -10°", sprites as "name =
                // sprite".
                output.WriteLine(pair.Key.name + (pair.Key is Text ? ": " : pair.Key is RectTransform ? " turned " : " = ") + pair.Value);
            }
        }
        foreach (string url in Application.opened_urls)
        {
            output.WriteLine("open " + url);
        }
        Application.opened_urls.Clear();
        // Both snapshots are replaced so the next report compares against this one.
        shown = now_shown;
        looks = now_looks;
    }

    private static bool Was(Dictionary<GameObject, bool> states, GameObject game_object, bool no_parent = false)
    {
        // no_parent decides the result for a null object. Callers pass true for parents so root
        // objects count as having an active parent.
        return game_object == null ? no_parent : states.TryGetValue(game_object, out bool state) && state;
    }

    private void Line(string label, IEnumerable<string> names)
    {
        string list = string.Join(", ", names);
        if (list.Length > 0)
        {
            output.WriteLine(label + " " + list);
        }
    }
}
