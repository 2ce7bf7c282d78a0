/*
 * Builds SQL Server connection strings from a server, an authentication mode and an optional
 * database name. The server part is the server name, or server\instance when an instance is set. A
 * null or empty database name becomes tempdb, and the authentication mode supplies the trailing
 * credential section.
 */
namespace SQLTableAudit.Library.Server
{
    public class SqlConnectionStringProvider : IConnectionStringProvider
    {
        private readonly SqlServerInfo _ServerInfo;
        private readonly IAuthenticationMode _AuthenticationMode;
        private readonly string _DatabaseName;

        public SqlConnectionStringProvider(SqlServerInfo server, IAuthenticationMode mode, string name)
        {
            _ServerInfo = server;
            _AuthenticationMode = mode;
            _DatabaseName = name;
        }

        public string GetConnectionString()
        {
            return string.Format("server={0};database={1};{2}",
                FormatServer(),
                !string.IsNullOrEmpty(_DatabaseName) ? _DatabaseName : "tempdb",
                _AuthenticationMode.GetConnectionStringAuthenticationSection());
        }

        private string FormatServer()
        {
            if (string.IsNullOrEmpty(_ServerInfo.InstanceName))
            {
                return _ServerInfo.ServerName;
            }

            return string.Format("{0}\\{1}", _ServerInfo.ServerName, _ServerInfo.InstanceName);
        }


        /// <summary>
        /// Works like the parameterless overload but appends Timeout, formatted in invariant
        /// culture; for example server SRV, instance SQL1, no database and timeout 15 give
        /// server=SRV\SQL1;database=tempdb;&lt;auth section&gt;;Timeout=15.
        /// </summary>
        public string GetConnectionString(int timeout)
        {
            const string ConnectionString = "server={0};database={1};{2};Timeout={3}";
            return string.Format(ConnectionString, FormatServer(),
                                 !string.IsNullOrEmpty(_DatabaseName) ? _DatabaseName : "tempdb",
                                 _AuthenticationMode.GetConnectionStringAuthenticationSection(),
                                 timeout.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
