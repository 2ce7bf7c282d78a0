/*
 * Discovers available servers within an optional timeout, or builds one from a name and instance.
 */
using System.Collections.Generic;

namespace SQLTableAudit.Library.Server
{
    public interface IServerManager
    {
        List<IServerInfo> GetListOfAvailableServers(int? timeoutSeconds);

        IServerInfo CreateCustomServer(string serverName);

        IServerInfo CreateCustomServer(string serverName, string instance);
    }
}
