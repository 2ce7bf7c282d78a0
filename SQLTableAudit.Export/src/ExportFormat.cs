/*
 * The export formats that ExporterFactory can turn into an exporter.
 */
namespace SQLTableAudit.Export
{
    public enum ExportFormat
    {
        CSV = 0,
        EXCEL = 1,
        SCRIPT = 2
    }
}
