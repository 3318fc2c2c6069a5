/*
 * Each test plays a fresh scene, drives it with the same text clicks that Program reads, and runs
 * frames until the log shows an expected line. It then checks the log, the timer, the button
 * states, the board text or results.txt. CopyToNewFolder changes the process's working directory,
 * so results.txt is read from the folder of the latest copy. Students turns off parallel test
 * runs. The last tests call Generator, Action and Domain directly.
 */
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of shared/jobs.md, through the example's scene and clicks.
/// </summary>
public class JobTests
{
    [Fact]
    public void LoadEnablesTheRunButtonsOnlyForAnExistingScript()
    {
        var scene = Students.Play();

        scene.Click("load");
        // The missing-script message ends with a newline.
        Assert.Equal("Couldn't find bat/sh file\n", scene.logText.text);
        scene.Click("load /no/such/student.sh");
        Assert.False(scene.runTestsButton.interactable || scene.runTestButton.interactable);

        scene.Click("load " + Students.Path("echo.sh"));
        Assert.True(scene.runTestsButton.interactable && scene.runTestButton.interactable);

        // The name given back is the file name without its extension, even when a shell script is
        // copied under a .bat name.
        Assert.Equal("ab12", scene.external.Load(Students.CopyToNewFolder("echo.sh", "ab12.bat")));
    }

    [Fact]
    public void RunTestsCountsDownSaysDoneAndWritesOneResultPerRun()
    {
        var scene = Students.Play(maxTime: 1);
        var student = Students.CopyToNewFolder("echo.sh", "ab12.sh");

        // Both runs use the same folder, so the second run adds a second "ab12:0" line to
        // results.txt rather than replacing the first.
        foreach (var results in new[] { "ab12:0\n", "ab12:0\nab12:0\n" })
        {
            scene.Click("load " + student);
            scene.Click("run");
            // With maxTime 1, the timer shows "0:1" as soon as the run starts and "0:0" once it
            // ends.
            Assert.Equal("0:1", scene.timerText.text);
            Assert.False(scene.runTestsButton.interactable || scene.runTestButton.interactable);

            Students.FrameUntil(scene, "got Done!");
            Assert.Equal("0:0", scene.timerText.text);
            Assert.Contains("Sent: Done!", scene.logText.text);
            Assert.Equal(results, File.ReadAllText("results.txt"));
        }
    }

    [Fact]
    public void EachSolvedGoalCountsAndTheNextFollowsUntilCountAreSolved()
    {
        var scene = Students.Play(maxTime: 2, count: 2);
        scene.Click("load " + Students.CopyToNewFolder("ping.sh", "ping.sh"));
        scene.Click("run");

        for (int solved = 1; solved <= 2; solved++)
        {
            // Clearing the log makes each round wait for its own lines, not those of the round
            // before. The test thread is the one that called Play, so this set is allowed.
            scene.logText.text = "";
            Students.FrameUntil(scene, "Received: Move(t12)");
            // Copying the goal's red and blue cells onto the live board stands for the script
            // having solved it.
            Students.PaintGoal(scene);
            Students.FrameUntil(scene, "Sent: Solved!");
            // After the first solve, the next goal follows straight after "Sent: Solved!". After
            // the second solve, count 2 is reached and no goal follows.
            Assert.Equal(solved < 2, scene.logText.text.Contains("Sent: Solved!\nSent: " + scene.testGrid.ToString()));
        }

        Students.FrameUntil(scene, "Sent: Done!");
        // The number after the name is the solved count, 2 here.
        Assert.Equal("ping:2\n", File.ReadAllText("results.txt"));
    }

    [Fact]
    public void RunTestResetsTheBoardAndSendsOneGoalMadeOnTheTestBoard()
    {
        var scene = Students.Play();
        scene.Click("load " + Students.CopyToNewFolder("ping.sh", "ping.sh"));
        scene.grid.Set(7, SudokuSlot.Colour.Red);

        scene.Click("test");

        var goal = scene.testGrid.ToString();
        // The board text starts with At(t12) and not Red(t07), so the red paint on slot 7 was
        // cleared when the single test started.
        Assert.StartsWith("At(t12),Adj(", scene.grid.ToString());
        Assert.Contains("Sent: " + goal, scene.logText.text);
        // A single test leaves the timer empty and writes no results.txt into the new working
        // folder.
        Assert.Equal("", scene.timerText.text);

        Students.FrameUntil(scene, "Received: Move(t12)");
        Students.PaintGoal(scene);
        Students.FrameUntil(scene, "Sent: Solved!");
        Assert.EndsWith("Sent: Solved!\n", scene.logText.text);
        Assert.False(File.Exists("results.txt"));
    }

    [Fact]
    public void StudentLinesAreAnswered()
    {
        var scene = Students.Play();
        scene.Click("load " + Students.Path("answers.sh"));
        scene.Click("test");

        Students.FrameUntil(scene, "Received: Hello");
        // The reply to Move(t13) comes from t07: t07 is row 1, column 2 and t13 is row 2, column
        // 3, so they are diagonal. Move(tx) and Set(t09, green) get the same argument error.
        var expected = new[]
        {
            "Received: State", "Sent: At(t12),Adj(",
            "Received: Move(t07)", "Received: Set(t08, red)", "Received: State", "Sent: At(t07),Red(t08),Adj(",
            "Received: Move(t13)", "Sent: Action not possible",
            "Received: Move(tx)", "Sent: Error with action argument",
            "Received: Set(t09, green)", "Sent: Error with action argument",
            "Received: Goal", "Sent: " + scene.testGrid.ToString(),
            "Received: Reset", "Received: Hello", "Can't parse: Hello",
        };
        var log = scene.logText.text;
        var at = 0;
        // Each search starts where the last match was found, so the lines must appear in this
        // order, with any text between them.
        foreach (var line in expected) { at = log.IndexOf(line, at); Assert.True(at >= 0, line + " missing in order:\n" + log); }
        // The script's Reset puts the robot back on t12 with no paint.
        Assert.StartsWith("At(t12),Adj(", scene.grid.ToString());
    }

