/*
 * Modal dialog for entering an original fully qualified type name and, optionally, a replacement
 * type name. The constructor fills the fields, shows the form itself and, once it closes, returns
 * the outcome through out parameters, so callers read the results right after construction.
 * cmdOK_Click validates the text and normalises spacing around a '?' generic wildcard. Only when
 * every check passes does it set m_shown and the stored names before closing. Any other way out
 * leaves shown false and both names empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

class frmTypeReplacement : Form
{
    public frmTypeReplacement(
        Form parentForm,
        List<string> panelTypes,
        out bool shown,
        string originalTypeName,
        string replacementTypeName,
        out string panelOriginalTypeName,
        out string panelReplacementTypeName)
    {
        InitializeComponent();
        // m_originalTypeName first holds the name being edited, so saving it again unchanged does
        // not trip the duplicate check in cmdOK_Click.
        m_panelTypes = panelTypes;
        m_originalTypeName = originalTypeName;
        txtOriginalType.Text = originalTypeName;
        txtOriginalType.Focus();
        // The checkbox starts ticked only when a replacement name already exists.
        if (replacementTypeName.Length > 0)
        {
            chkReplaceTypeName.Checked = true;
            txtReplacementType.Text = replacementTypeName;
        }
        else
        {
            chkReplaceTypeName.Checked = false;
        }
        // Called explicitly because setting Checked to false when it is already false raises no
        // CheckedChanged. Without this call the enabled state would not be applied in that case.
        SetEnabledLabelsAndTextBoxes();
        // Blocks until the dialog closes; the out parameters below are assigned only afterwards.
        this.ShowDialog(parentForm);
        shown = m_shown;
        // If validation never succeeded, both out names come back as empty strings.
        if (m_shown)
        {
            panelOriginalTypeName = m_originalTypeName;
            panelReplacementTypeName = m_replacementTypeName;
        }
        else
        {
            panelOriginalTypeName = "";
            panelReplacementTypeName = "";
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Designer

    /// <summary>
    /// AcceptButton makes Enter run cmdOK_Click with its validation, and CancelButton makes Esc run
    /// cmdCancel_Click.
    /// </summary>
    private void InitializeComponent()
    {
        this.cmdCancel = new System.Windows.Forms.Button();
        this.cmdOK = new System.Windows.Forms.Button();
        this.txtOriginalType = new System.Windows.Forms.TextBox();
        this.lblOriginalType = new System.Windows.Forms.Label();
        this.chkReplaceTypeName = new System.Windows.Forms.CheckBox();
        this.txtReplacementType = new System.Windows.Forms.TextBox();
        this.lblReplacementType = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // cmdCancel
        // 
        this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.cmdCancel.Location = new System.Drawing.Point(313, 127);
        this.cmdCancel.Name = "cmdCancel";
        this.cmdCancel.Size = new System.Drawing.Size(75, 23);
        this.cmdCancel.TabIndex = 6;
        this.cmdCancel.Text = "Cancel";
        this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
        // 
        // cmdOK
        // 
        this.cmdOK.Location = new System.Drawing.Point(233, 127);
        this.cmdOK.Name = "cmdOK";
        this.cmdOK.Size = new System.Drawing.Size(75, 23);
        this.cmdOK.TabIndex = 5;
        this.cmdOK.Text = "OK";
        this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
        // 
        // txtOriginalType
        // 
        this.txtOriginalType.Location = new System.Drawing.Point(9, 24);
        this.txtOriginalType.Name = "txtOriginalType";
        this.txtOriginalType.Size = new System.Drawing.Size(379, 20);
        this.txtOriginalType.TabIndex = 1;
        this.txtOriginalType.Enter += new System.EventHandler(this.txtOriginalType_Enter);
        // 
        // lblOriginalType
        // 
        this.lblOriginalType.Location = new System.Drawing.Point(9, 8);
        this.lblOriginalType.Name = "lblOriginalType";
        this.lblOriginalType.Size = new System.Drawing.Size(351, 16);
        this.lblOriginalType.TabIndex = 0;
        this.lblOriginalType.Text = "Fully qualified original class:";
        // 
        // chkReplaceTypeName
        // 
        this.chkReplaceTypeName.AutoSize = true;
        this.chkReplaceTypeName.Location = new System.Drawing.Point(12, 56);
        this.chkReplaceTypeName.Name = "chkReplaceTypeName";
        this.chkReplaceTypeName.Size = new System.Drawing.Size(177, 17);
        this.chkReplaceTypeName.TabIndex = 2;
        this.chkReplaceTypeName.Text = "Replace references to this class";
        this.chkReplaceTypeName.UseVisualStyleBackColor = true;
        this.chkReplaceTypeName.CheckedChanged += new System.EventHandler(this.chkReplaceTypeName_CheckedChanged);
        // 
        // txtReplacementType
        // 
        this.txtReplacementType.Location = new System.Drawing.Point(9, 96);
        this.txtReplacementType.Name = "txtReplacementType";
        this.txtReplacementType.Size = new System.Drawing.Size(379, 20);
        this.txtReplacementType.TabIndex = 4;
        // 
        // lblReplacementType
        // 
        this.lblReplacementType.Location = new System.Drawing.Point(9, 80);
        this.lblReplacementType.Name = "lblReplacementType";
        this.lblReplacementType.Size = new System.Drawing.Size(351, 16);
        this.lblReplacementType.TabIndex = 3;
        this.lblReplacementType.Text = "Replacement class:";
        // 
        // frmTypeReplacement
        // 
        this.AcceptButton = this.cmdOK;
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.CancelButton = this.cmdCancel;
        this.ClientSize = new System.Drawing.Size(394, 159);
        this.Controls.Add(this.txtReplacementType);
        this.Controls.Add(this.lblReplacementType);
        this.Controls.Add(this.chkReplaceTypeName);
        this.Controls.Add(this.txtOriginalType);
        this.Controls.Add(this.lblOriginalType);
        this.Controls.Add(this.cmdOK);
        this.Controls.Add(this.cmdCancel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmTypeReplacement";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Enter Class";
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private System.Windows.Forms.Button cmdCancel;
    private System.Windows.Forms.Button cmdOK;
    private System.Windows.Forms.TextBox txtOriginalType;
    private System.Windows.Forms.Label lblOriginalType;
    private System.Windows.Forms.CheckBox chkReplaceTypeName;
    private System.Windows.Forms.TextBox txtReplacementType;
    private System.Windows.Forms.Label lblReplacementType;
    private System.ComponentModel.Container components = null;

    #endregion

    #region Private Procedures

    private void cmdCancel_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void cmdOK_Click(object sender, EventArgs e)
    {
        // Both inputs are trimmed before any check, and the trimmed forms are what get stored.
        string originalTypeName = txtOriginalType.Text.Trim();
        string replacementTypeName = txtReplacementType.Text.Trim();

        if (originalTypeName.Length == 0)
        {
            MessageBox.Show(this, "Enter an original fully qualified type name.",
                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            txtOriginalType.Focus();
            return;
        }

        // Duplicate check against the caller's list, skipping the name this dialog was opened
        // with. Editing 'A.B' and keeping 'A.B' passes, while changing it to another listed name
        // fails.
        if (m_panelTypes.Contains(originalTypeName) && originalTypeName != m_originalTypeName)
        {
            MessageBox.Show(this, "You have already entered a type with this name.",
                Application.ProductName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            txtOriginalType.Focus();
            return;
        }

        // The replacement is required only while the checkbox is ticked. Unticking clears and
        // disables the box, so an unticked result always has an empty replacement.
        if (chkReplaceTypeName.Checked && replacementTypeName.Length == 0)
        {
            MessageBox.Show(this, "Enter a replacement type name.",
                Application.ProductName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            txtReplacementType.Focus();
            return;
        }

        // Wildcard handling runs only when the original name contains '?'; any wildcard in the
        // replacement is then checked inside this branch.
        int iQuestionMark = originalTypeName.IndexOf('?');
        if (iQuestionMark > -1)
        {
            // Spacing is normalised by the Language setting: VB form ends as 'Name(Of ?)', the
            // other forms as 'Name<?>'. For example, 'List< ? >' becomes 'List<? >' and then
            // 'List<?>'. 'List (Of? )' becomes 'List (Of ? )', then 'List(Of ? )', then 'List(Of
            // ?)'.
            if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
            {
                // insert the required extra spaces
                originalTypeName = originalTypeName.Replace("(Of?", "(Of ?");
                originalTypeName = originalTypeName.Replace(" (Of ?", "(Of ?");
                originalTypeName = originalTypeName.Replace("? )", "?)");
                originalTypeName = originalTypeName.Replace("?) ", "?)");
            }
            else
            {
                // remove the extra spaces
                originalTypeName = originalTypeName.Replace("< ?", "<?");
                originalTypeName = originalTypeName.Replace(" <?", "<?");
                originalTypeName = originalTypeName.Replace("? >", "?>");
                originalTypeName = originalTypeName.Replace("?> ", "?>");
            }
            // Found again because the replacements shift positions. Rejecting the first and last
            // positions also keeps the neighbour reads at iQuestionMark - 1 and + 1 below in
            // range.
            iQuestionMark = originalTypeName.IndexOf('?');
            if (iQuestionMark == 0 || iQuestionMark == originalTypeName.Length - 1)
            {
                MessageBox.Show(this, "The wildcard character '?' can only be used to indicate a type in a single-type generic type specifier.",
                    Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtOriginalType.Focus();
                return;
            }
            // These checks use TargetLanguage: a VB target rejects '<?', and any other target
            // rejects '(Of ?'.
            if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode && originalTypeName[iQuestionMark - 1] == '<')
            {
                // a wildcard "<?>" can't be used in a VB-format type declaration
                MessageBox.Show(this, "Specify the original type with a VB-format wildcard generic.",
                    Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtOriginalType.Focus();
                return;
            }
            else if (SettingsLanguagesAndKeywords.TargetLanguage != CodeLanguage.VBCode && originalTypeName.Substring(0, iQuestionMark).EndsWith("(Of "))
            {
                // a wildcard "(Of ?)" can't be used in a Java-format type declaration
                MessageBox.Show(this, "Specify the original type with a " + SettingsLanguagesAndKeywords.TargetLanguageName + "-format wildcard generic.",
                    Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtOriginalType.Focus();
                return;
            }

            // Final shape check per target. VB needs '(Of ' right before the '?' and ')' right
            // after it; other targets need '<' before and '>' after. 'Map<K,?>' fails for a non-VB
            // target because ',' precedes the '?'.
            if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode && (originalTypeName[iQuestionMark + 1] != ')' || !originalTypeName.Substring(0, iQuestionMark).EndsWith("(Of ")) ||
                SettingsLanguagesAndKeywords.TargetLanguage != CodeLanguage.VBCode && (originalTypeName[iQuestionMark - 1] != '<' || originalTypeName[iQuestionMark + 1] != '>'))
            {
                MessageBox.Show(this, "The wildcard character '?' can only be used to indicate a type in a single-type generic type specifier.",
                    Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtOriginalType.Focus();
                return;
            }

            // Rejects the name when the shared counting helper reports more than one '?'.
            if (Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(originalTypeName, '?', false) > 1)
            {
                MessageBox.Show(this, "The wildcard character '?' can only be used once in the original type.",
                    Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtOriginalType.Focus();
                return;
            }

            // The replacement may leave out the wildcard even when the original has one. When it
            // is present, it goes through the same normalisation and checks, here keyed on
            // Language rather than TargetLanguage, and focus moves to the replacement box on
            // failure.
            int iQuestionMarkReplacement = replacementTypeName.IndexOf('?');
            if (iQuestionMarkReplacement > -1)
            {
                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                {
                    // insert the required extra spaces
                    replacementTypeName = replacementTypeName.Replace("(Of?", "(Of ?");
                    replacementTypeName = replacementTypeName.Replace(" (Of ?", "(Of ?");
                    replacementTypeName = replacementTypeName.Replace("? )", "?)");
                    replacementTypeName = replacementTypeName.Replace("?) ", "?)");
                }
                else
                {
                    // remove the extra spaces
                    replacementTypeName = replacementTypeName.Replace("< ?", "<?");
                    replacementTypeName = replacementTypeName.Replace(" <?", "<?");
                    replacementTypeName = replacementTypeName.Replace("? >", "?>");
                    replacementTypeName = replacementTypeName.Replace("?> ", "?>");
                }
                iQuestionMarkReplacement = replacementTypeName.IndexOf('?');
                if (iQuestionMarkReplacement == 0 || iQuestionMarkReplacement == replacementTypeName.Length - 1)
                {
                    MessageBox.Show(this, "The wildcard character '?' can only be used to indicate a type in a single-type generic type specifier.",
                        Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtReplacementType.Focus();
                    return;
                }
                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && replacementTypeName[iQuestionMarkReplacement - 1] == '<')
                {
                    // a wildcard "<?>" can't be used in a VB-format type declaration
                    MessageBox.Show(this, "Specify the replacement type with a VB-format wildcard generic.",
                        Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtReplacementType.Focus();
                    return;
                }
                else if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode && replacementTypeName.Substring(0, iQuestionMarkReplacement).EndsWith("(Of "))
                {
                    // a wildcard "(Of ?)" can't be used in a Java-format type declaration
                    MessageBox.Show(this, "Specify the replacement type with a " + SettingsLanguagesAndKeywords.LanguageName + "-format wildcard generic.",
                        Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtReplacementType.Focus();
                    return;
                }

                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && (replacementTypeName[iQuestionMarkReplacement + 1] != ')' || !replacementTypeName.Substring(0, iQuestionMarkReplacement).EndsWith("(Of ")) ||
                    SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode && (replacementTypeName[iQuestionMarkReplacement - 1] != '<' || replacementTypeName[iQuestionMarkReplacement + 1] != '>'))
                {
                    MessageBox.Show(this, "The wildcard character '?' can only be used to indicate a type in a single-type generic type specifier.",
                        Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtReplacementType.Focus();
                    return;
                }

                if (Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(replacementTypeName, '?', false) > 1)
                {
                    MessageBox.Show(this, "The wildcard character '?' can only be used once in the replacement type.",
                        Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtReplacementType.Focus();
                    return;
                }
            }
        }
        else if (replacementTypeName.IndexOf('?') > -1)
        {
            MessageBox.Show(this, "The wildcard character '?' can only be used in the replacement type if it is specified in the original type.",
                Application.ProductName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            txtReplacementType.Focus();
            return;
        }

        // Reached only after every check passes; the constructor reads these fields once
        // ShowDialog returns.
        m_shown = true;
        m_originalTypeName = originalTypeName;
        m_replacementTypeName = replacementTypeName;
        this.Close();
    }

    private void txtOriginalType_Enter(object sender, EventArgs e)
    {
        // Selecting everything on entry lets typing replace the prefilled name.
        txtOriginalType.SelectAll();
    }

    private void chkReplaceTypeName_CheckedChanged(object sender, EventArgs e)
    {
        SetEnabledLabelsAndTextBoxes();
    }

    /// <summary>
    /// Keeps the label and textbox enabled state in step with the checkbox, and clears the
    /// replacement text when it is unticked.
    /// </summary>
    private void SetEnabledLabelsAndTextBoxes()
    {
        lblReplacementType.Enabled = chkReplaceTypeName.Checked;
        if (chkReplaceTypeName.Checked)
        {
            txtReplacementType.Enabled = true;
        }
        else
        {
            txtReplacementType.Enabled = false;
            txtReplacementType.Text = "";
        }
    }
    #endregion

    #region Private Variables

    /// <summary>
    /// Set only by a successful OK; it stays false after Cancel, Esc or closing the window.
    /// </summary>
    private bool m_shown;
    /// <summary>
    /// Type names the caller has already entered, used only for the duplicate check.
    /// </summary>
    private List<string> m_panelTypes = new List<string>();
    private string m_originalTypeName = "";
    private string m_replacementTypeName = "";

    #endregion
}
