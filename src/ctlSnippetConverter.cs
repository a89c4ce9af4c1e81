/*
 * Hosts a two-pane snippet converter: the user types or pastes code into the left rich text box,
 * and the converted result is shown in the read-only right box, with a splitter between them. The
 * control does no converting itself; it raises ConvertClick, InsertFileClick, SaveClick and
 * SampleClick for its host to handle. It also forwards copy, cut, paste, undo, find and save
 * commands from a shared menu and toolbar object to the right pane. InitializeControl must be
 * called before anything else, because nearly every member returns early until it has run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JavaConverter;

internal class ctlSnippetConverter : UserControl
{
    /// <summary>
    /// Key under which the source pane width is stored and read back through TorbeLio by
    /// SaveSourcePaneWidth and RestoreSourcePaneWidth.
    /// </summary>
    private const String SourcePaneWidthKey = "Source Pane Width";

    /// <summary>
    /// Set only by InitializeControl and read through IsInitialized; while it is false, handlers,
    /// commands and the SourceCode setter do nothing.
    /// </summary>
    private bool _initialized;
    private ctlMenuAndToolbarControl _menuAndToolbar;
    /// <summary>
    /// Passed to Utilities.SaveResults when saving; only the overload that takes a limited flag
    /// turns it on.
    /// </summary>
    private bool _limitedMode = false;

    private RichTextBox txtTargetCode;
    private Splitter splitter1;
    private RichTextBox txtSourceCode;
    private ContextMenuStrip contextMenuStrip1;
    private ToolStripMenuItem mnuTargetSelectAndCopyAllRich;
    private ToolStripMenuItem mnuTargetSelectAndCopyAllPlain;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem mnuTargetClear;
    private ToolStripMenuItem mnuTargetCopyRich;
    private ToolStripMenuItem mnuTargetCopyPlain;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem mnuTargetSave;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItem mnuTargetFind;
    private ToolStripMenuItem mnuTargetCompareToOriginal;
    private ContextMenuStrip ctxSourceRightClickMenu;
    private ToolStripMenuItem mnuSourceConvert;
    private ToolStripMenuItem mnuSourceInsertFile;
    private ToolStripMenuItem mnuSourceConvertFromClipboard;
    private ToolStripSeparator toolStripSeparator12;
    private ToolStripMenuItem mnuSourceSelectAll;
    private ToolStripMenuItem mnuSourceClear;
    private ToolStripSeparator mnuSeparatorBeforeSamples;
    private ToolStripMenuItem mnuSamples;
    private ToolStripSeparator toolStripSeparator14;
    private ToolStripMenuItem mnuSourceFind;
    private ToolStripSeparator toolStripSeparator6;
    private ToolStripMenuItem mnuSourceCut;
    private ToolStripMenuItem mnuSourceCopy;
    private ToolStripMenuItem mnuSourcePaste;
    private ToolStripMenuItem mnuSourceUndo;
    private ToolStripMenuItem mnuSamplesHidden;
    private ToolTip toolTip1;
    private IContainer components;

    public ctlSnippetConverter()
    {
        InitializeComponent();
        // Hides the designer's "Hidden" child so the Samples submenu shows only the items added by
        // AddSample and AddSampleGroup.
        mnuSamplesHidden.Visible = false;
    }
    /// <summary>
    /// Runs the general setup first, then turns on limited mode, hides the samples and plain-text
    /// copy items, and drops "Rich Text" from the remaining copy captions.
    /// </summary>
    public void InitializeControl(ctlMenuAndToolbarControl menuAndToolbar, bool limited)
    {
        InitializeControl(menuAndToolbar);
        _limitedMode = true;

        mnuSeparatorBeforeSamples.Visible = false;
        mnuSamples.Visible = false;
        mnuTargetCopyPlain.Visible = false;
        mnuTargetSelectAndCopyAllPlain.Visible = false;

        mnuTargetSelectAndCopyAllRich.Text = "Select && Copy &All";
        mnuTargetCopyRich.Text = "&Copy Selected Text";
    }

    /// <summary>
    /// Each call adds another set of event subscriptions, so calling it twice would run every
    /// toolbar action twice. Toolbar Save is not wired for C++, which matches mnuTargetSave_Click
    /// sending C++ saves to the SaveClick event instead.
    /// </summary>
    public void InitializeControl(ctlMenuAndToolbarControl menuAndToolbar)
    {
        _initialized = true;
        _menuAndToolbar = menuAndToolbar;
        _menuAndToolbar.CopyClicked += new MenuAndToolbarEvent(CopySelection);
        _menuAndToolbar.CutClicked += new MenuAndToolbarEvent(CutSource);
        _menuAndToolbar.FindAgainClicked += new MenuAndToolbarEvent(FindAgain);
        _menuAndToolbar.FindClicked += new MenuAndToolbarEvent(StartFind);
        _menuAndToolbar.PasteClicked += new MenuAndToolbarEvent(PasteSource);
        _menuAndToolbar.SelectAllClicked += new MenuAndToolbarEvent(SelectAndCopyAllTarget);
        _menuAndToolbar.UndoClicked += new MenuAndToolbarEvent(UndoSource);
        if (SettingsLanguagesAndKeywords.Language != CodeLanguage.CPlusCode)
        {
            _menuAndToolbar.SaveClicked += new MenuAndToolbarEvent(SaveTargetCode);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Docking is applied starting from the last control added. So the source box takes the left
    /// edge, the splitter docks beside it, and the target box fills the rest; changing the
    /// Controls.Add order changes the layout. Ctrl+S converts in the source menu but saves in the
    /// target menu, and Ctrl+C and Ctrl+F appear in both menus.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ctlSnippetConverter));
        txtTargetCode = new RichTextBox();
        contextMenuStrip1 = new ContextMenuStrip(components);
        mnuTargetSelectAndCopyAllRich = new ToolStripMenuItem();
        mnuTargetSelectAndCopyAllPlain = new ToolStripMenuItem();
        toolStripSeparator1 = new ToolStripSeparator();
        mnuTargetClear = new ToolStripMenuItem();
        mnuTargetCopyRich = new ToolStripMenuItem();
        mnuTargetCopyPlain = new ToolStripMenuItem();
        toolStripSeparator2 = new ToolStripSeparator();
        mnuTargetSave = new ToolStripMenuItem();
        toolStripSeparator3 = new ToolStripSeparator();
        mnuTargetFind = new ToolStripMenuItem();
        mnuTargetCompareToOriginal = new ToolStripMenuItem();
        splitter1 = new Splitter();
        txtSourceCode = new RichTextBox();
        ctxSourceRightClickMenu = new ContextMenuStrip(components);
        mnuSourceConvert = new ToolStripMenuItem();
        mnuSourceInsertFile = new ToolStripMenuItem();
        mnuSourceConvertFromClipboard = new ToolStripMenuItem();
        toolStripSeparator12 = new ToolStripSeparator();
        mnuSourceSelectAll = new ToolStripMenuItem();
        mnuSourceClear = new ToolStripMenuItem();
        mnuSeparatorBeforeSamples = new ToolStripSeparator();
        mnuSamples = new ToolStripMenuItem();
        mnuSamplesHidden = new ToolStripMenuItem();
        toolStripSeparator14 = new ToolStripSeparator();
        mnuSourceFind = new ToolStripMenuItem();
        toolStripSeparator6 = new ToolStripSeparator();
        mnuSourceCut = new ToolStripMenuItem();
        mnuSourceCopy = new ToolStripMenuItem();
        mnuSourcePaste = new ToolStripMenuItem();
        mnuSourceUndo = new ToolStripMenuItem();
        toolTip1 = new ToolTip(components);
        contextMenuStrip1.SuspendLayout();
        ctxSourceRightClickMenu.SuspendLayout();
        SuspendLayout();

        txtTargetCode.BackColor = Color.White;
        txtTargetCode.ContextMenuStrip = contextMenuStrip1;
        txtTargetCode.DetectUrls = false;
        txtTargetCode.Dock = DockStyle.Fill;
        txtTargetCode.Font = new Font("Courier New", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
        txtTargetCode.HideSelection = false;
        txtTargetCode.Location = new Point(364, 0);
        txtTargetCode.MaxLength = 2000000;
        txtTargetCode.Name = "txtTargetCode";
        txtTargetCode.ReadOnly = true;
        txtTargetCode.Size = new Size(360, 379);
        txtTargetCode.TabIndex = 40;
        txtTargetCode.Text = "";
        toolTip1.SetToolTip(txtTargetCode, "The converted output will appear in this window");
        txtTargetCode.WordWrap = false;
        txtTargetCode.Enter += new EventHandler(txtTargetCode_Enter);

        contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            mnuTargetSelectAndCopyAllRich,
            mnuTargetSelectAndCopyAllPlain,
            toolStripSeparator1,
            mnuTargetClear,
            mnuTargetCopyRich,
            mnuTargetCopyPlain,
            toolStripSeparator2,
            mnuTargetSave,
            toolStripSeparator3,
            mnuTargetFind,
            mnuTargetCompareToOriginal});
        contextMenuStrip1.Name = "contextMenuStrip1";
        contextMenuStrip1.Size = new Size(315, 220);

        mnuTargetSelectAndCopyAllRich.Image = (Image)resources.GetObject("mnuTargetSelectAndCopyAllRich.Image");
        mnuTargetSelectAndCopyAllRich.Name = "mnuTargetSelectAndCopyAllRich";
        mnuTargetSelectAndCopyAllRich.Size = new Size(314, 22);
        mnuTargetSelectAndCopyAllRich.Text = "Select && Copy &All Rich Text";
        mnuTargetSelectAndCopyAllRich.Click += new EventHandler(mnuTargetSelectAndCopyAllRich_Click);

        mnuTargetSelectAndCopyAllPlain.Name = "mnuTargetSelectAndCopyAllPlain";
        mnuTargetSelectAndCopyAllPlain.Size = new Size(314, 22);
        mnuTargetSelectAndCopyAllPlain.Text = "Select && Copy All &Plain Text";
        mnuTargetSelectAndCopyAllPlain.Click += new EventHandler(mnuTargetSelectAndCopyAllPlain_Click);

        toolStripSeparator1.Name = "toolStripSeparator1";
        toolStripSeparator1.Size = new Size(311, 6);

        mnuTargetClear.Name = "mnuTargetClear";
        mnuTargetClear.Size = new Size(314, 22);
        mnuTargetClear.Text = "C&lear";
        mnuTargetClear.Click += new EventHandler(mnuTargetClear_Click);

        mnuTargetCopyRich.Name = "mnuTargetCopyRich";
        mnuTargetCopyRich.ShortcutKeys = Keys.Control | Keys.C;
        mnuTargetCopyRich.Size = new Size(314, 22);
        mnuTargetCopyRich.Text = "&Copy Selected Rich Text";
        mnuTargetCopyRich.Click += new EventHandler(mnuTargetCopyRich_Click);

        mnuTargetCopyPlain.Name = "mnuTargetCopyPlain";
        mnuTargetCopyPlain.ShortcutKeys = Keys.Control | Keys.P;
        mnuTargetCopyPlain.Size = new Size(314, 22);
        mnuTargetCopyPlain.Text = "Copy Selected Plain &Text";
        mnuTargetCopyPlain.Click += new EventHandler(mnuTargetCopyPlain_Click);

        toolStripSeparator2.Name = "toolStripSeparator2";
        toolStripSeparator2.Size = new Size(311, 6);

        mnuTargetSave.Image = (Image)resources.GetObject("mnuTargetSave.Image");
        mnuTargetSave.Name = "mnuTargetSave";
        mnuTargetSave.ShortcutKeys = Keys.Control | Keys.S;
        mnuTargetSave.Size = new Size(314, 22);
        mnuTargetSave.Text = "&Save...";
        mnuTargetSave.Click += new EventHandler(mnuTargetSave_Click);

        toolStripSeparator3.Name = "toolStripSeparator3";
        toolStripSeparator3.Size = new Size(311, 6);

        mnuTargetFind.Image = (Image)resources.GetObject("mnuTargetFind.Image");
        mnuTargetFind.Name = "mnuTargetFind";
        mnuTargetFind.ShortcutKeys = Keys.Control | Keys.F;
        mnuTargetFind.Size = new Size(314, 22);
        mnuTargetFind.Text = "&Find...";
        mnuTargetFind.Click += new EventHandler(mnuTargetFind_Click);

        mnuTargetCompareToOriginal.Name = "mnuTargetCompareToOriginal";
        mnuTargetCompareToOriginal.ShortcutKeys = Keys.Control | Keys.O;
        mnuTargetCompareToOriginal.Size = new Size(314, 22);
        mnuTargetCompareToOriginal.Text = "Scroll &Original Code to Same Position";
        mnuTargetCompareToOriginal.Click += new EventHandler(mnuTargetCompareToOriginal_Click);

        splitter1.BackColor = SystemColors.Control;
        splitter1.Location = new Point(360, 0);
        splitter1.Name = "splitter1";
        splitter1.Size = new Size(4, 379);
        splitter1.TabIndex = 39;
        splitter1.TabStop = false;

        txtSourceCode.AcceptsTab = true;
        txtSourceCode.BackColor = Color.White;
        txtSourceCode.ContextMenuStrip = ctxSourceRightClickMenu;
        txtSourceCode.DetectUrls = false;
        txtSourceCode.Dock = DockStyle.Left;
        txtSourceCode.Font = new Font("Courier New", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
        txtSourceCode.HideSelection = false;
        txtSourceCode.Location = new Point(0, 0);
        txtSourceCode.MaxLength = 2000000;
        txtSourceCode.Name = "txtSourceCode";
        txtSourceCode.Size = new Size(360, 379);
        txtSourceCode.TabIndex = 38;
        txtSourceCode.Text = "";
        toolTip1.SetToolTip(txtSourceCode, "Enter code to convert in this window");
        txtSourceCode.WordWrap = false;
        txtSourceCode.Enter += new EventHandler(txtSourceCode_Enter);

        ctxSourceRightClickMenu.Items.AddRange(new ToolStripItem[] {
            mnuSourceConvert,
            mnuSourceInsertFile,
            mnuSourceConvertFromClipboard,
            toolStripSeparator12,
            mnuSourceSelectAll,
            mnuSourceClear,
            mnuSeparatorBeforeSamples,
            mnuSamples,
            toolStripSeparator14,
            mnuSourceFind,
            toolStripSeparator6,
            mnuSourceCut,
            mnuSourceCopy,
            mnuSourcePaste,
            mnuSourceUndo});
        ctxSourceRightClickMenu.Name = "ctxSourceRightClickMenu";
        ctxSourceRightClickMenu.Size = new Size(220, 270);

        mnuSourceConvert.Image = (Image)resources.GetObject("mnuSourceConvert.Image");
        mnuSourceConvert.Name = "mnuSourceConvert";
        mnuSourceConvert.ShortcutKeys = Keys.Control | Keys.S;
        mnuSourceConvert.Size = new Size(219, 22);
        mnuSourceConvert.Text = "Con&vert Snippet";
        mnuSourceConvert.Click += new EventHandler(mnuSourceConvert_Click);

        mnuSourceInsertFile.Image = (Image)resources.GetObject("mnuSourceInsertFile.Image");
        mnuSourceInsertFile.Name = "mnuSourceInsertFile";
        mnuSourceInsertFile.Size = new Size(219, 22);
        mnuSourceInsertFile.Text = "&Insert File...";
        mnuSourceInsertFile.Click += new EventHandler(mnuSourceInsertFile_Click);

        mnuSourceConvertFromClipboard.Name = "mnuSourceConvertFromClipboard";
        mnuSourceConvertFromClipboard.ShortcutKeys = Keys.F5;
        mnuSourceConvertFromClipboard.Size = new Size(219, 22);
        mnuSourceConvertFromClipboard.Text = "Co&nvert from Clipboard";
        mnuSourceConvertFromClipboard.Click += new EventHandler(mnuSourceConvertFromClipboard_Click);

        toolStripSeparator12.Name = "toolStripSeparator12";
        toolStripSeparator12.Size = new Size(216, 6);

        mnuSourceSelectAll.Name = "mnuSourceSelectAll";
        mnuSourceSelectAll.Size = new Size(219, 22);
        mnuSourceSelectAll.Text = "Select && Copy &All";
        mnuSourceSelectAll.Click += new EventHandler(mnuSourceSelectAll_Click);

        mnuSourceClear.Name = "mnuSourceClear";
        mnuSourceClear.Size = new Size(219, 22);
        mnuSourceClear.Text = "C&lear";
        mnuSourceClear.Click += new EventHandler(mnuSourceClear_Click);

        mnuSeparatorBeforeSamples.Name = "mnuSeparatorBeforeSamples";
        mnuSeparatorBeforeSamples.Size = new Size(216, 6);

        mnuSamples.DropDownItems.AddRange(new ToolStripItem[] {
            mnuSamplesHidden});
        mnuSamples.Name = "mnuSamples";
        mnuSamples.Size = new Size(219, 22);
        mnuSamples.Text = "&Samples";

        mnuSamplesHidden.Name = "mnuSamplesHidden";
        mnuSamplesHidden.Size = new Size(113, 22);
        mnuSamplesHidden.Text = "Hidden";

        toolStripSeparator14.Name = "toolStripSeparator14";
        toolStripSeparator14.Size = new Size(216, 6);

        mnuSourceFind.Image = (Image)resources.GetObject("mnuSourceFind.Image");
        mnuSourceFind.Name = "mnuSourceFind";
        mnuSourceFind.ShortcutKeys = Keys.Control | Keys.F;
        mnuSourceFind.Size = new Size(219, 22);
        mnuSourceFind.Text = "&Find...";
        mnuSourceFind.Click += new EventHandler(mnuSourceFind_Click);

        toolStripSeparator6.Name = "toolStripSeparator6";
        toolStripSeparator6.Size = new Size(216, 6);

        mnuSourceCut.Name = "mnuSourceCut";
        mnuSourceCut.ShortcutKeys = Keys.Control | Keys.X;
        mnuSourceCut.Size = new Size(219, 22);
        mnuSourceCut.Text = "Cu&t";
        mnuSourceCut.Click += new EventHandler(mnuSourceCut_Click);

        mnuSourceCopy.Name = "mnuSourceCopy";
        mnuSourceCopy.ShortcutKeys = Keys.Control | Keys.C;
        mnuSourceCopy.Size = new Size(219, 22);
        mnuSourceCopy.Text = "&Copy";
        mnuSourceCopy.Click += new EventHandler(mnuSourceCopy_Click);

        mnuSourcePaste.Name = "mnuSourcePaste";
        mnuSourcePaste.ShortcutKeys = Keys.Control | Keys.V;
        mnuSourcePaste.Size = new Size(219, 22);
        mnuSourcePaste.Text = "&Paste";
        mnuSourcePaste.Click += new EventHandler(mnuSourcePaste_Click);

        mnuSourceUndo.Name = "mnuSourceUndo";
        mnuSourceUndo.ShortcutKeys = Keys.Control | Keys.Z;
        mnuSourceUndo.Size = new Size(219, 22);
        mnuSourceUndo.Text = "&Undo";
        mnuSourceUndo.Click += new EventHandler(mnuSourceUndo_Click);

        toolTip1.Popup += new PopupEventHandler(toolTip1_Popup);

        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(txtTargetCode);
        Controls.Add(splitter1);
        Controls.Add(txtSourceCode);
        Name = "ctlSnippetConverter";
        Size = new Size(724, 379);
        contextMenuStrip1.ResumeLayout(false);
        ctxSourceRightClickMenu.ResumeLayout(false);
        ResumeLayout(false);
    }

    /// <summary>
    /// Write-only; lets the host enable or disable the Convert Snippet menu item.
    /// </summary>
    public Boolean ConvertMenuEnabled
    {
        set { mnuSourceConvert.Enabled = value; }
    }

    /// <summary>
    /// These events are raised only when they have subscribers; with none, the matching menu click
    /// does nothing.
    /// </summary>
    public event SnippetConverterEvent ConvertClick;
    public event SnippetConverterEvent InsertFileClick;
    public event SnippetConverterEvent SaveClick;
    public event SampleClickEvent SampleClick;

    /// <summary>
    /// The Tag always holds the Sample attached by AddSample or AddSampleGroup, which is the only
    /// code that wires this handler.
    /// </summary>
    private void mnuSample_Click(Object sender, EventArgs e)
    {
        if (SampleClick != null) { SampleClick((Sample)((ToolStripItem)sender).Tag); }
    }

    public void AddSample(String text, Sample sample)
    {
        var item = mnuSamples.DropDownItems.Add(text, null, mnuSample_Click);
        item.Tag = sample;
    }

    public void AddSampleGroup(String text, Dictionary<String, Sample> samples)
    {
        // The group item has no click handler of its own. The cast relies on the Samples submenu
        // creating menu items. An empty dictionary leaves a group with no children.
        var groupItem = mnuSamples.DropDownItems.Add(text, null, null);
        foreach (var entry in samples)
        {
            var item = ((ToolStripMenuItem)groupItem).DropDownItems.Add(entry.Key, null, mnuSample_Click);
            item.Tag = entry.Value;
        }
    }

    private void txtSourceCode_Enter(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        CodeSearch.SearchBox = txtSourceCode;
    }

    /// <summary>
    /// Clearing the source selection matters because CopySelection copies from the source box
    /// first. Without this, Copy would still act on an old source selection while the user works in
    /// the target.
    /// </summary>
    private void txtTargetCode_Enter(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        txtSourceCode.SelectionLength = 0;
        CodeSearch.SearchBox = txtTargetCode;
    }

    private void mnuSourceConvert_Click(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        if(ConvertClick != null)
        {
            ConvertClick();
        }
    }

    private void mnuSourceInsertFile_Click(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        if(InsertFileClick != null)
        {
            InsertFileClick();
        }
    }

    /// <summary>
    /// Clears both panes, pastes the clipboard text, and converts only if something arrived. For
    /// example, an empty or non-text clipboard leaves the source empty, so ConvertClick is not
    /// raised. UpdateTargetCommands runs right after the clear so the target commands are disabled
    /// while the target is empty.
    /// </summary>
    private void mnuSourceConvertFromClipboard_Click(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        txtTargetCode.Clear();
        UpdateTargetCommands();

        txtSourceCode.Clear();
        PasteSource();

        if(txtSourceCode.Text.Length > 0 && ConvertClick != null)
        {
            ConvertClick();
        }
    }

    private void mnuSourceSelectAll_Click(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        txtSourceCode.Focus();
        txtSourceCode.SelectAll();
        txtSourceCode.Copy();
    }

    private void mnuSourceClear_Click(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        txtSourceCode.Clear();
        txtSourceCode.Focus();
    }

    private void mnuSourceFind_Click(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        ShowFind(txtSourceCode);
    }

    private void mnuSourceCut_Click(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        CutSource();
    }

    public void CutSource()
    {
        if(!IsInitialized) { return; }
        txtSourceCode.Cut();
    }

    /// <summary>
    /// Copies the source selection if there is one; otherwise it copies the target selection, and
    /// with neither it does nothing.
    /// </summary>
    public void CopySelection()
    {
        if(!IsInitialized) { return; }
        if (txtSourceCode.SelectionLength > 0)
        {
            txtSourceCode.Copy();
        }
        else if (txtTargetCode.SelectionLength > 0)
        {
            txtTargetCode.Copy();
        }
    }

    private void mnuSourceCopy_Click(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        txtSourceCode.Copy();
    }

    private void mnuSourcePaste_Click(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        PasteSource();
    }

    /// <summary>
    /// Pastes only the Unicode text format, so rich formatting on the clipboard is not carried into
    /// the source box.
    /// </summary>
    public void PasteSource()
    {
        if(!IsInitialized) { return; }
        DataFormats.Format format = DataFormats.GetFormat(DataFormats.UnicodeText);
        txtSourceCode.Paste(format);
    }

    private void mnuSourceUndo_Click(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        txtSourceCode.Undo();
    }

    public void UndoSource()
    {
        if(!IsInitialized) { return; }
        txtSourceCode.Undo();
    }

    public void ClearAll()
    {
        if(!IsInitialized) { return; }
        txtTargetCode.Clear();
        txtSourceCode.Clear();
    }

    /// done for target only
    public void ClearTarget()
    {
        // Unlike mnuTargetClear_Click, this neither checks initialization nor refreshes the
        // commands, so callers must call UpdateTargetCommands themselves.
        txtTargetCode.Clear();
    }

    private void mnuTargetSelectAndCopyAllRich_Click(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        SelectAndCopyAllTarget();
    }

    public void FocusSourceCode()
    {
        if(!IsInitialized) { return; }
        txtSourceCode.Focus();
    }

    public void SelectAndCopyAllTarget()
    {
        if(!IsInitialized) { return; }
        txtTargetCode.SelectAll();
        txtTargetCode.Copy();
    }

    /// <summary>
    /// Copies a plain string rather than RTF. The rich text box stores line breaks as "\n", so each
    /// one is replaced, turning "a\nb" into "a", then Constants.NewLineString, then "b".
    /// </summary>
    private void mnuTargetSelectAndCopyAllPlain_Click(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        txtTargetCode.SelectAll();
        Clipboard.SetDataObject(txtTargetCode.Text.Replace("\n", Constants.NewLineString));
    }

    private void mnuTargetClear_Click(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        txtTargetCode.Clear();
        UpdateTargetCommands();
    }

    private void mnuTargetCopyRich_Click(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        txtTargetCode.Copy();
    }

    private void mnuTargetCopyPlain_Click(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        Clipboard.SetDataObject(txtTargetCode.SelectedText.Replace("\n", Constants.NewLineString));
    }

    /// <summary>
    /// C++ output with a SaveClick subscriber is saved by the host; every other case goes through
    /// SaveTargetCode.
    /// </summary>
    private void mnuTargetSave_Click(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        if(SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode && SaveClick != null)
        {
            SaveClick();
        }
        else
        {
            SaveTargetCode();
        }
    }

    private void mnuTargetFind_Click(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        ShowFind(txtTargetCode);
    }

    public void SaveTargetCode()
    {
        if(!IsInitialized) { return; }
        Utilities.SaveResults("", txtTargetCode.Text, _limitedMode);
    }

    public void StartFind()
    {
        if (!IsInitialized) { return; }
        ShowFind(null);
    }

    /// <summary>
    /// Does nothing until a search term has been entered through the find dialog.
    /// </summary>
    public void FindAgain()
    {
        if(!IsInitialized) { return; }
        if(CodeSearch.SearchTerm.Length > 0)
        {
            CodeSearch.FindNext();
        }
    }

    /// <summary>
    /// A null argument means "whichever pane the user is in": the source box if it has focus,
    /// otherwise the target. After the dialog closes, Find Again is enabled only if a search term
    /// now exists.
    /// </summary>
    private void ShowFind(RichTextBox textBox)
    {
        if (!IsInitialized) { return; }
        RichTextBox searchBox = null;
        if (textBox == null)
        {
            if (txtSourceCode.Focused)
            {
                searchBox = txtSourceCode;
            }
            else
            {
                searchBox = txtTargetCode;
            }
        }
        else
        {
            searchBox = textBox;
        }

        LineToRestore codeKind;
        if (searchBox == txtSourceCode)
        {
            codeKind = LineToRestore.OriginalCode;
        }
        else
        {
            codeKind = LineToRestore.ConvertedCode;
        }

        CodeSearch.ShowFindDialog(searchBox, codeKind);

        if (_menuAndToolbar != null)
        {
            _menuAndToolbar.FindAgainEnabled = (CodeSearch.SearchTerm.Length > 0);
        }
    }

    /// <summary>
    /// Moves the source caret to the same relative position as the target caret. For example, a
    /// caret at 250 in a 1000-character target gives a ratio of 0.25, which places the caret at 100
    /// in a 400-character source. The length check prevents dividing by zero.
    /// </summary>
    private void mnuTargetCompareToOriginal_Click(Object sender, EventArgs e)
    {
        if(!IsInitialized) { return; }
        if(txtTargetCode.Text.Length > 0 && txtSourceCode.Text.Length > 0)
        {
            Double ratio = (Double)txtTargetCode.SelectionStart / (Double)txtTargetCode.Text.Length;
            txtSourceCode.SelectionStart = (Int32)Math.Floor((Double)(ratio * txtSourceCode.Text.Length));
            txtSourceCode.Focus();
            txtSourceCode.ScrollToCaret();
        }
    }

    public String SourceCode
    {
        get { return txtSourceCode.Text; }
        set
        {
            // Assignments made before initialization are dropped silently. Non-empty text puts the
            // caret at the start.
            if(!IsInitialized) { return; }
            txtSourceCode.Text = value;
            if (value.Length > 0)
            {
                txtSourceCode.SelectionStart = 0;
            }
        }
    }

    public RichTextBox SourceCodeBox
    {
        get { return txtSourceCode; }
    }

    public String TargetCode
    {
        get { return txtTargetCode.Text; }
        set { txtTargetCode.Text = value; }
    }

    public RichTextBox TargetCodeBox
    {
        get { return txtTargetCode; }
    }

    /// <summary>
    /// The current width serves as the default when nothing is stored. A stored width is applied
    /// only if it leaves at least 100 pixels; in a 724-pixel-wide control it must be under 624.
    /// </summary>
    public void RestoreSourcePaneWidth()
    {
        if(!IsInitialized) { return; }
        Int32 width = ConvertLiteral.ParseInt(TorbeLio.GetUserValue(SourcePaneWidthKey, txtSourceCode.Width.ToString()));
        if (width < this.Width - 100)
        {
            txtSourceCode.Width = width;
        }
    }

    public void SaveSourcePaneWidth()
    {
        if(!IsInitialized) { return; }
        TorbeLio.SetUserValue(SourcePaneWidthKey, txtSourceCode.Width.ToString());
    }

    /// <summary>
    /// Trimmed text is tested, so a target holding only whitespace counts as empty and disables
    /// save, copy, clear, find and compare.
    /// </summary>
    public void UpdateTargetCommands()
    {
        if(!IsInitialized) { return; }
        Boolean hasText = (txtTargetCode.Text.Trim().Length > 0);

        mnuTargetSave.Enabled = hasText;
        if (_menuAndToolbar != null)
        {
            _menuAndToolbar.MenuSaveEnabled = hasText;
            _menuAndToolbar.SaveEnabled = hasText;
        }

        mnuTargetSelectAndCopyAllRich.Enabled = hasText;
        mnuTargetSelectAndCopyAllPlain.Enabled = hasText;
        if (_menuAndToolbar != null)
        {
            _menuAndToolbar.SelectConvertedCodeEnabled = hasText;
            _menuAndToolbar.SelectAllEnabled = hasText;
        }

        mnuTargetCopyRich.Enabled = hasText;
        mnuTargetCopyPlain.Enabled = hasText;

        mnuTargetClear.Enabled = hasText;
        mnuTargetFind.Enabled = hasText;
        mnuTargetCompareToOriginal.Enabled = hasText;
    }

    private Boolean IsInitialized { get { if (_initialized) { return true; } else { return false; } } }

    /// <summary>
    /// Cancels every tooltip of this control, including the target pane's, once the source has
    /// text, so the hints show only while the source is empty.
    /// </summary>
    private void toolTip1_Popup(object sender, PopupEventArgs e)
    {
        if (txtSourceCode.Text.Length > 0)
        {
            e.Cancel = true;
        }

    }

}
