/*
 * Installs a single rewind stored procedure from the resources as a versioned object at version 3,
 * with xml put in for the value-or-record placeholder on Azure. Existence, drop, stamp and read
 * all use the procedure's resource name with the kind PROCEDURE.
 */
using SQLTableAudit.Library.Database;
using SQLTableAudit.Library.Server;

namespace SQLTableAudit.Library.DataBaseInstall.StoredProcedures
{
    public class StoredProceduresRewind : DbObject
    {
        public StoredProceduresRewind()
        {
        }

        public override void Install(IDatabaseExecutionWrapper wrapper, IDatabase database)
        {
            var createRewindStoredProcSql = SQLResources.RewindTable;
            if(database.Server.GetSqlVersion() == SqlVersion.sAzure)
            {
                createRewindStoredProcSql = createRewindStoredProcSql.Replace(SQLResources.ValueOrRecordReplaceText, "xml");
            }
            wrapper.ExecuteText(createRewindStoredProcSql);
        }

        public override bool Exists(IDatabaseExecutionWrapper wrapper)
        {
            return wrapper.ObjectExists(SQLResources.RewindTableSPName);
        }

        public override void UnInstall(IDatabaseExecutionWrapper wrapper)
        {
            // DropSp ignores a failed drop, so Installer.Install goes straight on to run the
            // create script.
            wrapper.DropSp(SQLResources.RewindTableSPName);
        }

        public override void SetVersion(IDatabaseExecutionWrapper wrapper)
        {
            StampVersion(wrapper, ObjectType.PROCEDURE, SQLResources.RewindTableSPName);
        }

        public override int GetCurrentVersion(IDatabaseExecutionWrapper wrapper)
        {
            return GetVersion(wrapper, ObjectType.PROCEDURE, SQLResources.RewindTableSPName);
        }

        public override int Version
        {
            // A stored version below 3 makes Installer drop and recreate the procedure.
            get { return 3; }
        }
    }
}
