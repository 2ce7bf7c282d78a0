/*
 * Runs audit operations against one SQL Server database: adding and removing table auditing,
 * reading trigger state, rewinding data, copying tables and adding columns. There are two paths to
 * the database. AddAuditToTable, RemoveTableAudit and RewindData open their own SqlConnection from
 * the stored connection string, and the other methods go through the injected execution wrapper.
 * SQL text comes from SQLResources or the script repository. Placeholders in it are swapped by
 * string replacement, and table name and schema are passed as parameters built by
 * SqlTableService.ForTable. The short constructor builds the default repository and wrapper from
 * the same connection string.
 */
using System.Data;
using System.Data.SqlClient;
using SQLTableAudit.Library.AuditTable;
using SQLTableAudit.Library.Database;
using System;
using System.Linq;
using SQLTableAudit.Core;
using SQLTableAudit.Library.Rewinding;
using SQLTableAudit.Library.Tables;
using SQLTableAudit.Library.Tables.Queries;

namespace SQLTableAudit.Library.Audit
{
	public class SqlAuditService : IAuditService
	{
		/// <summary>
		/// Used directly by the methods that open their own connection, separately from the
		/// wrapper.
		/// </summary>
		private readonly string _connectionString;
		private readonly ISqlScriptRepository _scriptRepository;
		private readonly IDatabaseExecutionWrapper _databaseExecutionWrapper;

		public SqlAuditService(string connectionString) 
			: this(connectionString, new SqlScriptRepository(), new SqlDatabaseExecutionWrapper(connectionString))
		{
			
		}

		/// <summary>
		/// Stores the three values unchecked, so a null repository or wrapper only fails when a
		/// method first uses it.
		/// </summary>
		public SqlAuditService(string connectionString, ISqlScriptRepository scriptRepository, IDatabaseExecutionWrapper databaseExecutionWrapper)
		{
			_connectionString = connectionString;
			_scriptRepository = scriptRepository;
			_databaseExecutionWrapper = databaseExecutionWrapper;
		}

		/// <summary>
		/// Asks the wrapper whether the install's audit table exists, querying the database on
		/// every read.
		/// </summary>
		public bool AuditTableExists { get { return _databaseExecutionWrapper.ObjectExists(DataBaseInstall.Tables.AuditTable.AuditTableName); } }

		/// <summary>
		/// Audits a table
		/// </summary>
		public AddAuditResult AddAuditToTable(ITable table, bool logSql)
		{
			// Calls the add-table stored procedure with name, schema and the logSql flag; any SQL
			// error propagates, so the result is built only after a successful call.
			using (SqlConnection connection = new SqlConnection(_connectionString))
			{
				SqlCommand command = new SqlCommand(SQLResources.AddTableSPName, connection) { CommandType = CommandType.StoredProcedure };
				command.Parameters.AddWithValue("TableName", table.Name);
				command.Parameters.AddWithValue("SchemaName", table.Schema);
				command.Parameters.AddWithValue("AddSqlScriptLoggingAndColumns", logSql);

				connection.Open();
				command.ExecuteNonQuery();
			}

			// IsSuccess is always true here because failures throw before this point;
			// UniqueIdentity carries the table's fully qualified name.
			AddAuditResult result = new AddAuditResult();
			result.IsSuccess = true;
			result.UniqueIdentity = table.FullyQualifiedName;

			return result;
		}

		/// <summary>
		/// Removes auditing from a table
		/// </summary>
		public RemoveAuditResult RemoveTableAudit(ITable table)
		{
			// Same pattern as adding audit but without the logging flag; errors propagate instead
			// of producing a false result.
			using (SqlConnection connection = new SqlConnection(_connectionString))
			{
				SqlCommand command = new SqlCommand(SQLResources.RemoveTableSPName, connection) { CommandType = CommandType.StoredProcedure };
				command.Parameters.AddWithValue("TableName", table.Name);
				command.Parameters.AddWithValue("SchemaName", table.Schema);

				connection.Open();
				command.ExecuteNonQuery();
			}

			RemoveAuditResult result = new RemoveAuditResult();
			result.IsSuccess = true;
			return result;
		}

		/// <summary>
		/// Gets a TableAuditDetails class with extra information about the table
		/// </summary>
		public TableAuditDetails GetAuditDetails(ITable table)
		{
			// The query must return at least one row, since Rows[0] throws on an empty result.
			DataTable result =
				_databaseExecutionWrapper.ExecuteQuery(SQLResources.GetSingleTableDetails, SqlTableService.ForTable(table));
			// A trigger counts as present when its column text is non-empty; DBNull converts to an
			// empty string, so a NULL column reads as false.
			TableAuditDetails details = new TableAuditDetails()
								{
									HasDeleteTrigger = !string.IsNullOrEmpty(result.Rows[0]["DeleteTrigger"].ToString()),
									HasInsertTrigger = !string.IsNullOrEmpty(result.Rows[0]["InsertTrigger"].ToString()),
									HasUpdateTrigger = !string.IsNullOrEmpty(result.Rows[0]["UpdateTrigger"].ToString()),
								};
			return details;
		}

