/*
 * Expands C++ #include directives during conversion. ProcessInclude resolves a dotted include name
 * against a chain of folders, may ask the user to find it through a file dialog, and then splices
 * the header's lines into the caller's line list right after the directive. Static lists and
 * dictionaries hold the state of a run: which headers were included, which stems each including
 * file has already pulled in, which includes the user chose to skip, and which headers are
 * siblings or process-only. Reset clears that state between runs, except searchFolders, so folders
 * picked in the dialog keep being searched. The header's FileInfo is pushed on the caller's stack,
 * and the open-file check reads that stack to drop an include of a file that is already open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
namespace CPlusPlusToJavaConverter {
    internal static class ConditionalCompilation {
        /// <summary>
        /// Upper-cased names of headers that passed ProcessInclude's early checks. A later include
        /// of the same name from a file with a different stem only hoists directives.
        /// </summary>
        private static List<string> includedFiles = new List<string>();
        /// <summary>
        /// Upper-cased names of headers embedded as siblings rather than process-only;
        /// AddSiblingHeader fills it and IsSiblingHeader reads it.
        /// </summary>
        private static List<string> siblingHeaders = new List<string>();
        /// <summary>
        /// Maps each including file's stem, with its case kept, to the upper-cased stems it has
        /// already included. A second include that reduces to the same stem from the same file is
        /// dropped as "ignore".
        /// </summary>
        private static Dictionary<string, List<string>> processedIncludes = new Dictionary<string, List<string>>();
        /// <summary>
        /// Folders where the user located headers through the dialog. They are searched recursively
        /// as the last automatic step, and Reset does not clear them.
        /// </summary>
        private static List<string> searchFolders = new List<string>();
        /// <summary>
        /// Used only as a lookup set through ContainsKey, and every value is null. Keys are
        /// lower-case names ending in ".h", matched by IsIgnoredHeader after lower-casing.
        /// </summary>
        private static Dictionary<string, string> systemHeaders = new Dictionary<string, string>() {
            {"algorithm.h", null},
            {"alloc.h", null},
            {"array.h", null},
            {"assert.h", null},
            {"bios.h", null},
            {"bitset.h", null},
            {"cassert.h", null},
            {"cctype.h", null},
            {"cerrno.h", null},
            {"cfloat.h", null},
            {"chrono.h", null},
            {"ciso646.h", null},
            {"climits.h", null},
            {"clocale.h", null},
            {"cmath.h", null},
            {"complex.h", null},
            {"condition_variable.h", null},
            {"conio.h", null},
            {"csetjmp.h", null},
            {"csignal.h", null},
            {"cstdarg.h", null},
            {"cstddef.h", null},
            {"cstdio.h", null},
            {"cstdlib.h", null},
            {"cstring.h", null},
            {"ctime.h", null},
            {"ctype.h", null},
            {"cwchar.h", null},
            {"cwctype.h", null},
            {"deque.h", null},
            {"dos.h", null},
            {"dir.h", null},
            {"errno.h", null},
            {"exception.h", null},
            {"fenv.h", null},
            {"float.h", null},
            {"forward_list.h", null},
            {"fstream.h", null},
            {"functional.h", null},
            {"hash_map.h", null},
            {"hash_set.h", null},
            {"initializer_list.h", null},
            {"inttypes.h", null},
            {"io.h", null},
            {"iomanip.h", null},
            {"ios.h", null},
            {"iosfwd.h", null},
            {"iostream.h", null},
            {"iso646.h", null},
            {"istream.h", null},
            {"iterator.h", null},
            {"limits.h", null},
            {"list.h", null},
            {"locale.h", null},
            {"malloc.h", null},
            {"map.h", null},
            {"math.h", null},
            {"mem.h", null},
            {"memory.h", null},
            {"new.h", null},
            {"numeric.h", null},
            {"ostream.h", null},
            {"queue.h", null},
            {"ratio.h", null},
            {"regex.h", null},
            {"resource.h", null},
            {"set.h", null},
            {"setjmp.h", null},
            {"signal.h", null},
            {"sstream.h", null},
            {"stack.h", null},
            {"stdarg.h", null},
            {"stdbool.h", null},
            {"stddef.h", null},
            {"stdexcept.h", null},
            {"stdint.h", null},
            {"stdio.h", null},
            {"stdlib.h", null},
            {"streambuf.h", null},
            {"string.h", null},
            {"strstream.h", null},
            {"system_error.h", null},
            {"tchar.h", null},
            {"tgmath.h", null},
            {"thread.h", null},
            {"time.h", null},
            {"tuple.h", null},
            {"type_traits.h", null},
            {"typeinfo.h", null},
            {"utility.h", null},
            {"unordered_map.h", null},
            {"unordered_set.h", null},
            {"valarray.h", null},
            {"vector.h", null},
            {"wchar.h", null},
            {"wctype.h", null},
            {"windows.h", null}
        };
        /// <summary>
        /// Bare header file names, compared as given and not upper-cased, whose contents are
        /// wrapped in process-only markers instead of being embedded as siblings.
        /// </summary>
        private static List<string> processOnlyFiles = new List<string>();
        /// <summary>
        /// Include texts the user declined to locate. A later include with the same text, compared
        /// case-sensitively, is commented out with a warning and the user is not prompted again.
        /// </summary>
        private static List<string> skippedIncludes = new List<string>();
        /// <summary>
        /// Clears the per-run include state; searchFolders and systemHeaders keep their contents.
        /// </summary>
        internal static void Reset() {
            includedFiles.Clear();
            siblingHeaders.Clear();
            processedIncludes.Clear();
            processOnlyFiles.Clear();
            skippedIncludes.Clear();
        }
        /// <summary>
        /// ProcessInclude compares this list case-sensitively against the bare file name, after the
        /// folder part of the include is removed.
        /// </summary>
        internal static void AddProcessOnlyFile(string fileName) {
            processOnlyFiles.Add(fileName);
        }
        internal static bool IsSiblingHeader(string fileName) {
            // Both sides are upper-cased, so the lookup ignores case.
            return siblingHeaders.Contains(fileName.ToUpper());
        }
        internal static void AddSiblingHeader(string fileName) {
            //Note: This is not case sensitive
            if (!siblingHeaders.Contains(fileName.ToUpper())) {
                siblingHeaders.Add(fileName.ToUpper());
            }
        }
        internal static void AddIncludedFile(string fileName) {
            //Note: This is not case sensitive
            if (!includedFiles.Contains(fileName.ToUpper())) {
                includedFiles.Add(fileName.ToUpper());
            }
        }
        /// <summary>
        /// Decides by extension alone, through StringEndsWithIgnoringCase, against six header
        /// extensions: "types.inc" counts, "types.c" does not.
        /// </summary>
        internal static bool IsHeaderFile(string fileName) {
            if (fileName.StringEndsWithIgnoringCase(".h") ||
                fileName.StringEndsWithIgnoringCase(".hpp") ||
                fileName.StringEndsWithIgnoringCase(".inc") ||
                fileName.StringEndsWithIgnoringCase(".hh") ||
                fileName.StringEndsWithIgnoringCase(".hxx") ||
                fileName.StringEndsWithIgnoringCase(".h++")) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Handles one source line. For an #include, line becomes either "ignore" or a
        /// commented-out copy, and for a resolved header its lines are inserted into lines from
        /// index + 1 on and its FileInfo is pushed on fileStack. cancelled becomes true only when
        /// the user closes the dialog and then declines to continue; line is left unchanged in that
        /// case. skipProcessOnly and isSiblingFolder steer whether the header is embedded or
        /// wrapped as process-only.
        /// </summary>
        internal static void ProcessInclude(ref string line, List<string> lines,
          int index, string fileName, string baseFolder, bool skipProcessOnly, Stack<FileInfo> fileStack, out bool cancelled, bool isSiblingFolder) {

            // Set first so that every return path leaves it assigned.
            cancelled = false;
            // Lines that are not #include directives pass through untouched.
            if (line.TrimStart().StartsWith("#include")) {
                //The file name should be enclosed by "" or <>
                string includeName = line.Trim().Substring("#include".Length).Trim();
                // Names without a dot, such as <vector>, skip all resolution and fall through to
                // the end, where the line becomes "ignore".
                if (includeName.IndexOf(".") != -1) {
                    // With this setting, any dotted angle-bracket include is dropped before any
                    // lookup.
                    if (includeName.StartsWith("<") && Settings.EmbedAllNonAngleBracketHeaderFiles) {

                        line = "ignore";
                        return;
                    }
                    // For example, "util/strs.h" in quotes becomes util/strs.h.
                    includeName = includeName.Substring(1, includeName.Length - 2).Trim(); //Remove leading and trailing characters
                    if (skippedIncludes.Contains(includeName)) {
                        WarningHelper.AddWarning(CommentKind.Warning, "The following #include directive was ignored:");
                        line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
                        return;
                    }

                    // Only the bare Name of each open file is compared with the full include text,
                    // so util/strs.h is not caught here even when strs.h is open.
                    if (fileStack.Count > 0) {
                        FileInfo[] openFiles = new FileInfo[fileStack.Count];
                        fileStack.CopyTo(openFiles, 0);
                        for (int i = 0; i < openFiles.Length; i++) {
                            if (openFiles[i].Name == includeName) {
                                line = "ignore";
                                return;
                            }
                        }
                    }

                    // Stem of the including file: "Widget.cpp" gives "Widget", and a name without
                    // a dot is used whole.
                    string currentStem;
                    int dotIndex = fileName.LastIndexOf('.');
                    if (dotIndex > -1) {
                        currentStem = fileName.Substring(0, dotIndex);
                    }
                    else {
                        currentStem = fileName;
                    }
                    string includeStem;

                    int includeDotIndex = includeName.LastIndexOf('.');
                    if (includeDotIndex > -1) {
                        // The include stem goes through Constants.GetNamespaceAtEnd before it is
                        // compared and recorded.
                        includeStem = Constants.GetNamespaceAtEnd(includeName.Substring(0, includeDotIndex));
                    }
                    else {
                        includeStem = Constants.GetNamespaceAtEnd(includeName);
                    }
                    // Compared ignoring case. A match later makes the header a sibling, and it
                    // also keeps the header from counting as already included.
                    bool sameName = currentStem.ToUpper() == includeStem.ToUpper();
                    if (!processedIncludes.ContainsKey(currentStem)) {
                        processedIncludes.Add(currentStem, new List<string>());
                    }
                    // Each stem is spliced at most once per including file.
                    if (processedIncludes[currentStem].Contains(includeStem.ToUpper())) {
                        line = "ignore";
                        return;
                    }
                    processedIncludes[currentStem].Add(includeStem.ToUpper());

                    // Computed before AddIncludedFile registers the name, so the first include of
                    // a header is never treated as already included.
                    bool alreadyIncluded = (!sameName && includedFiles.Contains(includeName.ToUpper()));
                    AddIncludedFile(includeName);
                    string includeFolder;
                    // Splits "util/strs.h" into folder "util" and file "strs.h"; the ignore check
                    // and the recursive searches use only the file part.
                    string includeFile = SplitFileName(includeName, out includeFolder);
                    bool hasFolder = (includeFolder.Length > 0);
                    // Framework and standard headers are dropped before any disk lookup.
                    if (IsIgnoredHeader(includeFile)) {
                        line = "ignore";
                        return;
                    }
                    string foundPath = "";
                    // Search order: the last import folder, the folder of the file on top of the
                    // stack, the last convert folder, then the last header folder. Each try first
                    // appends the full include text to the folder, then looks in an ancestor that
                    // holds the include's folder part.
                    bool found = TryFindInFolder(FormSettings.LastImportCPPFileFolder, includeName, hasFolder, includeFolder, includeFile, out foundPath);
                    //Try the folder of the file that had the #include statement
                    if (!found && fileStack.Count > 0) {
                        found = TryFindInFolder(fileStack.Peek().DirectoryName, includeName, hasFolder, includeFolder, includeFile, out foundPath);
                    }
                    if (!found) {
                        found = TryFindInFolder(FormSettings.LastConvertFolder, includeName, hasFolder, includeFolder, includeFile, out foundPath);
                    }
                    if (!found) {
                        found = TryFindInFolder(FormSettings.LastHeaderFileFolder, includeName, hasFolder, includeFolder, includeFile, out foundPath);
                    }
                    if (!found) {
                        //Check for local path
                        if (includeName.Contains("/") || includeName.Contains("\\")) {
                            if (IsSystemPath(includeName)) {
                                line = "ignore";
                                return;
                            }
                            if (File.Exists(includeName)) {
                                foundPath = includeName;
                                found = true;
                            }
                        }
                    }
                    if (!found) {
                        // Trailing backslashes are trimmed, and folders starting with ".." are
                        // resolved against baseFolder. Each existing folder is searched
                        // recursively with the bare file name as the pattern, and the first hit
                        // wins.
                        foreach (string folder in Settings.AdditionalIncludeFolders) {
                            string searchFolder = folder;
                            searchFolder = searchFolder.TrimEnd('\\');
                            if (searchFolder.StartsWith("..")) {
                                searchFolder = Path.GetFullPath(Path.Combine(baseFolder, searchFolder));
                            }
                            if (Directory.Exists(searchFolder)) {
                                string[] matches = Directory.GetFiles(searchFolder, includeFile, SearchOption.AllDirectories);
                                if (matches != null && matches.Length > 0) {
                                    found = true;
                                    foundPath = matches[0];
                                    break;
                                }
                                foundPath = "";
                            }
                        }
                    }
                    if (!found) {
                        // Folders remembered from earlier dialog picks are searched recursively in
                        // the order they were added.
                        foreach (string userFolder in searchFolders) {
                            string userSearchFolder = userFolder;
                            userSearchFolder = userSearchFolder.TrimEnd('\\');
                            string[] userMatches = Directory.GetFiles(userSearchFolder, includeFile, SearchOption.AllDirectories);
                            if (userMatches != null && userMatches.Length > 0) {
                                found = true;
                                foundPath = userMatches[0];
                                break;
                            }
                            foundPath = "";
                        }
                    }
                    // When prompting is off, an unresolved include becomes a commented-out line
                    // plus a warning.
                    if (!(found) && !Settings.PromptForHeaderFiles) {
                        WarningHelper.AddWarning(CommentKind.Warning, "The following #include directive was ignored:");
                        line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
                        return;
                    }
                    // A header found automatically under a system install folder is dropped rather
                    // than embedded.
                    if (found && IsSystemPath(foundPath)) {
                        line = "ignore";
                        return;
                    }
                    bool isSibling = false;
                    if (!found) {
                        //Show a dialog, a file was not found.
                        bool located = false;
                        // Loops until the user picks a file whose name matches, ignoring case, and
                        // that is not under a system folder. Every other outcome either reopens
                        // the dialog or leaves the method.
                        do {
                            OpenFileDialog dialog = new OpenFileDialog();
                            dialog.InitialDirectory = FormSettings.LastHeaderFileFolder;
                            string extension;
                            // The default extension comes from the include file, or is ".h" when
                            // the file has none.
                            int extIndex = includeFile.LastIndexOf('.');
                            if (extIndex > -1) {
                                extension = includeFile.Substring(extIndex);
                            }
                            else {
                                extension = ".h";
                            }
                            dialog.DefaultExt = extension;
                            // The description and the pattern are both the file name, so only
                            // files with exactly that name are listed.
                            dialog.Filter = includeFile + "|" + includeFile;
                            dialog.RestoreDirectory = true;
                            dialog.CheckFileExists = true;
                            dialog.CheckPathExists = true;
                            dialog.AddExtension = true;
                            if (fileName.Length > 0) {
                                dialog.Title = "Find the File: " + includeFile + " (referenced from " + fileName + ")";
                            }
                            else {
                                dialog.Title = "Find the File: " + includeFile;
                            }
                            if (dialog.ShowDialog(_g19._g37) == DialogResult.OK) {
                                foundPath = dialog.FileName;
                                FileInfo selectedFile = new FileInfo(foundPath);
                                // A pick with a different file name shows a notice and reopens the
                                // dialog.
                                if (selectedFile.Name.ToLower() == includeFile.ToLower()) {
                                    if (IsSystemPath(foundPath)) {
                                        // Answering No drops the include; Yes reopens the dialog.
                                        if (MessageBox.Show(_g19._g37,
                                          "The header file selected is located in a system header file folder (" + foundPath +
                                          ") and will be ignored.  Would you like to continue searching for a non-system version of " +
                                          includeFile + "?", Application.ProductName, MessageBoxButtons.YesNo,
                                          MessageBoxIcon.Question) == DialogResult.No) {
                                            line = "ignore";
                                            return;
                                        }
                                    }
                                    else {
                                        located = true;
                                        FormSettings.LastHeaderFileFolder = selectedFile.DirectoryName; //Remember the folder
                                        // Recording the folder here lets later includes of other
                                        // headers from it be found without prompting.
                                        if (!searchFolders.Contains(selectedFile.DirectoryName)) {
                                            searchFolders.Add(selectedFile.DirectoryName);
                                        }
                                    }
                                }
                                else {
                                    MessageBox.Show(_g19._g37, "The header file selected (" + selectedFile.Name +
                                      ") does not match the include file you need to find (" + includeFile +
                                      ").", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                            else {
                                // After the dialog is dismissed, No sets cancelled and returns
                                // with line unchanged. Yes records the include text in
                                // skippedIncludes and comments the line out.
                                if (MessageBox.Show(_g19._g37, "Continue the conversion?",
                                  Application.ProductName, MessageBoxButtons.YesNo,
                                  MessageBoxIcon.Question) != DialogResult.Yes) {
                                    cancelled = true;
                                    return;
                                }
                                else {
                                    if (!skippedIncludes.Contains(includeName)) {
                                        skippedIncludes.Add(includeName);
                                    }
                                    WarningHelper.AddWarning(CommentKind.Warning, "The following #include directive was ignored:");
                                    line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
                                    return;
                                }
                            }
                        } while (!located);
                    }

                    // Checked in this order. An already-included header and a call with
                    // skipProcessOnly are embedded without sibling marking. A name in
                    // processOnlyFiles is process-only. Embed-all settings, an empty fileName, a
                    // matching stem or isSiblingFolder embed the header as a sibling. Anything
                    // else is process-only.
                    bool processOnly;
                    if (alreadyIncluded) {
                        processOnly = false;
                    }
                    else {
                        if (skipProcessOnly) {
                            processOnly = false;
                        }
                        else {
                            if (processOnlyFiles.Contains(includeFile)) {
                                processOnly = true;
                            }
                            else {
                                if (Settings.EmbedAllHeaderFiles || Settings.EmbedAllNonAngleBracketHeaderFiles || fileName.Length == 0) {
                                    processOnly = false;
                                    isSibling = true;
                                }
                                else {
                                    //Check if the file name matches the containing file's name
                                    if (sameName) {
                                        processOnly = false;
                                        isSibling = true;
                                    }
                                    else {
                                        if (isSiblingFolder) {
                                            processOnly = false;
                                            isSibling = true;
                                        }
                                        else {
                                            processOnly = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (isSibling) {
                        AddSiblingHeader(includeFile);
                    }
                    {//Statement to hide local variables from the IDE
                        // Pushed so the open-file check sees this header as open for as long as it
                        // stays on the stack.
                        FileInfo headerInfo = new FileInfo(foundPath);
                        fileStack.Push(headerInfo);
                        {//Statement to hide local variables from the IDE
                            string source;
                            //Load source
                            Utilities.ReadSourceText(foundPath, out source);
                            {//Statement to hide local variables from the IDE
                                List<string> headerLines = new List<string>();
                                headerLines.AddRange(Constants.SplitLines(source));
                                DorbevoPointerCleanupUtility.LineContinuationEscapeToMultiline(headerLines);
                                CppLineConversions.ConvertBlockCommentsInLines(headerLines);
                                if (alreadyIncluded) {
                                    //This file is already in the output stream.  The original
                                    //#include for the header file may have been place in the middle of
                                    //the stream.  Following this logic, all compiler directive
                                    //statements are hoisted to the beginning of the file.
                                    int insertCount = 0;
                                    // Only directives are inserted, and they keep their order:
                                    // with the #include at index 10, the first goes to 11 and the
                                    // next to 12.
                                    for (int j = 0; j < headerLines.Count; j++) {
                                        string trimmed = headerLines[j].TrimStart();
                                        if (trimmed.StartsWith("#include") ||
                                          trimmed.StartsWith("#define") ||
                                          trimmed.StartsWith("#if") ||
                                          trimmed.StartsWith("#elif") ||
                                          trimmed.StartsWith("#else") ||
                                          trimmed.StartsWith("#endif")) {
                                            insertCount += 1;
                                            lines.Insert(index + insertCount, headerLines[j]);
                                            headerLines[j] = "ignore"; //Remove this item from the current list
                                        }
                                    }
                                }
                                else {
                                    // With index 5 and three header lines, a process-only header
                                    // gets the start marker at 6, its lines at 7 to 9 and the end
                                    // marker at 10. An embedded header gets its lines at 6 to 8
                                    // and the header-end marker at 9.
                                    int insertCount = 0;
                                    if (processOnly) {
                                        insertCount += 1;
                                        lines.Insert(index + insertCount, "//Dorbevo Process Only Start");
                                    }
                                    for (int k = 0; k < headerLines.Count; k++) {
                                        // Strips a carriage return left at the end of a line.
                                        headerLines[k] = headerLines[k].TrimEnd('\r');
                                        insertCount += 1;
                                        lines.Insert(index + insertCount, headerLines[k]);
                                    }
                                    if (processOnly) {
                                        lines.Insert(index + insertCount + 1, "//Dorbevo Process Only End");
                                    }
                                    else {
                                        lines.Insert(index + insertCount + 1, "//Dorbevo Header File End");
                                    }
                                }
                            }
                        }
                    }
                }
                // The directive itself becomes "ignore" once its header is spliced in; this also
                // happens for names without a dot.
                line = "ignore";
            }
        }
        /// <summary>
        /// Returns the first candidate that exists. The first is the folder joined with the full
        /// include text. When the include names a folder, the second is the file inside the nearest
        /// ancestor that holds that folder part. For example, folder "C:\proj\src" with "inc\a.h"
        /// tries "C:\proj\src\inc\a.h", then "C:\proj\inc\a.h" if C:\proj\inc exists. An empty
        /// folder yields false with foundPath "".
        /// </summary>
        private static bool TryFindInFolder(string folder, string includeName, bool hasFolder, string includeFolder, string includeFile, out string foundPath) {
            if (folder.Length > 0) {
                string trimmedFolder = folder;
                string candidate, parentFolder;
                // Trailing separators are trimmed so the join never doubles them; a backslash is
                // always used to join.
                candidate = trimmedFolder.TrimEnd('/', '\\') + "\\" + includeName;
                if (File.Exists(candidate)) {
                    foundPath = candidate;
                    return true;
                }
                else {
                    if (hasFolder) {
                        parentFolder = FindParentFolderWith(folder, includeFolder);
                        if (parentFolder.Length > 0) {
                            candidate = parentFolder + "\\" + includeFile;
                            if (File.Exists(candidate)) {
                                foundPath = candidate;
                                return true;
                            }
                        }
                    }
                }
            }
            foundPath = "";
            return false;
        }
        /// <summary>
        /// Works on the lower-cased bare file name. Names starting with "afx" or "atl", the two
        /// listed .hpp names, and any systemHeaders key are ignored, so "vector.h" is ignored but
        /// "vector.hpp" is not.
        /// </summary>
        internal static bool IsIgnoredHeader(string includeFile) {
            string lowerName = includeFile.ToLower();
            if (lowerName.StartsWith("afx")) {
                return true;
            }
            if (lowerName.StartsWith("atl")) {
                return true;
            }
            if (lowerName == "shared_ptr.hpp" || lowerName == "make_shared.hpp") {
                return true;
            }
            return systemHeaders.ContainsKey(includeFile.ToLower());
        }
        /// <summary>
        /// A plain case-sensitive substring test on the path for three install-folder names.
        /// </summary>
        private static bool IsSystemPath(string path) {
            //if it has this string it is definitely a global header file.
            if (path.Contains("Microsoft SDKs") ||
              path.Contains("Microsoft Visual Studio") ||
              path.Contains("Microsoft SQL Server")) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Normalizes both paths to single backslashes. Returns folder itself when it already ends
        /// with subFolder, otherwise the first directory, starting at folder and moving up, that
        /// contains subFolder, joined with it. Returns "" when none does: "C:\src\app" with "inc"
        /// checks C:\src\app\inc, C:\src\inc and C:\inc, then gives "".
        /// </summary>
        private static string FindParentFolderWith(string folder, string subFolder) {
            folder = folder.Replace("/", "\\").Replace("\\\\", "\\");
            subFolder = subFolder.Replace("/", "\\").Replace("\\\\", "\\");
            if (folder.EndsWith(subFolder)) {
                return folder;
            }
            string current = folder;
            int slashIndex = current.Length - 1;
            while (true) {
                if (Directory.Exists(current + "\\" + subFolder)) {
                    return current + "\\" + subFolder;
                }
                // Searches backward from just before the last separator used, so each pass cuts
                // off one more path segment.
                slashIndex = current.LastIndexOf("\\", slashIndex - 1);
                if (slashIndex > -1) {
                    current = current.Substring(0, slashIndex);
                }
                else {
                    return "";
                }
            }
        }
        /// <summary>
        /// Splits on whichever of "\" or "/" comes last: "a/b\c.h" gives folder "a/b" and file
        /// "c.h". With no separator, or with one at the very end as in "inc/", folder is "" and the
        /// path is returned untouched. The file part is trimmed; the folder is not.
        /// </summary>
        internal static string SplitFileName(string path, out string folder) {
            int backslashIndex = path.LastIndexOf("\\");
            int slashIndex = path.LastIndexOf("/");
            int separatorIndex;
            if (backslashIndex > slashIndex) {
                separatorIndex = backslashIndex;
            }
            else {
                if (slashIndex > backslashIndex) {
                    separatorIndex = slashIndex;
                }
                else {
                    separatorIndex = -1;
                }
            }
            if (separatorIndex > -1 && separatorIndex < path.Length - 1) {
                folder = path.Substring(0, separatorIndex);
                return path.Substring(separatorIndex + 1).Trim();
            }
            folder = "";
            return path;
        }
    }
}
