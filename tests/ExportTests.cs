/*
 * Writes small DataTables through each exporter that ExporterFactory hands out and reads the files
 * back: a CSV file, a script file, and an Excel workbook read with ClosedXML. The tables hold the
 * awkward values each format must carry, such as quotes, commas, line breaks, DBNull and dates.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using SQLTableAudit.Export;
using Xunit;

public class ExportTests
{
    [Fact]
    public void CsvExportQuotesQuotesCommasAndLineBreaksAndLeavesDbNullEmpty()
    {
        var table = new DataTable();
        table.Columns.Add("Name");
        table.Columns.Add("Note, with comma");
        table.Columns.Add("Amount", typeof(int));
        table.Rows.Add("a\"b", "x,y", 5);
        table.Rows.Add("plain", DBNull.Value, DBNull.Value);
        table.Rows.Add("two\nlines", "x", 1);
        var file = Path.GetTempFileName();

        ExporterFactory.GetExporter(ExportFormat.CSV, file).WriteData(table);

        // The embedded quote is doubled, and fields with a comma or a line break are quoted.
        // DBNull gives an empty field. The quoted line break splits the third row across two of
        // the lines that ReadAllLines returns.
        Assert.Equal(new[] { "Name,\"Note, with comma\",Amount", "\"a\"\"b\",\"x,y\",5", "plain,,", "\"two", "lines\",x,1" }, File.ReadAllLines(file));
    }

    [Fact]
    public void ScriptExportWritesTheFirstColumnALine()
    {
        var table = new DataTable();
        table.Columns.Add("Line");
        table.Columns.Add("Ignored");
        table.Rows.Add("DELETE FROM [dbo].[Orders] WHERE [Id] = 1;", "x");
        // A DBNull in the first column becomes an empty line, and the second column is never
        // written.
        table.Rows.Add(DBNull.Value, "y");
        var file = Path.GetTempFileName();

        ExporterFactory.GetExporter(ExportFormat.SCRIPT, file).WriteData(table);

        Assert.Equal(new[] { "DELETE FROM [dbo].[Orders] WHERE [Id] = 1;", "" }, File.ReadAllLines(file));
    }

    [Fact]
    public void ExcelExportReadsBackAsAHeaderRowAndTheRows()
    {
        var table = new DataTable();
        table.Columns.Add("Name");
        table.Columns.Add("Amount", typeof(int));
        table.Columns.Add("When", typeof(DateTime));
        table.Rows.Add("O'Brien, \"J\"", 5, new DateTime(2013, 2, 1, 8, 30, 0));
        table.Rows.Add("empty", DBNull.Value, DBNull.Value);
        var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");

        ExporterFactory.GetExporter(ExportFormat.EXCEL, file).WriteData(table);

        using (var book = new XLWorkbook(file))
        {
            var sheet = book.Worksheets.Single();
            Assert.Equal(new[] { "Name", "Amount", "When" }, sheet.Row(1).Cells(1, 3).Select(cell => cell.GetString()));
            Assert.Equal("O'Brien, \"J\"", sheet.Cell(2, 1).GetString());
            Assert.Equal(5, sheet.Cell(2, 2).GetValue<int>());
            Assert.Equal(new DateTime(2013, 2, 1, 8, 30, 0), sheet.Cell(2, 3).GetDateTime());
            // Row 3 holds the DBNull values, which must leave their cells empty, and no row after
            // it is used.
            Assert.True(sheet.Cell(3, 2).IsEmpty() && sheet.Cell(3, 3).IsEmpty());
            Assert.Equal(3, sheet.LastRowUsed().RowNumber());
        }
    }

    [Fact]
    public void AnUndefinedFormatHasNoExporter()
    {
        // The cast gives an ExportFormat value the factory has no exporter for, which it must
        // reject with ArgumentOutOfRangeException.
        Assert.Throws<ArgumentOutOfRangeException>(() => ExporterFactory.GetExporter((ExportFormat)3, "file"));
    }
}
