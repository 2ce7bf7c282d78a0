/*
 * Reads the distinct values of four audit-table columns (application, column, user and host
 * names). Each method runs a stored SQL text through the shared ExecutionWrapper and yields the
 * first column of each returned row as a string. Since each method is an iterator, its query runs
 * only once enumeration starts, and again on every fresh enumeration.
 */
using System.Collections;
using System.Collections.Generic;
using SQLTableAudit.Library.Database;
using System.Data;

namespace SQLTableAudit.Library.AuditTable
{
    public partial class SqlAuditTableProvider : IAuditTableProvider
    {
        #region IAuditTableProvider Members

        public IEnumerable<string> GetDistinctApplicationNameColumn(EnvironmentInfo environmentInfo)
        {
            // Because of yield return, this query runs on the first MoveNext rather than at call
            // time. The whole result is loaded into the DataTable before any value is yielded.
            DataTable applications = ExecutionWrapper.ExecuteQuery(
                SQLResources.AuditTableGetDistinctApplicationName);

            foreach (DataRow row in applications.Rows)
            {
                yield return row[0].ToString();
            }
        }

        public IEnumerable<string> GetDistinctColumnNameColumn(EnvironmentInfo environmentInfo)
        {
            DataTable columns = ExecutionWrapper.ExecuteQuery(
                SQLResources.AuditTableGetDistinctColumnName);

            foreach (DataRow row in columns.Rows)
            {
                yield return row[0].ToString();
            }
        }

        public IEnumerable<string> GetDistinctUserNameColumn(EnvironmentInfo environmentInfo)
        {
            DataTable users = ExecutionWrapper.ExecuteQuery(
                SQLResources.AuditTableGetDistinctUserName);

            foreach (DataRow row in users.Rows)
            {
                yield return row[0].ToString();
            }
        }

        public IEnumerable<string> GetDistinctHostNameColumn(EnvironmentInfo environmentInfo)
        {
            DataTable hosts = ExecutionWrapper.ExecuteQuery(
                SQLResources.AuditTableGetDistinctHostName);

            foreach (DataRow row in hosts.Rows)
            {
                yield return row[0].ToString();
            }
        }

        #endregion
    }
}
