using System;
using System.Data;
using ClosedXML.Excel;
using SQLTableAudit.Export;

/// <summary>
/// Internal, so code outside this assembly reaches it only through ExporterFactory.
/// </summary>
internal sealed class ExcelExporter : IExporter
{
    private readonly string _filename;

    public ExcelExporter(string filename)
    {
        this._filename = filename;
    }

    /// <summary>
    /// One sheet: the column names in the first row, then one row per data row; DBNull leaves
    /// the cell empty.
    /// </summary>
    public void WriteData(DataTable data)
    {
        using (var workbook = new XLWorkbook())
        {
            var sheet = workbook.Worksheets.Add("Data");
            for (var column = 0; column < data.Columns.Count; column++)
            {
                sheet.Cell(1, column + 1).Value = data.Columns[column].ColumnName;
                for (var row = 0; row < data.Rows.Count; row++)
                {
                    if (!Convert.IsDBNull(data.Rows[row][column]))
                    {
                        sheet.Cell(row + 2, column + 1).Value = data.Rows[row][column];
                    }
                }
            }
            workbook.SaveAs(_filename);
        }
    }
}
