/*
 * Event data that carries the list of managed databases together with one database, both settable
 * after construction.
 */
using System;
using System.Collections.Generic;
using SQLTableAudit.Library.Database;

namespace SQLTableAudit.Library
{
    public class DataBaseListChangedEventArgs : EventArgs
    {
        private List<IDatabase> _managedDataBases;
        private IDatabase _database;

        public DataBaseListChangedEventArgs(List<IDatabase> databases, IDatabase database)
        {
            // The list is kept by reference, so later changes to the caller's list show through
            // ManagedDataBases.
            ManagedDataBases = databases;
            Database = database;
        }

        public List<IDatabase> ManagedDataBases
        {
            get { return _managedDataBases; }
            set { _managedDataBases = value; }
        }

        public IDatabase Database
        {
            get { return _database; }
            set { _database = value; }
        }
    }
}
