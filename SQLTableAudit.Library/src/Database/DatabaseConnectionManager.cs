using System;
using System.Collections.Generic;
using System.Linq;
using SQLTableAudit.Library.Server;
using SQLTableAudit.Library.Tables;

namespace SQLTableAudit.Library.Database
{
    /// <summary>
    /// Keeps the connected databases with their tables, read through the table service, and
    /// raises DatabaseListChanged once for each database that is added, refreshed or removed.
    /// </summary>
    public class DatabaseConnectionManager : IDatabaseConnectionManager
    {
        private readonly ITableService _tableService;

        public DatabaseConnectionManager(ITableService tableService)
        {
            _tableService = tableService;
            Databases = new List<IDatabase>();
        }

        public List<IDatabase> Databases { get; private set; }

        public event Action<DataBaseListChangedEventArgs> DatabaseListChanged = delegate { };

        /// <summary>
        /// The tables are read first, so a database that cannot be read is not added.
        /// </summary>
        public void AddDataBase(IDatabase database)
        {
            database.Tables = _tableService.GetAllTables(database);
            Databases.Add(database);
            DatabaseListChanged(new DataBaseListChangedEventArgs(Databases, database));
        }

        public void DisconnectServer(IServerInfo info)
        {
            foreach (var database in Databases.Where(d => d.Server.UniqueName == info.UniqueName).ToList())
            {
                DisconnectDatabase(database);
            }
        }

        public void RefreshTables()
        {
            foreach (var database in Databases)
            {
                database.Tables = _tableService.GetAllTables(database);
                DatabaseListChanged(new DataBaseListChangedEventArgs(Databases, database));
            }
        }

        public void DisconnectDatabase(IDatabase iDatabase)
        {
            Databases.Remove(iDatabase);
            DatabaseListChanged(new DataBaseListChangedEventArgs(Databases, iDatabase));
        }
    }
}
