using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: builds the scene, plays it at about 50 frames a second until the application quits,
/// prints each new log line and timer change, and takes one click a frame from standard input, a
/// line each. Arguments: SECONDS GOALS.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        var scene = new Scene(args.Length > 0 ? int.Parse(args[0]) : Scene.DefaultMaxTime, args.Length > 1 ? int.Parse(args[1]) : Scene.DefaultCount);
        var quit = false;
        Application.quitting += () => { quit = true; };

        var clicks = new ConcurrentQueue<string>();
        new Thread(() => { string line; while ((line = Console.ReadLine()) != null) { clicks.Enqueue(line); } }) { IsBackground = true }.Start();

        string log = "", timer = "";
        scene.Play();

        while (!quit)
        {
            if (clicks.TryDequeue(out var click)) { scene.Click(click); }
            scene.Frame();

            var text = scene.logText.text;
            if (text != log) { Console.Write(text.StartsWith(log) ? text.Substring(log.Length) : text); log = text; }
            if (scene.timerText.text != timer) { timer = scene.timerText.text; Console.WriteLine("Timer: " + timer); }

            Thread.Sleep(20);
        }
    }
}
