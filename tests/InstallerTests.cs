/*
 * Runs the database installer against a RecordingWrapper, answering its queries through lambdas
 * set in each test and then checking the statements in its Sent list. The Installer helper adds
 * six objects in the order the audit dialog uses. InstalledAtVersionOne fakes a database where
 * every object exists and version stamps are read back from the answers. The tests cover a fresh
 * install, the Azure variant, an upgrade that remakes only some objects, existence checks,
 * uninstall, and a trigger with no stamp. Most tests also parse every sent statement with
 * Sql.AssertParses.
 */
using System.Data;
using System.Linq;
using SQLTableAudit.Library;
using SQLTableAudit.Library.DataBaseInstall;
using SQLTableAudit.Library.DataBaseInstall.Other;
using SQLTableAudit.Library.DataBaseInstall.StoredProcedures;
using SQLTableAudit.Library.DataBaseInstall.Tables;
using SQLTableAudit.Library.Server;
using Xunit;

public class InstallerTests
{
    /// <summary>
    /// The objects in the order the audit dialog installs them.
    /// </summary>
    private static Installer Installer(RecordingWrapper wrapper, SqlVersion version = SqlVersion.s2012)
    {
        Sql.InProgramFolder();
        // Each call gets a fresh Sales TestDatabase on a server of the given version; only the
        // Azure test changes that version.
        var installer = new Installer(wrapper, new TestDatabase(new TestServer(version), "Sales"));
        installer.Add(new AuditTable());
        installer.Add(new TableAuditGetConvertSQLFunction());
        installer.Add(new StoredProceduresAudit());
        installer.Add(new RewindFunctions());
        installer.Add(new StoredProceduresRewind());
        installer.Add(new SchemaTrigger());
        return installer;
    }

    /// <summary>
    /// Everything exists; the schema trigger is stamped 2, every other object 1.
    /// </summary>
    private static RecordingWrapper InstalledAtVersionOne()
    {
        // The trigger-exists query gets a row naming the trigger. Any other query gets one Version
        // row: 2 when its text names SQLTableAuditSchemaTrigger, 1 otherwise. That is how the
        // stamp lookups see their versions.
        return new RecordingWrapper
        {
            Exists = name => true,
            Answer = sql => sql == SQLResources.TableAuditSchemaTriggerExists ? RecordingWrapper.Rows("name", "SQLTableAuditSchemaTrigger")
                : RecordingWrapper.Rows("Version", sql.Contains("SQLTableAuditSchemaTrigger") ? 2 : 1)
        };
    }

    [Fact]
    public void InstallIntoAnEmptyDatabaseCreatesAndStampsEveryObjectInOrder()
    {
        // Stamp statements answer Version 1 and every other query answers an empty table, so each
        // object is created.
        var wrapper = new RecordingWrapper { Answer = sql => sql.Contains("sp_addextendedproperty") ? RecordingWrapper.Rows("Version", 1) : new DataTable() };

        Installer(wrapper).Install();

        // Only the first line after the first CREATE of each statement is kept. The schema line
        // ends in "');" because it sits inside a quoted string, and the CREATE TABLE that follows
        // it in the first statement is checked separately below.
        var creates = wrapper.Sent.Where(sql => sql.Contains("CREATE ")).Select(sql => sql.Substring(sql.IndexOf("CREATE ")).Split('\n')[0].Trim()).ToList();
        Assert.Equal(new[]
        {
            "CREATE SCHEMA [sqltableaudit] AUTHORIZATION [dbo]');",
            "CREATE FUNCTION [sqltableaudit].[GetConvertSQL] (@Column nvarchar(300), @DataType sysname, @MaxLength smallint)",
            "CREATE PROCEDURE [sqltableaudit].[AddTable]",
            "CREATE PROCEDURE [sqltableaudit].[RemoveTable]",
            "CREATE PROCEDURE [sqltableaudit].[DropTempTables]",
            "CREATE FUNCTION [sqltableaudit].[RewindDeleteSQL] (@Table nvarchar(300), @IdentityColumn sysname, @Identity bigint, @IdentityInsert bit, @Columns nvarchar(max), @Values nvarchar(max))",
            "CREATE FUNCTION [sqltableaudit].[RewindUpdateSQL] (@Table nvarchar(300), @IdentityColumn sysname, @Identity bigint, @Assignments nvarchar(max))",
            "CREATE FUNCTION [sqltableaudit].[RewindInsertSQL] (@Table nvarchar(300), @IdentityColumn sysname, @Identity bigint)",
            "CREATE FUNCTION [sqltableaudit].[FormatColumnInput] (@Value nvarchar(300), @DataType sysname)",
            "CREATE PROCEDURE [sqltableaudit].[RewindData]",
            "CREATE TRIGGER [SQLTableAuditSchemaTrigger] ON DATABASE"
        }, creates);
        Assert.Contains("CREATE TABLE [dbo].[SQLTableAudit]", wrapper.Sent[0]);
        Assert.Contains("IN (" + ConstantsSQL.NonAuditingTableDataTypesSqlString() + ")", wrapper.Sent.Single(sql => sql.Contains("CREATE PROCEDURE [sqltableaudit].[AddTable]")));
        // There are as many stamps as CREATE lines above, and the trigger's stamp carries version
        // 2.
        Assert.Equal(11, wrapper.Sent.Count(sql => sql.Contains("sp_addextendedproperty")));
        Assert.Contains(wrapper.Sent, sql => sql.Contains("@level0name = N'SQLTableAuditSchemaTrigger'") && sql.Contains("@value = 2"));
        wrapper.Sent.ForEach(Sql.AssertParses);
    }

