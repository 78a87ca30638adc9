// The start: it does the engine's part for the game's scripts. It builds the boot scene, plays
// frames and reads one command a line from standard input, echoing it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Run(Console.In);
    }

    /// <summary>
    /// Registers every scene and prefab builder before loading "Loader", so the boot scene is found
    /// by name. Then it reads lines until input ends or the engine reports a quit request.
    /// Engine.Quit runs in both cases.
    /// </summary>
    public static void Run(TextReader input)
    {
        Scenes.Register();
        Engine.LoadScene("Loader");
        string line;
        // The quit flag is tested before ReadLine, so once a quit is requested no further line is
        // consumed.
        while (!Engine.quitRequested && (line = input.ReadLine()) != null)
        {
            // The line is echoed untrimmed, before it runs, so the transcript shows each command
            // above its own output.
            Console.WriteLine("> " + line);
            Command(line.Trim());
        }
        Engine.Quit();
    }

    /// <summary>
    /// Objects with the name that are inactive in the hierarchy are skipped, so a button on a
    /// hidden panel does not match; with no match the result is null.
    /// </summary>
    static GameObject Active(string name) => Engine.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // The argument is the rest of the line after the first word, trimmed, so names with spaces
        // stay whole: "click Level (1)" gives "Level (1)". This expects the line already trimmed,
        // as Run passes it.
        string arg = line.Length > words[0].Length ? line.Substring(words[0].Length).Trim() : "";
        switch (words[0])
        {
            case "wait":
                // The invariant culture makes "2.5" parse with a dot whatever the machine's
                // locale.
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    Console.WriteLine("wait takes seconds, such as: wait 2.5");
                    return;
                }
                // Frames to run are seconds over Time.deltaTime, rounded: with a deltaTime of
                // 0.02, "wait 2.5" runs 125 frames. Zero or negative seconds run none, and a quit
                // request stops the loop early.
                for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Engine.quitRequested; i++)
                    Engine.Frame();
                return;
            case "click":
                Button button = Active(arg)?.GetComponent<Button>();
                // The Unity bool test makes both a missing object and one without a Button report
                // as not shown.
                if (!button)
                    Console.WriteLine("No button " + arg + " is shown");
                else if (!button.interactable)
                    Console.WriteLine(arg + " is locked");
                else
                    button.onClick.Invoke();
                // A frame runs even when the click failed, so every click advances the game by one
                // frame.
                Engine.Frame();
                return;
            case "key":
                // On a name that does not parse, every KeyCode name is listed and no frame runs.
                if (!Enum.TryParse(arg, out KeyCode key))
                {
                    Console.WriteLine("Keys: " + string.Join(", ", Enum.GetNames(typeof(KeyCode))));
                    return;
                }
                Input.Press(key);
                Engine.Frame();
                return;
            case "tap":
                GameObject target = arg == "" ? null : Active(arg);
                if (arg != "" && !target)
                    Console.WriteLine("No object " + arg + " is shown");
                // With no name, or a name not shown, the touch lands at the world origin.
                Input.Touch(target ? target.transform.position : Vector3.zero);
                Engine.Frame();
                return;
            case "screen":
                Screen();
                return;
            case "push":
                // Each word after "push" splits at its first '=': "push a=1 b" gives {a: "1", b:
                // ""}. A key given twice makes ToDictionary throw.
                OneSignal.Deliver("", words.Skip(1).Select(w => w.Split('=', 2)).ToDictionary(p => p[0], p => (object)(p.Length > 1 ? p[1] : "")));
                Engine.Frame();
                return;
            case "video":
                if (arg != "on" && arg != "off" && arg != "close")
                {
                    Console.WriteLine("video takes on, off or close");
                    return;
                }
                // "on" and "close" both make a video available, and "close" also marks it as
                // closed before its end. No frame runs here.
                AppodealAds.Unity.Api.Appodeal.SetVideoAvailable(arg != "off");
                AppodealAds.Unity.Api.Appodeal.closedBeforeEnd = arg == "close";
                return;
            case "quit":
                Application.Quit();
                return;
            default:
                Console.WriteLine("Commands: wait S, click NAME, key KEY, tap [NAME], screen, push key=value ..., video on|off|close, quit");
                return;
        }
    }

    /// <summary>
    /// The active UI, top to bottom: each Text with its text, each Button, the map's labels and points,
    /// and each mesh and trail in the world with its place and colour.
    /// </summary>
    static void Screen()
    {
        Console.WriteLine("--- screen");
        // Objects are listed in Engine.All order. The path shows only the direct parent, enough to
        // tell apart same-named children such as each level's TextLevel.
        foreach (GameObject go in Engine.All().Where(g => g.activeInHierarchy))
        {
            string path = go.transform.parent ? go.transform.parent.name + "/" + go.name : go.name;
            if (go.GetComponent<Text>() is Text text && text.enabled)
                Console.WriteLine($"Text {go.name}: {text.text.Replace("\n", " / ")}");
            if (go.GetComponent<Button>() is Button button && button.enabled)
                Console.WriteLine($"Button {go.name}" + (button.interactable ? "" : " (locked)"));
            // TextMesh is tested before MeshRenderer because a label carries both, as a level's
            // TextLevel does. It prints once, as a Label.
            if (go.GetComponent<TextMesh>() is TextMesh mesh)
                Console.WriteLine($"Label {path}: {mesh.text}");
            else if (go.GetComponent<MeshRenderer>() is MeshRenderer meshRenderer)
                Console.WriteLine($"Mesh {path} at {go.transform.position}: {meshRenderer.material.color}");
            if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
                Console.WriteLine($"Sprite {path}: {sprite.color}");
            if (go.GetComponent<TrailRenderer>() is TrailRenderer trail)
                Console.WriteLine($"Trail {path} at {go.transform.position}: {trail.material.color}");
        }
        Console.WriteLine("---");
    }
}
