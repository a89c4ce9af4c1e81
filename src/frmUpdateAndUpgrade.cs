/*
 * Modal notice telling the user that a newer build exists, either as an update or, once updates
 * and support have expired, as an upgrade. The constructor picks the title and captions from the
 * upgrade flag and _g19.BypassRegistration, then shows the form itself. From there the user can
 * open the displayed link, enter a new registration code, or close. Closing can also save the
 * don't-show-again choice.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

class frmUpdateAndUpgrade : Form
{
    public frmUpdateAndUpgrade(Form parentForm, string applicationName, bool upgrade,
        string registrationName, string downloadUrl, string upgradeUrl, bool showChkBypassUpgradeNotification)
    {
        InitializeComponent();
        
        if (upgrade)
        {
            this.Text = applicationName + " Upgrades";
        }
        else
        {
            this.Text = applicationName + " Updates";
        }

        chkBypassUpgradeNotification.Visible = showChkBypassUpgradeNotification;

        m_registrationName = registrationName;
        lblLatestBuildDate.Text = "The latest available build date is " + _g19.CompilationDate + ".";
        lblBuildDateOfUserVersion.Text = "The build date of the version you are using is " + _g19.BuildDate + ".";
        // Three cases, checked in order. A registration-bypass build shows the demo link and hides
        // the registration code controls. An upgrade shows upgradeUrl, and any other case shows
        // downloadUrl.
        if (_g19.BypassRegistration)
        {
            // '&' is doubled so the Label shows it literally instead of treating it as a mnemonic
            // marker.
            lblCaption.Text = "Download the latest demo build of " + applicationName.Replace("&", "&&") + " at:";
            linkUpdateOrUpgrade.Text = "http://www.softwarevendor.example/Demo.htm";
            lblRegCode.Visible = false;
            cmdRegCode.Visible = false;
        }
        else if (upgrade)
        {
            lblCaption.Text = "Your one year of updates and support has expired - order an upgrade at:";
            linkUpdateOrUpgrade.Text = upgradeUrl;
            lblDownloadInstructions.Text = "(After ordering enter your new registration code below)";
        }
        else
        {
            // we can only get here when showing an update
            lblCaption.Text = "Download the latest build of " + applicationName.Replace("&", "&&") + " at:";
            linkUpdateOrUpgrade.Text = downloadUrl;
        }
        // Blocks until the form closes.
        this.ShowDialog(parentForm);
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
        this.cmdClose = new System.Windows.Forms.Button();
        this.linkUpdateOrUpgrade = new System.Windows.Forms.LinkLabel();
        this.lblCaption = new System.Windows.Forms.Label();
        this.cmdRegCode = new System.Windows.Forms.Button();
        this.lblRegCode = new System.Windows.Forms.Label();
        this.lblBuildDateOfUserVersion = new System.Windows.Forms.Label();
        this.lblLatestBuildDate = new System.Windows.Forms.Label();
        this.lblDownloadInstructions = new System.Windows.Forms.Label();
        this.chkBypassUpgradeNotification = new System.Windows.Forms.CheckBox();
        this.SuspendLayout();
        // 
        // cmdClose
        // 
        this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cmdClose.Location = new System.Drawing.Point(441, 116);
        this.cmdClose.Name = "cmdClose";
        this.cmdClose.Size = new System.Drawing.Size(81, 23);
        this.cmdClose.TabIndex = 10;
        this.cmdClose.Text = "Close";
        this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
        // 
        // linkUpdateOrUpgrade
        // 
        this.linkUpdateOrUpgrade.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.linkUpdateOrUpgrade.Location = new System.Drawing.Point(12, 74);
        this.linkUpdateOrUpgrade.Name = "linkUpdateOrUpgrade";
        this.linkUpdateOrUpgrade.Size = new System.Drawing.Size(510, 17);
        this.linkUpdateOrUpgrade.TabIndex = 5;
        this.linkUpdateOrUpgrade.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkUpgrade_LinkClicked);
        // 
        // lblCaption
        // 
        this.lblCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCaption.Location = new System.Drawing.Point(12, 56);
        this.lblCaption.Name = "lblCaption";
        this.lblCaption.Size = new System.Drawing.Size(510, 17);
        this.lblCaption.TabIndex = 4;
        // 
        // cmdRegCode
        // 
        this.cmdRegCode.Location = new System.Drawing.Point(194, 114);
        this.cmdRegCode.Name = "cmdRegCode";
        this.cmdRegCode.Size = new System.Drawing.Size(26, 23);
        this.cmdRegCode.TabIndex = 8;
        this.cmdRegCode.Text = "...";
        this.cmdRegCode.Click += new System.EventHandler(this.cmdRegCode_Click);
        // 
        // lblRegCode
        // 
        this.lblRegCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblRegCode.Location = new System.Drawing.Point(12, 118);
        this.lblRegCode.Name = "lblRegCode";
        this.lblRegCode.Size = new System.Drawing.Size(176, 17);
        this.lblRegCode.TabIndex = 7;
        this.lblRegCode.Text = "Enter a new registration code:";
        // 
        // lblBuildDateOfUserVersion
        // 
        this.lblBuildDateOfUserVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblBuildDateOfUserVersion.Location = new System.Drawing.Point(12, 33);
        this.lblBuildDateOfUserVersion.Name = "lblBuildDateOfUserVersion";
        this.lblBuildDateOfUserVersion.Size = new System.Drawing.Size(510, 17);
        this.lblBuildDateOfUserVersion.TabIndex = 1;
        // 
        // lblLatestBuildDate
        // 
        this.lblLatestBuildDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblLatestBuildDate.Location = new System.Drawing.Point(12, 10);
        this.lblLatestBuildDate.Name = "lblLatestBuildDate";
        this.lblLatestBuildDate.Size = new System.Drawing.Size(510, 17);
        this.lblLatestBuildDate.TabIndex = 0;
        // 
        // lblDownloadInstructions
        // 
        this.lblDownloadInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblDownloadInstructions.Location = new System.Drawing.Point(12, 92);
        this.lblDownloadInstructions.Name = "lblDownloadInstructions";
        this.lblDownloadInstructions.Size = new System.Drawing.Size(510, 17);
        this.lblDownloadInstructions.TabIndex = 6;
        this.lblDownloadInstructions.Text = "(Download the new build, exit this application, and replace the .exe file)";
        // 
        // chkBypassUpgradeNotification
        // 
        this.chkBypassUpgradeNotification.AutoSize = true;
        this.chkBypassUpgradeNotification.Location = new System.Drawing.Point(247, 118);
        this.chkBypassUpgradeNotification.Name = "chkBypassUpgradeNotification";
        this.chkBypassUpgradeNotification.Size = new System.Drawing.Size(181, 17);
        this.chkBypassUpgradeNotification.TabIndex = 9;
        this.chkBypassUpgradeNotification.Text = "Don't show this notification again";
        this.chkBypassUpgradeNotification.UseVisualStyleBackColor = true;
        // 
        // frmUpdateAndUpgrade
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.CancelButton = this.cmdClose;
        this.ClientSize = new System.Drawing.Size(530, 147);
        this.Controls.Add(this.chkBypassUpgradeNotification);
        this.Controls.Add(this.lblDownloadInstructions);
        this.Controls.Add(this.lblLatestBuildDate);
        this.Controls.Add(this.lblBuildDateOfUserVersion);
        this.Controls.Add(this.lblRegCode);
        this.Controls.Add(this.cmdRegCode);
        this.Controls.Add(this.lblCaption);
        this.Controls.Add(this.linkUpdateOrUpgrade);
        this.Controls.Add(this.cmdClose);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmUpdateAndUpgrade";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Updates";
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void cmdClose_Click(object sender, EventArgs e)
    {
        // The choice is stored only when the checkbox is visible, and only through this button or
        // Esc, which clicks it via CancelButton. Closing from the title bar saves nothing.
        if(chkBypassUpgradeNotification.Visible)
        {
            _g19.BypassUpgradeNotification = chkBypassUpgradeNotification.Checked;
        }
        this.Close();
    }

    private void linkUpgrade_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        linkUpdateOrUpgrade.LinkVisited = true;
        // The link's own text is the target passed to Process.Start.
        System.Diagnostics.Process.Start(linkUpdateOrUpgrade.Text);
    }

    private void cmdRegCode_Click(object sender, EventArgs e)
    {
        bool ok;
        string regCode;
        // The code entry form returns its outcome through out parameters; a cancelled entry leaves
        // this dialog open.
        new CPlusPlusToJavaConverter.frmRegCode(out ok, out regCode);
        if (!ok)
        {
            return;
        }
        string registeredName;
        string registrationDate;
        _g19.ParseRegCode(regCode, out registeredName, out registrationDate);
        // A code that parses to the current registration name is treated as the old code and
        // refused, and the dialog stays open.
        if (registeredName == m_registrationName)
        {
            MessageBox.Show(this, "Enter the new registration code you received after ordering the upgrade.",
                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return;
        }
        // This dialog closes before the new code is passed on to _g19.GetUserRegCode.
        this.Close();
        _g19.GetUserRegCode(registeredName, registrationDate, true);
    }

    /// <summary>
    /// The user's current registration name, compared against the name parsed from a newly entered
    /// code.
    /// </summary>
    private string m_registrationName;

    private System.Windows.Forms.Button cmdClose;
    private System.Windows.Forms.LinkLabel linkUpdateOrUpgrade;
    private System.Windows.Forms.Label lblCaption;
    private System.Windows.Forms.Button cmdRegCode;
    private System.Windows.Forms.Label lblRegCode;
    private System.Windows.Forms.Label lblBuildDateOfUserVersion;
    private System.Windows.Forms.Label lblLatestBuildDate;
    private System.Windows.Forms.Label lblDownloadInstructions;
    private System.Windows.Forms.CheckBox chkBypassUpgradeNotification;
    private System.ComponentModel.Container components = null;
}
