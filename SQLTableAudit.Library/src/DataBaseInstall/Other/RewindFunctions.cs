/*
 * Installs a group of four SQL functions used for rewinding as one versioned object. Install takes
 * the four creation scripts from the resources, swaps the value-or-record placeholder for xml on
 * Azure, and runs them in turn. UnInstall runs one script that removes them together. Existence is
 * judged by the insert function alone, the stored version is read from the update function, and
 * SetVersion stamps all four with version 3.
 */
using SQLTableAudit.Library.Database;
using SQLTableAudit.Library.Server;

namespace SQLTableAudit.Library.DataBaseInstall.Other
{
    public class RewindFunctions : DbObject
    {
        public RewindFunctions()
        {
        }

        public override void Install(IDatabaseExecutionWrapper wrapper, IDatabase database)
        {
            var functionDeleteSql = SQLResources.RewindSQLFunctionDelete;
            var functionUpdateSql = SQLResources.RewindSQLFunctionUpdate;
            var functionInsertSql = SQLResources.RewindSQLFunctionInsert;
            var functionFormatColumnInput = SQLResources.RewindSQLFunctionFormatColumnInput;

            // Only Azure gets the placeholder replaced here; other servers run the scripts with
            // that text as loaded.
            if (database.Server.GetSqlVersion() == SqlVersion.sAzure)
            {
                functionDeleteSql = functionDeleteSql.Replace(SQLResources.ValueOrRecordReplaceText, "xml");
                functionUpdateSql = functionUpdateSql.Replace(SQLResources.ValueOrRecordReplaceText, "xml");
                functionInsertSql = functionInsertSql.Replace(SQLResources.ValueOrRecordReplaceText, "xml");
                functionFormatColumnInput = functionFormatColumnInput.Replace(SQLResources.ValueOrRecordReplaceText, "xml");
            }

            // Each script runs on its own connection, so a failure partway through leaves the
            // earlier functions created.
            wrapper.ExecuteText(functionDeleteSql);
            wrapper.ExecuteText(functionUpdateSql);
            wrapper.ExecuteText(functionInsertSql);
            wrapper.ExecuteText(functionFormatColumnInput);
        }

        public override bool Exists(IDatabaseExecutionWrapper wrapper)
        {
            // Only the insert function is checked, so the group counts as present even if the
            // others are missing.
            return wrapper.ObjectExists(SQLResources.RewindSQLFunctionInsertName);
        }

        public override void UnInstall(IDatabaseExecutionWrapper wrapper)
        {
            var deleteSql = SQLResources.RewindSQLFunctionDeleteAll;
            wrapper.ExecuteText(deleteSql);
        }

        public override void SetVersion(IDatabaseExecutionWrapper wrapper)
        {
            StampVersion(wrapper, ObjectType.FUNCTION, SQLResources.RewindSQLFunctionUpdateName);
            StampVersion(wrapper, ObjectType.FUNCTION, SQLResources.RewindSQLFunctionDeleteName);
            StampVersion(wrapper, ObjectType.FUNCTION, SQLResources.RewindSQLFunctionInsertName);
            StampVersion(wrapper, ObjectType.FUNCTION, SQLResources.RewindSQLFunctionFormatColumnName);
        }

        public override int GetCurrentVersion(IDatabaseExecutionWrapper wrapper)
        {
            // The update function's stamp stands for the whole group.
            return GetVersion(wrapper, ObjectType.FUNCTION, SQLResources.RewindSQLFunctionUpdateName);
        }

        public override int Version
        {
            get { return 3; }
        }
    }
}
