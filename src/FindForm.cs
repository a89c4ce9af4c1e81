/*
 * Tool window that collects a search term and two match options. Each press of Find Next passes
 * them to a delegate supplied by the caller, so the form does no searching itself. Enter triggers
 * Find Next and Escape triggers Close through AcceptButton and CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal class FindForm : Form
{
	internal FindForm(string title, string searchText, bool matchCase, bool matchWholeWord, SearchMethodDelegate searchMethod)
	{
		InitializeComponent();
		this.Text = title;
		txtFind.Text = searchText;
		chkMatchCase.Checked = matchCase;
		chkMatchWholeWord.Checked = matchWholeWord;
		this.searchMethod = searchMethod;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void cmdClose_Click(object sender, EventArgs e)
	{
		this.Close();
	}

	private void cmdFind_Click(object sender, EventArgs e)
	{
		// An empty term is rejected here, so the delegate never receives an empty string. Focus
		// goes back to the box for retyping.
		if(txtFind.Text.Length == 0)
		{
			MessageBox.Show(this, "Enter a search term.", 
				Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			txtFind.Focus();
		}
		else
		{
			searchMethod(txtFind.Text, chkMatchCase.Checked, chkMatchWholeWord.Checked);
		}
	}

    private void InitializeComponent()
	{
		label1 = new System.Windows.Forms.Label();
		txtFind = new System.Windows.Forms.TextBox();
		cmdFind = new System.Windows.Forms.Button();
		cmdClose = new System.Windows.Forms.Button();
		chkMatchCase = new System.Windows.Forms.CheckBox();
		chkMatchWholeWord = new System.Windows.Forms.CheckBox();
		SuspendLayout();
		// 
		// label1
		// 
		label1.Location = new System.Drawing.Point(8, 12);
		label1.Name = "label1";
		label1.Size = new System.Drawing.Size(40, 16);
		label1.TabIndex = 0;
		label1.Text = "Find:";
		// 
		// txtFind
		// 
		txtFind.Location = new System.Drawing.Point(52, 8);
		txtFind.Name = "txtFind";
		txtFind.Size = new System.Drawing.Size(264, 20);
		txtFind.TabIndex = 1;
		// 
		// cmdFind
		// 
		cmdFind.Location = new System.Drawing.Point(324, 8);
		cmdFind.Name = "cmdFind";
		cmdFind.Size = new System.Drawing.Size(75, 24);
		cmdFind.TabIndex = 2;
		cmdFind.Text = "&Find Next";
		cmdFind.Click += new System.EventHandler(this.cmdFind_Click);
		// 
		// cmdClose
		// 
		cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cmdClose.Location = new System.Drawing.Point(324, 36);
		cmdClose.Name = "cmdClose";
		cmdClose.Size = new System.Drawing.Size(75, 24);
		cmdClose.TabIndex = 3;
		cmdClose.Text = "Close";
		cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
		// 
		// chkMatchCase
		// 
		chkMatchCase.Location = new System.Drawing.Point(52, 36);
		chkMatchCase.Name = "chkMatchCase";
		chkMatchCase.Size = new System.Drawing.Size(104, 16);
		chkMatchCase.TabIndex = 4;
		chkMatchCase.Text = "Match &case";
		// 
		// chkMatchWholeWord
		// 
		chkMatchWholeWord.Location = new System.Drawing.Point(160, 36);
		chkMatchWholeWord.Name = "chkMatchWholeWord";
		chkMatchWholeWord.Size = new System.Drawing.Size(132, 16);
		chkMatchWholeWord.TabIndex = 5;
		chkMatchWholeWord.Text = "Match &whole word";
		// 
		// frmFind
		// 
		AcceptButton = cmdFind;
		AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		CancelButton = cmdClose;
		ClientSize = new System.Drawing.Size(406, 68);
		Controls.Add(chkMatchWholeWord);
		Controls.Add(chkMatchCase);
		Controls.Add(cmdClose);
		Controls.Add(cmdFind);
		Controls.Add(txtFind);
		Controls.Add(label1);
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		Name = "frmFind";
		ShowInTaskbar = false;
		StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		Text = "Find";
		ResumeLayout(false);
		PerformLayout();
	}
	
	private SearchMethodDelegate searchMethod;
	
	private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox txtFind;
    private System.Windows.Forms.Button cmdFind;
    private System.Windows.Forms.Button cmdClose;
    private System.Windows.Forms.CheckBox chkMatchCase;
    private System.Windows.Forms.CheckBox chkMatchWholeWord;
    private System.ComponentModel.Container components = null;
}
