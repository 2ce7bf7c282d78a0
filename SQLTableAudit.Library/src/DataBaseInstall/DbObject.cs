/*
 * Base for each installable database object. Subclasses supply the create, drop, existence and
 * version logic, and this class holds the shared version bookkeeping. StampVersion and GetVersion
 * fill placeholders in resource SQL with the object kind, name and version, then run it through
 * the wrapper. IsUpToDate compares what the database reports with the Version the code carries.
 * The script repository is set from outside, by Installer.Add, before Install runs.
 */
using System.Data;
using System.Globalization;
using System.Linq;
using SQLTableAudit.Library.Database;

namespace SQLTableAudit.Library.DataBaseInstall
{
    public abstract class DbObject
    {
        /// <summary>
        /// ToString of these members is written into the version SQL, so the member names are the
        /// exact text the queries see.
        /// </summary>
        protected enum ObjectType
        {
            TABLE,
            PROCEDURE,
            FUNCTION
        }
        private ISqlScriptRepository _scriptRepository;
        public abstract void Install(IDatabaseExecutionWrapper wrapper, IDatabase database);
        public abstract bool Exists(IDatabaseExecutionWrapper wrapper);
        public abstract void UnInstall(IDatabaseExecutionWrapper wrapper);
        public abstract void SetVersion(IDatabaseExecutionWrapper wrapper);
        public abstract int GetCurrentVersion(IDatabaseExecutionWrapper wrapper);
        public abstract int Version{get;}

        public ISqlScriptRepository ScriptRepository
        {
            get { return _scriptRepository; }
            set { _scriptRepository = value; }
        }

        protected void StampVersion(IDatabaseExecutionWrapper wrapper, ObjectType type, string objectName)
        {
            var query = SQLResources.StampVersion;
            query = query.Replace(SQLResources.ObjectTypeReplace, type.ToString());
            query = query.Replace(SQLResources.ObjectNameReplace, objectName);
            // Invariant culture keeps the number as plain digits whatever the thread's culture.
            query = query.Replace(SQLResources.VersionReplace, Version.ToString(CultureInfo.InvariantCulture));
            var dt = wrapper.ExecuteQuery(query);
            // An empty result is treated as a failed stamp and raised as a DataException.
            if(dt.Rows.Count == 0)
            {
                throw new DataException(SQLResources.VersionStampFailureMsg);
            }
        }

        protected int GetVersion(IDatabaseExecutionWrapper wrapper, ObjectType type, string objectName)
        {
            var query = SQLResources.GetObjectVersion;
            query = query.Replace(SQLResources.ObjectTypeReplace, type.ToString());
            query = query.Replace(SQLResources.ObjectNameReplace, objectName);
            var dt = wrapper.ExecuteQuery(query);
            if (dt.Rows.Count == 0)
            {
                return 0; // obj not installed
            }
            // Only the first row counts, and int.Parse throws if that column does not hold integer
            // text.
            var version = int.Parse(dt.Rows.Cast<DataRow>().First()[SQLResources.VersionColumnName].ToString());
            return version;
        }

        public bool IsUpToDate(IDatabaseExecutionWrapper wrapper)
        {
            // Uses >=, so with Version 3 a stored 3 or 4 counts as up to date, while the 0
            // returned for a missing stamp does not.
            return GetCurrentVersion(wrapper) >= Version;
        }
    }
}
