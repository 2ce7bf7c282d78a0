/*
 * Writes the first column of each row as one line of a text file. The header and any other columns
 * are ignored, and an existing file is replaced.
 */
using System.Data;
using System.IO;

namespace SQLTableAudit.Export
{
    public class ScriptExporter : IExporter
    {
        private readonly string _filename;

        public ScriptExporter(string filename)
        {
            this._filename = filename;
        }

        public void WriteData(DataTable data)
        {
            using (var fs = File.Create(_filename))
            using (var writer = new StreamWriter(fs))
            {
                foreach (DataRow row in data.Rows)
                {
                    // row[0] needs at least one column; a DBNull value gives an empty line.
                    writer.WriteLine(row[0].ToString());
                }
            }
        }
    }
}
