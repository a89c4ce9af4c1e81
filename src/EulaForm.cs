#region Using Directives
using System.Windows.Forms;
#endregion
partial class frmEUA : System.Windows.Forms.Form
{
	/// <summary>
	/// Starts false and is set only by cmdAccept_Click, so Decline, Cancel, Escape and the close
	/// box all report refusal.
	/// </summary>
	bool Accept;
	internal frmEUA(Form Owner)
	{
		//This call is required by the Windows Form Designer.
		InitializeComponent();

		//Add any initialization after the InitializeComponent() call
		LoadEULA();
		// In view-only mode only the Cancel button stays visible, renamed Close; nothing is
		// reported back.
		cmdDecline.Visible = false;
		cmdAccept.Visible = false;
		cmdCancel.Text = "Close";

		this.ShowDialog(Owner);
	}
	/// <summary>
	/// Used when acceptance must be recorded; no owner is passed to ShowDialog.
	/// </summary>
	internal frmEUA(ref bool ApprovalStatus)
	{
		//This call is required by the Windows Form Designer.
		InitializeComponent();

		//Add any initialization after the InitializeComponent() call
		LoadEULA();
		// ShowDialog blocks until the form closes, so Accept is final when it is copied out.
		this.ShowDialog();
		ApprovalStatus = Accept;
	}

	private string Copyright
	{
		get
		{
			return Application.ProductName + "® Copyright © " + TorbeLio.CopyrightYearRange + " by Brightwater Code Labs Ltd.";
		}
	}

	private string DemoCopyright
	{
		get
		{
			// A shorter notice without the product name, placed as the last line of both texts.
			return "Copyright © " + TorbeLio.CopyrightYearRange + " Brightwater Code Labs Ltd.";
		}
	}

	private string sLicenseTermsDemo
	{
		get
		{
			// Governing-law section, used in both the standard and the demo text.
			return "Governing Law" + Constants.NewLineString + Constants.NewLineString + "The laws of the Province of British Columbia, Canada shall govern this agreement.";
		}
	}

	private string sLicenseTerms
	{
		get
		{
			// Two paragraphs on ownership of the output and of the source code, shared by both
			// texts.
			return "Brightwater Code Labs Ltd. places no ownership claim or restriction on any portion of the conversion output. Helper classes inserted by the converter have copyright notices, but these classes can be freely used provided that the copyright notices remain intact." + Constants.NewLineString + Constants.NewLineString + "Ownership of the source code is not changed by conversion to another programming language. The user should recognize that the original source code ownership applies to the converted code also.";
		}
	}

	private string EULAstringStandard
	{
		get
		{
			// The text names the language being converted from with TargetLanguageName, and the
			// language whose compiler loads the result with this local, LanguageName.
			string TargetLanguage = SettingsLanguagesAndKeywords.LanguageName;
			// Section titles in this text must match the headings array in LoadEULA character for
			// character, or that loop cannot find them.
			return Copyright + Constants.NewLineString + "All rights reserved." + Constants.NewLineString + Constants.NewLineString + "This license applies to the Standard Edition of " + Application.ProductName + "." + Constants.NewLineString + Constants.NewLineString + "License Agreement" + Constants.NewLineString + Constants.NewLineString + "You should carefully read the following terms and conditions before using this software. Your use of this software indicates your acceptance of this license agreement." + Constants.NewLineString + Constants.NewLineString + "Use of the Standard Edition" + Constants.NewLineString + Constants.NewLineString + "One licensed copy of " + Application.ProductName + " entitles a single person to use the software personally on one or more computers." + Constants.NewLineString + Constants.NewLineString + "You are not authorized to modify or reverse-engineer this software. You are not authorized to distribute this software. Valid copies of this software are only available through Brightwater Code Labs Ltd." + Constants.NewLineString + Constants.NewLineString + sLicenseTerms + Constants.NewLineString + Constants.NewLineString + sLicenseTermsDemo + Constants.NewLineString + Constants.NewLineString + "Disclaimer of Warranty" + Constants.NewLineString + Constants.NewLineString + "This software is sold “as is” and without warranties as to performance or accuracy or any other warranties whether expressed or implied. Because of the diverse hardware and software environments into which " + Application.ProductName + " may be placed, no warranty of fitness for a particular purpose is offered. Most conversions of non-trivial " + SettingsLanguagesAndKeywords.TargetLanguageName + " source code will require many adjustments after " + Application.ProductName + " completes its conversion since not all of the complexity or ambiguities in the original " + SettingsLanguagesAndKeywords.TargetLanguageName + " code can be resolved. Only a few adjustments are recommended by Brightwater Code Labs Ltd. and are inserted as comments into the converted source code; some adjustments will be mandated by the " + TargetLanguage + " compiler when loading the converted code; and testing may reveal that further adjustments are required to achieve the same results as the original " + SettingsLanguagesAndKeywords.TargetLanguageName + " source code." + Constants.NewLineString + Constants.NewLineString + Application.ProductName + " does not delete any of the original " + SettingsLanguagesAndKeywords.TargetLanguageName + " source code, and Brightwater Code Labs Ltd. strongly advises that the original " + SettingsLanguagesAndKeywords.TargetLanguageName + " source code not be deleted. Any program must be thoroughly tested before relying on it. The user must assume the entire risk of using the program. Any liability of the seller will be limited exclusively to product replacement or refund of purchase price. Replacement of the software will be at the discretion of Brightwater Code Labs Ltd." + Constants.NewLineString + Constants.NewLineString + DemoCopyright + Constants.NewLineString;
		}
	}

