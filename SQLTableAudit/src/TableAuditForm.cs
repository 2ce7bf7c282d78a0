/*
 * Shows a dialog for adding a new column to one database table. It fills in the server, database
 * and table names, and proposes a column name that the table does not already use. It checks the
 * name against a configured pattern, and runs the change through an audit service on a background
 * task. The constructor with arguments stores the table, database and table service that every
 * later step reads. The background task reports back through Invoke: on success it shows a message
 * and closes the form, and on failure it re-enables the inputs and shows the error.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using SQLTableAudit.Library.Audit;
using SQLTableAudit.Library.Database;
using SQLTableAudit.Library.Tables;
using SQLTableAudit.UI.Properties;

/// <summary>
///     Provides appropriate UI to the user
/// </summary>
public sealed class TableAuditForm : BaseForm
{
    #region Private members

    /// <summary>
    /// Only the three-argument constructor sets these fields. With the parameterless constructor
    /// they stay null, and Form_Load then fills in nothing.
    /// </summary>
    private readonly IDatabase database;
    private readonly ITable table;
    private readonly ITableService tableService;

    private System.ComponentModel.IContainer components = null;
    private Label detailsLabel;
    private GroupBox optionsDivider;
    private Label serverText;
    private Button addButton;
    private Label databaseLabel;
    private Label optionsLabel;
    private Label tableLabel;
    private GroupBox detailsDivider;
    private Panel detailsPanel;
    private TableLayoutPanel detailsLayout;
    private Label serverCaption;
    private Label databaseCaption;
    private Label tableCaption;
    private Button cancelButton;
    private RadioButton ascendingRadio;
    private RadioButton decendingRadio;
    private TextBox columnNameText;
    private Label columnNameLabel;
    private PictureBox aniMarque;

    #endregion

    /// <summary>
    ///     Instantiates a new instance of the <see cref="TableAuditForm" /> class.
    /// </summary>
    public TableAuditForm()
    {
        // Creates the controls and wires the Load, Click and TextChanged handlers. The other
        // constructors run this first and store their arguments afterwards, which still works
        // because Load fires only when the form is shown.
        this.InitializeComponent();
    }

    /// <summary>
    ///     Instantiates a new instance of the <see cref="TableAuditForm" /> class.
    /// </summary>
    /// <param name="table">The table containing the identity column.</param>
    /// <param name="database">The database containing the table.</param>
    public TableAuditForm(ITable table, IDatabase database)
        : this(table, database, new SqlTableService())
    {
    }

    /// <summary>
    ///     Instantiates a new instance of the <see cref="TableAuditForm" /> class.
    /// </summary>
    /// <param name="table">The table containing the identity column.</param>
    /// <param name="database">The database containing the table.</param>
    /// <param name="tableService">Reads the table's columns for the proposed name.</param>
    public TableAuditForm(ITable table, IDatabase database, ITableService tableService)
        : this()
    {
        this.table = table;
        this.database = database;
        this.tableService = tableService;
    }

    /// <summary>
    ///     Handles the form load event.
    /// </summary>
    /// <param name="sender">The originator of the event.</param>
    /// <param name="e">The event parameters.</param>
    private void Form_Load(object sender, EventArgs e)
    {
        // Without a table or database, the details stay blank and no name is proposed. The empty
        // name box then makes IsTextValid block the Add button.
        if (this.table == null || this.database == null)
        {
            return;
        }

        this.serverText.Text = this.database.Server.ServerName;
        this.databaseLabel.Text = this.database.Name;
        this.tableLabel.Text = this.table.FullyQualifiedName;

        // The column list is read on the UI thread, so the dialog waits for tableService before it
        // is drawn.
        var columnList = this.tableService.GetTableColumns(this.database, this.table);

        var columnName = Settings.Default.IdentityColumnName;
        // The counter starts at 1, so the first retry is the base name plus "1". The loop stops at
        // the first candidate that no column uses.
        var i = 1;
        // The suffix is always added to the base setting, not to the last candidate. If "Id" and
        // "Id1" exist, "Id2" is proposed. The comparison ignores case, as the database does, so
        // "ID" blocks "Id".
        while (columnList.Any(c => c.Name.Equals(columnName, StringComparison.OrdinalIgnoreCase)))
        {
            columnName = Settings.Default.IdentityColumnName + i.ToString(CultureInfo.InvariantCulture);
            i++;
        }

        this.columnNameText.Text = columnName;
    }

    /// <summary>
    ///     Handles the cancel button click event.
    /// </summary>
    /// <param name="sender">The originator of the event.</param>
    /// <param name="e">The event parameters.</param>
    private void CancelButton_Click(object sender, EventArgs e)
    {
        // ShowMarquee disables this button while the change runs, so the form cannot be closed
        // here in the middle of it.
        this.Close();
    }

    /// <summary>
    /// Checks the column name text and highlights it when it is not valid.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if the column name text is empty or does not match the pattern; otherwise, <c>false</c>.
    /// </returns>
    private bool IsTextValid()
    {
        // The result is true when the name is rejected: the text is empty or it does not match the
        // pattern from Settings. Regex.IsMatch succeeds on a match anywhere in the text unless the
        // pattern is anchored.
        var checkResult = string.IsNullOrEmpty(this.columnNameText.Text) || !Regex.IsMatch(this.columnNameText.Text, Settings.Default.ColumnNamePattern);
        this.columnNameText.BackColor = checkResult ? Color.Red : Color.White;
        return checkResult;
    }

    /// <summary>
    ///     Handles the add button click event.
    /// </summary>
    /// <param name="sender">The originator of the event.</param>
    /// <param name="e">The event parameters.</param>
    private void AddButton_Click(object sender, EventArgs e)
    {
        // Check to see if the form should be cancelled, if so; exit
        if (this.IsTextValid())
        {
            // The method returns before any control is disabled, so the user can correct the red
            // field at once.
            return;
        }

        // Disabling Add here stops a second click from starting another task while the first is
        // still running.
        this.ShowMarquee();

        // The change runs on a thread-pool thread so the dialog keeps repainting during a slow
        // ALTER. The inputs are read here, on the thread that owns them.
        var isBigint = this.ascendingRadio.Checked;
        var columnName = this.columnNameText.Text;
        // The isBigint flag is taken from ascendingRadio.Checked. Because that radio button starts
        // out checked, it is true unless Desc is chosen.
        var task = new Task(() => this.AddIdentityColumnToTable(isBigint, columnName));
        // The task is not awaited. Results come back only through the Invoke calls inside
        // AddIdentityColumnToTable.
        task.Start();
    }

    private void ShowMarquee()
    {
        this.aniMarque.Visible = true;
        this.aniMarque.Enabled = true;

        this.ascendingRadio.Enabled = false;
        this.decendingRadio.Enabled = false;
        this.columnNameText.Enabled = false;

        this.addButton.Enabled = false;
        this.cancelButton.Enabled = false;
    }

    /// <summary>
    /// Undoes every change ShowMarquee made. Only the error paths call it, because the success path
    /// closes the form instead.
    /// </summary>
    private void HideMarquee()
    {
        this.aniMarque.Visible = false;
        this.aniMarque.Enabled = false;

        this.ascendingRadio.Enabled = true;
        this.decendingRadio.Enabled = true;
        this.columnNameText.Enabled = true;

        this.addButton.Enabled = true;
        this.cancelButton.Enabled = true;
    }

    /// <summary>
    ///     Handles the TextChanged event of the ColumnName control.
    /// </summary>
    /// <param name="sender">The originator of the event.</param>
    /// <param name="e">The event parameters.</param>
    private void ColumnName_TextChanged(object sender, EventArgs e)
    {
        // The return value is ignored. The call is made so that every edit recolours the box.
        this.IsTextValid();
    }

    /// <summary>
    ///     Adds the identity column to table.
    /// </summary>
    private void AddIdentityColumnToTable(bool isBigint, string columnName)
    {
        try
        {
            // Runs on the worker thread and builds a new service from the database's connection
            // string for each Add.
            IAuditService auditService = new SqlAuditService(this.database.ConnectionString);

            auditService.AddIdentityColumnToTable(this.table,
                isBigint, columnName);

            // Invoke blocks the worker until EchoAndClose has run on the UI thread, including the
            // time the modal message box is open.
            this.Invoke((Action)this.EchoAndClose);
        }
        catch (SqlException x)
        {
            // Both error paths re-enable the inputs so the user can change the name and try again.
            // The exception message is shown as it is.
            this.Invoke((Action)delegate
            {
                this.HideMarquee();
                MessageBox.Show(x.Message, Resources.DatbaseUpdateError_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            });
        }
        catch (Exception x)
        {
            this.Invoke((Action)delegate
            {
                this.HideMarquee();
                MessageBox.Show(x.Message, Resources.DatbaseUpdateError_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            });
        }
    }

    /// <summary>
    ///     Shows finalization message and forces the form closed.
    /// </summary>
    private void EchoAndClose()
    {
        // The other controls stay disabled, because the form closes as soon as the message box is
        // dismissed.
        this.aniMarque.Enabled = false;

        MessageBox.Show(MessageResources.AuditWriteComplete_Result, Resources.AuditWritecomplete_Title, 
            MessageBoxButtons.OK, MessageBoxIcon.None);

        this.Close();
    }

    /// <summary>
    ///     Releases the resources used by the form.
    /// </summary>
    /// <param name="disposing"><c>true</c> to release managed resources as well.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        // The base Dispose also disposes the child controls held in the Controls collection.
        base.Dispose(disposing);
    }

    /// <summary>
    /// Enter presses Add because AcceptButton is set to it. The equal minimum and maximum sizes
    /// keep the dialog at 513 by 324.
    /// </summary>
    private void InitializeComponent()
    {
        this.detailsLabel = new Label();
        this.optionsDivider = new GroupBox();
        this.serverText = new Label();
        this.addButton = new Button();
        this.databaseLabel = new Label();
        this.optionsLabel = new Label();
        this.tableLabel = new Label();
        this.detailsDivider = new GroupBox();
        this.detailsPanel = new Panel();
        this.aniMarque = new PictureBox();
        this.detailsLayout = new TableLayoutPanel();
        this.serverCaption = new Label();
        this.databaseCaption = new Label();
        this.tableCaption = new Label();
        this.cancelButton = new Button();
        this.ascendingRadio = new RadioButton();
        this.decendingRadio = new RadioButton();
        this.columnNameText = new TextBox();
        this.columnNameLabel = new Label();
        this.detailsPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.aniMarque).BeginInit();
        this.detailsLayout.SuspendLayout();
        this.SuspendLayout();

        this.detailsLabel.AutoSize = true;
        this.detailsLabel.Location = new Point(7, 9);
        this.detailsLabel.Name = "detailsLabel";
        this.detailsLabel.Size = new Size(67, 13);
        this.detailsLabel.TabIndex = 30;
        this.detailsLabel.Text = "Table details";

        this.optionsDivider.FlatStyle = FlatStyle.Flat;
        this.optionsDivider.Location = new Point(82, 145);
        this.optionsDivider.Name = "optionsDivider";
        this.optionsDivider.Size = new Size(407, 2);
        this.optionsDivider.TabIndex = 32;
        this.optionsDivider.TabStop = false;
        this.optionsDivider.Text = string.Empty;

        this.serverText.AutoSize = true;
        this.serverText.Location = new Point(200, 3);
        this.serverText.Margin = new Padding(3);
        this.serverText.Name = "serverText";
        this.serverText.Size = new Size(0, 13);
        this.serverText.TabIndex = 6;

        this.addButton.Location = new Point(330, 251);
        this.addButton.Name = "addButton";
        this.addButton.Size = new Size(75, 25);
        this.addButton.TabIndex = 4;
        this.addButton.Text = "Add";
        this.addButton.UseVisualStyleBackColor = true;
        this.addButton.Click += this.AddButton_Click;

        this.databaseLabel.AutoSize = true;
        this.databaseLabel.Location = new Point(200, 30);
        this.databaseLabel.Margin = new Padding(3);
        this.databaseLabel.Name = "databaseLabel";
        this.databaseLabel.Size = new Size(0, 13);
        this.databaseLabel.TabIndex = 8;

        this.optionsLabel.AutoSize = true;
        this.optionsLabel.Location = new Point(7, 140);
        this.optionsLabel.Name = "optionsLabel";
        this.optionsLabel.Size = new Size(64, 13);
        this.optionsLabel.TabIndex = 31;
        this.optionsLabel.Text = "Order";

        this.tableLabel.AutoSize = true;
        this.tableLabel.Location = new Point(200, 57);
        this.tableLabel.Margin = new Padding(3);
        this.tableLabel.Name = "tableLabel";
        this.tableLabel.Size = new Size(0, 13);
        this.tableLabel.TabIndex = 7;

        this.detailsDivider.FlatStyle = FlatStyle.Flat;
        this.detailsDivider.Location = new Point(82, 16);
        this.detailsDivider.Name = "detailsDivider";
        this.detailsDivider.Size = new Size(407, 2);
        this.detailsDivider.TabIndex = 29;
        this.detailsDivider.TabStop = false;
        this.detailsDivider.Text = string.Empty;

        this.detailsPanel.BackColor = SystemColors.ControlLightLight;
        this.detailsPanel.BorderStyle = BorderStyle.FixedSingle;
        this.detailsPanel.Controls.Add(this.aniMarque);
        this.detailsPanel.Controls.Add(this.detailsLayout);
        this.detailsPanel.Location = new Point(10, 35);
        this.detailsPanel.Name = "detailsPanel";
        this.detailsPanel.Size = new Size(479, 91);
        this.detailsPanel.TabIndex = 28;

        this.aniMarque.Image = Resources2.BitmapResource02();
        this.aniMarque.Location = new Point(400, 17);
        this.aniMarque.Name = "aniMarque";
        this.aniMarque.Size = new Size(55, 56);
        this.aniMarque.TabIndex = 6;
        this.aniMarque.TabStop = false;
        this.aniMarque.Visible = false;

        this.detailsLayout.ColumnCount = 2;
        this.detailsLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        this.detailsLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        this.detailsLayout.Controls.Add(this.serverText, 1, 0);
        this.detailsLayout.Controls.Add(this.databaseLabel, 1, 1);
        this.detailsLayout.Controls.Add(this.tableLabel, 1, 2);
        this.detailsLayout.Controls.Add(this.serverCaption, 0, 0);
        this.detailsLayout.Controls.Add(this.databaseCaption, 0, 1);
        this.detailsLayout.Controls.Add(this.tableCaption, 0, 2);
        this.detailsLayout.Location = new Point(-1, 3);
        this.detailsLayout.MaximumSize = new Size(462, 300);
        this.detailsLayout.Name = "detailsLayout";
        this.detailsLayout.RowCount = 3;
        this.detailsLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
        this.detailsLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
        this.detailsLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 25.68807F));
        this.detailsLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        this.detailsLayout.Size = new Size(395, 82);
        this.detailsLayout.TabIndex = 5;

        this.serverCaption.AutoSize = true;
        this.serverCaption.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.serverCaption.Location = new Point(3, 3);
        this.serverCaption.Margin = new Padding(3);
        this.serverCaption.Name = "serverCaption";
        this.serverCaption.Size = new Size(45, 15);
        this.serverCaption.TabIndex = 2;
        this.serverCaption.Text = "Server:";

        this.databaseCaption.AutoSize = true;
        this.databaseCaption.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.databaseCaption.Location = new Point(3, 30);
        this.databaseCaption.Margin = new Padding(3);
        this.databaseCaption.Name = "databaseCaption";
        this.databaseCaption.Size = new Size(63, 15);
        this.databaseCaption.TabIndex = 3;
        this.databaseCaption.Text = "Database:";

        this.tableCaption.AutoSize = true;
        this.tableCaption.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.tableCaption.Location = new Point(3, 57);
        this.tableCaption.Margin = new Padding(3);
        this.tableCaption.Name = "tableCaption";
        this.tableCaption.Size = new Size(41, 15);
        this.tableCaption.TabIndex = 1;
        this.tableCaption.Text = "Table:";

        this.cancelButton.Location = new Point(411, 251);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new Size(78, 25);
        this.cancelButton.TabIndex = 5;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += this.CancelButton_Click;

        this.ascendingRadio.AutoSize = true;
        this.ascendingRadio.Checked = true;
        this.ascendingRadio.Location = new Point(10, 165);
        this.ascendingRadio.Name = "ascendingRadio";
        this.ascendingRadio.Size = new Size(50, 17);
        this.ascendingRadio.TabIndex = 1;
        this.ascendingRadio.TabStop = true;
        this.ascendingRadio.Text = "Asc";
        this.ascendingRadio.UseVisualStyleBackColor = true;

        this.decendingRadio.AutoSize = true;
        this.decendingRadio.Location = new Point(10, 188);
        this.decendingRadio.Name = "decendingRadio";
        this.decendingRadio.Size = new Size(36, 17);
        this.decendingRadio.TabIndex = 2;
        this.decendingRadio.TabStop = true;
        this.decendingRadio.Text = "Desc";
        this.decendingRadio.UseVisualStyleBackColor = true;

        this.columnNameText.Location = new Point(84, 213);
        this.columnNameText.Name = "columnNameText";
        this.columnNameText.Size = new Size(405, 20);
        this.columnNameText.TabIndex = 3;
        this.columnNameText.TextChanged += this.ColumnName_TextChanged;

        this.columnNameLabel.AutoSize = true;
        this.columnNameLabel.Location = new Point(7, 216);
        this.columnNameLabel.Name = "columnNameLabel";
        this.columnNameLabel.Size = new Size(74, 13);
        this.columnNameLabel.TabIndex = 39;
        this.columnNameLabel.Text = "Column name:";

        this.AcceptButton = this.addButton;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(497, 286);
        this.Controls.Add(this.columnNameLabel);
        this.Controls.Add(this.columnNameText);
        this.Controls.Add(this.decendingRadio);
        this.Controls.Add(this.ascendingRadio);
        this.Controls.Add(this.detailsLabel);
        this.Controls.Add(this.optionsDivider);
        this.Controls.Add(this.addButton);
        this.Controls.Add(this.optionsLabel);
        this.Controls.Add(this.detailsDivider);
        this.Controls.Add(this.detailsPanel);
        this.Controls.Add(this.cancelButton);
        this.MaximizeBox = false;
        this.MaximumSize = new Size(513, 324);
        this.MinimizeBox = false;
        this.MinimumSize = new Size(513, 324);
        this.Name = "TableAuditForm";
        this.ShowIcon = false;
        this.Text = "Add Identity Column";
        this.Load += this.Form_Load;
        this.detailsPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)this.aniMarque).EndInit();
        this.detailsLayout.ResumeLayout(false);
        this.detailsLayout.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
