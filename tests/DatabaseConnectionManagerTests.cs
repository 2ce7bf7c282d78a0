/*
 * Tests DatabaseConnectionManager against a stub table service that builds each database's table
 * list from its name. Every DatabaseListChanged event is collected in a list, so the tests can
 * check which database each change named and in what order. xUnit builds a new instance of this
 * class for each test, so the manager, the stub and the collected events start fresh every time.
 * One further test parses the connection string that SqlDatabase builds for a SQL login.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using SQLTableAudit.Library;
using SQLTableAudit.Library.Database;
using SQLTableAudit.Library.Server;
using SQLTableAudit.Library.Tables;
using Xunit;

public class DatabaseConnectionManagerTests
{
    /// <summary>
    /// Each database read through this stub gets one table named after it, so Sales yields
    /// SalesTable. A test can assign Tables again to change what is read.
    /// </summary>
    private readonly TestTableService _tables = new TestTableService { Tables = database => new List<ITable> { Sql.Table("dbo", database.Name + "Table") } };
    private readonly List<DataBaseListChangedEventArgs> _changes = new List<DataBaseListChangedEventArgs>();
    private readonly DatabaseConnectionManager _manager;
    private readonly TestServer _server = new TestServer(SqlVersion.s2012);

    public DatabaseConnectionManagerTests()
    {
        _manager = new DatabaseConnectionManager(_tables);
        _manager.DatabaseListChanged += _changes.Add;
    }

    [Fact]
    public void AddingADatabaseReadsItsTablesAndTellsTheListeners()
    {
        var sales = new TestDatabase(_server, "Sales");

        _manager.AddDataBase(sales);

        Assert.Equal(new IDatabase[] { sales }, _manager.Databases);
        Assert.Equal("SalesTable", sales.Tables[0].Name);
        Assert.Same(sales, _changes[0].Database);
        Assert.Same(_manager.Databases, _changes[0].ManagedDataBases);
    }

    [Fact]
    public void ASqlLoginReachesTheDatabasesConnectionStringWhole()
    {
        var server = SqlServerInfo.FromServerName("db01", "SQLEXPRESS");
        // The login and password hold semicolons, an equals sign and a quote. Reading them back
        // unchanged through SqlConnectionStringBuilder shows they were quoted rather than
        // splitting the string into extra keys.
        var database = new SqlDatabase(server, "Sales", new SqlAuthentication("audit;user", "pa;ss=wo'rd"));

        var connection = new SqlConnectionStringBuilder(database.ConnectionString);

        Assert.Equal(@"db01\SQLEXPRESS", connection.DataSource);
        Assert.Equal("Sales", connection.InitialCatalog);
        Assert.Equal("audit;user", connection.UserID);
        Assert.Equal("pa;ss=wo'rd", connection.Password);
    }

    [Fact]
    public void ADatabaseWhoseTablesCannotBeReadIsNotAdded()
    {
        // A table read that throws must leave both the manager's list and the collected events as
        // they were.
        _tables.Tables = database => { throw new InvalidOperationException("unreachable"); };

        Assert.Throws<InvalidOperationException>(() => _manager.AddDataBase(new TestDatabase(_server, "Sales")));
        Assert.Empty(_manager.Databases);
        Assert.Empty(_changes);
    }

    [Fact]
    public void RefreshReadsEveryDatabasesTablesAgain()
    {
        var sales = new TestDatabase(_server, "Sales");
        var stock = new TestDatabase(_server, "Stock");
        _manager.AddDataBase(sales);
        _manager.AddDataBase(stock);
        var before = sales.Tables;

        _manager.RefreshTables();

        // One read for each of the two adds, plus one for each database on refresh, gives 4.
        Assert.Equal(4, _tables.TableReads);
        Assert.NotSame(before, sales.Tables);
        // The first two events come from the adds and the last two from the refresh, in the order
        // the databases were added.
        Assert.Equal(new IDatabase[] { sales, stock, sales, stock }, _changes.ConvertAll(change => change.Database));
    }

    [Fact]
    public void DisconnectingRemovesADatabaseOrAllOfOneServers()
    {
        var other = new TestServer(SqlVersion.s2008) { ServerName = "other" };
        var sales = new TestDatabase(_server, "Sales");
        var stock = new TestDatabase(_server, "Stock");
        var remote = new TestDatabase(other, "Sales");
        _manager.AddDataBase(sales);
        _manager.AddDataBase(stock);
        _manager.AddDataBase(remote);

        _manager.DisconnectDatabase(stock);
        Assert.Equal(new IDatabase[] { sales, remote }, _manager.Databases);

        _manager.DisconnectServer(_server);
        Assert.Equal(new IDatabase[] { remote }, _manager.Databases);
        // Events 0 to 2 are the three adds. Event 3 is stock's disconnect and event 4 is sales
        // leaving with its server, while remote, on another server, stays.
        Assert.Equal(new IDatabase[] { stock, sales }, _changes.GetRange(3, 2).ConvertAll(change => change.Database));
    }
}
