using System.Collections.Generic;
using SQLTableAudit.Library.Server;
using SQLTableAudit.Library.Tables;

namespace SQLTableAudit.Library.Database
{
    /// <summary>
    /// One database on a SQL Server; the connection string is built for it on each read, so a
    /// changed Mode takes effect at once.
    /// </summary>
    public class SqlDatabase : IDatabase
    {
        private readonly SqlServerInfo _server;

        public SqlDatabase(SqlServerInfo server, string name, IAuthenticationMode mode)
        {
            _server = server;
            Name = name;
            Mode = mode;
        }

        public IServerInfo Server
        {
            get { return _server; }
        }

        public string Name { get; private set; }

        public string ConnectionString
        {
            get { return new SqlConnectionStringProvider(_server, Mode, Name).GetConnectionString(); }
        }

        public IAuthenticationMode Mode { get; set; }

        public List<ITable> Tables { get; set; }

        public List<ITable> FilteredTables { get; set; }

        /// <summary>
        /// The server's unique name and the database name, e.g. "db01\SQLEXPRESS.Sales".
        /// </summary>
        public string UniqueName
        {
            get { return _server.UniqueName + "." + Name; }
        }
    }
}
