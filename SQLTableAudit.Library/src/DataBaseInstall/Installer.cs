/*
 * Holds an ordered list of database objects and drives them as a group against one wrapper and
 * database. Objects come in through Add, which hands each the shared script repository. Install
 * then walks the list in that order, dropping and recreating any object that is missing or older
 * than its Version, and stamping the new version. RequiresUpgrade, VerifyAll and UnInstall walk
 * the same list in the same order.
 */
using System.Collections.Generic;
using SQLTableAudit.Library.Database;

namespace SQLTableAudit.Library.DataBaseInstall
{
    public class Installer
    {
        private readonly IDatabaseExecutionWrapper _wrapper;
        private readonly IDatabase _database;
        private readonly ISqlScriptRepository _scriptRepository;

        /// <summary>
        /// Without a repository argument a new SqlScriptRepository is used.
        /// </summary>
        public Installer(IDatabaseExecutionWrapper wrapper, IDatabase database) : this(wrapper, database, new SqlScriptRepository()){}

        private readonly List<DbObject> _objectsToInstall = new List<DbObject>();

        public Installer(IDatabaseExecutionWrapper wrapper, IDatabase database, ISqlScriptRepository scriptRepository)
        {
            _wrapper = wrapper;
            _database = database;
            _scriptRepository = scriptRepository;
        }

        public bool RequiresUpgrade
        {
            get
            {
                foreach (var objectToInstall in _objectsToInstall)
                {
                    // Stops at the first object that is missing or outdated, so later objects are
                    // not queried.
                    if (!objectToInstall.Exists(_wrapper)) return true;
                    if (!objectToInstall.IsUpToDate(_wrapper)) return true;
                }
                return false;
            }
        }

        public void Add(DbObject objectToInstall)
        {
            // Objects whose Install reads templates call ScriptRepository.GetScript, so they need
            // this set before Install runs.
            objectToInstall.ScriptRepository = _scriptRepository;
            _objectsToInstall.Add(objectToInstall);
        }

        public void Install()
        {
            foreach (var objectToInstall in _objectsToInstall)
            {
                var exists = objectToInstall.Exists(_wrapper);
                // An existing, up-to-date object is left alone. For example, a stored version of 1
                // with a Version of 2 leads to UnInstall, then Install, then SetVersion.
                if(!exists || !objectToInstall.IsUpToDate(_wrapper))
                {
                    if(exists)
                    {
                        objectToInstall.UnInstall(_wrapper);
                    }
                    objectToInstall.Install(_wrapper, _database);
                    // If Install throws, the loop ends before this point, and no version is
                    // stamped for this object or any later one.
                    objectToInstall.SetVersion(_wrapper);
                }
            }
        }

        public bool VerifyAll()
        {
            foreach (var objectToInstall in _objectsToInstall)
            {
                // Only existence is checked, so an outdated object still passes.
                if (!objectToInstall.Exists(_wrapper))
                {
                    return false;
                }
            }
            return true;
        }

        public void UnInstall()
        {
            foreach (var objectToInstall in _objectsToInstall)
            {
                if (objectToInstall.Exists(_wrapper))
                {
                    objectToInstall.UnInstall(_wrapper);
                }
            }
        }
    }
}
