namespace SQLTableAudit.Library.AuditTable
{
    /// <summary>
    /// The context of a distinct-value lookup. The lookups read nothing from it: each runs over
    /// the whole audit table of the provider's database.
    /// </summary>
    public sealed class EnvironmentInfo
    {
    }
}
