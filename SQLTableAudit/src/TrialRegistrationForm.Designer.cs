using System;
using System.Drawing;
using System.Windows.Forms;

using SQLTableAudit.Properties;

public sealed partial class TrialRegistrationForm
{
    private System.ComponentModel.IContainer components = null;
    private Label _lbl_name;
    private PictureBox _img_banner;
    private Label _lbl_sub_heading;
    private Label _lbl_email;
    private TextBox _txt_full_name;
    private TextBox _txt_email;
    private TextBox _txt_phone;
    private Label _lbl_organization;
    private PictureBox _img_throbber;
    private TextBox _txt_organization;
    private Label _lbl_phone;
    private TextBox _txt_website;
    private Label _lbl_website;
    private Button _btn_submit;
    private Panel _pnl_feedback;
    private FlowLayoutPanel _ftl_validation;
    private Panel _pnl_fields;
    private Panel _pnl_send;
    private Panel _pnl_result;
    private Label _lbl_explanation;
    private Label lblErrorName;
    private Label lblErrorEmail;
    private Label lblErrorOrganization;
    private Label lblErrorPhone;
    private Label lblErrorPhoneInvalid;
    private Label lblErrorWebSite;
    private Label lblErrorWebSiteInvalid;
    private Button _btn_close;
    private FlowLayoutPanel _ftl_main;
    private Panel panel1;
    private Label _msg_close;
    private FlowLayoutPanel _pnl_all_feedback;
    private Button _btn_no_thanks;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
    
