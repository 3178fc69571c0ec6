/*
 * Drives the tutorial level without a player. It builds the level, runs fixed 0.02 s steps through
 * Host, and taps the exit panel, then the terminal, then the panel again. After each step it
 * prints any change to the narrator text, the task text and the active scene, and it prints every
 * centre-text message as it is posted. At the end it prints the player's last known energy.
 */
using System;
using Prime31.MessageKit;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine's part for the tutorial level. It builds the level, runs its frames
/// and taps the exit panel, the terminal and the panel again as a player would, printing what the
/// game shows.
/// </summary>
public static class Program
{
    private static Level level;
    /// <summary>
    /// Starting empty means the first text that is not blank gets printed.
    /// </summary>
    private static string narration = string.Empty;
    private static string task = string.Empty;
    private static string scene;
    private static float energy;

    public static void Main()
    {
        level = Level.Build();
        scene = SceneManager.GetActiveScene().name;
        MessageKit<string>.addObserver(Events.CenterText, text => Print("centre text", text));
        Print("scene", scene);

        Frames(12f);
        Print("tap", "exit panel");
        Host.PressMouse(level.Proceed.GetComponent<Collider>());
        Frames(3f);
        Print("tap", "terminal");
        Host.PressMouse(level.Terminal.GetComponent<Collider>());
        Frames(13f);
        Print("tap", "exit panel");
        Host.PressMouse(level.Proceed.GetComponent<Collider>());
        Frames(4f);
        Print("energy", energy.ToString("0.00"));
    }

    private static void Frames(float seconds)
    {
        // For example, 12 seconds is about 600 steps; float rounding in t can add one more.
        for (float t = 0; t < seconds; t += 0.02f)
        {
            Host.Step(0.02f);
            if (level.NarratorText.text.Trim() != narration)
            {
                narration = level.NarratorText.text.Trim();
                // Line breaks are shown as " / " so each narration stays on one printed line.
                Print("narrator", narration.Replace("\n", " / "));
            }
            if (level.TaskText.text != task)
            {
                task = level.TaskText.text;
                Print("task", task);
            }
            if (SceneManager.GetActiveScene().name != scene)
            {
                scene = SceneManager.GetActiveScene().name;
                Print("scene", scene);
            }
            // A destroyed player tests false, so energy keeps the last value it had while the
            // player lived.
            if (level.Player)
            {
                energy = level.Handler.Health.Get();
            }
        }
    }

    private static void Print(string what, string text)
    {
        // The time is right-aligned in five characters with one decimal, and the label is padded
        // to eleven characters.
        Console.WriteLine("[{0,5:0.0}s] {1,-11} {2}", Time.time, what, text);
    }
}
