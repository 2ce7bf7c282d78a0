using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using SQLTableAudit.Library;
using SQLTableAudit.Library.AuditTable;
using SQLTableAudit.Library.Database;
using SQLTableAudit.Library.Tables;

public sealed partial class TableAuditView
{
    #region User Interface

    /// <summary>
    /// Create a new instance of the UserControl that displays detailed info
    /// about an operation
    /// </summary>
    public TableAuditView()
    {
        this.InitializeComponent();

        // initial setup
        this.tabControl1.TabPages.Remove(this.tabChanges);

        this.SetupTextBox(operationId);
        this.SetupTextBox(captureTime);
        this.SetupTextBox(operationType);
        this.SetupTextBox(operatedBy);
        this.SetupTextBox(operatingHost);
        this.SetupTextBox(operationSource);
        this.SetupTextBox(esdsTableName);
        this.SetupTextBox(stretchOffloadState);
    }

    private void SetupTextBox(TextBox c)
    {
        c.BorderStyle = BorderStyle.None;
        c.ReadOnly    = true;
        c.Text        = MessageResources.agp();
        c.MouseUp    += AppMouseWheel;

        Action<object, EventArgs> resizeBox = (s, ea) =>
            {
                Size size = new Size(this.Width, Int32.MaxValue);
                size = TextRenderer.MeasureText(((TextBox)s).Text, ((TextBox)s).Font, size, TextFormatFlags.WordBreak);
                ((TextBox)s).Width = size.Width;
            };

        c.TextChanged += (s, ea) => { resizeBox(s, ea); };
        c.Enter += (s, ea) =>
            {
                var tb = (TextBox)s;
                if (tb.Text.IndexOf(':') > -1)
                {
                    int start = tb.Text.IndexOf(':') + 2;
                    int length = tb.Text.Length - tb.Text.IndexOf(':') - 2;
                    tb.Select(start, length);
                }
            };

        c.Click += (s, ea) =>
            {
                if (MouseButtons == MouseButtons.None)
                {
                    var tb = (TextBox)s;
                    if (tb.Text.IndexOf(':') > -1)
                    {
                        int start = tb.Text.IndexOf(':') + 2;
                        int length = tb.Text.Length - tb.Text.IndexOf(':') - 2;
                        tb.Select(start, length);
                    }
                }
            };
    }

    #endregion

    /// <summary>
    /// Load the details of the operation into the UI
    /// </summary>
    /// <param name="rowOperation">
    /// information about the operation
    /// </param>
    /// <param name="auditedTable">
    /// information about the audited table
    /// </param>
    /// <param name="db">
    /// the database where the audit table resides
    /// </param>
    public void LoadTableDetails(DataRow rowOperation, ITable auditedTable, IDatabase db)
    {
        var context = new LoadContext();
        context.Owner = this;

        if (rowOperation == null)
        {
            return;
        }
        
        this.operationId.Text = String.Format(System.Globalization.CultureInfo.CurrentCulture, StringResources.aic(1211884416), rowOperation[StringResources.aic(1211884475)]);
        this.captureTime.Text = String.Format(System.Globalization.CultureInfo.CurrentCulture, StringResources.aic(1211884457), rowOperation[StringResources.aic(1211884365)]);
        this.operationType.Text = String.Format(System.Globalization.CultureInfo.CurrentCulture, StringResources.aic(1211884391), rowOperation[StringResources.aic(1211884311)]);
        this.operatedBy.Text = String.Format(System.Globalization.CultureInfo.CurrentCulture, StringResources.aic(1211884314), rowOperation[StringResources.aic(1211884343)]);
        this.operatingHost.Text = String.Format(System.Globalization.CultureInfo.CurrentCulture, StringResources.aic(1211884326), rowOperation[StringResources.aic(1211884243)]);
        this.operationSource.Text = String.Format(System.Globalization.CultureInfo.CurrentCulture, StringResources.aic(1211884227), rowOperation[StringResources.aic(1211884285)]);
        this.esdsTableName.Text = String.Format(System.Globalization.CultureInfo.CurrentCulture, StringResources.aic(1211884269), rowOperation[StringResources.aic(1211884189)]);
        this.stretchOffloadState.Text = String.Format(System.Globalization.CultureInfo.CurrentCulture, StringResources.aic(1211884175), rowOperation[StringResources.aic(1211884197)]);

        this.dgvOperationDetails.DataSource = null;

        context.Provider = new SqlAuditTableProvider(db.ConnectionString);
        _operationKey = rowOperation[StringResources.aic(1211884116)].ToString();
        _source = rowOperation[StringResources.aic(1211884285)].ToString();
        _table = auditedTable;
        _retrieved = DateTime.Now;
        _audit_details = TaskRunner.Run<DataTable>(this, context.GetDataForOperation, this.AuditDetailsSucceeded);

        if (Convert.ToBoolean(rowOperation[StringResources.aic(1211884106)]))
        {
            if (this.tabControl1.TabPages.Contains(this.tabChanges) == false)
            {
                this.tabControl1.TabPages.Add(this.tabChanges);
            }

            this.tbxChanges.Text = MessageResources.ago();
            _audit_changes = TaskRunner.Run<string>(this, context.GetSqlForOperation, this.AuditChangesSucceeded);
        }
        else
        {
            tabControl1.TabPages.Remove(tabChanges);
        }
    }

