/*
 * Sets up NLog once, in the static constructor, to write warnings and anything more severe from
 * every logger to the Windows event log under the SQLTableAudit source. It also hands out a named
 * logger.
 */
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;

namespace SQLTableAudit.Library.Logging
{
    public class LoggerFactory : ILoggerFactory
    {
        static LoggerFactory()
        {
            var loggingConfiguration = new LoggingConfiguration();
            var target = new EventLogTarget {Source = "SQLTableAudit", Layout = "${message} ${exception:innerFormat=ToString:maxInnerExceptionLevel=3  :separator=\r\n }"};
            loggingConfiguration.AddTarget("logTarget", target);
            loggingConfiguration.LoggingRules.Add(new LoggingRule("*", LogLevel.Warn, target));
            // Assigning the configuration replaces any NLog configuration set before this class is
            // first used.
            LogManager.Configuration = loggingConfiguration;
        }

        public LoggerFactory()
        {
        }

        public static void InstallIntoEventLog()
        {
            var target = new EventLogTarget { Source = "SQLTableAudit", Layout = "${longdate}|${level:uppercase=true}|${logger}|${message} ${exception:innerFormat=ToString:maxInnerExceptionLevel=3  :separator=\r\n }" };
            // Registers the event log source using its own target instance, so the layout here
            // does not affect the configured logging.
            target.Install(new InstallationContext());
        }

        public Logger GetLogger()
        {
            return LogManager.GetLogger("javascriptsucks");            
        }
    }
}
