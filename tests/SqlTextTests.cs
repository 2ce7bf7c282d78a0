/*
 * Gathers every SQL text from the library's resources and every .sql file under the Templates
 * folder beside the test binaries. It fills each placeholder with a value of its kind and checks
 * that each result parses twice: once as it is and once with the value-or-record placeholder set
 * to xml.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using SQLTableAudit.Library;
using SQLTableAudit.Library.DataBaseInstall.Tables;
using SQLTableAudit.Library.Tables.Queries;
using Xunit;

public class SqlTextTests
{
    // Resources that are pieces for other texts or captions, not SQL to run.
    private static readonly string[] NotSql =
    {
        "HeaderTextReplace", "ObjectNameReplace", "ObjectTypeReplace", "VersionReplace", "NonAuditingTableDataTypesReplace",
        "AuditTableNameText", "ValueOrRecordReplaceText", "VersionColumnName", "VersionStampFailureMsg",
        "OperationDetails_SetResult_Column_Name", "OperationDetails_SetResult_Old_Value", "OperationDetails_SetResult_New_Value"
    };

    /// <summary>
    /// Every placeholder the C# replaces, with a value of the kind it puts there.
    /// </summary>
    private static string Fill(string sql)
    {
        var types = ConstantsSQL.NonAuditingTableDataTypesSqlString();
        var query = new AuditTableQuery(Sql.Table("dbo", "Orders")).UserNameFilter("o'brien");
        // string.Replace is ordinal and case-sensitive, so these lowercase placeholders are
        // swapped while parameter names in other casing, such as @TableName, stay for the parser.
        sql = sql.Replace(SQLResources.ObjectNameReplace, "[sqltableaudit].[AddTable]")
            .Replace(SQLResources.ObjectTypeReplace, "PROCEDURE")
            .Replace(SQLResources.VersionReplace, "2")
            .Replace(SQLResources.AuditTableNameText, AuditTable.AuditTableName)
            .Replace(SQLResources.NonAuditingTableDataTypesReplace, types)
            .Replace("@unusedDataTypes", types)
            .Replace("@datatypenoncopyable", types)
            .Replace("@whereclause", query.GetWhereClause())
            .Replace("@primarykeyselect", query.PrimaryKeySelect())
            .Replace("@top", "50")
            .Replace("@operationidentifier", Guid.NewGuid().ToString())
            .Replace("@fulltablename", "[dbo].[##copy]")
            .Replace("@identitycolumnname", "Id")
            .Replace("@isbigint", "BIGINT");
        return sql.Replace("@tablename", "Orders").Replace("@schemaname", "dbo");
    }

    [Fact]
    public void EveryResourceTextAndTemplateParsesOnSqlServerAndAzure()
    {
        // Reads the neutral resource set, creating it if needed, and skips the names listed in
        // NotSql.
        var texts = SQLResources.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true).Cast<DictionaryEntry>()
            .Where(entry => !NotSql.Contains((string)entry.Key))
            .Select(entry => (string)entry.Value)
            .Concat(Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates"), "*.sql", SearchOption.AllDirectories).Select(File.ReadAllText))
            .ToList();

        // Guards against an empty list, which would let the loop pass without parsing anything.
        Assert.True(texts.Count > 50, "the resources were not found");
        foreach (var text in texts)
        {
            Sql.AssertParses(Fill(text));
            // The second pass puts xml in the value-or-record slot, as the Azure install does.
            Sql.AssertParses(Fill(text).Replace(SQLResources.ValueOrRecordReplaceText, "xml"));
        }
    }
}
