/*
 * Drives C++ to Java conversion for the main form, either for one snippet or file held in the
 * snippet control or for a whole source folder written to a target folder. Initialize stores the
 * form and its three controls in static fields that every other method reads, so it has to run
 * first. A folder conversion validates both folders and collects files by the configured
 * extensions. It then runs a non-header pass and a header pass that fill shared dictionaries, and
 * WriteConvertedFiles chains the later passes that gather details across all files before
 * converting, writing and formatting them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using CPlusPlusToJavaConverter;

static class MDriverFuncs
{
	static frmMain _Form;
	static ctlMenuAndToolbarControl _Options;
	static ctlBrowseConvertProgress _FolderConversion;
	static ctlSnippetConverter _SnippetConversion;

	/// <summary>
	/// Stores references only and checks none of them, so a null argument surfaces later in
	/// whichever method first uses that control.
	/// </summary>
	public static void Initialize(frmMain inForm, ctlMenuAndToolbarControl inOptions, ctlBrowseConvertProgress inFolderConversion, ctlSnippetConverter inSnippetConversion) {
		MDriverFuncs._Form = inForm;
		MDriverFuncs._Options = inOptions;
		MDriverFuncs._FolderConversion = inFolderConversion;
		MDriverFuncs._SnippetConversion = inSnippetConversion;
	}

	/// <summary>
	/// Accepts two or three arguments: a source path, a target, and optionally a settings backup
	/// file. Any other count, or a first argument that is neither an existing folder nor an
	/// existing file, does nothing. A folder sets the folder-conversion paths and runs
	/// ConvertSolution silently. A file has its text put into the snippet control and converted
	/// non-interactively, and the snippet's TargetCode is saved to the second argument.
	/// </summary>
	public static void LaunchFromCommandLine(string[] cmds, List<string> convertBackupFiles, List<string> backupFiles, ref string outputFolder)
	{
		if (cmds.Length == 2 || cmds.Length == 3) {
			if (cmds.Length == 3) {
				// Import a settings file
				string backupFile = cmds[2].Trim();
				Boolean loadSuccess = TorbeLio.CommandLineImportFromBackupFile(backupFile);
				if (loadSuccess) {
					_g19.ApplySettings(MDriverFuncs._Form);
				}
				else {
					WarningHelper.ShowError("The settings file " + backupFile + " could not be found.");
				}
			}
						
			string cppfolder, javafolder;
			if (Directory.Exists(cmds[0].Trim())) {
				// Process a folder full of files
				cppfolder = cmds[0].Trim();
				javafolder = cmds[1].Trim();

				MDriverFuncs._FolderConversion.SourceFolderPath = cppfolder;
				MDriverFuncs._FolderConversion.TargetFolderPath = javafolder;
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
				MDriverFuncs._SnippetConversion.SourceCode = cppCode;
				// Non-interactive, so empty input returns without a message box; the output is
				// then read back from TargetCode.
				MDriverFuncs.ConvertFile(cppInfo.Name, cppInfo.DirectoryName, false);
				Utilities.SaveResults(javafolder, MDriverFuncs._SnippetConversion.TargetCode);
			}
		}		
	}

	/// <summary>
	/// Builds a pattern list from the configured extensions, e.g. [".cpp", ".h"] gives "*.cpp;*.h"
	/// with no trailing separator. It loads the chosen source into the snippet box and converts it
	/// interactively, and remembers the folder only when something was loaded.
	/// </summary>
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
		bool gotFiles = Utilities.LoadSource(".cpp", extList, MDriverFuncs._SnippetConversion.SourceCodeBox, FormSettings.LastImportCPPFileFolder, out filename, out baseFolder);
		if (gotFiles) {

			FormSettings.LastImportCPPFileFolder = baseFolder;
			MDriverFuncs.ConvertFile(filename, baseFolder, true);
		}
	}

	/// <summary>
	/// Unlike ConvertFile, this passes true as ConvertCode's third argument. The source box and
	/// output are filled only when checkSampleNeedsSaved is true; with false the converted text is
	/// discarded.
	/// </summary>
	public static void LoadSample(bool checkSampleNeedsSaved, Sample sample)
	{
		string cppProjectFile, javaFolder;
		Samples.GetSourceAndTarget(sample, out cppProjectFile, out javaFolder);
		BlockHelper.InitializeConversion();
		
		bool cancelled;
		string convertedCode = ConversionPasses.ConvertCode(cppProjectFile, true, true, "", "", out cancelled);
		if (checkSampleNeedsSaved) {
			MDriverFuncs._SnippetConversion.SourceCode = cppProjectFile;
			MDriverFuncs._Form.FormConvCPP2Java_InsertCodeText(convertedCode);
		}
	}

	/// <summary>
	/// Both helpers toggle _Options.ConvertEnabled, so the folder path and the snippet path each
	/// switch the shared convert command together with their own control.
	/// </summary>
	private static void EnableFolderConversionControls(bool enabled)
	{
		MDriverFuncs._FolderConversion.ConvertButtonEnabled = enabled;
		MDriverFuncs._Options.ConvertEnabled = enabled;
	}

	private static void EnableSnippetConversionControls(bool enabled)
	{
		MDriverFuncs._Options.ConvertEnabled = enabled;
		MDriverFuncs._SnippetConversion.ConvertMenuEnabled = enabled;
	}

	/// <summary>
	/// Whitespace-only source aborts, prompting and refocusing only when interactive. Controls are
	/// disabled and the wait cursor added before the try, and the finally block restores both even
	/// if conversion throws. A non-empty result goes to the form, while an empty one clears the
	/// target box so earlier output is not left showing.
	/// </summary>
	public static void ConvertFile(string fileName, string folder, bool interactive)
	{
		if (MDriverFuncs._SnippetConversion.SourceCode.Trim().Length == 0) {
			if (interactive) {
				MessageBox.Show(MDriverFuncs._Form, "Enter some C++ code to convert.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				MDriverFuncs._SnippetConversion.FocusSourceCode();
			}
			return;
		}

		if (interactive && _g19._g21 == ProductEdition.Demo && ! _g19._g25) {
			new frmDemoNag(WarningHelper.DemoEditionMessage);
		}

		MDriverFuncs.EnableSnippetConversionControls(false);
		WaitCursor.Add();
		try {
			BlockHelper.InitializeConversion();
			bool cancelled;
			string convertedCode = ConversionPasses.ConvertCode(MDriverFuncs._SnippetConversion.SourceCode, true, false, fileName, folder, out cancelled);
			if (convertedCode.Length > 0) {
				MDriverFuncs._Form.FormConvCPP2Java_InsertCodeText(convertedCode);
			}
			else {
				MDriverFuncs._SnippetConversion.TargetCode = "";
			}
		}
		finally {
			WaitCursor.Remove();
			MDriverFuncs.EnableSnippetConversionControls(true);
		}
	}

	/// <summary>
	/// Validation failures before the try return without touching the controls or the cursor. From
	/// the try onward every exit, including the early returns for no files or a user cancel, passes
	/// through the finally that removes the wait cursor and re-enables the controls. The caller's
	/// lists are cleared first so they hold only this run's files, and outputFolder is set to the
	/// target even if the run is later cancelled.
	/// </summary>
	public static void ConvertSolution(bool silent, List<string> convertBackupFiles, List<string> backupFiles, ref string outputFolder)
	{
		string cppFolder = MDriverFuncs._FolderConversion.SourceFolderPath;
		if (cppFolder.Length == 0) {
			MessageBox.Show(MDriverFuncs._Form, "Select a folder for the C++ source files", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			MDriverFuncs._FolderConversion.FocusSourceBox();
			return;
		}
		
		if (! Directory.Exists(cppFolder)) {						
			MessageBox.Show(MDriverFuncs._Form, "The C++ source directory specified could not be found", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			MDriverFuncs._FolderConversion.FocusSourceBox();
			return;
		}

		string targetFolder = MDriverFuncs._FolderConversion.TargetFolderPath;
		if (! Utilities.ValidateTargetDir(targetFolder, cppFolder)) {
			MDriverFuncs._FolderConversion.FocusTargetBox();
			return;
		}

		MDriverFuncs.EnableFolderConversionControls(false);
		WaitCursor.Add();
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
				WarningHelper.ShowError("No C++ source files were found in the folder specified");
				MDriverFuncs._FolderConversion.FocusSourceBox();
				return;
			}

			BlockHelper.InitializeConversion();
			bool userCancelledOperation;
			// Can change cppFiles through the ref. A reported user cancel returns before any
			// progress is shown or folders are created.
			DorbevoConvertUtil.ApplyOmittedFiles(cppFolder, ref cppFiles, silent, out userCancelledOperation);
			if (userCancelledOperation) {
				return;
			}

			MDriverFuncs._FolderConversion.ShowProgress();
			MDriverFuncs._Form.FormControlsEnabled = false;
			List<string> createdFolders = new List<string>();
			Utilities.CreateTheDirectoryStructure(cppFolder, targetFolder, cppFolder, targetFolder, createdFolders);

			FormSettings.LastConvertFolder = cppFolder;
			FolderHistory.LastTargetFolder = targetFolder;

			bool cancelled = false;
			if (_g19._g21 == ProductEdition.Demo && License.FreeEditionLineLimit != 2000) {
				WarningHelper.ShowError(WarningHelper.EncodedMessage6);
				cancelled = true;
			}

			if (! cancelled) {
				// These collections are keyed by full source path and shared by both file passes
				// and WriteConvertedFiles; helpers and primaryClassConversions start empty and
				// fill up during the detail-gathering passes.
				List<ContextEntry> helpers = new List<ContextEntry>();
				Dictionary<string, string> primaryClassConversions = new Dictionary<string, string>();
				Dictionary<string, Encoding> javaTextEncodings = new Dictionary<string, Encoding>();
				Dictionary<string, string> convertedCode = new Dictionary<string, string>();
				Dictionary<string, bool> classMemberModifiers = new Dictionary<string, bool>();
				int errorCount = 0;

				// Non-headers are converted first and headers second. errorCount accumulates
				// across both passes, and the meter is set back to zero between them.
				MDriverFuncs.ConvertFilesPass(cppFolder, cppFiles, false, convertBackupFiles, javaTextEncodings, convertedCode, classMemberModifiers, ref errorCount, out cancelled);
				if (! cancelled) {
					MDriverFuncs._FolderConversion.ProgressMeter.Value = 0;
					MDriverFuncs.ConvertFilesPass(cppFolder, cppFiles, true, convertBackupFiles, javaTextEncodings, convertedCode, classMemberModifiers, ref errorCount, out cancelled);
					if (! cancelled) {
						// When AllowsLines rejects the summed count, the run is treated as
						// cancelled: nothing is written, no history item is saved and folder links
						// are disabled.
						if (! License.AllowsLines(errorCount, License.FreeEditionLineLimit)) {
							cancelled = true;
						}
						if (! cancelled) {
							MDriverFuncs.WriteConvertedFiles(cppFolder, targetFolder, convertedCode, classMemberModifiers, backupFiles, helpers, primaryClassConversions, javaTextEncodings);
							Utilities.CleanupEmptyDirs(targetFolder, createdFolders);
						}
					}
				}
			}

			MDriverFuncs._FolderConversion.StatusLabel.Text = "";
			MDriverFuncs._FolderConversion.StatusLabel.Refresh();

			if (! cancelled) {
				TorbeLio.SaveHistoryItem(cppFolder, targetFolder, WarningHelper.NoteCount, WarningHelper.WarningCount, WarningHelper.ToDoCount);
			}

			MDriverFuncs._FolderConversion.HideProgress();
			MDriverFuncs._Form.FormControlsEnabled = true;

			// When _g25 is set the application exits here, skipping the completion message and
			// OnSolutionConverted; the finally block still runs.
			if (_g19._g25) {
				Application.Exit();
				return;
			}

			if (cancelled) {
				MDriverFuncs._Form.enableFolderLinks = false;
			}
			else {
				// Silent runs skip only the message; OnSolutionConverted and the folder links
				// still apply.
				if (!silent) {
					MessageBox.Show(MDriverFuncs._Form, "The converted source code files have been saved.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				MDriverFuncs._Form.OnSolutionConverted();
				MDriverFuncs._Form.enableFolderLinks = true;
			}
		}
		finally {
			WaitCursor.Remove();
			MDriverFuncs.EnableFolderConversionControls(true);
		}
	}

	/// <summary>
	/// Sets the meter and a label made of the pass's ordinal word and the file name, and repaints
	/// both. DoEvents then pumps pending messages so the window keeps responding during the long
	/// loops. value must lie within the bar's Minimum and Maximum, or the ProgressBar setter
	/// throws.
	/// </summary>
	private static void UpdateProgress(ProgressBar progressBar, Label progressLabel, int value, int pass, string fileName)
	{
		progressBar.Value = value;
		progressBar.Refresh();
		progressLabel.Text = DorbevoCommonForConvertCPlusToJava.OrdinalWord(pass) + " pass: " + fileName;
		progressLabel.Refresh();
		Application.DoEvents();
	}

	/// <summary>
	/// With headerPass false only non-header files are converted; with true only headers are, each
	/// header name once as registered through AddSiblingHeader. Each file's encoding is recorded,
	/// Cleanup produces the first-stage Java, and its error count is added to errorCount. A
	/// file-level cancel ends the pass at once. Only non-blank output is entered in convertedCode,
	/// classMemberModifiers and convertBackupFiles.
	/// </summary>
	private static void ConvertFilesPass(string cppFolder, List<string> cppFiles, bool headerPass, List<string> convertBackupFiles, Dictionary<string, Encoding> javaTextEncodings, Dictionary<string, string> convertedCode, Dictionary<string, bool> classMemberModifiers, ref int errorCount, out bool cancelled)
	{
		cancelled = false;
		ProgressBar progressBar = MDriverFuncs._FolderConversion.ProgressMeter;
		Label progressLabel = MDriverFuncs._FolderConversion.StatusLabel;
		MDriverFuncs._FolderConversion.ResetProgress(cppFiles.Count);
		for (int i = 0; i < cppFiles.Count; i++) {
			string fileName = cppFiles[i];
			// Skipped files still advance i, so on the header pass the meter jumps to each
			// header's position in the full list.
			if (ConditionalCompilation.IsHeaderFile(fileName)) {
				if (! headerPass) {
					continue;
				}
				string headerPath;
				string headerName = ConditionalCompilation.SplitFileName(fileName, out headerPath);
				// Duplicates are detected by the name SplitFileName returns, not by the full path.
				if (ConditionalCompilation.IsSiblingHeader(headerName)) {
					continue;
				}
				ConditionalCompilation.AddSiblingHeader(headerName);
			}
			else if (headerPass) {
				continue;
			}

			MDriverFuncs.UpdateProgress(progressBar, progressLabel, i + 1, 1, fileName);

			string cppCode;
			Encoding encoding;
			Utilities.ReadSourceText(fileName, out cppCode, out encoding);
			// Dictionary.Add throws on a repeated key, so each path may occur only once in
			// cppFiles. The encoding is recorded even when the file's output later proves blank.
			javaTextEncodings.Add(fileName, encoding);

			FileInfo cppInfo = new FileInfo(fileName);
			FormSettings.LastImportCPPFileFolder = cppInfo.DirectoryName;
			string shortName = cppInfo.Name;
			int fileErrors;
			bool fileCancelled;
			// Passed by ref so Cleanup can switch it on; the resulting value is kept per file for
			// the later passes.
			bool modifyForM = false;
			string javaCode = DorbevoPointerCleanupUtility.Cleanup(cppCode, out fileErrors, false, false, shortName, cppFolder, out fileCancelled, ref modifyForM);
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

	/// <summary>
	/// Runs the remaining passes, numbered from 2 on the progress label. They are CleanupPassTwo on
	/// every file, then AcquireCodeDetails sweeps for types, members and base-class members, then
	/// the main pass, the final pass with writing, and formatting. Each sweep covers every file
	/// before the next begins, so the main pass sees details gathered from the whole set through
	/// helpers and primaryClassConversions.
	/// </summary>
	private static void WriteConvertedFiles(string cppFolder, string targetFolder, Dictionary<string, string> convertedCode, Dictionary<string, bool> classMemberModifiers, List<string> backupFiles, List<ContextEntry> helpers, Dictionary<string, string> primaryClassConversions, Dictionary<string, Encoding> javaTextEncodings)
	{
		ProgressBar progressBar = MDriverFuncs._FolderConversion.ProgressMeter;
		Label progressLabel = MDriverFuncs._FolderConversion.StatusLabel;
		int pass = 2;
		MDriverFuncs._FolderConversion.ResetProgress(convertedCode.Count);
		Dictionary<string, string> secondPassCode = new Dictionary<string, string>();
		int index = -1;
		foreach (string fileName in convertedCode.Keys) {
			index++;
			MDriverFuncs.UpdateProgress(progressBar, progressLabel, index + 1, pass, fileName);
			string javaCode = convertedCode[fileName];
			javaCode = DorbevoPointerCleanupUtility.CleanupPassTwo(javaCode, false);
			secondPassCode.Add(fileName, javaCode);
		}

		pass = pass + 1;
		MDriverFuncs._FolderConversion.ResetProgress(secondPassCode.Count);
		index = -1;
		foreach (string fileName in secondPassCode.Keys) {
			index++;
			MDriverFuncs.UpdateProgress(progressBar, progressLabel, index + 1, pass, fileName);

			bool modifyForM = false;
			// A file missing from classMemberModifiers defaults to false, though ConvertFilesPass
			// adds to it together with convertedCode.
			if (classMemberModifiers.ContainsKey(fileName)) {
				modifyForM = classMemberModifiers[fileName];
			}
			string mFile = Path.GetFileName(fileName);
			List<string> files = new List<string>();
			files.AddRange(Constants.SplitLines(secondPassCode[fileName]));
			ParseTree.AcquireCodeDetails(files, LookupCategory.Types, false, helpers, modifyForM, primaryClassConversions, mFile);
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
			files.AddRange(Constants.SplitLines(secondPassCode[fileName]));
			ParseTree.AcquireCodeDetails(files, LookupCategory.Members, false, helpers, modifyForM, primaryClassConversions, mFile);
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
			files.AddRange(Constants.SplitLines(secondPassCode[fileName]));
			ParseTree.AcquireCodeDetails(files, LookupCategory.BaseClassMembers, false, helpers, modifyForM, primaryClassConversions, mFile);
		}

		pass = pass + 1;
		MDriverFuncs._FolderConversion.ResetProgress(secondPassCode.Count);
		Dictionary<string, string> javaFiles = new Dictionary<string, string>();
		// A single instance is shared by every RunMainPass call, so the flags tested below reflect
		// its state after the last file.
		CoalesceRun converterVars = new CoalesceRun();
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
			javaCode = ConversionPasses.RunMainPass(javaCode, false, false, modifyForM, helpers, primaryClassConversions, mFile, false, converterVars);
			javaFiles.Add(fileName, javaCode);
		}

		string helperFolder;
		if (JavaTargetHelperClasses.HelperClassPackageName.Length > 0) {
			helperFolder = targetFolder + "\\" + JavaTargetHelperClasses.HelperClassPackageName + "\\";
		}
		else {
			helperFolder = targetFolder + "\\";
		}

		// Each flag left set writes its matching helper class once, in Encoding.Default,
		// regardless of the source files' encodings.
		if (converterVars.InQuotes) {
			string fileTarg = helperFolder + HelperClasses.RandomNumberClassName + ".java";
			Utilities.WriteTheFile(fileTarg, HelperClasses.RandomNumberClassText, Encoding.Default);
		}
		if (converterVars.First) {
			string fileTarg = helperFolder + JavaTargetHelperClasses.RefObjectClassName + ".java";
			Utilities.WriteTheFile(fileTarg, JavaTargetHelperClasses.RefObjectText, Encoding.Default);
		}
		if (converterVars.EscapedQuote) {
			string fileTarg = helperFolder + HelperClasses.StringFunctionsClassName + ".java";
			Utilities.WriteTheFile(fileTarg, HelperClasses.StringFunctionsClassText, Encoding.Default);
		}
		if (converterVars.Blank) {
			string fileTarg = helperFolder + JavaTargetHelperClasses.DotNetToJavaStringHelperClassName + ".java";
			Utilities.WriteTheFile(fileTarg, JavaTargetHelperClasses.DotNetToJavaStringHelperText, Encoding.Default);
		}

		pass = pass + 1;
		MDriverFuncs._FolderConversion.ResetProgress(secondPassCode.Count);
		List<string> writtenFiles = new List<string>();
		index = -1;
		foreach (string fileTarget in javaFiles.Keys) {
			index++;
			MDriverFuncs.UpdateProgress(progressBar, progressLabel, index + 1, pass, fileTarget);

			// Leading newlines are trimmed, and a file whose final code is blank is not written.
			string javaCode = ConversionPasses.RunFinalPass(javaFiles[fileTarget], false).TrimStart(new char[] {'\n', '\r'});
			if (javaCode.Trim().Length > 0) {
				MDriverFuncs._Form.convertFile(javaCode, cppFolder, fileTarget, targetFolder, javaTextEncodings, writtenFiles);
			}
		}

		// Each key is a possibly dotted class name: "a.b.Helper" gives class Helper preceded by
		// "package a.b;", while an undotted key gets no package line. The body holds a warning
		// comment and then each collected method's lines indented by one tab, with a blank line
		// between methods. The class runs through the final pass before it is written.
		Dictionary<string, List<NamedStringList>> newHelpers = ConversionPasses.OrphanMethods;
		foreach (string helperName in newHelpers.Keys) {
			int dot = helperName.LastIndexOf('.');
			string package = "";
			string name;
			string path;
			if (dot > -1) {
				name = helperName.Substring(dot + 1);
				path = helperName.Substring(0, dot);
				package = package + "package " + path + ";";
				package = package + Constants.NewLineString;
			}
			else {
				name = helperName;
				path = "";
			}
			string helper = package + Constants.NewLineString + "public class " + name + Constants.NewLineString + "{";
			string lineReporter = "";
			WarningHelper.AppendWarningToString(ref lineReporter, CommentKind.Warning, CppToJavaAttributes.HelperClassWarning);
			helper = helper + Constants.NewLineString + lineReporter;
			bool first = true;
			foreach (NamedStringList addMethod in newHelpers[helperName]) {
				if (! first) {
					helper = helper + Constants.NewLineString;
				}
				foreach (string codeLine in addMethod.Items) {
					helper = helper + Constants.NewLineString + DorbevoCommonForConvertCPlusToJava.Tab + codeLine;
				}
				first = false;
			}								
			helper = helper + Constants.NewLineString + "}";
			string helperCode = ConversionPasses.RunFinalPass(helper, false).TrimStart(new char[] { '\n', '\r'});
			string helperFile = cppFolder + "\\" + helperName + ".java";
			MDriverFuncs._Form.convertFile(helperCode, cppFolder, helperFile, targetFolder, javaTextEncodings, writtenFiles);
		}
		newHelpers.Clear();

		// Written files reach backupFiles only when TrackOutputFiles is on. Otherwise the
		// formatting pass below finds an empty list, since ConvertSolution cleared it.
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
			// Each file is read back with its detected encoding, formatted, and rewritten in that
			// same encoding.
			Utilities.ReadSourceText(outputFile, out code, out codeEncoding);
			code = ConversionPasses.RunFormattingPass(code);
			Utilities.WriteTheFile(outputFile, code, codeEncoding);
		}
	}

	public static void Save()
	{
		MDriverFuncs._SnippetConversion.SaveTargetCode();
	}

	public static void GetFolderFocus()
	{
		MDriverFuncs._FolderConversion.FocusSourceBox();
	}

	public static void GetSnippetFocus()
	{
		MDriverFuncs._SnippetConversion.FocusSourceCode();
	}

	/// <summary>
	/// Collects every file under folder that has the target language extension and hands the list
	/// to a new frmNotesAndWarnings. A missing folder only produces a message.
	/// </summary>
	public static void ViewConvertedFiles(string folder)
	{
		if (Directory.Exists(folder)) {
			WaitCursor.Add();
			List<string> files = new List<string>();
			Utilities.GetAllFilesMatchingThePattern(folder, "*" + SettingsLanguagesAndKeywords.LanguageSourceExtension, files);
			new frmNotesAndWarnings(MDriverFuncs._Form, files);
			WaitCursor.Remove();
			return;
		}
		MessageBox.Show(MDriverFuncs._Form, "The path " + folder + " could not be found.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	}
}
