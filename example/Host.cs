// The host: does the engine's part of loading the viewer's scene, drives its frames with a fixed
// step of game time and turns typed commands into the input that the engine and TouchScript would
// deliver. Output is the scripts' log and what `show` prints.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// Seconds of game time that every frame advances. `wait` turns seconds into frames with it, so
    /// `wait 1` runs 1 / 0.02 = 50 frames.
    /// </summary>
    public const float Step = 0.02f;
    /// <summary>
    /// The screen point where every simulated pointer starts: the middle of the 1920 by 1080 canvas
    /// that Scene builds. Pinch and middrag also centre their movement on it.
    /// </summary>
    static readonly Vector2 Center = new Vector2(960, 540);

    // Each command: how many numbers it takes from the end of its line (the rest is an object's
    // name) and whether it needs that object.
    static readonly Dictionary<string, (int numbers, bool needsObject)> Commands = new Dictionary<string, (int, bool)>
    {
        // `key` takes no number and needs no object, but its key name sits where an object name
        // would. `hover` and `show` take an object only optionally. For example, "drag Button
        // Select 30 -10" takes 30 and -10 as the numbers and "Button Select" as the object, so
        // names with spaces work.
        ["wait"] = (1, false), ["click"] = (0, true), ["slider"] = (1, true), ["tap"] = (0, true), ["press"] = (0, true),
        ["release"] = (0, true), ["drag"] = (2, true), ["flick"] = (2, true), ["pinch"] = (1, true), ["hover"] = (0, false),
        ["wheel"] = (1, false), ["middrag"] = (2, false), ["key"] = (0, false), ["show"] = (0, false),
    };

    /// <summary>
    /// Kept so that callers can reach any object by name, including inactive ones that
    /// GameObject.Find would not return.
    /// </summary>
    public readonly Scene scene;

    /// <summary>
    /// The data path is set before the scene is built, and Engine.Loaded comes only after every
    /// object exists. One frame then runs, so the first command meets a scene that has already had
    /// a frame.
    /// </summary>
    public Host(string dataPath, bool useStandardLanguageFile = false, bool showLangSelectAtStartup = true)
    {
        Engine.Reset();
        Application.dataPath = dataPath;
        scene = new Scene(dataPath, useStandardLanguageFile, showLangSelectAtStartup);
        Engine.Loaded();
        Frame();
    }

    /// <summary>Arguments: the data folder (default: data), and the LanguageManager settings
    /// UseStandardLanguageFile=true|false and ShowLangSelectAtStartup=true|false.</summary>
    public static void Main(string[] args)
    {
        // Any argument that is not one of the two settings becomes the data path, and the last one
        // wins. bool.Parse accepts only true or false, in any letter case, and throws on anything
        // else.
        string dataPath = "data";
        bool useStandardLanguageFile = false, showLangSelectAtStartup = true;
        foreach (string arg in args)
        {
            string[] setting = arg.Split('=');
            if (setting[0] == "UseStandardLanguageFile") useStandardLanguageFile = bool.Parse(setting[1]);
            else if (setting[0] == "ShowLangSelectAtStartup") showLangSelectAtStartup = bool.Parse(setting[1]);
            else dataPath = arg;
        }
        // The data path is made absolute before it is handed on. Commands are then read until
        // input ends or a script requests quit.
        var host = new Host(Path.GetFullPath(dataPath), useStandardLanguageFile, showLangSelectAtStartup);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) host.Execute(line);
    }

    /// <summary>Runs one command line; each runs at least one frame.</summary>
    public void Execute(string line)
    {
        // Runs of spaces count as one separator. A blank line returns before any frame runs.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // The frame count is remembered so that commands running no frame of their own still get
        // exactly one at the end. These are click, slider, press, release, hover, key, show, and
        // every error message.
        int frame = Engine.frameCount;
        // Besides the command word, a line needs the command's numbers plus one word for the
        // object if one is required. "drag 10 20" has 2 words after the command and drag needs 3,
        // so it prints usage.
        if (!Commands.TryGetValue(words[0], out var command)) Console.WriteLine("unknown command: " + words[0]);
        else if (words.Length - 1 < command.numbers + (command.needsObject ? 1 : 0))
            Console.WriteLine("usage: " + words[0] + (command.needsObject ? " OBJECT" : "") + " and " + command.numbers + " number(s)");
        else
        {
            // The numbers are the last `count` words, parsed with the invariant culture so that
            // "0.5" reads the same on every locale. If several fail, the last bad one is reported.
            int count = command.numbers;
            var n = new float[count];
            string wrong = null;
            for (int i = 0; i < count; i++)
                if (!float.TryParse(words[words.Length - count + i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]))
                    wrong = words[words.Length - count + i];
            if (wrong != null) Console.WriteLine("not a number: " + wrong);
            else
            {
                // The object name is whatever lies between the command and its numbers, rejoined
                // with single spaces, or "" when nothing is there. An exception from a script is
                // logged and does not stop the command loop.
                try { Run(words[0], string.Join(" ", words, 1, words.Length - 1 - count), n); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
        // Runs a frame when nothing above advanced the frame count, so queued input such as a key
        // or a press is processed.
        if (Engine.frameCount == frame) Frame();
    }

    void Run(string command, string name, float[] n)
    {
        // An empty name leaves target null, which hover and show accept as meaning no object. For
        // `key` the name is a key, not an object, so no lookup is made.
        GameObject target = null;
        if (name != "" && command != "key" && (target = GameObject.Find(name)) == null)
        {
            Console.WriteLine("no live object named " + name);
            return;
        }
        switch (command)
        {
            case "wait":
                // The frame count is rounded and at least 1. `wait 0.05` gives 2.5, which
                // Math.Round takes to the even 2. `wait 0` still runs one frame.
                for (int i = Math.Max(1, (int)Math.Round(n[0] / Step)); i > 0; i--) Frame();
                break;
            case "click":
                // Calls the button's listeners directly, with no pointer involved, so no gesture
                // on the button sees it.
                if (target.GetComponent<Button>() is Button button) button.onClick.Invoke();
                else Console.WriteLine(name + " is not a button");
                break;
            case "slider":
                if (target.GetComponent<Slider>() is Slider slider) slider.value = n[0];
                else Console.WriteLine(name + " is not a slider");
                break;
            // Down, one frame, a move to the same point, then up. That is 0 px and 0.02 s, inside
            // TapGesture's limits of 20 px and 0.5 s.
            case "tap": Stroke(target, new Vector2(0, 0), 1); break;
            // Pointer 0 stays down between `press` and `release`. `release` needs an object name
            // but lifts pointer 0 at Center whatever the object.
            case "press": Pointer.Down(target, 0, Center); break;
            case "release": Pointer.Up(0, Center); break;
            // Drag spans 50 frames (1 s), so `drag 100 0` moves 2 px a frame and passes
            // PanGesture's 5 px threshold on the third move. Flick spans 5 frames, exactly
            // FlickGesture's 0.1 s, so the whole distance counts toward its 50 px minimum. A
            // drag's last 0.1 s covers only 10 px of `drag 100 0`.
            case "drag": Stroke(target, new Vector2(n[0], n[1]), 50); break;
            case "flick": Stroke(target, new Vector2(n[0], n[1]), 5); break;
            // Two pointers start 200 px apart. Each frame, the distance from Center to each
            // pointer moves a tenth of the way from 100 to 100 × n. For `pinch 2`, frame 5 gives
            // 100 × (1 + 1 × 5 / 10) = 150 and frame 10 gives 200. n below 1 pinches in, and 0
            // brings both pointers to Center.
            case "pinch":
                Pointer.Down(target, 0, Center - new Vector2(100, 0));
                Pointer.Down(target, 1, Center + new Vector2(100, 0));
                var spread = new Vector2(0, 0);
                for (int i = 1; i <= 10; i++)
                {
                    Frame();
                    spread = new Vector2(100 * (1 + (n[0] - 1) * i / 10), 0);
                    Pointer.Move(0, Center - spread);
                    Pointer.Move(1, Center + spread);
                }
                // Both pointers lift where the last frame left them.
                Pointer.Up(0, Center - spread);
                Pointer.Up(1, Center + spread);
                break;
            case "hover": Pointer.Hover(target, Center); break;
            case "wheel":
                // Runs one frame per unit of |n|, each with a scroll of 0.1 in n's direction. A
                // fraction rounds up: `wheel -2.5` gives three frames of -0.1.
                for (int i = 0; i < Math.Abs(n[0]); i++)
                {
                    Input.scrollWheel = Math.Sign(n[0]) * 0.1f;
                    Frame();
                }
                break;
            case "middrag":
                // Button 2 goes down at Center for one frame. Twenty-five frames then move the
                // mouse in equal steps to Center plus the offset, and a last frame sees the button
                // up, 27 frames in all.
                Input.mousePosition = Center;
                Input.mouseButtonsDown.Add(2);
                Frame();
                for (int i = 1; i <= 25; i++)
                {
                    Input.mousePosition = Center + new Vector2(n[0], n[1]) * (i / 25f);
                    Frame();
                }
                Input.mouseButtonsUp.Add(2);
                Frame();
                break;
            case "key":
                // The name is matched against KeyCode ignoring case, so `key escape` works.
                if (Enum.TryParse(name, true, out KeyCode key)) Input.keysDown.Add(key);
                else Console.WriteLine("unknown key: " + name);
                break;
            case "show":
                // With no name, every root object is printed; with a name, only that object's
                // subtree.
                foreach (GameObject go in target == null ? Engine.Roots() : new[] { target }) Show(go, "");
                break;
        }
    }

    void Frame() => Engine.Frame(Step);

    /// <summary>A pointer goes down on the object, moves by the distance over that many frames and
    /// goes up.</summary>
    void Stroke(GameObject target, Vector2 distance, int frames)
    {
        // Pointer 0 moves a further i / frames of the distance after each frame, so the last move
        // and the lift both land exactly on Center plus the distance.
        Pointer.Down(target, 0, Center);
        for (int i = 1; i <= frames; i++)
        {
            Frame();
            Pointer.Move(0, Center + distance * ((float)i / frames));
        }
        Pointer.Up(0, Center + distance);
    }

    /// <summary>The screen: the live objects under go with their pose, texts and their colours,
    /// textures and texture offsets.</summary>
    static void Show(GameObject go, string indent)
    {
        // Returning here also skips every child, so an inactive object hides its whole subtree.
        if (!go.activeInHierarchy) return;
        Transform t = go.transform;
        // Position and rotation are world values, while scale is local.
        var line = new StringBuilder(indent + go.name + " pos " + t.position + " rot " + t.eulerAngles + " scale " + t.localScale);
        if (go.GetComponent<Text>() is Text text) line.Append(" text \"" + text.text + "\" color " + text.color);
        if (go.GetComponent<TextMesh>() is TextMesh mesh) line.Append(" text \"" + mesh.text + "\"");
        // Prints "none" when the image has no texture. Playing or stopped is added only for a
        // MovieTexture, such as the info box video.
        if (go.GetComponent<RawImage>() is RawImage image)
            line.Append(" texture " + (image.texture ? image.texture.name : "none") +
                (image.texture is MovieTexture movie ? (movie.isPlaying ? " (playing)" : " (stopped)") : ""));
        // The offset is printed only when it is not zero, so strips and displays that have
        // scrolled stand out.
        if (go.GetComponent<Renderer>() is Renderer r && r.material.mainTextureOffset.magnitude > 0)
            line.Append(" offset " + r.material.mainTextureOffset);
        if (go.GetComponent<Slider>() is Slider slider) line.Append(" value " + slider.value);
        Console.WriteLine(line);
        // Each level of children is indented by two more spaces.
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i).gameObject, indent + "  ");
    }
}
