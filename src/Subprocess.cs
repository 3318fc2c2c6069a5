/*
 * Runs a bat or shell file in a child process with standard input, output and error redirected.
 * Output lines from the asynchronous reader are put in a synchronized queue and also raised
 * through received; Read takes one line per call. Error lines raise error, and exit raises exited
 * with the exit code as text; both are raised on the process's event threads. Handlers should be
 * attached before Start. Write sends a line and ignores failures, and Close kills the process if
 * it is still running.
 */
using System;
using System.Diagnostics;
using System.Collections;

internal class Subprocess 
{
    private Process subProcess;

    public Action<string> received, exited, error;

    /// <summary>
    /// Synchronized because the reader thread enqueues while Unity's thread dequeues.
    /// </summary>
    private Queue inputQueue = Queue.Synchronized(new Queue());

    internal Subprocess(string fileName) {

        subProcess = new Process();

        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsPlayer || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor) {

            subProcess.StartInfo.FileName = "cmd.exe";
            // cmd /c runs the file and then ends; the quotes keep paths with spaces whole.
            subProcess.StartInfo.Arguments += " /c \"" + fileName + "\"";
        }
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor) {

            subProcess.StartInfo.FileName = "sh";
            subProcess.StartInfo.Arguments = "\"" + fileName + "\"";
        }
        else {
            // Thrown from the constructor, as no handler can be attached before it.
            throw new PlatformNotSupportedException("This operating system is not supported");
        }

        subProcess.StartInfo.CreateNoWindow  = true;
        subProcess.StartInfo.UseShellExecute = false;
        subProcess.StartInfo.RedirectStandardInput  = true;
        subProcess.StartInfo.RedirectStandardOutput = true;
        subProcess.StartInfo.RedirectStandardError = true;


        // Needed for the Exited event to be raised.
        subProcess.EnableRaisingEvents = true;

        subProcess.OutputDataReceived += OnOutputDataReceived;
        subProcess.ErrorDataReceived += OnErrorDataReceived;
        subProcess.Exited += OnExited;
    }

    internal void Start()
    {
        subProcess.Start();
        // Starts the asynchronous line reading that raises the data events; it must follow Start.
        subProcess.BeginOutputReadLine();
        subProcess.BeginErrorReadLine();
    }
    

    private void OnOutputDataReceived(object sender, DataReceivedEventArgs e)
    {
        // A null line marks the end of the stream and is not queued.
        if (e.Data != null)
        {
            inputQueue.Enqueue(e.Data);
            received?.Invoke(e.Data);
        }
    } 

    private void OnErrorDataReceived(object sender, DataReceivedEventArgs e) {

        if (e.Data != null) {
            error?.Invoke(e.Data); 
        }
    }

    private void OnExited(object sender, EventArgs e)
    {
        // Waits until the last output lines are queued before the handler goes.
        subProcess.WaitForExit();
        subProcess.OutputDataReceived -= OnOutputDataReceived;
        subProcess.Exited -= OnExited;

        exited?.Invoke(subProcess.ExitCode.ToString());
    }

    internal virtual void Close()
    {
        // Kill is called only on a process that has not already exited.
        if (subProcess != null && !subProcess.HasExited) { subProcess.Kill(); }
    }

    internal virtual string Read()
    {
        if (inputQueue.Count > 0)
        {
            // An empty queue gives null, so callers poll each frame.
            return inputQueue.Dequeue() as string;
        }
        return null;
    }

    /// <summary>
    /// Exceptions from writing, such as after the program has ended, are swallowed and the message
    /// is dropped.
    /// </summary>
    internal virtual void Write(string message) { try { subProcess.StandardInput.WriteLine(message); } catch { } }
}
