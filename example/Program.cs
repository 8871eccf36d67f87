/*
 * Runs the level from the console: Main queues scene 0, steps the engine, prints the state, then
 * reads commands until input ends or Application.isPlaying turns false. Play turns one line into
 * held keys or a click and runs frames, and Show prints each active object's position and a few
 * visible traits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        ["left"] = KeyCode.LeftArrow,
        ["right"] = KeyCode.RightArrow,
        ["space"] = KeyCode.Space,
        ["w"] = KeyCode.W,
        ["esc"] = KeyCode.Escape
    };

    public static void Main()
    {
        SceneManager.builders.Add(Level.Build);
        SceneManager.LoadScene(0);
        // The first frame ends by building the level, and the second calls Start on its new
        // scripts.
        Engine.Run(2);
        Show();
        string line;
        while (Application.isPlaying && (line = Console.ReadLine()) != null)
        {
            Play(line);
            Show();
        }
    }

    public static void Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        // Exactly two words starting with click go to Level.Click; otherwise each word is a key, a
        // frame count (the last number wins) or wait, so "right 10" holds RightArrow for 10
        // frames.
        if (words.Length == 2 && words[0] == "click")
        {
            Level.Click(words[1]);
        }
        else
        {
            foreach (string word in words)
            {
                if (keys.TryGetValue(word, out KeyCode key))
                {
                    Input.Press(key);
                }
                else if (int.TryParse(word, out int count))
                {
                    frames = count;
                }
                else if (word != "wait")
                {
                    Console.WriteLine("unknown: " + word);
                }
            }
        }
        Engine.Run(frames);
        // Keys are held only for this command's frames, and the engine clears the
        // pressed-this-frame set after every frame, so GetKeyDown is true on the first frame only.
        Input.held.Clear();
    }

    static void Show()
    {
        foreach (GameObject thing in Engine.objects.Where(o => o.activeSelf))
        {
            string line = thing.name + " " + thing.transform.position;
            foreach (Component component in thing.components)
            {
                line += component switch
                {
                    Text text => " \"" + text.text + "\"",
                    SpriteRenderer renderer => (renderer.sprite == null ? "" : " " + renderer.sprite.name) + (renderer.flipX ? " flipX" : ""),
                    Animator animator => string.Concat(animator.parameters.Where(p => p.Value).Select(p => " " + p.Key)),
                    Saw saw => $" {saw.transform.angle % 360:0}°",
                    _ => ""
                };
            }
            Console.WriteLine(line);
        }
        Console.WriteLine();
    }
}
