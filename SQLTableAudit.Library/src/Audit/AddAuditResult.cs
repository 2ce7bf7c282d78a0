/*
 * Result of adding audit to a table, carrying an identifier for it.
 */
namespace SQLTableAudit.Library.Audit
{
	public class AddAuditResult : AuditResultBase
	{
		public AddAuditResult()
			: base()
		{
		}

		public object UniqueIdentity { get; set; }
	}
}
