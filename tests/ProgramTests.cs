/*
 * Runs the built program as a separate process inside fresh temp folders and checks both the files
 * left behind and the exact console output. One test fills a cache folder with nested, plain and
 * read-only entries; the other gives the program no cache at all.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace DeleteWebCache.Tests
{
    public class ProgramTests
    {
        // Runs the built program in its own process from workDir and returns its output.
        static string Run(string workDir)
        {
            // The program is started through dotnet from the test output folder, and its relative
            // cache path resolves against workDir.
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "DeleteWebCache.dll"))
            {
                WorkingDirectory = workDir,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(start))
            {
                // Reading all output before waiting keeps a full pipe buffer from stalling the
                // child.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void EmptiesCacheButKeepsIt()
        {
            string work = Directory.CreateTempSubdirectory().FullName;
            string cache = Path.Combine(work, "emailclient", "webcache");
            Directory.CreateDirectory(Path.Combine(cache, "a", "b"));
            File.WriteAllText(Path.Combine(cache, "page.html"), "x");
            File.WriteAllText(Path.Combine(cache, "locked.css"), "x");
            // The read-only file must still be reported as deleted.
            File.SetAttributes(Path.Combine(cache, "locked.css"), FileAttributes.ReadOnly);
            File.WriteAllText(Path.Combine(cache, "a", "b", "deep.js"), "x");

            string output = Run(work);

            // The cache folder itself must survive, emptied.
            Assert.True(Directory.Exists(cache));
            Assert.Empty(Directory.EnumerateFileSystemEntries(cache));
            Assert.Contains("Deleted file: emailclient/webcache/locked.css", output);
            Assert.Contains("Deleted folder: emailclient/webcache/a", output);
            Assert.EndsWith("Cleanup completed." + Environment.NewLine, output);
        }

        [Fact]
        public void ReportsMissingCache()
        {
            // A fresh temp folder has no cache, yet completion is still printed.
            string output = Run(Directory.CreateTempSubdirectory().FullName);

            Assert.Equal("Directory not found: emailclient/webcache/" + Environment.NewLine
                + "Cleanup completed." + Environment.NewLine, output);
        }
    }
}
