/*
 * Shows the given text in a read-only, non-wrapping, scrollable box in a topmost window that opens
 * without blocking, so the constructor returns at once.
 */
#region Using directives

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace CPlusPlusToJavaConverter
{
    internal class frmTargetCode : Form
    {
        private TextBox txtTarget;
        private Container components;

        internal frmTargetCode(string strText)
        {
            InitializeComponent();
            txtTarget.Text = strText;
            // Puts the caret at the start of the text.
            txtTarget.SelectionStart = 0;
            Show();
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
            this.txtTarget = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.txtTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTarget.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTarget.Location = new System.Drawing.Point(8, 8);
            this.txtTarget.MaxLength = 0;
            this.txtTarget.Multiline = true;
            this.txtTarget.Name = "txtTarget";
            this.txtTarget.ReadOnly = true;
            this.txtTarget.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtTarget.Size = new System.Drawing.Size(424, 404);
            this.txtTarget.TabIndex = 3;
            this.txtTarget.WordWrap = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(440, 422);
            this.Controls.Add(this.txtTarget);
            this.Name = "frmTargetCode";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Target Code";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
