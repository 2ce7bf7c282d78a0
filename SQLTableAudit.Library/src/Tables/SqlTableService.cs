/*
 * Reads table, column and schema metadata by running SQL resource queries through
 * SqlDatabaseExecutionWrapper on the database's connection string, and generates names for global
 * temporary tables. GetAuditedTables reuses GetAllTables and filters in memory, so both methods
 * see the same rows. Every table GetAllTables returns has ParentDatabase set to the database
 * passed in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using SQLTableAudit.Library.Database;

namespace SQLTableAudit.Library.Tables
{
    public class SqlTableService : ITableService
    {
        public List<ITable> GetAuditedTables(IDatabase db)
        {
            List<ITable> tables = GetAllTables(db);
            return tables.Where(a => a.IsAudited).ToList();
        }

        public List<ITable> GetAllTables(IDatabase db)
        {
            var dbWrapper = new SqlDatabaseExecutionWrapper(db.ConnectionString);
            string sql = SQLResources.GetAllTables;
            // The non-auditable type list is spliced into the SQL text in place of the
            // @unusedDataTypes token, not bound as a parameter.
            sql = sql.Replace("@unusedDataTypes", ConstantsSQL.NonAuditingTableDataTypesSqlString());

            DataTable dataTable = dbWrapper.ExecuteQuery(sql);
            var tables = new FillableList<SqlTable>(dataTable).Cast<ITable>().ToList();

            foreach (ITable table in tables)
            {
                table.ParentDatabase = db;
            }

            return tables;
        }

        public List<Column> GetTableColumns(IDatabase db, ITable table)
        {
            var dbWrapper = new SqlDatabaseExecutionWrapper(db.ConnectionString);
            string sql = SQLResources.GetColumnsForTable;

            // Table and schema names go in as parameters.
            DataTable dataTable = dbWrapper.ExecuteQuery(sql, ForTable(table));

            var columns = new List<Column>();
            // Columns are read by position: the first is the column name and the second is its
            // data type.
            foreach (DataRow dr in dataTable.Rows.Cast<DataRow>().ToList())
            {
                columns.Add(new Column() { Name = dr.ItemArray[0].ToString(), DataType = dr.ItemArray[1].ToString() });
            }

            return columns;
        }

        /// <summary>
        /// The table's name and schema as the @TableName and @SchemaName parameters of a query.
        /// </summary>
        internal static SqlParameter[] ForTable(ITable table)
        {
            return new[] { new SqlParameter("@TableName", table.Name), new SqlParameter("@SchemaName", table.Schema) };
        }

        /// <summary>
        /// FullQualified brackets both parts, so dbo and ##abc give [dbo].[##abc].
        /// </summary>
        public struct TempTable
        {

            public string Name { get; set; }

            public string Schema { get; set; }

            public string FullQualified
            {
                get
                {
                    return "[" + Schema + "].[" + Name + "]";
                }
            }
        }

        /// <summary>
        /// The ## prefix makes SQL Server treat the table as a global temporary table, visible to
        /// other connections. The GUID without hyphens adds 32 hex digits to keep the names
        /// distinct.
        /// </summary>
        public static TempTable GetTempTableName()
        {
            return new TempTable()
            {
                Name = "##" + Guid.NewGuid().ToString().Replace("-", string.Empty),
                Schema = "dbo"
            };
        }

        public List<string> GetAllSchemas(IDatabase db)
        {
            var dbWrapper = new SqlDatabaseExecutionWrapper(db.ConnectionString);
            DataTable dt = dbWrapper.ExecuteQuery(SQLResources.GetAllSchemas);

            var schemas = new List<string>();
            dt.Rows.Cast<DataRow>().ToList().ForEach(item => schemas.Add(item["SchemaName"].ToString()));

            return schemas;
        }
    }
}
