namespace Jarf
{
  using System;
  using System.Diagnostics;
  using System.IO;

  /// <summary>
  /// Appends dated entries to the text file "log.txt" in the program's folder under the
  /// application data folder.
  /// </summary>
  public class Log
  {
    static readonly Log _instance = new Log();
    readonly object _syncObject = new object();

    /// <summary>
    /// Gets the program's folder under the application data folder. The tasks file is kept here
    /// too.
    /// </summary>
    public static string Folder
    {
      get
      {
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jarf");
      }
    }

    public static Log Instance
    {
      get
      {
        return _instance;
      }
    }

    Log()
    {
    }

    public void Write(EventLogEntryType type, string message)
    {
      lock (_syncObject)
      {
        Directory.CreateDirectory(Folder);
        File.AppendAllText(Path.Combine(Folder, "log.txt"),
          String.Format("{0:yyyy-MM-dd HH:mm:ss} {1}: {2}{3}{3}", DateTime.Now, type, message, Environment.NewLine));
      }
    }
  }
}
