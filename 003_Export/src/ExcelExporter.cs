using System.Data;
using SQLTableAudit.Export;

/// <summary>
/// Internal, so code outside this assembly reaches it only through ExporterFactory.
/// </summary>
internal sealed class ExcelExporter : IExporter
{
    private readonly string q;

    public ExcelExporter(string filename)
    {
        this.q = filename;
    }

    public void WriteData(DataTable data)
    {
    }
}
