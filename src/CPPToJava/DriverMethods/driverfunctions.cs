using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

static class MDriverFuncs
{
	static frmMain _Form;
	static ConversionOptions _Options;
	static FolderConversion _FolderConversion;
	static SnippetConversion _SnippetConversion;

	public static void Initialize(frmMain inForm, ConversionOptions inOptions, FolderConversion inFolderConversion, SnippetConversion inSnippetConversion) {
		MDriverFuncs._Form = inForm;
		MDriverFuncs._Options = inOptions;
		MDriverFuncs._FolderConversion = inFolderConversion;
		MDriverFuncs._SnippetConversion = inSnippetConversion;
	}

	public static void LaunchFromCommandLine(string[] cmds, List<string> convertBackupFiles, List<string> backupFiles, ref string outputFolder)
	{
		if (cmds.Length == 2 || cmds.Length == 3) {
			if (cmds.Length == 3) {
				// Import a settings file
				string backupFile = cmds[2].Trim();
				Boolean loadSuccess = TorbeLio.CommandLineImportFromBackupFile(backupFile);
				if (loadSuccess) {
					Common.ResetApp(MDriverFuncs._Form);
				}
				else {
					Common.ErrorMessage("The settings file " + backupFile + " could not be found.");
				}
			}
						
			string cppfolder, javafolder;
			if (Directory.Exists(cmds[0].Trim())) {
				// Process a folder full of files
				cppfolder = cmds[0].Trim();
				javafolder = cmds[1].Trim();

				MDriverFuncs._FolderConversion.SourceFolder = cppfolder;
				MDriverFuncs._FolderConversion.TargetFolder = javafolder;
				MDriverFuncs.ConvertSolution(true, convertBackupFiles, backupFiles, ref outputFolder);
			}
			else if (File.Exists(cmds[0].Trim())) {
				// Process just one file
				string cppfile = cmds[0].Trim();
				javafolder = cmds[1].Trim();

				FileInfo cppInfo = new FileInfo(cppfile);
				FormSettings.LastImportCPPFileFolder = cppInfo.DirectoryName;
				string cppCode;
				Utilities.ReadSourceText(cppfile, out cppCode);
				MDriverFuncs._SnippetConversion.SourceText = cppCode;
				MDriverFuncs.ConvertFile(cppInfo.Name, cppInfo.DirectoryName, false);
				Utilities.SaveResults(javafolder, MDriverFuncs._SnippetConversion.TargetText);
			}
		}		
	}

	public static void AddFilesToBackup()
	{
		string extList = "";
		string[] exts = Settings.FileExtensionsList;

		int i;
		for (i = 0; i < exts.Length; i++) {
			extList = extList + "*" + exts[i];
			if (i < exts.Length - 1) {
				extList = extList + ";";
			}
		}

		string baseFolder, filename;
		bool gotFiles = Utilities.LoadSource(".cpp", extList, MDriverFuncs._SnippetConversion.SourceTextBox, FormSettings.LastImportCPPFileFolder, out filename, out baseFolder);
		if (gotFiles) {

			FormSettings.LastImportCPPFileFolder = baseFolder;
			MDriverFuncs.ConvertFile(filename, baseFolder, true);
		}
	}

	public static void LoadSample(bool checkSampleNeedsSaved, Sample sample)
	{
		string cppProjectFile, javaFolder;
		Samples.GetSourceAndTarget(sample, out cppProjectFile, out javaFolder);
		ConversionCache.Reset();
		
		bool cancelled;
		string convertedCode = TargetCodeBuilder.CreateSolutionAndConvert(cppProjectFile, true, true, "", "", out cancelled);
		if (checkSampleNeedsSaved) {
			MDriverFuncs._SnippetConversion.SourceText = cppProjectFile;
			MDriverFuncs._Form.FormConvCPP2Java_InsertCodeText(convertedCode);
		}
	}

	public static void EnableShortSyntax()
	{
		MDriverFuncs._Options.TraditionalSyntaxCommandEnabled = true;
		MDriverFuncs._Options.ShortSyntaxCommandEnabled = false;
		MDriverFuncs.SetTraditionalOptions(false);
	}

	public static void EnableTraditionalSyntax()
	{
		MDriverFuncs._Options.TraditionalSyntaxCommandEnabled = false;
		MDriverFuncs._Options.ShortSyntaxCommandEnabled = true;
		MDriverFuncs.SetTraditionalOptions(true);
	}

