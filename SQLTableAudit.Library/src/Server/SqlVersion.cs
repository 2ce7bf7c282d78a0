namespace SQLTableAudit.Library.Server
{
    /// <summary>
    /// Server editions the tool tells apart, including Azure.
    /// </summary>
    public enum SqlVersion
    {
        s2005,

        s2008,

        s2012,

        sAzure,

        /// <summary>
        /// Has no DDL triggers; GetSqlVersion does not report it, as the tool runs on 2005 and
        /// later only.
        /// </summary>
        SqlServer2000
    }
}
