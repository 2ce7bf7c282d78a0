using System;
using System.Data;
using System.IO;
using SQLTableAudit.Export;
using Xunit;

public class ExportTests
{
    [Fact]
    public void CsvExportQuotesQuotesAndCommasAndLeavesDbNullEmpty()
    {
        var table = new DataTable();
        table.Columns.Add("Name");
        table.Columns.Add("Note, with comma");
        table.Columns.Add("Amount", typeof(int));
        table.Rows.Add("a\"b", "x,y", 5);
        table.Rows.Add("plain", DBNull.Value, DBNull.Value);
        var file = Path.GetTempFileName();

        ExporterFactory.GetExporter(ExportFormat.CSV, file).WriteData(table);

        Assert.Equal(new[] { "Name,\"Note, with comma\",Amount", "\"a\"\"b\",\"x,y\",5", "plain,," }, File.ReadAllLines(file));
    }
}