	private static void SetTraditionalOptions(bool enabled)
	{
		MDriverFuncs._Options.UseThisForConstructor = enabled;
		MDriverFuncs._Options.ChangeUninstantiatedNewToNewInstance = enabled;
		MDriverFuncs._Options.ChangeInstantiatedObjectAssignmentsToNewInstance = enabled;
		MDriverFuncs._Options.ConvertRandomNumbers = enabled;
		MDriverFuncs._Options.PutClassInsideNamespaceImport = enabled;
		MDriverFuncs._Options.WriteZeroLengthArraysAsBrackets = false;
		MDriverFuncs._Options.ExpandTypedefs = false;
		MDriverFuncs._Options.ConvertStructsToClasses = enabled;
		MDriverFuncs._Options.IncludeHelperClasses = enabled && ImportedFiles.Additional.Length > 0;
		if (enabled) {
			MDriverFuncs._SnippetConversion.CopyAssignmentConstructorFormControl();
		}
		MDriverFuncs._Options.AddConversionComments = enabled;
	}

	private static void EnableFolderConversionControls(bool enabled)
	{
		MDriverFuncs._FolderConversion.ControlsEnabled = enabled;
		MDriverFuncs._Options.TraditionalSyntaxCommandEnabled = enabled;
		MDriverFuncs._Options.ConvertCommandEnabled = enabled;
	}

	private static void EnableSnippetConversionControls(bool enabled)
	{
		MDriverFuncs._Options.ConvertCommandEnabled = enabled;
		MDriverFuncs._SnippetConversion.ControlsEnabled = enabled;
	}

