/*
 * Main window of a C++ to Java converter, and the program entry point. Main checks acceptance
 * through AcceptedEula, installs a UI-thread exception handler and runs the form. The constructor
 * lays out the controls, wires menu, toolbar and snippet-control events to handlers here and in
 * MDriverFuncs, fills the sample list and shows a splash screen. Tab 0 converts whole folders and
 * tab 1 converts files and snippets, and most handlers branch on the selected tab index. During a
 * conversion, sourceFiles, convertedFiles and newFolderName go to MDriverFuncs, and the compare
 * and folder links read them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using CPlusPlusToJavaConverter;
using Cplusplus2Java;

    internal partial class frmMain : Form
    {
        /// <summary>
        /// Written only through ref parameters of MDriverFuncs.ConvertSolution and
        /// LaunchFromCommandLine, and opened by the target-folder and notes links; until one of
        /// those calls sets it, it is null.
        /// </summary>
        private string newFolderName;
        /// <summary>
        /// Static because Main stores the arguments before the form exists, and frmMain_Load reads
        /// them once the form has been built.
        /// </summary>
        private static string[] Args;
        /// <summary>
        /// Passed to MDriverFuncs for each conversion and later to the compare window; convertFile
        /// appends to convertedFiles only when types are not split into separate files.
        /// </summary>
        List<string> sourceFiles = new List<string>();
        List<string> convertedFiles = new List<string>();
	 
	    internal frmMain()
	    {
		    InitializeComponent();

            menuAndToolbar.UpdateMenuAndToolbar();
            // An ampersand in a label marks the following letter as its keyboard access key.
            browseConvertProgress.InitializeControl(SourceType.FolderSource, 
                "C++ &source folder:", "Java tar&get folder:");
            
            folderHistoryList.InitializeControl(this, browseConvertProgress);
            snippetConvert.InitializeControl(menuAndToolbar);
		    // Gives MDriverFuncs the form and its controls; several of the handlers attached below
		    // are MDriverFuncs methods.
		    MDriverFuncs.Initialize(this, menuAndToolbar, browseConvertProgress, snippetConvert);

		    attachToolbarAndMenuEvents();
		    attachSnippetConverterEvents();
            
            loadsamples();

            SplashForm splashScreen = new SplashForm(this, false, _g19.splashScreenJumpAhead);
		    DorbevoCommonForConvertCPlusToJava.ProvideHelp(convertHelpProvider1, this);
		    MDriverFuncs.GetFolderFocus();
		    // Blocks the UI thread for 1.5 seconds, so the splash stays up at least that long
		    // before Ping runs and the splash closes.
		    System.Threading.Thread.Sleep(1500);

		    TorbeLio.Ping();
		    splashScreen.Close();
	    }

	    private void attachToolbarAndMenuEvents()
	    {
            menuAndToolbar.AboutClicked += new MenuAndToolbarEvent(menuHelp_About);
            menuAndToolbar.ConvertFolderClicked += new MenuAndToolbarEvent(menuFile_ConvertFolder);
            menuAndToolbar.ConvertSnippetClicked += new MenuAndToolbarEvent(menuFile_ConvertSnippet);
            // Unlike ConvertFolder and ConvertSnippet, which each pick one mode, the generic
            // Convert command goes to menuFile_Convert, which picks the mode from the selected
            // tab.
            menuAndToolbar.ConvertClicked += new MenuAndToolbarEvent(menuFile_Convert);
            menuAndToolbar.ExitClicked += new MenuAndToolbarEvent(menuFile_Exit);
            menuAndToolbar.HelpContentsClicked += new MenuAndToolbarEvent(menuHelp_Help);
            menuAndToolbar.HelpClicked += new MenuAndToolbarEvent(menuHelp_CurrentTopic);
            menuAndToolbar.OptionsClicked += new MenuAndToolbarEvent(menuTools_Options);
            // The toolbar's insert-file command and the snippet control's (wired in
            // attachSnippetConverterEvents) both reach the same MDriverFuncs method.
            menuAndToolbar.InsertFileClicked += new MenuAndToolbarEvent(MDriverFuncs.AddFilesToBackup);
            menuAndToolbar.ClearClicked += new MenuAndToolbarEvent(snippetConvert.ClearAll);
            menuAndToolbar.ImportSettingsClicked += new MenuAndToolbarEvent(menuTools_ImportSettings);
        }

	    private void attachSnippetConverterEvents()
	    {
		    // The snippet control's own Convert button shares menuFile_ConvertSnippet with the
		    // menu, so both paths convert identically.
		    snippetConvert.ConvertClick+=new SnippetConverterEvent(menuFile_ConvertSnippet);
		    snippetConvert.SaveClick+=new SnippetConverterEvent(MDriverFuncs.Save);
            snippetConvert.SampleClick += new SampleClickEvent(snippetConvert_E_SampleClick);
            snippetConvert.InsertFileClick += new SnippetConverterEvent(MDriverFuncs.AddFilesToBackup);
	    }

        public void snippetConvert_E_SampleClick(Sample selected)
        {
            // Always passes true as the first argument, for every sample chosen from the snippet
            // control.
            MDriverFuncs.LoadSample(true, selected);
        }

	    private void loadsamples()
	    {
            // Samples and groups are added in call order; a doubled ampersand in a caption
            // displays as one literal ampersand instead of an access key.
            snippetConvert.AddSample("C++11", Sample.CPlus11);
            snippetConvert.AddSample("Classic Arrays", Sample.ClassicArrays);
            snippetConvert.AddSample("Classic Indexers", Sample.ClassicIndexers);
            snippetConvert.AddSample("Classic Operators", Sample.ClassicOperators);
            snippetConvert.AddSample("Classic Properties", Sample.ClassicProperties);
            snippetConvert.AddSample("Default Parameter Values", Sample.DefaultParameterValues);
		    snippetConvert.AddSample("Defines", Sample.DefinesSample);
            snippetConvert.AddSample("Inheritance", Sample.Inheritance);

            snippetConvert.AddSampleGroup("Methods", new Dictionary<string, Sample>()
            {
                {    "Abstract Methods",                     Sample.AbstractMethods},
                {    "Constructors && Destructors",          Sample.ConstructorsAndDestructors},
                {    "Explicit Interface Declarations",      Sample.ExplicitInterfaceMethods},
                {    "Variable Number of Parameters",        Sample.VariableParams},
            });
            
		    snippetConvert.AddSample("TypeDef", Sample.TypeDefSamples);
		    
            snippetConvert.AddSampleGroup("C++/CLI Specific", new Dictionary<string, Sample>()
            {
                {   "Arrays",                               Sample.CLIArrays},
                {   "Generic Classes",                      Sample.CLIGenericClasses},
                {   "Generic Methods",                      Sample.CLIGenericMethods},
                {   "Interfaces",                           Sample.CLIInterfaces},
                {   "Properties && Indexers",               Sample.CLIPropertiesAndIndexers},
            });            

            snippetConvert.AddSampleGroup("Managed C++ (2003)", new Dictionary<string, Sample>()
            {
                {   "Arrays",                               Sample.Arrays2003},
                {   "Interfaces",                           Sample.Interfaces2003},
                {   "Properties && Indexers",               Sample.PropertiesAndIndexers2003},
            });            
	    }

        /// <summary>
        /// Disposes the designer's component container only on an explicit dispose, not when called
        /// from a finalizer, then lets the base Form release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components !=null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout. Page order gives the folder page tab index 0 and the snippet page index
        /// 1, which every SelectedIndex check relies on; the three folder links start disabled
        /// until enableFolderLinks turns them on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.convertHelpProvider1 = new HelpProvider();
            this.tabConversionScope = new TabControl();
            this.tabPageConverter = new TabPage();
            this.folderHistoryList = new ctlHistoryList();
            this.browseConvertProgress = new ctlBrowseConvertProgress();
            this.linkCompare = new LinkLabel();
            this.labelFolderNotesWarningsAndTasks = new LinkLabel();
            this.linkViewTargetFolder = new LinkLabel();
            this.tabPageSnippets = new TabPage();
            this.menuAndToolbar = new ctlMenuAndToolbarControl();
            this.snippetConvert = new ctlSnippetConverter();
            this.tabConversionScope.SuspendLayout();
            this.tabPageConverter.SuspendLayout();
            this.tabPageSnippets.SuspendLayout();
            this.SuspendLayout();
            // 
            // convertHelpProvider1
            // 
            this.convertHelpProvider1.HelpNamespace = "CPlus to Java Converter Help.chm";
            // 
            // tabConversionScope
            // 
            this.tabConversionScope.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabConversionScope.Controls.Add(this.tabPageConverter);
            this.tabConversionScope.Controls.Add(this.tabPageSnippets);
            this.tabConversionScope.Location = new Point(8, 63);
            this.tabConversionScope.Name = "tabMain";
            this.tabConversionScope.SelectedIndex = 0;
            this.tabConversionScope.Size = new Size(744, 402);
            this.tabConversionScope.TabIndex = 52;
            this.tabConversionScope.SelectedIndexChanged += new EventHandler(this.tabConversionScope_SelectedIndexChanged);
            // 
            // tabPageConverter
            // 
            this.tabPageConverter.Controls.Add(this.folderHistoryList);
            this.tabPageConverter.Controls.Add(this.browseConvertProgress);
            this.tabPageConverter.Controls.Add(this.linkCompare);
            this.tabPageConverter.Controls.Add(this.labelFolderNotesWarningsAndTasks);
            this.tabPageConverter.Controls.Add(this.linkViewTargetFolder);
            this.tabPageConverter.Location = new Point(4, 22);
            this.tabPageConverter.Name = "tabPage1";
            this.tabPageConverter.Size = new Size(736, 376);
            this.tabPageConverter.TabIndex = 0;
            this.tabPageConverter.Text = "Folder Converter";
            this.tabPageConverter.UseVisualStyleBackColor = true;
            // 
            // folderHistoryList
            // 
            this.folderHistoryList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.folderHistoryList.Location = new Point(5, 151);
            this.folderHistoryList.Name = "ctlFolderHistoryList";
            this.folderHistoryList.Size = new Size(725, 221);
            this.folderHistoryList.TabIndex = 4;
            // 
            // browseConvertProgress
            // 
            this.browseConvertProgress.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.browseConvertProgress.ConvertAction = ConvertButtonState.DisplayConvert;
            this.browseConvertProgress.StatusLabel.Text = "";
            this.browseConvertProgress.Location = new Point(5, 7);
            this.browseConvertProgress.Name = "ctlBrowseConvertProgress";
            this.browseConvertProgress.Size = new Size(725, 107);
            this.browseConvertProgress.TabIndex = 0;
            this.browseConvertProgress.TargetFolderPath = "";
            this.browseConvertProgress.ConvertClick += new ConvertClickDelegate(dir_E_ConvertClick);
            // 
            // linkCompare
            // 
            this.linkCompare.BackColor = Color.Transparent;
            this.linkCompare.Enabled = false;
            this.linkCompare.Location = new Point(257, 116);
            this.linkCompare.Name = "linkCompare";
            this.linkCompare.Size = new Size(228, 20);
            this.linkCompare.TabIndex = 2;
            this.linkCompare.TabStop = true;
            this.linkCompare.Text = "Compare converted code to original code";
            this.linkCompare.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkCompare_LinkClicked);
            // 
            // labelFolderNotesWarningsAndTasks
            // 
            this.labelFolderNotesWarningsAndTasks.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.labelFolderNotesWarningsAndTasks.BackColor = Color.Transparent;
            this.labelFolderNotesWarningsAndTasks.Enabled = false;
            this.labelFolderNotesWarningsAndTasks.Location = new Point(580, 116);
            this.labelFolderNotesWarningsAndTasks.Name = "linkFolderNotesWarningsAndTasks";
            this.labelFolderNotesWarningsAndTasks.Size = new Size(148, 20);
            this.labelFolderNotesWarningsAndTasks.TabIndex = 3;
            this.labelFolderNotesWarningsAndTasks.TabStop = true;
            this.labelFolderNotesWarningsAndTasks.Text = "Notes, warnings, && tasks";
            this.labelFolderNotesWarningsAndTasks.TextAlign = ContentAlignment.TopRight;
            this.labelFolderNotesWarningsAndTasks.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkFolderNotesWarningsAndTasks_LinkClicked);
            // 
            // linkViewTargetFolder
            // 
            this.linkViewTargetFolder.BackColor = Color.Transparent;
            this.linkViewTargetFolder.Enabled = false;
            this.linkViewTargetFolder.Location = new Point(8, 116);
            this.linkViewTargetFolder.Name = "linkViewTargetFolder";
            this.linkViewTargetFolder.Size = new Size(120, 20);
            this.linkViewTargetFolder.TabIndex = 1;
            this.linkViewTargetFolder.TabStop = true;
            this.linkViewTargetFolder.Text = "View target folder";
            this.linkViewTargetFolder.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkTargetFolder_LinkClicked);
            // 
            // tabPageSnippets
            // 
            this.tabPageSnippets.Controls.Add(this.snippetConvert);
            this.tabPageSnippets.Location = new Point(4, 22);
            this.tabPageSnippets.Name = "tabPage2";
            this.tabPageSnippets.Size = new Size(736, 376);
            this.tabPageSnippets.TabIndex = 1;
            this.tabPageSnippets.Text = "File && Snippet Converter";
            this.tabPageSnippets.UseVisualStyleBackColor = true;
            // 
            // menuAndToolbar
            // 
            this.menuAndToolbar.Dock = DockStyle.Top;
            this.menuAndToolbar.Location = new Point(0, 0);
            this.menuAndToolbar.Name = "ctlMenuAndToolbar";
            this.menuAndToolbar.Size = new Size(760, 48);
            this.menuAndToolbar.TabIndex = 53;
            // 
            // snippetConvert
            // 
            this.snippetConvert.Dock = DockStyle.Fill;
            this.snippetConvert.Location = new Point(0, 0);
            this.snippetConvert.Name = "ctlSnippetConverter1";
            this.snippetConvert.Size = new Size(736, 376);
            this.snippetConvert.TabIndex = 0;
            // 
            // frmMain
            // 
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(760, 473);
            this.Controls.Add(this.menuAndToolbar);
            this.Controls.Add(this.tabConversionScope);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "C++ to Java Converter";
            this.Closing += new CancelEventHandler(this.frmMain_Closing);
            this.Load += new EventHandler(this.frmMain_Load);
            this.tabConversionScope.ResumeLayout(false);
            this.tabPageConverter.ResumeLayout(false);
            this.tabPageSnippets.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

	    private HelpProvider convertHelpProvider1;
	    private TabControl tabConversionScope;
	    private TabPage tabPageConverter;
	    private LinkLabel linkCompare;
	    private LinkLabel labelFolderNotesWarningsAndTasks;
	    private LinkLabel linkViewTargetFolder;
	    private TabPage tabPageSnippets;
        private ctlBrowseConvertProgress browseConvertProgress;
        private ctlHistoryList folderHistoryList;
        private ctlMenuAndToolbarControl menuAndToolbar;
        private ctlSnippetConverter snippetConvert;
        #pragma warning disable 0169, 0414
        private System.ComponentModel.IContainer components;
        #pragma warning restore 0169, 0414

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for dialogs, the clipboard and other
        /// COM-based features.
        /// </summary>
        [STAThread]
        private static void Main(String[] sArgs)
        {
            Thread.CurrentThread.Name = "main thread";
            
            // Must run before any window is created for visual styles to apply.
            Application.EnableVisualStyles();

	        _g19._g21 = ProductEdition.Demo;

	        // Without a recorded acceptance the agreement dialog is shown; declining shows an
	        // error and returns before any form runs, so the application exits.
	        bool initializationSuccessful = DorbevoRegistry.AcceptedEula();
	        if(!initializationSuccessful)
	        {
	            bool bBuy = false;
		        new frmEUA(ref bBuy);

                if(bBuy)
                {
		            DorbevoRegistry.AcceptEula();
                }
                else
                {
                    WarningHelper.ShowError(WarningHelper.EncodedMessage4 + ". " + WarningHelper.EncodedMessage3 + WarningHelper.Ellipsis);
		            return;
                }
	        }

	        ApplicationErrorHandler exceptionHandler = new ApplicationErrorHandler();
	        // Catches exceptions left unhandled on the UI thread only; it is installed before
	        // Application.Run so that every form is covered.
	        Application.ThreadException += new ThreadExceptionEventHandler(exceptionHandler._OnThreadException);
	        
	        Args = sArgs;

	        // When arguments are present this flag is set, and frmMain_Closing then skips saving
	        // window position and settings.
	        _g19._g25 = Args.Length > 0;
            
            Application.Run(new frmMain());
        }

        private void menuTools_ImportSettings()
        {
            TorbeLio.ImportFromBackupFile();
            _g19.ApplySettings(this);
        }

        private void menuTools_Options()
        {
            bool settingsChanged;
            new frmOptions(out settingsChanged);
            if(settingsChanged)
            {
                // ConvertFile runs again only when the dialog reports a change, in the same
                // empty-path form as menuFile_ConvertSnippet but with false as the last flag.
                MDriverFuncs.ConvertFile("", "", false);
            }
        }
               
        private void menuFile_Convert()
        {
            // Index 1 is the snippet page and index 0 the folder page; any other index does
            // nothing.
            if(tabConversionScope.SelectedIndex == 1)
            {
                MDriverFuncs.ConvertFile("", "", true);
            }
            else if(tabConversionScope.SelectedIndex == 0) 
            {
                ConvertText(false);
            }
        }

        private void menuHelp_About()
        {
            new SplashForm(this, true, _g19.splashScreenJumpAhead);
        }

        private void frmMain_Closing(Object sender, CancelEventArgs e)
        {
            // Command-line runs return here, so position, pane width and settings are not
            // persisted.
            if(_g19._g25)
            {
                return;
            }

            MainFormPositionInformation.SetPosition(this);

            // The pane width is saved only in the Normal state, and frmMain_Load restores it only
            // when not maximized, so a maximized window's width is never stored.
            if(WindowState == FormWindowState.Normal)
            {
                snippetConvert.SaveSourcePaneWidth();
            }

            TorbeLio.SaveSettings();
        }

        private void frmMain_Load(Object sender, EventArgs e)
        {
            snippetConvert.UpdateTargetCommands();
            _g19._g37 = this;

            MainFormPositionInformation.SetSize(this);
            if(WindowState != FormWindowState.Maximized)
            {
                snippetConvert.RestoreSourcePaneWidth();
            }

            // Command-line conversion runs before the history list is refreshed, so the list can
            // show its result.
            if(Args.Length > 0) 
            {
	            MDriverFuncs.LaunchFromCommandLine(Args, sourceFiles, convertedFiles, ref newFolderName);
            }

            refreshFolderList();
            _g19.SetButtonsAndCommandsAvailability();
        }

        private void menuHelp_Help()
        {
            Help.ShowHelp(this, convertHelpProvider1.HelpNamespace);
        }

        private void menuHelp_CurrentTopic()
        {
            if(tabConversionScope.SelectedIndex == 0)
            {
                DorbevoCommonForConvertCPlusToJava.ShowHelp("html\\hs155.htm");
            }
            else if (tabConversionScope.SelectedIndex == 1)
            {
                DorbevoCommonForConvertCPlusToJava.ShowHelp("html\\hs95.htm");
            }
        }

        /// <summary>
        /// Write-only; shows or hides all three folder links together. enableFolderLinks and
        /// FormControlsEnabled below work the same way for enabling.
        /// </summary>
        internal bool linkCompareVisible { set { linkCompare.Visible = value; labelFolderNotesWarningsAndTasks.Visible = value; linkViewTargetFolder.Visible = value; } }

        internal bool enableFolderLinks { set { linkCompare.Enabled = value; labelFolderNotesWarningsAndTasks.Enabled = value; linkViewTargetFolder.Enabled = value; } }

        internal bool FormControlsEnabled { set { tabConversionScope.Enabled = value; menuAndToolbar.Enabled = value; } }

        internal void FormConvCPP2Java_InsertCodeText(string convertedCode)
        {
            snippetConvert.TargetCode = convertedCode;
            snippetConvert.UpdateTargetCommands();
        }

        /// <summary>
        /// Refreshes the history and reveals the folder links once a folder conversion has
        /// finished.
        /// </summary>
        internal void OnSolutionConverted()
        {
            refreshFolderList();
            linkCompareVisible = true;
        }

        /// <summary>
        /// Reapplies list, pane width and command states after settings change, for example after
        /// menuTools_ImportSettings calls _g19.ApplySettings.
        /// </summary>
        internal void applySettings()
        {
            refreshFolderList();
            snippetConvert.RestoreSourcePaneWidth();
            setButtonsAndCommands();
        }

        internal void setButtonsAndCommands()
        {
            // True on the snippet page, where edit, find, save and insert-file commands apply;
            // folder conversion is enabled exactly when this is false.
            bool snippet = tabConversionScope.SelectedIndex == 1;
            menuAndToolbar.InsertFileVisible = snippet;
            menuAndToolbar.SelectAllVisible = snippet;
            menuAndToolbar.SaveVisible = snippet;
            menuAndToolbar.FindVisible = snippet;
            menuAndToolbar.EditEnabled = snippet;
            menuAndToolbar.MenuFindEnabled = snippet;
            menuAndToolbar.ConvertSnippetEnabled = snippet;
            menuAndToolbar.ConvertFolderEnabled = !snippet;
        }

        private void ConvertText(bool import)
        {
            MDriverFuncs.ConvertSolution(import, sourceFiles, convertedFiles, ref newFolderName);
        }

        internal void convertFile(string fileName, string sourceFolder, string sourceFile, string targetFolder, Dictionary<string, Encoding> savedEncodings, List<string> fileNameAdditions)
        {
            // Uses the encoding recorded for this source file if there is one, else the system
            // default, for both the split output and the single-file output.
            Encoding enc;
            if(savedEncodings.ContainsKey(sourceFile))
            {
                enc = savedEncodings[sourceFile];
            }
            else
            {
                enc = Encoding.Default;
            }

            if(JavaOptions.FilePerType)
            {
                string importedName = ConvertFilesAndWrite.GetTargetFilenameForPossiblySubDirectory(sourceFile, sourceFolder, targetFolder, false, true, true);
                // The target name must contain a dot: for a name such as out\Foo.java, idx points
                // at the dot and the result is out\Foo plus ConvertTarget.ExtBackup; with no dot
                // idx is -1 and Substring throws.
                int idx = importedName.LastIndexOf(".");
                importedName = importedName.Substring(0, idx) + ConvertTarget.ExtBackup;
                string outputFolderForProcessedFile = ConvertFilesAndWrite.GetTargetFilenameForPossiblySubDirectory(Path.GetDirectoryName(sourceFile), sourceFolder, targetFolder, false, true, true);
                bool success;
                // Writes each type to its own file under the mirrored subfolder; the combined file
                // is written to importedName only when this reports success.
                Helpers.Statements.WriteTypesToSeparateFiles(fileName, outputFolderForProcessedFile, targetFolder, fileNameAdditions, enc, out success);
                if(success)
                {
                    Utilities.WriteTheFile(importedName, fileName, enc);
                }
            }
            else
            {
                string inputFile = ConvertFilesAndWrite.GetTargetFilenameForPossiblySubDirectory(sourceFile, sourceFolder, targetFolder, false, true, true);
                // Adjusts inputFile by reference, consulting the names already converted, before
                // it is recorded and written.
                FileNames.CutExtensionIfAny(ref inputFile, convertedFiles);
                convertedFiles.Add(inputFile);
                Utilities.WriteTheFile(inputFile, fileName, enc);
            }
        }

        private void menuFile_ConvertFolder()
        {
            ConvertText(false);
        }

        private void menuFile_ConvertSnippet()
        {
            MDriverFuncs.ConvertFile("", "", true);
        }

        internal void refreshFolderList()
        {
            folderHistoryList.RefreshHistoryList();
        }

        internal void loadSnippet(string snippetFilename)
        {
            // Fills the snippet source box from the file, then refreshes the commands that depend
            // on the box contents.
            Lib.loadControlFromFile(snippetConvert.SourceCodeBox, snippetFilename, FileExtensions.CplusExtension, new List<string>(), "//", true);
            snippetConvert.UpdateTargetCommands();
        }

        private void menuFile_Exit()
        {
            Close();
        }

        private void tabConversionScope_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // Command availability is updated before focus moves, so the newly selected page
            // starts with its own commands enabled.
            _g19.SetButtonsAndCommandsAvailability();
            if(tabConversionScope.SelectedIndex == 1)
            {
                MDriverFuncs.GetSnippetFocus();
            }
            else if(tabConversionScope.SelectedIndex == 0)
            {
                MDriverFuncs.GetFolderFocus();
            }
        }

        private void linkTargetFolder_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkViewTargetFolder.LinkVisited = true;
            // Opens the folder stored by the last conversion, which is null if none has set it.
            Utilities.OpenTheDirectory(newFolderName);
        }

        private void linkCompare_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkCompare.LinkVisited = true;
            // Compares the recorded source and converted lists; the remaining arguments are all
            // empty collections, empty strings and true flags.
            new frmCompare(this, sourceFiles, convertedFiles, new Dictionary<string, string>(), new Dictionary<string, string>(), "", "", new List<string>(), new List<string>(), true, true);
        }

        private void linkFolderNotesWarningsAndTasks_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            labelFolderNotesWarningsAndTasks.LinkVisited = true;
            MDriverFuncs.ViewConvertedFiles(newFolderName);
        }

        public void toolbar_E_FolderErrors(string Folder)
        {
            MDriverFuncs.ViewConvertedFiles(Folder);
        }

        /// <summary>
        /// The only caller of ConvertText with true; the other conversion paths pass false.
        /// </summary>
        private void menuFile_Import()
        {
            ConvertText(true);
        }
        
        /// <summary>
        /// The button state is ignored; every click runs a folder conversion.
        /// </summary>
        private void dir_E_ConvertClick(ConvertButtonState selectMode)
        {
            ConvertText(false);
        }
    }