    /// <summary>
    /// Reset the view
    /// </summary>
    public void ResetView()
    {
        foreach (var box in new[] { operationId, captureTime, operationType, operatedBy, operatingHost, operationSource, esdsTableName, stretchOffloadState })
        {
            box.Text = MessageResources.agp();
        }

        this.dgvOperationDetails.DataSource = null;
        this.tbxChanges.Text = string.Empty;
        this.tabControl1.TabPages.Remove(this.tabChanges);
        _operationKey = null;
        _source = null;
        _table = null;
        _retrieved = null;
    }

    /// <summary>
    /// Hide the caret of a control
    /// </summary>
    /// <param name="textBoxHandle">
    /// the handle of the control
    /// </param>
    /// <returns>
    /// whether or not the caret was hidden successfully
    /// </returns>
    [DllImport("User32.dll", EntryPoint = "HideCaret")]
    private static extern bool HideCaret(IntPtr textBoxHandle);

    #region Events

    private static void AppMouseWheel(object sender, MouseEventArgs e)
    {
        Control parentControl = sender as System.Windows.Forms.Control;
        if (parentControl != null)
        {
            HideCaret(parentControl.Handle);
        }
    }

    private void AuditDetailsSucceeded(System.Threading.Tasks.Task<DataTable> task)
    {
        // A later operation's load has replaced this one.
        if (task != _audit_details)
        {
            return;
        }

        if (task.IsFaulted)
        {
            if (task.Exception != null)
            {
                throw task.Exception.InnerException;
            }
        }
        
        if (task.Result == null)
        {
            return;
        }

        this.dgvOperationDetails.DataSource = task.Result;
        this.dgvOperationDetails.Sort(this.dgvOperationDetails.Columns[0], ListSortDirection.Ascending);

        this.dgvOperationDetails.Columns[0].HeaderText = SQLTableAudit.Library.SQLResources.OperationDetails_SetResult_Column_Name;
        this.dgvOperationDetails.Columns[1].HeaderText = SQLTableAudit.Library.SQLResources.OperationDetails_SetResult_Old_Value;
        this.dgvOperationDetails.Columns[2].HeaderText = SQLTableAudit.Library.SQLResources.OperationDetails_SetResult_New_Value;

        _audit_details = null;
    }

    private void AuditChangesSucceeded(System.Threading.Tasks.Task<string> task)
    {
        // A later operation's load has replaced this one.
        if (task != _audit_changes)
        {
            return;
        }

        if (task.IsFaulted)
        {
            if (task.Exception != null)
            {
                throw task.Exception.InnerException;
            }
        }

        this.tbxChanges.Text = task.Result;
        _audit_changes = null;
    }

    #endregion

