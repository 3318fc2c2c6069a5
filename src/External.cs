/*
 * Tests an external program on grid-painting goals. RunNext resets the grid, builds a random goal
 * on testGrid and writes it to the program. FixedUpdate runs queued callbacks on the main thread
 * and then reads one output line per step, treating "Move" and "Set" lines as actions on the grid
 * and other lines as State, Goal or Reset questions. When a goal is met it writes "Solved!", and
 * during a timed RunTests run it sends the next goal. The Timer coroutine counts maxTime seconds
 * down, then writes "Done!" and hands the solved count to testsCompleted. RunNext writes to
 * process, so Load must have created a process first.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class External : MonoBehaviour
{
    [SerializeField] private int count;
    [SerializeField] private int maxTime;
    [SerializeField] private Solution solution;

    [SerializeField] private SudokuGrid grid;
    [SerializeField] private SudokuGrid testGrid;

    [SerializeField] private Text timerText;
    [SerializeField] private Log    log;

    private Subprocess process;
    private ConcurrentQueue<System.Action> events = new ConcurrentQueue<System.Action>();

    public Action<int> testsCompleted;

    public System.Action processExited;

    /// <summary>
    /// Holds -1 when no timed run is active; FixedUpdate chains further goals only while this is 0
    /// or more.
    /// </summary>
    private int time = -1;
    private int solved;
    /// <summary>
    /// True from the moment a goal is sent until it is solved; while false, program output stays in
    /// the queue.
    /// </summary>
    private bool running;

    private void OnValidate()
    {
        // The Log is taken from the same GameObject in the editor.
        log = GetComponent<Log>();
    }

    public void RunTests()
    {
        time = maxTime;
        solved = 0;

         // The earlier timer is stopped first, so two coroutines never decrement the shared time
         // at once.
         StopAllCoroutines(); StartCoroutine(Timer());

        RunNext();
    }

    private IEnumerator Timer()
    {
        // The loop includes 0, so maxTime 60 shows 60 down to 0 and ends after about 61 seconds,
        // when time reaches -1.
        while (time >= 0)
        {
            // Seconds are not padded: 125 shows as "2:5".
            timerText.text = (time/60) + ":" + (time%60);
            yield return new WaitForSeconds(1);
            time--;
        }

        // When time is up the program is told "Done!" even if it already solved the goal, and the
        // number of goals solved is handed on.
        log.LogMsg("Sent: Done!");
        process.Write("Done!");
        testsCompleted?.Invoke(solved);
    }

    internal string Load(string path)
    {
        log.Clear();

        // In these cases no process is started, null is returned and any earlier process keeps
        // running.
        if (path == null || path == string.Empty || !System.IO.File.Exists(path))
        {
            log.LogMsg("Couldn't find bat/sh file");
            return null;
        }

        // A program loaded before is stopped, and its end no longer reaches the log or the menu.
        if (process != null) { process.exited = process.error = null; process.Close(); }

        process = new Subprocess(path);

        // Exit and error lines come on the process event threads, so they wait for the next
        // fixed step on Unity's main thread.
        process.exited  += (code) => { events.Enqueue(Exit); };
        process.error += (msg) => { events.Enqueue(() => log.LogMsg(msg)); };

        process.Start();


        // The file name without its extension, so ".../ab12.bat" and ".../ab12.sh" give "ab12".
        var studentID = System.IO.Path.GetFileNameWithoutExtension(path);
        Debug.Log(studentID);
        return studentID;
    }

    private void Exit()
    {
        log.LogMsg("Your program exited!");
        processExited?.Invoke();
    }

    private void OnDestroy()
    {
        process?.Close();
    }

    private void FixedUpdate()
    {
        // Drains the exit and error callbacks that the process threads queued, so they touch the
        // log and the UI on Unity's thread.
        while (events.TryDequeue(out var call)) { call(); }

        if (process != null && running) {
            
            // At most one line is taken each fixed step; an empty queue gives null.
            string attempt = process.Read();

            if (attempt != null)
            {
                log.LogMsg("Received: " + attempt);

                // Stops reading after a solve; while the timer runs the next goal follows until count
                // goals are solved, otherwise later output waits in the queue until the next test starts.
                if (TrySolution(attempt)) {
                    running = false;
                    log.LogMsg("Sent: Solved!");
                    process.Write("Solved!");
                    // The short-circuit means solved is counted only during a timed run; a single
                    // RunTest never increments it.
                    if (time >= 0 && ++solved < count) { RunNext(); }
                }
            }
        }
    }

    private void TryQuestion(string question)
    {
        if (question.StartsWith("State"))
        {
            // Answers with the grid's current fact encoding.
            log.LogMsg("Sent: "+grid.ToString()); process.Write(grid.ToString()); return;
        }
        else if (question.StartsWith("Goal"))
        {
            // Before the first RunNext there is no goal, so nothing is sent back.
            if (solution != null) {
                log.LogMsg("Sent: "+ solution.ToString()); process.Write(solution.ToString()); return;
            }
        }
        else if (question.StartsWith("Reset"))
        {
            // Reset sends no reply to the program.
            grid.Reset(); return;
        }
        else
        {
            log.LogMsg("Can't parse: " + question);
        }
    }

    private bool TrySolution(string attempt)
    {
        if (attempt.Contains("Move"))
        {
            // The index is the two characters after the last "t": "Move(t07)" gives 7. Input too
            // short or not numeric is caught, and an error line is sent instead.
            try { var index = int.Parse(attempt.Substring(attempt.LastIndexOf("t")+1, 2)); if (!grid.Move(index)) { log.LogMsg("Sent: Action not possible"); process.Write("Action not possible"); } }
            catch {                                                                           log.LogMsg("Sent: Error with action argument"); process.Write("Error with action argument"); }

            // The goal is checked even when the action was refused or failed to parse.
            if (Check()) { return true; }
        }
        else if (attempt.Contains("Set"))
        {
            try
            {
                // For "Set(t12,red)" the last "t" is the one before 12, so the index is 12.
                var index =      int.Parse(attempt.Substring(attempt.LastIndexOf("t")+1, 2));
                var colour = SudokuSlot.Colour.Blue;

                // "red" is tested before "blue", and a line with neither word throws into the
                // catch below.
                if (attempt.ToLower().Contains("red")) { colour = SudokuSlot.Colour.Red; }
                else if (attempt.ToLower().Contains("blue")) { colour = SudokuSlot.Colour.Blue; }
                else { throw new Exception(); }

                if (!grid.Set(index, colour)) { log.LogMsg("Sent: Action not possible"); process.Write("Action not possible"); }
            }
            catch
            {
                log.LogMsg("Sent: Error with action argument"); process.Write("Error with action argument");
            }

            if (Check()) { return true; }
        }
        else
        {
            TryQuestion(attempt);
        }


        return false;
    }

    private bool Check()
    {
        // Solution.Equals takes the grid itself: every cell painted in the goal must have the same
        // colour here, and extra paint on this grid does not fail the check.
        return solution.Equals(grid);
    }

    public void RunNext()
    {
        grid.Reset();
        // Building a Solution resets testGrid and paints a random goal on it; the goal reads that
        // grid live.
        solution = new Solution(testGrid);
        var goal = solution.ToString();
        log.LogMsg("Sent: "+goal); process.Write(goal);
        running = true;
    }

    public void RunTest()
    {
        // Clears the timer display for a single untimed goal; time is left as it was.
        timerText.text = "";
        RunNext();
    }
}
