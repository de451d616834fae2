/*
 * Drives the game from text commands. Run resets the engine, registers both scenes and loads the
 * Menu, then reads one line at a time until the input ends, a line says quit or the game sets
 * QuitRequested. Each line is split into words and passed to Execute, which sets input, clicks
 * buttons, fills fields or calls methods through reflection. Any exception a command throws is
 * logged, and the loop goes on to the next line.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads the menu, then plays the commands read from the input, a frame of 1/30 s
/// after each command that acts.
/// </summary>
public static class Host
{
    private const float Frame = 1f / 30f;

    public static void Main()
    {
        Run(Console.In);
    }

    public static void Run(TextReader input)
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(0);
        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null && line.Trim() != "quit")
        {
            line = line.Trim();
            // For type, everything after the object name stays one word, so typed text may hold
            // spaces; other commands split into at most four words, so the last word of send keeps
            // any spaces.
            string[] w = line.Split(' ', line.StartsWith("type") ? 3 : 4);
            try
            {
                Execute(w);
            }
            catch (Exception e)
            {
                // A method called through reflection in Send has its exception wrapped, so the
                // inner exception is the cause that gets logged.
                Exception cause = e is TargetInvocationException ? e.InnerException : e;
                Debug.LogError(cause.GetType().Name + ": " + cause.Message);
            }
        }
    }

    private static void Execute(string[] w)
    {
        switch (w[0])
        {
            case "wait":
                // This steps round(seconds × 30) frames, so wait 0.5 gives 15. It returns here, so
                // no extra frame follows.
                Engine.Run(Number(w[1]), Frame);
                return;
            case "show":
                // Only Text components on active objects are listed, and show returns without
                // stepping a frame.
                foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
                {
                    Console.WriteLine(text.name + ": " + text.text);
                }
                return;
            case "axis":
                Input.SetAxis(w[1], Number(w[2]));
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0f);
                if (w.Length > 3)
                {
                    Input.PressMouse(w[3] == "down");
                }
                break;
            case "click":
                Button button = Find(w[1]).GetComponent<Button>();
                if (button.interactable)
                {
                    button.onClick.Invoke();
                }
                break;
            case "type":
                Find(w[1]).GetComponent<InputField>().text = w.Length > 2 ? w[2] : "";
                break;
            case "send":
                Send(Find(w[1]), w[2], w.Length > 3 ? w[3] : null);
                break;
            default:
                Console.WriteLine("Unknown command: " + string.Join(" ", w));
                return;
        }
        Engine.Step(Frame);
    }

    /// <summary>
    /// Calls the public method of that name on a component of the object, as an inspector-wired
    /// event does; ARG is read as the parameter's type.
    /// </summary>
    private static void Send(GameObject target, string method, string arg)
    {
        int count = arg == null ? 0 : 1;
        foreach (Component c in target.GetComponents<Component>())
        {
            // Components are searched in the order they were added, and the first method with that
            // name wins. It must take one parameter when an argument is given and none otherwise;
            // overloads with the same count are not told apart.
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
            if (m != null)
            {
                m.Invoke(c, count == 0 ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
                return;
            }
        }
        Console.WriteLine("No method " + method + " on " + target.name);
    }

    private static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The active object NAME; NAME#N is the N-th of that name, for clones that share one.
    /// </summary>
    private static GameObject Find(string name)
    {
        string[] p = name.Split('#');
        // Skip(n − 1) means Enemy#2 picks the second active Transform named Enemy, in the order
        // objects were made. A value of #0 or below acts as #1.
        int n = p.Length > 1 ? int.Parse(p[1], CultureInfo.InvariantCulture) : 1;
        Transform t = UnityEngine.Object.FindObjectsOfType<Transform>().Where(x => x.name == p[0]).Skip(n - 1).FirstOrDefault();
        if (t == null)
        {
            throw new ArgumentException("no active object " + name);
        }
        return t.gameObject;
    }
}
