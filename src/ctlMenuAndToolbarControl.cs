/*
 * Hosts the application's main menu bar and toolbar and turns user clicks into parameterless
 * MenuAndToolbarEvent events that the owning form subscribes to. The owner pushes state in through
 * write-only properties that enable or show individual items, and calls UpdateMenuAndToolbar to
 * relabel and hide items for the current source and target languages. FillConversionGroups
 * rebuilds the Convert Group submenu from TorbeLio.SortedProjectGroups. The two output combo boxes
 * store their choice through TorbeLio.SetUserValue before raising their change events. Nearly
 * every member returns early in design mode, so the designer surface never runs settings or
 * conversion code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Drawing;


internal class ctlMenuAndToolbarControl : System.Windows.Forms.UserControl
{

	/// <summary>
	/// Keys under which the output choices are stored through TorbeLio.SetUserValue; the stored
	/// value is the bool's ToString, "True" or "False".
	/// </summary>
	private const string OutputHeaderFilesOnlyKey = "Output Header Files Only";
	private const string OutputCPlusPlusCLIKey = "Output CPlusPlusCLI";

	/// <summary>
	/// The combo handlers compare the selected item's text against these exactly, so any other item
	/// text, including a different case, counts as false.
	/// </summary>
	private const string HeaderFilesOnlyText = "Header files only";
	private const string CPlusPlusCLIText = "C++/CLI";

	private System.ComponentModel.IContainer components;

	public ctlMenuAndToolbarControl()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Relabels and hides items from the current SettingsLanguagesAndKeywords values; it only ever
	/// hides the group and output items, so a later call never shows them again.
	/// </summary>
	internal void UpdateMenuAndToolbar()
	{
		mnuConvertASPSnippet.Visible = false;
		// Outside the designer, a nonzero _g19._g21 hides the order item together with its
		// separator so the Help menu has no doubled separator.
		if (!this.DesignMode && _g19._g21 != 0)
		{
			mnuOrderStandardEdition.Visible = false;
			mnuSeparatorAfterOrderItem.Visible = false;
		}
		// The menu text keeps "&S" as its access key; if LanguageName is "C#" the item reads
		// "&Save C# Snippet..." and the tooltip "Save C# Snippet".
		mnuSave.Text = "&Save " + SettingsLanguagesAndKeywords.LanguageName + " Snippet...";
		tbSave.ToolTipText = "Save " + SettingsLanguagesAndKeywords.LanguageName + " Snippet";

		tbConvert.ToolTipText = "Convert " + SettingsLanguagesAndKeywords.TargetLanguageName + " Code";

		tbConvertSeparator.Visible = false;
		// The literal 0 converts implicitly to the CodeLanguage zero value, so the project command
		// shows for a C# target or that zero value; Tests is hidden in both branches.
		if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CSharpCode || SettingsLanguagesAndKeywords.TargetLanguage == 0)
		{
			mnuConvertProject.Visible = true;
			mnuTests.Visible = false;
		}
		else
		{
			mnuConvertProject.Visible = false;
			mnuTests.Visible = false;
		}
		// A single "&" in menu text marks an access key, so each ampersand in the product name is
		// doubled; "A&B" becomes "A&&B" and displays as "A&B".
		mnuAbout.Text = "&About " + Application.ProductName.Replace("&", "&&") + "...";
		// Group features are hidden when the target is neither C# nor the zero value, and also
		// whenever the source language is Java.
		if ((SettingsLanguagesAndKeywords.TargetLanguage != CodeLanguage.CSharpCode && SettingsLanguagesAndKeywords.TargetLanguage != 0) || SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
		{
			mnuConversionGroups.Visible = false;
			mnuConvertGroup.Visible = false;
			tbGroups.Visible = false;
		}
		// The output label, both output combos and their separator are always hidden here,
		// whatever the languages are.
		cboOutputLanguage.Visible = false;
		cboOutputStructure.Visible = false;
		tbOutputLabel.Visible = false;
		tbSeparator2.Visible = false;
		mnuQuickFolderConvert.Visible = false;
	}


	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
				components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds every item, attaches the images loaded from resources under "&lt;name&gt;.Image", and
	/// wires each menu item's Click handler. Toolbar buttons get no Click handler of their own;
	/// toolStrip1_ItemClicked routes all of them. Layout stays suspended until both strips are
	/// filled, and the toolbar sits at y=24, directly under the 24-pixel menu bar.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlMenuAndToolbarControl));
		menuStrip1 = new System.Windows.Forms.MenuStrip();
		mnuFile = new System.Windows.Forms.ToolStripMenuItem();
		mnuSave = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
		mnuExportSettingsToBackupFile = new System.Windows.Forms.ToolStripMenuItem();
		mnuImportSettingsFromBackupFile = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
		mnuExit = new System.Windows.Forms.ToolStripMenuItem();
		mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
		mnuCut = new System.Windows.Forms.ToolStripMenuItem();
		mnuCopy = new System.Windows.Forms.ToolStripMenuItem();
		mnuPaste = new System.Windows.Forms.ToolStripMenuItem();
		mnuUndo = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
		mnuClear = new System.Windows.Forms.ToolStripMenuItem();
		mnuSelectConvertedCode = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
		mnuInsertFile = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
		mnuFind = new System.Windows.Forms.ToolStripMenuItem();
		mnuFindAgain = new System.Windows.Forms.ToolStripMenuItem();
		mnuTools = new System.Windows.Forms.ToolStripMenuItem();
		mnuOptions = new System.Windows.Forms.ToolStripMenuItem();
		mnuConversionGroups = new System.Windows.Forms.ToolStripMenuItem();
		mnuConvert = new System.Windows.Forms.ToolStripMenuItem();
		mnuConvertProject = new System.Windows.Forms.ToolStripMenuItem();
		mnuConvertSnippet = new System.Windows.Forms.ToolStripMenuItem();
		mnuConvertFolder = new System.Windows.Forms.ToolStripMenuItem();
		mnuConvertASPSnippet = new System.Windows.Forms.ToolStripMenuItem();
		mnuQuickFolderConvert = new System.Windows.Forms.ToolStripMenuItem();
		mnuConvertGroup = new System.Windows.Forms.ToolStripMenuItem();
		mnuTests = new System.Windows.Forms.ToolStripMenuItem();
		mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
		mnuHelpContents = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		mnuOrderStandardEdition = new System.Windows.Forms.ToolStripMenuItem();
		mnuSeparatorAfterOrderItem = new System.Windows.Forms.ToolStripSeparator();
		mnuUpdates = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
		mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
		toolStrip1 = new System.Windows.Forms.ToolStrip();
		tbConvert = new System.Windows.Forms.ToolStripButton();
		tbConvertSeparator = new System.Windows.Forms.ToolStripSeparator();
		tbClear = new System.Windows.Forms.ToolStripButton();
		tbGroups = new System.Windows.Forms.ToolStripButton();
		tbInsertFile = new System.Windows.Forms.ToolStripButton();
		tbSelectAll = new System.Windows.Forms.ToolStripButton();
		tbSave = new System.Windows.Forms.ToolStripButton();
		tbFind = new System.Windows.Forms.ToolStripButton();
		tbSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		tbOptions = new System.Windows.Forms.ToolStripButton();
		tbHelp = new System.Windows.Forms.ToolStripButton();
		tbSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		tbOutputLabel = new System.Windows.Forms.ToolStripLabel();
		cboOutputStructure = new System.Windows.Forms.ToolStripComboBox();
		cboOutputLanguage = new System.Windows.Forms.ToolStripComboBox();
		menuStrip1.SuspendLayout();
		toolStrip1.SuspendLayout();
		this.SuspendLayout();
		//
		//menuStrip
		//
		this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.mnuFile, this.mnuEdit, this.mnuTools, this.mnuConvert, this.mnuHelp});
		this.menuStrip1.Location = new System.Drawing.Point(0, 0);
		this.menuStrip1.Name = "menuStrip1";
		this.menuStrip1.Size = new System.Drawing.Size(513, 24);
		this.menuStrip1.TabIndex = 43;
		this.menuStrip1.Text = "menuStrip1";
		//
		//mnuFile
		//
		this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.mnuSave, this.toolStripSeparator8, this.mnuExportSettingsToBackupFile, this.mnuImportSettingsFromBackupFile, this.toolStripSeparator15, this.mnuExit});
		this.mnuFile.Name = "toolStripMenuItem1";
		this.mnuFile.Size = new System.Drawing.Size(37, 20);
		this.mnuFile.Text = "&File";
		//
		//mnuSave
		//
		this.mnuSave.Image = ((System.Drawing.Image)(resources.GetObject("mnuSave.Image")));
		this.mnuSave.Name = "mnuSave";
		this.mnuSave.Size = new System.Drawing.Size(256, 22);
		this.mnuSave.Text = "&Save Snippet...";
		this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
		//
		//toolStripSeparator8
		//
		this.toolStripSeparator8.Name = "toolStripSeparator8";
		this.toolStripSeparator8.Size = new System.Drawing.Size(253, 6);
		//
		//mnuExportSettingsToBackupFile
		//
		this.mnuExportSettingsToBackupFile.Name = "mnuExportSettingsToBackupFile";
		this.mnuExportSettingsToBackupFile.Size = new System.Drawing.Size(256, 22);
		this.mnuExportSettingsToBackupFile.Text = "&Export Settings to Backup File...";
		this.mnuExportSettingsToBackupFile.Click += new System.EventHandler(this.mnuExportSettingsToBackupFile_Click);
		//
		//mnuImportSettingsFromBackupFile
		//
		this.mnuImportSettingsFromBackupFile.Name = "mnuImportSettingsFromBackupFile";
		this.mnuImportSettingsFromBackupFile.Size = new System.Drawing.Size(256, 22);
		this.mnuImportSettingsFromBackupFile.Text = "&Import Settings from Backup File...";
		this.mnuImportSettingsFromBackupFile.Click += new System.EventHandler(this.mnuImportSettingsFromBackupFile_Click);
		//
		//toolStripSeparator15
		//
		this.toolStripSeparator15.Name = "toolStripSeparator15";
		this.toolStripSeparator15.Size = new System.Drawing.Size(253, 6);
		//
		//mnuExit
		//
		this.mnuExit.Name = "mnuExit";
		this.mnuExit.Size = new System.Drawing.Size(256, 22);
		this.mnuExit.Text = "E&xit";
		this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
		//
		//mnuEdit
		//
		this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.mnuCut, this.mnuCopy, this.mnuPaste, this.mnuUndo, this.toolStripSeparator9, this.mnuClear, this.mnuSelectConvertedCode, this.toolStripSeparator10, this.mnuInsertFile, this.toolStripSeparator5, this.mnuFind, this.mnuFindAgain});
		this.mnuEdit.Name = "toolStripMenuItem2";
		this.mnuEdit.Size = new System.Drawing.Size(39, 20);
		this.mnuEdit.Text = "&Edit";
		//
		//mnuCut
		//
		this.mnuCut.Name = "mnuCut";
		this.mnuCut.ShortcutKeys = (System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control);
		this.mnuCut.Size = new System.Drawing.Size(255, 22);
		this.mnuCut.Text = "Cu&t";
		this.mnuCut.Click += new System.EventHandler(this.mnuCut_Click);
		//
		//mnuCopy
		//
		this.mnuCopy.Name = "mnuCopy";
		this.mnuCopy.ShortcutKeys = (System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control);
		this.mnuCopy.Size = new System.Drawing.Size(255, 22);
		this.mnuCopy.Text = "&Copy";
		this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
		//
		//mnuPaste
		//
		this.mnuPaste.Name = "mnuPaste";
		this.mnuPaste.ShortcutKeys = (System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control);
		this.mnuPaste.Size = new System.Drawing.Size(255, 22);
		this.mnuPaste.Text = "&Paste";
		this.mnuPaste.Click += new System.EventHandler(this.mnuPaste_Click);
		//
		//mnuUndo
		//
		this.mnuUndo.Name = "mnuUndo";
		this.mnuUndo.ShortcutKeys = (System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control);
		this.mnuUndo.Size = new System.Drawing.Size(255, 22);
		this.mnuUndo.Text = "&Undo";
		this.mnuUndo.Click += new System.EventHandler(this.mnuUndo_Click);
		//
		//toolStripSeparator9
		//
		this.toolStripSeparator9.Name = "toolStripSeparator9";
		this.toolStripSeparator9.Size = new System.Drawing.Size(252, 6);
		//
		//mnuClear
		//
		this.mnuClear.Image = ((System.Drawing.Image)(resources.GetObject("mnuClear.Image")));
		this.mnuClear.Name = "mnuClear";
		this.mnuClear.Size = new System.Drawing.Size(255, 22);
		this.mnuClear.Text = "C&lear all Text";
		this.mnuClear.Click += new System.EventHandler(this.mnuClear_Click);
		//
		//mnuSelectConvertedCode
		//
		this.mnuSelectConvertedCode.Image = ((System.Drawing.Image)(resources.GetObject("mnuSelectConvertedCode.Image")));
		this.mnuSelectConvertedCode.Name = "mnuSelectConvertedCode";
		this.mnuSelectConvertedCode.Size = new System.Drawing.Size(255, 22);
		this.mnuSelectConvertedCode.Text = "Select && Copy &All Converted Code";
		this.mnuSelectConvertedCode.Click += new System.EventHandler(this.mnuSelectConvertedCode_Click);
		//
		//toolStripSeparator10
		//
		this.toolStripSeparator10.Name = "toolStripSeparator10";
		this.toolStripSeparator10.Size = new System.Drawing.Size(252, 6);
		//
		//mnuInsertFile
		//
		this.mnuInsertFile.Image = ((System.Drawing.Image)(resources.GetObject("mnuInsertFile.Image")));
		this.mnuInsertFile.Name = "mnuInsertFile";
		this.mnuInsertFile.Size = new System.Drawing.Size(255, 22);
		this.mnuInsertFile.Text = "&Insert File...";
		this.mnuInsertFile.Click += new System.EventHandler(this.mnuInsertFile_Click);
		//
		//toolStripSeparator5
		//
		this.toolStripSeparator5.Name = "toolStripSeparator5";
		this.toolStripSeparator5.Size = new System.Drawing.Size(252, 6);
		//
		//mnuFind
		//
		this.mnuFind.Image = ((System.Drawing.Image)(resources.GetObject("mnuFind.Image")));
		this.mnuFind.Name = "mnuFind";
		this.mnuFind.ShortcutKeys = (System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control);
		this.mnuFind.Size = new System.Drawing.Size(255, 22);
		this.mnuFind.Text = "&Find...";
		this.mnuFind.Click += new System.EventHandler(this.mnuFind_Click);
		//
		//mnuFindAgain
		//
		this.mnuFindAgain.Name = "mnuFindAgain";
		this.mnuFindAgain.ShortcutKeys = System.Windows.Forms.Keys.F3;
		this.mnuFindAgain.Size = new System.Drawing.Size(255, 22);
		this.mnuFindAgain.Text = "Find Again";
		this.mnuFindAgain.Click += new System.EventHandler(this.mnuFindAgain_Click);
		//
		//mnuTools
		//
		this.mnuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.mnuOptions, this.mnuConversionGroups});
		this.mnuTools.Name = "toolStripMenuItem3";
		this.mnuTools.Size = new System.Drawing.Size(48, 20);
		this.mnuTools.Text = "&Tools";
		//
		//mnuOptions
		//
		this.mnuOptions.Image = ((System.Drawing.Image)(resources.GetObject("mnuOptions.Image")));
		this.mnuOptions.Name = "mnuOptions";
		this.mnuOptions.ShortcutKeys = (System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control);
		this.mnuOptions.Size = new System.Drawing.Size(184, 22);
		this.mnuOptions.Text = "&Options...";
		this.mnuOptions.Click += new System.EventHandler(this.mnuOptions_Click);
		//
		//mnuConversionGroups
		//
		this.mnuConversionGroups.Image = ((System.Drawing.Image)(resources.GetObject("mnuConversionGroups.Image")));
		this.mnuConversionGroups.Name = "mnuConversionGroups";
		this.mnuConversionGroups.Size = new System.Drawing.Size(184, 22);
		this.mnuConversionGroups.Text = "&Conversion Groups...";
		this.mnuConversionGroups.Click += new System.EventHandler(this.mnuConversionGroups_Click);
		//
		//mnuConvert
		//
		this.mnuConvert.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.mnuConvertProject, this.mnuConvertSnippet, this.mnuConvertFolder, this.mnuConvertASPSnippet, this.mnuQuickFolderConvert, this.mnuConvertGroup, this.mnuTests});
		this.mnuConvert.Name = "toolStripMenuItem4";
		this.mnuConvert.Size = new System.Drawing.Size(61, 20);
		this.mnuConvert.Text = "&Convert";
		//
		//mnuConvertProject
		//
		this.mnuConvertProject.Name = "mnuConvertProject";
		this.mnuConvertProject.ShortcutKeys = (System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control);
		this.mnuConvertProject.Size = new System.Drawing.Size(225, 22);
		this.mnuConvertProject.Text = "Convert &Project";
		this.mnuConvertProject.Click += new System.EventHandler(this.mnuConvertProject_Click);
		//
		//mnuConvertSnippet
		//
		this.mnuConvertSnippet.Name = "mnuConvertSnippet";
		this.mnuConvertSnippet.ShortcutKeys = (System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control);
		this.mnuConvertSnippet.Size = new System.Drawing.Size(225, 22);
		this.mnuConvertSnippet.Text = "Convert &Snippet";
		this.mnuConvertSnippet.Click += new System.EventHandler(this.mnuConvertSnippet_Click);
		//
		//mnuConvertFolder
		//
		this.mnuConvertFolder.Name = "mnuConvertFolder";
		this.mnuConvertFolder.ShortcutKeys = (System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control);
		this.mnuConvertFolder.Size = new System.Drawing.Size(225, 22);
		this.mnuConvertFolder.Text = "Convert &Folder";
		this.mnuConvertFolder.Click += new System.EventHandler(this.mnuConvertFolder_Click);
		//
		//mnuConvertASPSnippet
		//
		this.mnuConvertASPSnippet.Name = "mnuConvertASPSnippet";
		this.mnuConvertASPSnippet.Size = new System.Drawing.Size(225, 22);
		this.mnuConvertASPSnippet.Text = "Convert &ASP.NET Snippet";
		this.mnuConvertASPSnippet.Click += new System.EventHandler(this.mnuConvertASPSnippet_Click);
		//
		//mnuQuickFolderConvert
		//
		this.mnuQuickFolderConvert.Name = "mnuQuickFolderConvert";
		this.mnuQuickFolderConvert.ShortcutKeys = (System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Alt);
		this.mnuQuickFolderConvert.Size = new System.Drawing.Size(225, 22);
		this.mnuQuickFolderConvert.Text = "Quick Folder Convert";
		this.mnuQuickFolderConvert.Visible = false;
		this.mnuQuickFolderConvert.Click += new System.EventHandler(this.mnuQuickFolderConvert_Click);
		//
		//mnuConvertGroup
		//
		this.mnuConvertGroup.Name = "mnuConvertGroup";
		this.mnuConvertGroup.Size = new System.Drawing.Size(225, 22);
		this.mnuConvertGroup.Text = "Convert &Group";
		//
		//mnuTests
		//
		this.mnuTests.Name = "mnuTests";
		this.mnuTests.Size = new System.Drawing.Size(225, 22);
		this.mnuTests.Text = "Tests";
		//
		//mnuHelp
		//
		this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.mnuHelpContents, this.toolStripSeparator1, this.mnuOrderStandardEdition, this.mnuSeparatorAfterOrderItem, this.mnuUpdates, this.toolStripSeparator11, this.mnuAbout});
		this.mnuHelp.Name = "helpToolStripMenuItem";
		this.mnuHelp.Size = new System.Drawing.Size(44, 20);
		this.mnuHelp.Text = "&Help";
		//
		//mnuHelpContents
		//
		this.mnuHelpContents.Image = ((System.Drawing.Image)(resources.GetObject("mnuHelpContents.Image")));
		this.mnuHelpContents.Name = "mnuHelpContents";
		this.mnuHelpContents.ShortcutKeys = System.Windows.Forms.Keys.F1;
		this.mnuHelpContents.Size = new System.Drawing.Size(203, 22);
		this.mnuHelpContents.Text = "Help &Contents...";
		this.mnuHelpContents.Click += new System.EventHandler(this.mnuHelpContents_Click);
		//
		//toolStripSeparator1
		//
		this.toolStripSeparator1.Name = "toolStripSeparator1";
		this.toolStripSeparator1.Size = new System.Drawing.Size(200, 6);
		//
		//mnuOrderStandardEdition
		//
		this.mnuOrderStandardEdition.Name = "mnuOrderStandardEdition";
		this.mnuOrderStandardEdition.Size = new System.Drawing.Size(203, 22);
		this.mnuOrderStandardEdition.Text = "&Order Standard Edition...";
		this.mnuOrderStandardEdition.Click += new System.EventHandler(this.mnuOrderStandardEdition_Click);
		//
		//mnuSeparatorAfterOrderItem
		//
		this.mnuSeparatorAfterOrderItem.Name = "mnuSeparatorAfterOrderItem";
		this.mnuSeparatorAfterOrderItem.Size = new System.Drawing.Size(200, 6);
		//
		//mnuUpdates
		//
		this.mnuUpdates.Name = "mnuUpdates";
		this.mnuUpdates.Size = new System.Drawing.Size(203, 22);
		this.mnuUpdates.Text = "&Updates...";
		this.mnuUpdates.Click += new System.EventHandler(this.mnuUpdates_Click);
		//
		//toolStripSeparator11
		//
		this.toolStripSeparator11.Name = "toolStripSeparator11";
		this.toolStripSeparator11.Size = new System.Drawing.Size(200, 6);
		//
		//mnuAbout
		//
		this.mnuAbout.Name = "mnuAbout";
		this.mnuAbout.Size = new System.Drawing.Size(203, 22);
		this.mnuAbout.Text = "&About...";
		this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
		//
		//toolStrip1
		//
		this.toolStrip1.AllowMerge = false;
		this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.tbConvert, this.tbConvertSeparator, this.tbClear, this.tbGroups, this.tbInsertFile, this.tbSelectAll, this.tbSave, this.tbFind, this.tbSeparator1, this.tbOptions, this.tbHelp, this.tbSeparator2, this.tbOutputLabel, this.cboOutputStructure, this.cboOutputLanguage});
		this.toolStrip1.Location = new System.Drawing.Point(0, 24);
		this.toolStrip1.Name = "toolStrip1";
		this.toolStrip1.Size = new System.Drawing.Size(513, 25);
		this.toolStrip1.TabIndex = 44;
		this.toolStrip1.Text = "toolStrip1";
		this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
		this.toolStrip1.DoubleClick += new System.EventHandler(this.toolStrip1_DoubleClick);
		//
		//tbConvert
		//
		this.tbConvert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbConvert.Image = ((System.Drawing.Image)(resources.GetObject("tbConvert.Image")));
		this.tbConvert.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbConvert.Name = "tbConvert";
		this.tbConvert.Size = new System.Drawing.Size(23, 22);
		this.tbConvert.ToolTipText = "Convert Code";
		//
		//tbConvertSeparator
		//
		this.tbConvertSeparator.Name = "tbConvertSeparator";
		this.tbConvertSeparator.Size = new System.Drawing.Size(6, 25);
		//
		//tbClear
		//
		this.tbClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbClear.Image = ((System.Drawing.Image)(resources.GetObject("tbClear.Image")));
		this.tbClear.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbClear.Name = "tbClear";
		this.tbClear.Size = new System.Drawing.Size(23, 22);
		this.tbClear.ToolTipText = "Clear all Text";
		//
		//tbGroups
		//
		this.tbGroups.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbGroups.Image = ((System.Drawing.Image)(resources.GetObject("tbGroups.Image")));
		this.tbGroups.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbGroups.Name = "tbGroups";
		this.tbGroups.Size = new System.Drawing.Size(23, 22);
		this.tbGroups.ToolTipText = "Conversion Groups";
		//
		//tbInsertFile
		//
		this.tbInsertFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbInsertFile.Image = ((System.Drawing.Image)(resources.GetObject("tbInsertFile.Image")));
		this.tbInsertFile.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbInsertFile.Name = "tbInsertFile";
		this.tbInsertFile.Size = new System.Drawing.Size(23, 22);
		this.tbInsertFile.ToolTipText = "Insert File";
		//
		//tbSelectAll
		//
		this.tbSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("tbSelectAll.Image")));
		this.tbSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbSelectAll.Name = "tbSelectAll";
		this.tbSelectAll.Size = new System.Drawing.Size(23, 22);
		this.tbSelectAll.ToolTipText = "Select and Copy All Converted Code";
		//
		//tbSave
		//
		this.tbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbSave.Image = ((System.Drawing.Image)(resources.GetObject("tbSave.Image")));
		this.tbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbSave.Name = "tbSave";
		this.tbSave.Size = new System.Drawing.Size(23, 22);
		this.tbSave.ToolTipText = "Save Converted Snippet";
		//
		//tbFind
		//
		this.tbFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbFind.Image = ((System.Drawing.Image)(resources.GetObject("tbFind.Image")));
		this.tbFind.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbFind.Name = "tbFind";
		this.tbFind.Size = new System.Drawing.Size(23, 22);
		this.tbFind.ToolTipText = "Find";
		//
		//tbSeparator1
		//
		this.tbSeparator1.Name = "tbSeparator1";
		this.tbSeparator1.Size = new System.Drawing.Size(6, 25);
		//
		//tbOptions
		//
		this.tbOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbOptions.Image = ((System.Drawing.Image)(resources.GetObject("tbOptions.Image")));
		this.tbOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbOptions.Name = "tbOptions";
		this.tbOptions.Size = new System.Drawing.Size(23, 22);
		this.tbOptions.ToolTipText = "Conversion Options";
		//
		//tbHelp
		//
		this.tbHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbHelp.Image = ((System.Drawing.Image)(resources.GetObject("tbHelp.Image")));
		this.tbHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbHelp.Name = "tbHelp";
		this.tbHelp.Size = new System.Drawing.Size(23, 22);
		this.tbHelp.ToolTipText = "Help for the Current Tab";
		//
		//tbSeparator2
		//
		this.tbSeparator2.Name = "tbSeparator2";
		this.tbSeparator2.Size = new System.Drawing.Size(6, 25);
		//
		//tbOutputLabel
		//
		this.tbOutputLabel.Name = "tbOutputLabel";
		this.tbOutputLabel.Size = new System.Drawing.Size(48, 22);
		this.tbOutputLabel.Text = "Output:";
		//
		//cboOutputStructure
		//
		this.cboOutputStructure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cboOutputStructure.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.cboOutputStructure.Name = "cboOutputStructure";
		this.cboOutputStructure.Size = new System.Drawing.Size(112, 25);
		this.cboOutputStructure.SelectedIndexChanged += new System.EventHandler(this.cboOutputStructure_SelectedIndexChanged);
		//
		//cboOutputLanguage
		//
		this.cboOutputLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cboOutputLanguage.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.cboOutputLanguage.Name = "cboOutputLanguage";
		this.cboOutputLanguage.Size = new System.Drawing.Size(112, 25);
		this.cboOutputLanguage.SelectedIndexChanged += new System.EventHandler(this.cboOutputLanguage_SelectedIndexChanged);
		//
		//ctlMenuAndToolbarControl
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.toolStrip1);
		this.Controls.Add(this.menuStrip1);
		this.Name = "ctlMenuAndToolbarControl";
		this.Size = new System.Drawing.Size(513, 48);
		this.menuStrip1.ResumeLayout(false);
		this.menuStrip1.PerformLayout();
		this.toolStrip1.ResumeLayout(false);
		this.toolStrip1.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	/// <summary>
	/// All the setters below are write-only and do nothing in design mode. At run time each one
	/// changes a single menu or toolbar item, with no other side effect.
	/// </summary>
	public bool ConvertProjectEnabled
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			mnuConvertProject.Enabled = value;
		}
	}
	public bool ConvertSnippetEnabled
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			mnuConvertSnippet.Enabled = value;
		}
	}
	public bool ConvertFolderEnabled
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			mnuConvertFolder.Enabled = value;
		}
	}
	public bool ConvertASPSnippetEnabled
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			mnuConvertASPSnippet.Enabled = value;
		}
	}
	public bool ConvertEnabled
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			tbConvert.Enabled = value;
		}
	}
	public string ConvertToolTipText
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			tbConvert.ToolTipText = value;
		}
	}
	public bool InsertFileVisible
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			tbInsertFile.Visible = value;
		}
	}
	public bool MenuInsertFileEnabled
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			mnuInsertFile.Enabled = value;
		}
	}
	public bool SelectAllVisible
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			tbSelectAll.Visible = value;
		}
	}
	public bool SelectAllEnabled
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			tbSelectAll.Enabled = value;
		}
	}
	public bool SelectConvertedCodeEnabled
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			mnuSelectConvertedCode.Enabled = value;
		}
	}
	public bool SaveVisible
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			tbSave.Visible = value;
		}
	}
	public bool SaveEnabled
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			tbSave.Enabled = value;
		}
	}
	public bool MenuSaveEnabled
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			mnuSave.Enabled = value;
		}
	}
	public bool FindVisible
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			tbFind.Visible = value;
		}
	}
	public bool FindEnabled
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			tbFind.Enabled = value;
		}
	}
	public bool MenuFindEnabled
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			mnuFind.Enabled = value;
		}
	}
	public bool FindAgainEnabled
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			mnuFindAgain.Enabled = value;
		}
	}
	/// <summary>
	/// Shows the toolbar Groups button and enables the Groups menu item together. Convert Group is
	/// enabled only when the flag is true and the submenu already has items, so
	/// FillConversionGroups should run before this setter for the count to be current.
	/// </summary>
	public bool ConversionGroupsVisible
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			tbGroups.Visible = value;
			mnuConversionGroups.Enabled = value;

			if (value)
			{
				mnuConvertGroup.Enabled = (mnuConvertGroup.DropDownItems.Count > 0);
			}
			else
			{
				mnuConvertGroup.Enabled = false;
			}
		}
	}


	/// <summary>
	/// Switches Cut, Copy, Paste and Undo as one set; Clear and Select All have their own switches.
	/// </summary>
	public bool EditEnabled
	{
		set
		{
			if (this.DesignMode)
			{
				return;
			}

			mnuCut.Enabled = value;
			mnuCopy.Enabled = value;
			mnuPaste.Enabled = value;
			mnuUndo.Enabled = value;
		}
	}
	/// <summary>
	/// Starts true. The setter changes only this field; it neither moves the combo selection nor
	/// saves a user value, whereas the combo handler does both.
	/// </summary>
	private bool outputHeaderFilesOnly = true;
	public bool OutputHeaderFilesOnly
	{
		get
		{
			return outputHeaderFilesOnly;
		}
		set
		{
			outputHeaderFilesOnly = value;
		}
	}
	/// <summary>
	/// Same pattern as outputHeaderFilesOnly: it starts true, and only
	/// cboOutputLanguage_SelectedIndexChanged saves it.
	/// </summary>
	private bool outputCPlusPlusCLI = true;
	public bool OutputCPlusPlusCLI
	{
		get
		{
			return outputCPlusPlusCLI;
		}
		set
		{
			outputCPlusPlusCLI = value;
		}
	}


	//prevents entering diagnostics mode accidentally
	private bool doubleClickedOnce;

	/// <summary>
	/// The flag is set on the first double-click and never cleared. The first double-click outside
	/// diagnostics mode therefore only arms the flag. Every later double-click asks to enter the
	/// mode, or asks to leave it when it is on.
	/// </summary>
	private void toolStrip1_DoubleClick(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (ConversionOptions.DiagnosticsMode)
		{
			// if we're in diagnostics mode, ask to exit
			if (System.Windows.Forms.MessageBox.Show(this, "Leave diagnostics mode?", Application.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				ConversionOptions.DiagnosticsMode = false;
			}
		}
		else if (doubleClickedOnce)
		{
			// else if the first time has already been pressed
			// ask to enter
			if (System.Windows.Forms.MessageBox.Show(this, "Enter diagnostics mode?", Application.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				ConversionOptions.DiagnosticsMode = true;
			}
		}
		else
		{
			//pressed first time
			doubleClickedOnce = true;
		}
	}

	/// <summary>
	/// Acts directly on TorbeLio instead of raising an event, so the owning form cannot intercept
	/// the export.
	/// </summary>
	private void mnuExportSettingsToBackupFile_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		TorbeLio.ExportToBackupFile();
	}

	private void mnuImportSettingsFromBackupFile_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		ImportSettingsClicked();
	}

	private void mnuUpdates_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		_g19._g45(false);
	}

	/// <summary>
	/// Every raise site except the Import Settings item checks for a null delegate first, so
	/// subscribing is optional for those events.
	/// </summary>
	public event MenuAndToolbarEvent SaveClicked;

	public event MenuAndToolbarEvent ConvertClicked;

	public event MenuAndToolbarEvent ConvertProjectClicked;
	public event MenuAndToolbarEvent ConvertSnippetClicked;
	public event MenuAndToolbarEvent ConvertFolderClicked;
	public event MenuAndToolbarEvent QuickFolderConvertClicked;
	public event MenuAndToolbarEvent SelectAllClicked;
	public event MenuAndToolbarEvent HelpClicked;
	public event MenuAndToolbarEvent HelpContentsClicked;
	public event MenuAndToolbarEvent ConversionGroupsClicked;
	public event MenuAndToolbarEvent ClearClicked;
	public event MenuAndToolbarEvent InsertFileClicked;
	public event MenuAndToolbarEvent FindClicked;
	public event MenuAndToolbarEvent FindAgainClicked;
	public event MenuAndToolbarEvent OutputLanguageChanged;
	public event MenuAndToolbarEvent OutputStructureChanged;
	public event MenuAndToolbarEvent OptionsClicked;
	public event MenuAndToolbarEvent ExitClicked;
	public event MenuAndToolbarEvent CutClicked;
	public event MenuAndToolbarEvent CopyClicked;
	public event MenuAndToolbarEvent PasteClicked;
	public event MenuAndToolbarEvent UndoClicked;
	public event MenuAndToolbarEvent AboutClicked;
	public event MenuAndToolbarEvent ImportSettingsClicked;
	private System.Windows.Forms.MenuStrip menuStrip1;
	private System.Windows.Forms.ToolStripMenuItem mnuFile;
	private System.Windows.Forms.ToolStripMenuItem mnuSave;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
	private System.Windows.Forms.ToolStripMenuItem mnuExportSettingsToBackupFile;
	private System.Windows.Forms.ToolStripMenuItem mnuImportSettingsFromBackupFile;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
	private System.Windows.Forms.ToolStripMenuItem mnuExit;
	private System.Windows.Forms.ToolStripMenuItem mnuEdit;
	private System.Windows.Forms.ToolStripMenuItem mnuCut;
	private System.Windows.Forms.ToolStripMenuItem mnuCopy;
	private System.Windows.Forms.ToolStripMenuItem mnuPaste;
	private System.Windows.Forms.ToolStripMenuItem mnuUndo;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
	private System.Windows.Forms.ToolStripMenuItem mnuClear;
	private System.Windows.Forms.ToolStripMenuItem mnuSelectConvertedCode;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
	private System.Windows.Forms.ToolStripMenuItem mnuInsertFile;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
	private System.Windows.Forms.ToolStripMenuItem mnuFind;
	private System.Windows.Forms.ToolStripMenuItem mnuFindAgain;
	private System.Windows.Forms.ToolStripMenuItem mnuTools;
	private System.Windows.Forms.ToolStripMenuItem mnuOptions;
	private System.Windows.Forms.ToolStripMenuItem mnuConvert;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertFolder;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertSnippet;
	private System.Windows.Forms.ToolStripMenuItem mnuQuickFolderConvert;
	private System.Windows.Forms.ToolStripMenuItem mnuHelp;
	private System.Windows.Forms.ToolStripMenuItem mnuHelpContents;
	private System.Windows.Forms.ToolStripSeparator mnuSeparatorAfterOrderItem;
	private System.Windows.Forms.ToolStripMenuItem mnuUpdates;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
	private System.Windows.Forms.ToolStripMenuItem mnuAbout;
	private System.Windows.Forms.ToolStripMenuItem mnuConversionGroups;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertGroup;
	private System.Windows.Forms.ToolStripMenuItem mnuTests;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertProject;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertASPSnippet;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
	private System.Windows.Forms.ToolStripMenuItem mnuOrderStandardEdition;
	private System.Windows.Forms.ToolStrip toolStrip1;
	private System.Windows.Forms.ToolStripButton tbConvert;
	private System.Windows.Forms.ToolStripSeparator tbConvertSeparator;
	private System.Windows.Forms.ToolStripButton tbClear;
	private System.Windows.Forms.ToolStripButton tbGroups;
	private System.Windows.Forms.ToolStripButton tbInsertFile;
	private System.Windows.Forms.ToolStripButton tbSelectAll;
	private System.Windows.Forms.ToolStripButton tbSave;
	private System.Windows.Forms.ToolStripButton tbFind;
	private System.Windows.Forms.ToolStripSeparator tbSeparator1;
	private System.Windows.Forms.ToolStripButton tbOptions;
	private System.Windows.Forms.ToolStripButton tbHelp;
	private System.Windows.Forms.ToolStripSeparator tbSeparator2;
	private System.Windows.Forms.ToolStripLabel tbOutputLabel;
	private System.Windows.Forms.ToolStripComboBox cboOutputStructure;
	private System.Windows.Forms.ToolStripComboBox cboOutputLanguage;

	/// <summary>
	/// Matches the clicked item by reference. Separators, the label and the combos match no branch
	/// and are ignored. A button whose event has no subscriber falls through every later branch, so
	/// the click does nothing.
	/// </summary>
	private void toolStrip1_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		// tbHelp raises HelpClicked, which is separate from the HelpContentsClicked event raised
		// by the Help menu.
		if (object.ReferenceEquals(e.ClickedItem, tbConvert) && ConvertClicked != null) // tbConvert
		{
			ConvertClicked();
		}
		else if (object.ReferenceEquals(e.ClickedItem, tbSelectAll) && SelectAllClicked != null) // tbSelectAll
		{
			SelectAllClicked();
		}
		else if (object.ReferenceEquals(e.ClickedItem, tbHelp) && HelpClicked != null) // tbHelp
		{
			HelpClicked();
		}
		else if (object.ReferenceEquals(e.ClickedItem, tbGroups) && ConversionGroupsClicked != null) // tbGroups
		{
			ConversionGroupsClicked();
		}
		else if (object.ReferenceEquals(e.ClickedItem, tbClear) && ClearClicked != null) // tbClear
		{
			ClearClicked();
		}
		else if (object.ReferenceEquals(e.ClickedItem, tbInsertFile) && InsertFileClicked != null) // tbInsertFile
		{
			InsertFileClicked();
		}
		else if (object.ReferenceEquals(e.ClickedItem, tbSave) && SaveClicked != null) // tbSave
		{
			SaveClicked();
		}
		else if (object.ReferenceEquals(e.ClickedItem, tbFind) && FindClicked != null) // tbFind
		{
			FindClicked();
		}
		else if (object.ReferenceEquals(e.ClickedItem, tbOptions) && OptionsClicked != null) // tbOptions
		{
			OptionsClicked();
		}
	}

	/// <summary>
	/// The menu handlers from here on share one shape: ignore the designer, then raise the matching
	/// event if it has a subscriber. Several of them raise the same event as a toolbar button, so
	/// the owner handles both sources once.
	/// </summary>
	private void mnuSave_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (SaveClicked != null)
		{
			SaveClicked();
		}
	}

	private void mnuExit_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (ExitClicked != null)
		{
			ExitClicked();
		}
	}

	private void mnuCut_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (CutClicked != null)
		{
			CutClicked();
		}
	}

	private void mnuCopy_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (CopyClicked != null)
		{
			CopyClicked();
		}
	}

	private void mnuPaste_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (PasteClicked != null)
		{
			PasteClicked();
		}
	}

	private void mnuUndo_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (UndoClicked != null)
		{
			UndoClicked();
		}
	}

	private void mnuClear_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (ClearClicked != null)
		{
			ClearClicked();
		}
	}

	/// <summary>
	/// Raises SelectAllClicked, the same event as the tbSelectAll button.
	/// </summary>
	private void mnuSelectConvertedCode_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (SelectAllClicked != null)
		{
			SelectAllClicked();
		}
	}

	private void mnuInsertFile_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (InsertFileClicked != null)
		{
			InsertFileClicked();
		}
	}

	private void mnuFind_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (FindClicked != null)
		{
			FindClicked();
		}
	}

	private void mnuFindAgain_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (FindAgainClicked != null)
		{
			FindAgainClicked();
		}
	}

	private void mnuOptions_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (OptionsClicked != null)
		{
			OptionsClicked();
		}
	}

	private void mnuConversionGroups_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (ConversionGroupsClicked != null)
		{
			ConversionGroupsClicked();
		}
	}

	private void mnuConvertProject_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (ConvertProjectClicked != null)
		{
			ConvertProjectClicked();
		}
	}

	private void mnuConvertSnippet_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (ConvertSnippetClicked != null)
		{
			ConvertSnippetClicked();
		}
	}

	/// <summary>
	/// Raises ConvertSnippetClicked, the same event as the Convert Snippet item, so subscribers
	/// cannot tell the two apart.
	/// </summary>
	private void mnuConvertASPSnippet_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (ConvertSnippetClicked != null)
		{
			ConvertSnippetClicked();
		}
	}

	private void mnuConvertFolder_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (ConvertFolderClicked != null)
		{
			ConvertFolderClicked();
		}
	}

	private void mnuQuickFolderConvert_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (QuickFolderConvertClicked != null)
		{
			QuickFolderConvertClicked();
		}
	}

	private void mnuHelpContents_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (HelpContentsClicked != null)
		{
			HelpContentsClicked();
		}
	}

	private void mnuAbout_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (AboutClicked != null)
		{
			AboutClicked();
		}
	}
	/// <summary>
	/// Rebuilds the Convert Group submenu with one item per group name, in the order
	/// TorbeLio.SortedProjectGroups returns. Every item shares the caller's handler, so the handler
	/// reads the clicked item's text to tell groups apart.
	/// </summary>
	public void FillConversionGroups(System.EventHandler handler)
	{
		if (this.DesignMode)
		{
			return;
		}

		bool anyGroups = false;
		// Clearing first stops repeated calls from adding the same group names again.
		mnuConvertGroup.DropDownItems.Clear();
		List<string> groups = (List<string>)TorbeLio.SortedProjectGroups;
		for (int i = 0; i < groups.Count; i++)
		{
			mnuConvertGroup.DropDownItems.Add(groups[i], null, handler);
			anyGroups = true;
		}
		// An empty group list leaves the submenu empty and disabled. Three groups add three items
		// and enable it.
		mnuConvertGroup.Enabled = anyGroups;
	}

	/// <summary>
	/// Any selection other than HeaderFilesOnlyText stores false. The field is updated and saved
	/// before OutputStructureChanged is raised, so subscribers read the new value from
	/// OutputHeaderFilesOnly.
	/// </summary>
	private void cboOutputStructure_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (cboOutputStructure.SelectedItem.ToString() == HeaderFilesOnlyText)
		{
			outputHeaderFilesOnly = true;
		}
		else
		{
			outputHeaderFilesOnly = false;
		}

		// Saves "True" or "False" under OutputHeaderFilesOnlyKey on every selection change, even
		// when the value has not changed.
		TorbeLio.SetUserValue(OutputHeaderFilesOnlyKey, outputHeaderFilesOnly.ToString());

		if (OutputStructureChanged != null)
		{
			OutputStructureChanged();
		}
	}

	/// <summary>
	/// Mirrors the structure handler: the C++/CLI text sets true, anything else sets false. The
	/// value is saved under OutputCPlusPlusCLIKey before OutputLanguageChanged is raised.
	/// </summary>
	private void cboOutputLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		if (cboOutputLanguage.SelectedItem.ToString() == CPlusPlusCLIText)
		{
			outputCPlusPlusCLI = true;
		}
		else
		{
			outputCPlusPlusCLI = false;
		}

		TorbeLio.SetUserValue(OutputCPlusPlusCLIKey, outputCPlusPlusCLI.ToString());
		if (OutputLanguageChanged != null)
		{
			OutputLanguageChanged();
		}
	}

	/// <summary>
	/// Hands the ordering page to Process.Start without raising an event. UpdateMenuAndToolbar
	/// hides this item when _g19._g21 is nonzero.
	/// </summary>
	private void mnuOrderStandardEdition_Click(object sender, System.EventArgs e)
	{
		if (this.DesignMode)
		{
			return;
		}

		Process.Start("www.vendor.example/Order/Order.htm");
	}
}
