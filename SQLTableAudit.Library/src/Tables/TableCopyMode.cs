namespace SQLTableAudit.Library.Tables
{
    /// <summary>
    /// Sets how much of a table is copied.
    /// </summary>
    public enum TableCopyMode
    {
        /// <summary>
        /// Copies all the data in the given table.
        /// </summary>
        ALL_DATA,

        /// <summary>
        /// Copies the affected data in the given table by the found AudtiActionIDs.
        /// </summary>
        AFFECTED_DATA
    }
}
