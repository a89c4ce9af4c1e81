/*
 * Lets the user pick a renaming token and whether it goes as a prefix or a suffix, with both
 * values stored in _g19. The constructor loads the stored values into the controls. Save only
 * checks the text and reports whether it is usable. SaveSettings writes the values back without
 * checking them.
 */
namespace CSharp_To_Java_Converter {
    
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// Summary description for ctlRenamingToken.
    /// </summary>
    internal class ctlRenamingToken : UserControl {
        
        private GroupBox groupBox3;
        private TextBox txtRenamingToken;
        private RadioButton optRenamingPrefix;
        private RadioButton optRenamingSuffix;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        public ctlRenamingToken() {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            txtRenamingToken.Text = _g19.RenamingToken_Token;
            // The designer checks Suffix by default, so checking Prefix here is what unchecks
            // Suffix, because both buttons share one group box.
            if (_g19.RenamingToken_Suffix) {
                optRenamingSuffix.Checked = true;
            }
            else {
                optRenamingPrefix.Checked = true;
            }
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent() {
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.optRenamingPrefix = new System.Windows.Forms.RadioButton();
            this.optRenamingSuffix = new System.Windows.Forms.RadioButton();
            this.txtRenamingToken = new System.Windows.Forms.TextBox();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.optRenamingPrefix);
            this.groupBox3.Controls.Add(this.optRenamingSuffix);
            this.groupBox3.Controls.Add(this.txtRenamingToken);
            this.groupBox3.Location = new System.Drawing.Point(3, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(294, 58);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Renaming Token";
            // 
            // optRenamingPrefix
            // 
            this.optRenamingPrefix.Location = new System.Drawing.Point(213, 25);
            this.optRenamingPrefix.Name = "optRenamingPrefix";
            this.optRenamingPrefix.Size = new System.Drawing.Size(74, 18);
            this.optRenamingPrefix.TabIndex = 2;
            this.optRenamingPrefix.Text = "Prefix";
            // 
            // optRenamingSuffix
            // 
            this.optRenamingSuffix.Checked = true;
            this.optRenamingSuffix.Location = new System.Drawing.Point(138, 25);
            this.optRenamingSuffix.Name = "optRenamingSuffix";
            this.optRenamingSuffix.Size = new System.Drawing.Size(69, 18);
            this.optRenamingSuffix.TabIndex = 1;
            this.optRenamingSuffix.TabStop = true;
            this.optRenamingSuffix.Text = "Suffix";
            // 
            // txtRenamingToken
            // 
            this.txtRenamingToken.Location = new System.Drawing.Point(22, 23);
            this.txtRenamingToken.Name = "txtRenamingToken";
            this.txtRenamingToken.Size = new System.Drawing.Size(86, 20);
            this.txtRenamingToken.TabIndex = 0;
            // 
            // ctlRenamingToken
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Name = "ctlRenamingToken";
            this.Size = new System.Drawing.Size(300, 64);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        public bool Save(){
            // The trimmed text must be non-empty and must equal the name that
            // GetVariableNameAtStart reads from its start. Anything after a leading identifier
            // therefore fails.
            if (((txtRenamingToken.Text.Trim().Length == 0) 
                        || (Constants.GetVariableNameAtStart(txtRenamingToken.Text.Trim()) != txtRenamingToken.Text.Trim()))) {
                MessageBox.Show(this, "Enter a renaming token identifier", Application.ProductName, 
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtRenamingToken.Focus();
                return false;
            }
            return true;
        }

        public void SaveSettings() {
            // The token is stored trimmed, the same form that Save checked.
            _g19.RenamingToken_Token = txtRenamingToken.Text.Trim();
            _g19.RenamingToken_Suffix = optRenamingSuffix.Checked;
            
        }
    }
}
