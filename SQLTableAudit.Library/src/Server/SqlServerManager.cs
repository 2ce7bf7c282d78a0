/*
 * Lists the SQL Server instances visible on the network and creates server entries for names
 * entered directly. Enumeration runs on a background task bounded by a timeout. A completed scan
 * is kept in static fields shared by every SqlServerManager and reused for 1800 seconds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace SQLTableAudit.Library.Server
{
    public class SqlServerManager : IServerManager
    {
        private static List<IServerInfo> _AvailableServersCache;
        private static DateTime? _LastSqlInstancesCheck;

        #region IServerManager Members

        public List<IServerInfo> GetListOfAvailableServers(int? timeoutSeconds)
        {
            // Lets keep it in memory for 30 minutes
            if (_AvailableServersCache != null && _LastSqlInstancesCheck.HasValue)
            {
                if (_LastSqlInstancesCheck.Value > DateTime.Now.AddSeconds(-1800))
                {
                    return _AvailableServersCache;
                }
            }

            var availableServers = new List<IServerInfo>();
            DataTable dataSources = null;

            // Runs the enumeration on a task so that the wait below can give up; after a timeout
            // the task keeps running and its result is discarded.
            var task = Task.Factory.StartNew(() =>
            {
                dataSources = System.Data.Sql.SqlDataSourceEnumerator.Instance.GetDataSources();
            }
            );

            // Converts seconds to milliseconds, so 3 gives 3000; with no value the wait is 5000
            // ms.
            int msTimeout = (timeoutSeconds.HasValue) ? timeoutSeconds.Value * 1000 : 5000;


            // A timed-out scan returns an empty list and leaves the cache as it was, so the next
            // call enumerates again.
            if (!task.Wait(msTimeout))
            {
                return availableServers;
            }
            foreach (DataRow item in dataSources.Rows)
            {
                availableServers.Add(new SqlServerInfo(item));
            }

            _AvailableServersCache = availableServers;
            _LastSqlInstancesCheck = DateTime.Now;

            return availableServers;
        }

        public IServerInfo CreateCustomServer(string serverName)
        {
            return SqlServerInfo.FromServerName(serverName);
        }

        public IServerInfo CreateCustomServer(string serverName, string instance)
        {
            return SqlServerInfo.FromServerName(serverName, instance);
        }
        #endregion
    }
}