    #region Component Designer generated code

    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.BindingSource bindingSource;
    private System.Windows.Forms.TabPage tabDetails;
    private System.Windows.Forms.DataGridView dgvOperationDetails;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
    private System.Windows.Forms.TextBox stretchOffloadState;
    private System.Windows.Forms.TextBox operationSource;
    private System.Windows.Forms.TextBox captureTime;
    private System.Windows.Forms.TextBox operationType;
    private System.Windows.Forms.TextBox operatingHost;
    private System.Windows.Forms.TextBox esdsTableName;
    private System.Windows.Forms.TextBox operationId;
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabChanges;
    private System.Windows.Forms.TextBox tbxChanges;
    private System.Windows.Forms.DataGridViewTextBoxColumn colColumnName;
    private System.Windows.Forms.DataGridViewTextBoxColumn colOldValue;
    private System.Windows.Forms.DataGridViewTextBoxColumn colNewValue;
    private System.Windows.Forms.TextBox operatedBy;
    private System.Windows.Forms.DataGridViewTextBoxColumn columnName;
    private System.Windows.Forms.DataGridViewTextBoxColumn columnOldValue;
    private System.Windows.Forms.DataGridViewTextBoxColumn columnNewValue;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.Windows.Forms.DataGridViewCellStyle headerStyle = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle cellStyle = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
        this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
        this.tabDetails = new System.Windows.Forms.TabPage();
        this.dgvOperationDetails = new System.Windows.Forms.DataGridView();
        this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.stretchOffloadState = new System.Windows.Forms.TextBox();
        this.operationSource = new System.Windows.Forms.TextBox();
        this.captureTime = new System.Windows.Forms.TextBox();
        this.operationType = new System.Windows.Forms.TextBox();
        this.operatingHost = new System.Windows.Forms.TextBox();
        this.operationId = new System.Windows.Forms.TextBox();
        this.esdsTableName = new System.Windows.Forms.TextBox();
        this.operatedBy = new System.Windows.Forms.TextBox();
        this.tabControl1 = new System.Windows.Forms.TabControl();
        this.tabChanges = new System.Windows.Forms.TabPage();
        this.tbxChanges = new System.Windows.Forms.TextBox();
        this.colColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.colOldValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.colNewValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.columnOldValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.columnNewValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
        ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
        this.tabDetails.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dgvOperationDetails)).BeginInit();
        this.tableLayoutPanel.SuspendLayout();
        this.tabControl1.SuspendLayout();
        this.tabChanges.SuspendLayout();
        this.SuspendLayout();
        // 
        // tabDetails
        // 
        this.tabDetails.AutoScroll = true;
        this.tabDetails.Controls.Add(this.dgvOperationDetails);
        this.tabDetails.Controls.Add(this.tableLayoutPanel);
        this.tabDetails.Location = new System.Drawing.Point(4, 22);
        this.tabDetails.Name = StringResources.aic(1211884159);
        this.tabDetails.Padding = new System.Windows.Forms.Padding(3);
        this.tabDetails.Size = new System.Drawing.Size(624, 233);
        this.tabDetails.TabIndex = 0;
        this.tabDetails.Text = StringResources.aic(1211884140);
        this.tabDetails.UseVisualStyleBackColor = true;
        // 
        // dgvOperationDetails
        // 
        this.dgvOperationDetails.AllowUserToAddRows = false;
        this.dgvOperationDetails.AllowUserToDeleteRows = false;
        this.dgvOperationDetails.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.dgvOperationDetails.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
        headerStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        headerStyle.BackColor = System.Drawing.SystemColors.Control;
        headerStyle.Font = new System.Drawing.Font(StringResources.aic(1211883719), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        headerStyle.ForeColor = System.Drawing.SystemColors.WindowText;
        headerStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        headerStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.dgvOperationDetails.ColumnHeadersDefaultCellStyle = headerStyle;
        this.dgvOperationDetails.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dgvOperationDetails.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnName,
            this.columnOldValue,
            this.columnNewValue});
        cellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        cellStyle.BackColor = System.Drawing.SystemColors.Window;
        cellStyle.Font = new System.Drawing.Font(StringResources.aic(1211883719), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        cellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
        cellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        cellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        cellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.dgvOperationDetails.DefaultCellStyle = cellStyle;
        this.dgvOperationDetails.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
        this.dgvOperationDetails.Location = new System.Drawing.Point(3, 56);
        this.dgvOperationDetails.Name = StringResources.aic(1211884049);
        rowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        rowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
        rowHeaderStyle.Font = new System.Drawing.Font(StringResources.aic(1211883719), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        rowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
        rowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        rowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        rowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.dgvOperationDetails.RowHeadersDefaultCellStyle = rowHeaderStyle;
        this.dgvOperationDetails.RowHeadersVisible = false;
        this.dgvOperationDetails.Size = new System.Drawing.Size(618, 171);
        this.dgvOperationDetails.TabIndex = 22;
        // 
        // tableLayoutPanel
        // 
        this.tableLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.tableLayoutPanel.ColumnCount = 4;
        this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanel.Controls.Add(this.stretchOffloadState, 0, 0);
        this.tableLayoutPanel.Controls.Add(this.operationSource, 0, 1);
        this.tableLayoutPanel.Controls.Add(this.captureTime, 2, 0);
        this.tableLayoutPanel.Controls.Add(this.operationType, 1, 0);
        this.tableLayoutPanel.Controls.Add(this.operatingHost, 1, 1);
        this.tableLayoutPanel.Controls.Add(this.operationId, 2, 1);
        this.tableLayoutPanel.Controls.Add(this.esdsTableName, 3, 0);
        this.tableLayoutPanel.Controls.Add(this.operatedBy, 3, 1);
        this.tableLayoutPanel.Location = new System.Drawing.Point(3, 3);
        this.tableLayoutPanel.Name = StringResources.aic(1211884035);
        this.tableLayoutPanel.RowCount = 3;
        this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.tableLayoutPanel.Size = new System.Drawing.Size(618, 47);
        this.tableLayoutPanel.TabIndex = 0;
        // 
        // stretchOffloadState
        // 
        this.stretchOffloadState.BackColor = System.Drawing.Color.White;
        this.stretchOffloadState.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.stretchOffloadState.Font = new System.Drawing.Font(StringResources.aic(1211883719), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.stretchOffloadState.Location = new System.Drawing.Point(3, 3);
        this.stretchOffloadState.Name = StringResources.aic(1211884095);
        this.stretchOffloadState.Size = new System.Drawing.Size(97, 14);
        this.stretchOffloadState.TabIndex = 14;
        this.stretchOffloadState.Text = StringResources.aic(1211885014);
        // 
        // operationSource
        // 
        this.operationSource.BackColor = System.Drawing.Color.White;
        this.operationSource.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.operationSource.Font = new System.Drawing.Font(StringResources.aic(1211883719), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.operationSource.Location = new System.Drawing.Point(3, 23);
        this.operationSource.Name = StringResources.aic(1211885007);
        this.operationSource.Size = new System.Drawing.Size(96, 14);
        this.operationSource.TabIndex = 18;
        this.operationSource.Text = StringResources.aic(1211884227);
        // 
        // captureTime
        // 
        this.captureTime.BackColor = System.Drawing.Color.White;
        this.captureTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.captureTime.Font = new System.Drawing.Font(StringResources.aic(1211883719), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.captureTime.Location = new System.Drawing.Point(194, 3);
        this.captureTime.Name = StringResources.aic(1211885050);
        this.captureTime.Size = new System.Drawing.Size(123, 14);
        this.captureTime.TabIndex = 16;
        this.captureTime.Text = StringResources.aic(1211884457);
        // 
        // operationType
        // 
        this.operationType.BackColor = System.Drawing.Color.White;
        this.operationType.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.operationType.Font = new System.Drawing.Font(StringResources.aic(1211883719), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.operationType.Location = new System.Drawing.Point(106, 3);
        this.operationType.Name = StringResources.aic(1211884947);
        this.operationType.Size = new System.Drawing.Size(54, 14);
        this.operationType.TabIndex = 15;
        this.operationType.Text = StringResources.aic(1211884391);
        // 
        // operatingHost
        // 
        this.operatingHost.BackColor = System.Drawing.Color.White;
        this.operatingHost.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.operatingHost.Font = new System.Drawing.Font(StringResources.aic(1211883719), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.operatingHost.Location = new System.Drawing.Point(106, 23);
        this.operatingHost.Name = StringResources.aic(1211884933);
        this.operatingHost.Size = new System.Drawing.Size(82, 14);
        this.operatingHost.TabIndex = 19;
        this.operatingHost.Text = StringResources.aic(1211884326);
        // 
        // operationId
        // 
        this.operationId.BackColor = System.Drawing.Color.White;
        this.operationId.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.operationId.Font = new System.Drawing.Font(StringResources.aic(1211883719), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.operationId.Location = new System.Drawing.Point(194, 23);
        this.operationId.Name = StringResources.aic(1211884976);
        this.operationId.Size = new System.Drawing.Size(88, 14);
        this.operationId.TabIndex = 20;
        this.operationId.Text = StringResources.aic(1211884416);
        // 
        // esdsTableName
        // 
        this.esdsTableName.BackColor = System.Drawing.Color.White;
        this.esdsTableName.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.esdsTableName.Font = new System.Drawing.Font(StringResources.aic(1211883719), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.esdsTableName.Location = new System.Drawing.Point(323, 3);
        this.esdsTableName.Name = StringResources.aic(1211884973);
        this.esdsTableName.Size = new System.Drawing.Size(54, 14);
        this.esdsTableName.TabIndex = 17;
        this.esdsTableName.Text = StringResources.aic(1211884269);
        // 
        // operatedBy
        // 
        this.operatedBy.BackColor = System.Drawing.Color.White;
        this.operatedBy.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.operatedBy.Font = new System.Drawing.Font(StringResources.aic(1211883719), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.operatedBy.Location = new System.Drawing.Point(323, 23);
        this.operatedBy.Name = StringResources.aic(1211884895);
        this.operatedBy.Size = new System.Drawing.Size(54, 14);
        this.operatedBy.TabIndex = 21;
        this.operatedBy.Text = StringResources.aic(1211884269);
        // 
        // tabControl1
        // 
        this.tabControl1.Controls.Add(this.tabDetails);
        this.tabControl1.Controls.Add(this.tabChanges);
        this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tabControl1.Location = new System.Drawing.Point(0, 0);
        this.tabControl1.Name = StringResources.aic(1211884877);
        this.tabControl1.SelectedIndex = 0;
        this.tabControl1.Size = new System.Drawing.Size(632, 259);
        this.tabControl1.TabIndex = 12;
        // 
        // tabChanges
        // 
        this.tabChanges.Controls.Add(this.tbxChanges);
        this.tabChanges.Location = new System.Drawing.Point(4, 22);
        this.tabChanges.Name = StringResources.aic(1211884903);
        this.tabChanges.Padding = new System.Windows.Forms.Padding(3);
        this.tabChanges.Size = new System.Drawing.Size(624, 233);
        this.tabChanges.TabIndex = 1;
        this.tabChanges.Text = StringResources.aic(1211884904);
        this.tabChanges.UseVisualStyleBackColor = true;
        // 
        // tbxChanges
        // 
        this.tbxChanges.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tbxChanges.Location = new System.Drawing.Point(3, 3);
        this.tbxChanges.Multiline = true;
        this.tbxChanges.Name = StringResources.aic(1211884830);
        this.tbxChanges.Size = new System.Drawing.Size(618, 227);
        this.tbxChanges.TabIndex = 0;
        // 
        // colColumnName
        // 
        this.colColumnName.DataPropertyName = StringResources.aic(1211884802);
        this.colColumnName.HeaderText = StringResources.aic(1211884851);
        this.colColumnName.Name = StringResources.aic(1211884833);
        this.colColumnName.Width = 205;
        // 
        // colOldValue
        // 
        this.colOldValue.DataPropertyName = StringResources.aic(1211884750);
        this.colOldValue.HeaderText = StringResources.aic(1211884785);
        this.colOldValue.Name = StringResources.aic(1211884769);
        this.colOldValue.Width = 205;
        // 
        // colNewValue
        // 
        this.colNewValue.DataPropertyName = StringResources.aic(1211884686);
        this.colNewValue.HeaderText = StringResources.aic(1211884721);
        this.colNewValue.Name = StringResources.aic(1211884705);
        this.colNewValue.Width = 205;
        // 
        // columnName
        // 
        this.columnName.DataPropertyName = StringResources.aic(1211884802);
        this.columnName.HeaderText = StringResources.aic(1211884622);
        this.columnName.Name = StringResources.aic(1211884802);
        // 
        // columnOldValue
        // 
        this.columnOldValue.DataPropertyName = StringResources.aic(1211884750);
        this.columnOldValue.HeaderText = StringResources.aic(1211884668);
        this.columnOldValue.Name = StringResources.aic(1211884652);
        // 
        // columnNewValue
        // 
        this.columnNewValue.DataPropertyName = StringResources.aic(1211884686);
        this.columnNewValue.HeaderText = StringResources.aic(1211884574);
        this.columnNewValue.Name = StringResources.aic(1211884558);
        // 
        // TableAuditView
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.tabControl1);
        this.Name = StringResources.aic(1211884592);
        this.Size = new System.Drawing.Size(632, 259);
        ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
        this.tabDetails.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.dgvOperationDetails)).EndInit();
        this.tableLayoutPanel.ResumeLayout(false);
        this.tableLayoutPanel.PerformLayout();
        this.tabControl1.ResumeLayout(false);
        this.tabChanges.ResumeLayout(false);
        this.tabChanges.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion
}
