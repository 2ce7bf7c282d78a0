using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SQLTableAudit.Library.AuditTable;
using SQLTableAudit.Library.Helpers;

namespace SQLTableAudit.Library.Tables.Queries
{
    /// <summary>
    /// Collects filter conditions on the audit table. Every value goes into the SQL text as a
    /// literal escaped by SqlCleaner; a null or empty value adds no condition.
    /// </summary>
    public class AuditTableQuery : IAuditTableQuery
    {
        private readonly ITable _table;
        private readonly List<string> _conditions = new List<string>();

        /// <summary>
        /// A null table leaves the query free to match every audited table of the database.
        /// </summary>
        public AuditTableQuery(ITable table)
        {
            _table = table;
        }

        public IAuditTableQuery DateTimeFilter(DateTime? start, DateTime? end)
        {
            if (start.HasValue)
            {
                _conditions.Add("[DateTime] >= " + DateLiteral(start.Value));
            }
            if (end.HasValue)
            {
                _conditions.Add("[DateTime] <= " + DateLiteral(end.Value));
            }
            return this;
        }

        /// <summary>
        /// All three ticked add no condition and none ticked matches nothing. The audit table
        /// numbers them 1 insert, 2 update, 3 delete.
        /// </summary>
        public IAuditTableQuery OperationFilter(bool inserts, bool updates, bool deletes)
        {
            var numbers = new List<string>();
            if (inserts) numbers.Add("1");
            if (updates) numbers.Add("2");
            if (deletes) numbers.Add("3");
            if (numbers.Count < 3)
            {
                _conditions.Add(numbers.Count == 0 ? "1 = 0" : "[operation] IN (" + string.Join(", ", numbers) + ")");
            }
            return this;
        }

        public IAuditTableQuery IdentityFilter(string value)
        {
            return AddEquals("CONVERT(nvarchar(40), [tableident])", value);
        }

        public IAuditTableQuery OldValueFilter(string value)
        {
            return AddEquals("CONVERT(nvarchar(max), [OldValue])", value);
        }

        public IAuditTableQuery NewValueFilter(string value)
        {
            return AddEquals("CONVERT(nvarchar(max), [NewValue])", value);
        }

        public IAuditTableQuery ColumnFilter(string value)
        {
            return AddEquals("[ColumnName]", value);
        }

        public IAuditTableQuery OperationIdentifierFilter(string value)
        {
            // SQL Server writes a uniqueidentifier in upper case, .NET in lower case.
            return AddEquals("CONVERT(nvarchar(36), [UniqueIdentifier])", value == null ? null : value.ToUpperInvariant());
        }

        public IAuditTableQuery UserNameFilter(string value)
        {
            return AddEquals("[DtgmUser]", value);
        }

        public IAuditTableQuery ApplicationFilter(string value)
        {
            return AddEquals("[DtgmApplication]", value);
        }

        public IAuditTableQuery HostNameFilter(string value)
        {
            return AddEquals("[DtgmHostName]", value);
        }

        public IAuditTableQuery SelectedOperations(List<string> list)
        {
            if (list != null && list.Count > 0)
            {
                _conditions.Add("CONVERT(nvarchar(36), [UniqueIdentifier]) IN (" + string.Join(", ", list.Select(id => Literal(id.ToUpperInvariant()))) + ")");
            }
            return this;
        }

        /// <summary>
        /// The filter is SQL already and goes in as it is, in parentheses.
        /// </summary>
        public IAuditTableQuery AddCustomFilter(string customFilter)
        {
            if (!string.IsNullOrEmpty(customFilter))
            {
                _conditions.Add("(" + customFilter + ")");
            }
            return this;
        }

        public string GetWhereClause()
        {
            var conditions = new List<string>(_conditions);
            if (_table != null)
            {
                conditions.Insert(0, "[TableName] = " + Literal(_table.FullyQualifiedName));
            }
            return conditions.Count == 0 ? "1 = 1" : string.Join(" AND ", conditions);
        }

        public override string ToString()
        {
            return GetWhereClause();
        }

        /// <summary>
        /// The audited rows' identity values, for an IN (...) on the audited table's identity
        /// column.
        /// </summary>
        public string PrimaryKeySelect()
        {
            return "SELECT DISTINCT [tableident] FROM [dbo].[" + DataBaseInstall.Tables.AuditTable.AuditTableName + "] WHERE " + GetWhereClause();
        }

        private IAuditTableQuery AddEquals(string column, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                _conditions.Add(column + " = " + Literal(value));
            }
            return this;
        }

        private static string Literal(string value)
        {
            return "N'" + SqlCleaner.GetCleanedClauseValue(value) + "'";
        }

        private static string DateLiteral(DateTime value)
        {
            // ISO 8601 reads the same under every language and DATEFORMAT setting.
            return "'" + value.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
        }
    }
}