    [Fact]
    public void OnAzureTheAuditValuesAreXml()
    {
        var wrapper = new RecordingWrapper { Answer = sql => RecordingWrapper.Rows("Version", 1) };

        Installer(wrapper, SqlVersion.sAzure).Install();

        // On Azure no statement may use sql_variant: the audit columns, the value type and the
        // value formatting all use xml instead.
        Assert.DoesNotContain(wrapper.Sent, sql => sql.Contains("sql_variant"));
        Assert.Contains("[NewValue] xml NULL", wrapper.Sent[0]);
        Assert.Contains(wrapper.Sent, sql => sql.Contains("SET @valueType = N'xml';"));
        Assert.Contains(wrapper.Sent, sql => sql.Contains("AS [text()] FOR XML PATH"));
        wrapper.Sent.ForEach(Sql.AssertParses);
    }

    [Fact]
    public void UpgradeRemakesOnlyTheObjectsWhoseStampIsOlder()
    {
        var wrapper = InstalledAtVersionOne();
        var installer = Installer(wrapper);
        Assert.True(installer.RequiresUpgrade);

        installer.Install();

        // With these stamps, the four procedures and the rewind functions are dropped and remade.
        // The audit table, GetConvertSQL and the trigger are neither dropped nor created again.
        Assert.Equal(new[] { "drop procedure [sqltableaudit].[AddTable]", "drop procedure [sqltableaudit].[RemoveTable]", "drop procedure [sqltableaudit].[DropTempTables]", "drop procedure [sqltableaudit].[RewindData]" },
            wrapper.Sent.Where(sql => sql.StartsWith("drop procedure")));
        Assert.Contains(SQLResources.RewindSQLFunctionDeleteAll, wrapper.Sent);
        Assert.DoesNotContain(wrapper.Sent, sql => sql.Contains("CREATE TABLE [dbo]") || sql == SQLResources.AuditTableDelete
            || sql.Contains("[GetConvertSQL] (") || sql.Contains("CREATE TRIGGER [SQLTableAuditSchemaTrigger]"));
        Assert.Contains(wrapper.Sent, sql => sql.Contains("CREATE PROCEDURE [sqltableaudit].[RewindData]"));
    }

    [Fact]
    public void VerifyChecksOnlyThatEveryObjectExists()
    {
        var wrapper = InstalledAtVersionOne();
        Assert.True(Installer(wrapper).VerifyAll());

        // One absent object, the insert rewind function, is enough for VerifyAll to fail; the
        // version stamps play no part in it.
        wrapper.Exists = name => name != SQLResources.RewindSQLFunctionInsertName;
        Assert.False(Installer(wrapper).VerifyAll());
    }

    [Fact]
    public void UninstallDropsWhatExistsAndPassesOverWhatDoesNot()
    {
        var wrapper = InstalledAtVersionOne();
        // The object named by RewindTableSPName reads as absent, so no drop is sent for it. The
        // expected order below follows the Add calls, and the trigger's existence query is sent
        // just before its delete.
        wrapper.Exists = name => name != SQLResources.RewindTableSPName;

        Installer(wrapper).UnInstall();

        Assert.Equal(new[]
        {
            SQLResources.AuditTableDelete, SQLResources.TableAuditGetConvertSQLRemove,
            "drop procedure [sqltableaudit].[AddTable]", "drop procedure [sqltableaudit].[RemoveTable]", "drop procedure [sqltableaudit].[DropTempTables]",
            SQLResources.RewindSQLFunctionDeleteAll, SQLResources.TableAuditSchemaTriggerExists, SQLResources.TableAuditSchemaTriggerDelete
        }, wrapper.Sent);
    }

    [Fact]
    public void AnUnstampedSchemaTriggerStopsTheInstall()
    {
        var wrapper = InstalledAtVersionOne();
        var answer = wrapper.Answer;
        // Only the trigger's version query is emptied, and a stamp that cannot be read must make
        // Install throw DataException.
        wrapper.Answer = sql => sql == SQLResources.GetSchemaTriggerObjectVersion ? new DataTable() : answer(sql);

        Assert.Throws<DataException>(() => Installer(wrapper).Install());
    }
}
