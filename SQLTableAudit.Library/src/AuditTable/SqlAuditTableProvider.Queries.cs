using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using SQLTableAudit.Library.Database;
using SQLTableAudit.Library.Tables;

namespace SQLTableAudit.Library.AuditTable
{
    /// <summary>
    /// Reads and purges the audit table of one database. Values go in as parameters; a query's
    /// where clause goes into the SQL text as the query gives it.
    /// </summary>
    public partial class SqlAuditTableProvider
    {
        public SqlAuditTableProvider(string connectionString)
        {
            ExecutionWrapper = new SqlDatabaseExecutionWrapper(connectionString);
        }

        public IDatabaseExecutionWrapper ExecutionWrapper { get; set; }

        public IEnumerable<string> GetDistinctHostNames(IDatabase selectedTableDatabase, ITable selectedTable)
        {
            return GetDistinctHostNameColumn(null);
        }

        public IEnumerable<string> GetDistinctApplicationName(IDatabase selectedTableDatabase, ITable selectedTable)
        {
            return GetDistinctApplicationNameColumn(null);
        }

        public IEnumerable<string> GetDistinctUserNames(IDatabase selectedTableDatabase, ITable selectedTable)
        {
            return GetDistinctUserNameColumn(null);
        }

        public IEnumerable<string> GetDistinctColumnNames(IDatabase selectedTableDatabase, ITable selectedTable)
        {
            return GetDistinctColumnNameColumn(null);
        }

        /// <summary>
        /// One row per operation, newest first.
        /// </summary>
        public DataTable GetGroupedAuditData(IAuditTableQuery query, int amountToShow)
        {
            return ExecutionWrapper.ExecuteQuery(SQLResources.TableAuditDataGrouped
                .Replace("@top", amountToShow.ToString(CultureInfo.InvariantCulture))
                .Replace("@whereclause", query.GetWhereClause()));
        }

        /// <summary>
        /// The same grouping; the query decides the tables, and one built without a table covers
        /// the whole database.
        /// </summary>
        public DataTable GetGroupedAuditDataForDatabase(IAuditTableQuery query, int amountToShow)
        {
            return GetGroupedAuditData(query, amountToShow);
        }

        public int GetMatchingOperationCount(IAuditTableQuery query)
        {
            return Convert.ToInt32(ExecutionWrapper.ExecuteQuery(
                SQLResources.TableAuditDataCount.Replace("@whereclause", query.GetWhereClause())).Rows[0][0]);
        }

        public DataTable GetDataForOperation(string operationIdentifier, ITable dbTable)
        {
            return GetDataForOperation(operationIdentifier, dbTable.FullyQualifiedName);
        }

        /// <summary>
        /// Columns: column name, old value, new value.
        /// </summary>
        public DataTable GetDataForOperation(string operationIdentifier, string dbTable)
        {
            return ExecutionWrapper.ExecuteQuery(SQLResources.TableAuditSelectColumnData, ForOperation(operationIdentifier, dbTable));
        }

        /// <summary>
        /// Empty when the operation's SQL was not logged.
        /// </summary>
        public string GetSqlForOperation(string operationIdentifier, ITable dbTable)
        {
            DataTable sql = ExecutionWrapper.ExecuteQuery(SQLResources.GetOperationSQL, ForOperation(operationIdentifier, dbTable.FullyQualifiedName));
            return sql.Rows.Count == 0 ? string.Empty : sql.Rows[0][0].ToString();
        }

        public void ClearEventsForTable(ITable dbTable)
        {
            ExecutionWrapper.ExecuteTextWithParams(SQLResources.DeleteEventsForTable,
                new[] { new SqlParameter("@TableName", dbTable.FullyQualifiedName) });
        }

        public void ClearAllOperations()
        {
            ExecutionWrapper.ExecuteText(SQLResources.AuditTableRemove);
        }

        /// <summary>
        /// Each batch removes whole operations and returns how many; the callback gets the share
        /// of the operations counted at the start that is gone, in percent.
        /// </summary>
        public void ClearOperations(IAuditTableQuery query, Action<decimal> percentageReceived)
        {
            int total = GetMatchingOperationCount(query);
            int purged = 0;
            int batch;
            string purge = SQLResources.TableAuditPurgeBatched.Replace("@whereclause", query.GetWhereClause());
            while ((batch = Convert.ToInt32(ExecutionWrapper.ExecuteQuery(purge).Rows[0][0])) > 0)
            {
                purged += batch;
                percentageReceived(100m * purged / Math.Max(total, purged));
            }
        }

        private static SqlParameter[] ForOperation(string operationIdentifier, string tableName)
        {
            return new[] { new SqlParameter("@OperationIdentifier", operationIdentifier), new SqlParameter("@TableName", tableName) };
        }
    }
}
