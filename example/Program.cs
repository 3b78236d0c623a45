// The start (example/): registers the scenes with the engine stand-in, loads build index 0 and
// runs frames while it reads typed commands from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// The same text follows unknown-command and missing-argument errors.
    /// </summary>
    public const string Help =
        "commands: wait S | press KEY | hold KEY | release KEY | mouse DX DY [SCROLL] | click PATH [left|right] | "
        + "hover PATH | hover - | type PATH TEXT | send PATH METHOD [ARG] | screen | quit";

    /// <summary>A fresh engine with the game's scenes, at the title.</summary>
    public static void Start()
    {
        // Reset comes first, so Register adds the scenes to a fresh engine. Index 0 is the title.
        Engine.Reset();
        Layout.Register();
        Engine.Load(0);
    }

    /// <summary>The first name as GameObject.Find finds it, the rest as Transform.Find.</summary>
    public static GameObject Find(string path)
    {
        // For "GameManager/PlayerHealthCanvas/BagPanel", GameObject.Find gets GameManager, and
        // Transform.Find resolves "PlayerHealthCanvas/BagPanel". A miss at either stage gives
        // null.
        string[] parts = path.Split('/');
        GameObject go = GameObject.Find(parts[0]);
        Transform t = go == null ? null : parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts.Skip(1)));
        return t == null ? null : t.gameObject;
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Runs one command; false once the game is over.</summary>
    public static bool Execute(string line)
    {
        // Blank lines do nothing. Runs of spaces count as one separator.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        // rest rejoins the words with single spaces, so multi-word key names arrive intact.
        string rest = string.Join(" ", words.Skip(1));
        try
        {
            switch (words[0])
            {
                case "wait":
                    Engine.Run(Number(words[1]));
                    break;
                case "press":
                case "hold":
                case "release":
                    if (!Input.KeyNames.Contains(rest)) throw new ArgumentException($"no key named \"{rest}\"");
                    // hold and release only change key state, so one frame is stepped to let the
                    // game see it.
                    if (words[0] == "press") Engine.Press(rest);
                    else
                    {
                        if (words[0] == "hold") Engine.KeyDown(rest);
                        else Engine.KeyUp(rest);
                        Engine.Step();
                    }
                    break;
                case "mouse":
                    // Both axes are set before a single frame is stepped. Scroll is optional.
                    Engine.Axis("Mouse X", Number(words[1]));
                    Engine.Axis("Mouse Y", Number(words[2]));
                    if (words.Length > 3) Engine.Axis("Mouse ScrollWheel", Number(words[3]));
                    Engine.Step();
                    break;
                case "click":
                    // Any second word other than "right" means button 0.
                    Engine.Click(Target(words[1]), words.Length > 2 && words[2] == "right" ? 1 : 0);
                    break;
                case "hover":
                    Engine.Hover(Target(words[1]));
                    break;
                case "type":
                    // Everything after the path becomes the text, joined by single spaces.
                    Target(words[1]).GetComponent<InputField>().text = string.Join(" ", words.Skip(2));
                    break;
                case "send":
                    // Without a fourth word, the message is sent with a null argument.
                    Target(words[1]).SendMessage(words[2], words.Length > 3 ? Argument(words[3]) : null);
                    break;
                case "screen":
                    Engine.Output.Write(Engine.Describe());
                    break;
                case "quit":
                    return false;
                default:
                    throw new ArgumentException("unknown command; " + Help);
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException || e is NullReferenceException)
        {
            // Only these four exception types are reported, and the loop then continues. Any other
            // exception propagates out.
            Engine.Output.WriteLine("error: " + (e is IndexOutOfRangeException ? "missing argument; " + Help : e is NullReferenceException ? "no such field there" : e.Message));
        }
        // This also ends the loop once the game itself asks to quit.
        return !Engine.QuitRequested;
    }

    static GameObject Target(string path)
    {
        if (path == "-") return null;
        return Find(path) ?? throw new ArgumentException($"nothing at {path}");
    }

    static object Argument(string s)
    {
        // "true" becomes a bool, and "3" becomes the float 3. Anything else stays a string.
        if (bool.TryParse(s, out bool b)) return b;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        return s;
    }
}

public static class Program
{
    public static void Main()
    {
        Host.Start();
        Console.WriteLine("scene 01_Start. " + Host.Help);
        string line;
        // The loop stops at end of input or when Execute returns false.
        while ((line = Console.ReadLine()) != null && Host.Execute(line)) { }
    }
}
