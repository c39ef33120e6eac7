// The start: registers the scenes, loads the menu, then takes one command a line and runs a frame after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    const string Help = "commands: wait S | send NAME MESSAGE [N] | key KEY | drag NAME X Y | count TAG | where NAME";

    /// <summary>
    /// Scenes are registered first because LoadLevel only records a pending scene for a registered
    /// name, and the Frame after it is what actually builds the menu.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Application.LoadLevel("MenuScene");
        Host.Frame();
        Console.WriteLine(Help);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Bad numbers, unknown key names, missing words and failed lookups print the error
            // with the help text and the session goes on, with a frame still run after the line;
            // any other exception ends the program.
            try
            {
                Do(line);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine(e.Message + "\n" + Help);
            }
            Host.Frame();
        }
    }

    public static void Do(string line)
    {
        // Repeated spaces give no empty words, and a blank line has no first word, so it falls
        // through to the help text.
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (a.FirstOrDefault())
        {
            case "wait":
                Host.Run(Number(a[1]));
                break;
            case "send":
                // The optional fourth word picks which of several objects with the same name gets
                // the message, counting from 0.
                Find(a[1], a.Length > 3 ? int.Parse(a[3]) : 0).SendMessage(a[2]);
                break;
            case "key":
                Host.Key(Enum.Parse<KeyCode>(a[1]));
                break;
            case "drag":
                // The press happens at the object's own position, then the pointer sits at the
                // target for 50 drag frames (one second at 50 frames a second) before release.
                var target = Find(a[1]);
                Input.mousePosition = target.transform.position;
                target.SendMessage("OnMouseDown");
                Input.mousePosition = new Vector3(Number(a[2]), Number(a[3]));
                for (int i = 0; i < 50; i++)
                {
                    target.SendMessage("OnMouseDrag");
                    Host.Frame();
                }
                target.SendMessage("OnMouseUp");
                break;
            case "count":
                Console.WriteLine(a[1] + ": " + GameObject.FindGameObjectsWithTag(a[1]).Length);
                break;
            case "where":
                Console.WriteLine(a[1] + ": " + Find(a[1]).transform.position);
                break;
            default:
                Console.WriteLine(Help);
                break;
        }
    }

    /// <summary>
    /// Takes the n-th Transform named exactly name, counting from 0, and throws ArgumentException
    /// when there are not that many, which Main reports.
    /// </summary>
    public static GameObject Find(string name, int n = 0)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == name).ElementAtOrDefault(n)?.gameObject
            ?? throw new ArgumentException("no active object " + name + " number " + n);
    }

    /// <summary>
    /// Invariant culture makes 1.5 read as one and a half whatever the system locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
}
