/*
 * Scans a set of files for lines that contain a note, warning or to-do prefix and lists each hit
 * with its file, its 1-based line number and its trimmed text. The scan runs in the constructor,
 * which then shows the list modally; with no hits it shows only a message box, so the form never
 * opens empty. The Output to File button writes every listed item to a text file as a labelled
 * block.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

#endregion

namespace CPlusPlusToJavaConverter
{
    internal class frmNotesAndWarnings : Form
    {
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ListView lsvMessages;
        private Button cmdOutputToFile;
        private Button cmdClose;
        private Container components;

        internal frmNotesAndWarnings(Form owner, List<string> SourceFilesList)
        {
            InitializeComponent();
            for (int intCounter = 0; intCounter < SourceFilesList.Count; intCounter++)
            {
                string strValue;
                Utilities.ReadSourceText(SourceFilesList[intCounter], out strValue);
                // Each line is checked for all three WarningHelper prefixes anywhere in the line,
                // not only at its start.
                string[] arrOutput = Constants.SplitLines(strValue);
                for (int intCounter2 = 0; intCounter2 < arrOutput.Length; intCounter2++)
                {
                    if ((arrOutput[intCounter2].IndexOf(WarningHelper.NotePrefix) > -1) | (arrOutput[intCounter2].IndexOf(WarningHelper.WarningPrefix) > -1) | (arrOutput[intCounter2].IndexOf(WarningHelper.ToDoPrefix) > -1))
                    {
                        ListViewItem objListViewItem = new ListViewItem(SourceFilesList[intCounter]);
                        // The line number is 1-based, so the first line is reported as 1; the
                        // ListView sorts ascending by item text, which is the file path, so hits
                        // are grouped by file.
                        objListViewItem.SubItems.Add((intCounter2 + 1).ToString());
                        objListViewItem.SubItems.Add(arrOutput[intCounter2].TrimEnd('\r').Trim());
                        lsvMessages.Items.Add(objListViewItem);
                    }
                }
            }
            // The dialog is shown only when at least one hit was found; otherwise a message box
            // goes to the owner and the form stays hidden.
            if (lsvMessages.Items.Count > 0)
                ShowDialog(owner);
            else
                MessageBox.Show(owner, "There are no remaining notes, warnings, or todo tasks for this item.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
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
            this.lsvMessages = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.cmdOutputToFile = new System.Windows.Forms.Button();
            this.cmdClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lsvMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lsvMessages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lsvMessages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lsvMessages.Location = new System.Drawing.Point(8, 8);
            this.lsvMessages.MultiSelect = false;
            this.lsvMessages.Name = "lsvMessages";
            this.lsvMessages.Size = new System.Drawing.Size(680, 344);
            this.lsvMessages.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lsvMessages.TabIndex = 0;
            this.lsvMessages.UseCompatibleStateImageBehavior = false;
            this.lsvMessages.View = System.Windows.Forms.View.Details;
            this.columnHeader1.Text = "File";
            this.columnHeader1.Width = 325;
            this.columnHeader2.Text = "Line Number";
            this.columnHeader2.Width = 80;
            this.columnHeader3.Text = "Comment";
            this.columnHeader3.Width = 325;
            this.cmdOutputToFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOutputToFile.Location = new System.Drawing.Point(512, 360);
            this.cmdOutputToFile.Name = "cmdOutputToFile";
            this.cmdOutputToFile.Size = new System.Drawing.Size(84, 23);
            this.cmdOutputToFile.TabIndex = 32;
            this.cmdOutputToFile.Text = "&Output to File";
            this.cmdOutputToFile.Click += new EventHandler(this.cmdOutputToFile_Click);
            this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose.Location = new System.Drawing.Point(604, 360);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(84, 23);
            this.cmdClose.TabIndex = 33;
            this.cmdClose.Text = "Close";
            this.cmdClose.Click += new EventHandler(this.cmdClose_Click);
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cmdClose;
            this.ClientSize = new System.Drawing.Size(696, 390);
            this.Controls.Add(this.cmdOutputToFile);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.lsvMessages);
            this.MinimizeBox = false;
            this.Name = "frmNotesAndWarnings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Notes, Warnings, & ToDo Tasks";
            this.ResumeLayout(false);
        }
        #endregion
        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void cmdOutputToFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog frm = new SaveFileDialog();
            frm.DefaultExt = ".txt";
            frm.Title = "Save Conversion Messages";
            frm.Filter = "Log Files (*.txt)|*.txt|All Files (*.*)|*.*";
            frm.RestoreDirectory = true;
            frm.AddExtension = true;
            frm.OverwritePrompt = true;
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                string strPath = frm.FileName;
                string strOutput = "";
                // The column header texts serve as labels, so an item a.java, 12, with its comment
                // is written as "File: a.java", "Line Number: 12" and "Comment: ...", each ending
                // in CRLF, followed by a dashed separator line.
                string strFile = lsvMessages.Columns[0].Text;
                string strLine = lsvMessages.Columns[1].Text;
                string strComment = lsvMessages.Columns[2].Text;
                foreach (ListViewItem objListViewItem in lsvMessages.Items)
                    strOutput += strFile + ": " + objListViewItem.SubItems[0].Text + "\r\n" + strLine + ": " + objListViewItem.SubItems[1].Text + "\r\n" + strComment + ": " + objListViewItem.SubItems[2].Text + "\r\n" + "--------------------------------------------------------------------------------------" + "\r\n";
                // Encoding.Default is used, and its actual code page depends on the platform and
                // the runtime.
                Utilities.WriteTheFile(strPath, strOutput, Encoding.Default);
            }
        }
    }
}
