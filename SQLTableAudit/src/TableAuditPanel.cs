/*
 * Shows one database table as a row: its name, a checkbox marking it for auditing, an icon for
 * tables that cannot be fully audited, and a column list that can be expanded. OnLoad sets the
 * starting checkbox and icon state from the table's identity column and its count of non-auditable
 * columns. Every expand or collapse goes through FetchTableColumns, which asks the table service
 * for the columns once, on first expand. Two listener lists are used: audit-changed listeners fire
 * when the checkbox changes, and refreshed listeners fire after a table form opened from the link
 * is closed.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CuttingEdge.Conditions;
using SQLTableAudit.Library.Database;
using SQLTableAudit.Library.Tables;

#endregion

public sealed class TableAuditPanel : UserControl, IToggleable
{
	#region Methods

	/// <summary>
	/// A table starts checked only if it has an identity column and zero non-auditable columns. For
	/// example, with an identity column and NotAuditableColumns of 2, the box stays unchecked and
	/// the warning image is shown.
	/// </summary>
	private void OnLoad(object sender, EventArgs e)
	{
		TableName.Text = Table.FullyQualifiedName;

		TableNameLink.Visible = !Table.HasIdentityColumn;

		var enableTable = (Table.NotAuditableColumns <= 0) && Table.HasIdentityColumn;

		if (enableTable)
		{
			CheckTable.CheckState = CheckState.Checked;
		}

		// _isExpanded is false at this point, so this call only draws the collapsed expander and
		// hides the column panel. No columns are fetched.
		FetchTableColumns();

		if (!Table.HasIdentityColumn)
		{
			InactiveTableNoIdentity.Image = Resources2.BitmapResource21();
			CheckTable.Enabled = false;
			CheckTable.CheckState = CheckState.Unchecked;
		}
		else if (Table.NotAuditableColumns > 0)
		{
			InactiveTableNoIdentity.Image = Resources2.BitmapResource20();
		}
		else
		{
			InactiveTableNoIdentity.Visible = false;
		}
	}
	/// <summary>
	/// The expander image and the panel's visibility are updated on every call. The service is
	/// queried only when the panel is expanded and has not been filled before.
	/// </summary>
	private void FetchTableColumns()
	{
		TableExpander.Image = _isExpanded ? Resources2.BitmapResource46() : Resources2.BitmapResource47();

		TableColumnBackgroundPanel.Visible = _isExpanded;

		var needsTableColumnFetched = _isExpanded && !_tableColumnsFetched;

		if (!needsTableColumnFetched)
		{
			return;
		}

		TaskRunner.Run<List<Column>>(this,
									() => _tableService.GetTableColumns(Table.ParentDatabase, Table),
									task =>
									{
										foreach (var column in task.Result)
										{
											// The callback adds one ColumnItemControl per returned
											// column, in the order the list gives them.
											TableColumnBackgroundPanel.Controls.Add(new ColumnItemControl(column));
										}
									});

		// The flag is set once the fetch is handed off, not when the results arrive. Later toggles
		// therefore never request or add the columns a second time.
		_tableColumnsFetched = true;
	}
	private void OnToggleTableColumnDisplay(object sender, EventArgs e)
	{
		_isExpanded = !_isExpanded;
		FetchTableColumns();
	}
	/// <summary>
	/// Clicking the control's own background toggles the panel just as the expander image does.
	/// </summary>
	private void OnExpandTableColumnDisplay(object sender, EventArgs e)
	{
		_isExpanded = !_isExpanded;
		FetchTableColumns();
	}
	private void OnTableNameLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		var tableForm = new TableAuditForm(Table, Table.ParentDatabase);

		tableForm.Show();

		// When this form closes, the tables are refreshed and the refreshed listeners run.
		tableForm.FormClosed += OnTableFormClosed;
	}
	private void OnCheckedBoxChanged(object sender, EventArgs e)
	{
		// This also fires for changes made in code, such as OnLoad checking the box or Activate
		// setting it.
		_tableListChanged();
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing && (_components != null))
		{
			_components.Dispose();
		}

		base.Dispose(disposing);
	}

	#region Component Designer generated code

	/// <summary>
	///   Required method for Designer support - do not modify the contents of this
	///   method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		TableColumnBackgroundPanel = new FlowLayoutPanel();
		CheckTable = new CheckBox();
		TableName = new Label();
		TableNameLink = new LinkLabel();
		TableExpander = new PictureBox();
		InactiveTableNoIdentity = new PictureBox();
		panel1 = new FlowLayoutPanel();
		((System.ComponentModel.ISupportInitialize)(TableExpander)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(InactiveTableNoIdentity)).BeginInit();
		panel1.SuspendLayout();
		SuspendLayout();
		// 
		// DatabaseTableColumnBackgroundPanel
		// 
		TableColumnBackgroundPanel.AutoSize = true;
		TableColumnBackgroundPanel.FlowDirection = FlowDirection.TopDown;
		TableColumnBackgroundPanel.Location = new Point(47, 22);
		TableColumnBackgroundPanel.MinimumSize = new Size(0, 1);
		TableColumnBackgroundPanel.Name = "DatabaseTableColumnBackgroundPanel";
		TableColumnBackgroundPanel.Size = new Size(720, 1);
		TableColumnBackgroundPanel.TabIndex = 5;
		// 
		// DatabaseCheckTable
		// 
		CheckTable.AutoSize = true;
		CheckTable.Location = new Point(757, 6);
		CheckTable.Name = "DatabaseCheckTable";
		CheckTable.Size = new Size(15, 14);
		CheckTable.TabIndex = 3;
		CheckTable.UseVisualStyleBackColor = true;
		CheckTable.CheckedChanged += OnCheckedBoxChanged;
		// 
		// DatabaseTableName
		// 
		TableName.AutoEllipsis = true;
		TableName.AutoSize = true;
		TableName.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
		TableName.Location = new Point(40, 4);
		TableName.MaximumSize = new Size(475, 18);
		TableName.Name = "DatabaseTableName";
		TableName.Size = new Size(58, 18);
		TableName.TabIndex = 1;
		TableName.Text = "DatabaseTableName";
		// 
		// DatabaseTableNameLink
		// 
		TableNameLink.AutoSize = true;
		TableNameLink.Image = Resources2.BitmapResource28();
		TableNameLink.ImageAlign = ContentAlignment.MiddleLeft;
		TableNameLink.Location = new Point(47, 0);
		TableNameLink.Name = "DatabaseTableNameLink";
		TableNameLink.Padding = new Padding(20, 3, 0, 3);
		TableNameLink.Size = new Size(82, 19);
		TableNameLink.TabIndex = 6;
		TableNameLink.TabStop = true;
		TableNameLink.Text = "TableHea";
		TableNameLink.LinkClicked += OnTableNameLinkClicked;
		// 
		// DatabaseTableExpander
		// 
		TableExpander.Image = Resources2.BitmapResource47();
		TableExpander.Location = new Point(12, 5);
		TableExpander.Name = "DatabaseTableExpander";
		TableExpander.Size = new Size(22, 17);
		TableExpander.TabIndex = 0;
		TableExpander.TabStop = false;
		TableExpander.Click += OnToggleTableColumnDisplay;
		// 
		// DatabaseHasIdentity
		// 
		InactiveTableNoIdentity.Image = Resources2.BitmapResource20();
		InactiveTableNoIdentity.Location = new Point(11, 3);
		InactiveTableNoIdentity.Name = "DatabaseHasIdentity";
		InactiveTableNoIdentity.Size = new Size(30, 20);
		InactiveTableNoIdentity.TabIndex = 7;
		InactiveTableNoIdentity.TabStop = false;
		// 
		// panel1
		// 
		panel1.Controls.Add(TableNameLink);
		panel1.Controls.Add(InactiveTableNoIdentity);
		panel1.FlowDirection = FlowDirection.RightToLeft;
		panel1.Location = new Point(619, 3);
		panel1.Name = "panel1";
		panel1.Size = new Size(132, 20);
		panel1.TabIndex = 8;
		// 
		// DatabaseTableUserControl
		// 
		AutoScaleDimensions = new SizeF(6F, 13F);
		AutoScaleMode = AutoScaleMode.Font;
		AutoSize = true;
		BackColor = Color.White;
		Controls.Add(panel1);
		Controls.Add(TableColumnBackgroundPanel);
		Controls.Add(CheckTable);
		Controls.Add(TableExpander);
		Controls.Add(TableName);
		Margin = new Padding(3, 1, 3, 1);
		MaximumSize = new Size(780, 99999);
		Name = "DatabaseTableUserControl";
		Size = new Size(780, 26);
		Load += OnLoad;
		Click += OnExpandTableColumnDisplay;
		((System.ComponentModel.ISupportInitialize)(TableExpander)).EndInit();
		((System.ComponentModel.ISupportInitialize)(InactiveTableNoIdentity)).EndInit();
		panel1.ResumeLayout(false);
		panel1.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}

	#endregion
	/// <summary>
	/// These empty defaults keep both delegate fields non-null, so they can be invoked without a
	/// null check.
	/// </summary>
	private static void OnCheckTableListChanged()
	{
	}
	private static void OnTableCheckListChanged()
	{
	}
	#endregion

	#region Fields

	private readonly IDatabaseConnectionManager _databaseConnectionManager;
	private readonly ITable _inputTable;
	private readonly ITableService _tableService;
	private bool _tableColumnsFetched;
	private FlowLayoutPanel TableColumnBackgroundPanel;
	private IContainer _components;
	private PictureBox TableExpander;
	private CheckBox CheckTable;
	private Label TableName;
	private Boolean _isExpanded;
	/// <summary>
	/// Invoked after a table form closes; AddRefreshed and RemoveRefreshed edit it.
	/// </summary>
	private Action _tableCheckListChanged;
	/// <summary>
	/// Invoked on checkbox changes; AddAuditChanged and RemoveAuditChanged edit it.
	/// </summary>
	private Action _tableListChanged;
	private LinkLabel TableNameLink;
	private PictureBox InactiveTableNoIdentity;
	private FlowLayoutPanel panel1;

	#endregion

	#region Properties

	public bool TableChecked
	{
		get { return (CheckTable.CheckState == CheckState.Checked); }
	}
	public void Activate(bool value)
	{
		// A table without an identity column always ends up unchecked, even when value is true.
		CheckTable.CheckState = value && _inputTable.HasIdentityColumn ? CheckState.Checked : CheckState.Unchecked;
	}
	/// <summary>
	/// The IToggleable active state is the expanded state of the column list, not the checkbox.
	/// </summary>
	public bool IsActive()
	{
		return _isExpanded;
	}
	public void SetActive(bool value)
	{
		_isExpanded = value;
		FetchTableColumns();
	}
	public ITable Table
	{
		get { return _inputTable; }
	}
	#endregion

	#region Constructors

	/// <summary>
	/// Uses a new SqlTableService as the table service.
	/// </summary>
	public TableAuditPanel(ITable inputTable, IDatabaseConnectionManager databaseConnectionManager)
		: this(inputTable, new SqlTableService(), databaseConnectionManager)
	{
	}
	public TableAuditPanel(ITable inputTable, ITableService tableService, IDatabaseConnectionManager databaseConnectionManager)
	{
		//Prime the delegates and start off clean
		_tableCheckListChanged = OnCheckTableListChanged;
		_tableListChanged = OnTableCheckListChanged;
		_components = null;

		//Verify that these are valid
		Condition.Requires(inputTable).IsNotNull();
		Condition.Requires(tableService).IsNotNull();
		Condition.Requires(databaseConnectionManager).IsNotNull();

		//Set up to defaults
		_inputTable = inputTable;
		_tableService = tableService;
		_databaseConnectionManager = databaseConnectionManager;
		_isExpanded = false;

		//Set up the control
		InitializeComponent();
	}
	#endregion

	#region Message Handlers

	private void OnTableFormClosed(object sender, FormClosedEventArgs e)
	{
		// Invoke runs the refresh and the listeners on the control's own thread.
		Invoke((Action)(() =>
									 {
										 _databaseConnectionManager.RefreshTables();
										 _tableCheckListChanged();
									 }));
	}
	#endregion

	#region Listeners
	/// <summary>
	/// The listener is added without a lock. Each pass combines it with a snapshot of the field,
	/// and CompareExchange stores the result only if the field still holds that snapshot. Otherwise
	/// the loop retries with the value another caller stored.
	/// </summary>
	public void AddRefreshed(Action tableCheckListChanged)
	{
		Action listenerHook = _tableCheckListChanged;

		Action tempListenerField;

		bool changed;

		do
		{
			Action tempListenerHook = listenerHook;

			tempListenerField = (Action)Delegate.Combine(tempListenerHook, tableCheckListChanged);

			listenerHook = Interlocked.CompareExchange
				(ref _tableCheckListChanged, tempListenerField, tempListenerHook);

			changed = (listenerHook == tempListenerHook);
		} while (!changed);
	}
	/// <summary>
	/// Uses the same retry loop with Delegate.Remove. A listener that was never added leaves the
	/// list as it is.
	/// </summary>
	public void RemoveRefreshed(Action tableChecklistChanged)
	{
		Action listenerHook = _tableCheckListChanged;

		Action tempListenerField;

		bool changed;

		do
		{
			Action tempListenerHook = listenerHook;

			tempListenerField = (Action)Delegate.Remove(tempListenerHook, tableChecklistChanged);

			listenerHook = Interlocked.CompareExchange
				(ref _tableCheckListChanged, tempListenerField, tempListenerHook);

			changed = (listenerHook == tempListenerHook);
		} while (!changed);
	}
	/// <summary>
	/// Uses the same lock-free pattern as AddRefreshed, applied to the audit-changed list.
	/// </summary>
	public void AddAuditChanged(Action tableListChanged)
	{
		Action listenerHook = _tableListChanged;

		Action tempListenerField;

		bool changed;

		do
		{
			Action tempListenerHook = listenerHook;

			tempListenerField = (Action)Delegate.Combine(tempListenerHook, tableListChanged);

			listenerHook = Interlocked.CompareExchange
				(ref _tableListChanged, tempListenerField, tempListenerHook);

			changed = (listenerHook == tempListenerHook);
		} while (!changed);
	}
	public void RemoveAuditChanged(Action tableListChanged)
	{
		Action listenerHook = _tableListChanged;

		Action tempListenerField;

		bool changed;

		do
		{
			Action tempListenerHook = listenerHook;

			tempListenerField = (Action)Delegate.Remove(tempListenerHook, tableListChanged);

			listenerHook = Interlocked.CompareExchange
				(ref _tableListChanged, tempListenerField, tempListenerHook);

			changed = (listenerHook == tempListenerHook);
		} while (!changed);
	}
	#endregion
}
