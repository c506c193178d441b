namespace Jarf
{
  using System;
  using System.Diagnostics;
  using System.Text;
  using System.Text.RegularExpressions;

  /// <summary>
  /// Prepares the rsync processes for a task. The processes are not started, so a caller can still
  /// put options such as "-n " in front of the arguments.
  /// </summary>
  public static class ProcessFactory
  {
    public static Process PrepareBackup(BackupTask task)
    {
      return Prepare(task, task.DeleteExtraneousFiles, task.Source, task.Destination);
    }

    public static Process PrepareRestore(BackupTask task, bool deleteExtraneousFiles)
    {
      return Prepare(task, deleteExtraneousFiles, task.Destination, task.Source);
    }

    static Process Prepare(BackupTask task, bool deleteExtraneousFiles, string from, string to)
    {
      // "--stats" prints the summary that RsyncProcess.NumTransferredFiles reads, "--no-h" keeps
      // its numbers free of separators, and "%o %n" starts every deletion line with "del. ".
      StringBuilder arguments = new StringBuilder("--stats --no-h --out-format=\"%o %n\" -rt");
      if (deleteExtraneousFiles)
        arguments.Append(" --delete");
      if (!task.OverwriteNewerFiles)
        arguments.Append(" --update");
      foreach (string exclusion in task.Exclusions)
        arguments.AppendFormat(" --exclude=\"{0}\"", exclusion);

      // The trailing slash copies the contents of the sending folder, so a restore puts back
      // exactly what the backup wrote.
      from = ToRsyncPath(from);
      if (!from.EndsWith("/"))
        from += "/";
      arguments.AppendFormat(" \"{0}\" \"{1}\"", from, ToRsyncPath(to));

      Process process = new Process();
      process.StartInfo.FileName = "rsync";
      process.StartInfo.Arguments = arguments.ToString();
      process.StartInfo.UseShellExecute = false;
      process.StartInfo.CreateNoWindow = true;
      // The password is handed on in the environment, so it never shows on the command line.
      if (task.DestinationIsServer && !string.IsNullOrEmpty(task.Password))
        process.StartInfo.EnvironmentVariables["RSYNC_PASSWORD"] = task.Password;
      return process;
    }

    /// <summary>
    /// Writes a Windows path as Windows builds of rsync read it: "C:\Data" as "/cygdrive/c/Data",
    /// "\\server\share" as "//server/share". Other paths and rsync:// URLs are returned unchanged.
    /// </summary>
    static string ToRsyncPath(string path)
    {
      Match drive = Regex.Match(path, @"^([A-Za-z]):([\\/].*)?$");
      if (drive.Success)
        return "/cygdrive/" + drive.Groups[1].Value.ToLowerInvariant() + drive.Groups[2].Value.Replace('\\', '/');
      if (path.StartsWith(@"\\"))
        return path.Replace('\\', '/');
      return path;
    }
  }
}
