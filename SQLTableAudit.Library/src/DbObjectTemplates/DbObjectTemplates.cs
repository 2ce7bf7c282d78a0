/*
 * Relative paths of SQL template files, kept as constants. The SqlObjects paths are passed to
 * ISqlScriptRepository.GetScript by the schema trigger, audit procedure and audit table
 * installers. The class nesting mirrors the folder layout under Templates.
 */
using System.Diagnostics.CodeAnalysis;

namespace SQLTableAudit.Library.DbObjectTemplates
{
    [ExcludeFromCodeCoverage]
    public class Scripts
    {
        public class Tables
        {
            public const string AddIdentity = @"Templates/Scripts/Tables/addIdentity.sql";
        }
    }

    [ExcludeFromCodeCoverage]
    public class SqlObjects
    {
        public class Other
        {
            public const string SchemaTrigger = @"Templates/Other/schemaTrigger.sql";
        }

        public class StoredProcedures
        {
            public const string AddTable = @"Templates/StoredProcedures/addTable.sql";
        }
        public class Tables
        {
            public const string AuditTable = @"Templates/Tables/auditTable.sql";
        }
    }
}
