/*
 * Runs one rsync process for a BackupTask and turns its output into results and events. The
 * constructor redirects both stdout and stderr into Process_DataReceived, which adds each line to
 * a shared list. Start clears the state of any earlier run and begins the asynchronous reads. The
 * run ends either in Process_Exited or in Kill, which set a non-negative exit code; only after
 * that do Output and the statistics built on it return data. One lock guards the running flag,
 * exit code and line list, and FireEvent delivers each event on the UI thread to subscribers that
 * are Controls.
 */
namespace Jarf
{
  using System;
  using System.Collections.Generic;
  using System.Text;
  using System.Diagnostics;
  using System.Windows.Forms;

  public class RsyncProcess : IDisposable
  {
    readonly object _syncObject = new object();
    bool _isRunning;
    /// <summary>
    /// -1 means the process has not finished; ExitCode and Output treat any value of 0 or more as
    /// finished.
    /// </summary>
    int _exitCode = -1;
    List<string> _output = new List<string>();
    /// <summary>
    /// Built lazily by FullOutput and reset to null by Start, so a rerun builds it again.
    /// </summary>
    string _fullOutput;

    public BackupTask Task
    {
      get;
      private set;
    }
    public Process Process
    {
      get;
      private set;
    }

    #region Properties

    public bool IsRunning
    {
      get
      {
        lock (_syncObject)
        return _isRunning;
      }
    }

    public int ExitCode
    {
      get
      {
        // The lock covers only the if statement, so the throw happens outside it.
        lock (_syncObject)
          if (_exitCode >= 0)
            return _exitCode;
        throw new InvalidOperationException("The process has not exited yet.");
      }
    }

    public List<string> Output
    {
      get
      {
        lock (_syncObject)
          if (_exitCode >= 0)
            // A copy, because after Kill the reader threads may still be adding lines.
            return new List<string>(_output);
        throw new InvalidOperationException("The process has not exited yet.");
      }
    }

    public string FullOutput
    {
      get
      {
        if (_fullOutput != null)
          return _fullOutput;

        StringBuilder fullOutput = new StringBuilder(32 * 1024);
        foreach (string line in Output)
          fullOutput.AppendLine(line);
        _fullOutput = fullOutput.ToString();
        return _fullOutput;
      }
    }

    /// <summary>
    /// Reads through Output, so it throws until the process has finished. For example, "Number of
    /// files transferred: 12" gives Substring(29) = "12", which parses to 12.
    /// </summary>
    public int NumTransferredFiles
    {
      get
      {
        // The search starts from the end so that the final statistics line wins. rsync before 3.1
        // prints "Number of files transferred: " (29 characters), later versions "Number of
        // regular files transferred: " (37 characters).
        for (int i = Output.Count - 1; i >= 0; i--)
          if (_output[i].StartsWith("Number of files transferred: "))
            return int.Parse(_output[i].Substring(29));
          else if (_output[i].StartsWith("Number of regular files transferred: "))
            return int.Parse(_output[i].Substring(37));

        throw new InvalidOperationException(
          "The number of transferred files could not be parsed. Is the \"--stats\" command line option missing?");
      }
    }

    /// <summary>
    /// Counts every collected line that starts with "del. ". Like the other statistics, it throws
    /// until the process has finished.
    /// </summary>
    public int NumDeletions
    {
      get
      {
        int numDeleted = 0;
        foreach (string line in Output)
          if (line.StartsWith("del. "))
            numDeleted++;

        return numDeleted;
      }
    }

    #endregion

    #region Events

    public event EventHandler Started;

    /// <summary>
    /// Raised once for each non-null line from either stream, on a reader thread unless the
    /// subscriber is a Control.
    /// </summary>
    public event EventHandler<DataReceivedEventArgs> LineWritten;

    public event EventHandler Exited;

    #endregion

