/*
 * A dialog shows a table's server, database and name, lists the table's columns that cannot be
 * audited, and on confirmation installs the audit objects into the database and adds auditing to
 * the table. Load fills the labels and hands the column lookup to TaskRunner, whose result reaches
 * the label through ShowUnauditableColumns and FormatColumnNames. The audit button runs the
 * Installer, fetches the column list again, calls AddAuditToTable with the checkbox state, then
 * invokes the callback. Both buttons end with Hide and Dispose, so each form is used once.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Ninject;
using SQLTableAudit.Library;
using SQLTableAudit.Library.Audit;
using SQLTableAudit.Library.Database;
using SQLTableAudit.Library.DataBaseInstall;
using SQLTableAudit.Library.DataBaseInstall.Other;
using SQLTableAudit.Library.DataBaseInstall.StoredProcedures;
using SQLTableAudit.Library.DataBaseInstall.Tables;
using SQLTableAudit.Library.Tables;
using Server = SQLTableAudit.Library.Server;

public sealed partial class AuditTableForm : BaseForm
{
    /// <summary>
    /// Invoked after every audit attempt; it may be null, which AuditButtonClick checks before
    /// calling it.
    /// </summary>
    private readonly Action _onAudited;
    private readonly ITable _table;
    private readonly IDatabase _database;
    private Label _headerLabel;
    private GroupBox _headerDivider;
    private Panel _detailsPanel;
    private TableLayoutPanel _detailsTable;
    private Label _serverValueLabel;
    private Label _databaseValueLabel;
    private Label _tableValueLabel;
    private Label _serverCaptionLabel;
    private Label _databaseCaptionLabel;
    private Label _tableCaptionLabel;
    private Label _optionsLabel;
    private Label _unauditableCaptionLabel;
    private Label _unauditableValueLabel;
    private GroupBox _optionsDivider;
    private CheckBox _auditOptionCheckBox;
    private Button _auditButton;
    private Button _cancelButton;
    /// <summary>
    /// Dispose checks this for null before disposing it.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public AuditTableForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Load reads _database and _table, so a form built with the parameterless constructor fails on
    /// Load; this overload is the usable one.
    /// </summary>
    public AuditTableForm(ITable table, IDatabase database, Action onAudited) : this()
    {
        _table = table;
        _database = database;
        _onAudited = onAudited;
    }

    private void CancelButtonClick(object sender, EventArgs e)
    {
        // Disposing after Hide means this instance cannot be shown again; each use needs a new
        // form.
        Hide();
        Dispose();
    }

    private void AuditTableFormLoad(object sender, EventArgs e)
    {
        // The server name comes from _database.Server, not from the table's parent database.
        _databaseValueLabel.Text = _database.Name;
        _serverValueLabel.Text = _database.Server.ServerName;
        _tableValueLabel.Text = _table.Name;
        _unauditableValueLabel.Text = MessageResources.LoadingText();
        // The column lookup runs through TaskRunner; the label keeps the loading text until
        // ShowUnauditableColumns receives the result.
        TaskRunner.Run<DataTable>(this, LoadUnauditableColumns, ShowUnauditableColumns);
        // The option is offered only when the server is not SQL Server 2000, matching the check
        // that leaves out SchemaTrigger.
        _auditOptionCheckBox.Enabled = _database.Server.GetSqlVersion() != Server.SqlVersion.SqlServer2000;
    }

    private void AuditButtonClick(object sender, EventArgs e)
    {
        try
        {
            // The script repository is resolved from the application's Ninject container, and the
            // execution wrapper runs against the same connection string as the audit service
            // below.
            var installer = new Installer(new SqlDatabaseExecutionWrapper(_database.ConnectionString), _database, AppStartup.GetResolver().Get<ISqlScriptRepository>());
            installer.Add(new AuditTable());
            installer.Add(new TableAuditGetConvertSQLFunction());
            installer.Add(new StoredProceduresAudit());
            installer.Add(new RewindFunctions());
            installer.Add(new StoredProceduresRewind());
            // This version check goes through the table's parent database, while Load checks
            // _database.Server.
            if (_table.ParentDatabase.Server.GetSqlVersion() != Server.SqlVersion.SqlServer2000)
            {
                installer.Add(new SchemaTrigger());
            }
            // Install is called once, after every Add, and before the audit service calls, so
            // those calls run against a database the installer has already processed.
            installer.Install();

            IAuditService auditService = new SqlAuditService(_database.ConnectionString);
            // The list is queried again here instead of reusing the Load result, so it reflects
            // the database after Install.
            DataTable unauditableColumns = auditService.GetColumnsThatCannotBeAudited(_table);
            // The message only informs; AddAuditToTable still runs for the whole table.
            if (unauditableColumns.Rows.Count > 0)
            {
                string columnNames = FormatColumnNames(unauditableColumns);
                MessageBox.Show(string.Format(MessageResources.UnauditableColumnsFormat(), columnNames), MessageResources.UnauditableColumnsCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // On SQL Server 2000 the checkbox is disabled in Load, so its Checked value stays as
            // set in InitializeComponent, where it is left at the default of false.
            auditService.AddAuditToTable(_table, _auditOptionCheckBox.Checked);
        }
        catch (SqlException ex)
        {
            // This handler must stay before the general one, which would otherwise already catch
            // SqlException and not compile.
            MessageBox.Show(ex.Message, MessageResources.SqlErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, MessageResources.ErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        // Reached whether or not an exception was caught above, so the callback runs and the form
        // closes after a failed install too.
        if (_onAudited != null)
        {
            _onAudited();
        }
        Hide();
        Dispose();
    }

    /// <summary>
    /// Empty input, or names that reduce to empty, yields the fallback resource text rather than an
    /// empty string.
    /// </summary>
    private static string FormatColumnNames(DataTable columns)
    {
        // The collector holds the growing string so that its AddRow method can be handed to
        // ForEach as a method group.
        var collector = new NameCollector();
        collector.Names = string.Empty;
        // Rows are appended in table order, each followed by the separator. For example, rows A
        // and B give A, separator, B, separator; the step below then cuts the final character.
        columns.Rows.Cast<DataRow>().ToList().ForEach(collector.AddRow);

        // Exactly one trailing character is cut, whatever the length of the tested string.
        if (collector.Names.EndsWith(StringResources.GetString(1211886276)))
        {
            collector.Names = collector.Names.Substring(0, collector.Names.Length - 1);
        }
        if (collector.Names == string.Empty)
        {
            // This case covers a table with no rows, and also rows whose text and separator were
            // reduced to nothing by the cut above.
            collector.Names = StringResources.GetString(1211886284);
        }
        return collector.Names;
    }

    /// <summary>
    /// Both button handlers call Dispose(), which reaches this method with disposing set to true.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Layout is suspended on the panel, the table and the form while controls are set up, and
    /// resumed at the end. The details grid puts captions in column 0 and values in column 1, in
    /// the row order server, database, table, unauditable columns. The minimum and maximum sizes
    /// are equal, so the form cannot be resized, and AcceptButton makes Enter trigger the audit.
    /// </summary>
    private void InitializeComponent()
    {
        _headerLabel = new Label();
        _headerDivider = new GroupBox();
        _detailsPanel = new Panel();
        _detailsTable = new TableLayoutPanel();
        _unauditableCaptionLabel = new Label();
        _serverValueLabel = new Label();
        _databaseValueLabel = new Label();
        _tableValueLabel = new Label();
        _serverCaptionLabel = new Label();
        _databaseCaptionLabel = new Label();
        _tableCaptionLabel = new Label();
        _unauditableValueLabel = new Label();
        _optionsLabel = new Label();
        _optionsDivider = new GroupBox();
        _auditOptionCheckBox = new CheckBox();
        _auditButton = new Button();
        _cancelButton = new Button();
        _detailsPanel.SuspendLayout();
        _detailsTable.SuspendLayout();
        SuspendLayout();
        // 
        // _headerLabel
        // 
        _headerLabel.AutoSize = true;
        _headerLabel.Location = new Point(4, 9);
        _headerLabel.Name = StringResources.GetString(1211886322);
        _headerLabel.Size = new Size(69, 13);
        _headerLabel.TabIndex = 5;
        _headerLabel.Text = StringResources.GetString(1211886328);
        // 
        // _headerDivider
        // 
        _headerDivider.FlatStyle = FlatStyle.Flat;
        _headerDivider.Location = new Point(79, 16);
        _headerDivider.Name = StringResources.GetString(1211886228);
        _headerDivider.Size = new Size(407, 2);
        _headerDivider.TabIndex = 4;
        _headerDivider.TabStop = false;
        _headerDivider.Text = StringResources.GetString(1211886235);
        // 
        // _detailsPanel
        // 
        _detailsPanel.BackColor = SystemColors.ControlLightLight;
        _detailsPanel.BorderStyle = BorderStyle.FixedSingle;
        _detailsPanel.Controls.Add(_detailsTable);
        _detailsPanel.Location = new Point(7, 35);
        _detailsPanel.Name = StringResources.GetString(1211886208);
        _detailsPanel.Size = new Size(479, 138);
        _detailsPanel.TabIndex = 3;
        // 
        // _detailsTable
        // 
        _detailsTable.ColumnCount = 2;
        _detailsTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        _detailsTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        _detailsTable.Controls.Add(_unauditableCaptionLabel, 0, 3);
        _detailsTable.Controls.Add(_serverValueLabel, 1, 0);
        _detailsTable.Controls.Add(_databaseValueLabel, 1, 1);
        _detailsTable.Controls.Add(_tableValueLabel, 1, 2);
        _detailsTable.Controls.Add(_serverCaptionLabel, 0, 0);
        _detailsTable.Controls.Add(_databaseCaptionLabel, 0, 1);
        _detailsTable.Controls.Add(_tableCaptionLabel, 0, 2);
        _detailsTable.Controls.Add(_unauditableValueLabel, 1, 3);
        _detailsTable.Location = new Point(4, 3);
        _detailsTable.MaximumSize = new Size(462, 300);
        _detailsTable.Name = StringResources.GetString(1211886261);
        _detailsTable.RowCount = 4;
        _detailsTable.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
        _detailsTable.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
        _detailsTable.RowStyles.Add(new RowStyle(SizeType.Percent, 25.68807F));
        _detailsTable.RowStyles.Add(new RowStyle());
        _detailsTable.Size = new Size(462, 130);
        _detailsTable.TabIndex = 5;
        // 
        // _unauditableCaptionLabel
        // 
        _unauditableCaptionLabel.AutoSize = true;
        _unauditableCaptionLabel.Font = new Font(StringResources.GetString(1211883719), 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        _unauditableCaptionLabel.Location = new Point(3, 111);
        _unauditableCaptionLabel.Margin = new Padding(3);
        _unauditableCaptionLabel.Name = StringResources.GetString(1211886253);
        _unauditableCaptionLabel.Size = new Size(123, 15);
        _unauditableCaptionLabel.TabIndex = 10;
        _unauditableCaptionLabel.Text = StringResources.GetString(1211886147);
        // 
        // _serverValueLabel
        // 
        _serverValueLabel.AutoSize = true;
        _serverValueLabel.Location = new Point(234, 3);
        _serverValueLabel.Margin = new Padding(3);
        _serverValueLabel.Name = StringResources.GetString(1211886182);
        _serverValueLabel.Size = new Size(0, 13);
        _serverValueLabel.TabIndex = 6;
        // 
        // _databaseValueLabel
        // 
        _databaseValueLabel.AutoSize = true;
        _databaseValueLabel.Location = new Point(234, 39);
        _databaseValueLabel.Margin = new Padding(3);
        _databaseValueLabel.Name = StringResources.GetString(1211886098);
        _databaseValueLabel.Size = new Size(0, 13);
        _databaseValueLabel.TabIndex = 8;
        // 
        // _tableValueLabel
        // 
        _tableValueLabel.AutoSize = true;
        _tableValueLabel.Location = new Point(234, 75);
        _tableValueLabel.Margin = new Padding(3);
        _tableValueLabel.Name = StringResources.GetString(1211885007);
        _tableValueLabel.Size = new Size(0, 13);
        _tableValueLabel.TabIndex = 7;
        // 
        // _serverCaptionLabel
        // 
        _serverCaptionLabel.AutoSize = true;
        _serverCaptionLabel.Font = new Font(StringResources.GetString(1211883719), 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        _serverCaptionLabel.Location = new Point(3, 3);
        _serverCaptionLabel.Margin = new Padding(3);
        _serverCaptionLabel.Name = StringResources.GetString(1211886092);
        _serverCaptionLabel.Size = new Size(45, 15);
        _serverCaptionLabel.TabIndex = 2;
        _serverCaptionLabel.Text = StringResources.GetString(1211886118);
        // 
        // _databaseCaptionLabel
        // 
        _databaseCaptionLabel.AutoSize = true;
        _databaseCaptionLabel.Font = new Font(StringResources.GetString(1211883719), 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        _databaseCaptionLabel.Location = new Point(3, 39);
        _databaseCaptionLabel.Margin = new Padding(3);
        _databaseCaptionLabel.Name = StringResources.GetString(1211886120);
        _databaseCaptionLabel.Size = new Size(63, 15);
        _databaseCaptionLabel.TabIndex = 3;
        _databaseCaptionLabel.Text = StringResources.GetString(1211887040);
        // 
        // _tableCaptionLabel
        // 
        _tableCaptionLabel.AutoSize = true;
        _tableCaptionLabel.Font = new Font(StringResources.GetString(1211883719), 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        _tableCaptionLabel.Location = new Point(3, 75);
        _tableCaptionLabel.Margin = new Padding(3);
        _tableCaptionLabel.Name = StringResources.GetString(1211887088);
        _tableCaptionLabel.Size = new Size(41, 15);
        _tableCaptionLabel.TabIndex = 1;
        _tableCaptionLabel.Text = StringResources.GetString(1211887085);
        // 
        // _unauditableValueLabel
        // 
        _unauditableValueLabel.AutoSize = true;
        _unauditableValueLabel.Location = new Point(234, 111);
        _unauditableValueLabel.Margin = new Padding(3);
        _unauditableValueLabel.MaximumSize = new Size(200, 0);
        _unauditableValueLabel.Name = StringResources.GetString(1211887006);
        _unauditableValueLabel.Size = new Size(0, 13);
        _unauditableValueLabel.TabIndex = 11;
        // 
        // _optionsLabel
        // 
        _optionsLabel.AutoSize = true;
        _optionsLabel.Location = new Point(4, 183);
        _optionsLabel.Name = StringResources.GetString(1211885482);
        _optionsLabel.Size = new Size(66, 13);
        _optionsLabel.TabIndex = 7;
        _optionsLabel.Text = StringResources.GetString(1211887029);
        // 
        // _optionsDivider
        // 
        _optionsDivider.FlatStyle = FlatStyle.Flat;
        _optionsDivider.Location = new Point(79, 188);
        _optionsDivider.Name = StringResources.GetString(1211887009);
        _optionsDivider.Size = new Size(407, 2);
        _optionsDivider.TabIndex = 8;
        _optionsDivider.TabStop = false;
        _optionsDivider.Text = StringResources.GetString(1211886235);
        // 
        // _auditOptionCheckBox
        // 
        _auditOptionCheckBox.AutoSize = true;
        _auditOptionCheckBox.Location = new Point(7, 207);
        _auditOptionCheckBox.Name = StringResources.GetString(1211886929);
        _auditOptionCheckBox.Size = new Size(248, 17);
        _auditOptionCheckBox.TabIndex = 9;
        _auditOptionCheckBox.Text = StringResources.GetString(1211886923);
        _auditOptionCheckBox.UseVisualStyleBackColor = true;
        // 
        // _auditButton
        // 
        _auditButton.Location = new Point(305, 249);
        _auditButton.Name = StringResources.GetString(1211886854);
        _auditButton.Size = new Size(99, 25);
        _auditButton.TabIndex = 27;
        _auditButton.Text = StringResources.GetString(1211886858);
        _auditButton.UseVisualStyleBackColor = true;
        _auditButton.Click += AuditButtonClick;
        // 
        // _cancelButton
        // 
        _cancelButton.Location = new Point(410, 249);
        _cancelButton.Name = StringResources.GetString(1211886884);
        _cancelButton.Size = new Size(78, 25);
        _cancelButton.TabIndex = 26;
        _cancelButton.Text = StringResources.GetString(1211886804);
        _cancelButton.UseVisualStyleBackColor = true;
        _cancelButton.Click += CancelButtonClick;
        // 
        // AuditTableForm
        // 
        AcceptButton = _auditButton;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(495, 284);
        Controls.Add(_auditButton);
        Controls.Add(_cancelButton);
        Controls.Add(_auditOptionCheckBox);
        Controls.Add(_optionsDivider);
        Controls.Add(_optionsLabel);
        Controls.Add(_headerLabel);
        Controls.Add(_headerDivider);
        Controls.Add(_detailsPanel);
        MaximizeBox = false;
        MaximumSize = new Size(511, 322);
        MinimizeBox = false;
        MinimumSize = new Size(511, 322);
        Name = StringResources.GetString(1211886790);
        ShowIcon = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = StringResources.GetString(1211886836);
        Load += AuditTableFormLoad;
        _detailsPanel.ResumeLayout(false);
        _detailsTable.ResumeLayout(false);
        _detailsTable.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// Passed to TaskRunner.Run in Load; it reads only _database and _table and touches no
    /// controls.
    /// </summary>
    private DataTable LoadUnauditableColumns()
    {
        IAuditService auditService = new SqlAuditService(_database.ConnectionString);
        return auditService.GetColumnsThatCannotBeAudited(_table);
    }

    /// <summary>
    /// Reading Result on a faulted task throws AggregateException.
    /// </summary>
    private void ShowUnauditableColumns(Task<DataTable> task)
    {
        // The same formatting as the audit message is used, so an empty result shows the fallback
        // text.
        _unauditableValueLabel.Text = FormatColumnNames(task.Result);
    }

    private sealed partial class NameCollector
    {
        public string Names;

        /// <summary>
        /// Appends the row's first column, the column's name, and the separator that
        /// FormatColumnNames cuts from the end.
        /// </summary>
        public void AddRow(DataRow row)
        {
            // A DBNull in the first column concatenates as an empty string, so such a row adds
            // only the separator.
            Names += row[0] + StringResources.GetString(1211886276);
        }
    }
}
