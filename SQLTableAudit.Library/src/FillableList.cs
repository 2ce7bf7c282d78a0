/*
 * A list built from a DataTable: each row, in table order, becomes a new T filled through its Fill
 * method.
 */
using System.Data;
using System.Diagnostics.CodeAnalysis;

namespace SQLTableAudit.Library
{
    [ExcludeFromCodeCoverage]
    public class FillableList<T> : System.Collections.Generic.List<T> where T : IFillable, new()
    {
         public FillableList(DataTable table)
         {
             // A null table leaves the list empty, and HasData then returns false.
             if (table == null) return;
            foreach(DataRow row in table.Rows)
            {
                var t = new T();
                t.Fill(row);
                Add(t);
            }
         }

         public bool HasData
         {
             get { return Count > 0; }
         }
    }
}
