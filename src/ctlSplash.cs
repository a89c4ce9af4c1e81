using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The text of the splash screen and the About box: product, version, copyright, edition details and the licence
/// agreement; the About box also has its OK button.
/// </summary>
internal class ctlSplash : UserControl
{
	private Label lblProduct;
	private Label lblVersion;
	private Label lblCopyright;
	private Label lblDetails;
	private LinkLabel linkLicenseAgreement;
	private Button cmdOK;
	private Form parentForm;

	public ctlSplash()
	{
		InitializeComponent();
	}

	/// <summary>The height of the part that only the About box shows.</summary>
	internal int AboutBoxOnlyHeight
	{
		// The OK button sits lowest, so this is the strip from its top down to the bottom edge:
		// with the designer sizes, 184 - 150 = 34 pixels.
		get { return this.Height - cmdOK.Top; }
	}

	internal void ShowSplashText(Form parent, bool isAboutBox, string details)
	{
		// Kept for the link and OK handlers, so this must run before either can be clicked.
		parentForm = parent;
		lblProduct.Text = Application.ProductName;
		lblVersion.Text = "Version " + Application.ProductVersion;
		lblCopyright.Text = "Copyright © " + TorbeLio.CopyrightYearRange + " " + Application.CompanyName;
		lblDetails.Text = details;
		linkLicenseAgreement.Visible = isAboutBox;
		cmdOK.Visible = isAboutBox;
		if (isAboutBox)
		{
			// Setting both to OK makes Enter and Escape close the About box alike.
			parent.AcceptButton = cmdOK;
			parent.CancelButton = cmdOK;
		}
	}

	private void linkLicenseAgreement_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		new frmEUA(parentForm);
	}

	private void cmdOK_Click(object sender, EventArgs e)
	{
		parentForm.Close();
	}

	private void InitializeComponent()
	{
		this.lblProduct = new Label();
		this.lblVersion = new Label();
		this.lblCopyright = new Label();
		this.lblDetails = new Label();
		this.linkLicenseAgreement = new LinkLabel();
		this.cmdOK = new Button();
		this.SuspendLayout();
		this.lblProduct.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
		this.lblProduct.Location = new Point(8, 8);
		this.lblProduct.Size = new Size(519, 24);
		this.lblVersion.Location = new Point(8, 40);
		this.lblVersion.Size = new Size(519, 18);
		this.lblCopyright.Location = new Point(8, 62);
		this.lblCopyright.Size = new Size(519, 18);
		this.lblDetails.Location = new Point(8, 84);
		this.lblDetails.Size = new Size(519, 36);
		this.linkLicenseAgreement.Location = new Point(8, 154);
		this.linkLicenseAgreement.Size = new Size(200, 18);
		this.linkLicenseAgreement.Text = "License Agreement";
		this.linkLicenseAgreement.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLicenseAgreement_LinkClicked);
		this.cmdOK.Location = new Point(452, 150);
		this.cmdOK.Size = new Size(75, 23);
		this.cmdOK.Text = "OK";
		this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
		this.Controls.Add(this.lblProduct);
		this.Controls.Add(this.lblVersion);
		this.Controls.Add(this.lblCopyright);
		this.Controls.Add(this.lblDetails);
		this.Controls.Add(this.linkLicenseAgreement);
		this.Controls.Add(this.cmdOK);
		this.Name = "ctlSplash";
		this.Size = new Size(535, 184);
		this.ResumeLayout(false);
	}
}
