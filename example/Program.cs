// The start: loads Main_Menu as the built game does, then turns typed commands into input and
// frames on the engine stand-in. README lists the commands.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Start(string playerPrefsPath, int randomSeed)
    {
        Engine.Reset(playerPrefsPath, randomSeed);
        Scenes.Register();
    }

    public static void Main()
    {
        // Typed numbers and printed positions use '.' as the decimal mark whatever the machine's
        // locale, so scripts of commands run the same everywhere.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The save file lives under the local application data folder, which is created if
        // missing. The tick count makes each run's random numbers differ.
        Start(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "TopDownShooter", "PlayerPrefs.txt"), Environment.TickCount);
        Execute("scene Main_Menu");
        string line;
        // The loop stops on "quit", at the end of input (ReadLine gives null), or once the game
        // asks to quit.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Execute(line);
        }
    }

    public static void Execute(string line)
    {
        // The line is split into at most three words, so the last one keeps its inner spaces:
        // "type PhoneNumberInput 555 1234" types "555 1234".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        try
        {
            if (!Run(words))
            {
                Console.WriteLine("Unknown command or object: " + line.Trim());
            }
        }
        catch (TargetInvocationException e)
        {
            // Reflection calls ("call", and property reads in "show") wrap what the game throws,
            // so the inner exception is the one printed.
            Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is NullReferenceException)
        {
            // Bad numbers, unknown key names, missing words and missing components print a message
            // instead of ending the host. Any other exception still escapes.
            Console.WriteLine("Cannot do: " + line.Trim());
        }
    }

    static bool Run(string[] w)
    {
        // Only active objects are found, except by "show", which also finds inactive ones. When
        // names repeat, the first object wins.
        GameObject target = w.Length > 1 ? Engine.Objects.FirstOrDefault(o => o.name == w[1] && (o.activeInHierarchy || w[0] == "show")) : null;
        switch (w[0])
        {
            case "wait":
                // Seconds are rounded to a whole number of frames. Zero or a negative time runs no
                // frame.
                for (int i = Mathf.RoundToInt(float.Parse(w[1]) / Engine.FrameLength); i > 0; i--)
                {
                    Engine.Frame();
                }
                return true;
            case "press":
                // A pressed key lasts one frame, so that frame runs at once. "hold" and "release"
                // leave time where it is.
                Engine.Press(Enum.Parse<KeyCode>(w[1]));
                Engine.Frame();
                return true;
            case "hold":
                Engine.Hold(Enum.Parse<KeyCode>(w[1]));
                return true;
            case "release":
                Engine.Release(Enum.Parse<KeyCode>(w[1]));
                return true;
            case "mouse":
                // Screen pixels map to the world through the main camera: 60 pixels a unit, (400, 300) at its centre.
                Engine.Pointer(float.Parse(w[1]), float.Parse(w[2]));
                return true;
            case "click":
                Engine.Click();
                Engine.Frame();
                return true;
            case "scene":
                // An unknown scene name gives false, so it prints as an unknown command.
                if (!Engine.HasScene(w[1]))
                {
                    return false;
                }
                SceneManager.LoadScene(w[1]);
                Engine.Frame();
                Engine.Frame();
                return true;
            case "list":
                foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
                {
                    Console.WriteLine(o.name + " " + o.transform.position);
                }
                return true;
        }
        // Every command below needs a target that was found.
        if (target == null)
        {
            return false;
        }
        switch (w[0])
        {
            case "call":
                foreach (Component c in target.GetComponents<Component>())
                {
                    // The first component, in component order, with a public parameterless method
                    // of that name is called. The others are not tried.
                    MethodInfo method = c.GetType().GetMethod(w[2], BindingFlags.Instance | BindingFlags.Public, Type.EmptyTypes);
                    if (method != null)
                    {
                        method.Invoke(c, null);
                        return true;
                    }
                }
                return false;
            case "set":
                float value = float.Parse(w[2]);
                // A Slider takes the value as it is. A dropdown gets it truncated, so 2.7 selects
                // 2.
                if (target.GetComponent<Slider>() is Slider slider)
                {
                    slider.value = value;
                }
                else
                {
                    target.GetComponent<TMP_Dropdown>().value = (int)value;
                }
                return true;
            case "type":
                foreach (char ch in w[2])
                {
                    target.GetComponent<TMP_InputField>().Type(ch);
                }
                return true;
            case "show":
                Console.WriteLine(target.name + " active=" + target.activeInHierarchy + " position=" + target.transform.position);
                // Transform and the members declared on Component and Object are left out, so only
                // the game's own state prints.
                foreach (Component c in target.GetComponents<Component>().Where(c => !(c is Transform)))
                {
                    var state = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.DeclaringType != typeof(Component)).Select(f => f.Name + "=" + Show(f.GetValue(c)))
                        .Concat(c.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object)).Select(p => p.Name + "=" + Show(p.GetValue(c))));
                    Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", state));
                }
                return true;
        }
        return false;
    }

    static string Show(object value)
    {
        // Unity objects print by name. A destroyed one compares equal to null and prints "null".
        if (value is UnityEngine.Object o)
        {
            return o == null ? "null" : o.name;
        }
        // Strings are kept as text even though they are enumerable. Other collections print their
        // items, each through Show.
        if (value is IEnumerable list && !(value is string))
        {
            return "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]";
        }
        return value == null ? "null" : value.ToString();
    }
}
