/*
 * Describes one SQL Server instance and connects to it to list its databases and detect its
 * version. An instance is built from a SqlDataSourceEnumerator row, from explicit values, or from
 * a bare server name. SetAuthenticationMode must be called before GetDataBases, and that same mode
 * is passed to every database returned. Connections are built through SqlConnectionStringProvider
 * with no database name, so they open against tempdb. The detected version is cached per instance
 * once a known product string is matched.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.NetworkInformation;
using SQLTableAudit.Library.Database;

namespace SQLTableAudit.Library.Server
{
    public class SqlServerInfo : IUniqueName, IServerInfo
    {
        private IAuthenticationMode _Mode;
        private string _ServerName;
        private string _InstanceName;
        private string _IsClustered;
        private string _Version;
        private SqlVersion? _SqlVersion = null;

        /// <summary>
        /// Reads the ServerName, InstanceName, IsClustered and Version columns; DBNull values
        /// become empty strings.
        /// </summary>
        public SqlServerInfo(DataRow row)
        {
            ServerName = row["ServerName"].ToString();
            InstanceName = row["InstanceName"].ToString();
            IsClustered = row["IsClustered"].ToString();
            Version = row["Version"].ToString();
        }

        public SqlServerInfo(string serverName, string instanceName, string isClustered, string version)
        {
            ServerName = serverName;
            InstanceName = instanceName;
            IsClustered = isClustered;
            Version = version;
        }

        /// <summary>
        /// Used by the FromServerName factories, which leave IsClustered and Version null.
        /// </summary>
        private SqlServerInfo()
        {
        }

        public static SqlServerInfo FromServerName(string serverName)
        {
            return new SqlServerInfo { ServerName = serverName };
        }

        public static SqlServerInfo FromServerName(string serverName, string instance)
        {
            return new SqlServerInfo { ServerName = serverName, InstanceName = instance };
        }

        public void SetAuthenticationMode(IAuthenticationMode mode)
        {
            _Mode = mode;
        }


        public string ServerName
        {
            get { return _ServerName; }
            set { _ServerName = value; }
        }

        public string InstanceName
        {
            get { return _InstanceName; }
            set { _InstanceName = value; }
        }

        /// <summary>
        /// Returns the server name alone, or server\instance when InstanceName is non-empty;
        /// UniqueName returns this same value.
        /// </summary>
        public string GetFullName
        {
            get
            {
                string res = ServerName;
                if (!string.IsNullOrEmpty(InstanceName))
                {
                    res += @"\" + InstanceName;
                }
                return res;
            }
        }

        public string IsClustered
        {
            get { return _IsClustered; }
            set { _IsClustered = value; }
        }

        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        /// <summary>
        /// With a timeout, the server is pinged first, and an unreachable server yields an empty
        /// list instead of an exception; the same timeout then goes into the connection string and
        /// the query. Without a timeout, neither the ping nor a timeout is applied. Each row of the
        /// result becomes a SqlDatabase that shares this server and its mode.
        /// </summary>
        public List<IDatabase> GetDataBases(int? timeout)
        {
            // Checked first because every connection below needs the mode's credential section.
            if (_Mode == null)
            {
                throw new ArgumentException("No authentication mode has been set for this ServerInfo object.");
            }

            if (timeout.HasValue && !IsServerReachable(ServerName, timeout.Value))
            {
                return new List<IDatabase>();
            }

            // A null database name makes the provider target tempdb, so the database list query
            // runs with tempdb as its database.
            IConnectionStringProvider csProvider = new SqlConnectionStringProvider(this, _Mode, null);
            string connectionString = null;

            if (timeout.HasValue)
            {
                connectionString = csProvider.GetConnectionString(timeout.Value);
            }
            else
            {
                connectionString = csProvider.GetConnectionString();
            }

            IDatabaseExecutionWrapper db = new SqlDatabaseExecutionWrapper(connectionString);

            var ret = new List<IDatabase>();

            DataTable databases = null;
            if (timeout.HasValue)
            {
                databases = db.ExecuteQueryWithTimeout(SQLResources.GetAllDatabases, timeout.Value);
            }
            else
            {
                databases = db.ExecuteQuery(SQLResources.GetAllDatabases);
            }

            foreach (DataRow item in databases.Rows)
            {
                ret.Add(new SqlDatabase(this, item["Name"].ToString(), _Mode));
            }
            return ret;
        }

        /// <summary>
        /// Treats an empty name and "." as reachable without pinging. Otherwise it sends one ping
        /// with the timeout converted to milliseconds, so 10 seconds becomes 10000. Any exception,
        /// such as an unresolvable host name, counts as unreachable.
        /// </summary>
        private bool IsServerReachable(string pingUrl, int timeoutSeconds)
        {
            if (string.IsNullOrEmpty(pingUrl))
            {
                return true;
            }
            if (pingUrl.Equals(".")) // Don't ping localhost
            {
                return true;
            }
            try
            {
                using (var ping = new Ping())
                {
                    var reply = ping.Send(pingUrl, timeoutSeconds * 1000);
                    return reply.Status == IPStatus.Success;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override string ToString()
        {
            return ServerName;
        }


        public string UniqueName
        {
            get { return GetFullName; }
        }

        public SqlVersion GetSqlVersion()
        {
            if (_SqlVersion.HasValue)
            {
                return _SqlVersion.Value;
            }

            IConnectionStringProvider csProvider = new SqlConnectionStringProvider(this, _Mode, null);
            IDatabaseExecutionWrapper db = new SqlDatabaseExecutionWrapper(csProvider.GetConnectionString());
            DataTable version = db.ExecuteQuery("select @@version");
            if (version.Rows.Count > 0)
            {
                string sqlVersion = version.Rows[0][0].ToString();
                if (sqlVersion.Contains("Microsoft SQL Server 2005"))
                {
                    _SqlVersion = SqlVersion.s2005;
                    return SqlVersion.s2005;
                }
                if (sqlVersion.Contains("Microsoft SQL Server 2008"))
                {
                    _SqlVersion = SqlVersion.s2008;
                    return SqlVersion.s2008;
                }
                if (sqlVersion.Contains("Microsoft SQL Server 2012"))
                {
                    _SqlVersion = SqlVersion.s2012;
                    return SqlVersion.s2012;
                }
                if (sqlVersion.Contains("Microsoft SQL Azure"))
                {
                    _SqlVersion = SqlVersion.sAzure;
                    return SqlVersion.sAzure;
                }
            }

            return SqlVersion.s2005;
        }
    }
}
