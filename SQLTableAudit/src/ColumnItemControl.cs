/*
 * Shows one table column as a single row: its name, its data type and a status image, plus a link
 * that is visible only when the column is not auditable. The constructor keeps the column and
 * builds the child controls, but their text comes from the column only when Load fires.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SQLTableAudit.Library.Tables;

public sealed class ColumnItemControl : UserControl
{
    private readonly Column _column;
    private Label _nameLabel;
    private PictureBox _statusPictureBox;
    private Label _dataTypeLabel;
    private LinkLabel _helpLinkLabel;
    private IContainer components = null;

    public ColumnItemControl(Column column)
    {
        _column = column;
        InitializeComponent();
    }

    private void ColumnItemControlLoad(object sender, EventArgs e)
    {
        _nameLabel.Text = _column.Name;
        ShowAuditable(_column.IsAuditable);
        _dataTypeLabel.Text = _column.DataType;
    }

    /// <summary>
    /// Picks one of two bitmaps and shows the link only for a non-auditable column, so the click
    /// handler can run only in that case.
    /// </summary>
    private void ShowAuditable(bool isAuditable)
    {
        if (isAuditable)
        {
            _statusPictureBox.Image = Resources2.BitmapResource44();
            _helpLinkLabel.Visible = false;
        }
        else
        {
            _statusPictureBox.Image = Resources2.BitmapResource14();
            _helpLinkLabel.Visible = true;
        }
    }

    private void HelpLinkLabelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Process.Start(StringResources.GetString(1211883795));
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        _nameLabel = new Label();
        _statusPictureBox = new PictureBox();
        _dataTypeLabel = new Label();
        _helpLinkLabel = new LinkLabel();
        ((ISupportInitialize)_statusPictureBox).BeginInit();
        SuspendLayout();
        // 
        // _nameLabel
        // 
        _nameLabel.AutoEllipsis = true;
        _nameLabel.AutoSize = true;
        _nameLabel.Font = new Font(StringResources.GetString(1211883719), 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        _nameLabel.Location = new Point(29, 6);
        _nameLabel.MaximumSize = new Size(530, 18);
        _nameLabel.Name = StringResources.GetString(1211883770);
        _nameLabel.Size = new Size(100, 18);
        _nameLabel.TabIndex = 0;
        _nameLabel.Text = StringResources.GetString(1211883756);
        // 
        // _statusPictureBox
        // 
        _statusPictureBox.Image = Resources2.BitmapResource45();
        _statusPictureBox.Location = new Point(701, 6);
        _statusPictureBox.Name = StringResources.GetString(1211883677);
        _statusPictureBox.Size = new Size(22, 20);
        _statusPictureBox.TabIndex = 1;
        _statusPictureBox.TabStop = false;
        // 
        // _dataTypeLabel
        // 
        _dataTypeLabel.AutoSize = true;
        _dataTypeLabel.Font = new Font(StringResources.GetString(1211883719), 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        _dataTypeLabel.ForeColor = Color.Blue;
        _dataTypeLabel.Location = new Point(581, 6);
        _dataTypeLabel.Name = StringResources.GetString(1211883659);
        _dataTypeLabel.Size = new Size(63, 18);
        _dataTypeLabel.TabIndex = 2;
        _dataTypeLabel.Text = StringResources.GetString(1211883705);
        // 
        // _helpLinkLabel
        // 
        _helpLinkLabel.AutoSize = true;
        _helpLinkLabel.Location = new Point(660, 11);
        _helpLinkLabel.Name = StringResources.GetString(1211883688);
        _helpLinkLabel.Size = new Size(35, 13);
        _helpLinkLabel.TabIndex = 3;
        _helpLinkLabel.TabStop = true;
        _helpLinkLabel.Text = StringResources.GetString(1211883613);
        _helpLinkLabel.LinkClicked += HelpLinkLabelLinkClicked;
        // 
        // ColumnItemControl
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(_helpLinkLabel);
        Controls.Add(_dataTypeLabel);
        Controls.Add(_statusPictureBox);
        Controls.Add(_nameLabel);
        Name = StringResources.GetString(1211883584);
        Size = new Size(718, 29);
        Load += ColumnItemControlLoad;
        ((ISupportInitialize)_statusPictureBox).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
