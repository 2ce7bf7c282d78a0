/*
 * Installs one SQL function from the resources as a versioned object at version 1. On Azure, the
 * value-or-record placeholder in its script becomes xml before it runs. Existence, stamping and
 * version reads all go through the function's resource name, with the kind FUNCTION.
 */
using SQLTableAudit.Library.Database;
using SQLTableAudit.Library.DbObjectTemplates;
using SQLTableAudit.Library.Server;

namespace SQLTableAudit.Library.DataBaseInstall.Other
{
    public class TableAuditGetConvertSQLFunction : DbObject
    {
        public TableAuditGetConvertSQLFunction()
        {
        }

        public override void Install(IDatabaseExecutionWrapper wrapper, IDatabase database)
        {
            var createSql = SQLResources.TableAuditGetConvertSQL;

            if (database.Server.GetSqlVersion() == SqlVersion.sAzure)
            {
                createSql = createSql.Replace(SQLResources.ValueOrRecordReplaceText, "xml");
            }

            wrapper.ExecuteText(createSql);
        }

        public override bool Exists(IDatabaseExecutionWrapper wrapper)
        {
            return wrapper.ObjectExists(SQLResources.TableAuditGetConvertSQLName);
        }

        public override void UnInstall(IDatabaseExecutionWrapper wrapper)
        {
            var deleteSql = SQLResources.TableAuditGetConvertSQLRemove;
            // Removal runs a fixed resource script through ExecuteText rather than DropSp, so a
            // failure here reaches the caller.
            wrapper.ExecuteText(deleteSql);
        }

        public override void SetVersion(IDatabaseExecutionWrapper wrapper)
        {
            StampVersion(wrapper, ObjectType.FUNCTION, SQLResources.TableAuditGetConvertSQLName);
        }

        public override int GetCurrentVersion(IDatabaseExecutionWrapper wrapper)
        {
            return GetVersion(wrapper, ObjectType.FUNCTION, SQLResources.TableAuditGetConvertSQLName);
        }

        public override int Version
        {
            // Raising this makes Installer drop and recreate the function wherever a lower version
            // is stored.
            get { return 1; }
        }
    }
}
