/*
 * Read-only grid column that uses IconCell as the template for its cells.
 */
using System.Windows.Forms;

internal sealed class IconColumn : DataGridViewColumn
{
    public IconColumn()
    {
        CellTemplate = new IconCell();
        ReadOnly = true;
    }
}
