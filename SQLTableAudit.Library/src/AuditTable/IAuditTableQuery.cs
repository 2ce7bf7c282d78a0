using System;
using System.Collections.Generic;

namespace SQLTableAudit.Library.AuditTable
{
    /// <summary>
    /// The values are bit flags, so they can be combined; All is 7.
    /// </summary>
    public enum EventType : int
    {
        Insert = 1,
        Update = 2,
        Delete = 4,
        All = Insert | Update | Delete
    }

    public interface IAuditTableQuery
    {
        /// <summary>
        /// Get query as string
        /// </summary>
        /// <returns>The query as it would be placed inside a WHERE clause</returns>
        string ToString();

        /// <summary>
        /// Sets a filter par
        /// </summary>
        IAuditTableQuery DateTimeFilter(DateTime? start, DateTime? end);
        
        /// <summary>
        /// Sets a filter par
        /// </summary>
        IAuditTableQuery OperationFilter(bool inserts, bool updates, bool deletes);

        /// <summary>
        /// Sets a filter par
        /// </summary>
        IAuditTableQuery IdentityFilter(string value);

        /// <summary>
        /// Sets a filter par
        /// </summary>
        IAuditTableQuery OldValueFilter(string value);

        /// <summary>
        /// Sets a filter par
        /// </summary>
        IAuditTableQuery NewValueFilter(string value);

        /// <summary>
        /// Sets a filter par
        /// </summary>
        IAuditTableQuery ColumnFilter(string value);

        /// <summary>
        /// Sets a filter par
        /// </summary>
        IAuditTableQuery OperationIdentifierFilter(string value);

        /// <summary>
        /// Sets a filter par
        /// </summary>
        IAuditTableQuery UserNameFilter(string value);

        /// <summary>
        /// Sets a filter par
        /// </summary>
        IAuditTableQuery ApplicationFilter(string value);

        /// <summary>
        /// Sets a filter par
        /// </summary>
        IAuditTableQuery HostNameFilter(string value);

        /// <summary>
        /// Restricts the query to the listed operation identifiers.
        /// </summary>
        IAuditTableQuery SelectedOperations(List<string> list);

        /// <summary>
        /// Returns the filter conditions for use inside a WHERE clause.
        /// </summary>
        string GetWhereClause();

        IAuditTableQuery AddCustomFilter(string customFilter);


        string PrimaryKeySelect();
    }

    public enum AuditDataFormat : int
    {
        Grouped,
        All
    }
}
