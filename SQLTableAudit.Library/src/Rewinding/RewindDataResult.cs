/*
 * Result of a rewind that names the table holding the manipulated data and keeps a list of SQL
 * script lines. GetData reads that table through the audit service.
 */
using System.Collections.Generic;
using System.Data;
using SQLTableAudit.Library.Audit;

namespace SQLTableAudit.Library.Rewinding
{
    public class RewindDataResult : AuditResultBase
    {
        private string _tempTableName;
        private readonly IAuditService _auditService;

        public RewindDataResult(string tempTableName, IAuditService auditService)
        {
            _tempTableName = tempTableName;
            _auditService = auditService;
            // Starts as an empty list, so callers can add lines without a null check.
            SqlScript = new List<string>();
        }

        public string ManipulatedTableName
        {
            get { return _tempTableName; }
            // Setting this also changes which table GetData reads, since both use the same field.
            set { _tempTableName = value; }
        }

        public List<string> SqlScript { get; set; }

        /// <summary>
        /// Set when the rewind procedure reported KEY_COLUMN_LIST: the rows cannot be matched by
        /// the identity column alone.
        /// </summary>
        public bool OptionallyCheckForKeyColumnsRequired { get; set; }

        public DataTable GetData()
        {
            return _auditService.GetTableData(_tempTableName);
        }
    }
}
