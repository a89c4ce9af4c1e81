/*
 * Holds two option controls. ctlHeaderFileOptions loads the header-file settings into radio
 * buttons when it is built, keeps an include-folder grid through UControl, and writes everything
 * back in SaveHeaderFileOptions. Its Copy and Paste buttons share copiedFolders across clicks.
 * ctlHistoryList fills a list view from FolderHistory and acts on the selected entries through a
 * context menu. Every one of its handlers does nothing until InitializeControl has supplied the
 * main form, the converter control and the sorter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

internal class ctlHeaderFileOptions : UserControl
{

	/// <summary>
	/// Passed to UControl.SelectFolder; it stays null until SetOwnerForm is called.
	/// </summary>
	private Form ownerForm;
	private GroupBox groupBox3;
	private RadioButton optEmbedAllHeaderFilesExceptAngleBrackets;
	private RadioButton optEmbedAllHeaderFiles;
	private RadioButton optEmbedOnlyHeaderFilesWithSameName;
	private GroupBox groupBox4;
	private RadioButton optOmitFromConversion;
	private RadioButton optPromptForLocation;
	private Label lblAdditionalIncludeFolders;
	private DataGridView grdIncludeFolders;
	private Button cmdDeleteIncludeFolder;
	private Button cmdAddIncludeFolder;
	private Button cmdCopyIncludeFolder;
	private Button cmdPasteIncludeFolder;
	private IContainer components;
	/// <summary>
	/// Folder texts taken by Copy, kept in grid order; they persist between clicks so one copy can
	/// be pasted several times, and the count decides whether Paste is enabled.
	/// </summary>
	private List<string> copiedFolders = new List<string>();
	public ctlHeaderFileOptions()
	{
		InitializeComponent();
		if (Settings.PromptForHeaderFiles) {
			optPromptForLocation.Checked = true;
		} else {
			optOmitFromConversion.Checked = true;
		}
		// The angle-bracket option is tested first, so it wins if both settings are true; with
		// neither set, the same-name option is chosen.
		if (Settings.EmbedAllNonAngleBracketHeaderFiles) {
			optEmbedAllHeaderFilesExceptAngleBrackets.Checked = true;
		} else if (Settings.EmbedAllHeaderFiles) {
			optEmbedAllHeaderFiles.Checked = true;
		} else {
			optEmbedOnlyHeaderFilesWithSameName.Checked = true;
		}
		UControl.ShowMultilineTextBoxMemberList(grdIncludeFolders);
		UpdateButtons();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.groupBox3 = new GroupBox();
		this.optEmbedAllHeaderFilesExceptAngleBrackets = new RadioButton();
		this.optEmbedAllHeaderFiles = new RadioButton();
		this.optEmbedOnlyHeaderFilesWithSameName = new RadioButton();
		this.groupBox4 = new GroupBox();
		this.optOmitFromConversion = new RadioButton();
		this.optPromptForLocation = new RadioButton();
		this.lblAdditionalIncludeFolders = new Label();
		this.grdIncludeFolders = new DataGridView();
		this.cmdDeleteIncludeFolder = new Button();
		this.cmdAddIncludeFolder = new Button();
		this.cmdCopyIncludeFolder = new Button();

		this.cmdPasteIncludeFolder = new Button();
		this.groupBox3.SuspendLayout();
		this.groupBox4.SuspendLayout();
		((ISupportInitialize)this.grdIncludeFolders).BeginInit();
		this.SuspendLayout();

		this.groupBox3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.groupBox3.Controls.Add(this.optEmbedAllHeaderFilesExceptAngleBrackets);
		this.groupBox3.Controls.Add(this.optEmbedAllHeaderFiles);
		this.groupBox3.Controls.Add(this.optEmbedOnlyHeaderFilesWithSameName);
		this.groupBox3.Location = new Point(3, 147);
		this.groupBox3.Name = "groupBox3";
		this.groupBox3.Size = new Size(331, 84);
		this.groupBox3.TabIndex = 6;
		this.groupBox3.TabStop = false;
		this.groupBox3.Text = "Embedding of Header Files in the Conversion Output";

		this.optEmbedAllHeaderFilesExceptAngleBrackets.Location = new Point(9, 16);
		this.optEmbedAllHeaderFilesExceptAngleBrackets.Name = "optEmbedAllHeaderFilesExceptAngleBrackets";
		this.optEmbedAllHeaderFilesExceptAngleBrackets.Size = new Size(316, 24);
		this.optEmbedAllHeaderFilesExceptAngleBrackets.TabIndex = 0;
		this.optEmbedAllHeaderFilesExceptAngleBrackets.Text = "Embed all header files, except specified in angle brackets";

		this.optEmbedAllHeaderFiles.Location = new Point(9, 36);
		this.optEmbedAllHeaderFiles.Name = "optEmbedAllHeaderFiles";
		this.optEmbedAllHeaderFiles.Size = new Size(193, 24);
		this.optEmbedAllHeaderFiles.TabIndex = 1;
		this.optEmbedAllHeaderFiles.Text = "Embed all header files";

		this.optEmbedOnlyHeaderFilesWithSameName.Location = new Point(9, 56);
		this.optEmbedOnlyHeaderFilesWithSameName.Name = "optEmbedOnlyHeaderFilesWithSameName";
		this.optEmbedOnlyHeaderFilesWithSameName.Size = new Size(316, 24);
		this.optEmbedOnlyHeaderFilesWithSameName.TabIndex = 2;
		this.optEmbedOnlyHeaderFilesWithSameName.Text = "Embed only header files with same name as the .cpp file";

		this.groupBox4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.groupBox4.Controls.Add(this.optOmitFromConversion);
		this.groupBox4.Controls.Add(this.optPromptForLocation);
		this.groupBox4.Location = new Point(345, 147);
		this.groupBox4.Name = "groupBox4";
		this.groupBox4.Size = new Size(251, 63);
		this.groupBox4.TabIndex = 7;
		this.groupBox4.TabStop = false;
		this.groupBox4.Text = "Header Files Missing from Converted Folder";

		this.optOmitFromConversion.Location = new Point(9, 36);
		this.optOmitFromConversion.Name = "optOmitFromConversion";
		this.optOmitFromConversion.Size = new Size(227, 24);
		this.optOmitFromConversion.TabIndex = 1;
		this.optOmitFromConversion.Text = "Omit from conversion";

		this.optPromptForLocation.Location = new Point(9, 16);
		this.optPromptForLocation.Name = "optPromptForLocation";
		this.optPromptForLocation.Size = new Size(227, 24);
		this.optPromptForLocation.TabIndex = 0;
		this.optPromptForLocation.Text = "Prompt for location";

		this.lblAdditionalIncludeFolders.Location = new Point(3, 3);
		this.lblAdditionalIncludeFolders.Name = "lblAdditionalIncludeFolders";
		this.lblAdditionalIncludeFolders.Size = new Size(306, 18);
		this.lblAdditionalIncludeFolders.TabIndex = 0;
		this.lblAdditionalIncludeFolders.Text = "Additional C++ Include Folders:";

		this.grdIncludeFolders.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.grdIncludeFolders.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		this.grdIncludeFolders.Location = new Point(3, 24);
		this.grdIncludeFolders.Name = "grdIncludeFolders";
		this.grdIncludeFolders.RowHeadersVisible = false;
		this.grdIncludeFolders.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		this.grdIncludeFolders.Size = new Size(507, 106);
		this.grdIncludeFolders.TabIndex = 1;
		this.grdIncludeFolders.CellClick += new DataGridViewCellEventHandler(grdIncludeFolders_CellClick);

		this.cmdDeleteIncludeFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.cmdDeleteIncludeFolder.Location = new Point(516, 108);
		this.cmdDeleteIncludeFolder.Name = "cmdDeleteIncludeFolder";

		this.cmdDeleteIncludeFolder.Size = new Size(82, 23);
		this.cmdDeleteIncludeFolder.TabIndex = 5;
		this.cmdDeleteIncludeFolder.Tag = (object)"3";
		this.cmdDeleteIncludeFolder.Text = "&Delete";
		this.cmdDeleteIncludeFolder.Click += new EventHandler(cmdDeleteIncludeFolder_Click);

		this.cmdAddIncludeFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.cmdAddIncludeFolder.Location = new Point(516, 24);
		this.cmdAddIncludeFolder.Name = "cmdAddIncludeFolder";

		this.cmdAddIncludeFolder.Size = new Size(82, 23);
		this.cmdAddIncludeFolder.TabIndex = 2;
		this.cmdAddIncludeFolder.Tag = (object)"";
		this.cmdAddIncludeFolder.Text = "&Add";
		this.cmdAddIncludeFolder.Click += new EventHandler(cmdAddIncludeFolder_Click);

		this.cmdCopyIncludeFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.cmdCopyIncludeFolder.Location = new Point(516, 52);
		this.cmdCopyIncludeFolder.Name = "cmdCopyIncludeFolder";

		this.cmdCopyIncludeFolder.Size = new Size(82, 23);
		this.cmdCopyIncludeFolder.TabIndex = 3;
		this.cmdCopyIncludeFolder.Tag = (object)"3";
		this.cmdCopyIncludeFolder.Text = "&Copy";
		this.cmdCopyIncludeFolder.Click += new EventHandler(cmdCopyIncludeFolder_Click);

		this.cmdPasteIncludeFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.cmdPasteIncludeFolder.Location = new Point(516, 80);
		this.cmdPasteIncludeFolder.Name = "cmdPasteIncludeFolder";

		this.cmdPasteIncludeFolder.Size = new Size(82, 23);
		this.cmdPasteIncludeFolder.TabIndex = 4;
		this.cmdPasteIncludeFolder.Tag = (object)"3";
		this.cmdPasteIncludeFolder.Text = "&Paste";
		this.cmdPasteIncludeFolder.Click += new EventHandler(cmdPasteIncludeFolder_Click);

		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.cmdPasteIncludeFolder);
		this.Controls.Add(this.cmdCopyIncludeFolder);
		this.Controls.Add(this.groupBox3);
		this.Controls.Add(this.groupBox4);
		this.Controls.Add(this.lblAdditionalIncludeFolders);
		this.Controls.Add(this.grdIncludeFolders);
		this.Controls.Add(this.cmdDeleteIncludeFolder);
		this.Controls.Add(this.cmdAddIncludeFolder);
		this.Name = "ctlHeaderFileOptions";
		this.Size = new Size(600, 233);
		this.groupBox3.ResumeLayout(false);
		this.groupBox4.ResumeLayout(false);
		((ISupportInitialize)this.grdIncludeFolders).EndInit();
		this.ResumeLayout(false);

	}

	public void SetOwnerForm(Form form)
	{
		ownerForm = form;
	}

	/// <summary>
	/// The three embed buttons share one group, so at most one embed flag is saved as true; both
	/// false means only same-name files are embedded.
	/// </summary>
	public void SaveHeaderFileOptions()
	{
		Settings.PromptForHeaderFiles = optPromptForLocation.Checked;
		Settings.EmbedAllNonAngleBracketHeaderFiles = optEmbedAllHeaderFilesExceptAngleBrackets.Checked;
		Settings.EmbedAllHeaderFiles = optEmbedAllHeaderFiles.Checked;
		UControl.SaveMultilineTextBoxMemberList(grdIncludeFolders);
	}

	private void cmdAddIncludeFolder_Click(object sender, EventArgs e)
	{
		UControl.InsertUserMultilineTextBoxMemberRow(grdIncludeFolders);
		UpdateButtons();
	}

	/// <summary>
	/// Buttons are refreshed only when at least one selected row was removed.
	/// </summary>
	private void cmdDeleteIncludeFolder_Click(object sender, EventArgs e)
	{
		bool removed = false;
		foreach (DataGridViewRow row in grdIncludeFolders.SelectedRows) {
			grdIncludeFolders.Rows.Remove(row);
			removed = true;
		}
		if (removed) {
			UpdateButtons();
		}
	}

	/// <summary>
	/// Delete and Copy need a selected row, while Paste depends only on whether anything was
	/// copied.
	/// </summary>
	private void UpdateButtons()
	{
		if (grdIncludeFolders.SelectedRows.Count > 0) {
			cmdDeleteIncludeFolder.Enabled = true;
			cmdCopyIncludeFolder.Enabled = true;
		} else {
			cmdDeleteIncludeFolder.Enabled = false;
			cmdCopyIncludeFolder.Enabled = false;
		}
		cmdPasteIncludeFolder.Enabled = copiedFolders.Count > 0;
	}

	/// <summary>
	/// A click in column 0 opens a folder picker for that row; any click refreshes the buttons
	/// because the selection may have changed.
	/// </summary>
	private void grdIncludeFolders_CellClick(object sender, DataGridViewCellEventArgs e)
	{
		if (e.ColumnIndex == 0) {
			UControl.SelectFolder(grdIncludeFolders, e.RowIndex, ownerForm);
		}
		UpdateButtons();
	}

	/// <summary>
	/// SelectedRows is not in grid order, so this loop repeatedly takes the remaining row with the
	/// lowest index and copies its column 1 text. For example, selected rows 5, 1 and 3 are copied
	/// as 1, 3, 5. Starting lowestIndex at Rows.Count lets any real row index beat it.
	/// </summary>
	private void cmdCopyIncludeFolder_Click(object sender, EventArgs e)
	{
		copiedFolders.Clear();
		List<DataGridViewRow> rows = new List<DataGridViewRow>();
		foreach (DataGridViewRow row in grdIncludeFolders.SelectedRows) {
			rows.Add(row);
		}
		while (rows.Count > 0) {
			int lowestIndex = grdIncludeFolders.Rows.Count;
			DataGridViewRow lowestRow = null;
			foreach (DataGridViewRow candidate in rows) {
				if (candidate.Index < lowestIndex) {
					lowestIndex = candidate.Index;
					lowestRow = candidate;
				}
			}
			if (lowestRow != null) {
				rows.Remove(lowestRow);
				copiedFolders.Add(lowestRow.Cells[1].Value.ToString());
			}
		}
		cmdPasteIncludeFolder.Enabled = copiedFolders.Count > 0;
	}

	/// <summary>
	/// With one row selected at index 2 and two copied folders, the folders land at indexes 2 and 3
	/// in copied order and the old row moves to 4. With no selection they are appended with column
	/// 0 left null. With several rows selected, the user is asked to pick one.
	/// </summary>
	private void cmdPasteIncludeFolder_Click(object sender, EventArgs e)
	{
		if (grdIncludeFolders.SelectedRows.Count == 1) {
			int insertIndex = grdIncludeFolders.SelectedRows[0].Index;
			int offset = 0;
			foreach (string folder in copiedFolders) {
				grdIncludeFolders.Rows.Insert(insertIndex + offset, 1, folder);
				offset++;
			}
		} else if (grdIncludeFolders.SelectedRows.Count == 0) {
			foreach (string folder in copiedFolders) {
				grdIncludeFolders.Rows.Add(null, folder);
			}
		} else {
			MessageBox.Show(_g19._g37, "Select just one row to place the copied rows before.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}

internal class ctlHistoryList : UserControl
{

	/// <summary>
	/// Set by InitializeControl; while it is false, every handler returns at once, so none of them
	/// touches mainForm, converterControl or columnSorter.
	/// </summary>
	private bool initialized;
	private frmMain mainForm;
	private ListViewColumnSorter columnSorter;
	private ctlBrowseConvertProgress converterControl;
	private Label lblOriginalMessages;
	private Label lblConversionHistory;
	private ListView lsvHistory;
	private ColumnHeader colSource;
	private ColumnHeader colDestination;
	private ColumnHeader colDateConverted;
	private ColumnHeader colNotes;
	private ColumnHeader colWarnings;
	private ColumnHeader colTasks;
	private ContextMenuStrip contextMenuStrip1;
	private ToolStripMenuItem mnuLaunchProject;
	private ToolStripMenuItem mnuViewDestinationFolder;
	private ToolStripMenuItem mnuNotesWarningsAndTasks;
	private ToolStripMenuItem mnuDeleteFromList;
	private ToolStripMenuItem mnuClearEntireList;
	private IContainer components;
	public ctlHistoryList()
	{
		InitializeComponent();

	}

	/// <summary>
	/// The sorter is created before RefreshHistoryList because the fill uses it. Launch Project
	/// stays hidden, and the first two column titles are built from the language names in
	/// SettingsLanguagesAndKeywords.
	/// </summary>
	public void InitializeControl(frmMain main, ctlBrowseConvertProgress converter)
	{
		initialized = true;
		mainForm = main;
		converterControl = converter;
		columnSorter = new ListViewColumnSorter(lsvHistory);

		RefreshHistoryList();

		mnuLaunchProject.Visible = false;


		colSource.Text = "Original " + SettingsLanguagesAndKeywords.TargetLanguageName + " Source";
		colDestination.Text = "Converted " + SettingsLanguagesAndKeywords.LanguageName + " Results";

	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.lblOriginalMessages = new Label();
		this.lblConversionHistory = new Label();
		this.lsvHistory = new ListView();
		this.colSource = new ColumnHeader();
		this.colDestination = new ColumnHeader();
		this.colDateConverted = new ColumnHeader();
		this.colNotes = new ColumnHeader();
		this.colWarnings = new ColumnHeader();
		this.colTasks = new ColumnHeader();
		this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.mnuLaunchProject = new ToolStripMenuItem();
		this.mnuViewDestinationFolder = new ToolStripMenuItem();
		this.mnuNotesWarningsAndTasks = new ToolStripMenuItem();
		this.mnuDeleteFromList = new ToolStripMenuItem();
		this.mnuClearEntireList = new ToolStripMenuItem();
		this.contextMenuStrip1.SuspendLayout();
		this.SuspendLayout();

		this.lblOriginalMessages.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.lblOriginalMessages.ForeColor = SystemColors.ControlText;
		this.lblOriginalMessages.Location = new System.Drawing.Point(484, 3);
		this.lblOriginalMessages.Name = "lblOriginalMessages";
		this.lblOriginalMessages.Size = new System.Drawing.Size(238, 16);
		this.lblOriginalMessages.TabIndex = 17;
		this.lblOriginalMessages.Text = "Original conversion messages:";
		this.lblOriginalMessages.TextAlign = ContentAlignment.TopRight;

		this.lblConversionHistory.ForeColor = SystemColors.ControlText;
		this.lblConversionHistory.Location = new System.Drawing.Point(3, 3);
		this.lblConversionHistory.Name = "lblConversionHistory";
		this.lblConversionHistory.Size = new System.Drawing.Size(152, 16);
		this.lblConversionHistory.TabIndex = 16;
		this.lblConversionHistory.Text = "Conversion history:";

		this.lsvHistory.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.lsvHistory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colSource,
			this.colDestination,
			this.colDateConverted,
			this.colNotes,
			this.colWarnings,
			this.colTasks
		});
		this.lsvHistory.FullRowSelect = true;
		this.lsvHistory.Location = new System.Drawing.Point(3, 19);
		this.lsvHistory.Name = "lsvHistory";
		this.lsvHistory.Size = new System.Drawing.Size(719, 198);
		this.lsvHistory.Sorting = SortOrder.Ascending;
		this.lsvHistory.TabIndex = 18;
		this.lsvHistory.UseCompatibleStateImageBehavior = false;
		this.lsvHistory.View = View.Details;
		this.lsvHistory.ColumnClick += new ColumnClickEventHandler(lsvHistory_ColumnClick);
		this.lsvHistory.DoubleClick += new System.EventHandler(lsvHistory_DoubleClick);

		this.colSource.Text = "Source";
		this.colSource.Width = 200;

		this.colDestination.Text = "Destination";
		this.colDestination.Width = 200;

		this.colDateConverted.Text = "Date Converted";
		this.colDateConverted.Width = 90;

		this.colNotes.Text = "Notes";
		this.colNotes.Width = 66;

		this.colWarnings.Text = "Warnings";
		this.colWarnings.Width = 72;

		this.colTasks.Text = "To Do Tasks";
		this.colTasks.Width = 81;

		this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuLaunchProject,
			this.mnuViewDestinationFolder,
			this.mnuNotesWarningsAndTasks,
			this.mnuDeleteFromList,
			this.mnuClearEntireList
		});
		this.contextMenuStrip1.Name = "contextMenuStrip1";
		this.contextMenuStrip1.Size = new System.Drawing.Size(219, 136);
		this.contextMenuStrip1.Opening += new CancelEventHandler(contextMenuStrip1_Opening);

		this.mnuLaunchProject.Name = "mnuLaunchProject";
		this.mnuLaunchProject.Size = new System.Drawing.Size(218, 22);
		this.mnuLaunchProject.Text = "&Launch Project";
		this.mnuLaunchProject.Click += new System.EventHandler(mnuLaunchProject_Click);

		this.mnuViewDestinationFolder.Name = "mnuViewDestinationFolder";
		this.mnuViewDestinationFolder.Size = new System.Drawing.Size(218, 22);
		this.mnuViewDestinationFolder.Text = "&View Target Folder...";
		this.mnuViewDestinationFolder.Click += new System.EventHandler(mnuViewDestinationFolder_Click);

		this.mnuNotesWarningsAndTasks.Name = "mnuNotesWarningsAndTasks";
		this.mnuNotesWarningsAndTasks.Size = new System.Drawing.Size(218, 22);
		this.mnuNotesWarningsAndTasks.Text = "&Notes, Warnings, && Tasks...";
		this.mnuNotesWarningsAndTasks.Click += new System.EventHandler(mnuNotesWarningsAndTasks_Click);

		this.mnuDeleteFromList.Name = "mnuDeleteFromList";
		this.mnuDeleteFromList.Size = new System.Drawing.Size(218, 22);
		this.mnuDeleteFromList.Text = "&Remove from this List";
		this.mnuDeleteFromList.Click += new System.EventHandler(mnuDeleteFromList_Click);

		this.mnuClearEntireList.Name = "mnuClearEntireList";
		this.mnuClearEntireList.Size = new System.Drawing.Size(218, 22);
		this.mnuClearEntireList.Text = "&Clear Entire List";
		this.mnuClearEntireList.Click += new System.EventHandler(mnuClearEntireList_Click);

		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ContextMenuStrip = this.contextMenuStrip1;
		this.Controls.Add(this.lblOriginalMessages);
		this.Controls.Add(this.lblConversionHistory);
		this.Controls.Add(this.lsvHistory);
		this.Name = "ctlHistoryList";
		this.Size = new Size(725, 221);
		this.contextMenuStrip1.ResumeLayout(false);
		this.ResumeLayout(false);


	}

	public void RefreshHistoryList()
	{
		if (!IsInitialized) {
			return;
		}

		FolderHistory.FillHistoryList(lsvHistory, columnSorter);
	}

	/// <summary>
	/// Subitem 1 of the single selected entry holds the destination path, which is opened as a
	/// directory.
	/// </summary>
	private void mnuViewDestinationFolder_Click(object sender, EventArgs e)
	{
		if (!IsInitialized) {
			return;
		}
		if (lsvHistory.SelectedItems.Count == 1) {
			string destination = lsvHistory.SelectedItems[0].SubItems[1].Text;
			Utilities.OpenTheDirectory(destination);
		}
	}

	private void mnuNotesWarningsAndTasks_Click(object sender, EventArgs e)
	{
		if (!IsInitialized) {
			return;
		}
		if (lsvHistory.SelectedItems.Count == 1) {
			string destination = lsvHistory.SelectedItems[0].SubItems[1].Text;
			mainForm.toolbar_E_FolderErrors(destination);
		}
	}

	/// <summary>
	/// Each selected entry is removed by its source path in subitem 0, and then the list is rebuilt
	/// once.
	/// </summary>
	private void mnuDeleteFromList_Click(object sender, EventArgs e)
	{
		if (!IsInitialized) {
			return;
		}
		if (lsvHistory.SelectedItems.Count > 0) {
			foreach (ListViewItem item in lsvHistory.SelectedItems) {
				TorbeLio.DeleteHistoryItem(item.SubItems[0].Text);
			}
			RefreshHistoryList();
		}
	}

	/// <summary>
	/// Besides clearing the history, this resets the four remembered last-used folders to empty.
	/// </summary>
	private void mnuClearEntireList_Click(object sender, EventArgs e)
	{
		if (!IsInitialized) {
			return;
		}
		TorbeLio.ClearAllHistoryItems();
		FormSettings.LastImportCPPFileFolder = "";
		FormSettings.LastConvertFolder = "";
		FormSettings.LastHeaderFileFolder = "";
		FormSettings.LastAddIncludeFolder = "";
		RefreshHistoryList();
	}

	/// <summary>
	/// Sorts by the clicked column, records the column and direction in FolderHistory, then
	/// reshades the rows because their order changed.
	/// </summary>
	private void lsvHistory_ColumnClick(object sender, ColumnClickEventArgs e)
	{
		if (!IsInitialized) {
			return;
		}
		columnSorter.SortByColumn(e.Column, false, true);
		FolderHistory.HistorySortColumn = e.Column;
		FolderHistory.HistorySortDescending = columnSorter.Order == SortOrder.Descending;
		DorbevoCommonForConvertCPlusToJava.ShadeRows(lsvHistory);
	}

	/// <summary>
	/// Copies the entry's source (subitem 0) and destination (subitem 1) into the converter
	/// control's folder paths.
	/// </summary>
	private void lsvHistory_DoubleClick(object sender, EventArgs e)
	{
		if (!IsInitialized) {
			return;
		}
		if (lsvHistory.SelectedItems.Count == 1) {
			converterControl.SourceFolderPath = lsvHistory.SelectedItems[0].SubItems[0].Text;
			converterControl.TargetFolderPath = lsvHistory.SelectedItems[0].SubItems[1].Text;
		}
	}

	/// <summary>
	/// View and Notes need exactly one selected entry, Remove needs at least one, and Clear needs a
	/// non-empty list.
	/// </summary>
	private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
	{
		if (!IsInitialized) {
			return;
		}
		bool singleSelection = lsvHistory.SelectedItems.Count == 1;
		mnuViewDestinationFolder.Enabled = singleSelection;
		mnuNotesWarningsAndTasks.Enabled = singleSelection;
		mnuClearEntireList.Enabled = lsvHistory.Items.Count > 0;
		mnuDeleteFromList.Enabled = lsvHistory.SelectedItems.Count > 0;
	}

	/// <summary>
	/// The destination is started with Process.Start only if File.Exists finds it; a folder path
	/// fails that test and shows the warning.
	/// </summary>
	private void mnuLaunchProject_Click(object sender, EventArgs e)
	{
		if (!IsInitialized) {
			return;
		}
		if (lsvHistory.SelectedItems.Count == 1) {
			string destination = lsvHistory.SelectedItems[0].SubItems[1].Text;
			if (File.Exists(destination)) {
				Process.Start(destination);
			} else {
				MessageBox.Show(this, "The file " + destination + " could not be found.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}

	private bool IsInitialized {
		get { if (initialized) {
				return true;
			}
			return false; }
	}
}
