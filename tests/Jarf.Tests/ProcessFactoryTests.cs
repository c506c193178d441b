/*
 * Checks the rsync command line that ProcessFactory builds from a BackupTask for backup and for
 * restore, including when the rsync password goes into the environment.
 */
using Xunit;

namespace Jarf.Tests
{
    public class ProcessFactoryTests
    {
        [Fact]
        public void BackupArgumentsFollowTheTask()
        {
            // The Windows source and the UNC destination show how paths are converted, and
            // OverwriteNewerFiles false is what adds --update.
            BackupTask task = new BackupTask { Source = @"C:\Data", Destination = @"\\server\share\x", Password = "secret", DeleteExtraneousFiles = true, OverwriteNewerFiles = false };
            task.Exclusions.Add("*.tmp");

            var startInfo = ProcessFactory.PrepareBackup(task).StartInfo;
            Assert.Equal("rsync", startInfo.FileName);
            Assert.False(startInfo.UseShellExecute);
            // C:\Data becomes /cygdrive/c/Data/ with a trailing slash, so rsync copies the
            // folder's contents rather than the folder itself, while the UNC path only gets
            // forward slashes.
            Assert.Equal("--stats --no-h --out-format=\"%o %n\" -rt --delete --update --exclude=\"*.tmp\" \"/cygdrive/c/Data/\" \"//server/share/x\"", startInfo.Arguments);
            // The password is for rsync servers alone.
            Assert.Null(startInfo.EnvironmentVariables["RSYNC_PASSWORD"]);
        }

        [Fact]
        public void RestoreReversesThePathsAndDeletesOnlyWhenAsked()
        {
            // OverwriteNewerFiles is true here, so no --update is expected.
            BackupTask task = new BackupTask { Source = "/home/user/data", Destination = "rsync://host/module", Password = "secret", DeleteExtraneousFiles = true, OverwriteNewerFiles = true };

            var startInfo = ProcessFactory.PrepareRestore(task, false).StartInfo;
            Assert.Equal("--stats --no-h --out-format=\"%o %n\" -rt \"rsync://host/module/\" \"/home/user/data\"", startInfo.Arguments);
            Assert.Equal("secret", startInfo.EnvironmentVariables["RSYNC_PASSWORD"]);
            // Passing true adds --delete to a restore.
            Assert.Contains(" --delete ", ProcessFactory.PrepareRestore(task, true).StartInfo.Arguments);
        }
    }
}
