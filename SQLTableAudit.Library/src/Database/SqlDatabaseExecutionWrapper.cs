/*
 * Runs SQL against SQL Server. Each call opens its own SqlConnection from the stored connection
 * string and closes it when the using block ends. Before any command runs, the header placeholder
 * is replaced with the header text from the resources. Queries fill a DataSet and return its first
 * table, ObjectExists builds its check from a resource query, and DropSp and ExecuteSp run
 * procedure commands. No state is shared between calls except the connection string.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SQLTableAudit.Library.Database
{
    public class SqlDatabaseExecutionWrapper : IDatabaseExecutionWrapper
    {
        private readonly string _connectionString;

        public SqlDatabaseExecutionWrapper(string connectionString)
        {
            _connectionString = connectionString;
        }

        public void ReplaceHeader(ref string sqlCommand)
        {
            // Replaces every occurrence of the placeholder; text without it is left unchanged.
            sqlCommand = sqlCommand.Replace(SQLResources.HeaderTextReplace, SQLResources.HeaderText);
        }

        public void ExecuteText(string sqlCommand)
        {
            ReplaceHeader(ref sqlCommand);
            using (var conn = new SqlConnection(_connectionString))
            {
                var cmd = new SqlCommand(sqlCommand, conn);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public DataTable ExecuteQuery(string sqlCommand)
        {
            // An empty parameter array makes the AddRange in the overload a no-op.
            return ExecuteQuery(sqlCommand, new SqlParameter[0]);
        }

        /// <summary>
        /// The header is replaced and the parameters are added in array order; only the first
        /// result set is returned.
        /// </summary>
        public DataTable ExecuteQuery(string sqlCommand, SqlParameter[] parameters)
        {
            ReplaceHeader(ref sqlCommand);
            using (var conn = new SqlConnection(_connectionString))
            {
                var cmd = new SqlCommand(sqlCommand, conn);
                cmd.Parameters.AddRange(parameters);
                var da = new SqlDataAdapter(cmd);
                conn.Open();
                var ds = new DataSet();
                da.Fill(ds);
                // The command must yield at least one result set. With none, the DataSet has no
                // tables and this indexer throws.
                return ds.Tables[0];
            }
        }

        public DataTable ExecuteQueryWithTimeout(string sqlCommand, int timeoutSeconds)
        {
            ReplaceHeader(ref sqlCommand);
            using (var conn = new SqlConnection(_connectionString))
            {
                var cmd = new SqlCommand(sqlCommand, conn);
                // Measured in seconds, as ADO.NET defines it; 0 lets the command wait without
                // limit.
                cmd.CommandTimeout = timeoutSeconds;
                var da = new SqlDataAdapter(cmd);
                conn.Open();
                var ds = new DataSet();
                da.Fill(ds);
                return ds.Tables[0];
            }
        }       

        public bool ObjectExists(string objectName)
        {
            var query = SQLResources.ObjectExistsSQL;

            using (var conn = new SqlConnection(_connectionString))
            {
                query = query.Replace(SQLResources.ObjectNameReplace, objectName);
                ReplaceHeader(ref query);
                var cmd = new SqlCommand(query, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                // Convert.ToBoolean gives false for a null scalar, as when no row comes back, and
                // true for any non-zero number such as 1.
                return Convert.ToBoolean(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Looks for the object in the given schema; the header is replaced before the name is put in.
        /// </summary>
        public bool ObjectExists(string objectName, string schema)
        {
            var query = SQLResources.ObjectExistsSQL;
            ReplaceHeader(ref query);

            using (var conn = new SqlConnection(_connectionString))
            {
                // The name is written as schema.objectName, so dbo and Orders give dbo.Orders.
                query = query.Replace(SQLResources.ObjectNameReplace, schema + "." + objectName);
                var cmd = new SqlCommand(query, conn);
                cmd.CommandType = CommandType.Text;
                conn.Open();
                return Convert.ToBoolean(cmd.ExecuteScalar());
            }
        }

        public void DropSp(string spName)
        {
            // Any exception from opening or running the drop, including one for a procedure that
            // does not exist, is caught and discarded, so callers never learn whether the drop
            // ran.
            try
            {
                using (var conn = new SqlConnection(_connectionString))
                {
                    // The name is appended as given, so it must already be a valid procedure name,
                    // quoted if needed.
                    var cmd = new SqlCommand("drop procedure " + spName, conn);
                    var query = cmd.CommandText;
                    ReplaceHeader(ref query);
                    cmd.CommandText = query;
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception){}
        }

        /// <summary>
        /// Parameters are added in array order; a failure reaches the caller.
        /// </summary>
        public void ExecuteTextWithParams(string text, SqlParameter[] parameters)
        {
            using (var conn = new SqlConnection(_connectionString))
            {
                var cmd = new SqlCommand(text, conn);
                var query = cmd.CommandText;
                ReplaceHeader(ref query);
                cmd.CommandText = query;
                foreach (var param in parameters)
                {
                    cmd.Parameters.Add(param);
                }
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public void ExecuteSp(string sqlCommand)
        {
            ReplaceHeader(ref sqlCommand);
            using (var conn = new SqlConnection(_connectionString))
            {
                var cmd = new SqlCommand(sqlCommand, conn);
                // With the StoredProcedure type, the text must be just the procedure name, and no
                // parameters are supplied here.
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
