using System;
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
