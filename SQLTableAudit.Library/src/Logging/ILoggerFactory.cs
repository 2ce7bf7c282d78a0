using NLog;

namespace SQLTableAudit.Library.Logging
{
    /// <summary>
    /// Lets code get a logger without binding to a fixed NLog setup.
    /// </summary>
    public interface ILoggerFactory
    {
        /// <summary>
        /// Returns a NLog Logger.
        /// </summary>
        /// <returns>The NLog Logger.</returns>
        Logger GetLogger();
    }
}
