/*
 * Holds the open databases and lets callers add one, disconnect a database or a whole server, and
 * refresh tables. List changes are raised through an event.
 */
using System;
using System.Collections.Generic;
using SQLTableAudit.Library.Database;

namespace SQLTableAudit.Library.Database
{
    public interface IDatabaseConnectionManager
    {
        List<IDatabase> Databases { get; }

        void AddDataBase(IDatabase database);

        void DisconnectServer(Server.IServerInfo info);

        event Action<DataBaseListChangedEventArgs> DatabaseListChanged;

        void RefreshTables();

        void DisconnectDatabase(IDatabase iDatabase);
    }
}
