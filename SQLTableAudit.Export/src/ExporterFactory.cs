/*
 * Maps an ExportFormat to the exporter for that format. Each exporter only stores the filename
 * here; the file is written when WriteData is called.
 */
using System;

namespace SQLTableAudit.Export
{
    public static class ExporterFactory
    {
        public static IExporter GetExporter(ExportFormat format, string filename)
        {
            switch (format)
            {
                case ExportFormat.CSV:
                    return new CSVExporter(filename);
                case ExportFormat.EXCEL:
                    return new ExcelExporter(filename);
                case ExportFormat.SCRIPT:
                    return new ScriptExporter(filename);
                default:
                    // Any value outside the three named members, e.g. (ExportFormat)3, throws
                    // instead of returning null.
                    throw new ArgumentOutOfRangeException("format");
            }
        }
    }
}
