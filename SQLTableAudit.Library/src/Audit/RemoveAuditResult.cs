/*
 * Result of removing audit from a table; it adds nothing to the base.
 */
namespace SQLTableAudit.Library.Audit
{
	public class RemoveAuditResult : AuditResultBase
	{
		public RemoveAuditResult()
			: base()
		{
		}
	}
}