	private string EULAstringDemo
	{
		get
		{
			string TargetLanguage = SettingsLanguagesAndKeywords.LanguageName;
			// The demo text adds a distribution section whose title also appears in LoadEULA's
			// demo headings.
			return Copyright + Constants.NewLineString + "All rights reserved." + Constants.NewLineString + Constants.NewLineString + "This license applies to the Demo Edition of " + Application.ProductName + "." + Constants.NewLineString + Constants.NewLineString + "License Agreement" + Constants.NewLineString + Constants.NewLineString + "You should carefully read the following terms and conditions before using this software. Your use of this software indicates your acceptance of this license agreement." + Constants.NewLineString + Constants.NewLineString + "Use of the Demo Edition" + Constants.NewLineString + Constants.NewLineString + "The Demo Edition of " + Application.ProductName + " is free software intended to provide examples of how the Standard Edition of " + Application.ProductName + " converts various blocks of " + SettingsLanguagesAndKeywords.TargetLanguageName + " code to " + TargetLanguage + ". Subject to the terms below, you are hereby licensed to use this software for personal use without charge. You are not authorized to modify or reverse-engineer this software. The Standard Edition of " + Application.ProductName + " is a separate program, independently downloaded and installed." + Constants.NewLineString + Constants.NewLineString + sLicenseTerms + Constants.NewLineString + Constants.NewLineString + sLicenseTermsDemo + Constants.NewLineString + Constants.NewLineString + "Disclaimer of Warranty" + Constants.NewLineString + Constants.NewLineString + "This software is distributed “as is” and without warranties as to performance or accuracy or any other warranties whether expressed or implied. Because of the diverse hardware and software environments into which " + Application.ProductName + " may be placed, no warranty of fitness for a particular purpose is offered." + Constants.NewLineString + Constants.NewLineString + "Any program should be thoroughly tested before relying on it. The user must assume the entire risk of using the program. Brightwater Code Labs Ltd. assumes no liability for use of the Demo Edition of " + Application.ProductName + ". The Demo Edition of " + Application.ProductName + " is not intended to be used to convert entire " + SettingsLanguagesAndKeywords.TargetLanguageName + " programs, but only to demonstrate how individual conversion operations are performed in the Standard Edition of " + Application.ProductName + "." + Constants.NewLineString + Constants.NewLineString + "Distribution of the Demo Edition" + Constants.NewLineString + Constants.NewLineString + "You are hereby licensed to make as many copies of the Demo Edition of " + Application.ProductName + " as you wish; give exact copies of the original Demo Edition of " + Application.ProductName + " to anyone; and distribute the Demo Edition of " + Application.ProductName + " in its unmodified form via electronic means. There is no charge for any of the above." + Constants.NewLineString + "You are specifically prohibited from charging, or requesting donations, for any such copies, however made; and from distributing the software and/or documentation with other products (commercial or otherwise) without prior written permission." + Constants.NewLineString + Constants.NewLineString + DemoCopyright + Constants.NewLineString;
		}
	}

