/*
 * Typed list of AuditItem built by passing a DataTable to FillableList.
 */
#region References

using System.Data;

#endregion

namespace SQLTableAudit.Library.AuditTable
{
	public class AuditData : FillableList<AuditItem>
	{
		public AuditData(DataTable table) : base(table)
		{
		}
	}
}
