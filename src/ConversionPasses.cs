/*
 * Converts C++ and C++/CLI source text into Java source text through a fixed pipeline. ConvertCode
 * first runs DorbevoPointerCleanupUtility's cleanup, then three ParseTree scans that fill the type
 * and member tables, then three line-by-line passes: RunMainPass, RunFinalPass and
 * RunFormattingPass. Each pass splits the text into a mutable line list, can insert lines ahead of
 * its cursor, and skips any line holding the "ignore" sentinel. Nested conversions call back into
 * RunMainPass with isNested set. The static orphanMethods dictionary carries orphaned method
 * bodies out of RunFinalPass; for a complete file they are appended as extra classes at its end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using JavaConverter;
using cpptojavaport;
using Helpers;
using LangTrans;

/// <summary>
/// Holds only static members, so every conversion in the process shares orphanMethods and the
/// static helper classes it calls. Conversions therefore cannot run concurrently.
/// </summary>
internal static class ConversionPasses
{
	/// <summary>
	/// Converts the given text line by line and returns the Java text. A nested call (isNested)
	/// returns only the main buffer, with no package line, imports, globals class, constants class
	/// or helper classes. startsInMethod seeds Flag3, so the first lines are classified as
	/// statements. wrapGlobals lets file-level fields and free methods go into a generated globals
	/// class. The local functions ConvertLine and FinishLine capture this method's locals, so the
	/// per-line resets in the loop must run before ConvertLine.
	/// </summary>
	internal static string RunMainPass(string source, bool isNested, bool startsInMethod, bool wrapGlobals, List<ContextEntry> typeInfos, Dictionary<string, string> typeReplacements, string fileName, bool appendHelpers, CoalesceRun helperUsage)
	{
		// Only the outermost call names the globals class after the file, so a nested call cannot
		// rename it partway through a file.
		if (!isNested)
		{
			DorbevoConvertUtil.SetGlobalMembersClassName(fileName);
		}
		string debugLogPath = "";
		// In diagnostics mode each raw line is logged to a file named after the executable plus "
		// MainPass.txt". The file is deleted once the pass finishes.
		if (!isNested && ConversionOptions.DiagnosticsMode)
		{
			debugLogPath = Application.ExecutablePath + " MainPass.txt";
		}

		// Two output buffers are kept. currentOutput points at the one being written:
		// globalsOutput for file-level members routed into the globals class, mainOutput for
		// everything else. Type headers, namespaces, delegates and similar lines switch it back to
		// mainOutput.
		StringBuilder mainOutput = new StringBuilder();
		StringBuilder globalsOutput = new StringBuilder();
		StringBuilder currentOutput = mainOutput;

		// Passed to RemoveAddressOfArguments and to the SymbolTable call converters. It lives for
		// the whole file and is never cleared here.
		Dictionary<string, List<int>> lineUsage = new Dictionary<string, List<int>>();
		// Filled by CollectNestedEnumBlock for statement lines. ResetMethodState passes it to
		// InsertCollectedBlocks when a method or class closes.
		List<List<string>> memberInitializers = new List<List<string>>();
		List<string> methodLocals = new List<string>();

		// Set from a template specifier line. It is later used for class and interface headers and
		// for ReplaceTemplateDefaultConstructions; it is never cleared inside this pass.
		List<string> templateParameters = null;
		bool lineFlag = false;
		bool staticMemberDeclared = false;

		// Passed to the method-call converters and cleared by ResetMethodState whenever a method
		// or class closes.
		Dictionary<string, int> localCounts = new Dictionary<string, int>();
		// Holds the library names for which a System.loadLibrary block was already written. It is
		// cleared when a class closes, so each class writes the block at most once per library.
		List<string> loadedLibraries = new List<string>();
		int outputLineIndex = 0;

		ConversionState state = new ConversionState();
		// Preprocessor conditional states pushed and popped by UpdateConditionalState. A non-empty
		// stack also tells the typedef check and the #define warning that the line sits inside a
		// conditional.
		Stack<ConversionState> conditionalStates = new Stack<ConversionState>();
		// Commented-out directive lines and their warnings waiting to be written. They are flushed
		// just before the next emitted line, and at the end of the file with the final flag set.
		List<string> preprocessorLines = new List<string>();
		StringBuilder imports = new StringBuilder();

		// Each import is added at most once per file: these flags short-circuit the calls, and the
		// Add*Import helpers also search the existing text.
		bool utilImportAdded = false;
		bool ioImportAdded = false;
		bool swingImportAdded = false;
		bool usesIo = false;
		List<string> refParameters = new List<string>();

		bool declarationSeen = false;

		// Only namespaces opened before the first declaration are pushed. After the loop they are
		// popped and joined into the package name.
		Stack<string> namespaces = new Stack<string>();
		string line = "";
		// Both indexes start at -1 because the loop increments first. insertIndex is reset to
		// lineIndex for every line; helpers move it forward so that several inserted lines land in
		// order after the current one.
		int lineIndex = -1;
		int insertIndex = -1;

		// Flag3 is set true by method headers and control statements and set false by
		// ResetMethodState. While it is true, lines skip GetLineType and are handled as
		// LineCategory.Other.
		state.Flag3 = startsInMethod;

		// These per-line values are written by ConvertLine and read after it returns. The loop
		// resets them to empty or false for every line.
		string trailingComment = "";
		bool hasAttribute = false;
		string attributeText = "";
		bool attributeKept = false;
		string declaredType = "";
		bool blockMayClose = false;

		List<string> lines = new List<string>(); //the lines of the code

		lines.AddRange(Constants.SplitLines(source));

		// Only the outermost call resets the shared namespace and block state and edits the line
		// list before the loop. Process-only sections are removed and declspec properties
		// converted, so the loop never sees their original form.
		if (!isNested)
		{
			NspaceObjects.NewComplete();
			DorbevoPointerCleanupUtility.RemoveProcessOnlySections(lines);
			BlockHelper.FinishConversion();
			BlockHelper.Cleanup();
			BlockHelper.ResetFileState();
			DorbevoPointerCleanupUtility.ConvertDeclspecProperties(lines);
		}

		// lines.Count is read again on every pass through the loop, because lines inserted during
		// conversion (compareTo bodies, closing braces, header expansions) must be visited too.
		while (lineIndex < lines.Count - 1)
		{
			if (!isNested)
			{
				WarningHelper.BeginStatement();
			}

			// Each line is converted inside its own try. HandleConversionError writes to the
			// current buffer and the loop moves on, so one failing line does not stop the file.
			try
			{
				lineIndex++;
				insertIndex = lineIndex;

				// The sentinel is written by RemoveEmptyNamespace, by anonymous namespace brace
				// removal, by lambda brace merging and by property conversion. Such lines produce
				// no output at all.
				if (lines[lineIndex] == "ignore")
				{
					continue;
				}

				line = lines[lineIndex].TrimEnd('\r');
				if (ConversionOptions.DiagnosticsMode)
				{
					Utilities.RetainExpressions(debugLogPath, line);
				}

				if (!isNested)
				{
					// Stores the line's leading whitespace in Constants.WriteFileDir. Only the
					// outermost call does this, so a nested call does not overwrite it.
					Constants.WriteFileDir = Constants.GetWhitespaceAtStartOfString(line);
				}

				WarningHelper.StatementQuote = line;

				declaredType = "";
				blockMayClose = false;
				trailingComment = "";
				hasAttribute = false;
				attributeText = "";
				attributeKept = false;
				lineFlag = false;
				staticMemberDeclared = false;
				usesIo = false;

				// ConvertLine returns false when it has already written its own output or the line
				// is to be dropped. It returns true when the rewritten line should be appended
				// below.
				if (!ConvertLine())
				{
					continue;
				}

				// Pending directive lines are written before this line so they keep their place
				// above it.
				if (preprocessorLines.Count > 0)
				{
					DorbevoConvertUtil.FlushPendingLines(preprocessorLines, currentOutput, (currentOutput == globalsOutput), ref outputLineIndex, mainOutput, globalsOutput, false);
				}

				if (hasAttribute && !attributeKept)
				{
					WarningHelper.AddWarning(CommentKind.ToDo, _g1739._g1819);
				}

				if (!isNested)
				{
					WarningHelper.AppendPendingWarnings(currentOutput);
				}

				// The attribute text goes on its own line above the declaration. In the globals
				// class it gets one extra tab because it sits inside that class's braces.
				if (hasAttribute)
				{
					if (attributeKept)
					{
						if (currentOutput == globalsOutput)
						{
							currentOutput.Append(Constants.NewLineString + DorbevoCommonForConvertCPlusToJava.Tab + Constants.GetWhitespaceAtStartOfString(line) + attributeText);
						}
						else
						{
							currentOutput.Append(Constants.NewLineString + Constants.GetWhitespaceAtStartOfString(line) + attributeText);
						}
					}
					else if (currentOutput == globalsOutput)
					{
						currentOutput.Append(Constants.NewLineString + DorbevoCommonForConvertCPlusToJava.Tab + Constants.GetWhitespaceAtStartOfString(line) + "//" + attributeText);
					}
					else
					{
						currentOutput.Append(Constants.NewLineString + Constants.GetWhitespaceAtStartOfString(line) + "//" + attributeText);
					}
				}

				// A newline is added only when the buffer already has text, so the output never
				// begins with a blank line. Globals lines are indented by one tab.
				if (currentOutput == globalsOutput && line.Length > 0)
				{
					currentOutput.Append(((currentOutput.Length > 0) ? Constants.NewLineString : "") + DorbevoCommonForConvertCPlusToJava.Tab + line);
				}
				else
				{
					currentOutput.Append(((currentOutput.Length > 0) ? Constants.NewLineString : "") + line);
				}

				// The comment stripped at the start of ConvertLine is put back after the converted
				// code.
				if (trailingComment.Length > 0)
				{
					currentOutput.Append(" //" + trailingComment);
					trailingComment = "";
				}

				// blockMayClose marks a braceless block body whose single statement just ended.
				// CloseBlocks pops such blocks; if that closes a class, the per-class block state
				// is cleaned up.
				if (blockMayClose && state.BlockStack.Count > 0)
				{
					BlockHelper.CloseBlocks(state.BlockStack, lines, lineIndex, false, out _, out bool classClosed, out _, out _, out _, out _);
					if (classClosed)
					{
						BlockHelper.Cleanup();
					}
				}
			}
			catch (Exception ex)
			{
				WarningHelper.HandleConversionError(currentOutput, isNested, ex);
			}
		}

		string packageName = "";
		if (!isNested)
		{
			// The stack pops innermost first, so each pop is prepended. For example, namespaces A
			// then B with lowercase packages give "b" and then "a.b"; a prefix "pfx" gives
			// "pfx.a.b".
			if (namespaces.Count > 0)
			{
				while (namespaces.Count > 0)
				{
					if (packageName.Length == 0)
					{
						if (JavaOptions.PackagesLowercase)
						{
							packageName = namespaces.Pop().ToLower();
						}
						else
						{
							packageName = namespaces.Pop();
						}
					}
					else if (JavaOptions.PackagesLowercase)
					{
						packageName = namespaces.Pop().ToLower() + "." + packageName;
					}
					else
					{
						packageName = namespaces.Pop() + "." + packageName;
					}
				}

				if (packageName.Length > 0 && JavaOptions.PackagesPrefix.Length > 0)
				{
					packageName = JavaOptions.PackagesPrefix + "." + packageName;
				}
			}
			else if (JavaOptions.PackageNameIfNoNamespace.Length > 0)
			{
				packageName = JavaOptions.PackageNameIfNoNamespace;
			}

			if (preprocessorLines.Count > 0)
			{
				DorbevoConvertUtil.FlushPendingLines(preprocessorLines, currentOutput, (currentOutput == globalsOutput), ref outputLineIndex, mainOutput, globalsOutput, true);
			}

			// The #define constants class is written once per process run, because the flag is set
			// before writing. For each constant, the first definition with bWordBorder false is
			// written live. Other definitions that differ from it are written commented out; if
			// none has bWordBorder false, every definition is written live. Example: definitions X
			// (bWordBorder false) and Y give "X" followed by "//Y".
			if (!DorbevoPointerCleanupUtility.DidCastToBestEffortVarArgMethods && DorbevoPointerCleanupUtility.MacroConstants.Count > 0)
			{
				DorbevoPointerCleanupUtility.SetDidCastToBestEffortVarArgMethods();

				mainOutput.Append(Constants.NewLineString + Constants.NewLineString + "final class " + DorbevoConvertUtil.DefineConstantsClassName);
				mainOutput.Append(Constants.NewLineString + "{");
				foreach (string constantName in DorbevoPointerCleanupUtility.MacroConstants.Keys)
				{
					if (DorbevoPointerCleanupUtility.MacroConstants[constantName].Count > 1)
					{
						WarningHelper.AppendWarning(mainOutput, CommentKind.ToDo, "The following #define constant was defined in alternate ways:");
					}

					string primaryDefinition = "";

					foreach (Replacement definition in DorbevoPointerCleanupUtility.MacroConstants[constantName])
					{
						if (!definition.bWordBorder)
						{
							primaryDefinition = definition.sReplacement;
							mainOutput.Append(Constants.NewLineString + DorbevoCommonForConvertCPlusToJava.Tab + primaryDefinition);
							break;
						}
					}

					foreach (Replacement alternate in DorbevoPointerCleanupUtility.MacroConstants[constantName])
					{
						if (primaryDefinition.Length > 0)
						{
							if (alternate.sReplacement != primaryDefinition)
							{
								mainOutput.Append(Constants.NewLineString + DorbevoCommonForConvertCPlusToJava.Tab + "//" + alternate.sReplacement);
							}
						}
						else
						{
							mainOutput.Append(Constants.NewLineString + DorbevoCommonForConvertCPlusToJava.Tab + alternate.sReplacement);
						}
					}
				}

				mainOutput.Append(Constants.NewLineString + "}");
			}

			// Helper class texts are appended only for features the conversion used. The
			// CoalesceRun flags InQuotes, EscapedQuote, Blank and First are set by the converters
			// and by ConvertMethodHeader when ref parameters appear.
			if (appendHelpers)
			{
				if (helperUsage.InQuotes)
				{
					mainOutput.Append(Constants.NewLineString + Constants.NewLineString + HelperClasses.RandomNumberClassText);
				}

				if (helperUsage.EscapedQuote)
				{
					mainOutput.Append(Constants.NewLineString + Constants.NewLineString + HelperClasses.StringFunctionsClassText);
				}

				if (helperUsage.Blank)
				{
					mainOutput.Append(Constants.NewLineString + Constants.NewLineString + JavaTargetHelperClasses.DotNetToJavaStringHelperText);
				}

				if (helperUsage.First)
				{
					mainOutput.Append(Constants.NewLineString + Constants.NewLineString + JavaTargetHelperClasses.RefObjectText);
				}
			}
		}

		if (ConversionOptions.DiagnosticsMode)
		{
			File.Delete(debugLogPath);
		}

		// A nested call returns before the globals class brace is closed and before any header is
		// built.
		if (isNested)
		{
			return mainOutput.ToString();
		}

		// EnsureGlobalsClass opened the class with "{" on first use. The matching "}" is added
		// only if anything was written to the buffer.
		if (globalsOutput.Length > 0)
		{
			globalsOutput.Append(Constants.NewLineString + "}");
		}

		// Header order: package line, imports, then the whole globals class, each followed by a
		// blank line. Leading newlines of the main text are trimmed so the header joins it
		// cleanly.
		string header = "";

		if (packageName.Length > 0)
		{
			header = header + "package " + packageName + ";" + Constants.NewLineString + Constants.NewLineString;
		}

		if (imports.Length > 0)
		{
			header = header + imports.ToString() + Constants.NewLineString + Constants.NewLineString;
		}

		if (globalsOutput.Length > 0)
		{
			header = header + globalsOutput.ToString() + Constants.NewLineString + Constants.NewLineString;
		}

		if (header.Length > 0)
		{
			return header + mainOutput.ToString().TrimStart('\r', '\n');
		}

		return mainOutput.ToString();

		// The common last step for lines that are kept. Trim-call conversion is skipped for import
		// lines and while Flag12 (the enum-member mode) is set. It returns true so callers can use
		// its result as their own.
		bool FinishLine()
		{
			if (!line.TrimStart().StartsWith("import ") && !state.Flag12)
			{
				DotNetLibraryConversion.ConvertTrimCalls(ref line, mainOutput, ref helperUsage.Blank, LineAnalysis.IsControlStatement(line));
			}

			Globals.QualifyNamespaces(ref line);
			return true;
		}

		// Runs the per-line conversion as a chain of early exits. Each branch either consumes the
		// line (false) or lets it be appended (true); otherwise the line falls through to the
		// shared rewrites at the end.
		bool ConvertLine()
		{
			// The trailing comment is removed first, so that no later rewrite can touch comment
			// text.
			DorbevoCommonForConvertCPlusToJava.ExtractComment(ref line, out trailingComment);

			// Using statements become imports or pending lines. emitNow means the rewritten line
			// itself should still be output after namespace qualification.
			if (CppLineConversions.ConvertUsingStatement(ref line, preprocessorLines, imports, trailingComment, state.CurrentNames, out bool emitNow, ref outputLineIndex, mainOutput, globalsOutput, ref state.Text7))
			{
				if (emitNow)
				{
					Globals.QualifyNamespaces(ref line);
					return true;
				}
				return false;
			}

			DorbevoConvertUtil.HandleBlankOrCommentLine(line, state, lineIndex, preprocessorLines, out bool skipLine, out bool emitAsIs);
			if (skipLine)
			{
				return false;
			}
			if (emitAsIs)
			{
				return true;
			}

			// Type replacements run before the typedef check, so that check sees the replaced
			// names.
			TypeReplacementTable.ApplyReplacements(ref line);
			TypedefTable.ApplyTypeReplacements(ref line, typeReplacements);

			if (TypedefTable.IsSimpleTypedefStatement(line, null, preprocessorLines, (conditionalStates.Count > 0)))
			{
				return false;
			}

			// Every directive is turned into a comment and queued, so a handled directive never
			// reaches the output through this path.
			if (line.TrimStart().StartsWith("#"))
			{
				WarningHelper.StatementQuote = line;

				ConvertPreprocessorLine(ref line, ref state, lines, lineIndex, conditionalStates, preprocessorLines, out bool preprocessorHandled);
				if (preprocessorHandled)
				{
					return false;
				}
			}

			if (LineAnalysis.IsFriendTypeDeclaration(line))
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "Java has no concept of a 'friend' class:");
				line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
				return true;
			}

			// Template specifier lines are dropped. Unless the compacted line is the empty
			// "template<>" form, the parameter names are kept, the generic text is stored in Text7
			// for the next class, interface or method header to use, and pending lines and
			// warnings are written first.
			if (LineAnalysis.IsTemplateOrGenericSpecifier(line))
			{
				string compactLine = line.Trim().Replace(" ", "");

				if (!compactLine.StartsWith("template<>"))
				{
					templateParameters = LineAnalysis.GetTemplateParameterNames(line);

					BlockHelper.ConvertGenericParameters(line, out state.Text7);

					LineAnalysis.AddTemplateSpecifierNotes(line, state.Text7);

					if (preprocessorLines.Count > 0)
					{
						DorbevoConvertUtil.FlushPendingLines(preprocessorLines, currentOutput, (currentOutput == globalsOutput), ref outputLineIndex, mainOutput, globalsOutput, false);
					}

					WarningHelper.AppendPendingWarnings(currentOutput);
				}
				return false;
			}

			// A forward type declaration is dropped when HandleForwardTypeDeclaration reports it
			// handled; otherwise it is emitted.
			if (LineAnalysis.IsTypeForwardDeclaration(line))
			{
				DorbevoConvertUtil.HandleForwardTypeDeclaration(ref line, lines, lineIndex, state.Text6, state.TypeStack, out bool typedefHandled);
				return !typedefHandled;
			}

			// Attributes have three outcomes. If the attribute was the whole statement, only its
			// text is output. If it leaves the line empty, EmitPendingAttribute handles it.
			// Otherwise hasAttribute lets the loop write it above the converted declaration.
			if (line.TrimStart().StartsWith("["))
			{
				WarningHelper.StatementQuote = line;

				BlockHelper.ConvertAttribute(ref line, out attributeText, out attributeKept);
				if (line.Trim() == ";")
				{
					line = attributeText;
					attributeText = "";
					WarningHelper.AddWarning(CommentKind.ToDo, _g1739._g1819);
					return true;
				}

				if (line.Trim().Length == 0)
				{
					DorbevoConvertUtil.EmitPendingAttribute(ref line, ref attributeText, lines, lineIndex);
					return true;
				}

				hasAttribute = true;
			}

			// A semicolon after a closing brace is removed only outside methods. lineFlag records
			// the removal so ProcessBlockLine clears Text1 instead of carrying the type name
			// forward.
			if (!state.Flag3)
			{
				LineBlockUtilities.RemoveSemicolonAfterClosingBrace(ref line, out lineFlag);
			}

			if (!isNested)
			{
				WarningHelper.StatementQuote = line;
			}

			// If the brace line just closed a method, Flag3 is now false, so the semicolon removal
			// skipped above is done after ProcessBlockLine.
			bool wasInMethod = state.Flag3;

			ProcessBlockLine(ref line, state, out bool isBraceLine, out bool braceHandled, isNested, ref currentOutput, mainOutput, lines, lineIndex, ref blockMayClose, lineFlag, localCounts, refParameters, loadedLibraries, memberInitializers, methodLocals);

			if (braceHandled)
			{
				return false;
			}

			if (isBraceLine)
			{
				if (wasInMethod && !state.Flag3)
				{
					LineBlockUtilities.RemoveSemicolonAfterClosingBrace(ref line, out lineFlag);
				}
				return true;
			}

			// Access specifier lines replace the top of NameStack and set Text2, which later lines
			// use as their default access. The line itself is dropped.
			if (DorbevoConvertUtil.IsAccessSpecifierLine(line, out string accessLevel))
			{
				state.Text2 = accessLevel;
				if (state.NameStack.Count > 0)
				{
					state.NameStack.Pop();
				}
				state.NameStack.Push(state.Text2);

				return false;
			}

			// While Flag12 is set (after an enum header, until the enum closes) lines go to the
			// enum member converter. Unhandled lines still pass through FinishLine.
			if (state.Flag12)
			{
				DeclarationConverter.ConvertEnumMemberLine(line, state, lines, lineIndex, currentOutput, hasAttribute, attributeText, attributeKept, ref trailingComment, out bool enumHandled);
				if (!enumHandled)
				{
					return FinishLine();
				}

				return false;
			}

			// A block whose header was seen waits for a statement. If that statement ends with ';'
			// the block has no braces, so it should close after this line. Do-while is excluded
			// because its body ends at the trailing while line.
			if (state.BlockStack.Count > 0 && !isNested)
			{
				HeaderTokenizer currentBlock = state.BlockStack.Peek();

				if (currentBlock._CurState == ParseState.HeaderState)
				{
					currentBlock._CurState = ParseState.WaitingForStatement;
				}

				if (currentBlock._CurState == ParseState.WaitingForStatement && line.TrimEnd().EndsWith(";") && currentBlock._Text != BlockType.DoWhileBlock)
				{
					blockMayClose = true;
				}
			}

			// A line followed by a block is never treated as a function pointer declaration, so a
			// function pointer check is made only for other lines.
			bool isMethodStart = LineBlockUtilities.IsFollowedByBlock(line, lines, lineIndex);
			bool isFunctionPointer;
			if (isMethodStart)
			{
				isFunctionPointer = false;
			}
			else
			{
				isFunctionPointer = LineAnalysis.IsFunctionPointerDeclaration(line);
			}

			LineCategory kind;
			// Inside a method every line is a statement, except a function pointer declaration,
			// which still takes the FunctionPointer branch.
			if (state.Flag3 && !isFunctionPointer)
			{
				kind = LineCategory.Other;
			}
			else
			{
				if (isFunctionPointer)
				{
					kind = LineCategory.FunctionPointer;
				}
				else
				{
					kind = LineAnalysis.GetLineType(line, isMethodStart, state.CurrentTypeName, lines, lineIndex, state.Flag4, (state.Text1.Length > 0), attributeText);
				}

				// Text1 holds the name of a type just closed by a brace line without a semicolon.
				// It is kept only when this line is a file-level declaration that may use it, and
				// cleared for any other kind.
				if (kind != LineCategory.FileLevelDeclaration)
				{
					state.Text1 = "";
				}
				switch (kind)
				{
					// A fractured brace initializer gets no header handling. It goes straight to
					// the shared rewrites below with its own kind, so only the steps that check no
					// kind apply to it.
					case LineCategory.FracturedBraceInitializer:
						break;
					case LineCategory.DelegateDeclaration:
						currentOutput = mainOutput;
						declarationSeen = true;
						line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
						WarningHelper.AddWarning(CommentKind.ToDo, "There are no simple equivalents to delegates in Java:");
						state.Text7 = "";
						return true;
					case LineCategory.ShorthandProperty:
						currentOutput = mainOutput;
						declarationSeen = true;
						DorbevoConvertUtil.RemoveHandleSymbols(ref line, false, true);
						DeclarationConverter.ConvertTrivialProperty(line, state.Text2, currentOutput, state.Flag4, state.CurrentTypeName, state.Text7);
						return false;
					case LineCategory.ExternHeader:
						currentOutput = mainOutput;
						declarationSeen = true;
						WarningHelper.AddWarning(CommentKind.ToDo, "Extern blocks are not supported in Java.");
						// Extern headers push an ExternBlock so that their braces are tracked.
						// ProcessBlockLine then marks the brace as waiting for its closing brace.
						state.BlockStack.Push(new HeaderTokenizer(BlockType.ExternBlock));
						break;
					case LineCategory.FunctionPointer:
						currentOutput = mainOutput;
						declarationSeen = true;
						line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
						WarningHelper.AddWarning(CommentKind.ToDo, "There are no simple equivalents to function pointers in Java:");
						return true;
					case LineCategory.APIDeclaration:
					case LineCategory.Property2003:
					case LineCategory.ConvertibleIndexer2005:
					case LineCategory.NonConvertibleIndexer2005:
					case LineCategory.AbstractMethodHeader:
					case LineCategory.MethodHeader:
					case LineCategory.MethodHeaderDeclaration:
					case LineCategory.CPlusCLIMethod:
					case LineCategory.Property2005:
						{
							declarationSeen = true;

							// ConvertMethodHeader can return replacement lines instead of
							// converting this one. They are inserted right after the current line
							// in order (offset 1, 2, ...), the current line is dropped, and the
							// loop converts them next.
							List<string> insertedLines = new List<string>();

							ConvertMethodHeader(ref line, state, appendHelpers, ref kind, wrapGlobals, ref currentOutput, globalsOutput, mainOutput, lines, ref lineIndex, ref insertIndex, isMethodStart, attributeText, isFunctionPointer, typeReplacements, ref declaredType, loadedLibraries, refParameters, helperUsage, typeInfos, out bool headerHandled, out bool emitHeader, methodLocals, insertedLines);

							if (insertedLines.Count > 0)
							{
								int offset = 0;
								foreach (string insertedLine in insertedLines)
								{
									offset++;
									lines.Insert(lineIndex + offset, insertedLine);
								}
								return false;
							}

							if (headerHandled)
							{
								return false;
							}

							if (emitHeader)
							{
								return true;
							}

							break;
						}
					case LineCategory.ClassHeader:
					case LineCategory.StructureHeader:
					case LineCategory.UnionHeader:
						// A class, struct or union header always writes to the main buffer, and
						// the per-class block state is cleaned before the new type begins.
						currentOutput = mainOutput;
						BlockHelper.Cleanup();

						declarationSeen = true;

						ConvertClassHeader(ref line, state, kind, lines, lineIndex, typeReplacements, templateParameters);
						break;
					case LineCategory.InterfaceHeader:
						currentOutput = mainOutput;
						declarationSeen = true;

						ConvertInterfaceHeader(ref line, state, lines, lineIndex, typeReplacements, templateParameters);
						break;
					case LineCategory.EnumHeader:
						currentOutput = mainOutput;
						declarationSeen = true;

						// Flag12 switches later lines into enum member conversion until
						// ProcessBlockLine sees the enum close. The other enum state fields start
						// empty for each enum.
						state.Flag12 = true;
						state.Flag13 = false;
						state.Text9 = "";
						TypedefTable.ConvertTypedefTypeHeader(ref line, lines, lineIndex, _g1739._g1757, typeReplacements);

						// A top-level enum gets the _g1790 token in front when it has no access
						// modifier. A nested enum gets access from Text2.
						if (state.TypeStack.Count == 0)
						{
							if (!Statements.StartsWithAccessModifier(line))
							{
								line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1790 + " " + line.Trim();
							}
						}
						else
						{
							CppLineConversions.EnsureAccessModifier(ref line, state.Text2, state.Flag1, state.Flag2);
						}

						if (Constants.IndexOfVariant(line, _g1739._g1757 + " " + _g1739._g1748, 0) > -1)
						{
							Constants.ReplaceVariant(ref line, _g1739._g1757 + " " + _g1739._g1748, _g1739._g1757, false);
						}
						else if (Constants.IndexOfVariant(line, _g1739._g1757 + " " + _g1739._g1798, 0) > -1)
						{
							Constants.ReplaceVariant(ref line, _g1739._g1757 + " " + _g1739._g1798, _g1739._g1757, false);
						}

						// An enum base type written after a colon is cut off. If the last colon is
						// the second half of "::", nothing is cut. Example: "enum Color : int"
						// becomes "enum Color".
						if (line.IndexOf(":") > -1)
						{
							int colonIndex = line.LastIndexOf(":");
							if (line[colonIndex - 1] != ':')
							{
								line = line.Substring(0, colonIndex).TrimEnd();
							}
						}

						state.Text8 = LineAnalysis.GetEnumName(line);

						// An unnamed enum gets a generated name from a process-wide counter: the
						// first is "AnonymousEnum", the second "AnonymousEnum2", and so on.
						if (state.Text8.Length == 0)
						{
							state.Text8 = "AnonymousEnum";

							Counters.Counter4++;

							if (Counters.Counter4 > 1)
							{
								state.Text8 += Counters.Counter4.ToString();
							}

							WarningHelper.AddWarning(CommentKind.Note, "Enums must be named in Java, so the following enum has been named " + state.Text8 + ":");

							Constants.ReplaceVariant(ref line, _g1739._g1757, _g1739._g1757 + " " + state.Text8, false);
						}

						// The EnumBlock carries the enum name, so that GenerateEnumMethods can use
						// it when the block closes.
						state.BlockStack.Push(new HeaderTokenizer(BlockType.EnumBlock, state.Text8));
						break;
					case LineCategory.EventDeclaration:
						declarationSeen = true;

						if (LineBlockUtilities.IsFollowedByBlock(line, lines, lineIndex))
						{
							LineBlockUtilities.TransformBlockLines(ref line, lines, lineIndex);
						}
						else
						{
							line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
						}
						WarningHelper.AddWarning(CommentKind.ToDo, "There are no simple equivalents to events in Java:");
						return true;
					case LineCategory.AccessRedeclaration:
						WarningHelper.AddWarning(CommentKind.Note, "Access declarations are not available in Java:");
						line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
						return true;
					case LineCategory.FileLevelDeclaration:
						declarationSeen = true;

						// A file-level declaration goes to the globals class only when wrapGlobals
						// is on, no type is open, and Flag4 is false (Flag4 is set by interface
						// headers).
						if (wrapGlobals && state.TypeStack.Count == 0 && !state.Flag4)
						{
							currentOutput = globalsOutput;

							EnsureGlobalsClass(globalsOutput);
						}

						if (Constants.IndexOfVariant(line, _g1739._g1761, 0) > -1)
						{
							WarningHelper.AddWarning(CommentKind.Note, "'extern' variable declarations are not required in Java:");

							line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
							return true;
						}

						// wasStatic is taken before ConvertFieldDeclaration rewrites the line. It
						// decides between the _g1777 and _g1790 access tokens for globals, and
						// whether the _g1797 token has to be added.
						bool wasStatic = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1797, 0) > -1;

						DeclarationConverter.ConvertFieldDeclaration(ref line, lines, lineIndex, ref insertIndex, state.CurrentTypeName, state.Text1, out declaredType, state.Text2, false, state.CurrentType != null && state.CurrentType.HasCheckedExceptions, out string initializerText);

						// Base type qualifiers are trimmed for globals and for declarations with
						// an initializer.
						if (currentOutput == globalsOutput || initializerText.Length > 0)
						{
							DorbevoConvertUtil.TrimBaseTypeQualifiers(ref line, typeInfos);
						}

						if (!wasStatic && Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1797, 0) == -1 && currentOutput == globalsOutput)
						{
							line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1797 + " " + line.TrimStart();
						}

						if (currentOutput == globalsOutput)
						{
							if (wasStatic)
							{
								CppLineConversions.EnsureAccessModifier(ref line, _g1739._g1777, state.Flag1, state.Flag2);
							}
							else
							{
								CppLineConversions.EnsureAccessModifier(ref line, _g1739._g1790, state.Flag1, state.Flag2);
							}
						}
						else
						{
							CppLineConversions.EnsureAccessModifier(ref line, state.Text2, state.Flag1, state.Flag2);
						}

						state.Text1 = "";
						break;
					case LineCategory.NamespaceAlias:
						currentOutput = mainOutput;

						WarningHelper.AddWarning(CommentKind.ToDo, "There is no Java equivalent to C++ namespace aliases:");

						line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);

						// Every later line that uses the alias followed by '.' gets the alias text
						// replaced with the target, with dots turned into "::". The later scope
						// conversion then handles it like written-out C++. Blank and comment-only
						// lines are skipped, and trailing comments are preserved. Example: for "fs
						// = a.b", "fs.x" becomes "a::b.x".
						int equalsPosition = line.IndexOf("=");
						if (equalsPosition > -1)
						{
							string aliasName = Constants.GetNamespaceAtEnd(line.Substring(0, equalsPosition));
							string aliasTarget = line.Substring(equalsPosition + 1).TrimEnd(';').Trim();

							for (int aliasLine = lineIndex + 1; aliasLine < lines.Count; aliasLine++)
							{
								string laterLine = lines[aliasLine].TrimEnd();

								if (laterLine.Length == 0 || laterLine.StartsWith("//"))
								{
									continue;
								}

								DorbevoCommonForConvertCPlusToJava.ExtractComment(ref laterLine, out string laterComment);

								int aliasPosition = -1;
								while ((aliasPosition = Constants.IndexOfVariantFromLeftOperand(laterLine, aliasName, aliasPosition + 1)) > -1)
								{
									if (aliasPosition + aliasName.Length < laterLine.Length && laterLine[aliasPosition + aliasName.Length] == '.')
									{
										Constants.ReplaceAt(ref laterLine, aliasPosition, aliasName.Length, aliasTarget.Replace(".", "::"));
									}
								}

								if (laterComment.Length > 0)
								{
									laterLine = laterLine + " //" + laterComment;
								}
								lines[aliasLine] = laterLine;
							}
						}
						return true;
					case LineCategory.NamespaceStatement:
						currentOutput = mainOutput;

						state.Text6 = LineAnalysis.GetNamespaceName(line);

						// An anonymous namespace is flattened: its opening and closing braces
						// become "ignore", so its contents join the surrounding scope.
						if (state.Text6.Length == 0)
						{
							int braceLine = DorbevoCommonForConvertCPlusToJava.NextCodeLineIndexSkippingDirectives(lines, lineIndex + 1, true);
							if (braceLine > -1 && lines[braceLine].TrimStart().StartsWith("{"))
							{
								int closingLine = LineBlockUtilities.FindBlockEnd(lines, braceLine);
								if (closingLine > -1)
								{
									lines[braceLine] = "ignore";
									lines[closingLine] = "ignore";
								}
							}
						}
						else
						{
							// A named namespace with no real content is removed entirely.
							// Otherwise a NamespaceBlock is pushed; ProcessBlockLine drops its
							// braces and restores the main buffer when it closes.
							if (RemoveEmptyNamespace(lines, lineIndex))
							{
								return false;
							}
							state.BlockStack.Push(new HeaderTokenizer(BlockType.NamespaceBlock));

							// Only namespaces opened before the first declaration become part of
							// the package. Later ones are reported, and the warning is written
							// immediately.
							if (declarationSeen)
							{
								WarningHelper.AddWarning(CommentKind.ToDo, "Only the namespaces at the beginning of the file can be converted to the Java 'package' for this file:");

								WarningHelper.AddStatementQuote();
								currentOutput.Append(Constants.NewLineString);

								WarningHelper.AppendPendingWarnings(currentOutput);
							}
							else
							{
								namespaces.Push(state.Text6);
							}

							NspaceObjects.NewType(state.Text6);
						}

						return false;
					default:
						// A line that was not recognised but is followed by a block is treated as
						// a method body, so the block stack stays balanced.
						if (LineBlockUtilities.IsFollowedByBlock(line, lines, lineIndex))
						{
							state.Flag3 = true;
							state.BlockStack.Push(new HeaderTokenizer(BlockType.MethodBlock));
							WarningHelper.AddWarning(CommentKind.ToDo, "The following method format was not recognized, possibly due to an unrecognized macro:");
							return true;
						}
						WarningHelper.AddWarning(CommentKind.ToDo, "The following statement was not recognized, possibly due to an unrecognized macro:");
						return true;
				}
			}

			// Statement conversion for lines inside methods and for unrecognised top-level
			// statements.
			if (kind == LineCategory.Other)
			{
				state.Text1 = "";
				DorbevoConvertUtil.CollectNestedEnumBlock(ref line, isMethodStart, lines, lineIndex, memberInitializers);

				if (DorbevoConvertUtil.CommentOutInlineAssembly(ref line, state.Flag3, lines, lineIndex))
				{
					return true;
				}

				// Local declarations inside methods go to ConvertLocalDeclaration, except lines
				// with the _g1761 token and data member pointers, which are commented out with
				// notes. staticMemberDeclared then marks the line as a declaration for the later
				// reference converters.
				if (state.Flag3 && LineAnalysis.IsVariableDeclaration(line, out bool isMemberPointer))
				{
					if (Constants.IndexOfVariant(line, _g1739._g1761, 0) > -1)
					{
						WarningHelper.AddWarning(CommentKind.Note, "'extern' variable declarations are not required in Java:");

						line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
						return true;
					}

					if (isMemberPointer)
					{
						WarningHelper.AddWarning(CommentKind.Note, "Data member pointers are not available in Java:");

						line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
						return true;
					}

					DeclarationConverter.ConvertLocalDeclaration(ref line, lines, ref insertIndex, true, state.BlockStack.Count, out declaredType);

					staticMemberDeclared = true;
				}
				else if (line.TrimStart().StartsWith(_g1739._g1743) || line.TrimStart().StartsWith(_g1739._g1743.ToUpper()))
				{
					CppLineConversions.ConvertAssertCall(ref line);
				}
				else if (LineBlockUtilities.IsIfStatement(line))
				{
					state.Flag3 = true;
					state.BlockStack.Push(new HeaderTokenizer(BlockType.IfBlock));
				}
				else if (LineBlockUtilities.IsElseIfStatement(line))
				{
					state.Flag3 = true;
					state.BlockStack.Push(new HeaderTokenizer(BlockType.ElseIfBlock));
				}
				else if (line.TrimStart().StartsWith(_g1739._g1767 + " (") || line.TrimStart().StartsWith(_g1739._g1767 + "("))
				{
					state.Flag3 = true;

					DeclarationConverter.ConvertForHeader(ref line, state.BlockStack.Count, lines, ref insertIndex, out declaredType);

					DorbevoCommonForConvertCPlusToJava.TryHandleIdentifierStatementEndingInDotNextOrDotEndForLoop(ref line, lines, lineIndex, false);

					HeaderTokenizer forBlock = new HeaderTokenizer(BlockType.ForBlock);

					state.BlockStack.Push(forBlock);
				}
				else if (line.TrimStart().StartsWith(_g1739._g1767 + " " + _g1739._g1754 + " (") || line.TrimStart().StartsWith(_g1739._g1767 + " " + _g1739._g1754 + "("))
				{
					state.Flag3 = true;

					Constants.ReplaceVariant(ref line, _g1739._g1767 + " " + _g1739._g1754, _g1739._g1767, false, false, true);

					int openParen = line.IndexOf("(");
					int inPosition = Constants.IndexOfVariantFromLeftOperand(line, " in", openParen, false, true);
					if (inPosition > -1)
					{
						Constants.ReplaceAt(ref line, inPosition, 3, " :");

						string loopVariable = line.Substring(openParen + 1, inPosition - openParen - 1).Trim();

						if (loopVariable.IndexOf(" ") > -1)
						{
							string loopDeclaration = loopVariable + " = foo();";
							DeclarationConverter.ConvertLocalDeclaration(ref loopDeclaration, lines, ref insertIndex, false, state.BlockStack.Count, out declaredType);

							int assignmentPosition = loopDeclaration.LastIndexOf('=');

							loopDeclaration = loopDeclaration.Substring(0, assignmentPosition).TrimEnd();

							Constants.ReplaceAt(ref line, openParen + 1, inPosition - openParen - 1, loopDeclaration);
						}
					}

					HeaderTokenizer forEachBlock = new HeaderTokenizer(BlockType.ForEachBlock);

					state.BlockStack.Push(forEachBlock);
				}
				else if (LineBlockUtilities.IsWhileStatement(line))
				{
					state.Flag3 = true;

					DorbevoCommonForConvertCPlusToJava.TryHandleIdentifierStatementEndingInDotNextOrDotEnd(ref line, lines, lineIndex);

					// A while line ending with ';' is the tail of a do-while: it lets the open
					// DoWhileBlock close after this line. Any other while pushes a WhileBlock.
					if (line.EndsWith(";"))
					{
						if (state.BlockStack.Count > 0 && state.BlockStack.Peek()._Text == BlockType.DoWhileBlock)
						{
							blockMayClose = true;
						}
					}
					else
					{
						state.BlockStack.Push(new HeaderTokenizer(BlockType.WhileBlock));
					}
				}
				else if (line.Trim().Replace(" ", "").StartsWith("}" + _g1739._g1813))
				{
					state.Flag3 = true;

					if (state.BlockStack.Count > 0 && state.BlockStack.Peek()._Text == BlockType.DoWhileBlock)
					{
						blockMayClose = true;
					}
				}
				else if (Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1747, false, true))
				{
					if (line.Trim().Replace(" ", "") == _g1739._g1747 + "(...)")
					{
						line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1747 + " (java.lang.Exception e)";
					}
					else
					{
						int catchOpen = line.IndexOf("(");
						if (catchOpen > -1)
						{
							int catchClose = Constants.GetPositionCloseSymbol(line, catchOpen, BracketType.Round);

							string catchArgument = Constants.GetChildOrParentString(line, catchOpen, BracketType.Round).Trim();
							string catchParameter = catchArgument.TrimEnd('^', '&', '*', ' ');

							if (catchParameter.IndexOf(" ") > -1)
							{
								string catchDeclaration = catchParameter + ";";
								DeclarationConverter.ConvertLocalDeclaration(ref catchDeclaration, lines, ref insertIndex, false, state.BlockStack.Count, out declaredType);

								Constants.ReplaceAt(ref line, catchOpen + 1, catchClose - catchOpen - 1, catchDeclaration.TrimEnd(';'));
							}
							else
							{
								Constants.ReplaceAt(ref line, catchOpen + 1, catchClose - catchOpen - 1, catchParameter);
							}
						}
					}
					state.BlockStack.Push(new HeaderTokenizer(BlockType.CatchBlock));
				}
				else
				{
					if (line.TrimStart().StartsWith("__except"))
					{
						WarningHelper.AddWarning(CommentKind.ToDo, "Except blocks are not supported in Java:");

						state.BlockStack.Push(new HeaderTokenizer(BlockType.ExceptBlock));

						return true;
					}

					if (Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1746, false, true))
					{
						state.Flag3 = true;
						Statements.RemoveCaseParentheses(ref line);
					}
					else if (Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1800, false, true))
					{
						state.Flag3 = true;
						state.BlockStack.Push(new HeaderTokenizer(BlockType.SwitchBlock));
					}
					else if (line.Trim().Replace(" ", "") == _g1739._g1751 + ":")
					{
						state.Flag3 = true;
					}
					else if (state.Flag3 && LineAnalysis.IsStructureHeader(line))
					{
						WarningHelper.AddWarning(CommentKind.ToDo, "Java does not allow declaring types within methods:");
						LineBlockUtilities.TransformBlockLines(ref line, lines, lineIndex);
					}
					else if (state.Flag3 && LineAnalysis.IsClassHeader(line))
					{
						WarningHelper.AddWarning(CommentKind.ToDo, "Java does not allow declaring types within methods:");
						LineBlockUtilities.TransformBlockLines(ref line, lines, lineIndex);
					}
					else if (state.Flag3 && LineAnalysis.IsUnionHeader(line))
					{
						WarningHelper.AddWarning(CommentKind.ToDo, "Unions are not supported in Java.");
						LineBlockUtilities.TransformBlockLines(ref line, lines, lineIndex);
					}
					else
					{
						if (line.TrimStart().StartsWith(_g1739._g1761))
						{
							// A line that is only the _g1761 token and a quoted "C" or "C++" opens
							// a linkage block. Its braces are removed so the contents join the
							// file scope, and the line is dropped.
							if (Constants.StringEqualIgnoringCase(line.Trim(), _g1739._g1761 + " \"C\"") || Constants.StringEqualIgnoringCase(line.Trim(), _g1739._g1761 + " \"C++\""))
							{
								LineBlockUtilities.RemoveBlockBraces(ref line, lines, lineIndex);
								return false;
							}
						}

						if (line.TrimEnd().EndsWith(":") || line.TrimStart().StartsWith(_g1739._g1770 + " "))
						{
							WarningHelper.AddWarning(CommentKind.ToDo, "There are no gotos or labels in Java:");
							return true;
						}
					}
				}

				LineAnalysis.ReplaceTemplateDefaultConstructions(ref line, templateParameters);

				if (currentOutput == globalsOutput)
				{
					DorbevoConvertUtil.TrimBaseTypeQualifiers(ref line, typeInfos);
				}

				DorbevoConvertUtil.QualifyMemberReferences(ref line, typeInfos, declaredType, state.CurrentTypeName);

				DorbevoConvertUtil.RemoveTemplateAndNewHandleSymbols(ref line);

				if (state.Flag8)
				{
					Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1794 + " &", _g1739._g1794 + " ", false);
				}

				CppLineConversions.InsertNewForAllConstructorCalls(ref line, false);
				CppLineConversions.ConvertFunctionStyleCasts(ref line);

				if (LineAnalysis.IsEventSubscription(line) || LineAnalysis.IsEventUnsubscription(line))
				{
					DorbevoConvertUtil.ConvertEventSubscriptionArguments(ref line);
				}

				// SplitCommaOperatorAssignment may write the split statements itself. If they
				// close a braceless block, the block is set to wait for a real closing brace
				// instead of closing after this line.
				if (CppLineConversions.SplitCommaOperatorAssignment(line, lines, lineIndex, currentOutput, out bool closesBlock))
				{
					if (closesBlock && state.BlockStack.Count > 0)
					{
						state.BlockStack.Peek()._CurState = ParseState.WaitingForClosingBrace;
						blockMayClose = false;
					}
					return false;
				}

				CppLineConversions.ConvertFunctionPointerCalls(ref line);
				CppLineConversions.ConvertMemberFunctionPointerCalls(ref line);

				bool typeCheckFound = false;
				// Stream and C library calls may consume the line. typeCheckFound triggers
				// UpdateConsoleInReference once per method, because Flag10 is cleared by
				// ResetMethodState.
				StdLibraryConversion.ConvertStreamAndCFunctions(ref line, currentOutput, lines, lineIndex, state.BlockStack, blockMayClose, staticMemberDeclared, ref insertIndex, ref typeCheckFound, ref helperUsage.EscapedQuote, ref helperUsage.InQuotes, out bool lineConsumed);
				if (lineConsumed)
				{
					return false;
				}

				if (typeCheckFound && !state.Flag10)
				{
					Statements.UpdateConsoleInReference(ref line, currentOutput, lines, lineIndex, ref state.Flag10, ref usesIo);
				}

				CastConversion.ConvertCasts(ref line, currentOutput, ref helperUsage.EscapedQuote, ref helperUsage.Blank);

				DeclarationConverter.ConvertStaticCasts(ref line);
				DeclarationConverter.ConvertDynamicCasts(ref line);

				LineAnalysis.AddCastNotes(line);

				CppLineConversions.ConvertOperatorMethodCalls(ref line);

				Constants.ReplaceVariant(ref line, "::typeid", ".class", true, false, true);

				if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1807, 0) > -1)
				{
					WarningHelper.AddWarning(CommentKind.ToDo, "There is no Java equivalent to the classic C++ 'typeid' operator:");
				}

				// Flag6 comes from DeclarationConverter.ConvertMethodHeader and lasts until the
				// method closes. While it is set, each statement goes through variable-argument
				// conversion, which may emit the line itself.
				if (state.Flag6)
				{
					CppLineConversions.ConvertVariableArguments(ref line, currentOutput, ref state.Flag7, out bool emitted);
					if (emitted)
					{
						return true;
					}
				}
			}

			if (kind == LineCategory.Other || kind == LineCategory.MethodHeader || kind == LineCategory.FileLevelDeclaration)
			{
				CppLineConversions.QualifyEnumMembers(ref line, DorbevoPointerCleanupUtility.DangerousMethods, (kind == LineCategory.MethodHeader), state.TypeStack, state.Text6, "");
			}

			DotNetLibraryConversion.ConvertMathMembers(ref line);
			DotNetLibraryConversion.ConvertEnvironmentMembers(ref line);

			DorbevoConvertUtil.RemoveAddressOfArguments(ref line, lineUsage);

			DorbevoConvertUtil.RemovePointerDereference(ref line, _g1739._g1801);

			if (kind == LineCategory.Other || kind == LineCategory.FileLevelDeclaration)
			{
				CppLineConversions.ReplaceBaseClassQualifiers(ref line, state.CurrentNames, state.Flag9, "");
				CppLineConversions.ReplaceOwnClassQualifiers(ref line, state.CurrentTypeName, state.Flag9);
			}

			// A lambda passed as an argument pushes a LambdaBlock in header state. When it closes,
			// ProcessBlockLine joins the closing brace with a following line that starts with ")"
			// or "(".
			if (kind == LineCategory.Other && LambdaConversion.FindStartIndexOfLambdaExpressionUsedAsArgument(line, 0, lines, lineIndex) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "C++11 lambdas are not converted to Java:");

				HeaderTokenizer lambdaBlock = new HeaderTokenizer(BlockType.LambdaBlock, ParseState.HeaderState);

				state.BlockStack.Push(lambdaBlock);
			}

			// Reference conversion runs twice. This first pass (firstPass true) runs before scope
			// and arrow operators are replaced; the second runs after HandleMembers. Interfaces
			// (Flag4) and lines starting with an access modifier skip method-call conversion.
			if (kind == LineCategory.Other || kind == LineCategory.FileLevelDeclaration)
			{
				ConvertTypeUsage(ref line, state, kind, staticMemberDeclared, currentOutput, lines, ref insertIndex, helperUsage, out bool lineReplaced, true);
				if (lineReplaced)
				{
					return false;
				}

				if (!state.Flag4 && !Statements.StartsWithAccessModifier(line))
				{
					ConvertMemberAccess(ref line, state, kind, staticMemberDeclared, currentOutput, lines, lineIndex, ref insertIndex, localCounts, lineUsage, ref blockMayClose, true);
				}
			}

			CppLineConversions.ReplaceScopeAndArrowOperators(ref line);

			// Imports are added the first time a feature needs them. The flags come from console,
			// message box and random-number conversions on statement lines.
			if (kind == LineCategory.Other)
			{
				bool needsSwing = false;
				bool conversionFlag = false;
				DotNetLibraryConversion.ConvertConsoleAndMessageBox(ref line, ref conversionFlag, ref needsSwing, ref usesIo, ref state.Flag10, currentOutput, lines, lineIndex, LineAnalysis.IsControlStatement(line));

				if (helperUsage.InQuotes && !utilImportAdded)
				{
					AddUtilImport(imports);
					utilImportAdded = true;
				}

				if (usesIo && !ioImportAdded)
				{
					AddIoImport(imports);
					ioImportAdded = true;
				}

				if (needsSwing && !swingImportAdded)
				{
					AddSwingImport(imports);
					swingImportAdded = true;
				}

				StdLibraryConversion.ConvertMessageBoxCalls(ref line, out bool needsSwingForInput);
				if (needsSwingForInput && !swingImportAdded)
				{
					AddSwingImport(imports);
					swingImportAdded = true;
				}
			}

			// For each member in the current type's namespace import list, bare uses are qualified
			// with the _g1801 prefix unless a local variable has the same name. Every _g1801
			// occurrence then has its indexer rewritten for that member.
			IfTokenMethodsMap classInfo = state.CurrentType;
			if (classInfo != null && classInfo.NamespaceImportList != null)
			{
				foreach (CMethodEmbeddedInFileExists member in classInfo.NamespaceImportList)
				{
					if (!SymbolTable.IsLocalVariable(member.FileName))
					{
						Constants.ReplaceVariantFromLeftOperand(ref line, member.FileName, _g1739._g1801 + "." + member.FileName, true);
					}

					int memberPosition = -1;
					while ((memberPosition = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1801, memberPosition + 1, false, true)) > -1)
					{
						ReplacementHelper.ReplaceIndexer(ref line, memberPosition + _g1739._g1801.Length, member.MethodStart, _g1739._g1769 + member.FileName, _g1739._g1796 + member.FileName);
					}
				}
			}

			CppLineConversions.ConvertSizeofExpressions(ref line, state.CurrentTypeName);

			if (kind == LineCategory.Other || kind == LineCategory.FileLevelDeclaration)
			{
				DorbevoMemberReplacementManager.HandleMembers(ref line);
				// Second reference pass (firstPass false), on the line after scope operators and
				// member handling. If any converter replaced the line with the "ignore" sentinel,
				// the line is dropped.
				ConvertTypeUsage(ref line, state, kind, staticMemberDeclared, currentOutput, lines, ref insertIndex, helperUsage, out bool lineReplacedAgain, false);
				if (lineReplacedAgain)
				{
					return false;
				}

				DorbevoConvertUtil.PrefixEnumMembers(ref line, state.Text5, methodLocals);

				if (kind == LineCategory.Other)
				{
					Statements.AppendRefArgValue(ref line, refParameters);
				}

				if (!state.Flag4 && !Statements.StartsWithAccessModifier(line))
				{
					ConvertMemberAccess(ref line, state, kind, staticMemberDeclared, currentOutput, lines, lineIndex, ref insertIndex, localCounts, lineUsage, ref blockMayClose, false);
				}

				Statements.FlagAsRightShiftEquivalent(ref line);
			}

			CppLineConversions.ConvertDeleteStatement(ref line);

			StdLibraryConversion.WarnUnconvertedStdUsage(line);

			if (kind == LineCategory.Other || kind == LineCategory.MethodHeader || kind == LineCategory.AbstractMethodHeader || kind == LineCategory.FileLevelDeclaration)
			{
				Statements.ConvertPrimitiveTypeMembers(ref line);

				bool stringHelperFlag = false;
				DotNetLibraryConversion.ConvertPrimitiveStaticMembers(ref line, ref helperUsage.Blank, ref stringHelperFlag);
			}

			return FinishLine();
		}
	}

	/// <summary>
	/// Opens the globals class only on first use, detected by an empty buffer. RunMainPass adds the
	/// closing brace at the end when the buffer is not empty.
	/// </summary>
	private static void EnsureGlobalsClass(StringBuilder globalsOutput)
	{
		if (globalsOutput.Length == 0)
		{
			globalsOutput.Append("public class " + DorbevoConvertUtil.GlobalMembersClassName);
			globalsOutput.Append(Constants.NewLineString + "{");
		}
	}

	/// <summary>
	/// Called when a method or a class closes. It clears the per-method flags, locals, ref
	/// parameters and local counts so the next method starts fresh, and passes collected member
	/// initializer blocks to InsertCollectedBlocks at the current line index.
	/// </summary>
	private static void ResetMethodState(ConversionState state, List<string> lines, int lineIndex, List<List<string>> memberInitializers, List<string> methodLocals, Dictionary<string, int> localCounts, List<string> refParameters)
	{
		localCounts.Clear();
		state.Flag3 = false;
		state.Text5 = "";
		state.Flag8 = false;
		state.Flag9 = false;
		state.Flag6 = false;
		state.Flag7 = false;
		state.Text3 = "";
		state.Text4 = "";
		state.Flag11 = false;
		state.Flag10 = false;
		DorbevoConvertUtil.InsertCollectedBlocks(lines, lineIndex, memberInitializers);
		methodLocals.Clear();
		refParameters.Clear();
		BlockHelper.ResetFileState();
	}

	/// <summary>
	/// Exposes the shared orphan dictionary that RunFinalPass fills and AppendOrphanClasses
	/// empties.
	/// </summary>
	internal static Dictionary<string, List<NamedStringList>> OrphanMethods
	{
		get
		{
			return orphanMethods;
		}
	}

	/// <summary>
	/// Writes each orphan class as: a blank line, a header built from the _g1790 and _g1748 tokens
	/// and the class name, "{", every collected method line, and "}". A method's lines get one
	/// extra tab when its first line does not start with a space. insertIndex moves past each
	/// inserted line, and the dictionary is cleared so RunFinalPass stops adding.
	/// </summary>
	private static void AppendOrphanClasses(Dictionary<string, List<NamedStringList>> orphans, List<string> lines, ref int insertIndex)
	{
		foreach (string className in orphans.Keys)
		{
			insertIndex++;
			lines.Insert(insertIndex, "");
			insertIndex++;
			lines.Insert(insertIndex, _g1739._g1790 + " " + _g1739._g1748 + " " + className);
			insertIndex++;
			lines.Insert(insertIndex, "{");

			foreach (NamedStringList method in orphans[className])
			{
				bool needsIndent = !method.Items[0].StartsWith(" ");

				foreach (string methodLine in method.Items)
				{
					insertIndex++;
					lines.Insert(insertIndex, (needsIndent ? DorbevoCommonForConvertCPlusToJava.Tab : "") + methodLine);
				}
			}

			insertIndex++;
			lines.Insert(insertIndex, "}");
		}

		orphans.Clear();
	}

	/// <summary>
	/// A namespace counts as empty when no line between its header and its block end is anything
	/// other than blank, a lone brace, a nested namespace header or "ignore". Example: an outer
	/// namespace holding only an empty inner one is empty. The whole range, header and closing line
	/// included, then becomes "ignore". It returns false when no block end is found.
	/// </summary>
	private static bool RemoveEmptyNamespace(List<string> lines, int namespaceLine)
	{
		int closingLine = LineBlockUtilities.FindBlockEnd(lines, namespaceLine);
		if (closingLine > -1)
		{
			bool hasContent = false;

			for (int index = namespaceLine + 1; index < closingLine; index++)
			{
				if (lines[index].Trim().Length > 0 && lines[index].Trim() != "{" && lines[index].Trim() != "}" && !lines[index].TrimStart().StartsWith("namespace ") && lines[index] != "ignore")
				{
					hasContent = true;
					break;
				}
			}

			if (!hasContent)
			{
				for (int index = namespaceLine; index <= closingLine; index++)
				{
					lines[index] = "ignore";
				}

				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Runs the SymbolTable call converters in a fixed order: calls on the current class, calls on
	/// each class from GetFriendAssociations, outer-class static calls, outer-class instance calls,
	/// then constructor and dotted calls. The static context flag is true for declarations and
	/// file-level lines.
	/// </summary>
	private static void ConvertMemberAccess(ref string line, ConversionState state, LineCategory kind, bool staticMemberDeclared, StringBuilder output, List<string> lines, int lineIndex, ref int insertIndex, Dictionary<string, int> localCounts, Dictionary<string, List<int>> lineUsage, ref bool blockMayClose, bool firstPass)
	{
		bool needsClosingBrace = false;
		bool isLocalClass = LineAnalysis.PreviousLineIsControlStatement(lines, lineIndex, out string indent);

		SymbolTable.ConvertClassMethodCalls(ref line, state.CurrentTypeName, state.CurrentFirstName, false, localCounts, isLocalClass, indent, output, lines, ref insertIndex, ref needsClosingBrace, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), lineUsage, firstPass);

		if (state.CurrentTypeName.Length > 0)
		{
			List<string> baseClasses = ParseTree.GetFriendAssociations(state.CurrentTypeName);
			if (baseClasses != null)
			{
				foreach (string baseClass in baseClasses)
				{
					SymbolTable.ConvertClassMethodCalls(ref line, baseClass, state.CurrentFirstName, true, localCounts, isLocalClass, indent, output, lines, ref insertIndex, ref needsClosingBrace, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), lineUsage, firstPass);
				}
			}
		}

		SymbolTable.ConvertOuterClassStaticMethodCalls(ref line, state.CurrentTypeName, state.CurrentFirstName, localCounts, isLocalClass, indent, output, lines, ref insertIndex, ref needsClosingBrace, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), lineUsage, firstPass);

		SymbolTable.ConvertOuterClassInstanceMethodCalls(ref line, state.CurrentTypeName, state.CurrentFirstName, localCounts, isLocalClass, indent, output, lines, ref insertIndex, ref needsClosingBrace, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), lineUsage, firstPass);

		SymbolTable.ConvertConstructorAndDottedMethodCalls(ref line, state.CurrentTypeName, state.CurrentFirstName, state.CurrentFirstName, localCounts, isLocalClass, indent, output, lines, ref insertIndex, ref needsClosingBrace, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), lineUsage, firstPass);

		// When a converter asks for a closing brace, "}" is inserted after insertIndex at the
		// previous control statement's indent. The open block is set to wait for that brace, so
		// the braceless-block close does not fire on this line.
		if (needsClosingBrace)
		{
			if (state.BlockStack.Count > 0)
			{
				state.BlockStack.Peek()._CurState = ParseState.WaitingForClosingBrace;
				blockMayClose = false;
			}

			insertIndex = insertIndex + 1;

			lines.Insert(insertIndex, indent + "}");
		}
	}

	/// <summary>
	/// Variable-reference counterpart of ConvertMemberAccess, in the same order: current class,
	/// associated classes, outer static, outer instance, dotted, and then locals. lineReplaced
	/// reports that a converter turned the line into the "ignore" sentinel.
	/// </summary>
	private static void ConvertTypeUsage(ref string line, ConversionState state, LineCategory kind, bool staticMemberDeclared, StringBuilder output, List<string> lines, ref int insertIndex, CoalesceRun helperUsage, out bool lineReplaced, bool firstPass)
	{
		SymbolTable.ConvertClassVariableReferences(ref line, state.CurrentTypeName, false, WarningHelper.StatementQuote, lines, ref insertIndex, ref helperUsage.EscapedQuote, kind, staticMemberDeclared, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), output, ref helperUsage.Blank, firstPass);

		if (state.CurrentTypeName.Length > 0)
		{
			List<string> baseClasses = ParseTree.GetFriendAssociations(state.CurrentTypeName);
			if (baseClasses != null)
			{
				foreach (string baseClass in baseClasses)
				{
					SymbolTable.ConvertClassVariableReferences(ref line, baseClass, true, WarningHelper.StatementQuote, lines, ref insertIndex, ref helperUsage.EscapedQuote, kind, staticMemberDeclared, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), output, ref helperUsage.Blank, firstPass);
				}
			}
		}

		SymbolTable.ConvertOuterClassStaticVariableReferences(ref line, state.CurrentTypeName, WarningHelper.StatementQuote, lines, ref insertIndex, ref helperUsage.EscapedQuote, kind, staticMemberDeclared, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), output, ref helperUsage.Blank, firstPass);

		SymbolTable.ConvertOuterClassInstanceVariableReferences(ref line, state.CurrentTypeName, WarningHelper.StatementQuote, lines, ref insertIndex, ref helperUsage.EscapedQuote, kind, staticMemberDeclared, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), output, ref helperUsage.Blank, firstPass);

		SymbolTable.ConvertDottedVariableReferences(ref line, state.CurrentTypeName, WarningHelper.StatementQuote, lines, ref insertIndex, ref helperUsage.EscapedQuote, kind, staticMemberDeclared, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), output, ref helperUsage.Blank, firstPass);

		SymbolTable.ConvertLocalVariableReferences(ref line, WarningHelper.StatementQuote, lines, ref insertIndex, ref helperUsage.EscapedQuote, kind, staticMemberDeclared, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), output, ref helperUsage.Blank, firstPass);

		if (line == "ignore")
		{
			lineReplaced = true;
		}
		else
		{
			lineReplaced = false;
		}
	}

	/// <summary>
	/// Second pass over the main pass output. It applies literal, modifier, operator and library
	/// rewrites line by line. Method bodies whose trailing comment carries the orphaned-method
	/// marker are lifted into orphanMethods. A complete file gets them appended as classes at its
	/// end; partial code has them placed by InsertPendingImplementation.
	/// </summary>
	internal static string RunFinalPass(string code, bool isCompleteFile)
	{
		string debugLogPath = "";
		if (ConversionOptions.DiagnosticsMode)
		{
			debugLogPath = Application.ExecutablePath + " FinalPass.txt";
		}

		StringBuilder output = new StringBuilder();
		string trailingComment = "";

		// For a complete file, orphans from any earlier conversion are discarded, so only this
		// file's methods are appended.
		if (isCompleteFile)
		{
			orphanMethods.Clear();
		}

		List<string> lines = new List<string>(); //the lines of the code

		lines.AddRange(Constants.SplitLines(code));

		string line = "";
		int lineIndex = -1;
		int insertIndex = -1;

		// The loop keeps running after the last line while orphans wait. AppendOrphanClasses
		// inserts them after the last line, which makes lineIndex < Count - 1 true again, so the
		// appended lines are converted too.
		while (lineIndex < lines.Count - 1 || (isCompleteFile && orphanMethods.Count > 0))
		{
			if (lineIndex < lines.Count - 1)
			{
				lineIndex = lineIndex + 1;
				insertIndex = lineIndex;
			}
			else if (isCompleteFile && lineIndex == lines.Count - 1 && orphanMethods.Count > 0)
			{
				AppendOrphanClasses(orphanMethods, lines, ref insertIndex);
				continue;
			}

			if (lines[lineIndex] == "ignore")
			{
				continue;
			}

			line = lines[lineIndex].TrimEnd('\r');
			if (ConversionOptions.DiagnosticsMode)
			{
				Utilities.RetainExpressions(debugLogPath, line);
			}

			WarningHelper.BeginStatement();

			// Container type names are converted on every line, comments and short lines included,
			// before the try.
			StdLibraryConversion.ConvertContainerTypeNames(ref line);

			try
			{
				// Lines shorter than two characters and @Deprecated lines skip all rewrites except
				// the post-conversion replacements below.
				if (line.Trim().Length >= 2 && !line.TrimStart().StartsWith("@Deprecated"))
				{
					if (line.TrimStart().StartsWith("//"))
					{
						// A "//temp_closing_brace" placeholder becomes a real closing brace at the
						// same indent.
						if (line.TrimStart() == "//temp_closing_brace")
						{
							line = Constants.GetWhitespaceAtStartOfString(line) + "}";
						}
						else
						{
							Statements.ConvertUnsignedParseCalls(ref line);
						}
					}
					else
					{
						// Lines that TaskBraceFracturesSubstitutions reports as macro lines are
						// left out of the remaining rewrites.
						DorbevoPointerCleanupUtility.TaskBraceFracturesSubstitutions(ref line, out bool isMacroLine);

						if (!isMacroLine)
						{
							if (!isCompleteFile && DorbevoConvertUtil.InsertPendingImplementation(ref line, orphanMethods, lines, ref insertIndex))
							{
								continue;
							}

							WarningHelper.StatementQuote = line;

							DorbevoCommonForConvertCPlusToJava.ExtractComment(ref line, out trailingComment);

							// The sizeof check and the orphan check are exclusive, so a line that
							// mentions sizeof is never treated as an orphan marker line.
							if (Constants.IndexOfVariantFromLeftOperand(line, "sizeof", 0, false, true) > -1)
							{
								WarningHelper.AddWarning(CommentKind.ToDo, "There is no Java equivalent to 'sizeof':");
							}
							else if (trailingComment.Contains("Quillon Orphaned Method Implementation"))
							{
								List<string> methodLines = new List<string>();
								if (DorbevoConvertUtil.ExtractOrphanedMethodImplementation(ref line, ref trailingComment, lines, lineIndex, methodLines, out string className, out string methodName, new ExtractBlockMethod(LineBlockUtilities.RemoveBlockAndCollect)))
								{
									if (!orphanMethods.ContainsKey(className))
									{
										orphanMethods.Add(className, new List<NamedStringList>());
									}

									orphanMethods[className].Add(new NamedStringList(methodName, methodLines));
									continue;
								}
							}

							// The _g1810 token is removed. A line with the _g1786 token loses it
							// and gets an "@Override" line written above it at the same indent;
							// the main pass prefixes that token to methods it finds overriding a
							// base member.
							Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1810 + " ", "", false, false, true);

							if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1786, 0, false, true) > -1)
							{
								Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1786 + " ", "", false, false, true);
								output.Append(Constants.NewLineString + DorbevoCommonForConvertCPlusToJava.ConvertIndentationToTabs(Constants.GetWhitespaceAtStartOfString(line) + "@Override"));
							}

							//access modifiers
							if (line.TrimStart().StartsWith(_g1739._g1789 + " " + _g1739._g1777))
							{
								Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1789 + " " + _g1739._g1777, _g1739._g1789, false, false, true);
							}

							if (line.TrimStart().StartsWith(_g1739._g1777 + " "))
							{
								Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1777, _g1739._g1790, false, false, true);
							}

							//array declarations
							Constants.ReplaceVariant(ref line, " *[", "[", false);
							Constants.ReplaceVariant(ref line, " * [", "[", false);
							Constants.ReplaceVariant(ref line, "* [", "[", false);
							Constants.ReplaceVariant(ref line, "*[", "[", false);

							Function_Replacements.Convert_Function_Replacements(ref line);

							DeclarationConverter.ConvertAtPrefixedIdentifiers(ref line);

							CppLineConversions.ReplaceScopeAndArrowOperators(ref line);

							Statements.ConvertSubstringArguments(ref line);

							Constants.ReplaceVariantFromLeftOperand(ref line, "System.Windows.Forms.DialogResult", "int", true, false, false);
							Constants.ReplaceVariantFromLeftOperand(ref line, "DialogResult", "int", true, false, false);

							DorbevoCommonForConvertCPlusToJava.ConvertArrayInitializerArityNotationIfApplicable(ref line);

							Statements.WrapGenericPrimitiveTypes(ref line);

							Statements.ConvertHexEscapes(ref line);

							// Each call passes one suffix and its replacement. The unsigned and
							// single-L suffixes map to an empty string, and "LL" maps to "L".
							ConvertLiteral.ToJavaNumbers(ref line, "ULL", "");
							ConvertLiteral.ToJavaNumbers(ref line, "UL", "");
							ConvertLiteral.ToJavaNumbers(ref line, "LU", "");
							ConvertLiteral.ToJavaNumbers(ref line, "U", "");
							ConvertLiteral.ToJavaNumbers(ref line, "L", "");
							ConvertLiteral.ToJavaNumbers(ref line, "LL", "L");

							Statements.RemoveArrayInitializerDimensions(ref line);

							Statements.MoveGenericMethodTypeArguments(ref line);

							DotNetLibraryConversion.ConvertObjectMethodCalls(ref line);

							DotNetLibraryConversion.ConvertExceptionTypes(ref line);

							DotNetLibraryConversion.ConvertStringEmptyAndFormat(ref line);

							Statements.ConvertStringEquality(ref line);

							Statements.ReplaceUnsignedTypes(ref line);

							DorbevoMemberReplacementManager.UnMangleMemberPostFix(ref line);

							WarningHelper.AppendPendingWarnings(output);
						}
					}
				}

				if (line.Trim().Length > 0)
				{
					StringReplacements.ApplyPostConversion(ref line, ref trailingComment);
				}

				// Lines are joined with newlines only between them, so the result has no leading
				// blank line.
				if (output.Length == 0)
				{
					output.Append(line);
				}
				else
				{
					output.Append(Constants.NewLineString + line);
				}

				if (trailingComment.Length > 0)
				{
					output.Append(" //" + trailingComment);
					trailingComment = "";
				}
			}
			catch
			{
				WarningHelper.HandleUnconvertedLine(output);
			}
		}

		if (ConversionOptions.DiagnosticsMode)
		{
			File.Delete(debugLogPath);
		}

		return output.ToString();
	}

	/// <summary>
	/// Last pass: converts indentation to tabs and applies brace alignment, spacing and brace
	/// style. Lines carrying preserve markers can skip formatting, and a marker can join the next
	/// line onto the current one.
	/// </summary>
	internal static string RunFormattingPass(string code)
	{
		string debugLogPath = "";
		if (ConversionOptions.DiagnosticsMode)
		{
			debugLogPath = Application.ExecutablePath + " FormattingPass.txt";
		}

		StringBuilder output = new StringBuilder();
		string trailingComment = "";
		string lineComment = "";
		// Set by ExtractPreserveMarkers. The next line that has more than one non-blank character
		// is then appended with no newline, so it continues the previous output line.
		bool followsComment = false;
		string line = "";

		int lineIndex = -1;

		List<string> lines = new List<string>(); //the lines of the code

		lines.AddRange(Constants.SplitLines(code));

		while (lineIndex < lines.Count - 1)
		{
			lineIndex = lineIndex + 1;

			if (lines[lineIndex] == "ignore")
			{
				continue;
			}

			line = lines[lineIndex].TrimEnd('\r');

			if (ConversionOptions.DiagnosticsMode)
			{
				Utilities.RetainExpressions(debugLogPath, line);
			}

			bool startsFresh = false;

			try
			{
				if (line.Trim().Length != 0)
				{
					bool skipFormatting = false;

					// Only lines with more than one non-blank character are checked for preserve
					// markers. Single-character lines such as "{" always go through formatting.
					if (line.Trim().Length > 1)
					{
						if (followsComment)
						{
							startsFresh = true;
							followsComment = false;
						}

						LineBlockUtilities.ExtractPreserveMarkers(ref line, out lineComment, out skipFormatting, out followsComment);

						// Trailing comments are split off only from code lines. Comment and
						// directive lines keep their text whole.
						if (!skipFormatting && !line.TrimStart().StartsWith("//") && !line.TrimStart().StartsWith("#"))
						{
							DorbevoCommonForConvertCPlusToJava.ExtractComment(ref line, out trailingComment);
						}
					}

					if (!skipFormatting)
					{
						StyleOptions.AlignBraces(ref line, lines, lineIndex, false);

						LineBlockUtilities.RemoveCopyWithoutConversionMarker(ref line);

						line = DorbevoCommonForConvertCPlusToJava.ConvertIndentationToTabs(line);

						StyleOptions.ApplySpacing(ref line);
					}
				}

				if (output.Length == 0 || startsFresh)
				{
					output.Append(line);
				}
				else
				{
					output.Append(Constants.NewLineString + line);
				}

				// Brace style runs after the line is appended, because it works on the output
				// buffer as well as the line list.
				StyleOptions.ApplyBraceStyle(ref line, lines, output, lineIndex);

				// The extracted trailing comment wins. The preserve-marker comment is appended
				// only when there is no trailing comment.
				if (trailingComment.Length > 0)
				{
					output.Append(" //" + trailingComment);
					trailingComment = "";
				}
				else if (lineComment.Length > 0)
				{
					output.Append(" " + lineComment);
					lineComment = "";
				}
			}
			catch
			{
				WarningHelper.HandleUnconvertedStatement(output);
			}
		}

		if (ConversionOptions.DiagnosticsMode)
		{
			File.Delete(debugLogPath);
		}

		return output.ToString();
	}

	/// <summary>
	/// Adds the java.util import once, using a newline only when other imports already exist.
	/// AddIoImport and AddSwingImport below follow the same rule for their own imports.
	/// </summary>
	private static void AddUtilImport(StringBuilder imports)
	{
		string importLine = "import java.util.*;";

		if (Constants.IndexOfVariant(imports.ToString(), importLine, 0, false, true) == -1)
		{
			if (imports.Length == 0)
			{
				imports.Append(importLine);
			}
			else
			{
				imports.Append(Constants.NewLineString + importLine);
			}
		}
	}

	private static void AddIoImport(StringBuilder imports)
	{
		string importLine = "import java.io.*;";

		if (Constants.IndexOfVariant(imports.ToString(), importLine, 0, false, true) == -1)
		{
			if (imports.Length == 0)
			{
				imports.Append(importLine);
			}
			else
			{
				imports.Append(Constants.NewLineString + importLine);
			}
		}
	}

	private static void AddSwingImport(StringBuilder imports)
	{
		string importLine = "import javax.swing.*;";

		if (Constants.IndexOfVariant(imports.ToString(), importLine, 0, false, true) == -1)
		{
			if (imports.Length == 0)
			{
				imports.Append(importLine);
			}
			else
			{
				imports.Append(Constants.NewLineString + importLine);
			}
		}
	}

	/// <summary>
	/// Converts a whole file with no code name or value, and discards the extra flag.
	/// </summary>
	internal static string ConvertCompleteFile(string code)
	{
		bool extraFlag;
		return ConvertCode(code, true, false, "", "", out extraFlag);
	}

	/// <summary>
	/// Pipeline entry point. Empty cleanup output returns "". Otherwise the code is cleaned twice,
	/// scanned three times (types, members, base class members) to fill the type tables, and run
	/// through the main, final and formatting passes in that order. preprocessorFlag from cleanup
	/// is passed to the main pass as wrapGlobals.
	/// </summary>
	internal static string ConvertCode(string code, bool isCompleteFile, bool isPartialCode, string codeName, string codeValue, out bool extraFlag)
	{
		int unusedCount;

		bool preprocessorFlag = false;

		string converted = DorbevoPointerCleanupUtility.Cleanup(code, out unusedCount, isCompleteFile, isPartialCode, codeName, codeValue, out extraFlag, ref preprocessorFlag);

		if (converted.Length > 0)
		{
			converted = DorbevoPointerCleanupUtility.CleanupPassTwo(converted, isCompleteFile);

			bool startsInMethod;
			if (isCompleteFile)
			{
				// Only complete files are tested for bare method-body code. Partial code always
				// starts outside a method.
				startsInMethod = LineAnalysis.IsMethodBodyCode(converted);
			}
			else
			{
				startsInMethod = false;
			}

			Dictionary<string, string> typeReplacements = new Dictionary<string, string>();
			List<ContextEntry> typeInfos = new List<ContextEntry>();
			// Each ParseTree scan gets its own freshly split list, so no scan sees a list left by
			// another. typeInfos and typeReplacements fill up across all three scans and are then
			// read by the main pass.
			List<string> lines = new List<string>();

			lines.AddRange(Constants.SplitLines(converted));

			ParseTree.AcquireCodeDetails(lines, LookupCategory.Types, startsInMethod, typeInfos, preprocessorFlag, typeReplacements, codeName);

			lines = new List<string>();
			lines.AddRange(Constants.SplitLines(converted));

			ParseTree.AcquireCodeDetails(lines, LookupCategory.Members, startsInMethod, typeInfos, preprocessorFlag, typeReplacements, codeName);

			lines = new List<string>();
			lines.AddRange(Constants.SplitLines(converted));

			ParseTree.AcquireCodeDetails(lines, LookupCategory.BaseClassMembers, startsInMethod, typeInfos, preprocessorFlag, typeReplacements, codeName);

			CoalesceRun helperUsage = new CoalesceRun();

			converted = RunMainPass(converted, false, startsInMethod, preprocessorFlag, typeInfos, typeReplacements, codeName, true, helperUsage);

			converted = RunFinalPass(converted, isCompleteFile);

			// For partial code, orphans that InsertPendingImplementation did not place are
			// discarded, so the next conversion does not see them.
			if (!isCompleteFile)
			{
				orphanMethods.Clear();
			}

			string formatted = RunFormattingPass(converted);
			return formatted.TrimStart('\n', '\r').TrimEnd();
		}
		else
		{
			return "";
		}
	}

	/// <summary>
	/// Converts a method, property, indexer or API header. handled tells the caller to drop the
	/// line, emitLine tells it to output the line now, and a non-empty insertedLines means the
	/// lines should replace this one. It also opens the method block and decides access, static,
	/// final and override tokens, globals routing and default-parameter overloads.
	/// </summary>
	private static void ConvertMethodHeader(ref string line, ConversionState state, bool appendHelpers, ref LineCategory kind, bool wrapGlobals, ref StringBuilder output, StringBuilder globalsOutput, StringBuilder mainOutput, List<string> lines, ref int lineIndex, ref int insertIndex, bool isMethodStart, string attributeText, bool isFunctionPointer, Dictionary<string, string> typeReplacements, ref string declaredType, List<string> loadedLibraries, List<string> refParameters, CoalesceRun helperUsage, List<ContextEntry> typeInfos, out bool handled, out bool emitLine, List<string> methodLocals, List<string> insertedLines)
	{
		handled = false;
		emitLine = false;

		CppLineConversions.MergeOldStyleParameterDeclarations(ref line, ref kind, lines, lineIndex);
		bool isOrphan;
		// Orphan implementations stay in the main buffer even when wrapGlobals would send a
		// file-level method to the globals class.
		DorbevoConvertUtil.CheckOrphanImplementation(kind, line, state.TypeStack.Count, appendHelpers, out isOrphan);
		if (wrapGlobals && state.TypeStack.Count == 0 && !state.Flag4 && !isOrphan)
		{
			output = globalsOutput;
			EnsureGlobalsClass(globalsOutput);
		}
		else if (isOrphan)
		{
			output = mainOutput;
		}

		string className = state.CurrentTypeName;

		DorbevoConvertUtil.ProcessMethodHeader(ref line, ref kind, true, lines, ref lineIndex, output, ref insertIndex, isMethodStart, className, state.Flag4, state.Text1, attributeText, state.TypeStack, state.TypeStack.Count, ref state.Flag3, isFunctionPointer, typeReplacements, state.Text2, state.Text6, ref state.Text3, ref state.Text4, out bool alreadyHandled, out bool alreadyInserted, out state.Text5, out bool isInline, out bool isPrototype, out bool skipOverride, out bool isTemplateMember, out bool implementationMissing, out bool isForward, null, null, out state.Flag11, insertedLines);

		if (insertedLines.Count > 0)
		{
			return;
		}

		if (alreadyHandled)
		{
			handled = true;
			return;
		}

		// A MethodBlock opens and Flag3 is set only for headers with a body. Prototypes, function
		// pointers, forward declarations and 2005 properties or convertible indexers do not open
		// one; those properties are rewritten as accessor lines below.
		if (!isPrototype && !isFunctionPointer && !isForward && kind != LineCategory.Property2005 && kind != LineCategory.ConvertibleIndexer2005)
		{
			state.Flag3 = true;
			state.BlockStack.Push(new HeaderTokenizer(BlockType.MethodBlock));
		}

		if (alreadyInserted)
		{
			if (implementationMissing)
			{
				if (appendHelpers)
				{
					WarningHelper.AddWarning(CommentKind.ToDo, DorbevoConvertUtil.MethodImplementationNotFoundWarning);
					line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
				}
				else
				{
					line = DorbevoCommonForConvertCPlusToJava.CommentOut(line) + "Quillon Method Implementation Not Found" + NspaceObjects.SpceMember + "-" + state.Text5;
				}
				emitLine = true;
			}
			return;
		}

		List<string> defaultOverloads = new List<string>();

		// isStatic is taken from the _g1797 token. It is also stored in Flag9 for the base and own
		// class qualifier replacement on later lines of the method.
		bool isStatic = Constants.IndexOfVariant(line, _g1739._g1797, 0) > -1;

		state.Flag9 = isStatic;

		DeclarationConverter.ConvertMethodHeader(ref line, lines, ref lineIndex, ref insertIndex, output, state.Text5, isInline, out state.Flag6, defaultOverloads, className, state.CurrentNames, isPrototype, isStatic, state.Text7, out state.Flag8, out bool returnsFunctionPointer, isTemplateMember, refParameters, false, kind, state.Text2);

		// Any ref parameter sets helperUsage.First, which makes RunMainPass append the RefObject
		// helper class text.
		if (refParameters.Count > 0)
		{
			helperUsage.First = true;
		}

		// The holder constructor is written once per type; IsCoalesced blocks repeats for later
		// template members.
		if (isTemplateMember && state.TypeStack.Count > 0 && state.TypeStack.Peek().HasCheckedExceptions && !state.TypeStack.Peek().IsCoalesced)
		{
			Statements.AppendGlobalMethodHolderObjectConstructor(output, line, state.CurrentTypeName);
			state.TypeStack.Peek().IsCoalesced = true;
		}

		// A static template member definition that is not a prototype is reduced to its indent
		// (plus a tab in the globals class) and the _g1797 token, written at once, and reported
		// handled.
		if (isStatic)
		{
			if (isTemplateMember && !isPrototype)
			{
				line = Constants.GetWhitespaceAtStartOfString(line) + ((output == globalsOutput) ? DorbevoCommonForConvertCPlusToJava.Tab : "") + _g1739._g1797;
				WarningHelper.AppendPendingWarnings(output);
				output.Append(Constants.NewLineString + line);
				handled = true;
				return;
			}
		}

		if (implementationMissing)
		{
			if (appendHelpers)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, DorbevoConvertUtil.MethodImplementationNotFoundWarning);
				line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
			}
			else
			{
				line = DorbevoCommonForConvertCPlusToJava.CommentOut(line) + "Quillon Method Implementation Not Found" + NspaceObjects.SpceMember + "-" + state.Text5;
			}
			emitLine = true;
			return;
		}

		if (returnsFunctionPointer)
		{
			WarningHelper.AddWarning(CommentKind.ToDo, "There are no simple equivalents to function pointers in Java:");
			emitLine = true;
			return;
		}

		if (state.Text7.Length > 0)
		{
			state.Text7 = "";
		}

		bool isOperatorOverload = false;

		if (Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1810, false, true))
		{
			if (isPrototype)
			{
				Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1810 + " ", "", false);
			}
		}

		if (isPrototype)
		{
			// A pure specifier "=0;" is removed. Outside interfaces the _g1740 token is put in
			// front. An existing _g1740 token is also moved to the front, and " ;" is tightened so
			// the semicolon stays at the end.
			if (line.Trim().Replace(" ", "").EndsWith("=0;"))
			{
				DorbevoConvertUtil.RemovePureSpecifier(ref line);

				if (!state.Flag4)
				{
					line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1740 + " " + line.Trim();
				}
			}
			else if (Constants.IndexOfVariant(line, _g1739._g1740, 0) > -1)
			{
				Constants.ReplaceVariant(ref line, _g1739._g1740, "", false);

				//be sure the ; stays at the end of the method declaration
				Constants.ReplaceVariant(ref line, " ;", ";", false);

				if (!state.Flag4)
				{
					line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1740 + " " + line.Trim();
				}
			}
		}

		if (isPrototype && !state.Flag4 && LineAnalysis.IsProperty2003(line))
		{
			Constants.ReplaceVariant(ref line, "__" + _g1739._g1788 + " ", "", false);

			CppLineConversions.EnsureAccessModifier(ref line, state.Text2, state.Flag1, state.Flag2);
			return;
		}

		if (kind == LineCategory.Property2003)
		{
			Constants.ReplaceVariant(ref line, "__" + _g1739._g1788 + " ", "", false);
		}
		else if (kind == LineCategory.NonConvertibleIndexer2005)
		{
			DeclarationConverter.ConvertIndexer(ref line, state.Text5, lines, lineIndex, state.Text3, state.Text4, isPrototype);
		}
		else
		{
			// A 2005 property or convertible indexer prototype becomes an abstract property. With
			// a body, the accessors are written by ConvertPropertyAccessors and the header line
			// becomes "ignore".
			if (kind == LineCategory.Property2005 || kind == LineCategory.ConvertibleIndexer2005)
			{
				if (isPrototype)
				{
					DeclarationConverter.ConvertAbstractProperty(ref line, state.Text5, lines, lineIndex, state.Flag4, (kind == LineCategory.ConvertibleIndexer2005), state.Text2, state.Flag1, state.Flag2);
					emitLine = true;
					return;
				}
				DeclarationConverter.ConvertPropertyAccessors(line, state.Text5, lines, lineIndex, state.Text3, state.Text4, (kind == LineCategory.ConvertibleIndexer2005), state.Text2, state.Flag1, state.Flag2);

				lines[lineIndex] = "ignore";
				handled = true;
				return;
			}

			if (LineAnalysis.IsSubscriptOperator(line))
			{
				isOperatorOverload = true;

				// Whether the operator returns a reference is judged from the original statement
				// text, since the line has already been rewritten.
				bool returnsReference = WarningHelper.StatementQuote.Trim().Replace(" ", "").Contains("&operator");

				DeclarationConverter.ConvertSubscriptOperator(ref line, returnsReference);
			}
		}

		if (!isOperatorOverload)
		{
			bool isOperatorName = Constants.StringStartsWithIgnoringCase(state.Text5, _g1739._g1785, false, true);
			string operatorReplacement = DorbevoConvertUtil.GetOperatorSymbol(state.Text5);
			if (isOperatorName || operatorReplacement.Length > 0)
			{
				if (state.Text5 == _g1739._g1785 + " =")
				{
					WarningHelper.AddWarning(CommentKind.Note, "This '" + DorbevoConvertUtil.CopyMethodName + "' method was converted from the original C++ copy assignment operator:");

					WarningHelper.AddStatementQuote();

					Constants.ReplaceVariant(ref line, _g1739._g1785 + " =", DorbevoConvertUtil.CopyMethodName, false, false, true);
					state.Text5 = DorbevoConvertUtil.CopyMethodName;
				}
				else
				{
					if (operatorReplacement.Length > 0 || Statements.NeedsOverloading(line) == OperatorMapping.OpNotConverted)
					{
						WarningHelper.AddWarning(CommentKind.ToDo, "The following operator cannot be converted to Java:");
					}
					else
					{
						Statements.FormatOverLoadDeclaration(ref line);

						CppLineConversions.EnsureAccessModifier(ref line, state.Text2, state.Flag1, state.Flag2);
					}

					emitLine = true;
					return;
				}
			}
		}

		// Appending the marker and Text5 to declaredType tags the orphan method for RunFinalPass
		// to find and lift out.
		if (isOrphan)
		{
			declaredType = declaredType + "Quillon Orphaned Method Implementation" + state.Text5;
		}

		if (!isFunctionPointer && !isPrototype && !isForward)
		{
			// Static locals of a method with a body are moved out of it. They are treated as
			// static when the method is static or sits in the globals class without being an
			// orphan.
			BlockHelper.MoveStaticLocals(lines, lineIndex, output, (isStatic || ((output == globalsOutput) && !isOrphan)), typeInfos, typeReplacements, methodLocals, state.Text5);
		}

		bool hasVirtual = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1810, 0, false, true) > -1;

		bool hasOverride = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1786, 0, false, true) > -1;

		bool hasFinal = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1765, 0, false, true) > -1;

		// When _g1765 or _g1786 is also present, the _g1810 token is removed, since the other
		// token already expresses the method's role.
		if (hasVirtual)
		{
			if (hasFinal)
			{
				Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1810 + " ", "", false, false, true);
			}
			else if (hasOverride)
			{
				Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1810 + " ", "", false, false, true);
			}
		}

		// The _g1765 token is added to plain methods only: not static, template, prototype,
		// virtual, override, final or private, not inside a type that set Flag5, and only when the
		// omit option is off and Text2 or Flag2 is set. It goes after a non-private access
		// modifier, or at the front when there is none.
		if (!JavaOptions.OmitFinalKeywordOnMethods && !isStatic && !isTemplateMember && !isPrototype && !hasVirtual && !hasOverride && !hasFinal && state.Text2 != "private" && !state.Flag5)
		{
			if (state.Text2.Length != 0 || state.Flag2)
			{
				string accessModifier = Statements.GetAccessModifier(line);

				if (accessModifier.Length > 0)
				{
					if (accessModifier != "private")
					{
						Constants.ReplaceVariantFromLeftOperand(ref line, accessModifier, accessModifier + " " + _g1739._g1765, false, false, true);
					}
				}
				else
				{
					line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1765 + " " + line.TrimStart();
				}
			}
		}

		// A method body that is not already marked and not excluded by skipOverride gets the
		// _g1786 token in front when ParseTree finds an inherited member that is neither hidden
		// nor final, and either this method or the base one is virtual.
		if (!isPrototype && !isFunctionPointer && kind == LineCategory.MethodHeader && !hasOverride && !skipOverride)
		{
			bool isHidden;
			bool isBaseVirtual;
			bool isBaseFinal;

			if (ParseTree.IsInheritedMember(state.Text5, state.CurrentTypeName, out isHidden, out isBaseVirtual, out isBaseFinal) && !isHidden && !isBaseFinal)
			{
				if (hasVirtual || isBaseVirtual)
				{
					line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1786 + " " + line.TrimStart();
				}
			}
		}

		if (!state.Flag4 || isStatic)
		{
			if (state.Flag4)
			{
				if (isStatic)
				{
					WarningHelper.AddWarning(CommentKind.ToDo, "Java does not allow static methods within interfaces.");
				}
			}

			// Non-static methods in the globals class get the _g1797 token, after the access
			// modifier when there is one. Access then comes from _g1790 for orphans, _g1777 or
			// _g1790 for static or non-static globals, and Text2 otherwise.
			if (!isStatic && output == globalsOutput && !isOrphan)
			{
				string accessModifier = Statements.GetAccessModifier(line);
				if (accessModifier.Length > 0)
				{
					Constants.ReplaceVariantFromLeftOperand(ref line, accessModifier, accessModifier + " " + _g1739._g1797, false, false, true);
				}
				else
				{
					line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1797 + " " + line.TrimStart();
				}
			}

			if (!isForward)
			{
				if (isOrphan)
				{
					CppLineConversions.EnsureAccessModifier(ref line, _g1739._g1790, state.Flag1, state.Flag2);
				}
				else if (output == globalsOutput)
				{
					if (isStatic)
					{
						CppLineConversions.EnsureAccessModifier(ref line, _g1739._g1777, state.Flag1, state.Flag2);
					}
					else
					{
						CppLineConversions.EnsureAccessModifier(ref line, _g1739._g1790, state.Flag1, state.Flag2);
					}
				}
				else
				{
					CppLineConversions.EnsureAccessModifier(ref line, state.Text2, state.Flag1, state.Flag2);
				}
			}
		}

		// An API declaration whose DllImport argument starts with a quote or '<' is written at
		// once. The first time each library is seen in the class, a block headed by the _g1797
		// token that calls System.loadLibrary with that name follows. Angle names keep their
		// brackets, for example "<lib>".
		if (kind == LineCategory.APIDeclaration)
		{
			int dllImportPosition = attributeText.IndexOf("DllImport");

			if (dllImportPosition > -1)
			{
				int argumentPosition = attributeText.IndexOf("(", dllImportPosition);

				if (argumentPosition > -1)
				{
					char firstChar = Constants.GetNextNonWhitespaceChar(attributeText, argumentPosition + 1);

					if (firstChar.ToString() == "\"" || firstChar == '<')
					{
						WarningHelper.AppendPendingWarnings(output);

						output.Append(Constants.NewLineString + line);

						string libraryName;

						if (firstChar == '<')
						{
							int anglePosition = attributeText.IndexOf("<");

							libraryName = "<" + Constants.GetChildOrParentString(attributeText, anglePosition, BracketType.Angle) + ">";
						}
						else
						{
							int quotePosition = attributeText.IndexOf("\"", argumentPosition);

							libraryName = Constants.GetConstantStringAtStart(attributeText.Substring(quotePosition));
						}

						if (!loadedLibraries.Contains(libraryName))
						{
							loadedLibraries.Add(libraryName);

							string indent = Constants.GetWhitespaceAtStartOfString(line);

							output.Append(Constants.NewLineString + indent + _g1739._g1797);
							output.Append(Constants.NewLineString + indent + "{");
							output.Append(Constants.NewLineString + indent + DorbevoCommonForConvertCPlusToJava.Tab + "System.loadLibrary(" + libraryName + ");");
							output.Append(Constants.NewLineString + indent + "}");
						}

						handled = true;
						return;
					}
				}
			}
		}

		// Default parameter values become overload methods written above this header, with a note.
		if (defaultOverloads.Count > 0)
		{
			WarningHelper.AddWarning(CommentKind.Note, "Java does not allow default values for parameters. Overloaded methods are inserted above.");

			WarningHelper.AddStatementQuote();

			CppLineConversions.AddDefaultParameterOverloads(state.Text5, line, defaultOverloads, output, isTemplateMember, Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1811, 0, false, true) == -1, state.TypeStack, state.Text6, "");
		}

		// Inside a method body, throw statements between the header and its block end are updated.
		if (state.Flag3)
		{
			Statements.UpdateThrowStatement(ref line, lines, lineIndex, LineBlockUtilities.FindBlockEnd(lines, lineIndex));
		}
	}

	/// <summary>
	/// Turns each directive line into a comment and queues it, with the warnings raised for it, in
	/// preprocessorLines. handled is always true, so the caller drops the line. "#Const" is
	/// rewritten as "#define" and counts as comment-only.
	/// </summary>
	private static void ConvertPreprocessorLine(ref string line, ref ConversionState state, List<string> lines, int lineIndex, Stack<ConversionState> conditionalStates, List<string> preprocessorLines, out bool handled)
	{
		handled = false;

		bool commentOnly;

		if (line.TrimStart().StartsWith("#Const "))
		{
			line = line.Replace("#Const ", "#define ");
			commentOnly = true;
		}
		else if (line.TrimStart().StartsWith("#define "))
		{
			commentOnly = false;

			// With macro expansion on, a macro listed in MacroIssues gets a warning only when it
			// sits in a conditional. A macro with a body gets an in-line replacement note. A bare
			// "#define NAME" is comment-only.
			if (Settings.ExpandMacros)
			{
				int definePosition = line.IndexOf("#define ");
				string definition = line.Substring(definePosition + "#define ".Length).Trim();
				string macroName = Constants.GetVariableNameAtStart(definition);
				if (DorbevoPointerCleanupUtility.MacroIssues.Contains(macroName))
				{
					if (conditionalStates.Count > 0)
					{
						WarningHelper.AddWarning(CommentKind.ToDo, "#define macros defined in preprocessor conditionals can only be replaced within the scope of the preprocessor conditional:");
					}
				}
				else if (definition != macroName)
				{
					WarningHelper.AddWarning(CommentKind.Note, "The following #define macro was replaced in-line:");
				}

				if (definition == macroName)
				{
					commentOnly = true;
				}
			}
		}
		else
		{
			string directive = line.TrimStart();

			if (!SettingsPreprocessorAndConstants.NetBeansExplicitPreprocessor && !directive.StartsWith("#else") && !directive.StartsWith("#elif") && !directive.StartsWith("#endif"))
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no preprocessor in Java:");
			}

			commentOnly = Statements.IsPreprocessorDirective(directive);

			DorbevoConvertUtil.UpdateConditionalState(directive, lines, lineIndex, conditionalStates, ref state);
		}

		// With the explicit-preprocessor option on, comment-only lines get "//" and the others
		// "///". Without it every directive gets "///".
		if (SettingsPreprocessorAndConstants.NetBeansExplicitPreprocessor)
		{
			if (commentOnly)
			{
				line = Constants.GetWhitespaceAtStartOfString(line) + "//" + line.TrimStart();
			}
			else
			{
				line = Constants.GetWhitespaceAtStartOfString(line) + "///" + line.TrimStart();
			}
		}
		else
		{
			line = Constants.GetWhitespaceAtStartOfString(line) + "///" + line.TrimStart();
		}

		WarningHelper.CopyPendingWarnings(preprocessorLines);
		preprocessorLines.Add(line);

		handled = true;
	}

	/// <summary>
	/// Converts a class, struct or union header and pushes its class or interface block. The
	/// value-type or union form becomes _g1765 plus _g1748. Unnamed types get counter-based names.
	/// Base types become _g1760 or _g1773 clauses, and template text is added. A class with a
	/// less-than operator gets Comparable and a compareTo method; a thrown type with no bases
	/// extends RuntimeException.
	/// </summary>
	private static void ConvertClassHeader(ref string line, ConversionState state, LineCategory kind, List<string> lines, int lineIndex, Dictionary<string, string> typeReplacements, List<string> templateParameters)
	{
		SymbolTable.EnterClassScope();

		if (kind == LineCategory.UnionHeader)
		{
			WarningHelper.AddWarning(CommentKind.ToDo, "Unions are not supported in Java:");
			WarningHelper.AddStatementQuote();
		}

		string typeKeyword;
		string className;

		LineAnalysis.AnalyzeTypeHeader(ref line, lines, lineIndex, kind, typeReplacements, ref state.Flag2, ref state.Flag1, out typeKeyword, out className, out _, out _);

		CppLineConversions.ConvertTypeHeaderModifiers(ref line, className, typeKeyword, (Statements.StartsWithAccessModifier(line)), state.TypeStack.Count, state.Text2, state.Flag1, state.Flag2);

		List<string> baseTypes = new List<string>();

		if (kind == LineCategory.ClassHeader || kind == LineCategory.StructureHeader)
		{
			DorbevoConvertUtil.ExtractBaseTypes(ref line, (kind == LineCategory.StructureHeader), baseTypes, out _);

			// The first base type is recorded as NspaceObjects.CurrentUses.
			if (baseTypes.Count > 0)
			{
				NspaceObjects.CurrentUses = baseTypes[0];
			}
		}

		bool isValueType = false;

		if (Constants.IndexOfVariant(line, _g1739._g1809 + " " + typeKeyword, 0) > -1 || kind == LineCategory.UnionHeader)
		{
			if (kind == LineCategory.UnionHeader)
			{
				Constants.ReplaceVariant(ref line, _g1739._g1808, _g1739._g1765 + " " + _g1739._g1748, false, false, true);
			}
			else
			{
				Constants.ReplaceVariant(ref line, (_g1739._g1809 + " " + typeKeyword), (_g1739._g1765 + " " + _g1739._g1748), false, false, true);

				WarningHelper.AddWarning(CommentKind.Warning, "Java does not allow user-defined value types. The behavior of this class will differ from the original:");
				WarningHelper.AddStatementQuote();
				isValueType = true;
			}

			state.Flag5 = true;

			// Unnamed value types and unions are numbered with Counter1: "AnonymousStruct", then
			// "AnonymousStruct2". Plain classes use Counter2 with "AnonymousClass".
			if (className.Length == 0)
			{
				className = "AnonymousStruct";

				Counters.Counter1++;

				if (Counters.Counter1 > 1)
				{
					className += Counters.Counter1.ToString();
				}

				WarningHelper.AddWarning(CommentKind.Note, "Classes must be named in Java, so the following class has been named " + className + ":");
				Constants.ReplaceVariant(ref line, (_g1739._g1765 + " " + _g1739._g1748), (_g1739._g1765 + " " + _g1739._g1748 + " " + className), false);

				CppLineConversions._g157(ref line);
			}
		}
		else
		{
			if (Constants.IndexOfVariant(line, _g1739._g1791 + " " + typeKeyword, 0) > -1)
			{
				Constants.ReplaceVariant(ref line, (_g1739._g1791 + " " + typeKeyword), typeKeyword, false);
			}

			if (className.Length == 0)
			{
				className = "AnonymousClass";

				Counters.Counter2++;

				if (Counters.Counter2 > 1)
				{
					className += Counters.Counter2.ToString();
				}

				WarningHelper.AddWarning(CommentKind.Note, "Classes must be named in Java, so the following class has been named " + className + ":");
				Constants.ReplaceVariant(ref line, typeKeyword, (typeKeyword + " " + className), false);

				CppLineConversions._g157(ref line);
			}

			Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1798, _g1739._g1748, false);
		}

		// The _g1740 token is moved in front of the _g1748 token. The _g1795 token is replaced by
		// _g1765 there and sets Flag5. A resulting "_g1740 _g1765" pair collapses to _g1765.
		if (Constants.IndexOfVariant(line, " " + _g1739._g1740, 0) > -1)
		{
			Constants.ReplaceVariant(ref line, " " + _g1739._g1740, "", false);
			int classPosition = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1748, 0);
			line = line.Insert(classPosition, _g1739._g1740 + " ");
		}

		if (Constants.IndexOfVariant(line, " " + _g1739._g1795, 0) > -1)
		{
			Constants.ReplaceVariant(ref line, " " + _g1739._g1795, "", false);

			int classPosition = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1748, 0);

			line = line.Insert(classPosition, _g1739._g1765 + " ");

			state.Flag5 = true;
		}

		Constants.ReplaceVariantFromLeftOperand(ref line, (_g1739._g1740 + " " + _g1739._g1765), _g1739._g1765, false, false, true);

		// Default member access is _g1787 for classes and _g1790 for structs and unions. It is
		// pushed on NameStack, and the class close pops it to restore the outer access.
		if (kind == LineCategory.ClassHeader)
		{
			state.Text2 = _g1739._g1787;
		}
		else
		{
			state.Text2 = _g1739._g1790;
		}

		state.NameStack.Push(state.Text2);

		bool isInterface = false;

		// A class with the _g1740 token, no base types, ParseTree marking it a pure interface, and
		// Flag1 or Flag2 set becomes an interface. Flag4 is set, the flags are cleared, an
		// InterfaceBlock is pushed and no TypeStack entry is made.
		if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1740, 0, false, true) > -1 && ParseTree.IsPureInterface(className) && baseTypes.Count == 0)
		{
			if (state.Flag1 || state.Flag2)
			{
				Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1740 + " ", "", false, false, true);
				Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1748, _g1739._g1776, false, false, true);

				state.Flag1 = false;
				state.Flag2 = false;

				isInterface = true;
				state.Flag4 = true;
			}
		}

		if (isInterface)
		{
			state.BlockStack.Push(new HeaderTokenizer(BlockType.InterfaceBlock, className));
		}
		else
		{
			state.BlockStack.Push(new HeaderTokenizer(BlockType.ClassBlock, className));
		}

		int interfaceCount = 0;
		if (baseTypes.Count > 0)
		{
			int baseClassCount = 0;
			foreach (string baseType in baseTypes)
			{
				if (interfaceCount > 0 || LineAnalysis.IsInterfaceName(baseType) || ParseTree.IsInterfaceType(baseType))
				{
					if (interfaceCount == 0)
					{
						line = line + " " + _g1739._g1773 + " " + baseType;
					}
					else
					{
						line = line + ", " + baseType;
					}

					interfaceCount++;
				}
				else
				{
					if (baseClassCount == 0)
					{
						line = line + " " + _g1739._g1760 + " " + baseType;
					}
					else
					{
						line = line + ", " + baseType;
					}

					baseClassCount++;
				}
			}

			if (baseClassCount > 1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "Multiple inheritance is not available in Java:");
			}
		}

		string templatePrefix = "";

		// The generic text from the template line (Text7) goes one character before the first
		// _g1760 or _g1773 clause, or at the end when there are no bases. Text7 is then cleared so
		// it is used only once.
		if (state.Text7.Length == 0)
		{
			templatePrefix = "";
		}
		else
		{
			templatePrefix = state.Text7;
			if (baseTypes.Count > 0)
			{
				int extendsPosition = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1760, 0, false, true);
				if (extendsPosition > -1)
				{
					line = line.Insert(extendsPosition - 1, state.Text7);
				}
				else
				{
					int implementsPosition = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1773, 0, false, true);
					if (implementsPosition > -1)
					{
						line = line.Insert(implementsPosition - 1, state.Text7);
					}
				}
			}
			else
			{
				line = line + state.Text7;
			}

			Constants.RemoveExtraWhitespace(ref line);

			state.Text7 = "";
		}

		// A type nested in another type gets the _g1797 token when it lacks one.
		if (state.TypeStack.Count > 0 && Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1797, 0, false, true) == -1)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1748, _g1739._g1797 + " " + _g1739._g1748, false, false, true);
		}

		if (!isInterface)
		{
			state.TypeStack.Push(new IfTokenMethodsMap(className, baseTypes, templatePrefix, isValueType));
		}

		NspaceObjects.New(className, templateParameters);

		// A type with a less-than operator implements Comparable. A compareTo method is inserted
		// into lines after its opening brace: it returns -1 when this is less, 1 when the other is
		// less, and 0 otherwise. The main loop then converts these lines like the rest of the
		// body.
		if (ParseTree.HasLessThanOperator(NspaceObjects.SpceMember))
		{
			if (interfaceCount == 0)
			{
				line = line + " " + _g1739._g1773 + " Comparable<" + className + ">";
			}
			else
			{
				line = line + ", Comparable<" + className + ">";
			}

			if (LineBlockUtilities.FindLineInBlock(lines, "{", lineIndex + 1, true, false, out int braceLine, "", false))
			{
				string memberIndent = Constants.GetWhitespaceAtStartOfString(line) + DorbevoCommonForConvertCPlusToJava.Tab;
				lines.Insert(braceLine + 1, memberIndent + "public int compareTo(" + className + " otherInstance)");
				lines.Insert(braceLine + 2, memberIndent + "{");
				lines.Insert(braceLine + 3, memberIndent + DorbevoCommonForConvertCPlusToJava.Tab + "if (lessThan(otherInstance))");
				lines.Insert(braceLine + 4, memberIndent + DorbevoCommonForConvertCPlusToJava.Tab + "{");
				lines.Insert(braceLine + 5, memberIndent + DorbevoCommonForConvertCPlusToJava.Tab + DorbevoCommonForConvertCPlusToJava.Tab + "return -1;");
				lines.Insert(braceLine + 6, memberIndent + DorbevoCommonForConvertCPlusToJava.Tab + "}");
				lines.Insert(braceLine + 7, memberIndent + DorbevoCommonForConvertCPlusToJava.Tab + "else if (otherInstance.lessThan(this))");
				lines.Insert(braceLine + 8, memberIndent + DorbevoCommonForConvertCPlusToJava.Tab + "{");
				lines.Insert(braceLine + 9, memberIndent + DorbevoCommonForConvertCPlusToJava.Tab + DorbevoCommonForConvertCPlusToJava.Tab + "return 1;");
				lines.Insert(braceLine + 10, memberIndent + DorbevoCommonForConvertCPlusToJava.Tab + "}");
				lines.Insert(braceLine + 11, "");
				lines.Insert(braceLine + 12, memberIndent + DorbevoCommonForConvertCPlusToJava.Tab + "return 0;");
				lines.Insert(braceLine + 13, memberIndent + "}");
				lines.Insert(braceLine + 14, "");
			}
		}

		if (baseTypes.Count == 0 && ParseTree.IsThrownType(NspaceObjects.SpceMember))
		{
			line = line + " " + _g1739._g1760 + " RuntimeException";
		}
	}

	/// <summary>
	/// Interface counterpart of ConvertClassHeader. It sets Flag4, adds access when none is given
	/// at top level, names an unnamed interface with Counter3, makes members default to _g1790,
	/// joins bases after one _g1760 token with commas, pushes an InterfaceBlock, and places Text7
	/// before the _g1760 clause or at the end.
	/// </summary>
	private static void ConvertInterfaceHeader(ref string line, ConversionState state, List<string> lines, int lineIndex, Dictionary<string, string> typeReplacements, List<string> templateParameters)
	{
		state.Flag4 = true;

		TypedefTable.ConvertTypedefTypeHeader(ref line, lines, lineIndex, _g1739._g1776, typeReplacements);

		if (state.TypeStack.Count == 0)
		{
			if (!Statements.StartsWithAccessModifier(line))
			{
				line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1790 + " " + line.Trim();
			}
		}
		else
		{
			CppLineConversions.EnsureAccessModifier(ref line, state.Text2, state.Flag1, state.Flag2);
		}

		Constants.ReplaceVariant(ref line, _g1739._g1776 + " " + _g1739._g1748, _g1739._g1776, false);

		Constants.ReplaceVariant(ref line, _g1739._g1776 + " " + _g1739._g1798, _g1739._g1776, false);

		string interfaceName = LineAnalysis.GetInterfaceName(line);

		if (interfaceName.Length == 0)
		{
			interfaceName = "AnonymousInterface";

			Counters.Counter3++;
			if (Counters.Counter3 > 1)
			{
				interfaceName += Counters.Counter3.ToString();
			}

			WarningHelper.AddWarning(CommentKind.Note, "Interfaces must be named in Java, so the following interface has been named " + interfaceName + ":");
			Constants.ReplaceVariant(ref line, _g1739._g1776, _g1739._g1776 + " " + interfaceName, false);
		}

		state.Text2 = _g1739._g1790;

		state.NameStack.Push(state.Text2);

		List<string> baseTypes = new List<string>();

		DorbevoConvertUtil.ExtractBaseTypes(ref line, false, baseTypes, out _);

		if (baseTypes.Count > 0)
		{
			line = line + " " + _g1739._g1760 + " ";

			bool isFirst = true;

			foreach (string baseType in baseTypes)
			{
				if (isFirst)
				{
					isFirst = false;
				}
				else
				{
					line = line + ", ";
				}

				line = line + baseType;
			}
		}

		state.BlockStack.Push(new HeaderTokenizer(BlockType.InterfaceBlock, interfaceName));

		NspaceObjects.New(interfaceName, templateParameters);

		if (state.Text7.Length > 0)
		{
			int extendsPosition = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1760, 0, false, true);
			if (extendsPosition > -1)
			{
				line = line.Insert((extendsPosition - 1), state.Text7);
			}
			else
			{
				line = line + state.Text7;
			}

			Constants.RemoveExtraWhitespace(ref line);

			state.Text7 = "";
		}
	}

	/// <summary>
	/// Handles braces and bare keyword lines (else, try, catch-all, finally, get, set, do) that
	/// ClassifyLine reports. Opening braces move the top block from header state to waiting for its
	/// closing brace. Closing braces close blocks and reset the enum, namespace, method or class
	/// state. Keyword lines push their block. handled tells RunMainPass to drop the line.
	/// </summary>
	private static void ProcessBlockLine(ref string line, ConversionState state, out bool isBraceLine, out bool handled, bool isNested, ref StringBuilder output, StringBuilder mainOutput, List<string> lines, int lineIndex, ref bool blockMayClose, bool lineFlag, Dictionary<string, int> localCounts, List<string> refParameters, List<string> loadedLibraries, List<List<string>> memberInitializers, List<string> methodLocals)
	{
		handled = false;

		DeclarationConverter.ClassifyLine(line, out isBraceLine, out bool endsStatement, out bool isTry, out bool isCatchAll, out bool isFinally, out bool isGet, out bool isSet, out bool isElse, out bool isDo, out bool isOpeningBrace, out bool isClosingBrace);

		if (!isBraceLine)
		{
			return;
		}

		if (isOpeningBrace)
		{
			HeaderTokenizer openedBlock;
			if (state.BlockStack.Count > 0)
			{
				openedBlock = state.BlockStack.Peek();
			}
			else
			{
				openedBlock = new HeaderTokenizer(BlockType.UnknownBlock);
			}

			// A namespace's opening brace is dropped. The braces of extern and except blocks are
			// kept but tracked.
			if (state.BlockStack.Count > 0 && openedBlock._Text == BlockType.NamespaceBlock)
			{
				openedBlock._CurState = ParseState.WaitingForClosingBrace;
				handled = true;
				return;
			}

			if (state.BlockStack.Count > 0)
			{
				if (openedBlock._Text == BlockType.ExternBlock || openedBlock._Text == BlockType.ExceptBlock)
				{
					openedBlock._CurState = ParseState.WaitingForClosingBrace;
					return;
				}
			}

			// A brace with no block in header state (a bare scope, or a block already past its
			// header) gets its own UnknownBlock, so that its closing brace has something to pop.
			if (state.BlockStack.Count == 0 || openedBlock._CurState != ParseState.HeaderState)
			{
				state.BlockStack.Push(new HeaderTokenizer(BlockType.UnknownBlock, ParseState.WaitingForClosingBrace));
				return;
			}

			openedBlock._CurState = ParseState.WaitingForClosingBrace;
			return;
		}

		if (isClosingBrace)
		{
			if (state.BlockStack.Count > 0)
			{
				// A lambda's closing brace is joined with the next line when that line starts with
				// ")" or "(", and the next line becomes "ignore".
				if (state.BlockStack.Peek()._Text == BlockType.LambdaBlock)
				{
					if (lineIndex + 1 < lines.Count && (lines[lineIndex + 1].TrimStart().StartsWith(")") || lines[lineIndex + 1].TrimStart().StartsWith("(")))
					{
						line = line + lines[lineIndex + 1].TrimStart();
						lines[lineIndex + 1] = "ignore";
					}
				}
				else if (state.BlockStack.Peek()._Text == BlockType.DoWhileBlock)
				{
					// A do-while body's closing brace leaves the block open; the trailing while
					// line closes it.
					return;
				}

				// Text1 carries the closed type's name to a declaration on the next line. A brace
				// whose trailing semicolon was removed (lineFlag) clears it instead.
				if (lineFlag)
				{
					state.Text1 = "";
				}
				else
				{
					switch (state.BlockStack.Peek()._Text)
					{
						case BlockType.ClassBlock:
						case BlockType.EnumBlock:
						case BlockType.InterfaceBlock:
							state.Text1 = state.BlockStack.Peek().CurrentString;
							break;
						default:
							state.Text1 = "";
							break;
					}
				}

				BlockHelper.CloseBlocks(state.BlockStack, lines, lineIndex, true, out bool blockClosed, out bool classClosed, out bool interfaceClosed, out bool methodClosed, out bool enumClosed, out bool namespaceClosed);

				if (enumClosed)
				{
					Statements.GenerateEnumMethods(output, line, state);
					state.Text8 = "";
					state.Flag13 = false;
					state.Text9 = "";
					state.Flag12 = false;
				}
				else
				{
					// Closing a namespace restores the outer namespace name and the main buffer,
					// and drops the brace.
					if (namespaceClosed)
					{
						NspaceObjects.OldType();
						state.Text6 = NspaceObjects.TopLevelClass();
						output = mainOutput;
						handled = true;
						return;
					}

					// When Flag11 is set, a _g1815 ".dispose();" line is written to the main
					// buffer before the method's closing brace, indented one tab deeper.
					if (methodClosed)
					{
						if (state.Flag11)
						{
							mainOutput.Append(Constants.NewLineString + Constants.GetWhitespaceAtStartOfString(line) + DorbevoCommonForConvertCPlusToJava.Tab + _g1739._g1815 + ".dispose();");
						}
						ResetMethodState(state, lines, lineIndex, memberInitializers, methodLocals, localCounts, refParameters);
					}
				}

				if (blockClosed)
				{
					// Closing a class or interface pops its default access and restores the outer
					// one; with no outer type Text2 becomes empty.
					if (classClosed || interfaceClosed)
					{
						if (state.NameStack.Count > 0)
						{
							state.NameStack.Pop();
							if (state.NameStack.Count > 0)
							{
								state.Text2 = state.NameStack.Peek();
							}
							else
							{
								state.Text2 = "";
							}
						}
					}

					if (interfaceClosed)
					{
						state.Flag4 = false;
						NspaceObjects.Old();
					}
					else if (classClosed)
					{
						BlockHelper.Cleanup();
						state.Flag1 = false;
						state.Flag2 = false;
						state.Flag5 = false;
						loadedLibraries.Clear();
						NspaceObjects.Old();

						// Types marked with checked exceptions get a clone method before their
						// closing brace. The class scope is then exited with the type's method
						// data and the type is popped.
						if (state.TypeStack.Count > 0)
						{
							if (state.CurrentType.HasCheckedExceptions)
							{
								Statements.AppendCloneMethod(state.CurrentTypeName, output, Constants.GetWhitespaceAtStartOfString(line));
							}
							SymbolTable.ExitClassScope(state.TypeStack.Peek().CcsMethodData);
							state.TypeStack.Pop();
						}

						ResetMethodState(state, lines, lineIndex, memberInitializers, methodLocals, localCounts, refParameters);
					}
				}
				else
				{
					// When CloseBlocks reports nothing closed, pending warnings are written,
					// locals deeper than the remaining stack are removed, and the brace is not
					// output.
					if (!isNested)
					{
						WarningHelper.AppendPendingWarnings(output);
					}
					SymbolTable.RemoveLocalVariablesFromDepth(state.BlockStack.Count + 1);
					handled = true;
					return;
				}
			}

			SymbolTable.RemoveLocalVariablesFromDepth(state.BlockStack.Count + 1);
			return;
		}

		// Keyword lines also count as the statement a header block waits for. When the line ends a
		// statement, a braceless block may close after it.
		if (state.BlockStack.Count > 0)
		{
			HeaderTokenizer currentBlock = state.BlockStack.Peek();
			if (currentBlock._CurState == ParseState.HeaderState)
			{
				currentBlock._CurState = ParseState.WaitingForStatement;
			}

			if (endsStatement && currentBlock._CurState == ParseState.WaitingForStatement)
			{
				blockMayClose = true;
			}
		}

		if (isElse)
		{
			state.Flag3 = true;
			state.BlockStack.Push(new HeaderTokenizer(BlockType.ElseBlock));
			return;
		}

		if (isTry)
		{
			state.Flag3 = true;
			state.BlockStack.Push(new HeaderTokenizer(BlockType.TryBlock));
			return;
		}

		// A bare catch-all gets a java.lang.Exception parameter appended so it forms a valid catch
		// clause.
		if (isCatchAll)
		{
			state.BlockStack.Push(new HeaderTokenizer(BlockType.CatchBlock));
			line = line + " (java.lang.Exception e)";
			return;
		}

		if (isFinally)
		{
			state.BlockStack.Push(new HeaderTokenizer(BlockType.FinallyBlock));
			return;
		}

		if (isGet)
		{
			state.Flag3 = true;
			state.BlockStack.Push(new HeaderTokenizer(BlockType.GetBlock));
			return;
		}

		if (isSet)
		{
			state.Flag3 = true;
			state.BlockStack.Push(new HeaderTokenizer(BlockType.SetBlock));
			return;
		}

		if (isDo)
		{
			state.Flag3 = true;
			state.BlockStack.Push(new HeaderTokenizer(BlockType.DoWhileBlock));
		}
	}

	/// <summary>
	/// Orphaned method bodies keyed by class name, shared across calls. RunFinalPass fills it.
	/// AppendOrphanClasses empties it for complete files, and ConvertCode clears it after partial
	/// conversions.
	/// </summary>
	private static Dictionary<string, List<NamedStringList>> orphanMethods = new Dictionary<string, List<NamedStringList>>();
}
