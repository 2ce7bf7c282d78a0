/*
 * Exercises SqlAuditTableProvider with a RecordingWrapper as its ExecutionWrapper. It checks the
 * SQL text and parameters of the distinct lists, grouped reads, counts, per-operation reads and
 * deletes, and the batched purge with its progress reports. The shared query filters the Orders
 * table by the user o'brien, so its WHERE clause carries an escaped quote into the texts checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLTableAudit.Library;
using SQLTableAudit.Library.AuditTable;
using SQLTableAudit.Library.Tables.Queries;
using Xunit;

public class SqlAuditTableProviderTests
{
    private readonly RecordingWrapper _wrapper = new RecordingWrapper();
    private readonly SqlAuditTableProvider _provider;
    private readonly IAuditTableQuery _query = new AuditTableQuery(Sql.Table("dbo", "Orders")).UserNameFilter("o'brien");

    public SqlAuditTableProviderTests()
    {
        _provider = new SqlAuditTableProvider("server=testserver") { ExecutionWrapper = _wrapper };
    }

    [Fact]
    public void EachDistinctListRunsTheQueryOfItsOwnColumn()
    {
        // The answer echoes the text from index 17 up to the first closing bracket. A query
        // starting SELECT DISTINCT [DtgmHostName] gives DtgmHostName, since SELECT DISTINCT [ is
        // 17 characters.
        _wrapper.Answer = sql => RecordingWrapper.Rows("value", sql.Substring(17, sql.IndexOf(']') - 17));

        Assert.Equal(new[] { "DtgmHostName" }, _provider.GetDistinctHostNames(null, null));
        Assert.Equal(new[] { "DtgmApplication" }, _provider.GetDistinctApplicationName(null, null));
        Assert.Equal(new[] { "DtgmUser" }, _provider.GetDistinctUserNames(null, null));
        Assert.Equal(new[] { "ColumnName" }, _provider.GetDistinctColumnNames(null, null));
    }

    [Fact]
    public void GroupedDataAndCountsRunTheQuerysWhereClause()
    {
        _wrapper.Answer = sql => RecordingWrapper.Rows("Operations", 12);

        _provider.GetGroupedAuditData(_query, 50);
        // A query with no table gives WHERE 1 = 1, so the grouped read covers all audit rows.
        _provider.GetGroupedAuditDataForDatabase(new AuditTableQuery(null), 10);
        var count = _provider.GetMatchingOperationCount(_query);

        Assert.Equal(12, count);
        Assert.Contains("SELECT TOP (50)", _wrapper.Sent[0]);
        Assert.Contains("WHERE " + _query.GetWhereClause() + "\n", _wrapper.Sent[0].Replace("\r", ""));
        Assert.Contains("SELECT TOP (10)", _wrapper.Sent[1]);
        Assert.Contains("WHERE 1 = 1", _wrapper.Sent[1]);
        // The count statement ends with the query's WHERE clause and returns the 12 the wrapper
        // answers.
        Assert.EndsWith("WHERE " + _query.GetWhereClause(), _wrapper.Sent[2]);
        _wrapper.Sent.ForEach(Sql.AssertParses);
    }

    [Fact]
    public void AnOperationsChangesAndSqlAreReadByItsIdentifierAndTableAsParameters()
    {
        var table = Sql.Table("dbo", "O'Rders");
        // Queries selecting SqlScript get that column with no rows, which GetSqlForOperation turns
        // into an empty string. The other query gets one Price row.
        _wrapper.Answer = sql => sql.Contains("[SqlScript]") ? RecordingWrapper.Rows("SqlScript") : RecordingWrapper.Rows("ColumnName", "Price");

        var changes = _provider.GetDataForOperation("ab'c", table);
        var script = _provider.GetSqlForOperation("ab'c", table);

        Assert.Equal("Price", changes.Rows[0][0]);
        Assert.Equal(string.Empty, script);
        // The identifier and the schema-qualified table name go only as parameters, so O'Rders
        // never appears in the text and needs no escaping.
        Assert.Equal(new[] { "@OperationIdentifier=ab'c", "@TableName=dbo.O'Rders", "@OperationIdentifier=ab'c", "@TableName=dbo.O'Rders" }, _wrapper.Parameters);
        Assert.All(_wrapper.Sent, sql => Assert.Contains("= UPPER(@OperationIdentifier) AND [TableName] = @TableName", sql));
        Assert.All(_wrapper.Sent, sql => Assert.DoesNotContain("Rders", sql));
        _wrapper.Sent.ForEach(Sql.AssertParses);
    }

    [Fact]
    public void ClearingRemovesOneTablesEventsOrAll()
    {
        _provider.ClearEventsForTable(Sql.Table("dbo", "O'Rders"));
        _provider.ClearAllOperations();

        // One table's events are deleted through a @TableName parameter; all events are deleted
        // with no filter.
        Assert.Equal(new[] { "DELETE FROM [dbo].[SQLTableAudit] WHERE [TableName] = @TableName", "DELETE FROM [dbo].[SQLTableAudit]" }, _wrapper.Sent);
        Assert.Equal(new[] { "@TableName=dbo.O'Rders" }, _wrapper.Parameters);
        // A purge that cannot reach its database fails rather than passing for done.
        Assert.Throws<InvalidOperationException>(() => new SqlAuditTableProvider("").ClearEventsForTable(Sql.Table("dbo", "Orders")));
    }

    [Fact]
    public void PurgeRunsBatchesUntilNoneIsLeftAndReportsTheShareDone()
    {
        var batches = new Queue<int>(new[] { 2, 1, 0 });
        // The batch deletes answer 2, 1, then 0 removed rows, and the count query answers 3.
        _wrapper.Answer = sql => RecordingWrapper.Rows("n", sql.Contains("@batch") ? batches.Dequeue() : 3);
        var reported = new List<decimal>();

        _provider.ClearOperations(_query, reported.Add);

        // Out of 3 rows, 2 removed gives 200/3 percent and 3 removed gives 100. The final empty
        // batch ends the loop without another report, though its DELETE is still the third one
        // sent.
        Assert.Equal(new[] { 200m / 3, 100m }, reported);
        Assert.Equal(3, _wrapper.Sent.Count(sql => sql.Contains("DELETE a FROM [dbo].[SQLTableAudit]") && sql.Contains(_query.GetWhereClause())));
        _wrapper.Sent.ForEach(Sql.AssertParses);
    }
}
