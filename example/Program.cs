// The host's part, as Unity's player would do it: registers the scenes, loads "_title" and plays
// frames. Each input line is one step: KeyCode names held and axis=value pairs, with an optional
// frame count (*N); what a line does not name is released. After each line one line is printed.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("_title");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Play(line);
            Console.WriteLine(Scenes.Describe());
        }
    }

    /// <summary>Plays one input line: sets what is held and the axes, then plays its frames.</summary>
    public static void Play(string line)
    {
        int frames = 1;
        Input.held.Clear();
        Input.axes.Clear();
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] pair = word.Split('=');
            if (word.StartsWith("*"))
                frames = int.Parse(word.Substring(1));
            else if (pair.Length == 2)
                Input.axes[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
            else if (Enum.TryParse(word, out KeyCode key))
                Input.held.Add(key);
            else
                Console.Error.WriteLine("unknown key: " + word);
        }
        for (int i = 0; i < frames; i++)
            Engine.Frame();
    }
}
