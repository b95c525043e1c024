// The host program: what the engine's player would do, as a console that runs the screens from typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Player
{
    /// <summary>
    /// Length of one simulated frame in seconds, so 30 frames make one second. "wait 1" runs
    /// Math.Round(1 / Step) = 30 frames.
    /// </summary>
    public const float Step = 1f / 30;
    /// <summary>
    /// Clickable objects, each mapped to its pointer-down and pointer-up handlers in that order.
    /// Click only finds objects listed here, and Show tags them "[control]". Build empties it
    /// before each screen is built, so controls from the previous screen can no longer be clicked.
    /// </summary>
    static readonly Dictionary<GameObject, Action[]> controls = new Dictionary<GameObject, Action[]>();
    /// <summary>
    /// Set by the "quit" command or by a "Quit" line reaching Application.host. It stops the frame
    /// loop in Frames and makes Command return false.
    /// </summary>
    static bool quitting;

    static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        // "scene Game" as arguments opens the Game screen; any other arguments, or none, open
        // Startscreen.
        Start(args.Length > 1 && args[0] == "scene" ? args[1] : "Startscreen");
        // One frame runs before the first command is read, so the opening screen has already had a
        // frame when it is first shown or clicked.
        Frames(1);
        string line;
        // The session ends at end of input or when a command sets quitting.
        while ((line = Console.ReadLine()) != null && Command(line)) { }
    }

    /// <summary>Registers the screens under the names that the scripts load, then opens the first one.</summary>
    public static void Start(string scene)
    {
        // Each name maps to a lambda, so every load of a screen builds its objects anew through
        // Build.
        SceneManager.scenes["Startscreen"] = () => Build(Startscreen);
        SceneManager.scenes["Choice"] = () => Build(Choice);
        SceneManager.scenes["Game"] = () => Build(GameScreen);
        SceneManager.scenes["SelectControl"] = () => Build(SelectControlScreen);
        // Every line handed to the host is echoed. A line that is exactly "Quit" sets quitting, so
        // the current Frames loop stops and Command then returns false.
        Application.host = line =>
        {
            Console.WriteLine(line);
            quitting |= line == "Quit";
        };
        // Cleared here so that a Start after an earlier quit does not end at once.
        quitting = false;
        Engine.Load(scene);
        Console.WriteLine("Screen: " + scene);
    }

    /// <summary>
    /// Btn registers into controls while the screen builds, so the clear has to come before
    /// screen() runs.
    /// </summary>
    static void Build(Action screen)
    {
        controls.Clear();
        screen();
    }

    /// <summary>Runs one typed command; false once the session ends.</summary>
    public static bool Command(string line)
    {
        // Runs of spaces give no empty words. A blank line becomes "", which falls to the help
        // text.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length == 0 ? "" : words[0])
        {
            case "click":
                Click(words[1]);
                Frames(1);
                break;
            case "press":
                // Parsed with the invariant culture, so "1.5" reads the same under any system
                // locale.
                Input.Press(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                Frames(1);
                break;
            case "release":
                Input.Release();
                Frames(1);
                break;
            case "type":
                // The text is everything after the field name, with inner spaces kept. "type Input
                // hi  there" strips "type", then "Input", and leaves "hi  there".
                Type(words[1], line.Trim().Substring(words[0].Length).Trim().Substring(words[1].Length).Trim());
                Frames(1);
                break;
            case "key":
                // Enum.Parse is case-sensitive and needs an exact KeyCode name such as Escape.
                Input.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Frames(1);
                break;
            case "wait":
                // Seconds are turned into whole frames with a floor of one. 0.5 gives round(15) =
                // 15 frames; 0.01 gives round(0.3) = 0, raised to 1.
                Frames(Math.Max(1, (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Step)));
                break;
            case "pause":
                // Pause and resume run no frame.
                Engine.Pause(true);
                break;
            case "resume":
                Engine.Pause(false);
                break;
            case "quit":
                quitting = true;
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: click NAME, type NAME TEXT, press X Y, release, key Escape, wait SECONDS, pause, resume, show, quit");
                break;
        }
        // This also covers a quit that the host callback set during a frame of this command.
        if (quitting) Engine.Quit();
        return !quitting;
    }

    /// <summary>
    /// Runs at least count frames. It keeps going while Engine.pendingScene is set, so a screen
    /// load asked for in the last frame finishes before the next command. It stops early once
    /// quitting is set. Screen changes are found by comparing the active scene name before and
    /// after each frame, so reloading the same screen prints nothing.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; (i < count || Engine.pendingScene != null) && !quitting; i++)
        {
            string before = SceneManager.GetActiveScene().name;
            Engine.Frame(Step);
            if (SceneManager.GetActiveScene().name != before) Console.WriteLine("Screen: " + SceneManager.GetActiveScene().name);
        }
    }

    /// <summary>The named control's pointer-down then pointer-up handlers, as the screen's event triggers call them.</summary>
    static void Click(string name)
    {
        // Takes the first active object with that name that is also registered, so label objects
        // that share a name with a control are never picked.
        GameObject control = Engine.ActiveObjects().FirstOrDefault(o => o.name == name && controls.ContainsKey(o));
        if (control == null)
        {
            Console.WriteLine("no active control " + name);
            return;
        }
        Button button = control.GetComponent<Button>();
        // A button that is not interactable gets neither handler.
        if (button != null && !button.interactable)
        {
            Console.WriteLine(name + " is not interactable");
            return;
        }
        // Down runs before up. Null entries are skipped, such as a button built without a down
        // action, or a rate star's down slot.
        foreach (Action handler in controls[control].Where(h => h != null)) handler();
    }

    /// <summary>The text typed into the named input field.</summary>
    static void Type(string name, string text)
    {
        // Any active object with a Text component can be typed into. The text is set directly,
        // with no interactable check.
        GameObject field = Engine.ActiveObjects().FirstOrDefault(o => o.name == name && o.GetComponent<Text>() != null);
        if (field == null) Console.WriteLine("no active input " + name);
        else field.GetComponent<Text>().text = text;
    }

    /// <summary>
    /// Prints one line per active object that has something to report or is a control. Fill, alpha,
    /// volume and scale appear only when they differ from 1.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("Screen: " + SceneManager.GetActiveScene().name);
        foreach (GameObject o in Engine.ActiveObjects())
        {
            var parts = new List<string>();
            Text text = o.GetComponent<Text>();
            // Newlines are escaped so each object stays on one console line.
            if (text != null) parts.Add("text=\"" + text.text.Replace("\n", "\\n") + "\"");
            Image image = o.GetComponent<Image>();
            if (image != null && image.sprite != null) parts.Add("sprite=" + image.sprite.name);
            // "0.##" prints 0.5 as "0.5" and 0.333 as "0.33".
            if (image != null && image.fillAmount != 1) parts.Add("fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
            if (image != null && image.color.a != 1) parts.Add("alpha=" + image.color.a.ToString("0.##", CultureInfo.InvariantCulture));
            SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
            if (sprite != null) parts.Add("alpha=" + sprite.color.a.ToString("0.##", CultureInfo.InvariantCulture));
            Button button = o.GetComponent<Button>();
            if (button != null && !button.interactable) parts.Add("interactable=False");
            foreach (AudioSource source in o.GetComponents<AudioSource>().Where(s => s.clip != null))
                parts.Add("clip=" + source.clip.name + (source.mute ? " (muted)" : "") + (source.volume != 1 ? " volume=" + source.volume.ToString("0.##", CultureInfo.InvariantCulture) : ""));
            ParticleSystem particles = o.GetComponent<ParticleSystem>();
            if (particles != null) parts.Add("startLifetime=" + particles.main.startLifetime);
            Animator animator = o.GetComponent<Animator>();
            if (animator != null && animator.currentState != null) parts.Add("state=" + animator.currentState);
            if (o.GetComponent<MeshRenderer>() != null && o.transform.localScale.x != 1) parts.Add("scale=" + o.transform.localScale.x.ToString("0.###", CultureInfo.InvariantCulture));
            // Objects with nothing to report are skipped unless they are controls, so a control
            // with no state still prints with an empty list.
            if (parts.Count == 0 && !controls.ContainsKey(o)) continue;
            Transform parent = o.transform.parent;
            // Direct children of Canvas, and root objects, print by name only, e.g. "Start". Other
            // objects get their parent's name in front, e.g. "Dialog/DialYes".
            string path = parent == null || parent.gameObject.name == "Canvas" ? o.name : parent.gameObject.name + "/" + o.name;
            Console.WriteLine("  " + path + (controls.ContainsKey(o) ? " [control]" : "") + ": " + string.Join(" ", parts));
        }
    }

    static GameObject Obj(string name, GameObject parent, string tag = null)
    {
        GameObject o = new GameObject(name);
        if (parent != null) o.transform.SetParent(parent.transform);
        if (tag != null) o.tag = tag;
        return o;
    }

    static GameObject Canvas()
    {
        GameObject canvas = Obj("Canvas", null);
        canvas.AddComponent<CanvasScaler>();
        return canvas;
    }

    /// <summary>
    /// The default empty key adds no LocalizedText, so the text stays whatever the scripts write.
    /// </summary>
    static GameObject Label(string name, GameObject parent, string key = "")
    {
        GameObject o = Obj(name, parent);
        o.AddComponent<Text>();
        if (key != "") o.AddComponent<LocalizedText>().key = key;
        return o;
    }

    /// <summary>
    /// The keys given here are the ones PrivacyLocalizator's tables hold, such as
    /// "PrivacyPolicy.Title".
    /// </summary>
    static GameObject PrivacyLabel(string name, GameObject parent, string key)
    {
        GameObject o = Obj(name, parent);
        o.AddComponent<Text>();
        o.AddComponent<PrivacyLocalizedText>().key = key;
        return o;
    }

    /// <summary>A button with an image; with a click clip it also plays it on its own AudioSource when pressed.</summary>
    static GameObject Btn(string name, GameObject parent, Sprite sprite, Action down, Action up, AudioClip click = null)
    {
        GameObject o = Obj(name, parent);
        o.AddComponent<Image>().sprite = sprite;
        o.AddComponent<Button>();
        if (click != null)
        {
            o.AddComponent<AudioSource>();
            audioClips clips = o.AddComponent<audioClips>();
            clips.aud = click;
            // PlayS is put ahead of the down action, so the clip starts before it. When down is
            // null, the combined delegate is PlayS alone.
            down = (Action)clips.PlayS + down;
        }
        // Registering the same object again replaces its handlers; RateWindow relies on this for
        // the stars.
        controls[o] = new[] { down, up };
        return o;
    }

    /// <summary>A bar with the "Count" text and "Scale" fill that BarControl writes.</summary>
    static GameObject Bar(string name, GameObject parent)
    {
        GameObject bar = Obj(name, parent);
        Obj("Count", bar).AddComponent<Text>();
        Obj("Scale", bar).AddComponent<Image>();
        return bar;
    }

    /// <summary>Blank placeholder art: every sprite and clip field of the component gets one named after the field.</summary>
    static void Art(Component component)
    {
        // GetFields() returns only public fields, so non-public Sprite or AudioClip fields are
        // left as they were. Callers run Art before passing the component's sprite fields to Btn;
        // before that, those fields have not been filled in here.
        foreach (FieldInfo field in component.GetType().GetFields())
        {
            if (field.FieldType == typeof(Sprite)) field.SetValue(component, new Sprite { name = field.Name });
            if (field.FieldType == typeof(AudioClip)) field.SetValue(component, new AudioClip { name = field.Name });
        }
    }

    /// <summary>Sets a serialized private field, as the scene file would.</summary>
    static void Set(object target, string field, object value)
    {
        // Reaches private fields by name. A misspelt name makes GetField return null, and the call
        // then throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
