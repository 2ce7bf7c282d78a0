using System.Data;
using System.IO;

namespace SQLTableAudit.Export
{
    public class ScriptExporter : IExporter
    {
        private readonly string bc;

        public ScriptExporter(string filename)
        {
            this.bc = filename;
        }

        public void WriteData(DataTable data)
        {
            using (var fs = File.Create(bc))
            using (var ssw = new StreamWriter(fs))
            {
                foreach (DataRow row in data.Rows)
                {
                    // Only the first column is written, one value per line. DBNull gives an empty
                    // line, and other columns are ignored.
                    var rowcontent = row[0].ToString();
                    ssw.WriteLine(rowcontent);
                }
            }
        }
    }
}
