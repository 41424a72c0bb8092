using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using TMPro;

/// <summary>
/// The start: does Unity's part for the game's scripts on the stand-in engine. It loads the first
/// scene, runs the frames and takes the player's input as one typed command a line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        // Unity keeps PlayerPrefs between runs of a game; here they live in the user's home folder.
        PlayerPrefs.UseFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".nightshift-prefs"));
        // --mobile runs the game as a phone build does, --demo as the demo build; a scene name may follow.
        Application.isMobilePlatform = args.Contains("--mobile");
        Scenes.demo = args.Contains("--demo");
        Engine.LoadFirstScene(args.FirstOrDefault(a => !a.StartsWith("--")) ?? "MainMenu");

        string line;
        while (!Application.quitCalled && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length > 0 && !Run(words))
                {
                    Console.WriteLine("unknown command or object: " + line);
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is TargetInvocationException)
            {
                Console.WriteLine("unknown command or object: " + line);
            }
        }
    }

    public static bool Run(string[] words)
    {
        GameObject target = words.Length > 1 ? Engine.Find(words[1]) : null;
        switch (words[0])
        {
            case "wait":
                Engine.Advance(float.Parse(words[1], CultureInfo.InvariantCulture));
                return true;
            case "press":
                Engine.PressKey(Enum.Parse<KeyCode>(words[1], true));
                return true;
            case "hold":
                Engine.HoldKey(Enum.Parse<KeyCode>(words[1], true), float.Parse(words[2], CultureInfo.InvariantCulture));
                return true;
            case "click":
                // A hidden object can't be clicked.
                if (target != null && target.activeInHierarchy)
                {
                    target.SendMessage("OnMouseDown");
                }
                return target != null;
            case "button":
                // A hidden button can't be pressed either.
                if (target != null && target.activeInHierarchy)
                {
                    return PressButton(target, words[2], string.Join(" ", words.Skip(3)));
                }
                return target != null;
            case "select":
                TMP_Dropdown dropdown = target?.GetComponent<TMP_Dropdown>();
                if (dropdown != null)
                {
                    dropdown.value = int.Parse(words[2]);
                }
                return dropdown != null;
            case "type":
                TMP_InputField field = target?.GetComponent<TMP_InputField>();
                if (field == null)
                {
                    return false;
                }
                foreach (char ch in string.Join(" ", words.Skip(2)))
                {
                    string text = field.text;
                    int pos = text.Length;
                    if (field.inputValidator == null)
                    {
                        text += ch;
                    }
                    else
                    {
                        field.inputValidator.Validate(ref text, ref pos, ch);
                    }
                    field.text = text;
                }
                Console.WriteLine(target.name + ": " + field.text);
                return true;
        }
        return false;
    }

    // What a UI button's On Click does: the public method of the script it targets, one of the
    // button's own, else its nearest parent's, else the first in the scene that has it.
    static bool PressButton(GameObject target, string methodName, string argument)
    {
        List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            scripts.AddRange(t.gameObject.GetComponents<MonoBehaviour>());
        }
        foreach (MonoBehaviour script in scripts.Concat(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()))
        {
            MethodInfo method = script.GetType().GetMethod(methodName);
            if (method != null)
            {
                ParameterInfo[] parameters = method.GetParameters();
                method.Invoke(script, parameters.Length == 0 ? null : new[] { Argument(script, parameters[0].ParameterType, argument) });
                return true;
            }
        }
        return false;
    }

    // Text turned into the parameter's type; a clip is one of the script's own by name.
    static object Argument(MonoBehaviour script, Type type, string argument)
    {
        if (type == typeof(AudioClip))
        {
            return script.GetType().GetFields().Select(f => f.GetValue(script)).OfType<AudioClip[]>().SelectMany(c => c).FirstOrDefault(c => c.name == argument)
                ?? throw new ArgumentException("no clip " + argument);
        }
        return Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
    }
}
