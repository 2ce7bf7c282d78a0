/*
 * Checks the exact where clauses that AuditTableQuery builds, so quote doubling, upper-casing of
 * identifiers, condition order and the 1 = 1 and 1 = 0 fallbacks are all fixed. The last test
 * passes an AuditDataFilter through ToQuery and expects its conditions in a set order after the
 * table condition.
 */
using System;
using System.Collections.Generic;
using SQLTableAudit.Library.AuditTable;
using SQLTableAudit.Library.Tables.Queries;
using Xunit;

public class AuditTableQueryTests
{
    /// <summary>
    /// A null table adds no [TableName] condition, so each assertion sees only the conditions its
    /// own filter adds.
    /// </summary>
    private static string Where(Func<IAuditTableQuery, IAuditTableQuery> filter)
    {
        return filter(new AuditTableQuery(null)).GetWhereClause();
    }

    [Fact]
    public void EachFilterAddsItsConditionWithItsValueEscaped()
    {
        // Milliseconds are always written, so 500 ms gives .500 and a whole second gives .000.
        Assert.Equal("[DateTime] >= '2013-02-01T08:30:00.000' AND [DateTime] <= '2013-02-28T23:59:59.500'",
            Where(q => q.DateTimeFilter(new DateTime(2013, 2, 1, 8, 30, 0), new DateTime(2013, 2, 28, 23, 59, 59, 500))));
        // Ticking inserts and deletes gives 1 and 3, and updates (2) is left out.
        Assert.Equal("[operation] IN (1, 3)", Where(q => q.OperationFilter(true, false, true)));
        Assert.Equal("CONVERT(nvarchar(40), [tableident]) = N'42'", Where(q => q.IdentityFilter("42")));
        Assert.Equal("CONVERT(nvarchar(max), [OldValue]) = N'O''Brien'", Where(q => q.OldValueFilter("O'Brien")));
        Assert.Equal("CONVERT(nvarchar(max), [NewValue]) = N'it''s'", Where(q => q.NewValueFilter("it's")));
        Assert.Equal("[ColumnName] = N'Name'", Where(q => q.ColumnFilter("Name")));
        // The lower-case identifier is upper-cased, which matches how SQL Server writes a
        // uniqueidentifier as text.
        Assert.Equal("CONVERT(nvarchar(36), [UniqueIdentifier]) = N'6F9619FF-8B86-D011-B42D-00C04FC964FF'",
            Where(q => q.OperationIdentifierFilter("6f9619ff-8b86-d011-b42d-00c04fc964ff")));
        // Only the quote is doubled, and the backslash passes through unchanged.
        Assert.Equal("[DtgmUser] = N'dom\\o''neil'", Where(q => q.UserNameFilter("dom\\o'neil")));
        Assert.Equal("[DtgmApplication] = N'app'", Where(q => q.ApplicationFilter("app")));
        Assert.Equal("[DtgmHostName] = N'host'", Where(q => q.HostNameFilter("host")));
        // Each listed identifier is upper-cased and escaped on its own, so b' becomes B''.
        Assert.Equal("CONVERT(nvarchar(36), [UniqueIdentifier]) IN (N'A', N'B''')", Where(q => q.SelectedOperations(new List<string> { "a", "b'" })));
        Assert.Equal("([DtgmUser] LIKE N'sa%')", Where(q => q.AddCustomFilter("[DtgmUser] LIKE N'sa%'")));
    }

    [Fact]
    public void EmptyValuesAddNothingAndTheOperationsAreAllOrNone()
    {
        // Every call here adds nothing, including all three operations ticked, so the clause falls
        // back to 1 = 1.
        Assert.Equal("1 = 1", Where(q => q.DateTimeFilter(null, null).OperationFilter(true, true, true).IdentityFilter("").UserNameFilter(null)
            .SelectedOperations(new List<string>()).SelectedOperations(null).AddCustomFilter("")));
        Assert.Equal("1 = 0", Where(q => q.OperationFilter(false, false, false)));
    }

    [Fact]
    public void ATablesQueryJoinsItsConditionsWithAndAndSelectsTheAffectedKeys()
    {
        var query = new AuditTableQuery(Sql.Table("sales", "O'Rders")).OperationFilter(false, true, false).ColumnFilter("Price");

        // The table condition is put first, ahead of the filters in the order they were called,
        // and the quote in the table name is doubled.
        Assert.Equal("[TableName] = N'sales.O''Rders' AND [operation] IN (2) AND [ColumnName] = N'Price'", query.GetWhereClause());
        Assert.Equal(query.GetWhereClause(), query.ToString());
        Assert.Equal("SELECT DISTINCT [tableident] FROM [dbo].[SQLTableAudit] WHERE " + query.GetWhereClause(), query.PrimaryKeySelect());
        Sql.AssertParses(query.PrimaryKeySelect());
    }

    [Fact]
    public void TheDataFilterGoesToTheFiltersOfTheSameNames()
    {
        var filter = new AuditDataFilter
        {
            Inserts = true, Start = new DateTime(2013, 1, 1), Identity = "7", OldValue = "a", NewValue = "b", ColumnName = "c",
            UserName = "u", Application = "p", HostName = "h", SelectedOperations = new List<string> { "x" }
        };

        // Ticking only inserts gives IN (1), and the unset end date adds no upper bound.
        Assert.Equal("[TableName] = N'dbo.T' AND [DateTime] >= '2013-01-01T00:00:00.000' AND [operation] IN (1) AND CONVERT(nvarchar(40), [tableident]) = N'7'"
            + " AND CONVERT(nvarchar(max), [OldValue]) = N'a' AND CONVERT(nvarchar(max), [NewValue]) = N'b' AND [ColumnName] = N'c' AND [DtgmUser] = N'u'"
            + " AND [DtgmApplication] = N'p' AND [DtgmHostName] = N'h' AND CONVERT(nvarchar(36), [UniqueIdentifier]) IN (N'X')",
            filter.ToQuery(Sql.Table("dbo", "T")).GetWhereClause());
    }
}
