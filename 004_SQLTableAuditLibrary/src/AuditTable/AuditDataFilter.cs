#region References

using System;
using System.Collections.Generic;

#endregion

namespace SQLTableAudit.Library.AuditTable
{
	public class AuditDataFilter
	{
		#region Public Properties

		public bool Inserts { get; set; }

		public bool Updates { get; set; }

		public bool Deletes { get; set; }

		public DateTime? Start { get; set; }

		public DateTime? End { get; set; }

		public string Identity { get; set; }

		public string OldValue { get; set; }

		public string NewValue { get; set; }

		public string ColumnName { get; set; }

		public string UserName { get; set; }

		public string Application { get; set; }

		public string HostName { get; set; }

		public List<string> SelectedOperations { get; set; }

		#endregion
	}
}
