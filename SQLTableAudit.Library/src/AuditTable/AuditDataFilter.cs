/*
 * Holds the user's audit search criteria and turns them into an audit table query for one table.
 * ToQuery starts an AuditTableQuery and chains each criterion into its filter method in a fixed
 * order, passing nulls and false flags through unchanged.
 */
#region References

using System;
using System.Collections.Generic;
using SQLTableAudit.Library.Tables;
using SQLTableAudit.Library.Tables.Queries;

#endregion

namespace SQLTableAudit.Library.AuditTable
{
	public class AuditDataFilter
	{
		#region Public Properties

		public bool Inserts { get; set; }

		public bool Updates { get; set; }

		public bool Deletes { get; set; }

		/// <summary>
		/// Start and End are both passed to DateTimeFilter as they are, including when null.
		/// </summary>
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

		/// <summary>
		/// Each field goes to the query's filter of the same name.
		/// </summary>
		public IAuditTableQuery ToQuery(ITable table)
		{
			// The three operation flags go together to OperationFilter; the value of the last
			// call, SelectedOperations, is what gets returned.
			return new AuditTableQuery(table)
				.DateTimeFilter(Start, End)
				.OperationFilter(Inserts, Updates, Deletes)
				.IdentityFilter(Identity)
				.OldValueFilter(OldValue)
				.NewValueFilter(NewValue)
				.ColumnFilter(ColumnName)
				.UserNameFilter(UserName)
				.ApplicationFilter(Application)
				.HostNameFilter(HostName)
				.SelectedOperations(SelectedOperations);
		}
	}
}
