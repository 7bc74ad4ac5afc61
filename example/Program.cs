/*
 * Runs the game as a text console. Main loads the Main Menu scene and prints it, then reads one
 * command a line until standard input ends or the application quits. Run turns a command into a
 * button click or a set of held keys, advances the engine by whole frames and returns Screen's
 * text. Keys are released again at the end of each command, so each press or hold starts with the
 * keys newly down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: loads the Main Menu, then plays one command a line from standard input and prints the screen after each.
/// </summary>
public static class Program
{
    private const string Usage = "write one of: click NAME | press KEY... | hold KEY... N | wait N  (KEY: W A S D E Space LeftShift Escape Mouse0; N: frames, 50 a second)";
    private static bool quit;

    public static void Main()
    {
        // Quit buttons reach Application.Quit, which only raises this event; the loop then stops
        // after printing that command's screen.
        Application.quitting += () => quit = true;
        Scenes.Load("Main Menu");
        Console.WriteLine(Screen());
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    public static string Run(string line)                       //Plays one command, gives the screen after it
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault();
        if (command == "click")
        {
            // The name may contain spaces, so every word after "click" is joined back together;
            // the first shown button with that exact name wins.
            Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == string.Join(" ", words.Skip(1)));
            if (button == null)
            {
                return "no button of that name is shown; " + Usage;
            }
            button.clicked = true;
            // One frame is enough: Button.Update sees the flag in that frame and calls onClick.
            Engine.Frame();
            return Screen();
        }
        // A press runs one frame. For hold and wait the last word is the frame count, e.g. "hold W
        // D 25" holds W and D for 25 frames, half a second.
        int frames = 1;
        bool counted = command == "hold" || command == "wait";
        // Rejects a missing, non-numeric or negative count for hold and wait, and any other
        // command word; an empty line gives a null command and ends here too.
        if (counted && !(int.TryParse(words.Last(), out frames) && frames >= 0) || command != "press" && !counted)
        {
            return Usage;
        }
        var keys = new List<KeyCode>();
        // Skips the command word, and for hold and wait also drops the trailing count.
        foreach (string word in words.Skip(1).Take(words.Length - (counted ? 2 : 1)))
        {
            // IsDefined rejects numeric text such as "3", which TryParse would accept as an
            // undefined KeyCode.
            if (!Enum.TryParse(word, true, out KeyCode key) || !Enum.IsDefined(key))
            {
                return Usage;
            }
            keys.Add(key);
        }
        // A wait must name no keys; a press or hold must name at least one.
        if ((command == "wait") != (keys.Count == 0))
        {
            return Usage;
        }
        Input.SetKeys(keys.ToArray());
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
        // Releasing all keys makes a key named again in the next command count as newly down.
        Input.SetKeys();
        return Screen();
    }

    public static string Screen()                               //The scene as text: texts, buttons, bars, and the bodies with their places
    {
        // Invariant formatting keeps a decimal point whatever the culture, e.g. "Game  1.00 s".
        var screen = new StringBuilder(FormattableString.Invariant($"{SceneManager.GetActiveScene().name}  {Time.time:F2} s"));
        foreach (GameObject shown in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
        {
            if (shown.GetComponent<TextMeshProUGUI>() != null)
            {
                screen.Append("\n  " + shown.GetComponent<TextMeshProUGUI>().text);
            }
            if (shown.GetComponent<Button>() != null)
            {
                screen.Append("\n  [" + shown.name + "]");
            }
            // A bar whose parent has a Rigidbody belongs to a body and is printed on that body's
            // line below.
            if (shown.GetComponent<Slider>() != null && shown.transform.parent?.GetComponent<Rigidbody>() == null)
            {
                screen.Append("\n  " + Bar(shown));
            }
            // Bodies and trigger boxes, such as power-ups, are printed with their world position
            // and any bars beneath them.
            if (shown.GetComponent<Rigidbody>() != null || shown.GetComponent<Collider>()?.isTrigger == true)
            {
                screen.Append("\n  " + shown.name + " " + shown.transform.position);
                foreach (Slider bar in UnityEngine.Object.FindObjectsOfType<Slider>().Where(s => s.transform.parent == shown.transform))
                {
                    screen.Append(" " + Bar(bar.gameObject));
                }
            }
        }
        return screen.ToString();
    }

    private static string Bar(GameObject bar)
    {
        Slider slider = bar.GetComponent<Slider>();
        // Needs an Image beside the Slider; prints e.g. "Health Bar 3/5" followed by the fill
        // colour.
        return FormattableString.Invariant($"{bar.name} {slider.value}/{slider.maxValue} {bar.GetComponent<Image>().color}");
    }
}
