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
        return new SqlTableService.TempTable { Schema = "dbo", Name = "##copy" };
    }

    [Fact]
    public void AllDataCopyTakesEveryRowOfTheCopyableColumns()
    {
        var result = Service().CreateTableCopy(null, TableCopyMode.ALL_DATA, Copy(), _orders);

        var sql = _wrapper.Sent.Single();
        Assert.Contains("QUOTENAME(N'sales') + N'.' + QUOTENAME(N'Orders')", sql);
        Assert.Contains("INTO ' + QUOTENAME(N'dbo') + N'.' + QUOTENAME(N'##copy')", sql);
        Assert.Contains("NOT IN (" + ConstantsSQL.NonAuditingTableDataTypesSqlString() + ")", sql);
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
        Assert.Contains("INSERT INTO #keys ([tableident])\n" + query.PrimaryKeySelect() + ";", sql.Replace("\r", ""));
        Assert.Contains("WHERE [TableName] = N'sales.Orders' AND [DtgmUser] = N'o''brien'", sql);
        Assert.Contains("QUOTENAME(N'OrderId') + N' IN (SELECT [tableident] FROM #keys)'", sql);
        Sql.AssertParses(sql);
    }

    [Fact]
    public void TheOtherScriptsCarryTheTableNamesAndTypes()
    {
        var service = Service();
        _wrapper.Answer = sql => RecordingWrapper.Rows("ColumnName", "Picture");

        var unauditable = service.GetColumnsThatCannotBeAudited(_orders);
        service.AddMissingColumnsToTargetTable("##copy", "dbo", _orders);
        service.AddIdentityColumnToTable(_orders, true, "RowId");

        Assert.Equal("Picture", unauditable.Rows[0][0]);
        Assert.Contains("QUOTENAME(N'sales') + N'.' + QUOTENAME(N'Orders')) AND TYPE_NAME(", _wrapper.Sent[0].Replace("\n", " ").Replace("    ", ""));
        Assert.Contains("IN (" + ConstantsSQL.NonAuditingTableDataTypesSqlString() + ")", _wrapper.Sent[0]);
        Assert.Contains("SET @destination = QUOTENAME(N'dbo') + N'.' + QUOTENAME(N'##copy');", _wrapper.Sent[1]);
        Assert.Contains("LEFT(N'##copy', 1) = N'#' THEN N'tempdb..'", _wrapper.Sent[1]);
        Assert.Contains("ALTER TABLE [sales].[Orders] ADD [RowId] BIGINT IDENTITY(1, 1) NOT NULL;", _wrapper.Sent[2]);
        _wrapper.Sent.ForEach(Sql.AssertParses);
    }

    [Fact]
    public void AuditDetailsReadTheTriggerColumns()
    {
        var details = new DataTable();
        details.Columns.Add("DeleteTrigger");
        details.Columns.Add("InsertTrigger");
        details.Columns.Add("UpdateTrigger");
        details.Rows.Add(null, "SQLTableAudit_Orders_Insert", null);
        _wrapper.Answer = sql => details;

        var result = Service().GetAuditDetails(_orders);

        Assert.True(result.HasInsertTrigger && result.IsAudited);
        Assert.False(result.HasDeleteTrigger || result.HasUpdateTrigger);
        Assert.Contains("QUOTENAME(N'sales') + N'.' + QUOTENAME(N'Orders')", _wrapper.Sent[0]);
    }

    [Fact]
    public void TheAuditTableIsLookedForUnderTheNameItIsInstalledWith()
    {
        string asked = null;
        _wrapper.Exists = name => (asked = name) == "SQLTableAudit";

        Assert.True(Service().AuditTableExists);
        Assert.Equal("SQLTableAudit", asked);
    }
}
