/*
 * Installs a schema trigger whose script comes from the template repository, so ScriptRepository
 * must be set first. Unlike the other objects, it does not use the base StampVersion and
 * GetVersion. It has its own stamp and read queries, which take only the version number and no
 * object kind or name. Existence is decided by whether its check query returns any row.
 */
using System.Data;
using System.Linq;
using SQLTableAudit.Library.Database;
using SQLTableAudit.Library.Server;

namespace SQLTableAudit.Library.DataBaseInstall.Other
{
    public class SchemaTrigger : DbObject
    {
        public SchemaTrigger()
        {
        }

        public override void Install(IDatabaseExecutionWrapper wrapper, IDatabase database)
        {
            // Throws a NullReferenceException if ScriptRepository was never set; Installer.Add
            // sets it.
            var schemaFunction = ScriptRepository.GetScript(DbObjectTemplates.SqlObjects.Other.SchemaTrigger);

            if (database.Server.GetSqlVersion() == SqlVersion.sAzure)
            {
                schemaFunction = schemaFunction.Replace(SQLResources.ValueOrRecordReplaceText, "xml");
            }

            wrapper.ExecuteText(schemaFunction);
        }

        public override bool Exists(IDatabaseExecutionWrapper wrapper)
        {
            return wrapper.ExecuteQuery(SQLResources.TableAuditSchemaTriggerExists).Rows.Count > 0;
        }

        public override void UnInstall(IDatabaseExecutionWrapper wrapper)
        {
            var deleteTrigger = SQLResources.TableAuditSchemaTriggerDelete;
            wrapper.ExecuteText(deleteTrigger);
        }

        public override void SetVersion(IDatabaseExecutionWrapper wrapper)
        {
            var query = SQLResources.StampVersionSchemaTrigger;
            query = query.Replace(SQLResources.VersionReplace, Version.ToString(System.Globalization.CultureInfo.InvariantCulture));
            var dt = wrapper.ExecuteQuery(query);
            if (dt.Rows.Count == 0)
            {
                throw new DataException(SQLResources.VersionStampFailureMsg);
            }
        }

        /// <summary>
        /// An empty result throws a DataException here, unlike GetVersion, which returns 0.
        /// Installer only reaches this after Exists has returned true, because its checks
        /// short-circuit on a missing object.
        /// </summary>
        public override int GetCurrentVersion(IDatabaseExecutionWrapper wrapper)
        {
            var query = SQLResources.GetSchemaTriggerObjectVersion;
            // The code's own Version is written into the read query as well.
            query = query.Replace(SQLResources.VersionReplace, Version.ToString(System.Globalization.CultureInfo.InvariantCulture));
            var dt = wrapper.ExecuteQuery(query);
            if (dt.Rows.Count == 0)
            {
                throw new DataException(SQLResources.VersionStampFailureMsg);
            }

            var version = int.Parse(dt.Rows.Cast<DataRow>().First()[SQLResources.VersionColumnName].ToString());
            return version;
        }

        public override int Version
        {
            get { return 2; }
        }
    }
}
