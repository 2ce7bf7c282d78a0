/*
 * Installs three stored procedures as one versioned object at version 2. The add-table script
 * comes from the template repository and gets the list of non-auditing data types from
 * ConstantsSQL. The remove-table and drop-temp-tables scripts come from the resources. All three
 * get xml for the value-or-record placeholder on Azure and run in that order. Only the add-table
 * procedure is checked for existence and read for the stored version, but all three are dropped
 * and stamped.
 */
using SQLTableAudit.Library.Database;
using SQLTableAudit.Library.DbObjectTemplates;
using SQLTableAudit.Library.Server;

namespace SQLTableAudit.Library.DataBaseInstall.StoredProcedures
{
    public class StoredProceduresAudit : DbObject
    {
        public StoredProceduresAudit()
        {
        }

        public override void Install(IDatabaseExecutionWrapper wrapper, IDatabase database)
        {
            var createAddTableSql = ScriptRepository.GetScript(SqlObjects.StoredProcedures.AddTable);
            var createRemoveTableSql = SQLResources.RemoveTable;
            var createDropTempTablesSql = SQLResources.DropTempTables;

            // The data-type list is filled in on every server, before the Azure-only swap.
            createAddTableSql = createAddTableSql.Replace(SQLResources.NonAuditingTableDataTypesReplace, ConstantsSQL.NonAuditingTableDataTypesSqlString());
            if(database.Server.GetSqlVersion() == SqlVersion.sAzure)
            {
                createAddTableSql = createAddTableSql.Replace(SQLResources.ValueOrRecordReplaceText, "xml");
                createRemoveTableSql = createRemoveTableSql.Replace(SQLResources.ValueOrRecordReplaceText, "xml");
                createDropTempTablesSql = createDropTempTablesSql.Replace(SQLResources.ValueOrRecordReplaceText, "xml");
            }
            wrapper.ExecuteText(createAddTableSql);
            wrapper.ExecuteText(createRemoveTableSql);
            wrapper.ExecuteText(createDropTempTablesSql);
        }

        public override bool Exists(IDatabaseExecutionWrapper wrapper)
        {
            return wrapper.ObjectExists(SQLResources.AddTableSPName);
        }

        public override void UnInstall(IDatabaseExecutionWrapper wrapper)
        {
            // DropSp ignores any exception, so a procedure that is already gone does not stop the
            // other drops.
            wrapper.DropSp(SQLResources.AddTableSPName);
            wrapper.DropSp(SQLResources.RemoveTableSPName);
            wrapper.DropSp(SQLResources.DropTempTablesSpName);
        }

        public override void SetVersion(IDatabaseExecutionWrapper wrapper)
        {
            StampVersion(wrapper, ObjectType.PROCEDURE, SQLResources.AddTableSPName);
            StampVersion(wrapper, ObjectType.PROCEDURE, SQLResources.RemoveTableSPName);
            StampVersion(wrapper, ObjectType.PROCEDURE, SQLResources.DropTempTablesSpName);
        }

        public override int GetCurrentVersion(IDatabaseExecutionWrapper wrapper)
        {
            return GetVersion(wrapper, ObjectType.PROCEDURE, SQLResources.AddTableSPName);
        }

        public override int Version
        {
            // IsUpToDate compares this against the add-table procedure's stamp alone.
            get { return 2; }
        }
    }
}
