/*
 * Shows a fixed-size window holding a picture and a ctlSplash control. It is either a modal About
 * box or a modeless splash screen, chosen by the constructor flag. The constructor builds the
 * controls, passes the flag and details to ctlSplash1.ShowSplashText, then sets the title and
 * shows the form.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

internal class SplashForm : System.Windows.Forms.Form {
	// declarations
	private System.Windows.Forms.PictureBox pictureBox1;
	private ctlSplash ctlSplash1;
	private System.ComponentModel.Container components = null;

	// methods
	internal SplashForm(Form owner, bool isAboutBox, string details) {
		// This call is required by the Windows Form Designer.
		InitializeComponent();

		// Add any constructor code after InitializeComponent call
		ctlSplash1.ShowSplashText(this, isAboutBox, details);
		// ShowDialog blocks until the user closes the box, so in this case the constructor returns
		// only after the dialog ends.
		if (isAboutBox) {
			// this form is being used as the About Box
			this.Text = "About C++ to Java Converter";
			this.TopMost = false;
			this.ShowDialog(owner);
		} else {
			// this form is being used as the Splash Screen
			this.Text = "Loading C++ to Java Converter...";
			this.TopMost = true;
			this.ControlBox = false;
			// The splash screen is made shorter by ctlSplash1.AboutBoxOnlyHeight pixels than the
			// About box layout.
			this.Height = this.Height - ctlSplash1.AboutBoxOnlyHeight;
			this.Show();
			// Show returns at once, and Refresh paints the form right away so it appears while the
			// caller keeps working on the same thread.
			this.Refresh();
		}
	}

	/// <summary>
	/// Disposes the components container only when disposing is true, then lets the base form
	/// release its own resources.
	/// </summary>
	protected override void Dispose(bool disposing) {
		if (disposing) {
			if (components != null) {
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
	private void InitializeComponent() {
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::SplashForm));
		this.pictureBox1 = new System.Windows.Forms.PictureBox();
		this.ctlSplash1 = new ctlSplash();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
		this.SuspendLayout();
		// 
		// pictureBox1
		// 
		this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.pictureBox1.Image = (System.Drawing.Image)(resources.GetObject("pictureBox1.Image"));
		this.pictureBox1.Location = new System.Drawing.Point(8, 8);
		this.pictureBox1.Name = "pictureBox1";
		this.pictureBox1.Size = new System.Drawing.Size(535, 77);
		this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		this.pictureBox1.TabIndex = 3;
		this.pictureBox1.TabStop = false;
		// 
		// ctlSplash1
		// 
		this.ctlSplash1.Location = new System.Drawing.Point(8, 91);
		this.ctlSplash1.Name = "ctlSplash1";
		this.ctlSplash1.Size = new System.Drawing.Size(535, 184);
		this.ctlSplash1.TabIndex = 4;
		// 
		// frmSplash
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.BackColor = System.Drawing.SystemColors.Control;
		this.ClientSize = new System.Drawing.Size(552, 278);
		this.Controls.Add(this.ctlSplash1);
		this.Controls.Add(this.pictureBox1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmSplash";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "C++ to Java Converter";
		((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	#endregion
}
