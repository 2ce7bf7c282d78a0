/*
 * Abstract base for purge criteria; subclasses supply the SQL WHERE clause.
 */
namespace SQLTableAudit.Library.AuditTable
{
	public abstract class DatabasePurgeItem
	{
		public abstract string GetWhereClause();
	}
}
