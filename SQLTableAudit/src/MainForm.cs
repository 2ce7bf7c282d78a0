using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SQLTableAudit.Library.Database;

/// <summary>
/// The main window: one TableAuditPanel per table of the connected databases, rebuilt whenever
/// the list changes, and one button that opens AuditTableForm for each ticked table.
/// </summary>
public sealed class MainForm : BaseForm
{
    private readonly IDatabaseConnectionManager _connections;
    private readonly FlowLayoutPanel _tablesPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
    private readonly Button _auditButton = new Button { Dock = DockStyle.Bottom, Height = 30, Text = "Audit ticked tables" };

    public MainForm(IDatabaseConnectionManager connections)
    {
        _connections = connections;
        Text = "SQL Table Audit";
        ClientSize = new Size(940, 600);
        Controls.Add(_tablesPanel);
        Controls.Add(_auditButton);
        _auditButton.Click += AuditTickedTables;
        _connections.DatabaseListChanged += e => ShowTables();
        ShowTables();
    }

    private void ShowTables()
    {
        foreach (var panel in _tablesPanel.Controls.Cast<Control>().ToList())
        {
            panel.Dispose();
        }
        foreach (var table in _connections.Databases.SelectMany(database => database.Tables))
        {
            // Mono's fonts scale a row's controls by 7/6 but not its MaximumSize, which would
            // cut off the tick box; the row sizes itself to its controls instead.
            _tablesPanel.Controls.Add(new TableAuditPanel(table, _connections) { MaximumSize = Size.Empty });
        }
    }

    private void AuditTickedTables(object sender, EventArgs e)
    {
        var tables = _tablesPanel.Controls.OfType<TableAuditPanel>().Where(panel => panel.TableChecked).Select(panel => panel.Table).ToList();
        foreach (var table in tables)
        {
            // Disposed here too: a dialog closed from its title bar does not dispose itself, and
            // mono's finalizer would lay out its owner off the UI thread.
            using (var dialog = new AuditTableForm(table, table.ParentDatabase, RefreshTables))
            {
                dialog.ShowDialog(this);
            }
        }
        // The dialog ends itself with Hide, after which mono leaves its owner disabled.
        Enabled = true;
    }

    private void RefreshTables()
    {
        try
        {
            _connections.RefreshTables();
        }
        catch (Exception ex)
        {
            AppStartup.ShowError(ex);
        }
    }
}
