using System;
using System.IO;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene and finds the student scripts beside the tests.
/// </summary>
public static class Students
{
    public static string Path(string name) { return System.IO.Path.Combine(AppContext.BaseDirectory, "students", name); }

    public static Scene Play(int maxTime = Scene.DefaultMaxTime, int count = Scene.DefaultCount)
    {
        var scene = new Scene(maxTime, count);
        scene.Play();
        return scene;
    }

    /// <summary>
    /// Copies a student script into a new folder, under another name, and works there, where
    /// results.txt is written.
    /// </summary>
    public static string CopyToNewFolder(string name, string newName)
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        Directory.SetCurrentDirectory(folder);
        File.Copy(Path(name), System.IO.Path.Combine(folder, newName));
        return System.IO.Path.Combine(folder, newName);
    }

    /// <summary>
    /// Paints the live board's cells as the goal on the test board paints them.
    /// </summary>
    public static void PaintGoal(Scene scene)
    {
        for (int i = 0; i < 25; i++)
        {
            var value = scene.testGrid.slots[i].value;
            if (value == SudokuSlot.Colour.Red || value == SudokuSlot.Colour.Blue) { scene.grid.slots[i].value = value; }
        }
    }

    /// <summary>
    /// Runs frames, as the engine would, until the log holds the text.
    /// </summary>
    public static void FrameUntil(Scene scene, string text, double seconds = 10)
    {
        var end = DateTime.Now.AddSeconds(seconds);

        while (!scene.logText.text.Contains(text))
        {
            Assert.True(DateTime.Now < end, "Log never showed '" + text + "':\n" + scene.logText.text);
            scene.Frame();
            Thread.Sleep(20);
        }
    }
}
