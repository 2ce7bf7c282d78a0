/*
 * Installs the audit table as a versioned object at version 1. Its name is fixed by AuditTableName
 * and is used for the script placeholder, the existence check and the version stamp, so changing
 * it changes all three together. The create script comes from the template repository and gets xml
 * for the value-or-record placeholder on Azure.
 */
using SQLTableAudit.Library.Database;
using SQLTableAudit.Library.DbObjectTemplates;
using SQLTableAudit.Library.Server;

namespace SQLTableAudit.Library.DataBaseInstall.Tables
{
    public class AuditTable : DbObject
    {
        public AuditTable()
        {
        }

        public static string AuditTableName
        {
            get { return "SQLTableAudit"; }
        }

        public override void Install(IDatabaseExecutionWrapper wrapper, IDatabase database)
        {
            var createTableSql = ScriptRepository.GetScript(SqlObjects.Tables.AuditTable);
            // The table name goes in on every server, before the Azure-only swap.
            createTableSql = createTableSql.Replace(SQLResources.AuditTableNameText, AuditTableName);
            if(database.Server.GetSqlVersion() == SqlVersion.sAzure)
            {
                createTableSql = createTableSql.Replace(SQLResources.ValueOrRecordReplaceText, "xml");
            }
            wrapper.ExecuteText(createTableSql);
        }

        public override bool Exists(IDatabaseExecutionWrapper wrapper)
        {
            return wrapper.ObjectExists(AuditTableName);
        }

        public override void UnInstall(IDatabaseExecutionWrapper wrapper)
        {
            // Unlike Install, the delete script is run without putting AuditTableName into it.
            wrapper.ExecuteText(SQLResources.AuditTableDelete);
        }

        public override void SetVersion(IDatabaseExecutionWrapper wrapper)
        {
            StampVersion(wrapper, ObjectType.TABLE, AuditTableName);
        }

        public override int GetCurrentVersion(IDatabaseExecutionWrapper wrapper)
        {
            return GetVersion(wrapper, ObjectType.TABLE, AuditTableName);
        }

        public override int Version
        {
            get { return 1; }
        }
    }
}