		/// <summary>
		/// The result is created before the command so the InfoMessage handler can set its flag
		/// while the procedure runs.
		/// </summary>
		public RewindDataResult RewindData(RewindArgs args)
		{
			RewindDataResult result = new RewindDataResult(args.ManupulationTable, this);

			using (SqlConnection conn = new SqlConnection(_connectionString))
			{
				// The procedure receives its arguments by position, so the order of the named
				// parameters in this text must match the procedure's signature.
				string script = @"[sqltableaudit].[RewindData] @TableName, @WhereClause, @IdentityColumn, @ManipulationTableName, @ManipulationSchemaName, @AsScript";
				var command = new SqlCommand(script, conn);
				// int.MaxValue seconds keeps a long rewind from hitting the command timeout.
				command.CommandTimeout = int.MaxValue;
				command.CommandType = CommandType.Text;
				// Attached before Open so any server message containing KEY_COLUMN_LIST during the
				// run sets OptionallyCheckForKeyColumnsRequired.
				command.Connection.InfoMessage += (sender, e) => { if(e.Message.Contains("KEY_COLUMN_LIST")) result.OptionallyCheckForKeyColumnsRequired = true; };
				command.Parameters.AddWithValue("TableName", args.Table.FullyQualifiedName);
				// The filter becomes an audit query for this table, and only its WHERE clause is
				// passed.
				command.Parameters.AddWithValue("WhereClause", args.DataFilter.ToQuery(args.Table).GetWhereClause());
				command.Parameters.AddWithValue("IdentityColumn", args.Table.IdentityColumnName);
				command.Parameters.AddWithValue("ManipulationTableName", args.ManupulationTable);
				command.Parameters.AddWithValue("ManipulationSchemaName", args.ManupulationTableSchema);
				command.Parameters.AddWithValue("AsScript", args.ForScript);
				
				conn.Open();

				SqlDataReader reader = command.ExecuteReader();
				// Each returned row contributes its first column as one script line; a NULL there
				// makes GetString throw.
				while (reader.Read())
				{
					result.SqlScript.Add(reader.GetString(0));
				}

				// Returning inside the using block still closes the connection on exit.
				return result;
			}
		}

		/// <summary>
		/// Copies the target table into destinationTable and reports the new table's name. A null
		/// identity column is sent as DBNull.Value because a SqlParameter whose Value is null is
		/// not sent at all.
		/// </summary>
		public TableCopyResult CreateTableCopy(IAuditTableQuery auditTableSelect, TableCopyMode mode, SqlTableService.TempTable destinationTable, ITable targetTable)
		{
			// ALL_DATA selects the full-copy script; any other mode selects the affected-data
			// script.
			string sqlscript = mode == TableCopyMode.ALL_DATA ? SQLResources.CopyTableAllData : SQLResources.CopyTableAffectedData;

			// The table and column names go in as parameters.
			var parameters = SqlTableService.ForTable(targetTable).Concat(new[] {
				new SqlParameter("@DestinationTableName", destinationTable.Name),
				new SqlParameter("@DestinationSchemaName", destinationTable.Schema),
				new SqlParameter("@IdentityColumn", (object)targetTable.IdentityColumnName ?? DBNull.Value) }).ToArray();
			// The non-copyable type list replaces its placeholder as text, before the key select
			// goes in.
			sqlscript = sqlscript.Replace("@datatypenoncopyable", ConstantsSQL.NonAuditingTableDataTypesSqlString());

			if (mode == TableCopyMode.AFFECTED_DATA)
			{
				// The key select carries the user's filter values, so it goes in last.
				sqlscript = sqlscript.Replace("@primarykeyselect", auditTableSelect.PrimaryKeySelect());
			}

			TableCopyResult result = new TableCopyResult();

			// Failures throw from the wrapper, so IsSuccess is set only after the script has run.
			_databaseExecutionWrapper.ExecuteTextWithParams(sqlscript, parameters);

			result.IsSuccess = true;
			result.OriginalTable = targetTable;
			result.NewTableName = destinationTable.FullQualified;

			return result;
		}

		/// <summary>
		/// Runs the add-missing-columns script with the audited table's parameters plus the
		/// target's name and schema.
		/// </summary>
		public void AddMissingColumnsToTargetTable(string targetTableName, string targetTableSchema, ITable auditedTable)
		{
			_databaseExecutionWrapper.ExecuteTextWithParams(
				SQLResources.AddMissingColumnsToTargetTable,
				SqlTableService.ForTable(auditedTable).Concat(new[] {
					new SqlParameter("@DestinationTableName", targetTableName),
					new SqlParameter("@DestinationSchemaName", targetTableSchema) }).ToArray()
				);
		}

		/// <summary>
		/// Uses the same non-copyable type placeholder as CreateTableCopy and returns the query's
		/// rows.
		/// </summary>
		public DataTable GetColumnsThatCannotBeAudited(ITable table)
		{
			return _databaseExecutionWrapper.ExecuteQuery(SQLResources.GetColumnsThatCannotBeAuditedOnTable
				.Replace("@datatypenoncopyable", ConstantsSQL.NonAuditingTableDataTypesSqlString()), SqlTableService.ForTable(table));
		}

		public void RemoveTempTable(string fqTempTableName)
		{
			_databaseExecutionWrapper.ExecuteText(SQLResources.DropTable.Replace("@fulltablename", fqTempTableName));
		}

		public DataTable GetTableData(string tableName)
		{
			return _databaseExecutionWrapper.ExecuteQuery(SQLResources.GetTableData.Replace("@tablename", tableName));
		}

		public void AddIdentityColumnToTable(ITable table, bool isBigint, string columnName)
		{
			string script = _scriptRepository.GetScript(DbObjectTemplates.Scripts.Tables.AddIdentity);
			// true gives BIGINT and false gives INT as the new column's type.
			string bigint = isBigint ? "BIGINT" : "INT";

			// All four placeholders are replaced as text before the script runs.
			script = script.Replace("@schemaname", table.Schema)
				.Replace("@tablename", table.Name)
				.Replace("@identitycolumnname", columnName)
				.Replace("@isbigint", bigint);

			_databaseExecutionWrapper.ExecuteText(script);
		}
	}
}
