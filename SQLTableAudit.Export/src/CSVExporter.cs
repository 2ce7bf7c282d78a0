/*
 * Writes a DataTable to a comma-separated text file: first a header line built from each column's
 * string form, then one line per data row. Header and data fields go through the same quoting
 * rule, and a DBNull value becomes an empty field.
 */
using System;
using System.Data;
using System.IO;

namespace SQLTableAudit.Export
{
    public class CSVExporter : IExporter
    {
        private readonly string _filename;

        public CSVExporter(string filename)
        {
            this._filename = filename;
        }

        public void WriteData(DataTable data)
        {
            // File.Create replaces any existing file, and disposing the writer flushes the text to
            // disk.
            using (var fs = File.Create(_filename))
            using (var writer = new StreamWriter(fs))
            {
                var columnCount = data.Columns.Count;

                for (var i = 0; i < columnCount; i ++)
                {
                    var columnValue = data.Columns[i].ToString();
                    // Fields containing a quote, comma or line break are quoted and inner quotes
                    // doubled, e.g. a"b,c becomes "a""b,c".
                    if (columnValue.IndexOfAny(new[] { '"', ',', '\r', '\n' }) > -1)
                        columnValue = string.Format("\"{0}\"", columnValue.Replace("\"", "\"\""));
                    writer.Write(columnValue);
                    // The separator is written only between fields, so three columns give a,b,c
                    // with no trailing comma.
                    if (i < columnCount - 1)
                    {
                        writer.Write(",");
                    }
                }
                // Writing NewLine after the last field ends the header line.
                writer.Write(writer.NewLine);

                foreach (DataRow row in data.Rows)
                {
                    for (var i = 0; i < columnCount; i++)
                    {
                        // For a DBNull value the field is skipped but the comma is still written,
                        // so every line keeps the same field count, e.g. a,,c.
                        if (!Convert.IsDBNull(row[i]))
                        {
                            var columnValue = row[i].ToString();
                            if (columnValue.IndexOfAny(new[] { '"', ',', '\r', '\n' }) > -1)
                                columnValue = string.Format("\"{0}\"", columnValue.Replace("\"", "\"\""));
                            writer.Write(columnValue);
                        }
                        if (i < columnCount - 1)
                        {
                            writer.Write(",");
                        }
                    }
                    writer.Write(writer.NewLine);
                }
            }
        }
    }
}
