/*
 * Declares the audit operations that can be run against a table: adding and removing audit,
 * reading its audit details, rewinding data from audit records, copying audited rows into a
 * temporary table, and adding columns to tables.
 */
using System.Data;
using SQLTableAudit.Library.AuditTable;
using SQLTableAudit.Library.Database;
using SQLTableAudit.Library.Rewinding;
using SQLTableAudit.Library.Tables;

namespace SQLTableAudit.Library.Audit
{
    public interface IAuditService
    {
        bool AuditTableExists { get; }

        AddAuditResult AddAuditToTable(ITable table, bool logSql);

        TableAuditDetails GetAuditDetails(ITable table);

        RemoveAuditResult RemoveTableAudit(ITable table);

        RewindDataResult RewindData(RewindArgs args);

        /// <summary>
        /// The destination is a TempTable value, and SqlTableService.GetTempTableName can generate
        /// a name for it.
        /// </summary>
        TableCopyResult CreateTableCopy(IAuditTableQuery auditTableSelect, TableCopyMode mode, 
            SqlTableService.TempTable destinationTable, ITable targetTable);

        DataTable GetColumnsThatCannotBeAudited(ITable table);

        void RemoveTempTable(string fqTempTableName);

        DataTable GetTableData(string tableName);

        void AddMissingColumnsToTargetTable(string targetTableName, string targetTableSchema, 
            ITable auditedTable);

        void AddIdentityColumnToTable(ITable table, bool isBigint, string columnName);
    }
}
