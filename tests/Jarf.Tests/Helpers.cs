using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests share the application data folder and the message loop of one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jarf.Tests
{
    static class Helpers
    {
        /// <summary>
        /// Makes a new temporary folder holding the named files, each with its name as its text.
        /// </summary>
        public static string NewFolder(params string[] files)
        {
            string folder = Path.Combine(Path.GetTempPath(), "jarf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string file in files)
                File.WriteAllText(Path.Combine(folder, file), file);
            return folder;
        }

        /// <summary>
        /// Points the application data folder, which Mono takes from XDG_CONFIG_HOME, at a new
        /// folder, so that Log and the tasks file stay out of the user's own.
        /// </summary>
        public static void NewApplicationData()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", NewFolder());
        }

        public static void PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done(), "The operation did not end in time.");
        }
    }
}
