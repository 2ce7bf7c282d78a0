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

        sAzure
    }
}
