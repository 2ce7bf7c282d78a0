/*
 * Describes one database on a connected server: its name, connection string and login mode, plus
 * two table lists, the full set and a filtered subset.
 */
using System.Collections.Generic;
using SQLTableAudit.Core;
using SQLTableAudit.Library.Helpers;
using SQLTableAudit.Library.Server;
using SQLTableAudit.Library.Tables;

namespace SQLTableAudit.Library.Database
{
    public interface IDatabase : IUniqueName
    {
        IServerInfo Server { get; }

        string Name { get; }

        string ConnectionString { get; }

        IAuthenticationMode Mode { get; set; }


        List<ITable> Tables { get; set; }

        List<ITable> FilteredTables { get; set; }
    }
}