	private void LoadEULA()
	{
		string eulaText;
		string[] headings;
		if (_g19._g21 == ProductEdition.Demo)
		{
			// Each "\r\n" becomes a single "\r" so every line break counts as one character, as it
			// does inside the RichTextBox. Indexes found in eulaText then line up with the offsets
			// passed to Select.
			eulaText = EULAstringDemo.Replace("\r\n", "\r");
			headings = new string[] {"License Agreement", "Use of the Demo Edition", "Governing Law",
			"Disclaimer of Warranty", "Distribution of the Demo Edition"};
			// The edition is appended to the designer title, giving for example "End User License
			// Agreement (Demo Edition)".
			Text = Text + " (Demo Edition)";
		}
		else
		{
			eulaText = EULAstringStandard.Replace("\r\n", "\r");
			headings = new string[] {"License Agreement", "Use of the Standard Edition", "Governing Law",
			"Disclaimer of Warranty"};
			Text = Text + " (Standard Edition)";
		}
		// Text is set before the loop, since each selection indexes into the box's current
		// contents.
		txtEUA.Text = eulaText;
		foreach (string heading in headings)
		{
			// IndexOf finds only the first occurrence of each heading, so only that one is bolded.
			// A heading missing from the text gives -1, which Select rejects with an exception.
			int start = eulaText.IndexOf(heading);
			txtEUA.Select(start, heading.Length);
			// A new Font is built from the current selection font with Bold style, keeping its
			// family and size.
			txtEUA.SelectionFont = new System.Drawing.Font(txtEUA.SelectionFont, System.Drawing.FontStyle.Bold);
		}
	}
	/// <summary>
	/// Releases the designer components before the base form is disposed, and only when disposing
	/// is true.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (!(components == null))
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

#region Windows Form Designer generated code
	private System.Windows.Forms.Button cmdAccept;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.RichTextBox txtEUA;
	private System.Windows.Forms.Button cmdDecline;
	private System.ComponentModel.Container components = null;
	private void InitializeComponent()
	{
			this.cmdAccept = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.txtEUA = new System.Windows.Forms.RichTextBox();
			this.cmdDecline = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//cmdAccept
			//
			this.cmdAccept.Location = new System.Drawing.Point(356, 467);
			this.cmdAccept.Name = "cmdAccept";
			this.cmdAccept.Size = new System.Drawing.Size(75, 23);
			this.cmdAccept.TabIndex = 2;
			this.cmdAccept.Text = "I &Accept";
			this.cmdAccept.Click += new System.EventHandler(this.cmdAccept_Click);
			//
			//cmdCancel
			//
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(436, 467);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 3;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			//
			//txtEUA
			//
			this.txtEUA.BackColor = System.Drawing.SystemColors.Window;
			this.txtEUA.Location = new System.Drawing.Point(8, 8);
			this.txtEUA.Name = "txtEUA";
			this.txtEUA.ReadOnly = true;
			this.txtEUA.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.txtEUA.Size = new System.Drawing.Size(504, 448);
			this.txtEUA.TabIndex = 0;
			this.txtEUA.TabStop = false;
			this.txtEUA.Text = "";
			//
			//cmdDecline
			//
			this.cmdDecline.Location = new System.Drawing.Point(276, 467);
			this.cmdDecline.Name = "cmdDecline";
			this.cmdDecline.Size = new System.Drawing.Size(75, 23);
			this.cmdDecline.TabIndex = 1;
			this.cmdDecline.Text = "I &Decline";
			this.cmdDecline.Click += new System.EventHandler(this.cmdDecline_Click);
			//
			//frmEUA
			//
			this.AcceptButton = this.cmdAccept;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(520, 499);
			this.Controls.Add(this.cmdDecline);
			this.Controls.Add(this.txtEUA);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdAccept);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEUA";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "End User License Agreement";
			this.ResumeLayout(false);
	}
#endregion
	/// <summary>
	/// Also reached through Escape, since cmdCancel is the form's CancelButton; Accept is left
	/// unchanged.
	/// </summary>
	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	private void cmdAccept_Click(object sender, System.EventArgs e)
	{
		// Accept is set before Close, so the approval constructor sees true once ShowDialog
		// returns.
		Accept = true;
		Close();
	}

	private void cmdDecline_Click(object sender, System.EventArgs e)
	{
		// Same effect as Cancel: Accept stays false.
		Close();
	}
}
