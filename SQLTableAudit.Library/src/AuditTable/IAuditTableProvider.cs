/*
 * Declares read and clear access to recorded audit events. The GetDistinct methods return filter
 * choices for one table in a database. The grouped queries take an IAuditTableQuery plus a row
 * cap. A single operation is looked up by its identifier against either a table object or a table
 * name. ClearOperations takes a query and reports progress through its decimal callback.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SQLTableAudit.Library.Database;
using SQLTableAudit.Library.Tables;

namespace SQLTableAudit.Library.AuditTable
{
    public interface IAuditTableProvider
    {
        IEnumerable<string> GetDistinctHostNames(IDatabase selectedTableDatabase, ITable selectedTable);

        IEnumerable<string> GetDistinctApplicationName(IDatabase selectedTableDatabase, ITable selectedTable);

        IEnumerable<string> GetDistinctUserNames(IDatabase selectedTableDatabase, ITable selectedTable);

        IEnumerable<string> GetDistinctColumnNames(IDatabase selectedTableDatabase, ITable selectedTable);

        DataTable GetGroupedAuditData(IAuditTableQuery query, int amountToShow);

        DataTable GetDataForOperation(string operationIdentifier, ITable dbTable);

        DataTable GetDataForOperation(string operationIdentifier, string dbTable);

        string GetSqlForOperation(string operationIdentifier, ITable dbTable);

        void ClearEventsForTable(ITable dbTable);

        DataTable GetGroupedAuditDataForDatabase(IAuditTableQuery query, int amountToShow);

        void ClearAllOperations();

        int GetMatchingOperationCount(IAuditTableQuery query);

        void ClearOperations(IAuditTableQuery query, Action<decimal> percentageReceived);
    }
}
