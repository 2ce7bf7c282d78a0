/*
 * Collects a name, email, organization, phone and website, checks each one, and posts them
 * URL-encoded to an address built from a format resource. Every check shows or hides a red error
 * label in _pnl_all_feedback, and the submit button is enabled only while none of those labels is
 * visible. On submit, the fields give way to the result panel while the post runs, and _ThankYou
 * then records the registration in settings and shows the close panel. "No thanks" starts a
 * background post with one resource string in every field and closes the form.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;

public sealed partial class TrialRegistrationForm : BaseForm
{
    public TrialRegistrationForm()
    {
        _InitializeComponent();
        // Outside the designer the form starts at MinimumSize, and its GrowAndShrink auto-sizing
        // then fits whichever panels are visible.
        ClientSize = DesignMode ? new System.Drawing.Size(393, 200) : MinimumSize;
    }

    public sealed override System.Drawing.Size MinimumSize
    {
        get { return base.MinimumSize; }
        set { base.MinimumSize = value; }
    }

    void _BtnSubmit_Click(object sender, EventArgs e)
    {
        // The enabled state of _btn_submit doubles as the pass/fail result of the full validation
        // run.
        ValidateAllFeedback();
        if (!_btn_submit.Enabled)
        {
            return;
        }

        _pnl_feedback.Visible = false;
        _pnl_result.Visible = true;
        SendFeedback();
    }

    void SendFeedback()
    {
        string location;
        // Placeholder {0} takes the location resource and {1} to {5} take the five fields, each
        // URL-encoded so that spaces or '&' keep the query well formed.
        var url = string.Format(StringResources.GetString(1211877269),
                                location = StringResources.GetString(1211877375),
                                HttpUtility.UrlEncode(_txt_full_name.Text),
                                HttpUtility.UrlEncode(_txt_email.Text),
                                HttpUtility.UrlEncode(_txt_organization.Text),
                                HttpUtility.UrlEncode(_txt_phone.Text),
                                HttpUtility.UrlEncode(_txt_website.Text));
        
        // _ThankYou is handed over as the follow-up step; it goes through Invoke, so the settings
        // write and panel changes run on the form's thread.
        TaskRunner.Run(this, () => this.GetContentFromWebPost(url, null), _ThankYou);
    }

    void SendAsync()
    {
        var location = StringResources.GetString(1211877375);
        var uri = string.Format(StringResources.GetString(1211877269),
                                location,
                                StringResources.GetString(1211877193),
                                StringResources.GetString(1211877193),
                                StringResources.GetString(1211877193),
                                StringResources.GetString(1211877193),
                                StringResources.GetString(1211877193));
        // The task is started and never awaited, because the form closes right after this call
        // returns.
        var task = new Task(() => GetResultFromWebPostFireAndForget(uri, null));
        task.Start();
    }

    void ValidateAllFeedback()
    {
        _ValidateName();
        _ValidateEmail();
        _ValidateOrganization();
        _ValidatePhone();
        _ValidateWebSite();
        UpdateValidationButtonState();
    }

    void UpdateValidationButtonState()
    {
        // A label's Visible reads false while any parent is hidden, so this check only finds
        // errors once _pnl_feedback has been shown on Load.
        _btn_submit.Enabled = !_pnl_all_feedback.Controls.Cast<Control>().Any(c => c.Visible);
    }

    void _ValidateName()
    {
        lblErrorName.Visible = string.IsNullOrEmpty(_txt_full_name.Text);
        UpdateValidationButtonState();
    }
    
    void _ValidateEmail()
    {
        lblErrorEmail.Visible = string.IsNullOrEmpty(_txt_email.Text);
        UpdateValidationButtonState();
    }

    void _ValidateOrganization()
    {
        lblErrorOrganization.Visible = string.IsNullOrEmpty(_txt_organization.Text);
        UpdateValidationButtonState();
    }
    
    void _ValidatePhone()
    {
        var isEmpty = string.IsNullOrEmpty(_txt_phone.Text);
        lblErrorPhone.Visible = isEmpty;
        if (!isEmpty)
        {
            // If the phone box is empty, only the missing-value label is set here, and the invalid
            // label keeps whatever state it had before.
            lblErrorPhoneInvalid.Visible = !System.Text.RegularExpressions.Regex.IsMatch(_txt_phone.Text, StringResources.GetString(1211877243));
        }

        UpdateValidationButtonState();
    }

    void _ValidateWebSite()
    {
        var isEmpty = string.IsNullOrEmpty(_txt_website.Text);
        lblErrorWebSite.Visible = isEmpty;
        if (!isEmpty)
        {
            // Same pattern as the phone check, using a different pattern resource.
            lblErrorWebSiteInvalid.Visible = !System.Text.RegularExpressions.Regex.IsMatch(_txt_website.Text, StringResources.GetString(1211877226));
        }

        UpdateValidationButtonState();
    }

    void _TxtName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
        _ValidateName();
        UpdateValidationButtonState();
    }

    void _TxtEmail_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
        _ValidateEmail();
        UpdateValidationButtonState();
    }

    void _TxtOrganization_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
        _ValidateOrganization();
        UpdateValidationButtonState();
    }

    void _TxtPhone_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
        _ValidatePhone();
        UpdateValidationButtonState();
    }

    void _TxtWebSite_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
        _ValidateWebSite();
        UpdateValidationButtonState();
    }

    void _BtnClose_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.OK;
        Close();
    }

    void _BtnNo_thanks_Click(object sender, EventArgs e)
    {
        // The fire-and-forget post is started before closing, and the form still returns
        // DialogResult.OK.
        SendAsync();
        DialogResult = DialogResult.OK;
        Close();
    }

    void _RegisterForTrial_Load(object sender, EventArgs e)
    {
        // The designer hides _pnl_feedback, so the input fields appear only once the form has
        // loaded.
        _pnl_feedback.Visible = true;
    }
}
