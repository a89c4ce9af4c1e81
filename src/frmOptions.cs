/*
 * Loads the converter's options from the static settings classes into this dialog's controls and
 * child option controls, shows the dialog modally from inside the constructor, and hands back
 * through the out parameter whether the user confirmed. OK first runs its checks (renaming token,
 * global defines file, string replacements); if any check fails it returns and leaves the dialog
 * open. Only after all of them pass does it write the values back. The preprocessing group has two
 * exclusive modes: preprocess with an omit-or-comment choice, or a NetBeans-preprocessor flag plus
 * token lists. UpdatePreprocessOptions and the two checkbox handlers keep the controls' enabled
 * states consistent with the mode, and OK stores only the active mode's values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CSharp_To_Java_Converter;

internal class frmOptions:Form
{
    /// <summary>
    /// Stays false unless cmdOK_Click runs to its end, so Cancel, closing the window, or a failed
    /// check all report false to the caller.
    /// </summary>
    bool boolOk;

    Button cmdOK;
    Button cmdCancel;
    private TabControl tabControl1;
    private TabPage tabCodeFormatting;
    private LinkLabel linkCodeFormatting;
    private TabPage tabGlobalFunctionReplacements;
    private LinkLabel linkFunctionReplacements;
    private TabPage tabStringReplacements;
    private LinkLabel linkCustomReplacements;
    private TabPage tabHeaderFiles;
    private LinkLabel linkHeaderFiles;
    private TabPage tabMisc;
    private TextBox txtFileExtensions;
    private Label label1;
    private TextBox txtCodeInCommentsTag;
    private Label label5;
    private CheckBox chkSuppressNotesAndWarnings;
    private LinkLabel linkMisc;
    private IContainer components = null;

    private CheckBox chkOmitFinalKeywordsOnMethods;
    private CheckBox chkDetectCopyAssignmentOrConstruction;
    private ctlBraces ctlBraces1;
    private ctlIndentation ctlIndentation1;
    private ctlCustomStringReplacements ctlCustomStringReplacements1;
    private ctlCPlusFunctionReplacements ctlCPlusFunctionReplacements1;
    private TabPage tabPackageOptions;
    private LinkLabel linkPackageAndFileOptions;
    private ctlJavaTargetPackageAndFileOptions ctlJavaTargetPackageAndFileOptions1;
    private ctlRenamingToken ctlRenamingToken1;
    private ctlSpacingOptions ctlSpacingOptions1;
    private GroupBox groupBox1;
    private RadioButton optCommentInactiveCode;
    private RadioButton optOmitInactiveCode;
    private TextBox txtGlobalDefinesFile;
    private Label lblGlobalDefinesFile;
    private CheckBox chkPreprocessCode;
    private TextBox txtCopyUnconvertedTokens;
    private Label lblCopyCodeUnconverted;
    private TextBox txtOmitFromConversionTokens;
    private Label lblOmitCodeRegions;
    private CheckBox chkTargetNetBeansPreprocessor;
    private CheckBox chkExpandMacrosInline;
    private Button cmdGlobalDefinesBrowse;
    private TabPage tabTypeAndMemberReplacements;
    private LinkLabel linkCustomMemberReplacements;
    private ctlTypeAndMemberReplacements ctlTypeAndMemberReplacements1;
    private ctlHeaderFileOptions ctlHeaderFileOptions1;

    /// <summary>
    /// ShowDialog blocks, so the whole edit session happens inside this constructor and ok is known
    /// when it returns.
    /// </summary>
    internal frmOptions(out bool ok)
    {
        InitializeComponent();
        clsFormHelper.SetFormIcon(this);
        ctlCPlusFunctionReplacements1.SetOwnerForm(this);
        ctlHeaderFileOptions1.SetOwnerForm(this);
        ctlTypeAndMemberReplacements1.Initialize(this);
        ctlCustomStringReplacements1.InitializeControl();
        chkOmitFinalKeywordsOnMethods.Checked = JavaOptions.OmitFinalKeywordOnMethods;
        chkDetectCopyAssignmentOrConstruction.Checked = Settings.DetectAssignmentAndCopyConstruction;
        chkSuppressNotesAndWarnings.Checked = ConversionOptions.SuppressNotesAndWarnings;
        txtFileExtensions.Text = Settings.FileExtensions;
        txtCodeInCommentsTag.Text = ConversionOptions.CodeInCommentsTag;
        chkExpandMacrosInline.Checked = Settings.ExpandMacros;
        // Setting this to true fires chkPreprocessCode_CheckedChanged. When the value stays false
        // no event fires, which is why UpdatePreprocessOptions is also called explicitly below.
        chkPreprocessCode.Checked = SettingsPreprocessorAndConstants.PreprocessPrecode;
        txtGlobalDefinesFile.Text = SettingsPreprocessorAndConstants.NetBeansGlobalDefinesFile;

        // In preprocessing mode only the radio choice is loaded. The NetBeans flag and token boxes
        // are left empty because OK clears them in this mode.
        if (SettingsPreprocessorAndConstants.PreprocessPrecode)
        {
            if (SettingsPreprocessorAndConstants.OmitPreprocessedInactiveCode)
                optOmitInactiveCode.Checked = true;
            else
                optCommentInactiveCode.Checked = true;
        }
        else
        {
            // Checking this fires its handler, which disables and unchecks chkPreprocessCode;
            // preprocessing is already off here.
            chkTargetNetBeansPreprocessor.Checked = SettingsPreprocessorAndConstants.NetBeansExplicitPreprocessor;
            txtCopyUnconvertedTokens.Text = ConversionOptions.CodeInactiveTokens;
            txtOmitFromConversionTokens.Text = ConversionOptions.OmitInactiveTokens;
        }

        // Must run before ShowDialog so the enabled states match the loaded mode.
        UpdatePreprocessOptions();
        this.ShowDialog(_g19._g37);
        ok = boolOk;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(frmOptions));
        cmdOK = new Button();
        cmdCancel = new Button();
        tabControl1 = new TabControl();
        tabCodeFormatting = new TabPage();
        ctlSpacingOptions1 = new ctlSpacingOptions();
        ctlRenamingToken1 = new ctlRenamingToken();
        ctlIndentation1 = new ctlIndentation();
        ctlBraces1 = new ctlBraces();
        linkCodeFormatting = new LinkLabel();
        tabGlobalFunctionReplacements = new TabPage();
        ctlCPlusFunctionReplacements1 = new ctlCPlusFunctionReplacements();
        linkFunctionReplacements = new LinkLabel();
        tabTypeAndMemberReplacements = new TabPage();
        linkCustomMemberReplacements = new LinkLabel();
        ctlTypeAndMemberReplacements1 = new ctlTypeAndMemberReplacements();
        tabStringReplacements = new TabPage();
        ctlCustomStringReplacements1 = new ctlCustomStringReplacements();
        linkCustomReplacements = new LinkLabel();
        tabHeaderFiles = new TabPage();
        ctlHeaderFileOptions1 = new ctlHeaderFileOptions();
        linkHeaderFiles = new LinkLabel();
        tabPackageOptions = new TabPage();
        ctlJavaTargetPackageAndFileOptions1 = new ctlJavaTargetPackageAndFileOptions();
        linkPackageAndFileOptions = new LinkLabel();
        tabMisc = new TabPage();
        groupBox1 = new GroupBox();
        cmdGlobalDefinesBrowse = new Button();
        txtCopyUnconvertedTokens = new TextBox();
        lblCopyCodeUnconverted = new Label();
        txtOmitFromConversionTokens = new TextBox();
        lblOmitCodeRegions = new Label();
        chkTargetNetBeansPreprocessor = new CheckBox();
        chkExpandMacrosInline = new CheckBox();
        optCommentInactiveCode = new RadioButton();
        optOmitInactiveCode = new RadioButton();
        txtGlobalDefinesFile = new TextBox();
        lblGlobalDefinesFile = new Label();
        chkPreprocessCode = new CheckBox();
        chkOmitFinalKeywordsOnMethods = new CheckBox();
        chkDetectCopyAssignmentOrConstruction = new CheckBox();
        txtFileExtensions = new TextBox();
        label1 = new Label();
        txtCodeInCommentsTag = new TextBox();
        label5 = new Label();
        chkSuppressNotesAndWarnings = new CheckBox();
        linkMisc = new LinkLabel();
        tabControl1.SuspendLayout();
        tabCodeFormatting.SuspendLayout();
        tabGlobalFunctionReplacements.SuspendLayout();
        tabTypeAndMemberReplacements.SuspendLayout();
        tabStringReplacements.SuspendLayout();
        tabHeaderFiles.SuspendLayout();
        tabPackageOptions.SuspendLayout();
        tabMisc.SuspendLayout();
        groupBox1.SuspendLayout();
        SuspendLayout();
        //
        // cmdOK
        //
        cmdOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        cmdOK.Location = new Point(574, 405);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new Size(75, 23);
        cmdOK.TabIndex = 20;
        cmdOK.Text = "OK";
        cmdOK.Click += cmdOK_Click;
        //
        // cmdCancel
        //
        cmdCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        cmdCancel.DialogResult = DialogResult.Cancel;
        cmdCancel.Location = new Point(655, 405);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new Size(75, 23);
        cmdCancel.TabIndex = 21;
        cmdCancel.Text = "Cancel";
        cmdCancel.Click += cmdCancel_Click;
        //
        // tabControl1
        //
        tabControl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
        tabControl1.Controls.Add(tabCodeFormatting);
        tabControl1.Controls.Add(tabGlobalFunctionReplacements);
        tabControl1.Controls.Add(tabTypeAndMemberReplacements);
        tabControl1.Controls.Add(tabStringReplacements);
        tabControl1.Controls.Add(tabHeaderFiles);
        tabControl1.Controls.Add(tabPackageOptions);
        tabControl1.Controls.Add(tabMisc);
        tabControl1.Location = new Point(8, 8);
        tabControl1.Name = "tabControl1";
        tabControl1.SelectedIndex = 0;
        tabControl1.Size = new Size(717, 391);
        tabControl1.TabIndex = 25;
        //
        // tabCodeFormatting
        //
        tabCodeFormatting.Controls.Add(ctlSpacingOptions1);
        tabCodeFormatting.Controls.Add(ctlRenamingToken1);
        tabCodeFormatting.Controls.Add(ctlIndentation1);
        tabCodeFormatting.Controls.Add(ctlBraces1);
        tabCodeFormatting.Controls.Add(linkCodeFormatting);
        tabCodeFormatting.Location = new Point(4, 22);
        tabCodeFormatting.Name = "tabCodeFormatting";
        tabCodeFormatting.Size = new Size(709, 365);
        tabCodeFormatting.TabIndex = 2;
        tabCodeFormatting.Text = "Formatting";
        tabCodeFormatting.UseVisualStyleBackColor = true;
        //
        // ctlSpacingOptions1
        //
        ctlSpacingOptions1.Location = new Point(353, 17);
        ctlSpacingOptions1.Name = "ctlSpacingOptions1";
        ctlSpacingOptions1.Size = new Size(276, 268);
        ctlSpacingOptions1.TabIndex = 3;
        //
        // ctlRenamingToken1
        //
        ctlRenamingToken1.Location = new Point(22, 145);
        ctlRenamingToken1.Name = "ctlRenamingToken1";
        ctlRenamingToken1.Size = new Size(306, 64);
        ctlRenamingToken1.TabIndex = 1;
        //
        // ctlIndentation1
        //
        ctlIndentation1.Location = new Point(22, 208);
        ctlIndentation1.Name = "ctlIndentation1";
        ctlIndentation1.Size = new Size(306, 77);
        ctlIndentation1.TabIndex = 2;
        //
        // ctlBraces1
        //
        ctlBraces1.Location = new Point(22, 17);
        ctlBraces1.Name = "ctlBraces1";
        ctlBraces1.Size = new Size(306, 128);
        ctlBraces1.TabIndex = 0;
        //
        // linkCodeFormatting
        //
        linkCodeFormatting.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        linkCodeFormatting.Image = (Image)resources.GetObject("linkCodeFormatting.Image");
        linkCodeFormatting.Location = new Point(685, 341);
        linkCodeFormatting.Name = "linkCodeFormatting";
        linkCodeFormatting.Size = new Size(16, 16);
        linkCodeFormatting.TabIndex = 4;
        linkCodeFormatting.Click += linkCodeFormatting_Click;
        //
        // tabGlobalFunctionReplacements
        //
        tabGlobalFunctionReplacements.Controls.Add(ctlCPlusFunctionReplacements1);
        tabGlobalFunctionReplacements.Controls.Add(linkFunctionReplacements);
        tabGlobalFunctionReplacements.Location = new Point(4, 22);
        tabGlobalFunctionReplacements.Name = "tabGlobalFunctionReplacements";
        tabGlobalFunctionReplacements.Size = new Size(709, 365);
        tabGlobalFunctionReplacements.TabIndex = 5;
        tabGlobalFunctionReplacements.Text = "Global Function Replacements";
        tabGlobalFunctionReplacements.UseVisualStyleBackColor = true;
        //
        // ctlCPlusFunctionReplacements1
        //
        ctlCPlusFunctionReplacements1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
        ctlCPlusFunctionReplacements1.Location = new Point(4, 4);
        ctlCPlusFunctionReplacements1.Name = "ctlCPlusFunctionReplacements1";
        ctlCPlusFunctionReplacements1.Size = new Size(704, 334);
        ctlCPlusFunctionReplacements1.TabIndex = 0;
        //
        // linkFunctionReplacements
        //
        linkFunctionReplacements.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        linkFunctionReplacements.Image = (Image)resources.GetObject("linkFunctionReplacements.Image");
        linkFunctionReplacements.Location = new Point(685, 341);
        linkFunctionReplacements.Name = "linkFunctionReplacements";
        linkFunctionReplacements.Size = new Size(16, 16);
        linkFunctionReplacements.TabIndex = 1;
        linkFunctionReplacements.Click += linkFunctionReplacements_Click;
        //
        // tabTypeAndMemberReplacements
        //
        tabTypeAndMemberReplacements.Controls.Add(linkCustomMemberReplacements);
        tabTypeAndMemberReplacements.Controls.Add(ctlTypeAndMemberReplacements1);
        tabTypeAndMemberReplacements.Location = new Point(4, 22);
        tabTypeAndMemberReplacements.Name = "tabTypeAndMemberReplacements";
        tabTypeAndMemberReplacements.Size = new Size(709, 365);
        tabTypeAndMemberReplacements.TabIndex = 9;
        tabTypeAndMemberReplacements.Text = "Type & Member Replacements";
        tabTypeAndMemberReplacements.UseVisualStyleBackColor = true;
        //
        // linkCustomMemberReplacements
        //
        linkCustomMemberReplacements.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        linkCustomMemberReplacements.Image = (Image)resources.GetObject("linkCustomMemberReplacements.Image");
        linkCustomMemberReplacements.Location = new Point(685, 341);
        linkCustomMemberReplacements.Name = "linkCustomMemberReplacements";
        linkCustomMemberReplacements.Size = new Size(16, 16);
        linkCustomMemberReplacements.TabIndex = 1;
        linkCustomMemberReplacements.Click += linkCustomMemberReplacements_Click;
        //
        // ctlTypeAndMemberReplacements1
        //
        ctlTypeAndMemberReplacements1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
        ctlTypeAndMemberReplacements1.Location = new Point(4, 4);
        ctlTypeAndMemberReplacements1.Name = "ctlTypeAndMemberReplacements1";
        ctlTypeAndMemberReplacements1.Size = new Size(702, 334);
        ctlTypeAndMemberReplacements1.TabIndex = 0;
        //
        // tabStringReplacements
        //
        tabStringReplacements.Controls.Add(ctlCustomStringReplacements1);
        tabStringReplacements.Controls.Add(linkCustomReplacements);
        tabStringReplacements.Location = new Point(4, 22);
        tabStringReplacements.Name = "tabStringReplacements";
        tabStringReplacements.Size = new Size(709, 365);
        tabStringReplacements.TabIndex = 4;
        tabStringReplacements.Text = "String Replacements";
        tabStringReplacements.UseVisualStyleBackColor = true;
        //
        // ctlCustomStringReplacements1
        //
        ctlCustomStringReplacements1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
        ctlCustomStringReplacements1.Location = new Point(4, 4);
        ctlCustomStringReplacements1.Name = "ctlCustomStringReplacements1";
        ctlCustomStringReplacements1.Size = new Size(704, 334);
        ctlCustomStringReplacements1.TabIndex = 0;
        //
        // linkCustomReplacements
        //
        linkCustomReplacements.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        linkCustomReplacements.Image = (Image)resources.GetObject("linkCustomReplacements.Image");
        linkCustomReplacements.Location = new Point(685, 341);
        linkCustomReplacements.Name = "linkCustomReplacements";
        linkCustomReplacements.Size = new Size(16, 16);
        linkCustomReplacements.TabIndex = 1;
        linkCustomReplacements.Click += linkCustomReplacements_Click;
        //
        // tabHeaderFiles
        //
        tabHeaderFiles.Controls.Add(ctlHeaderFileOptions1);
        tabHeaderFiles.Controls.Add(linkHeaderFiles);
        tabHeaderFiles.Location = new Point(4, 22);
        tabHeaderFiles.Name = "tabHeaderFiles";
        tabHeaderFiles.Size = new Size(709, 365);
        tabHeaderFiles.TabIndex = 6;
        tabHeaderFiles.Text = "Header Files";
        tabHeaderFiles.UseVisualStyleBackColor = true;
        //
        // ctlHeaderFileOptions1
        //
        ctlHeaderFileOptions1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
        ctlHeaderFileOptions1.Location = new Point(4, 4);
        ctlHeaderFileOptions1.Name = "ctlHeaderFileOptions1";
        ctlHeaderFileOptions1.Size = new Size(701, 334);
        ctlHeaderFileOptions1.TabIndex = 0;
        //
        // linkHeaderFiles
        //
        linkHeaderFiles.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        linkHeaderFiles.Image = (Image)resources.GetObject("linkHeaderFiles.Image");
        linkHeaderFiles.Location = new Point(685, 341);
        linkHeaderFiles.Name = "linkHeaderFiles";
        linkHeaderFiles.Size = new Size(16, 16);
        linkHeaderFiles.TabIndex = 1;
        linkHeaderFiles.Click += linkHeaderFiles_Click;
        //
        // tabPackageOptions
        //
        tabPackageOptions.Controls.Add(ctlJavaTargetPackageAndFileOptions1);
        tabPackageOptions.Controls.Add(linkPackageAndFileOptions);
        tabPackageOptions.Location = new Point(4, 22);
        tabPackageOptions.Name = "tabPackageOptions";
        tabPackageOptions.Size = new Size(709, 365);
        tabPackageOptions.TabIndex = 8;
        tabPackageOptions.Text = "Package Options";
        tabPackageOptions.UseVisualStyleBackColor = true;
        //
        // ctlJavaTargetPackageAndFileOptions1
        //
        ctlJavaTargetPackageAndFileOptions1.Location = new Point(11, 10);
        ctlJavaTargetPackageAndFileOptions1.Name = "ctlJavaTargetPackageAndFileOptions1";
        ctlJavaTargetPackageAndFileOptions1.Size = new Size(404, 167);
        ctlJavaTargetPackageAndFileOptions1.TabIndex = 0;
        //
        // linkPackageAndFileOptions
        //
        linkPackageAndFileOptions.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        linkPackageAndFileOptions.Image = (Image)resources.GetObject("linkPackageAndFileOptions.Image");
        linkPackageAndFileOptions.Location = new Point(685, 341);
        linkPackageAndFileOptions.Name = "linkPackageAndFileOptions";
        linkPackageAndFileOptions.Size = new Size(16, 16);
        linkPackageAndFileOptions.TabIndex = 1;
        linkPackageAndFileOptions.Click += linkPackageAndFileOptions_Click;
        //
        // tabMisc
        //
        tabMisc.Controls.Add(groupBox1);
        tabMisc.Controls.Add(chkOmitFinalKeywordsOnMethods);
        tabMisc.Controls.Add(chkDetectCopyAssignmentOrConstruction);
        tabMisc.Controls.Add(txtFileExtensions);
        tabMisc.Controls.Add(label1);
        tabMisc.Controls.Add(txtCodeInCommentsTag);
        tabMisc.Controls.Add(label5);
        tabMisc.Controls.Add(chkSuppressNotesAndWarnings);
        tabMisc.Controls.Add(linkMisc);
        tabMisc.Location = new Point(4, 22);
        tabMisc.Name = "tabMisc";
        tabMisc.Size = new Size(709, 365);
        tabMisc.TabIndex = 7;
        tabMisc.Text = "Misc";
        tabMisc.UseVisualStyleBackColor = true;
        //
        // groupBox1
        //
        groupBox1.Controls.Add(cmdGlobalDefinesBrowse);
        groupBox1.Controls.Add(txtCopyUnconvertedTokens);
        groupBox1.Controls.Add(lblCopyCodeUnconverted);
        groupBox1.Controls.Add(txtOmitFromConversionTokens);
        groupBox1.Controls.Add(lblOmitCodeRegions);
        groupBox1.Controls.Add(chkTargetNetBeansPreprocessor);
        groupBox1.Controls.Add(chkExpandMacrosInline);
        groupBox1.Controls.Add(optCommentInactiveCode);
        groupBox1.Controls.Add(optOmitInactiveCode);
        groupBox1.Controls.Add(txtGlobalDefinesFile);
        groupBox1.Controls.Add(lblGlobalDefinesFile);
        groupBox1.Controls.Add(chkPreprocessCode);
        groupBox1.Location = new Point(14, 160);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new Size(593, 194);
        groupBox1.TabIndex = 7;
        groupBox1.TabStop = false;
        groupBox1.Text = "Preprocessing Options";
        //
        // cmdGlobalDefinesBrowse
        //
        cmdGlobalDefinesBrowse.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
        cmdGlobalDefinesBrowse.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        cmdGlobalDefinesBrowse.Location = new Point(133, 111);
        cmdGlobalDefinesBrowse.Name = "cmdGlobalDefinesBrowse";
        cmdGlobalDefinesBrowse.Size = new Size(64, 22);
        cmdGlobalDefinesBrowse.TabIndex = 6;
        cmdGlobalDefinesBrowse.Text = "&Browse...";
        cmdGlobalDefinesBrowse.UseVisualStyleBackColor = false;
        cmdGlobalDefinesBrowse.Click += cmdGlobalDefinesBrowse_Click;
        //
        // txtCopyUnconvertedTokens
        //
        txtCopyUnconvertedTokens.AcceptsReturn = true;
        txtCopyUnconvertedTokens.Location = new Point(423, 162);
        txtCopyUnconvertedTokens.Name = "txtCopyUnconvertedTokens";
        txtCopyUnconvertedTokens.Size = new Size(158, 20);
        txtCopyUnconvertedTokens.TabIndex = 11;
        //
        // lblCopyCodeUnconverted
        //
        lblCopyCodeUnconverted.Location = new Point(7, 165);
        lblCopyCodeUnconverted.Name = "lblCopyCodeUnconverted";
        lblCopyCodeUnconverted.Size = new Size(410, 20);
        lblCopyCodeUnconverted.TabIndex = 10;
        lblCopyCodeUnconverted.Text = "Copy code unconverted for these preprocessor tokens (semi-colon delimited):";
        //
        // txtOmitFromConversionTokens
        //
        txtOmitFromConversionTokens.AcceptsReturn = true;
        txtOmitFromConversionTokens.Location = new Point(423, 137);
        txtOmitFromConversionTokens.Name = "txtOmitFromConversionTokens";
        txtOmitFromConversionTokens.Size = new Size(158, 20);
        txtOmitFromConversionTokens.TabIndex = 9;
        //
        // lblOmitCodeRegions
        //
        lblOmitCodeRegions.Location = new Point(7, 140);
        lblOmitCodeRegions.Name = "lblOmitCodeRegions";
        lblOmitCodeRegions.Size = new Size(403, 20);
        lblOmitCodeRegions.TabIndex = 8;
        lblOmitCodeRegions.Text = "Omit code regions for these preprocessor tokens (semi-colon delimited):";
        //
        // chkTargetNetBeansPreprocessor
        //
        chkTargetNetBeansPreprocessor.Location = new Point(11, 41);
        chkTargetNetBeansPreprocessor.Name = "chkTargetNetBeansPreprocessor";
        chkTargetNetBeansPreprocessor.Size = new Size(242, 20);
        chkTargetNetBeansPreprocessor.TabIndex = 1;
        chkTargetNetBeansPreprocessor.Text = "Target the NetBeans preprocessor";
        chkTargetNetBeansPreprocessor.CheckedChanged += chkTargetNetBeansPreprocessor_CheckedChanged;
        //
        // chkExpandMacrosInline
        //
        chkExpandMacrosInline.Location = new Point(11, 21);
        chkExpandMacrosInline.Name = "chkExpandMacrosInline";
        chkExpandMacrosInline.Size = new Size(268, 20);
        chkExpandMacrosInline.TabIndex = 0;
        chkExpandMacrosInline.Text = "Expand #define function macros inline";
        //
        // optCommentInactiveCode
        //
        optCommentInactiveCode.AutoSize = true;
        optCommentInactiveCode.Location = new Point(196, 83);
        optCommentInactiveCode.Name = "optCommentInactiveCode";
        optCommentInactiveCode.Size = new Size(136, 17);
        optCommentInactiveCode.TabIndex = 4;
        optCommentInactiveCode.TabStop = true;
        optCommentInactiveCode.Text = "Comment inactive code";
        optCommentInactiveCode.UseVisualStyleBackColor = true;
        //
        // optOmitInactiveCode
        //
        optOmitInactiveCode.AutoSize = true;
        optOmitInactiveCode.Location = new Point(60, 83);
        optOmitInactiveCode.Name = "optOmitInactiveCode";
        optOmitInactiveCode.Size = new Size(113, 17);
        optOmitInactiveCode.TabIndex = 3;
        optOmitInactiveCode.TabStop = true;
        optOmitInactiveCode.Text = "Omit inactive code";
        optOmitInactiveCode.UseVisualStyleBackColor = true;
        //
        // txtGlobalDefinesFile
        //
        txtGlobalDefinesFile.Location = new Point(200, 112);
        txtGlobalDefinesFile.Name = "txtGlobalDefinesFile";
        txtGlobalDefinesFile.Size = new Size(381, 20);
        txtGlobalDefinesFile.TabIndex = 7;
        //
        // lblGlobalDefinesFile
        //
        lblGlobalDefinesFile.Location = new Point(7, 115);
        lblGlobalDefinesFile.Name = "lblGlobalDefinesFile";
        lblGlobalDefinesFile.Size = new Size(117, 20);
        lblGlobalDefinesFile.TabIndex = 5;
        lblGlobalDefinesFile.Text = "Global #defines file:";
        //
        // chkPreprocessCode
        //
        chkPreprocessCode.Location = new Point(11, 61);
        chkPreprocessCode.Name = "chkPreprocessCode";
        chkPreprocessCode.Size = new Size(570, 20);
        chkPreprocessCode.TabIndex = 2;
        chkPreprocessCode.Text = "Preprocess code according to #defines in the original code && in the specified global #defines file";
        chkPreprocessCode.CheckedChanged += chkPreprocessCode_CheckedChanged;
        //
        // chkOmitFinalKeywordsOnMethods
        //
        chkOmitFinalKeywordsOnMethods.Location = new Point(19, 39);
        chkOmitFinalKeywordsOnMethods.Name = "chkOmitFinalKeywordsOnMethods";
        chkOmitFinalKeywordsOnMethods.Size = new Size(305, 20);
        chkOmitFinalKeywordsOnMethods.TabIndex = 1;
        chkOmitFinalKeywordsOnMethods.Text = "Omit 'final' keyword on methods if not explicitly 'sealed'";
        chkOmitFinalKeywordsOnMethods.UseMnemonic = false;
        //
        // chkDetectCopyAssignmentOrConstruction
        //
        chkDetectCopyAssignmentOrConstruction.Location = new Point(19, 19);
        chkDetectCopyAssignmentOrConstruction.Name = "chkDetectCopyAssignmentOrConstruction";
        chkDetectCopyAssignmentOrConstruction.Size = new Size(275, 20);
        chkDetectCopyAssignmentOrConstruction.TabIndex = 0;
        chkDetectCopyAssignmentOrConstruction.Text = "Detect copy assignment or construction";
        //
        // txtFileExtensions
        //
        txtFileExtensions.Location = new Point(403, 98);
        txtFileExtensions.Name = "txtFileExtensions";
        txtFileExtensions.Size = new Size(158, 20);
        txtFileExtensions.TabIndex = 4;
        //
        // label1
        //
        label1.Location = new Point(15, 101);
        label1.Name = "label1";
        label1.Size = new Size(349, 20);
        label1.TabIndex = 3;
        label1.Text = "C/C++ file extensions (use semi-colons to delimit values):";
        //
        // txtCodeInCommentsTag
        //
        txtCodeInCommentsTag.Location = new Point(403, 123);
        txtCodeInCommentsTag.Name = "txtCodeInCommentsTag";
        txtCodeInCommentsTag.Size = new Size(158, 20);
        txtCodeInCommentsTag.TabIndex = 6;
        //
        // label5
        //
        label5.Location = new Point(15, 126);
        label5.Name = "label5";
        label5.Size = new Size(349, 20);
        label5.TabIndex = 5;
        label5.Text = "Convert code in comments wrapped in the following xml tag:";
        //
        // chkSuppressNotesAndWarnings
        //
        chkSuppressNotesAndWarnings.Location = new Point(19, 59);
        chkSuppressNotesAndWarnings.Name = "chkSuppressNotesAndWarnings";
        chkSuppressNotesAndWarnings.Size = new Size(314, 20);
        chkSuppressNotesAndWarnings.TabIndex = 2;
        chkSuppressNotesAndWarnings.Text = "Suppress C++ to Java Converter notes and warnings";
        //
        // linkMisc
        //
        linkMisc.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        linkMisc.Image = (Image)resources.GetObject("linkMisc.Image");
        linkMisc.Location = new Point(685, 341);
        linkMisc.Name = "linkMisc";
        linkMisc.Size = new Size(16, 16);
        linkMisc.TabIndex = 8;
        linkMisc.Click += linkMisc_Click;
        //
        // frmOptions
        //
        AcceptButton = cmdOK;
        AutoScaleBaseSize = new Size(5, 13);
        CancelButton = cmdCancel;
        ClientSize = new Size(737, 435);
        Controls.Add(tabControl1);
        Controls.Add(cmdCancel);
        Controls.Add(cmdOK);
        MinimizeBox = false;
        Name = "frmOptions";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "C++ to Java Converter Options";
        tabControl1.ResumeLayout(false);
        tabCodeFormatting.ResumeLayout(false);
        tabGlobalFunctionReplacements.ResumeLayout(false);
        tabTypeAndMemberReplacements.ResumeLayout(false);
        tabStringReplacements.ResumeLayout(false);
        tabHeaderFiles.ResumeLayout(false);
        tabPackageOptions.ResumeLayout(false);
        tabMisc.ResumeLayout(false);
        tabMisc.PerformLayout();
        groupBox1.ResumeLayout(false);
        groupBox1.PerformLayout();
        ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Keeps the form layout and the list column widths but discards every option edit. boolOk
    /// stays false, so the caller sees a cancel.
    /// </summary>
    void cmdCancel_Click(object sender, EventArgs e)
    {
        clsFormHelper.SaveFormSettings(this);
        ctlCPlusFunctionReplacements1.StoreColumnWidths();
        ctlCustomStringReplacements1.StoreColumnWidths();
        Close();
    }

    void cmdOK_Click(object sender, EventArgs e)
    {
        clsFormHelper.SaveFormSettings(this);
        // Each failed check returns without closing, so the user can correct the input and press
        // OK again.
        if (!ctlRenamingToken1.Save())
            return;
        // An empty or all-whitespace path skips both checks and is stored as an empty string.
        string gd = txtGlobalDefinesFile.Text.Trim();

        if (gd.Length > 0)
        {
            if (!File.Exists(gd))
            {
                MessageBox.Show(_g19._g37, "The file " + gd + " could not be found.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The extension test is case-sensitive, so "defs.H" is rejected while "defs.h" and
            // "defs.hpp" pass.
            if (!gd.EndsWith(".h") && !gd.EndsWith(".hpp"))
            {
                MessageBox.Show(_g19._g37, "The file " + gd + " must have a .h or .hpp file extension.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
        }

        // This is the last check that can stop the save. Past it, every remaining save runs.
        if (!ctlCustomStringReplacements1.SaveStringReplacements())
            return;
        ctlCustomStringReplacements1.StoreColumnWidths();
        ctlRenamingToken1.SaveSettings();
        ctlIndentation1.SaveIndentation();
        ctlBraces1.SaveBraceOptions();
        ctlSpacingOptions1.Save();
        ctlJavaTargetPackageAndFileOptions1.ApplyDefaults();
        JavaOptions.OmitFinalKeywordOnMethods = chkOmitFinalKeywordsOnMethods.Checked;
        Settings.DetectAssignmentAndCopyConstruction = chkDetectCopyAssignmentOrConstruction.Checked;
        ConversionOptions.SuppressNotesAndWarnings = chkSuppressNotesAndWarnings.Checked;
        // Text values are trimmed before storing, so an entry of "  .cpp;.h  " is saved as
        // ".cpp;.h".
        Settings.FileExtensions = txtFileExtensions.Text.Trim();
        ConversionOptions.CodeInCommentsTag = txtCodeInCommentsTag.Text.Trim();
        Settings.ExpandMacros = chkExpandMacrosInline.Checked;
        SettingsPreprocessorAndConstants.PreprocessPrecode = chkPreprocessCode.Checked;
        SettingsPreprocessorAndConstants.NetBeansGlobalDefinesFile = gd;

        // The inactive mode's settings are reset rather than taken from the disabled controls.
        // With preprocessing on, both token lists become "" and the NetBeans flag false, whatever
        // the boxes show. With it off, the omit flag becomes false.
        if (SettingsPreprocessorAndConstants.PreprocessPrecode)
        {
            SettingsPreprocessorAndConstants.OmitPreprocessedInactiveCode = optOmitInactiveCode.Checked;
            SettingsPreprocessorAndConstants.NetBeansExplicitPreprocessor = false;
            ConversionOptions.OmitInactiveTokens = "";
            ConversionOptions.CodeInactiveTokens = "";
        }
        else
        {
            SettingsPreprocessorAndConstants.OmitPreprocessedInactiveCode = false;
            SettingsPreprocessorAndConstants.NetBeansExplicitPreprocessor = chkTargetNetBeansPreprocessor.Checked;
            ConversionOptions.OmitInactiveTokens = txtOmitFromConversionTokens.Text.Trim();
            ConversionOptions.CodeInactiveTokens = txtCopyUnconvertedTokens.Text.Trim();
        }

        ctlHeaderFileOptions1.SaveHeaderFileOptions();
        ctlCPlusFunctionReplacements1.SaveFunctionReplacements();
        ctlCPlusFunctionReplacements1.StoreColumnWidths();
        ctlTypeAndMemberReplacements1.Save();
        // Set only after every save has run, so a true result means all option groups were
        // written.
        boolOk = true;
        Close();
    }

    /// <summary>
    /// Each link shows a help page by its path relative to the help location; only the page differs
    /// between tabs.
    /// </summary>
    void linkCodeFormatting_Click(object sender, EventArgs e)
    {
        DorbevoCommonForConvertCPlusToJava.ShowHelp("html\\hs50.htm");
    }

    void linkCustomReplacements_Click(object sender, EventArgs e)
    {
        DorbevoCommonForConvertCPlusToJava.ShowHelp("html\\hs60.htm");
    }

    void linkFunctionReplacements_Click(object sender, EventArgs e)
    {
        DorbevoCommonForConvertCPlusToJava.ShowHelp("html\\hs70.htm");
    }

    void linkHeaderFiles_Click(object sender, EventArgs e)
    {
        DorbevoCommonForConvertCPlusToJava.ShowHelp("html\\hs75.htm");
    }

    void linkMisc_Click(object sender, EventArgs e)
    {
        DorbevoCommonForConvertCPlusToJava.ShowHelp("html\\hs55.htm");
    }

    void linkPackageAndFileOptions_Click(object sender, EventArgs e)
    {
        DorbevoCommonForConvertCPlusToJava.ShowHelp("html\\hs65.htm");
    }

    void linkCustomMemberReplacements_Click(object sender, EventArgs e)
    {
        DorbevoCommonForConvertCPlusToJava.ShowHelp("html\\hs45.htm");
    }

    /// <summary>
    /// One checkbox chooses the mode. When it is checked, the omit/comment radios are enabled and
    /// the NetBeans checkbox and token controls are disabled; when unchecked, the reverse.
    /// </summary>
    void UpdatePreprocessOptions()
    {
        bool b = chkPreprocessCode.Checked;
        optOmitInactiveCode.Enabled = b;
        optCommentInactiveCode.Enabled = b;
        chkTargetNetBeansPreprocessor.Enabled = !b;
        lblOmitCodeRegions.Enabled = !b;
        txtOmitFromConversionTokens.Enabled = !b;
        lblCopyCodeUnconverted.Enabled = !b;
        txtCopyUnconvertedTokens.Enabled = !b;

        if (b)
        {
            // Unchecking fires chkTargetNetBeansPreprocessor_CheckedChanged, which re-enables
            // chkPreprocessCode.
            chkTargetNetBeansPreprocessor.Checked = false;

            // The radio choice is restored from the stored setting, not the current selection.
            // Turning preprocessing off and on again therefore discards an unsaved radio change.
            if (SettingsPreprocessorAndConstants.OmitPreprocessedInactiveCode)
                optOmitInactiveCode.Checked = true;
            else
                optCommentInactiveCode.Checked = true;
        }
    }

    void chkPreprocessCode_CheckedChanged(object sender, EventArgs e)
    {
        UpdatePreprocessOptions();
    }

    /// <summary>
    /// Checking NetBeans forces preprocessing off and disables its checkbox. Unchecking it fires
    /// chkPreprocessCode_CheckedChanged, which calls UpdatePreprocessOptions with preprocessing
    /// off.
    /// </summary>
    void chkTargetNetBeansPreprocessor_CheckedChanged(object sender, EventArgs e)
    {
        if (chkTargetNetBeansPreprocessor.Checked)
        {
            chkPreprocessCode.Enabled = false;
            chkPreprocessCode.Checked = false;
        }
        else
            chkPreprocessCode.Enabled = true;
    }

    /// <summary>
    /// Prefills the picker from the text box: an existing file becomes the selected file, an
    /// existing directory becomes the starting folder, and anything else leaves the dialog's
    /// defaults.
    /// </summary>
    void cmdGlobalDefinesBrowse_Click(Object sender, EventArgs e)
    {
        string sFileName;
        sFileName = txtGlobalDefinesFile.Text.Trim();
        OpenFileDialog openFileDialog = new OpenFileDialog();

        if ((sFileName.Length > 0) && File.Exists(sFileName))
        {
            openFileDialog.FileName = sFileName;
        }
        else if ((sFileName.Length > 0) && Directory.Exists(sFileName))
        {
            openFileDialog.InitialDirectory = sFileName;
        }

        // Set filter options.
        openFileDialog.DefaultExt = ".h";
        // Limits the list to .h and .hpp files, the same extensions OK accepts.
        openFileDialog.Filter = "Header files (*.h;*.hpp)|*.h;*.hpp";
        openFileDialog.Title = "Select the Global #defines File";

        // Set Restore Directory and file checking options
        openFileDialog.RestoreDirectory = true;
        openFileDialog.CheckFileExists = true;
        openFileDialog.CheckPathExists = true;
        openFileDialog.AddExtension = true;

        // Call the ShowDialog method to show the dialog box. 
        if (openFileDialog.ShowDialog(this) == DialogResult.OK)
        {
            txtGlobalDefinesFile.Text = openFileDialog.FileName;
        }
    }
}
