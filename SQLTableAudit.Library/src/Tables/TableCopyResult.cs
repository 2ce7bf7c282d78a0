/*
 * Carries the outcome of copying an audited table: the table it was copied from and the name of
 * the new table, alongside whatever AuditResultBase records.
 */
using SQLTableAudit.Library.Audit;
using SQLTableAudit.Library.Database;

namespace SQLTableAudit.Library.Tables
{
    public class TableCopyResult : AuditResultBase
    {
        private ITable _OriginalTable;
        private string _NewTableName;

        public TableCopyResult()
            : base()
        {
        }

        public ITable OriginalTable
        {
            get { return _OriginalTable; }
            set { _OriginalTable = value; }
        }

        public string NewTableName
        {
            get { return _NewTableName; }
            set { _NewTableName = value; }
        }
    }
}
