/*
 * Shows an original code file and its converted counterpart side by side in two read-only rich
 * text boxes, each with its own file list and its own find state. The constructor fills both combo
 * boxes from the given path lists and then opens the form modally, so it returns only once the
 * user closes the form. Choosing a file reads it and passes the text to Conversion.FormatCode,
 * together with that side's variable dictionary, stripped lines, full file name and flag. Each
 * pane's context menu opens a FindForm whose callback runs the search and stores the term for Find
 * Again.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace CPlusPlusToJavaConverter
{
    internal class frmCompare : Form
    {
        /// <summary>
        /// Paths are kept in the same order as the combo box items, so a combo index selects the
        /// file to read; the constructor replaces these empty lists with the caller's lists.
        /// </summary>
        private List<string> m_arrSourceFiles = new List<string>();
        private List<string> m_arrTargetFiles = new List<string>();
        /// <summary>
        /// Passed unchanged to Conversion.FormatCode for the matching pane: the original dictionary
        /// with the source pane and the converted dictionary with the target pane.
        /// </summary>
        private Dictionary<string, string> m_dicVariablesOriginal;
        private Dictionary<string, string> m_dicVariablesConverted;
        private List<string> m_strippedSource;
        private List<string> m_strippedTarget;

        private string m_strFullSourceFileName;
        private string m_strFullTargetFileName;
        /// <summary>
        /// Last search term and options for each pane, reused by Find Again and used to prefill the
        /// find dialog; while the term is empty, Find Again stays disabled.
        /// </summary>
        private string SearchTargetString = "";
        private string SearchSourceString = "";
        private bool Source_IsMatchCase = false;
        private bool Source_IsWholeWord = false;
        private bool Target_IsMatchCase = false;
        private bool Target_IsWholeWord = false;
        private Panel panel1;
        private Label lblOriginalFiles;
        private ComboBox cboOriginalFiles;
        private Splitter splitter1;
        private RichTextBox txtOriginal;
        private RichTextBox txtConverted;
        private IContainer components;
        private Label label2;
        private Label lblConverted;
        private ContextMenuStrip ctxSourceMenu;
        private ToolStripMenuItem mnuSourceFind;
        private ToolStripMenuItem mnuSourceFindAgain;
        private ContextMenuStrip ctxTargetMenu;
        private ToolStripMenuItem mnuTargetFind;
        private ToolStripMenuItem mnuTargetFindAgain;
        private Label lblConvertedFiles;
        private ComboBox cboConvertedFiles;
        private Splitter splVertical;
        /// <summary>
        /// Only the original pane passes m_blnMergeTryCatch to FormatCode, and only the converted
        /// pane passes m_blnSlashStarComments.
        /// </summary>
        private bool m_blnMergeTryCatch;
        private bool m_blnSlashStarComments;

        /// <summary>
        /// The Find items start disabled because neither box holds text until a file is picked from
        /// its combo box; ShowDialog runs last, so every field is set before any handler can fire.
        /// </summary>
        internal frmCompare(Form owner, List<string> arrSourceFiles, List<string> arrTargetFiles, Dictionary<string, string> dicVariablesOriginal,
            Dictionary<string, string> dicVariablesConverted, string strSourceFullFileName, string strTargetFullFileName,
            List<string> strippedSource, List<string> strippedTarget, bool blnMergeTryCatch, bool blnSlashStarComments)
        {
            InitializeComponent();
            m_arrSourceFiles = arrSourceFiles;
            m_arrTargetFiles = arrTargetFiles;
            m_blnMergeTryCatch = blnMergeTryCatch;
            m_blnSlashStarComments = blnSlashStarComments;
            Text = Application.ProductName + " - " + Text;
            m_strFullSourceFileName = strSourceFullFileName;
            m_strFullTargetFileName = strTargetFullFileName;
            m_strippedSource = strippedSource;
            m_strippedTarget = strippedTarget;
            // Items are added in list order, which keeps combo index i aligned with
            // arrSourceFiles[i].
            for (int intCounter = 0; intCounter < arrSourceFiles.Count; intCounter++)
                cboOriginalFiles.Items.Add(arrSourceFiles[intCounter]);
            for (int intCounter = 0; intCounter < arrTargetFiles.Count; intCounter++)
                cboConvertedFiles.Items.Add(arrTargetFiles[intCounter]);
            m_dicVariablesOriginal = dicVariablesOriginal;
            m_dicVariablesConverted = dicVariablesConverted;
            mnuSourceFind.Enabled = false;
            mnuSourceFindAgain.Enabled = false;
            mnuTargetFind.Enabled = false;
            mnuTargetFindAgain.Enabled = false;
            // This call blocks until the form closes, so creating the form finishes only after the
            // comparison has been dismissed.
            ShowDialog(owner);
        }

        protected override void Dispose(bool blnDisposing)
        {
            if (blnDisposing && components != null)
                components.Dispose();
            base.Dispose(blnDisposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Both code boxes are read-only with HideSelection off, so the text that Find selects
        /// stays highlighted while the find dialog has focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCompare));
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblConvertedFiles = new System.Windows.Forms.Label();
            this.cboConvertedFiles = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblConverted = new System.Windows.Forms.Label();
            this.lblOriginalFiles = new System.Windows.Forms.Label();
            this.cboOriginalFiles = new System.Windows.Forms.ComboBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.txtOriginal = new System.Windows.Forms.RichTextBox();
            this.ctxSourceMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSourceFind = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSourceFindAgain = new System.Windows.Forms.ToolStripMenuItem();
            this.splVertical = new System.Windows.Forms.Splitter();
            this.txtConverted = new System.Windows.Forms.RichTextBox();
            this.ctxTargetMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuTargetFind = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTargetFindAgain = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.ctxSourceMenu.SuspendLayout();
            this.ctxTargetMenu.SuspendLayout();
            this.SuspendLayout();
            this.panel1.Controls.Add(this.lblConvertedFiles);
            this.panel1.Controls.Add(this.cboConvertedFiles);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.lblConverted);
            this.panel1.Controls.Add(this.lblOriginalFiles);
            this.panel1.Controls.Add(this.cboOriginalFiles);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(716, 52);
            this.panel1.TabIndex = 42;
            this.lblConvertedFiles.Location = new System.Drawing.Point(364, 13);
            this.lblConvertedFiles.Name = "lblConvertedFiles";
            this.lblConvertedFiles.Size = new System.Drawing.Size(92, 16);
            this.lblConvertedFiles.TabIndex = 47;
            this.lblConvertedFiles.Text = "Converted files:";
            this.cboConvertedFiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboConvertedFiles.DropDownWidth = 600;
            this.cboConvertedFiles.Location = new System.Drawing.Point(463, 9);
            this.cboConvertedFiles.Name = "cboConvertedFiles";
            this.cboConvertedFiles.Size = new System.Drawing.Size(241, 21);
            this.cboConvertedFiles.TabIndex = 46;
            this.cboConvertedFiles.SelectedIndexChanged += new EventHandler(this.cboConvertedFiles_SelectedIndexChanged);
            this.label2.Location = new System.Drawing.Point(8, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 16);
            this.label2.TabIndex = 44;
            this.label2.Text = "Original code:";
            this.lblConverted.Location = new System.Drawing.Point(364, 36);
            this.lblConverted.Name = "lblConverted";
            this.lblConverted.Size = new System.Drawing.Size(112, 16);
            this.lblConverted.TabIndex = 45;
            this.lblConverted.Text = "Converted code:";
            this.lblOriginalFiles.Location = new System.Drawing.Point(8, 13);
            this.lblOriginalFiles.Name = "lblOriginalFiles";
            this.lblOriginalFiles.Size = new System.Drawing.Size(80, 16);
            this.lblOriginalFiles.TabIndex = 43;
            this.lblOriginalFiles.Text = "Original files:";
            this.cboOriginalFiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOriginalFiles.DropDownWidth = 600;
            this.cboOriginalFiles.Location = new System.Drawing.Point(106, 9);
            this.cboOriginalFiles.Name = "cboOriginalFiles";
            this.cboOriginalFiles.Size = new System.Drawing.Size(241, 21);
            this.cboOriginalFiles.TabIndex = 42;
            this.cboOriginalFiles.SelectedIndexChanged += new EventHandler(this.cboOriginalFiles_SelectedIndexChanged);
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(0, 52);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(716, 3);
            this.splitter1.TabIndex = 44;
            this.splitter1.TabStop = false;
            this.txtOriginal.BackColor = System.Drawing.Color.White;
            this.txtOriginal.ContextMenuStrip = this.ctxSourceMenu;
            this.txtOriginal.DetectUrls = false;
            this.txtOriginal.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtOriginal.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtOriginal.HideSelection = false;
            this.txtOriginal.Location = new System.Drawing.Point(0, 55);
            this.txtOriginal.MaxLength = 2000000;
            this.txtOriginal.Name = "txtOriginal";
            this.txtOriginal.ReadOnly = true;
            this.txtOriginal.Size = new System.Drawing.Size(356, 391);
            this.txtOriginal.TabIndex = 45;
            this.txtOriginal.Text = "";
            this.txtOriginal.WordWrap = false;
            this.ctxSourceMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSourceFind,
            this.mnuSourceFindAgain});
            this.ctxSourceMenu.Name = "ctxSourceMenu";
            this.ctxSourceMenu.Size = new System.Drawing.Size(151, 48);
            this.mnuSourceFind.Name = "mnuSourceFind";
            this.mnuSourceFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
            this.mnuSourceFind.Size = new System.Drawing.Size(150, 22);
            this.mnuSourceFind.Text = "&Find...";
            this.mnuSourceFind.Click += new EventHandler(this.mnuSourceFind_Click);
            this.mnuSourceFindAgain.Name = "mnuSourceFindAgain";
            this.mnuSourceFindAgain.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.mnuSourceFindAgain.Size = new System.Drawing.Size(150, 22);
            this.mnuSourceFindAgain.Text = "Find Again";
            this.mnuSourceFindAgain.Click += new EventHandler(this.mnuSourceFindAgain_Click);
            this.splVertical.Location = new System.Drawing.Point(356, 55);
            this.splVertical.Name = "splVertical";
            this.splVertical.Size = new System.Drawing.Size(3, 391);
            this.splVertical.TabIndex = 46;
            this.splVertical.TabStop = false;
            this.splVertical.SplitterMoved += new SplitterEventHandler(this.splVertical_SplitterMoved);
            this.txtConverted.BackColor = System.Drawing.Color.White;
            this.txtConverted.ContextMenuStrip = this.ctxTargetMenu;
            this.txtConverted.DetectUrls = false;
            this.txtConverted.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtConverted.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtConverted.HideSelection = false;
            this.txtConverted.Location = new System.Drawing.Point(359, 55);
            this.txtConverted.MaxLength = 2000000;
            this.txtConverted.Name = "txtConverted";
            this.txtConverted.ReadOnly = true;
            this.txtConverted.Size = new System.Drawing.Size(357, 391);
            this.txtConverted.TabIndex = 47;
            this.txtConverted.Text = "";
            this.txtConverted.WordWrap = false;
            this.ctxTargetMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuTargetFind,
            this.mnuTargetFindAgain});
            this.ctxTargetMenu.Name = "ctxTargetMenu";
            this.ctxTargetMenu.Size = new System.Drawing.Size(151, 48);
            this.mnuTargetFind.Name = "mnuTargetFind";
            this.mnuTargetFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
            this.mnuTargetFind.Size = new System.Drawing.Size(150, 22);
            this.mnuTargetFind.Text = "&Find...";
            this.mnuTargetFind.Click += new EventHandler(this.mnuTargetFind_Click);
            this.mnuTargetFindAgain.Name = "mnuTargetFindAgain";
            this.mnuTargetFindAgain.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.mnuTargetFindAgain.Size = new System.Drawing.Size(150, 22);
            this.mnuTargetFindAgain.Text = "Find Again";
            this.mnuTargetFindAgain.Click += new EventHandler(this.mnuTargetFindAgain_Click);
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(716, 446);
            this.Controls.Add(this.txtConverted);
            this.Controls.Add(this.splVertical);
            this.Controls.Add(this.txtOriginal);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "frmCompare";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Compare Code Files";
            this.Resize += new EventHandler(this.frmCompare_Resize);
            this.panel1.ResumeLayout(false);
            this.ctxSourceMenu.ResumeLayout(false);
            this.ctxTargetMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        private void cboOriginalFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The thread culture is switched for the read and the format and restored in finally,
            // so an exception from either step still resets it.
            MainForm.SetThreadCulture();
            try
            {
                string strValue;
                // SelectedIndex indexes m_arrSourceFiles directly and relies on the item order set
                // in the constructor.
                Utilities.ReadSourceText(m_arrSourceFiles[cboOriginalFiles.SelectedIndex], out strValue);
                Conversion.FormatCode(txtOriginal, strValue, m_dicVariablesOriginal, m_strippedSource, m_strFullSourceFileName, m_blnMergeTryCatch);
                mnuSourceFind.Enabled = true;
                // Find Again is enabled only after a term has been searched in this pane.
                mnuSourceFindAgain.Enabled = (SearchSourceString.Length > 0);
            }
            finally
            {
                MainForm.ResetThreadCulture();
            }
        }
        private void cboConvertedFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            MainForm.SetThreadCulture();
            try
            {
                string strValue;
                Utilities.ReadSourceText(m_arrTargetFiles[cboConvertedFiles.SelectedIndex], out strValue);
                Conversion.FormatCode(txtConverted, strValue, m_dicVariablesConverted, m_strippedTarget, m_strFullTargetFileName, m_blnSlashStarComments);
                mnuTargetFind.Enabled = true;
                mnuTargetFindAgain.Enabled = (SearchTargetString.Length > 0);
            }
            finally
            {
                MainForm.ResetThreadCulture();
            }
        }
        private void frmCompare_Resize(object sender, EventArgs e)
        {
            // Width is the outer form width, so the original pane gets half of it (800 gives 400),
            // and the converted pane fills what remains.
            txtOriginal.Width = Width / 2;
            SetLabelAndComboSizes();
        }
        private void splVertical_SplitterMoved(object sender, SplitterEventArgs e)
        {
            SetLabelAndComboSizes();
        }
        private void SetLabelAndComboSizes()
        {
            // Keeps the combo inside the left pane: with txtOriginal 400 wide and the 80-pixel
            // label, the combo becomes 400 - 80 - 40 = 280.
            cboOriginalFiles.Width = (txtOriginal.Width - lblOriginalFiles.Width) - 40;
            // The right-hand labels follow the splitter, 8 pixels to its right, and the converted
            // combo sits 5 pixels past its 92-pixel label, with its width shrinking along with
            // txtConverted.
            lblConverted.Left = splVertical.Left + 8;
            lblConvertedFiles.Left = lblConverted.Left;
            cboConvertedFiles.Left = lblConvertedFiles.Left + lblConvertedFiles.Width + 5;
            cboConvertedFiles.Width = txtConverted.Width - lblConvertedFiles.Width - 20;
        }
        /// <summary>
        /// Stores the term and options first so that Find Again and the next FindForm reuse them,
        /// then maps the two booleans to RichTextBoxFinds flags.
        /// </summary>
        internal void RemoteSearch(string strSearchTerm, bool blnMatchCase, bool blnWholeWord)
        {
            SearchTargetString = strSearchTerm;
            Target_IsMatchCase = blnMatchCase;
            Target_IsWholeWord = blnWholeWord;
            RichTextBoxFinds objFlag;
            if ((blnMatchCase) && (blnWholeWord))
                objFlag = RichTextBoxFinds.MatchCase | RichTextBoxFinds.WholeWord;
            else if (blnMatchCase)
                objFlag = RichTextBoxFinds.MatchCase;
            else if (blnWholeWord)
                objFlag = RichTextBoxFinds.WholeWord;
            else
                objFlag = RichTextBoxFinds.None;
            // The search begins one character past the selection start, so a repeat search skips
            // the match that Find selected last time; with the caret on the last character (start
            // 9 in a 10-character text), this step is skipped.
            int iFindValue = -1;
            if (txtConverted.SelectionStart + 1 < txtConverted.Text.Length)
                iFindValue = txtConverted.Find(strSearchTerm, txtConverted.SelectionStart + 1, objFlag);
            // If nothing is found after the caret, the search wraps to the start; only if that
            // also returns -1 is the user told the term is missing.
            if (iFindValue == -1)
            {
                iFindValue = txtConverted.Find(strSearchTerm, 0, objFlag);
                if (iFindValue == -1)
                    MessageBox.Show(this, "The term \"" + strSearchTerm + "\" was not found.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            mnuTargetFindAgain.Enabled = (SearchTargetString.Length > 0);
        }
        private void mnuTargetFind_Click(object sender, EventArgs e)
        {
            ShowTargetSearchResults();
        }
        private void ShowTargetSearchResults()
        {
            // The dialog gets the last term and options and RemoteSearch as its callback;
            // ShowDialog keeps this form inactive until the dialog closes.
            FindForm frmSearch = new FindForm("Find in Converted Code", SearchTargetString, Target_IsMatchCase, Target_IsWholeWord, new SearchMethodDelegate(this.RemoteSearch));
            frmSearch.ShowDialog(this);
        }
        private void mnuTargetFindAgain_Click(object sender, EventArgs e)
        {
            // Repeats the stored search, which continues from the current selection and wraps as
            // RemoteSearch does.
            if (SearchTargetString.Length > 0)
                RemoteSearch(SearchTargetString, Target_IsMatchCase, Target_IsWholeWord);
        }
        /// <summary>
        /// Follows the same steps as RemoteSearch, but on txtOriginal and the Source_ search state.
        /// </summary>
        internal void SourceSearch(string strSearchTerm, bool blnMatchCase, bool blnWholeWord)
        {
            SearchSourceString = strSearchTerm;
            Source_IsMatchCase = blnMatchCase;
            Source_IsWholeWord = blnWholeWord;
            RichTextBoxFinds objFlag;
            if ((blnMatchCase) && (blnWholeWord))
                objFlag = RichTextBoxFinds.MatchCase | RichTextBoxFinds.WholeWord;
            else if (blnMatchCase)
                objFlag = RichTextBoxFinds.MatchCase;
            else if (blnWholeWord)
                objFlag = RichTextBoxFinds.WholeWord;
            else
                objFlag = RichTextBoxFinds.None;
            int iFindValue = -1;
            if (txtOriginal.SelectionStart + 1 < txtOriginal.Text.Length)
                iFindValue = txtOriginal.Find(strSearchTerm, txtOriginal.SelectionStart + 1, objFlag);
            if (iFindValue == -1)
            {
                iFindValue = txtOriginal.Find(strSearchTerm, 0, objFlag);
                if (iFindValue == -1)
                    MessageBox.Show(this, "The term \"" + strSearchTerm + "\" was not found.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            mnuSourceFindAgain.Enabled = (SearchSourceString.Length > 0);
        }
        private void mnuSourceFind_Click(object sender, EventArgs e)
        {
            ShowSearchResults();
        }
        private void ShowSearchResults()
        {
            // Opens the find dialog for the original pane, with SourceSearch as its callback.
            FindForm frmSearch = new FindForm("Find in Original Code", SearchSourceString, Source_IsMatchCase, Source_IsWholeWord, new SearchMethodDelegate(this.SourceSearch));
            frmSearch.ShowDialog(this);
        }
        private void mnuSourceFindAgain_Click(object sender, EventArgs e)
        {
            if (SearchSourceString.Length > 0)
                SourceSearch(SearchSourceString, Source_IsMatchCase, Source_IsWholeWord);
        }
    }
}
