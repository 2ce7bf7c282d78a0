/*
 * Represents one audit log row and fills itself from a DataRow. Fill reads fixed column names. It
 * converts the identities to long, the timestamp to DateTime and the operation code to EventType
 * through EventTypeFromNumber. A missing column or an unconvertible value throws.
 */
#region References

using System;
using System.Data;

#endregion

namespace SQLTableAudit.Library.AuditTable
{
	public class AuditItem : IFillable
	{
		#region Public Properties

		public long Identity { get; set; }

		public long TableIdentity { get; set; }

		public DateTime DateTime { get; set; }

		public EventType EventType { get; set; }

		public object NewValue { get; set; }

		public object OldValue { get; set; }

		public string SysUser { get; set; }

		public string Application { get; set; }

		public string TableName { get; set; }

		public string HostName { get; set; }

		public string ColumnName { get; set; }

		public string UniqueIdentifer { get; set; }

		#endregion

		#region IFillable Members

		public void Fill(DataRow dr)
		{
			// Convert.ToInt64 throws on DBNull, so ident and tableident must be present.
			this.Identity = Convert.ToInt64(dr["ident"]);
			this.TableIdentity = Convert.ToInt64(dr["tableident"]);
			this.DateTime = Convert.ToDateTime(dr["DateTime"]);
			this.SysUser = dr["DtgmUser"].ToString();
			this.Application = dr["DtgmApplication"].ToString();
			this.HostName = dr["DtgmHostName"].ToString();
			// An operation code outside 1–3 makes Fill throw through EventTypeFromNumber.
			this.EventType = EventTypeFromNumber(Convert.ToInt32(dr["operation"]));
			this.ColumnName = dr["ColumnName"].ToString();
			// DBNull and empty text both become null; other values are stored as their string
			// form, e.g. 42 becomes "42".
			this.NewValue = String.IsNullOrEmpty(dr["NewValue"].ToString()) ? null : dr["NewValue"].ToString();
			this.OldValue = String.IsNullOrEmpty(dr["OldValue"].ToString()) ? null : dr["OldValue"].ToString();
			this.UniqueIdentifer = dr["UniqueIdentifier"].ToString();
		}

		#endregion

		#region Public Methods and Operators

		/// <summary>
		/// Maps 1 to Insert, 2 to Update and 3 to Delete; any other number, e.g. 4, throws
		/// InvalidOperationException.
		/// </summary>
		public static EventType EventTypeFromNumber(int number)
		{
			switch (number)
			{
				case 1:
					return EventType.Insert;

				case 2:
					return EventType.Update;

				case 3:
					return EventType.Delete;

				default:
					throw new InvalidOperationException("Can only convert integer 1 - 3 to EventType");
			}
		}

		#endregion
	}
}
