/*
 * Runs SQL against a database: plain commands, stored procedures, and DataTable queries with
 * parameters or a timeout. It can also drop a procedure or check that an object exists.
 */
using System.Data;

namespace SQLTableAudit.Library.Database
{
    public interface IDatabaseExecutionWrapper
    {
        void ExecuteText(string sqlCommand);

        DataTable ExecuteQuery(string sqlCommand);

        DataTable ExecuteQuery(string sqlCommand, System.Data.SqlClient.SqlParameter[] parameters);

        void ExecuteSp(string sqlCommand);

        void DropSp(string spName);

        bool ObjectExists(string name);

        DataTable ExecuteQueryWithTimeout(string sqlCommand, int timeoutSeconds);

        void ExecuteTextWithParams(string text, System.Data.SqlClient.SqlParameter[] parameters);
    }
}