    public RsyncProcess(BackupTask task, Process process)
    {
      if (task == null)
        throw new ArgumentNullException("task");
      if (process == null)
        throw new ArgumentNullException("process");

      Task = task;
      Process = process;

      // Redirection and the handlers must be set up before Process.Start, which is why this
      // happens in the constructor.
      Process.StartInfo.RedirectStandardOutput = true;
      Process.StartInfo.StandardOutputEncoding = Encoding.UTF8;
      Process.OutputDataReceived += Process_DataReceived;

      // rsync outputs its "file list" on standard error, because “That makes it work better when they’re using rsync -v to show the file list while calling rsync from a script.”
      // See: http://lists.samba.org/archive/rsync/2008-August/020935.html
      Process.StartInfo.RedirectStandardError = true;
      Process.StartInfo.StandardErrorEncoding = Encoding.UTF8;
      Process.ErrorDataReceived += Process_DataReceived;

      // Without this, Process never raises Exited and the run would never be marked finished.
      Process.EnableRaisingEvents = true;
      Process.Exited += Process_Exited;
    }

    /// <summary>
    /// Dispose kills a process that is still running before closing it.
    /// </summary>
    ~RsyncProcess()
    {
      Dispose();
    }

    public void Dispose()
    {
      if (Process != null)
      {
        Kill();
        Process.Close();
        // Setting the field to null makes a second Dispose call do nothing.
        Process = null;
      }
    }

    public void Start()
    {
      lock (_syncObject)
      {
        if (_isRunning)
          throw new InvalidOperationException("The process is already running.");

        _exitCode = -1;
        _output.Clear();
        _fullOutput = null;

        // Turned back on because Kill turns it off for the previous run.
        Process.EnableRaisingEvents = true;
        Process.Start();
        _isRunning = true;

        // The asynchronous reads can only begin once the process has started.
        Process.BeginOutputReadLine();
        Process.BeginErrorReadLine();
      }

      // Raised after the lock is released, so a handler that is marshalled to the UI thread and
      // reads IsRunning does not wait on a lock held here.
      if (Started != null)
        FireEvent(Started, EventArgs.Empty);
    }

    /// <summary>
    /// On a successful kill the exit code is recorded as 0. If Kill throws, for example because the
    /// process has already exited, the real exit code is used.
    /// </summary>
    public void Kill()
    {
      lock (_syncObject)
      {
        if (_isRunning)
        {
          Process.EnableRaisingEvents = false; // Prevents Process_Exited from being run
          try
          {
            Process.Kill();
            _exitCode = 0;
          }
          catch
          {
            _exitCode = Process.ExitCode;
          }
          _isRunning = false;
        }
      }
    }

    void Process_DataReceived(object sender, DataReceivedEventArgs e)
    {
      // A null Data marks the end of that stream, so no line is stored.
      if (e.Data == null)
        return;

      lock (_syncObject)
        _output.Add(e.Data);

      if (LineWritten != null)
        FireEvent(LineWritten, e);
    }

    void Process_Exited(object sender, EventArgs e)
    {
      // Waits until all output has been read, so Output is complete when Exited is raised.
      Process.WaitForExit();
      lock (_syncObject)
      {
        _isRunning = false;
        _exitCode = Process.ExitCode;
      }

      if (Exited != null)
        FireEvent(Exited, EventArgs.Empty);
    }

    /// <summary>
    /// Calls each subscriber in turn. A Control target that needs invoking runs synchronously on
    /// its own thread; any other target, including null for static handlers, runs on the current
    /// thread.
    /// </summary>
    void FireEvent(MulticastDelegate ev, EventArgs e)
    {
      Delegate[] clients = ev.GetInvocationList();
      object[] args = new object[2] { this, e };
      foreach (Delegate del in clients)
      {
        Control sync = del.Target as Control;
        if (sync != null && sync.InvokeRequired)
          sync.Invoke(del, args);
        else
          del.Method.Invoke(del.Target, args);
      }
    }
  }
}
