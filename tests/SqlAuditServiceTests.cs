/*
 * Calls SqlAuditService with a RecordingWrapper and checks the SQL text and parameters each call
 * sends, and the results the calls build from the rows the wrapper answers with. Table and schema
 * names travel as parameters, so the assertions look for QUOTENAME applied to parameter names
 * rather than for the names themselves. Sql.AssertParses checks that each sent statement parses.
 */
using System.Data;
using System.Linq;
using SQLTableAudit.Library;
using SQLTableAudit.Library.Audit;
using SQLTableAudit.Library.Tables;
using SQLTableAudit.Library.Tables.Queries;
using Xunit;

public class SqlAuditServiceTests
{
    private readonly RecordingWrapper _wrapper = new RecordingWrapper();
    private readonly SqlTable _orders = Sql.Table("sales", "Orders", "OrderId");

    private SqlAuditService Service()
    {
        Sql.InProgramFolder();
        return new SqlAuditService("server=testserver", new SqlScriptRepository(), _wrapper);
    }

    private static SqlTableService.TempTable Copy()
    {
        // A global temporary table name; the copy's result is expected to name it [dbo].[##copy].
        return new SqlTableService.TempTable { Schema = "dbo", Name = "##copy" };
    }

    [Fact]
    public void AllDataCopyTakesEveryRowOfTheCopyableColumns()
    {
        var result = Service().CreateTableCopy(null, TableCopyMode.ALL_DATA, Copy(), _orders);

        var sql = _wrapper.Sent.Single();
        Assert.Contains("FROM ' + QUOTENAME(@SchemaName) + N'.' + QUOTENAME(@TableName)", sql);
        Assert.Contains("INTO ' + QUOTENAME(@DestinationSchemaName) + N'.' + QUOTENAME(@DestinationTableName)", sql);
        // The table, schema, destination and identity column go as parameters, in this order.
        Assert.Equal(new[] { "@TableName=Orders", "@SchemaName=sales", "@DestinationTableName=##copy", "@DestinationSchemaName=dbo", "@IdentityColumn=OrderId" }, _wrapper.Parameters);
        Assert.Contains("NOT IN (" + ConstantsSQL.NonAuditingTableDataTypesSqlString() + ")", sql);
        // With ALL_DATA and a null query, no row filter is built into the dynamic SQL.
        Assert.DoesNotContain("WHERE ' +", sql);
        Assert.Equal("[dbo].[##copy]", result.NewTableName);
        Sql.AssertParses(sql);
    }

    [Fact]
    public void AffectedDataCopyTakesTheRowsThatTheQueryNames()
    {
        var query = new AuditTableQuery(_orders).UserNameFilter("o'brien");

        Service().CreateTableCopy(query, TableCopyMode.AFFECTED_DATA, Copy(), _orders);

        var sql = _wrapper.Sent.Single();
        // The query's key select fills #keys, and the copy keeps only rows whose identity column
        // is among those keys. Carriage returns are stripped so the check holds for either line
        // ending.
        Assert.Contains("INSERT INTO #keys ([tableident])\n" + query.PrimaryKeySelect() + ";", sql.Replace("\r", ""));
        // The user filter arrives with its quote doubled, o'brien as o''brien, and the table as
        // schema.name.
        Assert.Contains("WHERE [TableName] = N'sales.Orders' AND [DtgmUser] = N'o''brien'", sql);
        Assert.Contains("QUOTENAME(@IdentityColumn) + N' IN (SELECT [tableident] FROM #keys)'", sql);
        Sql.AssertParses(sql);
    }

    [Fact]
    public void TheOtherScriptsCarryTheTableNamesAndTypes()
    {
        var service = Service();
        var orders = Sql.Table("sales", "O'Rders");
        // Every query answers one ColumnName row, which GetColumnsThatCannotBeAudited hands back
        // as its result.
        _wrapper.Answer = sql => RecordingWrapper.Rows("ColumnName", "Picture");

        var unauditable = service.GetColumnsThatCannotBeAudited(orders);
        service.AddMissingColumnsToTargetTable("##copy", "dbo", orders);
        service.AddIdentityColumnToTable(orders, true, "RowId");

        Assert.Equal("Picture", unauditable.Rows[0][0]);
        // Line breaks and four-space indents are removed so the check does not depend on how the
        // text is laid out.
        Assert.Contains("QUOTENAME(@SchemaName) + N'.' + QUOTENAME(@TableName)) AND TYPE_NAME(", _wrapper.Sent[0].Replace("\n", " ").Replace("    ", ""));
        Assert.Contains("IN (" + ConstantsSQL.NonAuditingTableDataTypesSqlString() + ")", _wrapper.Sent[0]);
        // A destination name starting with # is looked up in tempdb.
        Assert.Contains("LEFT(@DestinationTableName, 1) = N'#' THEN N'tempdb..'", _wrapper.Sent[1]);
        Assert.Equal(new[] { "@TableName=O'Rders", "@SchemaName=sales", "@TableName=O'Rders", "@SchemaName=sales", "@DestinationTableName=##copy", "@DestinationSchemaName=dbo" }, _wrapper.Parameters);
        // The call with true is expected to add RowId as a BIGINT identity column, naming the
        // table in the text as [sales].[O'Rders].
        Assert.Contains("ALTER TABLE [sales].[O'Rders] ADD [RowId] BIGINT IDENTITY(1, 1) NOT NULL;", _wrapper.Sent[2]);
        _wrapper.Sent.ForEach(Sql.AssertParses);
    }

    [Fact]
    public void AuditDetailsReadTheTriggerColumns()
    {
        var details = new DataTable();
        details.Columns.Add("DeleteTrigger");
        details.Columns.Add("InsertTrigger");
        details.Columns.Add("UpdateTrigger");
        // Only the insert trigger column has a value, so the table counts as audited with just
        // that trigger.
        details.Rows.Add(null, "SQLTableAudit_Orders_Insert", null);
        _wrapper.Answer = sql => details;

        var result = Service().GetAuditDetails(_orders);

        Assert.True(result.HasInsertTrigger && result.IsAudited);
        Assert.False(result.HasDeleteTrigger || result.HasUpdateTrigger);
        Assert.Contains("QUOTENAME(@SchemaName) + N'.' + QUOTENAME(@TableName)", _wrapper.Sent[0]);
        Assert.Equal(new[] { "@TableName=Orders", "@SchemaName=sales" }, _wrapper.Parameters);
    }

    [Fact]
    public void TheAuditTableIsLookedForUnderTheNameItIsInstalledWith()
    {
        string asked = null;
        // The lambda records the name it is asked about and answers true only for SQLTableAudit.
        _wrapper.Exists = name => (asked = name) == "SQLTableAudit";

        Assert.True(Service().AuditTableExists);
        Assert.Equal("SQLTableAudit", asked);
    }
}
