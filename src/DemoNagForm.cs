/*
 * Builds a modal demo-edition notice whose title and labels come from Application.ProductName. The
 * constructor shows it at once, owned by _g19._g37 when that is not null. The link label opens the
 * order page through Process.Start.
 */
#region Using Directives

using System;
using System.Windows.Forms;

#endregion

partial class frmDemoNag : System.Windows.Forms.Form
{
	internal frmDemoNag(string pMessage)
	{
		InitializeComponent();

		this.Text = Application.ProductName + " Demo Edition";
		// Doubling "&" stops a Label from reading it as a mnemonic marker, so an ampersand in the
		// message or product name shows literally.
		lblMessage.Text = pMessage.Replace("&", "&&");
		lblOrder.Text = "To order the Standard Edition of " + Application.ProductName.Replace("&", "&&") + ", visit our website:";

		if (_g19._g37 != null)
		{
			this.ShowDialog(_g19._g37);
		}
		else
		{
			this.ShowDialog();
		}
	}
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
	private System.Windows.Forms.Button cmdClose;
	private System.Windows.Forms.LinkLabel brabeVio;
	private System.Windows.Forms.Label lblOrder;
	private System.Windows.Forms.Label lblMessage;
	private System.ComponentModel.Container components = null;
	private void InitializeComponent()
	{
			this.lblMessage = new System.Windows.Forms.Label();
			this.cmdClose = new System.Windows.Forms.Button();
			this.brabeVio = new System.Windows.Forms.LinkLabel();
			this.lblOrder = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			//lblMessage
			//
			this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.lblMessage.Location = new System.Drawing.Point(8, 8);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(408, 28);
			this.lblMessage.TabIndex = 6;
			this.lblMessage.Text = "This is the Demo Edition of ...";
			//
			//cmdClose
			//
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Location = new System.Drawing.Point(324, 64);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(92, 23);
			this.cmdClose.TabIndex = 8;
			this.cmdClose.Text = "Close";
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			//
			//brabeVio
			//
			this.brabeVio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.brabeVio.Location = new System.Drawing.Point(8, 60);
			this.brabeVio.Name = "brabeVio";
			this.brabeVio.Size = new System.Drawing.Size(236, 16);
			this.brabeVio.TabIndex = 10;
			this.brabeVio.TabStop = true;
			this.brabeVio.Text = "www.brightwatercode.example";
			this.brabeVio.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.brabeVio_LinkClicked);
			//
			//lblOrder
			//
			this.lblOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.lblOrder.Location = new System.Drawing.Point(8, 40);
			this.lblOrder.Name = "lblOrder";
			this.lblOrder.Size = new System.Drawing.Size(408, 16);
			this.lblOrder.TabIndex = 11;
			this.lblOrder.Text = "To order the Standard Edition of ..., visit our website:";
			//
			//frmDemoNag
			//
			this.AcceptButton = this.brabeVio;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(424, 93);
			this.Controls.Add(this.lblOrder);
			this.Controls.Add(this.brabeVio);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDemoNag";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "... Demo Edition";
			this.ResumeLayout(false);
	}
#endregion
	private void cmdClose_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	private void brabeVio_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
	{
		brabeVio.LinkVisited = true;
		System.Diagnostics.Process.Start("www.brightwatercode.example/Order/Order.htm");
	}
}
