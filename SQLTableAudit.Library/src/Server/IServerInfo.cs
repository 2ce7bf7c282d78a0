/*
 * One SQL server that lists its databases within an optional timeout, accepts a login mode, and
 * reports its names and SqlVersion.
 */
using System.Collections.Generic;
using SQLTableAudit.Core;
using SQLTableAudit.Library.Database;

namespace SQLTableAudit.Library.Server
{
    public interface IServerInfo : IUniqueName
    {
        List<IDatabase> GetDataBases(int? timeout);

        void SetAuthenticationMode(IAuthenticationMode mode);

        string ServerName { get; set; }

        string GetFullName { get; }

        SqlVersion GetSqlVersion();
    }
}
