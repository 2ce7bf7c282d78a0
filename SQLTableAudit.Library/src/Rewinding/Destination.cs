namespace SQLTableAudit.Library.Rewinding
{
    /// <summary>
    /// Where rewound audit data is written.
    /// </summary>
    public enum Destination
    {
        /// <summary>
        /// The CURRENT_TABLE.
        /// </summary>
        CURRENT_TABLE,

        /// <summary>
        /// Copy to table with given name and owner.
        /// </summary>
        OTHER_TABLE,

        /// <summary>
        /// Copy data to CSV file.
        /// </summary>
        CSV,

        /// <summary>
        /// Copy data to Excel file.
        /// </summary>
        EXCEL,

        /// <summary>
        /// Copy data to Script file.
        /// </summary>
        SCRIPT
    }
}
