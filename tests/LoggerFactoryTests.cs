/*
 * Checks that a warning logged through LoggerFactory's logger reaches the event log with
 * SQLTableAudit as its source, while an info message does not. The entries are read from the .log
 * files Mono writes under a fresh temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using NLog;
using SQLTableAudit.Library.Logging;
using Xunit;

public class LoggerFactoryTests
{
    [Fact]
    public void AWarningReachesTheEventLog()
    {
        // Mono keeps its event log in files under this folder, as the README's start sets it.
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + folder);
        var marker = "warning " + Guid.NewGuid();

        new LoggerFactory().GetLogger().Warn(marker);
        new LoggerFactory().GetLogger().Info("info " + marker);
        // Flushes NLog so buffered targets write before the files are read.
        LogManager.Flush();

        var entries = Directory.GetFiles(folder, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText).ToList();
        var entry = Assert.Single(entries, text => text.Contains(marker));
        Assert.Contains("Source: SQLTableAudit", entry);
        Assert.DoesNotContain(entries, text => text.Contains("info " + marker));
    }
}