	public static void ConvertFile(string fileName, string folder, bool interactive)
	{
		if (MDriverFuncs._SnippetConversion.SourceText.Trim().Length == 0) {
			if (interactive) {
				MessageBox.Show(MDriverFuncs._Form, "Enter some C++ code to convert.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				MDriverFuncs._SnippetConversion.FocusSourceText();
			}
			return;
		}

		if (interactive && Common.Edition == ProductEdition.Demo && ! Common.LaunchedFromCommandLine) {
			new FreeEditionForm(WarningHelper.DemoEditionMessage);
		}

		MDriverFuncs.EnableSnippetConversionControls(false);
		FormRoundedProgressBar.Add();
		try {
			ConversionCache.Reset();
			bool cancelled;
			string convertedCode = TargetCodeBuilder.CreateSolutionAndConvert(MDriverFuncs._SnippetConversion.SourceText, true, false, fileName, folder, out cancelled);
			if (convertedCode.Length > 0) {
				if (CustomReplacements.Entries.Length > 0) {
					convertedCode = ConversionText.ApplyCustomReplacements(convertedCode, CustomReplacements.Entries, new CodeConversionCallback(TargetCodeBuilder.ConvertReplacementCode));
				}
				MDriverFuncs._Form.FormConvCPP2Java_InsertCodeText(convertedCode);
			}
			else {
				MDriverFuncs._SnippetConversion.TargetText = "";
			}
		}
		finally {
			FormRoundedProgressBar.Remove();
			MDriverFuncs.EnableSnippetConversionControls(true);
		}
	}

	public static void ConvertSolution(bool silent, List<string> convertBackupFiles, List<string> backupFiles, ref string outputFolder)
	{
		string cppFolder = MDriverFuncs._FolderConversion.SourceFolder;
		if (cppFolder.Length == 0) {
			MessageBox.Show(MDriverFuncs._Form, "Select a folder for the C++ source files", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			MDriverFuncs._FolderConversion.FocusSourceFolder();
			return;
		}
		
		if (! Directory.Exists(cppFolder)) {						
			MessageBox.Show(MDriverFuncs._Form, "The C++ source directory specified could not be found", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			MDriverFuncs._FolderConversion.FocusSourceFolder();
			return;
		}

		string targetFolder = MDriverFuncs._FolderConversion.TargetFolder;
		if (! Utilities.ValidateTargetDir(targetFolder, cppFolder)) {
			MDriverFuncs._FolderConversion.FocusTargetFolder();
			return;
		}

		MDriverFuncs.EnableFolderConversionControls(false);
		FormRoundedProgressBar.Add();
		convertBackupFiles.Clear();
		backupFiles.Clear();		
		try {
			outputFolder = targetFolder;
			ConversionFolders.TargetFolder = targetFolder;
			ConversionFolders.SourceFolder = cppFolder;

			WarningHelper.ResetCounters();				

			List<string> cppFiles = new List<string>();
			string[] exts = Settings.FileExtensionsList;
			foreach (string ext in exts) {
				Utilities.GetAllFilesMatchingThePattern(cppFolder, "*" + ext, cppFiles);
			}

			if (cppFiles.Count == 0) {
				Common.ErrorMessage("No C++ source files were found in the folder specified");
				MDriverFuncs._FolderConversion.FocusSourceFolder();
				return;
			}

			ConversionCache.Reset();
			bool userCancelledOperation;
			CppToJavaAttributes.GetPublicClassesFilesAndHeaders(cppFolder, ref cppFiles, silent, out userCancelledOperation);
			if (userCancelledOperation) {
				return;
			}

			MDriverFuncs._FolderConversion.ShowProgressControls();
			MDriverFuncs._Form.FormControlsEnabled = false;
			List<string> createdFolders = new List<string>();
			Utilities.CreateTheDirectoryStructure(cppFolder, targetFolder, cppFolder, targetFolder, createdFolders);

			foreach (string cppFile in cppFiles) {
				if (HeaderFileTracker.IsHeaderFile(cppFile)) {
					string headerPath;
					string headerName = HeaderFileTracker.GetHeaderName(cppFile, out headerPath);
					HeaderFileTracker.ResetHeader(headerName);
				}
			}

			FormSettings.LastConvertFolder = cppFolder;

			bool cancelled = false;
			if (Common.Edition == ProductEdition.Demo && Common.FreeEditionLineLimit != 2000) {
				WarningHelper.ShowError(WarningHelper.EncodedMessage6);
				cancelled = true;
			}

			if (! cancelled) {
				List<HelperClassImport> helpers = new List<HelperClassImport>();
				Dictionary<string, string> primaryClassConversions = new Dictionary<string, string>();
				Dictionary<string, Encoding> javaTextEncodings = new Dictionary<string, Encoding>();
				Dictionary<string, string> convertedCode = new Dictionary<string, string>();
				Dictionary<string, bool> classMemberModifiers = new Dictionary<string, bool>();
				int errorCount = 0;

				MDriverFuncs.ConvertFilesPass(cppFolder, cppFiles, false, convertBackupFiles, javaTextEncodings, convertedCode, classMemberModifiers, ref errorCount, out cancelled);
				if (! cancelled) {
					MDriverFuncs._FolderConversion.ProgressBar.Value = 0;
					MDriverFuncs.ConvertFilesPass(cppFolder, cppFiles, true, convertBackupFiles, javaTextEncodings, convertedCode, classMemberModifiers, ref errorCount, out cancelled);
					if (! cancelled) {
						if (! Common.ConversionOrOtherValueOKWithMessage(errorCount, 0)) {
							cancelled = true;
						}
						if (! cancelled) {
							MDriverFuncs.WriteConvertedFiles(cppFolder, targetFolder, convertedCode, classMemberModifiers, backupFiles, helpers, primaryClassConversions, javaTextEncodings);
							Utilities.CleanupEmptyDirs(targetFolder, createdFolders);
						}
					}
				}
			}

			MDriverFuncs._FolderConversion.ProgressLabel.Text = "";
			MDriverFuncs._FolderConversion.ProgressLabel.Refresh();

			if (! cancelled) {
				TorbeLio.SaveHistoryItem(cppFolder, targetFolder, WarningHelper.NoteCount, WarningHelper.WarningCount, WarningHelper.ToDoCount);
			}

			MDriverFuncs._FolderConversion.HideProgressControls();
			MDriverFuncs._Form.FormControlsEnabled = true;

			if (Common.LaunchedFromCommandLine) {
				Application.Exit();
				return;
			}

			if (cancelled) {
				MDriverFuncs._Form.SolutionConverted = false;
			}
			else {
				if (!silent) {
					MessageBox.Show(MDriverFuncs._Form, "The converted source code files have been saved.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				MDriverFuncs._Form.OnSolutionConverted();
				MDriverFuncs._Form.SolutionConverted = true;
			}
		}
		finally {
			FormRoundedProgressBar.Remove();
			MDriverFuncs.EnableFolderConversionControls(true);
		}
	}

	private static void UpdateProgress(ProgressBar progressBar, Label progressLabel, int value, int pass, string fileName)
	{
		progressBar.Value = value;
		progressBar.Refresh();
		progressLabel.Text = ConversionText.ProcessMessage(pass) + " pass: " + fileName;
		progressLabel.Refresh();
		Application.DoEvents();
	}

	private static void ConvertFilesPass(string cppFolder, List<string> cppFiles, bool headerPass, List<string> convertBackupFiles, Dictionary<string, Encoding> javaTextEncodings, Dictionary<string, string> convertedCode, Dictionary<string, bool> classMemberModifiers, ref int errorCount, out bool cancelled)
	{
		cancelled = false;
		ProgressBar progressBar = MDriverFuncs._FolderConversion.ProgressBar;
		Label progressLabel = MDriverFuncs._FolderConversion.ProgressLabel;
		MDriverFuncs._FolderConversion.ResetProgress(cppFiles.Count);
		for (int i = 0; i < cppFiles.Count; i++) {
			string fileName = cppFiles[i];
			if (HeaderFileTracker.IsHeaderFile(fileName)) {
				if (! headerPass) {
					continue;
				}
				string headerPath;
				string headerName = HeaderFileTracker.GetHeaderName(fileName, out headerPath);
				if (HeaderFileTracker.IsHeaderConverted(headerName)) {
					continue;
				}
				HeaderFileTracker.MarkHeaderConverted(headerName);
			}
			else if (headerPass) {
				continue;
			}

			MDriverFuncs.UpdateProgress(progressBar, progressLabel, i + 1, 1, fileName);

			string cppCode;
			Encoding encoding;
			Utilities.ReadSourceText(fileName, out cppCode, out encoding);
			javaTextEncodings.Add(fileName, encoding);

			FileInfo cppInfo = new FileInfo(fileName);
			FormSettings.LastImportCPPFileFolder = cppInfo.DirectoryName;
			string shortName = cppInfo.Name;
			int fileErrors;
			bool fileCancelled;
			bool modifyForM = false;
			string javaCode = CodeConverter.ConvertFirstPass(cppCode, out fileErrors, false, false, shortName, cppFolder, out fileCancelled, ref modifyForM);
			if (fileCancelled) {
				cancelled = true;
				return;
			}

			errorCount = errorCount + fileErrors;
			if (javaCode.Trim().Length > 0) {
				convertBackupFiles.Add(fileName);
				convertedCode.Add(fileName, javaCode);
				classMemberModifiers.Add(fileName, modifyForM);
			}
		}
	}

	private static void WriteConvertedFiles(string cppFolder, string targetFolder, Dictionary<string, string> convertedCode, Dictionary<string, bool> classMemberModifiers, List<string> backupFiles, List<HelperClassImport> helpers, Dictionary<string, string> primaryClassConversions, Dictionary<string, Encoding> javaTextEncodings)
	{
		ProgressBar progressBar = MDriverFuncs._FolderConversion.ProgressBar;
		Label progressLabel = MDriverFuncs._FolderConversion.ProgressLabel;
		int pass = 2;
		MDriverFuncs._FolderConversion.ResetProgress(convertedCode.Count);
		Dictionary<string, string> secondPassCode = new Dictionary<string, string>();
		int index = -1;
		foreach (string fileName in convertedCode.Keys) {
			index++;
			MDriverFuncs.UpdateProgress(progressBar, progressLabel, index + 1, pass, fileName);
			string javaCode = convertedCode[fileName];
			javaCode = CodeConverter.ConvertSecondPass(javaCode, false);
			secondPassCode.Add(fileName, javaCode);
		}

		pass = pass + 1;
		MDriverFuncs._FolderConversion.ResetProgress(secondPassCode.Count);
		index = -1;
		foreach (string fileName in secondPassCode.Keys) {
			index++;
			MDriverFuncs.UpdateProgress(progressBar, progressLabel, index + 1, pass, fileName);

			bool modifyForM = false;
			if (classMemberModifiers.ContainsKey(fileName)) {
				modifyForM = classMemberModifiers[fileName];
			}
			string mFile = Path.GetFileName(fileName);
			List<string> files = new List<string>();
			files.AddRange(StringHelper.SplitLines(secondPassCode[fileName]));
			MethodConverter.ConvertMethods(files, LookupCategory.Types, false, helpers, modifyForM, primaryClassConversions, mFile);
		}

		pass = pass + 1;
		MDriverFuncs._FolderConversion.ResetProgress(secondPassCode.Count);
		index = -1;
		foreach (string fileName in secondPassCode.Keys) {
			index++;
			MDriverFuncs.UpdateProgress(progressBar, progressLabel, index + 1, pass, fileName);

			bool modifyForM = false;
			if (classMemberModifiers.ContainsKey(fileName)) {
				modifyForM = classMemberModifiers[fileName];
			}
			string mFile = Path.GetFileName(fileName);
			List<string> files = new List<string>();
			files.AddRange(StringHelper.SplitLines(secondPassCode[fileName]));
			MethodConverter.ConvertMethods(files, LookupCategory.Members, false, helpers, modifyForM, primaryClassConversions, mFile);
		}

		pass = pass + 1;
		MDriverFuncs._FolderConversion.ResetProgress(secondPassCode.Count);
		index = -1;
		foreach (string fileName in secondPassCode.Keys) {
			index++;
			MDriverFuncs.UpdateProgress(progressBar, progressLabel, index + 1, pass, fileName);

			bool modifyForM = false;
			if (classMemberModifiers.ContainsKey(fileName)) {
				modifyForM = classMemberModifiers[fileName];
			}
			string mFile = Path.GetFileName(fileName);
			List<string> files = new List<string>();
			files.AddRange(StringHelper.SplitLines(secondPassCode[fileName]));
			MethodConverter.ConvertMethods(files, LookupCategory.BaseClassMembers, false, helpers, modifyForM, primaryClassConversions, mFile);
		}

		pass = pass + 1;
		MDriverFuncs._FolderConversion.ResetProgress(secondPassCode.Count);
		Dictionary<string, string> javaFiles = new Dictionary<string, string>();
		ConverterVariables converterVars = new ConverterVariables();
		index = -1;
		foreach (string fileName in secondPassCode.Keys) {
			index++;
			MDriverFuncs.UpdateProgress(progressBar, progressLabel, index + 1, pass, fileName);

			string javaCode = secondPassCode[fileName];
			string mFile = Path.GetFileName(fileName);
			bool modifyForM = false;
			if (classMemberModifiers.ContainsKey(fileName)) {
				modifyForM = classMemberModifiers[fileName];
			}
			javaCode = TargetCodeBuilder.ConvertFinalPass(javaCode, false, false, modifyForM, helpers, primaryClassConversions, mFile, false, converterVars);
			javaFiles.Add(fileName, javaCode);
		}

		string helperFolder;
		if (JavaTargetHelperClasses.HelperClassPackageName.Length > 0) {
			helperFolder = targetFolder + "\\" + JavaTargetHelperClasses.HelperClassPackageName + "\\";
		}
		else {
			helperFolder = targetFolder + "\\";
		}

		if (converterVars.UsesRandomNumClass) {
			string fileTarg = helperFolder + HelperClasses.RandomNumberClassName + ".java";
			Utilities.WriteTheFile(fileTarg, HelperClasses.RandomNumberClassText, Encoding.Default);
		}
		if (converterVars.UsesRefObjClass) {
			string fileTarg = helperFolder + JavaTargetHelperClasses.RefObjectClassName + ".java";
			Utilities.WriteTheFile(fileTarg, JavaTargetHelperClasses.RefObjectText, Encoding.Default);
		}
		if (converterVars.UsesStringClass) {
			string fileTarg = helperFolder + HelperClasses.StringFunctionsClassName + ".java";
			Utilities.WriteTheFile(fileTarg, HelperClasses.StringFunctionsClassText, Encoding.Default);
		}
		if (converterVars.UsesDotNetToJavaStringHelperClass) {
			string fileTarg = helperFolder + JavaTargetHelperClasses.DotNetToJavaStringHelperClassName + ".java";
			Utilities.WriteTheFile(fileTarg, JavaTargetHelperClasses.DotNetToJavaStringHelperText, Encoding.Default);
		}

		pass = pass + 1;
		MDriverFuncs._FolderConversion.ResetProgress(secondPassCode.Count);
		Dictionary<string, string> customReplacementFiles = new Dictionary<string, string>();
		List<string> writtenFiles = new List<string>();
		index = -1;
		foreach (string fileTarget in javaFiles.Keys) {
			index++;
			MDriverFuncs.UpdateProgress(progressBar, progressLabel, index + 1, pass, fileTarget);

			string javaCode = TargetCodeBuilder.FormatCode(javaFiles[fileTarget], false).TrimStart(new char[] {'\n', '\r'});
			if (javaCode.Trim().Length > 0) {
				if (CustomReplacements.Entries.Length > 0) {
					customReplacementFiles.Add(fileTarget, javaCode);
				}
				else {
					MDriverFuncs._Form.WriteAndAddFiles(javaCode, cppFolder, fileTarget, targetFolder, javaTextEncodings, writtenFiles);
				}
			}
		}

		Dictionary<string, List<HelperMethod>> newHelpers = TargetCodeBuilder.NewHelperClasses;
		foreach (string helperName in newHelpers.Keys) {
			int dot = helperName.LastIndexOf('.');
			string package = "";
			string name;
			string path;
			if (dot > -1) {
				name = helperName.Substring(dot + 1);
				path = helperName.Substring(0, dot);
				package = package + "package " + path + ";";
				package = package + StringHelper.NewLine;
			}
			else {
				name = helperName;
				path = "";
			}
			string helper = package + StringHelper.NewLine + "public class " + name + StringHelper.NewLine + "{";
			string lineReporter = "";
			WarningHelper.AppendWarningToString(ref lineReporter, CommentKind.Warning, CppToJavaAttributes.HelperClassWarning);
			helper = helper + StringHelper.NewLine + lineReporter;
			bool first = true;
			foreach (HelperMethod addMethod in newHelpers[helperName]) {
				if (! first) {
					helper = helper + StringHelper.NewLine;
				}
				foreach (string codeLine in addMethod.Code) {
					helper = helper + StringHelper.NewLine + ConversionText.SingleTab + codeLine;
				}
				first = false;
			}								
			helper = helper + StringHelper.NewLine + "}";
			string helperCode = TargetCodeBuilder.FormatCode(helper, false).TrimStart(new char[] { '\n', '\r'});
			string helperFile = cppFolder + "\\" + helperName + ".java";
			MDriverFuncs._Form.WriteAndAddFiles(helperCode, cppFolder, helperFile, targetFolder, javaTextEncodings, writtenFiles);
		}
		newHelpers.Clear();

		if (CustomReplacements.Entries.Length > 0) {
			pass = pass + 1;
			MDriverFuncs._FolderConversion.ResetProgress(secondPassCode.Count);
			index = -1;
			foreach (string fileTarget in customReplacementFiles.Keys) {
				index++;
				MDriverFuncs.UpdateProgress(progressBar, progressLabel, index + 1, pass, fileTarget);

				string javaCode = customReplacementFiles[fileTarget];
				javaCode = ConversionText.ApplyCustomReplacements(javaCode, CustomReplacements.Entries, new CodeConversionCallback(TargetCodeBuilder.ConvertReplacementCode));
				MDriverFuncs._Form.WriteAndAddFiles(javaCode, cppFolder, fileTarget, targetFolder, javaTextEncodings, writtenFiles);
			}
		}

		if (OutputSettings.TrackOutputFiles) {
			foreach (string writtenFile in writtenFiles) {
				backupFiles.Add(writtenFile);
			}
			if (OutputSettings.RemoveEmptyFolders) {
				Utilities.CleanupEmptyDirs(targetFolder);
			}
		}

		pass = pass + 1;
		MDriverFuncs._FolderConversion.ResetProgress(backupFiles.Count);
		index = -1;
		foreach (string outputFile in backupFiles) {
			index++;
			MDriverFuncs.UpdateProgress(progressBar, progressLabel, index + 1, pass, outputFile);

			string code;
			Encoding codeEncoding;
			Utilities.ReadSourceText(outputFile, out code, out codeEncoding);
			code = TargetCodeBuilder.PostProcessFile(code);
			Utilities.WriteTheFile(outputFile, code, codeEncoding);
		}
	}

	public static void ViewConvertedFiles(string folder)
	{
		if (Directory.Exists(folder)) {
			FormRoundedProgressBar.Add();
			List<string> files = new List<string>();
			Utilities.GetAllFilesMatchingThePattern(folder, "*" + TargetLanguage.FileExtension, files);
			new ConvertedFilesForm(MDriverFuncs._Form, files);
			FormRoundedProgressBar.Remove();
			return;
		}
		MessageBox.Show(MDriverFuncs._Form, "The path " + folder + " could not be found.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	}
}
