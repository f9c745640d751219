using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts the game at scene 0 and reads one command a line: tap X Y, wait S, look, quit.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.LoadScene(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            if (words[0] == "look" && words.Length == 1)
                Console.WriteLine(Host.Look());
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                Host.RunSeconds(seconds);
            else if (words[0] == "tap" && words.Length == 3
                && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
                Tap(x, y);
            else
                Console.WriteLine("commands: tap X Y (screen pixels, origin bottom left, 720 x 1280) | wait S | look | quit");
        }
        // The player leaves the app.
        Host.SendFocus(false);
    }

    /// <summary>The button goes down for one frame and up the next, then half a second of frames runs.</summary>
    public static void Tap(float x, float y)
    {
        Host.Press(x, y);
        Host.Release();
        Host.RunSeconds(0.5f);
    }
}
