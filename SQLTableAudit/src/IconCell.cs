/*
 * Paints a grid cell as status text with a 16-pixel icon over its top-left corner. The cell's
 * value must equal one of three known status strings. Null or any other value throws before
 * anything is drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class IconCell : DataGridViewTextBoxCell
{
    public IconCell()
    {
    }

    protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
        DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
        DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
        DataGridViewPaintParts paintParts)
    {
        // The icon starts 2 pixels in from the cell's corner, so a cell at (100, 40) gets an icon
        // spanning 102 to 118 across and 42 to 58 down.
        var iconBounds = new Rectangle(new Point(cellBounds.X + 2, cellBounds.Y + 2), new Size(16, 16));
        var status = (string) value;

        Icon icon;
        if (status == null)
        {
            throw new InvalidOperationException(StringResources.GetString(1211883865));
        }
        if (status == StringResources.GetString(1211883917))
        {
            icon = null;
        }
        else if (status == StringResources.GetString(1211883966))
        {
            icon = null;
        }
        else if (status == StringResources.GetString(1211883939))
        {
            icon = null;
        }
        else
        {
            throw new InvalidOperationException(StringResources.GetString(1211883865));
        }

        // The base paint draws the value behind a resource prefix, and the icon is drawn on top
        // afterwards.
        formattedValue = string.Concat(StringResources.GetString(1211883860), value);
        base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
            cellStyle, advancedBorderStyle, paintParts);

        if (status == StringResources.GetString(1211883917))
        {
            icon = Resources2.IconResource02();
        }
        else if (status == StringResources.GetString(1211883966))
        {
            icon = Resources2.IconResource03();
        }
        else
        {
            // Reached only for the third status, because every other value already threw above.
            icon = Resources2.IconResource01();
        }
        graphics.DrawIcon(icon, iconBounds);
    }
}
