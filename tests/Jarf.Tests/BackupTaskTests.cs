/*
 * Checks that a BackupTask written by Serialize and read back by Deserialize keeps its fields. It
 * covers one task with every field set and one with the optional fields left empty.
 */
using System;
using System.Xml;
using Xunit;

namespace Jarf.Tests
{
    public class BackupTaskTests
    {
        /// <summary>
        /// The task element is the document root here, so Deserialize gets the same shape of node
        /// as one /tasks/task node in the tasks file.
        /// </summary>
        static BackupTask RoundTrip(BackupTask task)
        {
            XmlDocument document = new XmlDocument();
            XmlElement taskNode = document.CreateElement("task");
            document.AppendChild(taskNode);
            task.Serialize(taskNode);
            return BackupTask.Deserialize(document.DocumentElement);
        }

        [Fact]
        public void EveryFieldSurvivesTheXmlRoundTrip()
        {
            // The two flags are set opposite to the second case below, so each is checked both
            // true and false.
            BackupTask task = new BackupTask { Source = @"C:\Data", Destination = "rsync://host/module", Password = "secret", DeleteExtraneousFiles = true, OverwriteNewerFiles = false, LastBackup = new DateTime(2026, 12, 1, 10, 30, 15, DateTimeKind.Local) };
            task.Exclusions.Add("*.tmp");
            task.Exclusions.Add("cache/");

            BackupTask loaded = RoundTrip(task);
            // Guid is not set in the initializer, so this checks that whatever value BackupTask
            // gives it is written and read back.
            Assert.Equal(task.Guid, loaded.Guid);
            Assert.Equal(task.Source, loaded.Source);
            Assert.Equal(task.Destination, loaded.Destination);
            Assert.Equal(task.Password, loaded.Password);
            // Compares the exclusion lists element by element, so their order must survive too.
            Assert.Equal(task.Exclusions, loaded.Exclusions);
            Assert.True(loaded.DeleteExtraneousFiles);
            Assert.False(loaded.OverwriteNewerFiles);
            Assert.Equal(task.LastBackup, loaded.LastBackup);

            // Without exclusions, password and last backup, the elements are left out and read back as empty.
            loaded = RoundTrip(new BackupTask { Source = "/a", Destination = "/b", OverwriteNewerFiles = true });
            Assert.Empty(loaded.Exclusions);
            Assert.Null(loaded.Password);
            Assert.Null(loaded.LastBackup);
            Assert.False(loaded.DeleteExtraneousFiles);
            Assert.True(loaded.OverwriteNewerFiles);
        }
    }
}
