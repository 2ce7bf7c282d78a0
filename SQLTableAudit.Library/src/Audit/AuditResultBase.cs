/*
 * Base result type for audit operations that holds only a success flag.
 */
namespace SQLTableAudit.Library.Audit
{
	public class AuditResultBase
	{
		public AuditResultBase()
		{
		}
		public bool IsSuccess { get; set; }
	}
}