    [Fact]
    public void TheProgramsEndAndErrorStreamReachTheLog()
    {
        var scene = Students.Play();
        scene.Click("load " + Students.Path("quits.sh"));

        Students.FrameUntil(scene, "Your program exited!");
        Students.FrameUntil(scene, "oops");
        // The run buttons are disabled once the script has exited.
        Assert.False(scene.runTestsButton.interactable || scene.runTestButton.interactable);

        // The script is also run directly through Subprocess. The test waits at most 10 seconds
        // for it to exit and then checks that all 3000 of its lines can still be read afterwards.
        var process = new Subprocess(Students.Path("quits.sh"));
        var exited = false;
        process.exited += (code) => { exited = true; };
        process.Start();
        SpinWait.SpinUntil(() => exited, 10000);
        var lines = 0;
        while (process.Read() != null) { lines++; }
        Assert.Equal(3000, lines);
    }

    [Fact]
    public void TheBoardShowsLabelsRobotAndPaint()
    {
        var scene = Students.Play();
        var slots = scene.grid.slots;

        // Labels are zero-padded to two digits: slot 7 is "t07".
        Assert.Equal(Enumerable.Range(0, 25).Select(i => "t" + i.ToString("00")), slots.Select(s => s.label));
        Assert.Same(slots[12], scene.grid.WallE);
        // Only the robot's slot, 12, has a texture.
        Assert.Equal(new[] { 12 }, Enumerable.Range(0, 25).Where(i => slots[i].GetComponent<RawImage>().texture != null));

        scene.grid.Set(7, SudokuSlot.Colour.Red);
        scene.grid.Set(13, SudokuSlot.Colour.Blue);
        Assert.Equal(Color.red, slots[7].GetComponent<RawImage>().color);
        Assert.Equal(Color.blue, slots[13].GetComponent<RawImage>().color);
        Assert.Equal(Color.white, slots[12].GetComponent<RawImage>().color);
    }

    [Fact]
    public void CopyPutsTheLogOnTheClipboard()
    {
        var scene = Students.Play();
        scene.Click("load");
        scene.Frame();

        scene.Click("copy");

        Assert.Equal("Couldn't find bat/sh file\n", GUIUtility.systemCopyBuffer);
        Assert.True(scene.logText.gameObject.activeSelf);
    }

    [Fact]
    public void ExitQuitsTheApplication()
    {
        var scene = Students.Play();
        var quit = false;
        System.Action onQuit = () => { quit = true; };
        // Application.quitting is static and outlives this test, so the handler is removed after
        // the click.
        Application.quitting += onQuit;

        scene.Click("exit");

        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void GeneratorDropsShortPuzzlesAndHandsOutTheRest()
    {
        var root = new GameObject("Generators");
        var generator = root.AddComponent<Generator>();
        var empty = new GameObject("Empty", root).AddComponent<Generator>();
        // Eighty zeros plus "9" make 81 digits. The 35-character and 3-character puzzles are
        // dropped, so full is index 0, there is no index 1, and the Empty generator has nothing to
        // give.
        var full = new Generator.SudokuPuzzle { values = new string('0', 80) + "9" };
        generator.puzzles = new() { new Generator.SudokuPuzzle { values = new string('1', 35) }, full };
        empty.puzzles = new() { new Generator.SudokuPuzzle { values = "123" } };

        // This plays the Generators root alone, without a Scene; puzzles is public, so its value
        // is kept through Play.
        PlayerLoop.Play(root);

        Assert.Same(full, generator.Get(0));
        Assert.Null(generator.Get(1));
        Assert.Same(full, generator.Randomize());
        Assert.Null(empty.Randomize());
        Assert.Equal(9, full.Get()[80]);
    }

    [Fact]
    public void PlanningTypesMatchByName()
    {
        var scene = new Scene();
        var actionList = new GameObject("Actions", scene.root).AddComponent<ActionList>();
        Scene.Assign(actionList, "grid", scene.grid);
        scene.Play();
        Assert.Empty(actionList.actions);

        var action = new GameObject("Move").AddComponent<Action>();
        action.preconditions.Add(new Proposition { name = "At(t12)" });
        // This is true because At(t12) is among the given propositions; the extra Adj proposition
        // does not matter.
        Assert.True(action.Possible(new() { new Proposition { name = "Adj(t12,t07)" }, new Proposition { name = "At(t12)" } }));
        Assert.False(action.Possible(new() { new Proposition { name = "At(t07)" } }));
        Assert.Equal(new Variable("x"), new Variable("x"));

        var domain = new Domain(new Variable("x"), new() { 1, 2 });
        // The copy keeps showing both values after set(2), so a clone does not share the
        // original's values.
        var copy = domain.clone();
        Assert.Equal("x={1,2}", domain.ToString());
        // With two values left there is no single value to get, and 3 is not among the values, so
        // both calls throw ArgumentException.
        Assert.Throws<System.ArgumentException>(() => domain.getValue());
        Assert.Throws<System.ArgumentException>(() => domain.set(3));
        domain.set(2);
        Assert.Equal(2, domain.getValue());
        Assert.Equal("x={1,2}", copy.ToString());
    }
}
