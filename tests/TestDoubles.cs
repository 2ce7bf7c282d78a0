using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SqlVersion = SQLTableAudit.Library.Server.SqlVersion;
using SQLTableAudit.Library;
using SQLTableAudit.Library.Database;
using SQLTableAudit.Library.Server;
using SQLTableAudit.Library.Tables;
using Xunit;

/// <summary>
/// Records what the code sends to the database, and the parameters as "@name=value"; queries are
/// answered by Answer (an empty table unless a test says otherwise) and existence by Exists.
/// </summary>
internal sealed class RecordingWrapper : IDatabaseExecutionWrapper
{
    public readonly List<string> Sent = new List<string>();
    public readonly List<string> Parameters = new List<string>();
    public Func<string, DataTable> Answer = sql => new DataTable();
    public Func<string, bool> Exists = name => false;

    public void ExecuteText(string sqlCommand) { Sent.Add(sqlCommand); }
    public DataTable ExecuteQuery(string sqlCommand) { Sent.Add(sqlCommand); return Answer(sqlCommand); }
    public void ExecuteSp(string sqlCommand) { Sent.Add(sqlCommand); }
    public void DropSp(string spName) { Sent.Add("drop procedure " + spName); }
    public bool ObjectExists(string name) { return Exists(name); }
    public DataTable ExecuteQueryWithTimeout(string sqlCommand, int timeoutSeconds) { return ExecuteQuery(sqlCommand); }
    public void ExecuteTextWithParams(string text, SqlParameter[] parameters) { Sent.Add(text); Record(parameters); }
    public DataTable ExecuteQuery(string sqlCommand, SqlParameter[] parameters) { Record(parameters); return ExecuteQuery(sqlCommand); }
    private void Record(SqlParameter[] parameters) { Parameters.AddRange(parameters.Select(p => p.ParameterName + "=" + p.Value)); }

    public static DataTable Rows(string column, params object[] values)
    {
        var table = new DataTable();
        table.Columns.Add(column, values.Length > 0 ? values[0].GetType() : typeof(string));
        foreach (var value in values)
        {
            table.Rows.Add(value);
        }
        return table;
    }
}

/// <summary>
/// A server of a given version and a database on it, for code that asks the version.
/// </summary>
internal sealed class TestServer : IServerInfo
{
    private readonly SqlVersion _version;
    public TestServer(SqlVersion version) { _version = version; ServerName = "testserver"; }
    public List<IDatabase> GetDataBases(int? timeout) { throw new NotSupportedException(); }
    public void SetAuthenticationMode(IAuthenticationMode mode) { }
    public string ServerName { get; set; }
    public string GetFullName { get { return ServerName; } }
    public SqlVersion GetSqlVersion() { return _version; }
    public string UniqueName { get { return ServerName; } }
}

internal sealed class TestDatabase : IDatabase
{
    public TestDatabase(IServerInfo server, string name) { Server = server; Name = name; }
    public IServerInfo Server { get; private set; }
    public string Name { get; private set; }
    public string ConnectionString { get { return "server=testserver;database=" + Name; } }
    public IAuthenticationMode Mode { get; set; }
    public List<ITable> Tables { get; set; }
    public List<ITable> FilteredTables { get; set; }
    public string UniqueName { get { return Server.UniqueName + "." + Name; } }
}

internal static class Sql
{
    public static SqlTable Table(string schema, string name, string identityColumn = "Id", string identityType = "int", int notAuditable = 0)
    {
        return new SqlTable { Schema = schema, Name = name, IdentityColumnName = identityColumn, IdentityColumnType = identityType, NotAuditableColumns = notAuditable };
    }

    /// <summary>
    /// Parses as SQL Server 2005 does, after the header swap that SqlDatabaseExecutionWrapper
    /// makes on everything it runs.
    /// </summary>
    public static void AssertParses(string sql)
    {
        IList<ParseError> errors;
        new TSql90Parser(true).Parse(new StringReader(sql.Replace(SQLResources.HeaderTextReplace, SQLResources.HeaderText)), out errors);
        Assert.True(errors.Count == 0, string.Join("\n", errors.Select(e => e.Line + ": " + e.Message)) + "\n" + sql);
    }

    /// <summary>
    /// The templates are read from paths relative to the current folder, as the program reads them.
    /// </summary>
    public static void InProgramFolder()
    {
        Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
    }
}

/// <summary>
/// Hands out the tables and columns it was given; GetAllTables counts its calls and returns a
/// new list each time.
/// </summary>
internal sealed class TestTableService : ITableService
{
    public Func<IDatabase, List<ITable>> Tables = database => new List<ITable>();
    public List<Column> Columns = new List<Column>();
    public int TableReads;

    public List<ITable> GetAuditedTables(IDatabase db) { throw new NotSupportedException(); }
    public List<ITable> GetAllTables(IDatabase db) { TableReads++; return Tables(db); }
    public List<string> GetAllSchemas(IDatabase db) { throw new NotSupportedException(); }
    public List<Column> GetTableColumns(IDatabase db, ITable table) { return Columns; }
}

internal static class Ui
{
    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
    }

    /// <summary>
    /// Runs the message loop until the condition holds or the seconds have gone.
    /// </summary>
    public static void PumpUntil(Func<bool> condition, double seconds = 10)
    {
        var until = DateTime.Now.AddSeconds(seconds);
        while (!condition() && DateTime.Now < until)
        {
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
    }
}
