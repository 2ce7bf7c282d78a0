/*
 * Holds which audit triggers a table has; IsAudited is true when any one exists.
 */
namespace SQLTableAudit.Library.Audit
{
	public class TableAuditDetails
	{
		public bool HasUpdateTrigger { get; set; }
		public bool HasInsertTrigger { get; set; }
		public bool HasDeleteTrigger { get; set; }
		public bool IsAudited { get { return this.HasUpdateTrigger || this.HasInsertTrigger || this.HasDeleteTrigger; } }
	}
}
