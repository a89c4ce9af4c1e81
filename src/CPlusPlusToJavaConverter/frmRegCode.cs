/*
 * Modal prompt for a registration code that returns its result through the constructor's out
 * parameters once the dialog closes. OK or Enter stores the trimmed text and sets the OK flag.
 * Cancel, Escape or closing the window leaves the flag false and the code empty.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace CPlusPlusToJavaConverter
{
    internal class frmRegCode : Form
    {
        private bool m_blnOK = false;
        private string m_strRegCode = "";
        private TextBox txtRegCode;
        private Label lblRegCode;
        private Button cmdOK;
        private Button cmdCancel;
        private System.ComponentModel.Container components;

        internal frmRegCode(out bool blnOK, out string strRegCode)
        {
            InitializeComponent();
            Text = Application.ProductName + " Registration Code";
            // Ampersands in the product name are doubled so the label shows them literally and not
            // as mnemonic markers.
            lblRegCode.Text = "&Enter your " + Application.ProductName.Replace("&", "&&") + " registration code:";
            txtRegCode.Focus();
            ShowDialog();
            // These are read after ShowDialog returns, so they reflect only what cmdOK_Click set.
            blnOK = m_blnOK;
            strRegCode = m_strRegCode;
        }

        protected override void Dispose(bool blnDisposing)
        {
            if (blnDisposing && components != null)
                components.Dispose();
            base.Dispose(blnDisposing);
        }
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.txtRegCode = new System.Windows.Forms.TextBox();
            this.lblRegCode = new System.Windows.Forms.Label();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.txtRegCode.Location = new System.Drawing.Point(8, 28);
            this.txtRegCode.MaxLength = 21;
            this.txtRegCode.Name = "txtRegCode";
            this.txtRegCode.Size = new System.Drawing.Size(304, 20);
            this.txtRegCode.TabIndex = 1;
            this.lblRegCode.Location = new System.Drawing.Point(8, 8);
            this.lblRegCode.Name = "lblRegCode";
            this.lblRegCode.Size = new System.Drawing.Size(304, 16);
            this.lblRegCode.TabIndex = 0;
            this.lblRegCode.Text = "&Enter your ... registration code:";
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(156, 56);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(236, 56);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            this.AcceptButton = this.cmdOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(318, 88);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.lblRegCode);
            this.Controls.Add(this.txtRegCode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRegCode";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "... Registration Code";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private void cmdOK_Click(object sender, EventArgs e)
        {
            m_strRegCode = txtRegCode.Text.Trim();
            m_blnOK = true;
        }
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
