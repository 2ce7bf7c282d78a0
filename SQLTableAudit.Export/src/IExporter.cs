/*
 * The shared contract for classes that save a DataTable to a file in one format.
 */
using System.Data;

namespace SQLTableAudit.Export
{
    public interface IExporter
    {
        void WriteData(DataTable data);
    }
}