    private void _InitializeComponent()
    {
    	this._lbl_name = new System.Windows.Forms.Label();
    	this._img_banner = new System.Windows.Forms.PictureBox();
    	this._lbl_sub_heading = new System.Windows.Forms.Label();
    	this._lbl_email = new System.Windows.Forms.Label();
    	this._txt_email = new System.Windows.Forms.TextBox();
    	this._txt_full_name = new System.Windows.Forms.TextBox();
    	this._txt_organization = new System.Windows.Forms.TextBox();
    	this._lbl_organization = new System.Windows.Forms.Label();
    	this._img_throbber = new System.Windows.Forms.PictureBox();
    	this._txt_phone = new System.Windows.Forms.TextBox();
    	this._lbl_phone = new System.Windows.Forms.Label();
    	this._txt_website = new System.Windows.Forms.TextBox();
    	this._lbl_website = new System.Windows.Forms.Label();
    	this._btn_submit = new System.Windows.Forms.Button();
    	this._pnl_feedback = new System.Windows.Forms.Panel();
    	this._ftl_validation = new System.Windows.Forms.FlowLayoutPanel();
    	this._pnl_fields = new System.Windows.Forms.Panel();
    	this._pnl_all_feedback = new System.Windows.Forms.FlowLayoutPanel();
    	this.lblErrorName = new System.Windows.Forms.Label();
    	this.lblErrorEmail = new System.Windows.Forms.Label();
    	this.lblErrorOrganization = new System.Windows.Forms.Label();
    	this.lblErrorPhone = new System.Windows.Forms.Label();
    	this.lblErrorPhoneInvalid = new System.Windows.Forms.Label();
    	this.lblErrorWebSite = new System.Windows.Forms.Label();
    	this.lblErrorWebSiteInvalid = new System.Windows.Forms.Label();
    	this._pnl_send = new System.Windows.Forms.Panel();
    	this._ftl_main = new System.Windows.Forms.FlowLayoutPanel();
    	this._pnl_result = new System.Windows.Forms.Panel();
    	this._lbl_explanation = new System.Windows.Forms.Label();
    	this.panel1 = new System.Windows.Forms.Panel();
    	this._btn_close = new System.Windows.Forms.Button();
    	this._msg_close = new System.Windows.Forms.Label();
    	this._btn_no_thanks = new System.Windows.Forms.Button();
    	((System.ComponentModel.ISupportInitialize) (this._img_banner)).BeginInit();
    	((System.ComponentModel.ISupportInitialize) (this._img_throbber)).BeginInit();
    	this._pnl_feedback.SuspendLayout();
    	this._ftl_validation.SuspendLayout();
    	this._pnl_fields.SuspendLayout();
    	this._pnl_all_feedback.SuspendLayout();
    	this._pnl_send.SuspendLayout();
    	this._ftl_main.SuspendLayout();
    	this._pnl_result.SuspendLayout();
    	this.panel1.SuspendLayout();
    	this.SuspendLayout();
    	// 
    	// _lbl_name
    	// 
    	this._lbl_name.AutoSize = true;
    	this._lbl_name.Location = new System.Drawing.Point(3, 31);
    	this._lbl_name.Name = StringResources.GetString(1211885482);
    	this._lbl_name.Size = new System.Drawing.Size(58, 13);
    	this._lbl_name.TabIndex = 4;
    	this._lbl_name.Text = StringResources.GetString(1211877146);
    	// 
    	// _img_banner
    	// 
    	this._img_banner.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
    	            | System.Windows.Forms.AnchorStyles.Right)));
    	this._img_banner.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
    	this._img_banner.Image = ((System.Drawing.Image) (Resources2.BitmapResource12()));
    	this._img_banner.Location = new System.Drawing.Point(-8, -3);
    	this._img_banner.Name = StringResources.GetString(1211883677);
    	this._img_banner.Size = new System.Drawing.Size(425, 61);
    	this._img_banner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
    	this._img_banner.TabIndex = 15;
    	this._img_banner.TabStop = false;
    	// 
    	// _lbl_sub_heading
    	// 
    	this._lbl_sub_heading.AutoSize = true;
    	this._lbl_sub_heading.Font = new System.Drawing.Font(StringResources.GetString(1211883719), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
    	this._lbl_sub_heading.Location = new System.Drawing.Point(3, 3);
    	this._lbl_sub_heading.Name = StringResources.GetString(1211885275);
    	this._lbl_sub_heading.Size = new System.Drawing.Size(190, 20);
    	this._lbl_sub_heading.TabIndex = 17;
    	this._lbl_sub_heading.Text = StringResources.GetString(1211877128);
    	// 
    	// _lbl_email
    	// 
    	this._lbl_email.AutoSize = true;
    	this._lbl_email.Location = new System.Drawing.Point(3, 57);
    	this._lbl_email.Name = StringResources.GetString(1211885436);
    	this._lbl_email.Size = new System.Drawing.Size(59, 13);
    	this._lbl_email.TabIndex = 19;
    	this._lbl_email.Text = StringResources.GetString(1211877163);
    	// 
    	// _txt_email
    	// 
    	this._txt_email.Location = new System.Drawing.Point(99, 54);
    	this._txt_email.Name = StringResources.GetString(1211877080);
    	this._txt_email.Size = new System.Drawing.Size(253, 20);
    	this._txt_email.TabIndex = 2;
    	this._txt_email.Validating += this._TxtEmail_Validating;
    	// 
    	// _txt_full_name
    	// 
    	this._txt_full_name.Location = new System.Drawing.Point(99, 28);
    	this._txt_full_name.Name = StringResources.GetString(1211877065);
    	this._txt_full_name.Size = new System.Drawing.Size(253, 20);
    	this._txt_full_name.TabIndex = 1;
    	this._txt_full_name.Validating += this._TxtName_Validating;
    	// 
    	// _txt_organization
    	// 
    	this._txt_organization.Location = new System.Drawing.Point(99, 80);
    	this._txt_organization.Name = StringResources.GetString(1211877095);
    	this._txt_organization.Size = new System.Drawing.Size(253, 20);
    	this._txt_organization.TabIndex = 3;
    	this._txt_organization.Validating += this._TxtOrganization_Validating;
    	// 
    	// _lbl_organization
    	// 
    	this._lbl_organization.AutoSize = true;
    	this._lbl_organization.Location = new System.Drawing.Point(3, 83);
    	this._lbl_organization.Name = StringResources.GetString(1211885325);
    	this._lbl_organization.Size = new System.Drawing.Size(83, 13);
    	this._lbl_organization.TabIndex = 22;
    	this._lbl_organization.Text = StringResources.GetString(1211877011);
    	// 
    	// _img_throbber
    	// 
    	this._img_throbber.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
    	this._img_throbber.Image = ((System.Drawing.Image) (Resources2.BitmapResource02()));
    	this._img_throbber.Location = new System.Drawing.Point(157, 19);
    	this._img_throbber.Name = StringResources.GetString(1211886660);
    	this._img_throbber.Size = new System.Drawing.Size(61, 56);
    	this._img_throbber.TabIndex = 24;
    	this._img_throbber.TabStop = false;
    	this._img_throbber.UseWaitCursor = true;
    	// 
    	// _txt_phone
    	// 
    	this._txt_phone.Location = new System.Drawing.Point(99, 106);
    	this._txt_phone.Name = StringResources.GetString(1211877007);
    	this._txt_phone.Size = new System.Drawing.Size(253, 20);
    	this._txt_phone.TabIndex = 4;
    	this._txt_phone.Validating += this._TxtPhone_Validating;
    	// 
    	// _lbl_phone
    	// 
    	this._lbl_phone.AutoSize = true;
    	this._lbl_phone.Location = new System.Drawing.Point(3, 109);
    	this._lbl_phone.Name = StringResources.GetString(1211885307);
    	this._lbl_phone.Size = new System.Drawing.Size(61, 13);
    	this._lbl_phone.TabIndex = 25;
    	this._lbl_phone.Text = StringResources.GetString(1211877053);
    	// 
    	// _txt_website
    	// 
    	this._txt_website.Location = new System.Drawing.Point(99, 132);
    	this._txt_website.Name = StringResources.GetString(1211877034);
    	this._txt_website.Size = new System.Drawing.Size(253, 20);
    	this._txt_website.TabIndex = 5;
    	this._txt_website.Validating += this._TxtWebSite_Validating;
    	// 
    	// _lbl_website
    	// 
    	this._lbl_website.AutoSize = true;
    	this._lbl_website.Location = new System.Drawing.Point(3, 135);
    	this._lbl_website.Name = StringResources.GetString(1211885213);
    	this._lbl_website.Size = new System.Drawing.Size(35, 13);
    	this._lbl_website.TabIndex = 27;
    	this._lbl_website.Text = StringResources.GetString(1211876956);
    	// 
    	// _btn_submit
    	// 
    	this._btn_submit.Location = new System.Drawing.Point(277, 0);
    	this._btn_submit.Name = StringResources.GetString(1211876929);
    	this._btn_submit.Size = new System.Drawing.Size(75, 23);
    	this._btn_submit.TabIndex = 6;
    	this._btn_submit.Text = StringResources.GetString(1211876991);
    	this._btn_submit.UseVisualStyleBackColor = true;
    	this._btn_submit.Click += this._BtnSubmit_Click;
    	// 
    	// _pnl_feedback
    	// 
    	this._pnl_feedback.AutoSize = true;
    	this._pnl_feedback.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    	this._pnl_feedback.Controls.Add(this._ftl_validation);
    	this._pnl_feedback.Location = new System.Drawing.Point(3, 3);
    	this._pnl_feedback.Name = StringResources.GetString(1211876975);
    	this._pnl_feedback.Size = new System.Drawing.Size(372, 293);
    	this._pnl_feedback.TabIndex = 30;
    	this._pnl_feedback.Visible = false;
    	// 
    	// _ftl_validation
    	// 
    	this._ftl_validation.AutoSize = true;
    	this._ftl_validation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    	this._ftl_validation.Controls.Add(this._pnl_fields);
    	this._ftl_validation.Controls.Add(this._pnl_all_feedback);
    	this._ftl_validation.Controls.Add(this._pnl_send);
    	this._ftl_validation.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
    	this._ftl_validation.Location = new System.Drawing.Point(3, 3);
    	this._ftl_validation.Name = StringResources.GetString(1211876894);
    	this._ftl_validation.Size = new System.Drawing.Size(366, 287);
    	this._ftl_validation.TabIndex = 30;
    	// 
    	// _pnl_fields
    	// 
    	this._pnl_fields.Controls.Add(this._lbl_sub_heading);
    	this._pnl_fields.Controls.Add(this._txt_organization);
    	this._pnl_fields.Controls.Add(this._lbl_organization);
    	this._pnl_fields.Controls.Add(this._lbl_name);
    	this._pnl_fields.Controls.Add(this._lbl_phone);
    	this._pnl_fields.Controls.Add(this._txt_website);
    	this._pnl_fields.Controls.Add(this._txt_full_name);
    	this._pnl_fields.Controls.Add(this._lbl_email);
    	this._pnl_fields.Controls.Add(this._txt_phone);
    	this._pnl_fields.Controls.Add(this._lbl_website);
    	this._pnl_fields.Controls.Add(this._txt_email);
    	this._pnl_fields.Location = new System.Drawing.Point(3, 3);
    	this._pnl_fields.Name = StringResources.GetString(1211886208);
    	this._pnl_fields.Size = new System.Drawing.Size(360, 155);
    	this._pnl_fields.TabIndex = 0;
    	// 
    	// _pnl_send
    	// 
    	this._pnl_send.CausesValidation = false;
    	this._pnl_send.Controls.Add(this._btn_no_thanks);
    	this._pnl_send.Controls.Add(this._btn_submit);
    	this._pnl_send.Location = new System.Drawing.Point(3, 261);
    	this._pnl_send.Name = StringResources.GetString(1211877565);
    	this._pnl_send.Size = new System.Drawing.Size(360, 23);
    	this._pnl_send.TabIndex = 1;
    	// 
    	// _btn_no_thanks
    	// 
    	this._btn_no_thanks.CausesValidation = false;
    	this._btn_no_thanks.Location = new System.Drawing.Point(195, 0);
    	this._btn_no_thanks.Name = StringResources.GetString(1211876777);
    	this._btn_no_thanks.Size = new System.Drawing.Size(75, 23);
    	this._btn_no_thanks.TabIndex = 7;
    	this._btn_no_thanks.Text = StringResources.GetString(1211876697);
    	this._btn_no_thanks.UseVisualStyleBackColor = true;
    	this._btn_no_thanks.Click += this._BtnNo_thanks_Click;
    	// 
    	// _pnl_result
    	// 
    	this._pnl_result.Controls.Add(this._lbl_explanation);
    	this._pnl_result.Controls.Add(this._img_throbber);
    	this._pnl_result.Location = new System.Drawing.Point(3, 302);
    	this._pnl_result.Name = StringResources.GetString(1211877546);
    	this._pnl_result.Size = new System.Drawing.Size(369, 78);
    	this._pnl_result.TabIndex = 31;
    	this._pnl_result.Visible = false;
    	// 
    	// _lbl_explanation
    	// 
    	this._lbl_explanation.AutoSize = true;
    	this._lbl_explanation.Location = new System.Drawing.Point(3, 3);
    	this._lbl_explanation.Name = StringResources.GetString(1211885128);
    	this._lbl_explanation.Size = new System.Drawing.Size(82, 13);
    	this._lbl_explanation.TabIndex = 1;
    	this._lbl_explanation.Text = StringResources.GetString(1211877467);
    	// 
    	// lblErrorName
    	// 
    	this.lblErrorName.AutoSize = true;
    	this.lblErrorName.ForeColor = System.Drawing.Color.Red;
    	this.lblErrorName.Location = new System.Drawing.Point(3, 0);
    	this.lblErrorName.Name = StringResources.GetString(1211876911);
    	this.lblErrorName.Size = new System.Drawing.Size(96, 13);
    	this.lblErrorName.TabIndex = 0;
    	this.lblErrorName.Text = StringResources.GetString(1211877825);
    	this.lblErrorName.Visible = false;
    	// 
    	// lblErrorEmail
    	// 
    	this.lblErrorEmail.AutoSize = true;
    	this.lblErrorEmail.ForeColor = System.Drawing.Color.Red;
    	this.lblErrorEmail.Location = new System.Drawing.Point(3, 13);
    	this.lblErrorEmail.Name = StringResources.GetString(1211877863);
    	this.lblErrorEmail.Size = new System.Drawing.Size(97, 13);
    	this.lblErrorEmail.TabIndex = 1;
    	this.lblErrorEmail.Text = StringResources.GetString(1211877784);
    	this.lblErrorEmail.Visible = false;
    	// 
    	// lblErrorOrganization
    	// 
    	this.lblErrorOrganization.AutoSize = true;
    	this.lblErrorOrganization.ForeColor = System.Drawing.Color.Red;
    	this.lblErrorOrganization.Location = new System.Drawing.Point(3, 26);
    	this.lblErrorOrganization.Name = StringResources.GetString(1211877809);
    	this.lblErrorOrganization.Size = new System.Drawing.Size(121, 13);
    	this.lblErrorOrganization.TabIndex = 2;
    	this.lblErrorOrganization.Text = StringResources.GetString(1211877713);
    	this.lblErrorOrganization.Visible = false;
    	// 
    	// lblErrorPhone
    	// 
    	this.lblErrorPhone.AutoSize = true;
    	this.lblErrorPhone.ForeColor = System.Drawing.Color.Red;
    	this.lblErrorPhone.Location = new System.Drawing.Point(3, 39);
    	this.lblErrorPhone.Name = StringResources.GetString(1211877749);
    	this.lblErrorPhone.Size = new System.Drawing.Size(99, 13);
    	this.lblErrorPhone.TabIndex = 3;
    	this.lblErrorPhone.Text = StringResources.GetString(1211877655);
    	this.lblErrorPhone.Visible = false;
    	// 
    	// lblErrorPhoneInvalid
    	// 
    	this.lblErrorPhoneInvalid.AutoSize = true;
    	this.lblErrorPhoneInvalid.ForeColor = System.Drawing.Color.Red;
    	this.lblErrorPhoneInvalid.Location = new System.Drawing.Point(3, 52);
    	this.lblErrorPhoneInvalid.Name = StringResources.GetString(1211877644);
    	this.lblErrorPhoneInvalid.Size = new System.Drawing.Size(91, 13);
    	this.lblErrorPhoneInvalid.TabIndex = 4;
    	this.lblErrorPhoneInvalid.Text = StringResources.GetString(1211877665);
    	this.lblErrorPhoneInvalid.Visible = false;
    	// 
    	// lblErrorWebSite
    	// 
    	this.lblErrorWebSite.AutoSize = true;
    	this.lblErrorWebSite.ForeColor = System.Drawing.Color.Red;
    	this.lblErrorWebSite.Location = new System.Drawing.Point(3, 65);
    	this.lblErrorWebSite.Name = StringResources.GetString(1211877593);
    	this.lblErrorWebSite.Size = new System.Drawing.Size(73, 13);
    	this.lblErrorWebSite.TabIndex = 5;
    	this.lblErrorWebSite.Text = StringResources.GetString(1211877631);
    	this.lblErrorWebSite.Visible = false;
    	// 
    	// lblErrorWebSiteInvalid
    	// 
    	this.lblErrorWebSiteInvalid.AutoSize = true;
    	this.lblErrorWebSiteInvalid.ForeColor = System.Drawing.Color.Red;
    	this.lblErrorWebSiteInvalid.Location = new System.Drawing.Point(3, 78);
    	this.lblErrorWebSiteInvalid.Name = StringResources.GetString(1211877608);
    	this.lblErrorWebSiteInvalid.Size = new System.Drawing.Size(65, 13);
    	this.lblErrorWebSiteInvalid.TabIndex = 6;
    	this.lblErrorWebSiteInvalid.Text = StringResources.GetString(1211877505);
    	this.lblErrorWebSiteInvalid.Visible = false;
    	// 
    	// _btn_close
    	// 
    	this._btn_close.Location = new System.Drawing.Point(283, 39);
    	this._btn_close.Name = StringResources.GetString(1211877398);
    	this._btn_close.Size = new System.Drawing.Size(75, 23);
    	this._btn_close.TabIndex = 30;
    	this._btn_close.Text = StringResources.GetString(1211877380);
    	this._btn_close.UseVisualStyleBackColor = true;
    	this._btn_close.Click += this._BtnClose_Click;
    	// 
    	// _ftl_main
    	// 
    	this._ftl_main.AutoSize = true;
    	this._ftl_main.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    	this._ftl_main.Controls.Add(this._pnl_feedback);
    	this._ftl_main.Controls.Add(this._pnl_result);
    	this._ftl_main.Controls.Add(this.panel1);
    	this._ftl_main.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
    	this._ftl_main.Location = new System.Drawing.Point(13, 64);
    	this._ftl_main.Name = StringResources.GetString(1211884543);
    	this._ftl_main.Size = new System.Drawing.Size(378, 454);
    	this._ftl_main.TabIndex = 31;
    	// 
    	// panel1
    	// 
    	this.panel1.Controls.Add(this._btn_close);
    	this.panel1.Controls.Add(this._msg_close);
    	this.panel1.Location = new System.Drawing.Point(3, 386);
    	this.panel1.Name = StringResources.GetString(1211877489);
    	this.panel1.Size = new System.Drawing.Size(369, 65);
    	this.panel1.TabIndex = 33;
    	this.panel1.Visible = false;
    	// 
    	// _msg_close
    	// 
    	this._msg_close.AutoSize = true;
    	this._msg_close.Location = new System.Drawing.Point(3, 3);
    	this._msg_close.Name = StringResources.GetString(1211877428);
    	this._msg_close.Size = new System.Drawing.Size(326, 13);
    	this._msg_close.TabIndex = 0;
    	this._msg_close.Text = StringResources.GetString(1211877418);
    	// 
    	// _pnl_all_feedback
    	// 
    	this._pnl_all_feedback.AutoSize = true;
    	this._pnl_all_feedback.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    	this._pnl_all_feedback.Controls.Add(this.lblErrorName);
    	this._pnl_all_feedback.Controls.Add(this.lblErrorEmail);
    	this._pnl_all_feedback.Controls.Add(this.lblErrorOrganization);
    	this._pnl_all_feedback.Controls.Add(this.lblErrorPhone);
    	this._pnl_all_feedback.Controls.Add(this.lblErrorPhoneInvalid);
    	this._pnl_all_feedback.Controls.Add(this.lblErrorWebSite);
    	this._pnl_all_feedback.Controls.Add(this.lblErrorWebSiteInvalid);
    	this._pnl_all_feedback.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
    	this._pnl_all_feedback.Location = new System.Drawing.Point(3, 164);
    	this._pnl_all_feedback.MinimumSize = new System.Drawing.Size(360, 0);
    	this._pnl_all_feedback.Name = StringResources.GetString(1211876873);
    	this._pnl_all_feedback.Size = new System.Drawing.Size(360, 91);
    	this._pnl_all_feedback.TabIndex = 2;
    	// 
    	// TrialRegistrationForm
    	// 
    	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    	this.AutoSize = true;
    	this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    	this.BackColor = System.Drawing.SystemColors.Control;
    	this.ClientSize = new System.Drawing.Size(409, 553);
    	this.ControlBox = false;
    	this.Controls.Add(this._ftl_main);
    	this.Controls.Add(this._img_banner);
    	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
    	this.MinimumSize = new System.Drawing.Size(409, 100);
    	this.Name = StringResources.GetString(1211878289);
    	this.ShowIcon = false;
    	this.ShowInTaskbar = false;
    	this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
    	this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
    	this.TopMost = true;
    	this.Load += this._RegisterForTrial_Load;
    	((System.ComponentModel.ISupportInitialize) (this._img_banner)).EndInit();
    	((System.ComponentModel.ISupportInitialize) (this._img_throbber)).EndInit();
    	this._pnl_feedback.ResumeLayout(false);
    	this._pnl_feedback.PerformLayout();
    	this._ftl_validation.ResumeLayout(false);
    	this._ftl_validation.PerformLayout();
    	this._pnl_fields.ResumeLayout(false);
    	this._pnl_fields.PerformLayout();
    	this._pnl_all_feedback.ResumeLayout(false);
    	this._pnl_all_feedback.PerformLayout();
    	this._pnl_send.ResumeLayout(false);
    	this._ftl_main.ResumeLayout(false);
    	this._ftl_main.PerformLayout();
    	this._pnl_result.ResumeLayout(false);
    	this._pnl_result.PerformLayout();
    	this.panel1.ResumeLayout(false);
    	this.panel1.PerformLayout();
    	this.ResumeLayout(false);
    	this.PerformLayout();
    }

    private void _ThankYou()
    {
        this.Invoke((Action)_TrialRegisered);
    }

    private void _TrialRegisered()
    {
        Settings.Default.TrialRegistered = true;
        Settings.Default.Save();
        panel1.Visible = true;
        _btn_close.Select();

        _pnl_feedback.Visible = false;
        _pnl_result.Visible = false;
    }
}
