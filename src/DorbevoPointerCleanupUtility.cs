/*
 * Normalizes C++ source text line by line in two passes before it is converted to C#, VB or Java.
 * Cleanup walks the lines with an index that it rewinds or advances as it inserts lines, joins
 * them, splits them and marks them "ignore". Along the way it handles preprocessor directives and
 * records macros, typedefs and #define constants in the static tables. CleanupPassTwo then applies
 * the typedefs and runs a fixed chain of per-line rewrites. ClearState creates the tables, while
 * Cleanup resets only the macros, macro issues, declspec properties and StdArrayType. StdArrayType
 * is set in Cleanup and read in CleanupPassTwo, which fills DeclspecProperties for
 * ConvertDeclspecProperties, so the calls must run in that order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.IO;
using CPlusPlusToJavaConverter;
using JavaConverter;
using cpptojavaport;

/// <summary>
/// Every member is static, so one conversion at a time owns the tables below; two conversions
/// running together would share the same macros, typedefs and constants.
/// </summary>
static class DorbevoPointerCleanupUtility
{
        /// <summary>
        /// Line-comment prefix. It is tested to recognise whole-line comments and prepended to
        /// lines that must become comments, such as inactive branches in HandleSimpleMacro and the
        /// line after a comment that ends in a backslash.
        /// </summary>
        const string WebURL = "//";
	/// <summary>
	/// Written in place of a global-scope "::" when CleanupPassTwo targets C#.
	/// </summary>
	internal const string DorbevoTempGlobalStr = "DorbevoTempGlobal";
	/// <summary>
	/// FindStatementSplit inserts this directly before a '{' that IsBlockBrace reports as an
	/// initializer needing a marker. ConvertBraceInitializers later wraps the braced list that
	/// follows it in parentheses and deletes the marker.
	/// </summary>
	const string DorbevoBraceInitializerStr = "DorbevoBraceInitializer";
	/// <summary>
	/// Stripped from every line as the last rewrite in CleanupPassTwo.
	/// </summary>
	internal const string DorbevoTempImmunityStr = "DorbevoTempImmunity";
	/// <summary>
	/// First character of the fractured-initializer markers below, so
	/// TaskBraceFracturesSubstitutions can pass over lines lacking it with a single IndexOf.
	/// </summary>
	internal const char DorbevoInitializerSuffix = '$';
	internal const string DorbevoFracturedBraceInitializerStart1 = "$DorbevoFracturedBraceInitializerStart };";
	/// <summary>
	/// Cleanup does not run FindStatementSplit on a line that carries this marker.
	/// TaskBraceFracturesSubstitutions strips it from the line start together with the trailing
	/// ';'.
	/// </summary>
	internal const string DorbevoFracturedBraceInitializerStart2 = "$DorbevoFracturedBraceInitializerBody = ";
	/// <summary>
	/// Recognised as a whole line only when it follows the comment prefix; that line is turned back
	/// into "};".
	/// </summary>
	internal const string DorbevoFracturedBraceInitializerEnd = "$DorbevoFracturedBraceInitializerClose";
	const string DorbevoTempVerbatimOpenTag = "DorbevoTempVerbatimOpenTag";
	const string DorbevoTempVerbatimCloseTag = "DorbevoTempVerbatimCloseTag";
	const string DorbevoTempVerbatimDoubleQuote = "DorbevoTempVerbatimDoubleQuote";
	const string DorbevoTempVerbatimBackslash = "DorbevoTempVerbatimBackslash";
	/// <summary>
	/// Placed between the pieces of a raw string literal that spans several lines.
	/// AdjustSimpleRawStringLit finally replaces it with a concatenation of a CR LF string literal,
	/// so the joined literal keeps its line breaks.
	/// </summary>
	const string DorbevoTempVerbatimStringLiteralLineJoin = "DorbevoTempVerbatimStringLiteralLineJoin";
	/// <summary>
	/// Method name mapped to the owner pairs recorded by AddDangerousMethod and read through
	/// DangerousMethods. ClearState replaces it, and Cleanup leaves it alone.
	/// </summary>
	private static Dictionary<string, List<MemberOwner>> CastyMethods;
	/// <summary>
	/// Typedefs recorded in Cleanup and applied in both passes, with scopes pushed and popped in
	/// step with #if nesting.
	/// </summary>
	private static TypedefTable Typedefs;
	/// <summary>
	/// Names of typedefs that are global or were declared inside an #if block. Each name is added
	/// once and is passed to every typedef replacement.
	/// </summary>
	private static List<string> KnownTypedefs;
	/// <summary>
	/// Value and function macros registered from #define lines. Cleanup expands them on each code
	/// line and replaces the table at the start of every call.
	/// </summary>
	private static MacroTable Macros;
	/// <summary>
	/// Typed declarations for #define constants, keyed by macro name. ReplaceStandaloneStrings
	/// applies them after macro expansion unless that expansion reports skipConstants.
	/// </summary>
	private static AliasAdmin Constants;
	/// <summary>
	/// Problems reported while registering or expanding macros. Each Cleanup call creates a fresh
	/// list, which is exposed through MacroIssues.
	/// </summary>
	private static List<string> MacroIssueList;
	/// <summary>
	/// Property names with their get and put method names, taken from declspec attributes in
	/// CleanupPassTwo and consumed by ConvertDeclspecProperties. Cleanup empties it.
	/// </summary>
	private static List<PropertyAccessors> DeclspecProperties;
	private enum CPlusPlusVersion
	{
		Undetermined,
		CPlus11,
		CPlusCLI
	}
	/// <summary>
	/// Array flavour seen in the source. Each Cleanup resets it to Undetermined and DetectArrayType
	/// sets it at most once. In CleanupPassTwo, CPlusCLI turns on the array&lt;...&gt; rewrites;
	/// any other value leaves only a warning.
	/// </summary>
	private static CPlusPlusVersion StdArrayType = CPlusPlusVersion.Undetermined;
	/// <summary>
	/// Characters that get a separating space when they directly follow the _g1739._g1785 token in
	/// CleanupPassTwo.
	/// </summary>
	private static readonly char[] CastyTest = new char [] { '&', '|', '!', '~', '(', '[', ',', '%', '^', '+', '-', '*', '/', '=', '<', '>' };
	/// <summary>
	/// Finding any of these in a code line makes DetectArrayType choose CPlusCLI.
	/// </summary>
	private static readonly List<string> boilerplates_CPlusCLI = new List<string>() { "gcnew", "cli::array", "System::", "ref class", "ref struct", "value class", "value struct", "interface class" };
	/// <summary>
	/// The qualified spellings come before the bare one. Each qualified form is therefore rewritten
	/// whole before the bare name is searched for.
	/// </summary>
	private static string[] BoostSharedPtrs = new string[] { "boost::shared_ptr", "std::shared_ptr", "shared_ptr" };
	private static string[] BoostMakeSharePtrs = new string[] { "boost::make_shared", "std::make_shared", "make_shared" };
	/// <summary>
	/// Characters that FindStatementSplit stops at while looking for the end of a statement. Quotes
	/// start literals to skip, ';' and braces can split the line, and '[' and '(' start groups to
	/// skip.
	/// </summary>
	private static char[] StatementDelimiters = new char[] { '"', '\'', ';', '}', '{', '[', '(' };

	/// <summary>
	/// KnownTypedefs is created only by ClearState, so ClearState must run before this is called.
	/// </summary>
	internal static bool IsKnownTypedef(string identifier)
	{
		return KnownTypedefs.Contains(identifier);
	}
	/// <summary>
	/// Exposes the dictionary inside the Constants table, keyed by macro name.
	/// </summary>
	internal static Dictionary<string, List<Replacement>> MacroConstants
	{
		get
		{
			return Constants.Dict;
		}
	}
	/// <summary>
	/// Reports the flag set by SetDidCastToBestEffortVarArgMethods. ClearState clears it; Cleanup
	/// does not.
	/// </summary>
	internal static bool DidCastToBestEffortVarArgMethods
	{
		get
		{
			return FoundCast;
		}
	}

	internal static void SetDidCastToBestEffortVarArgMethods()
	{
		FoundCast = true;
	}

	private static bool FoundCast = false;

	internal static List<string> MacroIssues
	{
		get
		{
			return MacroIssueList;
		}
	}
	internal static Dictionary<string, List<MemberOwner>> DangerousMethods
	{
		get
		{
			return CastyMethods;
		}
	}
	/// <summary>
	/// Records that methodName links ifYouChange to thenAlsoChange, keeping each pair only once per
	/// method name. For example, adding (A, "Run", B) twice leaves one entry under "Run", while (A,
	/// "Run", C) adds a second one. A method name seen for the first time gets an empty list before
	/// the add.
	/// </summary>
	internal static void AddDangerousMethod(string ifYouChange, string methodName, string thenAlsoChange)
	{
		bool skip = false;
		if (CastyMethods.ContainsKey(methodName))
		{
			foreach (MemberOwner change in CastyMethods[methodName])
			{
				if ((change.OwnerName == ifYouChange) && (change.OuterName == thenAlsoChange))
				{
					skip = true;
					break;
				}
			}
		}
		else
		{
			CastyMethods.Add(methodName, new List<MemberOwner>());
		}
		if (!skip)
		{
			CastyMethods[methodName].Add(new MemberOwner(ifYouChange, thenAlsoChange));
		}
	}


	/// <summary>
	/// Updates the nesting counters for a line that is only a brace; any line starting with a
	/// closing brace counts as a close. Both stack tops move on every brace. For namespace N {
	/// class C { } } the counters go N=1, then C=1 and N=2, then C=0 (C popped) and N=1, then N=0
	/// (N popped).
	/// </summary>
	private static void RemoveEmpty(string input, Stack<Blocks> namespaces, Stack<Blocks> classStructUnions)
	{
		string internalInput = input.Trim();
		if (internalInput == "{")
		{
			if (classStructUnions.Count > 0)
			{
				classStructUnions.Peek().TimesOpened += 1;
			}
			if (namespaces.Count > 0)
			{
				namespaces.Peek().TimesOpened += 1;
			}
		}
		else if (LineBlockUtilities.StartsWithClosingBrace(internalInput))
		{
			if (classStructUnions.Count > 0)
			{
				classStructUnions.Peek().TimesOpened -= 1;
				if (classStructUnions.Peek().TimesOpened == 0)
				{
					classStructUnions.Pop();
				}
			}
			if (namespaces.Count > 0)
			{
				namespaces.Peek().TimesOpened -= 1;
				if (namespaces.Peek().TimesOpened == 0)
				{
					namespaces.Pop();
				}
			}
		}
	}

	/// <summary>
	/// Creates fresh macro, typedef and constant tables and clears the cast flag and
	/// dangerous-method map. Cleanup uses Typedefs, KnownTypedefs and Constants without creating
	/// them, so this must run first.
	/// </summary>
	internal static void ClearState()
	{
		Typedefs = new TypedefTable();
		KnownTypedefs = new List<string>();
		Macros = new MacroTable();
		MacroIssueList = new List<string>();
		Constants = new AliasAdmin();
		FoundCast = false;
		CastyMethods = new Dictionary<string, List<MemberOwner>>();
        }
	/// <summary>
	/// Pass one. It returns the normalized text, or an empty string when ProcessInclude reports
	/// filesProcessed or the line allowance check fails. realCode is set by a type or namespace
	/// header outside process-only sections, and by any line reaching the typedef step while
	/// openPath is non-empty or when that line is an #include.
	/// </summary>
	internal static string Cleanup(string s, out int linesConvertedToCs, bool showMessages, bool dorbevoProcessOnly, string openPath, string writeHeadersTo, out bool filesProcessed, ref bool realCode)
	{
		// Per-call reset: macros and macro issues start empty, while typedefs and constants from
		// earlier calls are kept.
		SettingsLanguagesAndKeywords.ShowMessages = showMessages;
		SourceFiles.SetSourcePath(openPath);
		Macros = new MacroTable();
		MacroIssueList = new List<string>();

		// In diagnostics mode each raw line is passed to RetainExpressions with this path. The
		// file is deleted when the pass completes without an early return.
		const string extraDebuggingFileName = "CleanupPassOne.txt";
		string debuggingPath = "";
		if (ConversionOptions.DiagnosticsMode)
		{
			debuggingPath = Application.ExecutablePath + " " + extraDebuggingFileName;
		}

		StdArrayType = CPlusPlusVersion.Undetermined;
		filesProcessed = false;
		linesConvertedToCs = 0;
		// Depth of nested #if blocks; macro and typedef scopes are pushed and popped in step with
		// it.
		int curly = 0;
		DeclspecProperties = new List<PropertyAccessors>();

		// Names defined so far, used only when PreprocessPrecode is on. IsConditionTrue reads the
		// keys, #undef removes them, and the values are always null.
		Dictionary<string, string> boilerPlateDefines = new Dictionary<string, string>();

		string headerFile = SettingsPreprocessorAndConstants.NetBeansGlobalDefinesFile;

		// Prepending an #include of the configured global defines file makes its macros known
		// before any source line is processed.
		if ((headerFile.Length > 0) && File.Exists(headerFile))
		{
			s = "#include \"" + headerFile + "\"" + global::Constants.NewLineString + global::Constants.NewLineString + s;
		}

		List<string> lines = new List<string>();
		lines.AddRange(global::Constants.SplitLines(s));
		// Line adjustments and the merging of backslash-continued directives happen before the
		// main loop. Continued #define lines therefore arrive already merged, with the consumed
		// lines marked "ignore".
		LineBlockUtilities.AdjustLines(lines);
		LineContinuationEscapeToMultiline(lines);
		CppLineConversions.ConvertBlockCommentsInLines(lines);

		StringBuilder sb = new StringBuilder();

		string line = "";
		string trail = "";
		string pendingTrail = "";

		// i starts before the first line and is incremented at the top of each iteration. A branch
		// that does i-- and continue therefore processes the same index again.
		int i = -1;
		int j;
		int k;
		int linesTrivial = 0;
		int braceLines = 0;

		// Indentation of each '{' line seen by FindStatementSplit. A split-off remainder that
		// starts with '}' takes the indentation on top, so it lines up with its opening brace.
		Stack<string> open = new Stack<string>();
		// Join state for a statement that continues on the next line. memberPartialBuild holds the
		// text so far, and joinWithoutSpace means the break fell inside a literal.
		// memberLinesFromSplit collects comment lines met while joining and is emitted after the
		// joined statement.
		bool memberLineExtension = false;
		bool joinWithoutSpace = false;
		string memberPartialBuild = "";
		List<string> memberLinesFromSplit = new List<string>();
		bool insideDorbevoProcessOnlySection = false;
		bool onDorbevoProcessOnlyEnd = false;
		int dorbevoProcessOnlyLines = 0;
		// Passed to ProcessInclude, and popped when a header-end or process-only-end marker line
		// is reached.
		Stack<FileInfo> fileStack = new Stack<FileInfo>();
		// True from an enum header followed by a block until a line that is only "}" or "};".
		// While it is set, FindStatementSplit treats commas as item separators.
		bool insideBraceList = false;
		// Number of remainders inserted as following lines that have not been processed yet. Such
		// lines skip the one-time normalizations the whole line already received.
		int pendingSplits = 0;

		Stack<Blocks> namespaces = new Stack<Blocks>();
		Stack<Blocks> classStructUnions = new Stack<Blocks>();

		while (i < lines.Count - 1)
		{
			// Starts a fresh warning context per line, so warnings attach to the statement being
			// processed.
			WarningHelper.BeginStatement();

			try
			{
				i++;
				j = i;

				// Lines marked "ignore" by earlier steps produce no output at all.
				if (lines[i] == "ignore")
				{
					continue;
				}

				line = lines[i].TrimEnd('\r');

				// A doubled trailing semicolon loses one, unless the last character sits inside a
				// char or string literal; "x = 1;;" becomes "x = 1;".
				if (line.EndsWith(";;", StringComparison.Ordinal) && (!global::Constants.CharIsWithinCharOrQuotes(line, line.Length - 1)))
				{
					line = line.Substring(0, line.Length - 1);
				}

				// A carriage return left inside the line splits it: the rest is inserted as the
				// next line, with j following the insert.
				k = line.IndexOf('\r');

				if (k > -1)
				{
					j++;
					lines.Insert(j, line.Substring(k + 1));
					line = line.Substring(0, k);
				}

				if (ConversionOptions.DiagnosticsMode)
				{
					Utilities.RetainExpressions(debuggingPath, line);
				}

				DorbevoCommonForConvertCPlusToJava.ReplaceIrregularQuoteMarks(ref line);

				bool onSplitRemainder;
				// A line that is the remainder of an earlier split consumes one pending count and
				// is flagged so the one-time steps below are skipped.
				if (pendingSplits > 0)
				{
					pendingSplits--;
					onSplitRemainder = true;
				}
				else
				{
					onSplitRemainder = false;
				}

				// Tabs become the configured Tab text. On comment lines only the leading
				// indentation changes, so tabs in the comment text stay. While joinWithoutSpace is
				// set, the line continues a literal and its tabs are left alone.
				if (line.TrimStart(new char[0]).StartsWith(WebURL, StringComparison.Ordinal))
				{
					if (line.IndexOf("\t") > -1)
					{
						int temp = line.Length - line.TrimStart(new char[0]).Length;

						line = line.Substring(0, temp).Replace("\t", DorbevoCommonForConvertCPlusToJava.Tab) + line.Substring(temp);
					}
				}
				else if (!joinWithoutSpace)
				{
					global::Constants.ReplaceVariant(ref line, "\t", DorbevoCommonForConvertCPlusToJava.Tab, true);
				}

				trail = "";
				onDorbevoProcessOnlyEnd = false;

				// Marker lines: the start marker opens a process-only section, and the end marker
				// closes it after this line is emitted. The header-end marker pops the include
				// stack and produces no output.
				if (line.EndsWith("Dorbevo Process Only Start", StringComparison.Ordinal))
				{
					insideDorbevoProcessOnlySection = true;
				}
				else if (line.EndsWith("Dorbevo Process Only End", StringComparison.Ordinal))
				{
					onDorbevoProcessOnlyEnd = true;

					if (fileStack.Count > 0)
					{
						fileStack.Pop();
					}
				}
				else if (line.EndsWith("Dorbevo Header File End", StringComparison.Ordinal))
				{
					if (fileStack.Count > 0)
					{
						fileStack.Pop();
					}

					continue;
				}

				// Every line inside a process-only section, including both markers, is counted so
				// it can be left out of the converted-line total.
				if (insideDorbevoProcessOnlySection)
				{
					dorbevoProcessOnlyLines++;
				}

				bool appendNow = false;

				// Whole-line comments are emitted with only the adjustments below.
				if (line.TrimStart(new char[0]).StartsWith(WebURL, StringComparison.Ordinal))
				{
					// A trailing backslash continues a line comment onto the next line. The
					// backslash is removed and the next line becomes a comment too, unless it
					// already is one.
					if (line.TrimEnd(new char[0]).EndsWith("\\", StringComparison.Ordinal))
					{
						line = line.TrimEnd(new char[] { '\\', ' ' });

						if ((i + 1 < lines.Count) && (!lines[i + 1].StartsWith(WebURL, StringComparison.Ordinal)))
						{
							lines[i + 1] = WebURL + lines[i + 1];
						}
					}

					// A commented-out directive gains a slash, giving "///#", the same form
					// HandleSimpleMacro uses for directives it comments out.
					if (line.TrimStart(new char[0]).StartsWith("//#", StringComparison.Ordinal))
					{
						line = global::Constants.GetWhitespaceAtStartOfString(line) + "/" + line.TrimStart(new char[0]);
					}

					// While a statement is being joined, comment lines are held back and appended
					// after the joined statement, with the continue-after-comment tag removed.
					if (memberLineExtension)
					{
						memberLinesFromSplit.Add(line.Replace("//Dorbevo continue code after comment", ""));
						continue;
					}

					appendNow = true;
				}

				if (!appendNow)
				{
					WarningHelper.StatementQuote = line;

					// The trailing comment goes into trail so the code rewrites do not touch it;
					// it is appended again after the emitted line.
					DorbevoCommonForConvertCPlusToJava.ExtractComment(ref line, out trail);

					// A comment deferred from an earlier part of a joined statement is merged in.
					// With trail "b" and pendingTrail "a" the comment becomes "b - a".
					if (pendingTrail.Length > 0)
					{
						if (trail.Length == 0)
						{
							trail = pendingTrail;
						}
						else
						{
							trail = trail + " - " + pendingTrail;
						}

						pendingTrail = "";
					}

					// One-time normalizations run only on lines taken from the source, not on
					// split remainders.
					if (!onSplitRemainder)
					{
						// May pull in following lines, marking them "ignore", when a raw string
						// literal spans them.
						AdjustSimpleRawStringLit(ref line, lines, i);

						// Completing a join: blank lines are skipped without ending it. The
						// current line is appended to memberPartialBuild directly when the break
						// fell inside a literal, and after one space otherwise.
						if (memberLineExtension)
						{
							if (line.Trim().Length == 0)
							{
								continue;
							}

							if (joinWithoutSpace)
							{
								line = memberPartialBuild + line;
							}
							else
							{
								// An #include met during a join is processed at once. Its line is
								// marked "ignore" and the index stepped back, while
								// memberLineExtension stays set so the join continues with the
								// next code line.
								if (line.TrimStart(new char[0]).StartsWith("#include", StringComparison.Ordinal))
								{
									ConditionalCompilation.ProcessInclude(ref line, lines, i, openPath, writeHeadersTo, insideDorbevoProcessOnlySection, fileStack, out filesProcessed, true);

									if (filesProcessed)
									{
										return "";
									}

									lines[i] = "ignore";
									i--;
									continue;
								}

								line = memberPartialBuild + " " + line.Trim();
							}

							memberLineExtension = false;
							memberPartialBuild = "";
							joinWithoutSpace = false;

							WarningHelper.StatementQuote = line;
						}

						// Removes each __attribute__((...)) group through the ')' matching its
						// first '('. An occurrence not followed by "((" stays, and the search
						// moves on by one character. The break ends the loop when a removal leaves
						// the next search start at or past the end of the line.
						int attributeIndex = -1;
						while ((attributeIndex = global::Constants.IndexOfVariantFromLeftOperand(line, "__attribute__", attributeIndex + 1, false, true)) > -1)
						{
							if (line.Substring(attributeIndex + "__attribute__".Length).TrimStart(new char[0]).StartsWith("(("))
							{
								int parenIndex = line.IndexOf('(', attributeIndex);
								int closeIndex = global::Constants.GetPositionCloseSymbol(line, parenIndex, BracketType.Round);
								if (closeIndex > -1)
								{
									line = line.Remove(attributeIndex, 1 + closeIndex - attributeIndex);
									if (attributeIndex + 1 > line.Length - 1)
									{
										break;
									}
								}
							}
						}

						// Closes the gap between the _g1739.Delete and _g1739._g1751 tokens and a
						// following '[', so later matching sees one spelling.
						global::Constants.ReplaceVariantFromLeftOperand(ref line, _g1739.Delete + " [", _g1739.Delete + "[", false, false, true);
						global::Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1751 + " [", _g1739._g1751 + "[", false, false, true);

						// A lone "{;" becomes "{", so it is treated as a bare brace line further
						// down.
						if (line.Trim() == "{;")
						{
							line = global::Constants.GetWhitespaceAtStartOfString(line) + "{";
						}

						// Normalizes "} ;" to "};" before the bare-brace checks.
						line = line.Replace("} ;", "};");
						global::Constants.RemoveExtraWhitespace(ref line);
					}

					// Blank lines and lines made only of NUL characters count as trivial; NUL-only
					// lines are emptied.
					if (line.Trim().Length == 0)
					{
						linesTrivial++;
					}
					else if (line.Trim().Trim(new char[] { '\0' }).Length == 0)
					{
						line = "";
						linesTrivial++;
					}
					else
					{
						// A #define that follows other text on the same line is moved onto its own
						// line after this one, keeping the indentation. Taking the last one first
						// keeps source order: "int x; #define A 1 #define B 2" leaves "int x;"
						// here, followed by "#define A 1" and then "#define B 2".
						while (global::Constants.LastIndexOfVariant(line.TrimStart(new char[0]), "#define", line.Length - 1, true, true) > 0)
						{
							int defineIndex = global::Constants.LastIndexOfVariant(line, "#define", line.Length - 1, true, true);
							lines.Insert(i + 1, global::Constants.GetWhitespaceAtStartOfString(line) + line.Substring(defineIndex).Trim());
							line = line.Substring(0, defineIndex).TrimEnd(new char[0]);
							WarningHelper.StatementQuote = line;
						}

						bool isDirective = false;

						if (line.TrimStart(new char[0]).StartsWith("#", StringComparison.Ordinal))
						{
							// _DEBUG is renamed to DEBUG in directives.
							global::Constants.ReplaceVariantFromLeftOperand(ref line, "_DEBUG", "DEBUG", true, false, true);

							bool platformHandled;
							// When tokens are configured in OmitInactiveTokens, DealWithSquiggles
							// may remove a conditional section. If it reports the line as handled,
							// nothing is emitted for it.
							DealWithSquiggles(line, lines, i, out platformHandled);
							if (platformHandled)
							{
								continue;
							}

							if (LineBlockUtilities.KeepDefinedSymbolSection(line, lines, i))
							{
								continue;
							}

							string str;

							// Include-guard detection: str gets the guarded name from "#ifndef X"
							// or from "#if !defined(X)", with spaces removed before matching.
							if (line.TrimStart(new char[0]).StartsWith("#ifndef ", StringComparison.Ordinal))
							{
								str = line.TrimStart(new char[0]).Substring("#ifndef ".Length).Trim();
							}
							else if (line.TrimStart(new char[0]).Replace(" ", "").StartsWith("#if!defined(", StringComparison.Ordinal))
							{
								string strTemp = line.TrimStart(new char[0]).Replace(" ", "").Substring("#if!defined(".Length);

								str = strTemp.TrimEnd(new char[] { ')' }).Trim();
							}
							else
							{
								str = "";
							}

							// If the next code line is "#define X" or "#define X value" and a
							// matching #endif exists, the #ifndef, the #define and the #endif are
							// all marked "ignore". The guarded body is then processed without
							// them.
							if (str.Length > 0)
							{
								int lenNext = DorbevoCommonForConvertCPlusToJava.NextCodeLineIndex(lines, i + 1);
								if (lenNext > -1)
								{
									string strsubsequent = lines[lenNext].Trim();
									if (strsubsequent.StartsWith("#define", StringComparison.Ordinal))
									{
										global::Constants.RemoveExtraWhitespace(ref strsubsequent);

										bool isNormalDefine = strsubsequent == ("#define " + str);
										bool isValidatedABinding = strsubsequent.StartsWith("#define " + str + " ", StringComparison.Ordinal);
										if (isNormalDefine || isValidatedABinding)
										{
											int closeEndifSubsequentLine = LineBlockUtilities.FindMatchingEndif(lines, i);
											if (closeEndifSubsequentLine > -1)
											{
												bool skipBypass = false;

												// A valued define with nothing between it and the
												// #endif, such as "#ifndef MAX / #define MAX 10 /
												// #endif", is kept. Its #define then reaches
												// ConvertDefineDirective like any other.
												if (isValidatedABinding)
												{
													int endDef = DorbevoCommonForConvertCPlusToJava.NextCodeLineIndex(lines, lenNext + 1);
													if (endDef == closeEndifSubsequentLine)
													{
														skipBypass = true;
													}
												}

												if (!skipBypass)
												{
													lines[closeEndifSubsequentLine] = "ignore";
													lines[i] = "ignore";
													lines[lenNext] = "ignore";

													continue;
												}
											}
										}
									}
								}
							}

							// A directive ending in a backslash starts a join; the backslash and
							// trailing spaces are dropped from the text kept so far.
							if (line.TrimEnd(new char[0]).EndsWith("\\", StringComparison.Ordinal))
							{
								memberLineExtension = true;
								memberPartialBuild = line.TrimEnd(new char[] { '\\', ' ' });
								continue;
							}

							if (line.Trim() == "#pragma once")
							{
								continue;
							}

							global::Constants.RemoveExtraWhitespace(ref line);

							// Macros and constants are expanded in the #include line before
							// ProcessInclude sees it. When ProcessInclude sets filesProcessed, the
							// whole pass stops and returns an empty string.
							if (line.TrimStart(new char[0]).StartsWith("#include", StringComparison.Ordinal))
							{
								bool expanded;
								List<string> expandedNames;
								bool skipConstants;
								Macros.ReplaceMacros(ref line, true, out expanded, out expandedNames, out skipConstants, MacroIssueList, false);
								if (!skipConstants)
								{
									Constants.ReplaceStandaloneStrings(ref line);
								}

								ConditionalCompilation.ProcessInclude(ref line, lines, i, openPath, writeHeadersTo, insideDorbevoProcessOnlySection, fileStack, out filesProcessed, false);

								if (filesProcessed)
								{
									return "";
								}
							}
							else
							{
								// An "#if 0" or "#elif 0" branch is commented out in the line
								// list; the directive itself continues through the steps below.
								if ((line.Trim() == "#if 0") || (line.Trim() == "#elif 0"))
								{
									DorbevoConvertUtil.CommentOutConditionalBranch(lines, i);
								}

								// With PreprocessPrecode, HandleSimpleMacro evaluates the
								// condition against boilerPlateDefines and comments out or marks
								// the lines of inactive branches ahead. The directive line is then
								// emitted in whatever form HandleSimpleMacro returns.
								if (SettingsPreprocessorAndConstants.PreprocessPrecode && line.TrimStart(new char[0]).StartsWith("#if"))
								{
									HandleSimpleMacro(ref line, lines, i, boilerPlateDefines);
									appendNow = true;
								}
								else
								{
									if (line.TrimStart(new char[0]).StartsWith("#if", StringComparison.Ordinal))
									{
										// Otherwise a statement that continues across the
										// conditional is moved into its branches, with
										// FindStatementSplit passed in to judge where statements
										// end.
										LineBlockUtilities.MoveContinuationIntoConditionalBranches(lines, i, new StabilizeLineMethod(FindStatementSplit));
									}

									// #error lines, and directives the conversion turned into
									// comments, are emitted as they stand.
									DeclarationConverter.ConvertPreprocessorLine(ref line);

									if (line.TrimStart(new char[0]).StartsWith("#error") || line.TrimStart(new char[0]).StartsWith(WebURL))
									{
										appendNow = true;
									}
								}
							}

							if (!appendNow)
							{
								// A line marked "ignore" here is dropped and a line now starting
								// with the comment prefix is emitted. Any other directive goes on
								// to the scope and #define handling below.
								if (line == "ignore")
								{
									continue;
								}

								if (line.TrimStart(new char[0]).StartsWith(WebURL, StringComparison.Ordinal))
								{
									appendNow = true;
								}
								else
								{
									isDirective = true;
								}
							}
						}

						// Code lines only: managed-extension rewrites, then statement splitting
						// and joining.
						if (!appendNow && !isDirective)
						{
							ConvertManagedExtensions(ref line);
							// Removes the space between each of three _g1739 tokens and a
							// following ':'.
							global::Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1790 + " :", _g1739._g1790 + ":", false);
							global::Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1787 + " :", _g1739._g1787 + ":", false);
							global::Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1789 + " :", _g1739._g1789 + ":", false);

							// nextLine is the next code line with directives skipped and its
							// comment removed; FindStatementSplit uses it as lookahead.
							string nextLine = "";
							int nextLineIndex = DorbevoCommonForConvertCPlusToJava.NextCodeLineIndexSkippingDirectives(lines, i + 1, true);
							if (nextLineIndex > -1)
							{
								nextLine = lines[nextLineIndex].Trim();
								string nextComment;
								DorbevoCommonForConvertCPlusToJava.ExtractComment(ref nextLine, out nextComment);
							}

							bool incomplete = false;
							int splitIndex = -1;
							int openBraceIndex = -1;

							// Lines that hold the fractured-initializer body marker are not split;
							// every other line goes through FindStatementSplit.
							if (line.IndexOf('$') <= -1 || !line.Contains(DorbevoFracturedBraceInitializerStart2))
							{
								FindStatementSplit(ref line, nextLine, open, insideBraceList, out incomplete, out splitIndex, out openBraceIndex);
							}

							// An initializer brace was left open on this line.
							// JoinFracturedBraceInitializer tries to join it with the following
							// lines and may move i. On success the comment is deferred and the
							// iteration ends; if it gives up, the line is treated as complete.
							if (incomplete && openBraceIndex > -1)
							{
								bool afterEquals = openBraceIndex > 0 && global::Constants.GetPreviousNonWhitespaceChar(line, openBraceIndex - 1) == '=';
								bool abandoned;
								if (LineBlockUtilities.JoinFracturedBraceInitializer(ref line, lines, ref i, openBraceIndex, afterEquals, out abandoned))
								{
									if (trail.Length > 0)
									{
										pendingTrail = trail;
										trail = "";
									}
									continue;
								}

								if (abandoned)
								{
									incomplete = false;
									openBraceIndex = -1;
								}
							}

							// The statement ends before the end of the line, so the text after
							// splitIndex becomes a new next line. For "int a = 1; int b = 2;" the
							// split falls at the first ';', leaving "int a = 1;" here and
							// inserting "int b = 2;" with this line's indentation.
							if (splitIndex > -1)
							{
								if (splitIndex < line.Length - 1)
								{
									pendingSplits++;
									string remainder = line.Substring(splitIndex + 1).TrimStart(new char[0]);

									// The remainder stays attached only when it is a lone ';' and
									// the line starts with _g1739._g1813.
									if (!(remainder.TrimEnd(new char[0]) == ";") || !global::Constants.StringStartsWithIgnoringCase(line.TrimStart(new char[0]), _g1739._g1813, false, true))
									{
										line = line.Substring(0, splitIndex + 1).TrimEnd(new char[0]);

										// indentRemainder decides whether the inserted remainder
										// gets one extra Tab. It does after an opening brace,
										// after a ':' on a line starting with _g1739._g1746 or
										// _g1739._g1751, and when none of the listed cases apply.
										// It does not after ';', '}', any other ':', a template
										// specifier, or when the remainder itself starts with a
										// brace.
										bool indentRemainder;
										bool closesBlock = false;
										if (remainder.StartsWith("}", StringComparison.Ordinal))
										{
											closesBlock = true;
											indentRemainder = false;
										}
										else if (line.EndsWith("{", StringComparison.Ordinal))
										{
											indentRemainder = true;
										}
										else if (remainder.StartsWith("{", StringComparison.Ordinal))
										{
											indentRemainder = false;
										}
										else if (line.EndsWith("}", StringComparison.Ordinal))
										{
											indentRemainder = false;
										}
										else if (line.EndsWith(";", StringComparison.Ordinal))
										{
											indentRemainder = false;
										}
										else if (line.EndsWith(":", StringComparison.Ordinal))
										{
											if (line.TrimStart(new char[0]).StartsWith(_g1739._g1746 + " ", StringComparison.Ordinal) || line.TrimStart(new char[0]).StartsWith(_g1739._g1751, StringComparison.Ordinal))
											{
												indentRemainder = true;
											}
											else
											{
												indentRemainder = false;
											}
										}
										else if (LineAnalysis.IsTemplateOrGenericSpecifier(line))
										{
											indentRemainder = false;
										}
										else
										{
											indentRemainder = true;
										}

										// A remainder starting with '}' takes the indentation of
										// the innermost open brace from the open stack, when there
										// is one.
										if (closesBlock && open.Count > 0)
										{
											lines.Insert(i + 1, open.Peek() + remainder);
										}
										else
										{
											lines.Insert(i + 1, global::Constants.GetWhitespaceAtStartOfString(line) + (indentRemainder ? DorbevoCommonForConvertCPlusToJava.Tab : "") + remainder);
										}
									}
								}
							}
							else if (lines.Count > i + 1 && nextLine.Length > 0)
							{
								// There is no split point, and the statement continues on the next
								// line. It is joined with the next code line unless a directive
								// stands in between.
								if (incomplete)
								{
									// nextLineIndex skips directives, so when it lies past i + 1 a
									// directive may come first. A #define there stops the join. An
									// #if copies this partial statement into each branch and drops
									// this line. #elif, #else or #endif cause the line to be
									// emitted as it is.
									bool nextIsDefine = false;
									if (nextLineIndex > i + 1)
									{
										int directiveIndex = DorbevoCommonForConvertCPlusToJava.NextCodeLineIndex(lines, i + 1);
										string directive = lines[directiveIndex].TrimStart(new char[0]).Replace(" ", "");
										if (directive.StartsWith("#", StringComparison.Ordinal))
										{
											if (directive.StartsWith("#define", StringComparison.Ordinal))
											{
												nextIsDefine = true;
											}
											else
											{
												if (directive.StartsWith("#if", StringComparison.Ordinal))
												{
													LineBlockUtilities.InsertTextInConditionalBranches(lines, line, directiveIndex);
													continue;
												}

												if (directive.StartsWith("#elif", StringComparison.Ordinal) || directive.StartsWith("#else", StringComparison.Ordinal) || directive.StartsWith("#endif", StringComparison.Ordinal))
												{
													appendNow = true;
												}
											}
										}
									}

									if (!appendNow && !nextIsDefine)
									{
										// A line ending in a quote whose next line starts with a
										// quote gets " + " appended, so the two literals become
										// one concatenation.
										if (line.EndsWith("\"", StringComparison.Ordinal))
										{
											if (nextLine.StartsWith("\"", StringComparison.Ordinal))
											{
												line += " + ";
											}
										}
										else if (line.EndsWith("\\", StringComparison.Ordinal))
										{
											// A trailing backslash inside a string (or, for VB,
											// inside a char) is dropped, and the next line is
											// glued on without a space to continue the literal. A
											// backslash right after a closing quote becomes " + ".
											// Any other trailing backslash is simply removed.
											if ((SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && global::Constants.CharIsWithinChar(line, line.Length - 1)) || global::Constants.CharIsWithinQuotes(line, line.Length - 1))
											{
												joinWithoutSpace = true;
												line = line.Substring(0, line.Length - 1);
											}
											else if (global::Constants.GetPreviousNonWhitespaceChar(line, line.Length - 2) == '"')
											{
												line = line.TrimEnd(new char[] { '\\', ' ' }) + " + ";
											}
											else
											{
												line = line.TrimEnd(new char[] { '\\' });
											}
										}

										// The line is held in memberPartialBuild instead of being
										// emitted, and its comment waits in pendingTrail. Pending
										// warnings are written now, so they come before the joined
										// statement.
										memberLineExtension = true;
										memberPartialBuild = line;

										if (trail.Length > 0)
										{
											pendingTrail = trail;
											trail = "";
										}

										WarningHelper.AppendPendingWarnings(sb);
										continue;
									}
								}
								else
								{
									// A complete statement clears any join state.
									memberLineExtension = false;
									memberPartialBuild = "";
									joinWithoutSpace = false;
								}
							}

							if (!appendNow)
							{
								DorbevoCommonForConvertCPlusToJava.RemoveExtraneousCasts(ref line);

								// Tracks enum-style brace lists for FindStatementSplit on the
								// following lines.
								if (insideBraceList)
								{
									if (line.Trim() != "{" && (line.Trim() == "};" || line.Trim() == "}"))
									{
										insideBraceList = false;
									}
								}
								else if (LineAnalysis.IsEnumHeader(line) && LineBlockUtilities.IsFollowedByBlock(line, lines, i))
								{
									insideBraceList = true;
								}

								// Bare brace lines are counted, update the namespace and class
								// nesting through RemoveEmpty, and are emitted unchanged.
								if (line.Trim() == "{" || line.Trim() == "}" || line.Trim() == "};")
								{
									braceLines++;
									RemoveEmpty(line, namespaces, classStructUnions);
									appendNow = true;
								}
							}
						}

						if (!appendNow)
						{
							WarningHelper.StatementQuote = line;
							// Marked brace initializers are wrapped in parentheses before macros
							// are expanded.
							ConvertBraceInitializers(ref line);

							// Macro expansion is skipped for lines starting with _g1739._g1806 and
							// for #if, #elif and #undef lines, so condition names and #undef
							// targets keep their spelling.
							if (!line.TrimStart(new char[0]).StartsWith(_g1739._g1806 + " ", StringComparison.Ordinal) && !line.TrimStart(new char[0]).StartsWith("#if", StringComparison.Ordinal) && !line.TrimStart(new char[0]).StartsWith("#elif ", StringComparison.Ordinal) && !line.TrimStart(new char[0]).StartsWith("#undef ", StringComparison.Ordinal))
							{
								string beforeExpansion = line;
								bool expanded;
								List<string> expandedNames;
								bool skipConstants;
								Macros.ReplaceMacros(ref line, false, out expanded, out expandedNames, out skipConstants, MacroIssueList, false);
								if (!skipConstants)
								{
									Constants.ReplaceStandaloneStrings(ref line);
								}

								// When expansion changed the line, the result replaces lines[i]
								// and the same index is processed again. Expanded text is
								// therefore split, joined and expanded further like source text. A
								// function macro's body naming its own macro carries the
								// DorbevoTempFlag_ suffix, so the bare name does not reappear in
								// the result.
								if (expanded && line != beforeExpansion)
								{
									lines[i] = line;
									i--;
									continue;
								}
							}

							bool isDefine = false;

							// Conditional scopes, with curly counting #if depth. #if pushes new
							// macro and typedef scopes. #elif or #else deactivates what was
							// defined at this depth and starts fresh scopes. #endif moves the
							// remaining definitions at this depth to file scope, then decrements
							// the depth and pops.
							if (isDirective)
							{
								const string NEW_PREPROCESSOR = "#if";
								const string ELSE_PREPROCESSOR = "#else";
								const string ELIF_PREPROCESSOR = "#elif";
								const string ENDIF_PREPROCESSOR = "#endif";

								if (line.TrimStart(new char[0]).StartsWith(NEW_PREPROCESSOR, StringComparison.Ordinal))
								{
									curly++;
									Macros.PushValueMacroScope();
									Macros.PushFunctionMacroScope();
									Typedefs.PushTypedefScope();
								}
								else if (line.TrimStart(new char[0]).StartsWith(ELIF_PREPROCESSOR, StringComparison.Ordinal) || line.Trim() == ELSE_PREPROCESSOR)
								{
									Typedefs.DeactivateTypedefs(curly);
									Macros.DeactivateValueMacros(curly);
									Macros.DeactivateFunctionMacros(curly);
									Macros.PopValueMacroScope();
									Macros.PushValueMacroScope();
									Macros.PopFunctionMacroScope();
									Macros.PushFunctionMacroScope();
									Typedefs.PopTypedefScope();
									Typedefs.PushTypedefScope();
								}
								else if (line.TrimStart(new char[0]).StartsWith(ENDIF_PREPROCESSOR, StringComparison.Ordinal))
								{
									Typedefs.MoveTypedefsToFileScope(curly);
									Macros.MoveValueMacrosToFileScope(curly);
									Macros.MoveFunctionMacrosToFileScope(curly);
									curly--;
									Macros.PopValueMacroScope();
									Macros.PopFunctionMacroScope();
									Typedefs.PopTypedefScope();
								}

								// #undef removes a name from boilerPlateDefines, so later
								// conditions see it as undefined.
								if (SettingsPreprocessorAndConstants.PreprocessPrecode && (boilerPlateDefines.Count > 0) && line.TrimStart(new char[0]).StartsWith("#undef", StringComparison.Ordinal))
								{
									int idx = line.IndexOf("#undef", StringComparison.Ordinal);
									string restr = line.Substring(idx + "#undef".Length).Trim();
									string prefLast = global::Constants.GetVariableNameAtStart(restr);
									if (boilerPlateDefines.ContainsKey(prefLast))
									{
										boilerPlateDefines.Remove(prefLast);
									}
								}

								// isPrivate is true inside a class, struct or union block. A
								// literal #define there becomes a constant field on this line
								// instead of an entry in Constants.
								if (line.TrimStart(new char[0]).StartsWith("#define ", StringComparison.Ordinal))
								{
									isDefine = true;
									ConvertDefineDirective(ref line, boilerPlateDefines, insideDorbevoProcessOnlySection, curly, classStructUnions.Count > 0);
								}
							}

							if (!isDefine)
							{
								int squareIndex = -1;
								while ((squareIndex = global::Constants.IndexOfVariant(line, "[[", squareIndex + 1, false, true)) > -1)
								{
									int matchEnd = global::Constants.GetPositionCloseSymbol(line, squareIndex, BracketType.Square);

									if (matchEnd > -1)
									{
										WarningHelper.AddStatementQuote();
										WarningHelper.AddWarning(CommentKind.ToDo, "C++11 attributes are not converted to " + SettingsLanguagesAndKeywords.LanguageName + ":");

										line = line.Remove(squareIndex, 1 + matchEnd - squareIndex);
									}
								}

								global::Constants.ReplaceVariantFromLeftOperand(ref line, "decltype (", "decltype(", true, false, true);

								// Alias declarations become typedefs, so the typedef handling
								// below sees them: "using IntVec = std::vector<int>;" becomes
								// "typedef std::vector<int> IntVec;". Lines containing '(' and
								// aliases whose previous line starts with template are left as
								// they are.
								if (line.TrimStart(new char[0]).StartsWith("using ", StringComparison.Ordinal))
								{
									string afterUsing = line.Trim().Substring("using".Length).Trim().TrimEnd(new char[] { ';' }).TrimEnd(new char[0]);
									int typedefEqualIndex = afterUsing.IndexOf('=');

									if (typedefEqualIndex > -1)
									{
										int openParenIndex = afterUsing.IndexOf('(');

										if (openParenIndex == -1)
										{
											if ((i == 0) || (!lines[i - 1].TrimStart(new char[0]).StartsWith("template")))
											{
												string beforeEqual = afterUsing.Substring(0, typedefEqualIndex).Trim();
												string afterEqual = afterUsing.Substring(typedefEqualIndex + 1).TrimStart(new char[0]);

												line = "typedef " + afterEqual + " " + beforeEqual + ";";
											}
										}
									}
								}

								bool typedefHandled = false;

								// Lines starting with _g1739._g1806 that have no '(', or that
								// start with typedef decltype(, are recorded in the typedef table.
								// They are then replaced with WarningHelper.StatementQuote.
								if (global::Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1806 + " ", false, true))
								{
									line = line.Replace(" [", "[");

									if ((line.IndexOf('(') == -1) || (line.TrimStart(new char[0]).StartsWith("typedef decltype(")))
									{
										string temp;

										// A line without ';' that mentions one of five _g1739
										// tokens gets a non-empty temp and is left for the
										// block-header handling below.
										if (!line.EndsWith(";", StringComparison.Ordinal))
										{
											if (global::Constants.IndexOfVariant(line, _g1739._g1748, 0, false, true) > -1)
											{
												temp = _g1739._g1748;
											}
											else if (global::Constants.IndexOfVariant(line, _g1739._g1798, 0, false, true) > -1)
											{
												temp = _g1739._g1798;
											}
											else if (global::Constants.IndexOfVariant(line, _g1739._g1808, 0, false, true) > -1)
											{
												temp = _g1739._g1808;
											}
											else if (global::Constants.IndexOfVariant(line, _g1739._g1757, 0, false, true) > -1)
											{
												temp = _g1739._g1757;
											}
											else if (global::Constants.IndexOfVariant(line, _g1739._g1776, 0, false, true) > -1)
											{
												temp = _g1739._g1776;
											}
											else
											{
												temp = "";
											}
										}
										else
										{
											temp = "";
										}

										if (temp.Length == 0)
										{
											bool privateTypedef = false;

											// An access token right after _g1739._g1806 is
											// removed. The _g1739._g1787 one marks the typedef
											// private, so it is recorded with an empty scope.
											if (line.TrimStart(new char[0]).StartsWith(_g1739._g1806 + " " + _g1739._g1790 + " ", StringComparison.Ordinal))
											{
												global::Constants.ReplaceVariant(ref line, _g1739._g1806 + " " + _g1739._g1790, _g1739._g1806, false, false, true);
											}
											else if (line.TrimStart(new char[0]).StartsWith(_g1739._g1806 + " " + _g1739._g1787 + " ", StringComparison.Ordinal))
											{
												global::Constants.ReplaceVariant(ref line, _g1739._g1806 + " " + _g1739._g1787, _g1739._g1806, false, false, true);

												privateTypedef = true;
											}
											else if (line.TrimStart(new char[0]).StartsWith(_g1739._g1806 + " " + _g1739._g1789 + " ", StringComparison.Ordinal))
											{
												global::Constants.ReplaceVariant(ref line, _g1739._g1806 + " " + _g1739._g1789, _g1739._g1806, false, false, true);
											}

											// Several declarators become one typedef per line. For
											// "typedef int A, *B;" this line becomes "typedef int
											// A;", and if GetTypedefName returns "A", then
											// "typedef int *B;" is inserted after it. j keeps
											// later inserts in order.
											string[] declarators = global::Constants.SplitIgnoringNested(line.Trim().TrimEnd(new char[] { ';' }), ',');
											if (declarators.Length > 1)
											{
												line = declarators[0] + ";";
												string firstName = TypedefTable.GetTypedefName(declarators[0]);
												int nameIndex = declarators[0].LastIndexOf(firstName);
												string baseType = declarators[0].Substring(0, nameIndex);
												for (int declaratorIndex = 1; declaratorIndex < declarators.Length; declaratorIndex++)
												{
													string extraTypedef = baseType + declarators[declaratorIndex] + ";";
													j++;
													lines.Insert(j, extraTypedef);
												}
											}

											// The scope is the namespace and class names joined
											// with '.', for example "N.C" inside class C of
											// namespace N, or just the class name outside any
											// namespace.
											string scope = "";
											if (!privateTypedef)
											{
												string namespaceName = Blocks.GetQualifiedName(namespaces);
												string className = Blocks.GetQualifiedName(classStructUnions);
												if (namespaceName.Length > 0)
												{
													scope = namespaceName;
													if (className.Length > 0)
													{
														scope = scope + "." + className;
													}
												}
												else
												{
													scope = className;
												}
											}

											string typedefName;
											bool isGlobal;
											List<string> typedefIssues;
											bool typedefProblem;
											Typedefs.AddTypedef(line, scope, out typedefName, out isGlobal, KnownTypedefs, out typedefIssues, out typedefProblem, insideDorbevoProcessOnlySection, curly);
											// Typedefs that are global or sit inside an #if block
											// are also recorded in KnownTypedefs, once each.
											if (isGlobal || curly > 0)
											{
												if (!KnownTypedefs.Contains(typedefName))
												{
													KnownTypedefs.Add(typedefName);
												}
											}

											line = WarningHelper.StatementQuote;
											typedefHandled = true;
										}
									}
								}

								if (!typedefHandled)
								{
									// Block headers: types and namespaces mark the input as real
									// code unless inside a process-only section. Namespaces,
									// classes and structs are pushed so typedef scopes and
									// RemoveEmpty can follow them.
									if (LineBlockUtilities.IsFollowedByBlock(line, lines, i))
									{
										if (LineAnalysis.IsInterfaceHeader(line) || LineAnalysis.IsEnumHeader(line))
										{
											if (!insideDorbevoProcessOnlySection)
											{
												realCode = true;
											}
										}
										else if (line.TrimStart(new char[0]).StartsWith("namespace ", StringComparison.Ordinal) || line.Trim() == "namespace")
										{
											if (!insideDorbevoProcessOnlySection)
											{
												realCode = true;
											}
											namespaces.Push(new Blocks(LineAnalysis.GetNamespaceName(line)));
										}
										else
										{
											bool isClass = LineAnalysis.IsClassHeader(line);
											bool isStruct;
											if (isClass)
											{
												isStruct = false;
											}
											else
											{
												isStruct = LineAnalysis.IsStructureHeader(line);
											}

											if (isClass || isStruct)
											{
												if (!insideDorbevoProcessOnlySection)
												{
													realCode = true;
												}

												string keyword;
												if (isClass)
												{
													keyword = _g1739._g1748;
												}
												else
												{
													keyword = _g1739._g1798;
												}

												// Three tokens are stripped from a copy before the
												// name after the keyword is read; a header whose
												// name comes out empty is not pushed.
												string declaration = line;
												global::Constants.ReplaceVariantFromLeftOperand(ref declaration, " " + _g1739._g1795, "", false, false, true);
												global::Constants.ReplaceVariantFromLeftOperand(ref declaration, " " + _g1739._g1740, "", false, false, true);
												global::Constants.ReplaceVariantFromLeftOperand(ref declaration, _g1739._g1806 + " ", "", false, false, true);
												int keywordIndex = global::Constants.IndexOfVariantFromLeftOperand(declaration, keyword, 0, false, true);
												string className = global::Constants.GetVariableNameAtStart(declaration.Substring(keywordIndex + keyword.Length));
												if (className.Length != 0)
												{
													classStructUnions.Push(new Blocks(className));
												}
											}
										}
									}

									List<string> appliedNames;
									bool typedefApplied;
									// Known typedefs are replaced, then the DorbevoTempFlag_
									// suffix placed on self-referencing macro bodies is removed.
									Typedefs.ReplaceTypedefs(ref line, KnownTypedefs, out appliedNames, out typedefApplied, false, false);
									line = line.Replace("DorbevoTempFlag_", "");

									if (!insideDorbevoProcessOnlySection && line.IndexOf("\\?") > -1)
									{
										WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent to escaping the '?' character in " + SettingsLanguagesAndKeywords.LanguageName + ":");
									}

									if (openPath.Length > 0)
									{
										realCode = true;
									}
									else if (line.TrimStart(new char[0]).StartsWith("#include", StringComparison.Ordinal))
									{
										realCode = true;
									}

									global::Constants.ReplaceVariant(ref line, "array <", "array<", true, false, true);

									// The array flavour is decided by the first line that shows
									// one and is not revisited during this run.
									if (StdArrayType == CPlusPlusVersion.Undetermined)
									{
										DetectArrayType(line);
									}
								}
							}
						}
					}
				}

				// The section flag drops only after the end-marker line itself has been counted
				// above.
				if (insideDorbevoProcessOnlySection)
				{
					if (onDorbevoProcessOnlyEnd)
					{
						insideDorbevoProcessOnlySection = false;
					}
				}

				// Output order: pending warnings, then the line on a new line, then its comment,
				// then any comment lines held back during a join.
				WarningHelper.AppendPendingWarnings(sb);

				if (sb.Length == 0)
				{
					sb.Append(line);
				}
				else
				{
					sb.Append(global::Constants.NewLineString + line);
				}

				if (trail.Length > 0)
				{
					sb.Append(" //" + trail);
					trail = "";
				}

				if (memberLinesFromSplit.Count > 0)
				{
					for (int modi = 0; modi < memberLinesFromSplit.Count; modi++)
					{
						sb.Append(global::Constants.NewLineString + memberLinesFromSplit[modi]);
					}

					memberLinesFromSplit.Clear();
				}
			}
			catch
			{
				WarningHelper.Suppress = false;

				if (!insideDorbevoProcessOnlySection)
				{
					WarningHelper.AppendWarning(sb, CommentKind.ToDo, "The following line could not be converted:");
				}

				if (!insideDorbevoProcessOnlySection)
				{
					sb.Append(global::Constants.NewLineString + WarningHelper.StatementQuote);
				}
			}
		}

		// For example, 100 list entries with 20 trivial, 10 process-only and 15 bare brace lines
		// give 55. The count includes lines inserted by splits and lines marked "ignore".
		linesConvertedToCs = lines.Count - linesTrivial - dorbevoProcessOnlyLines - braceLines;

		// The line allowance is checked only when messages are shown and the run is not
		// process-only. A Demo edition whose License.MaxLines is not 200 shows an error and
		// returns an empty string.
		if (showMessages && !dorbevoProcessOnly)
		{
			if (_g19._g21 == ProductEdition.Demo && License.MaxLines != 200)
			{
				WarningHelper.ShowError(WarningHelper.EncodedMessage6);
				return "";
			}

			if (!License.AllowsLines(linesConvertedToCs))
			{
				return "";
			}
		}

		if (ConversionOptions.DiagnosticsMode)
		{
			File.Delete(debuggingPath);
		}

		return sb.ToString();
	}

	/// <summary>
	/// Classifies a #define and rewrites line in place. Function-like macros go to Macros, bare
	/// names become empty value macros, literal values become typed constants, and other values
	/// become value macros. Inside a class the constant becomes a field on this line; otherwise it
	/// goes into Constants, and the line becomes a language-specific marker.
	/// </summary>
	private static void ConvertDefineDirective(ref string line, Dictionary<string, string> boilerPlateDefines, bool insideDorbevoProcessOnlySection, int curly, bool isPrivate)
	{
		// restr is the text after "#define ", and prefLast is the macro name at its start.
		int idx = line.IndexOf("#define ", StringComparison.Ordinal);
		string restr = line.Substring(idx + "#define ".Length).Trim();
		string prefLast = global::Constants.GetVariableNameAtStart(restr);

		// Under PreprocessPrecode every defined name is remembered for later #if evaluation.
		if (SettingsPreprocessorAndConstants.PreprocessPrecode && (!boilerPlateDefines.ContainsKey(prefLast)))
		{
			boilerPlateDefines.Add(prefLast, null);
		}

		int valIdx = global::Constants.IndexOfVariant(restr, prefLast, 0, false, true);

		bool skip = false;

		// A '(' after the name makes this a function-like macro when the '(' touches the name or
		// text follows the closing ')'. Otherwise the '(' starts a parenthesized value.
		if (((valIdx + prefLast.Length) < restr.Length) && (global::Constants.GetNextNonWhitespaceChar(restr, valIdx + prefLast.Length) == '('))
		{
			int parenStart = restr.IndexOf('(');
			int parenEnd = global::Constants.GetPositionCloseSymbol(restr, parenStart, BracketType.Round);
			if (parenEnd > -1)
			{
				if (parenEnd + 1 < restr.Length || restr[valIdx + prefLast.Length] == '(')
				{
					if (Settings.ExpandMacros)
					{
						// This branch runs only when ExpandMacros is on. Arguments are trimmed,
						// "..." makes the macro variadic, and argFound notes whether any argument
						// name occurs in the body. For "#define SQ(x) ((x)*(x))" the arguments are
						// ["x"] and the body "((x)*(x))", so the macro is registered.
						string codeInBracesStyleMacro = restr.Substring(parenEnd + 1).Trim();
						if (codeInBracesStyleMacro.Length > 0 || restr[valIdx + prefLast.Length] == '(')
						{
							bool variadic = false;
							string arglist = global::Constants.GetChildOrParentString(restr, parenStart, parenEnd);
							string[] argArr = null;
							bool argFound = false;
							if (arglist.Trim().Length > 0)
							{
								argArr = global::Constants.SplitIgnoringNested(arglist, ',');

								for (int macroArgIndex = 0; macroArgIndex < argArr.Length; macroArgIndex++)
								{
									argArr[macroArgIndex] = argArr[macroArgIndex].Trim();

									if (argArr[macroArgIndex] == "...")
									{
										variadic = true;
									}
									else if (codeInBracesStyleMacro.Contains(argArr[macroArgIndex]))
									{
										argFound = true;
									}
								}
							}
							else
							{
								argArr = null;
							}

							if (argFound || restr[valIdx + prefLast.Length] == '(')
							{
								// Occurrences of the macro's own name in its body get the
								// DorbevoTempFlag_ suffix, which is removed after expansion.
								global::Constants.ReplaceVariantFromLeftOperand(ref codeInBracesStyleMacro, prefLast, prefLast + "DorbevoTempFlag_", true, false, true);
								Macros.AddFunctionMacro(prefLast, argArr, codeInBracesStyleMacro, variadic, insideDorbevoProcessOnlySection, MacroIssueList, curly);

								// The line reverts to the quoted statement text once the macro is
								// registered.
								line = WarningHelper.StatementQuote;
								skip = true;
							}
						}
					}
					else
					{
						WarningHelper.AddWarning(CommentKind.ToDo, "The following #define macro was ignored, as specified on the Options dialog:");
						skip = true;
					}
				}
				else
				{
					// Parenthesized value: "#define X (5)" gives macroVal "(5)" and innerVal "5".
					// A numeric inner value drops the parentheses, giving "#define X 5"; otherwise
					// they stay.
					string macroVal = restr.Substring(prefLast.Length).Trim();
					string innerVal = macroVal.Substring(1, macroVal.Length - 2).Trim();
					restr = prefLast + " " + (ConvertLiteral.IsNumberLiteral(innerVal) ? innerVal : macroVal);
					line = "#define " + restr;
				}
			}
		}

		if (skip)
		{
			return;
		}

		// A define with no value, such as "#define FLAG", becomes an empty value macro.
		if (restr == prefLast)
		{
			Macros.AddValueMacro(prefLast, "", insideDorbevoProcessOnlySection, MacroIssueList, curly, false);
			return;
		}

		string accessModifier;

		if (isPrivate)
		{
			accessModifier = "private";
		}
		else
		{
			accessModifier = "public";
		}

		string pastDeclaration = restr.Substring(prefLast.Length).Trim();
		string pastInit = "";

		if (pastDeclaration.Length <= 0)
		{
			return;
		}

		bool found = false;
		string privateInit = "";
		string origPastDecl = pastDeclaration;
		List<string> appliedNames;
		bool undoneFind;
		// Typedefs are tried on the value, and the change is undone when the replacer reports
		// undoneFind.
		Typedefs.ReplaceTypedefs(ref pastDeclaration, KnownTypedefs, out appliedNames, out undoneFind, false, false);

		if (undoneFind)
		{
			pastDeclaration = origPastDecl;
		}

		// A string literal, or a string type wrapped around one (IfStyleSquigglesMatch then leaves
		// just the literal), becomes a string constant.
		if (global::Constants.StringIsConstantCharOrString(pastDeclaration) || IfStyleSquigglesMatch(ref pastDeclaration))
		{
			found = true;
			// privateInit is the field form used inside classes, and pastInit is the public form
			// stored in Constants. Each is written for the selected output language.
			if (isPrivate)
			{
				if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
				{
					privateInit = "const string " + prefLast + " = " + pastDeclaration + ";";
				}
				else
				{
					privateInit = "const String " + prefLast + " = " + pastDeclaration + ";";
				}
			}
			else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
			{
				pastInit = accessModifier + " const string " + prefLast + " = " + pastDeclaration + ";";
			}
			else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
			{
				pastInit = accessModifier + " Const " + prefLast + " As String = " + pastDeclaration;
			}
			else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
			{
				pastInit = accessModifier + " static final String " + prefLast + " = " + pastDeclaration + ";";
			}
		}
		else if (global::Constants.StringIsChar(pastDeclaration))
		{
			// A char literal becomes a char constant; the private form uses Char for VB.
			found = true;
			if (isPrivate)
			{
				if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
				{
					privateInit = "const Char " + prefLast + " = " + pastDeclaration + ";";
				}
				else
				{
					privateInit = "const char " + prefLast + " = " + pastDeclaration + ";";
				}
			}
			else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
			{
				pastInit = accessModifier + " const char " + prefLast + " = " + pastDeclaration + ";";
			}
			else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
			{
				pastInit = accessModifier + " Const " + prefLast + " As Char = " + pastDeclaration;
			}
			else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
			{
				pastInit = accessModifier + " static final char " + prefLast + " = " + pastDeclaration + ";";
			}
		}
		else if (ConvertLiteral.IsInt(pastDeclaration))
		{
			// Integer literals are int unless they end in L or l, or are hex literals for which
			// HexLiteralExceedsInt reports overflow; those become long.
			found = true;
			string suffix;

			if (pastDeclaration.EndsWith("L", StringComparison.Ordinal) || pastDeclaration.EndsWith("l", StringComparison.Ordinal))
			{
				suffix = DataTypeHelper.GetTypeKeyword(DataType.Long);
			}
			else if (global::Constants.HexLiteralExceedsInt(pastDeclaration, 0))
			{
				suffix = DataTypeHelper.GetTypeKeyword(DataType.Long);
			}
			else
			{
				suffix = DataTypeHelper.GetTypeKeyword(DataType.Int);
			}

			if (isPrivate)
			{
				privateInit = "const " + suffix + " " + prefLast + " = " + pastDeclaration + ";";
			}
			else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
			{
				pastInit = accessModifier + " const " + suffix + " " + prefLast + " = " + pastDeclaration + ";";
			}
			else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
			{
				pastInit = accessModifier + " Const " + prefLast + " As " + suffix + " = " + pastDeclaration;
			}
			else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
			{
				pastInit = accessModifier + " static final " + suffix + " " + prefLast + " = " + pastDeclaration + ";";
			}
		}
		else
		{
			// Other values: nonNumeric is true when any character lies outside digits, '.' and
			// '-'. When IsInt and IsDouble reject a value, suffixes and leading casts are stripped
			// and recorded. "10UL" becomes uint 10, "5LL" long 5, "(long long)5" long 5, and "2F"
			// float with the F kept. UL, LU, U, "(unsigned long)" and "(unsigned)" all map to
			// uint.
			bool nonNumeric = global::Constants.ContainsCharNotIn(pastDeclaration, "-.0123456789");
			bool hasDouble = false;
			bool hasFloat = false;
			bool hasULongLong = false;
			bool hasUInt = false;
			bool hasLongLong = false;
			bool hasLong = false;
			if (nonNumeric)
			{
				hasDouble = ConvertLiteral.IsDouble(pastDeclaration);
				if (!hasDouble)
				{
					if (global::Constants.StringEndsWithIgnoringCase(pastDeclaration, "F", true, false) && !global::Constants.ContainsCharNotIn(pastDeclaration.Substring(0, pastDeclaration.Length - 1), "-.0123456789"))
					{
						hasFloat = true;
					}
					else if (global::Constants.StringEndsWithIgnoringCase(pastDeclaration, "ULL", true, false) && !global::Constants.ContainsCharNotIn(pastDeclaration.Substring(0, pastDeclaration.Length - 3), "-.0123456789"))
					{
						hasULongLong = true;
						pastDeclaration = pastDeclaration.Substring(0, pastDeclaration.Length - 3);
					}
					else if ((global::Constants.StringEndsWithIgnoringCase(pastDeclaration, "UL", true, false) || global::Constants.StringEndsWithIgnoringCase(pastDeclaration, "LU", true, false)) && !global::Constants.ContainsCharNotIn(pastDeclaration.Substring(0, pastDeclaration.Length - 2), "-.0123456789"))
					{
						hasUInt = true;
						pastDeclaration = pastDeclaration.Substring(0, pastDeclaration.Length - 2);
					}
					else if (global::Constants.StringEndsWithIgnoringCase(pastDeclaration, "U", true, false) && !global::Constants.ContainsCharNotIn(pastDeclaration.Substring(0, pastDeclaration.Length - 1), "-.0123456789"))
					{
						hasUInt = true;
						pastDeclaration = pastDeclaration.Substring(0, pastDeclaration.Length - 1);
					}
					else if (global::Constants.StringEndsWithIgnoringCase(pastDeclaration, "LL", true, false) && !global::Constants.ContainsCharNotIn(pastDeclaration.Substring(0, pastDeclaration.Length - 2), "-.0123456789"))
					{
						hasLongLong = true;
						pastDeclaration = pastDeclaration.Substring(0, pastDeclaration.Length - 2);
					}
					else if (global::Constants.StringEndsWithIgnoringCase(pastDeclaration, "L", true, false) && !global::Constants.ContainsCharNotIn(pastDeclaration.Substring(0, pastDeclaration.Length - 1), "-.0123456789"))
					{
						hasLong = true;
						pastDeclaration = pastDeclaration.Substring(0, pastDeclaration.Length - 1);
					}
					else if (pastDeclaration.StartsWith("(", StringComparison.Ordinal))
					{
						if (pastDeclaration.StartsWith("(unsigned long long)", StringComparison.Ordinal) && (pastDeclaration != "(unsigned long long)"))
						{
							string tempIsNow = pastDeclaration.Substring("(unsigned long long)".Length);

							if (!global::Constants.ContainsCharNotIn(tempIsNow, "-0123456789"))
							{
								hasULongLong = true;
								pastDeclaration = tempIsNow;
							}
						}
						else if (pastDeclaration.StartsWith("(unsigned long)", StringComparison.Ordinal) && (pastDeclaration != "(unsigned long)"))
						{
							string tempIsNow = pastDeclaration.Substring("(unsigned long)".Length);

							if (!global::Constants.ContainsCharNotIn(tempIsNow, "-0123456789"))
							{
								hasUInt = true;
								pastDeclaration = tempIsNow;
							}
						}
						else if (pastDeclaration.StartsWith("(unsigned)", StringComparison.Ordinal) && (pastDeclaration != "(unsigned)"))
						{
							string tempIsNow = pastDeclaration.Substring("(unsigned)".Length);

							if (!global::Constants.ContainsCharNotIn(tempIsNow, "-0123456789"))
							{
								hasUInt = true;
								pastDeclaration = tempIsNow;
							}
						}
						else if (pastDeclaration.StartsWith("(long long)", StringComparison.Ordinal) && (pastDeclaration != "(long long)"))
						{
							string tempIsNow = pastDeclaration.Substring("(long long)".Length);

							if (!global::Constants.ContainsCharNotIn(tempIsNow, "-0123456789"))
							{
								hasLongLong = true;
								pastDeclaration = tempIsNow;
							}
						}
						else if (pastDeclaration.StartsWith("(long)", StringComparison.Ordinal) && (pastDeclaration != "(long)"))
						{
							string tempIsNow = pastDeclaration.Substring("(long)".Length);

							if (!global::Constants.ContainsCharNotIn(tempIsNow, "-0123456789"))
							{
								hasLong = true;
								pastDeclaration = tempIsNow;
							}
						}
					}
				}
			}

			// A non-numeric value with no recognised suffix or cast becomes a value macro, and the
			// line reverts to the quoted statement.
			if ((!hasDouble) && (!hasFloat) && (!hasULongLong) && (!hasUInt) && (!hasLongLong) && (!hasLong) && nonNumeric)
			{
				Macros.AddValueMacro(prefLast, pastDeclaration, insideDorbevoProcessOnlySection, MacroIssueList, curly, true);
				line = WarningHelper.StatementQuote;
			}
			else if (hasFloat)
			{
				found = true;
				if (isPrivate)
				{
					if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
					{
						privateInit = "const Single " + prefLast + " = " + pastDeclaration + ";";
					}
					else
					{
						privateInit = "const float " + prefLast + " = " + pastDeclaration + ";";
					}
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
				{
					pastInit = accessModifier + " const float " + prefLast + " = " + pastDeclaration + ";";
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
				{
					pastInit = accessModifier + " Const " + prefLast + " As Single = " + pastDeclaration;
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
				{
					pastInit = accessModifier + " static final float " + prefLast + " = " + pastDeclaration + ";";
				}
			}
			else if (hasDouble || (pastDeclaration.IndexOf('.') > -1))
			{
				// Values with a '.' are double. For example, "3.14" holds only digits and '.', so
				// nonNumeric is false, no suffix test runs, and the '.' selects double.
				found = true;
				if (isPrivate)
				{
					if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
					{
						privateInit = "const Double " + prefLast + " = " + pastDeclaration + ";";
					}
					else
					{
						privateInit = "const double " + prefLast + " = " + pastDeclaration + ";";
					}
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
				{
					pastInit = accessModifier + " const double " + prefLast + " = " + pastDeclaration + ";";
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
				{
					pastInit = accessModifier + " Const " + prefLast + " As Double = " + pastDeclaration;
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
				{
					pastInit = accessModifier + " static final double " + prefLast + " = " + pastDeclaration + ";";
				}
			}
			else if (hasULongLong)
			{
				// Unsigned long long maps to ulong, and to long for Java, which has no unsigned
				// types.
				found = true;
				if (isPrivate)
				{
					if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
					{
						privateInit = "const ULong " + prefLast + " = " + pastDeclaration + ";";
					}
					else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
					{
						privateInit = "const long " + prefLast + " = " + pastDeclaration + ";";
					}
					else
					{
						privateInit = "const ulong " + prefLast + " = " + pastDeclaration + ";";
					}
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
				{
					pastInit = accessModifier + " const ulong " + prefLast + " = " + pastDeclaration + ";";
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
				{
					pastInit = accessModifier + " Const " + prefLast + " As ULong = " + pastDeclaration;
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
				{
					pastInit = accessModifier + " static final long " + prefLast + " = " + pastDeclaration + ";";
				}
			}
			else if (hasUInt)
			{
				// Unsigned values map to uint, and to int for Java.
				found = true;
				if (isPrivate)
				{
					if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
					{
						privateInit = "const UInteger " + prefLast + " = " + pastDeclaration + ";";
					}
					else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
					{
						privateInit = "const int " + prefLast + " = " + pastDeclaration + ";";
					}
					else
					{
						privateInit = "const uint " + prefLast + " = " + pastDeclaration + ";";
					}
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
				{
					pastInit = accessModifier + " const uint " + prefLast + " = " + pastDeclaration + ";";
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
				{
					pastInit = accessModifier + " Const " + prefLast + " As UInteger = " + pastDeclaration;
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
				{
					pastInit = accessModifier + " static final int " + prefLast + " = " + pastDeclaration + ";";
				}
			}
			else if (hasLongLong)
			{
				found = true;
				if (isPrivate)
				{
					if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
					{
						privateInit = "const Long " + prefLast + " = " + pastDeclaration + ";";
					}
					else
					{
						privateInit = "const long " + prefLast + " = " + pastDeclaration + ";";
					}
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
				{
					pastInit = accessModifier + " const long " + prefLast + " = " + pastDeclaration + ";";
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
				{
					pastInit = accessModifier + " Const " + prefLast + " As Long = " + pastDeclaration;
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
				{
					pastInit = accessModifier + " static final long " + prefLast + " = " + pastDeclaration + ";";
				}
			}
			else
			{
				// Remaining numeric values become int.
				found = true;
				if (isPrivate)
				{
					if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
					{
						privateInit = "const Integer " + prefLast + " = " + pastDeclaration + ";";
					}
					else
					{
						privateInit = "const int " + prefLast + " = " + pastDeclaration + ";";
					}
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
				{
					pastInit = accessModifier + " const int " + prefLast + " = " + pastDeclaration + ";";
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
				{
					pastInit = accessModifier + " Const " + prefLast + " As Integer = " + pastDeclaration;
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
				{
					pastInit = accessModifier + " static final int " + prefLast + " = " + pastDeclaration + ";";
				}
			}
		}

		// Nothing classified means the line is returned as it is.
		if (!found)
		{
			return;
		}

		// Inside a class the field declaration replaces the #define line, indented like it or by
		// one Tab when the line had no indentation.
		if (isPrivate && (privateInit.Length > 0))
		{
			string indenter = global::Constants.GetWhitespaceAtStartOfString(line);

			if (indenter.Length == 0)
			{
				indenter = DorbevoCommonForConvertCPlusToJava.Tab;
			}

			line = indenter + privateInit;
			return;
		}

		// Public constants go into Constants; the flag records whether the define sat inside an
		// #if block.
		Constants.Add(prefLast, new Replacement(prefLast, pastInit, (curly > 0)));

		// The #define line is left behind as a marker. C# gets "#define NAME". VB gets "#Const
		// NAME = " followed by the capitalized _g1739._g1804 token. Java gets the quoted statement
		// with "#define " changed to "#Const ". Any other language keeps the line unchanged.
		if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
		{
			line = global::Constants.GetWhitespaceAtStartOfString(line) + "#define " + prefLast;
			return;
		}

		if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
		{
			line = global::Constants.GetWhitespaceAtStartOfString(line) + "#Const " + prefLast + " = " + global::Constants.CapitalizeWords(_g1739._g1804);
			return;
		}

		if (SettingsLanguagesAndKeywords.Language != CodeLanguage.JavaCode)
		{
			return;
		}

		line = WarningHelper.StatementQuote.Replace("#define ", "#Const ");
	}

	/// <summary>
	/// Sets StdArrayType from one line. std::array means CPlus11. An array&lt;...&gt; with a single
	/// template argument, or any entry of boilerplates_CPlusCLI, means CPlusCLI. Otherwise the
	/// value stays Undetermined, so Cleanup tries the next line. "array&lt;int&gt;^ a" selects
	/// CPlusCLI, while "array&lt;int, 3&gt; a" changes nothing.
	/// </summary>
	private static void DetectArrayType(string line)
	{
		if (global::Constants.IndexOfVariantFromLeftOperand(line, "std::array", 0, false, true) > -1)
		{
			StdArrayType = CPlusPlusVersion.CPlus11;
			return;
		}

		int arrayIndex = -1;
		while ((arrayIndex = global::Constants.IndexOfVariant(line, "array<", arrayIndex + 1, false, true)) > -1)
		{
			int angleIndex = line.IndexOf('<', arrayIndex);
			string between = global::Constants.GetChildOrParentString(line, angleIndex, BracketType.Angle).Trim();
			if (global::Constants.SplitIgnoringNested(between, ',').Length == 1)
			{
				StdArrayType = CPlusPlusVersion.CPlusCLI;
				return;
			}
		}

		foreach (string boilerplate in boilerplates_CPlusCLI)
		{
			if (global::Constants.IndexOfVariantFromLeftOperand(line, boilerplate, 0, false, true) > -1)
			{
				StdArrayType = CPlusPlusVersion.CPlusCLI;
				return;
			}
		}
	}

	internal static string CleanupPassTwo(string s, bool showMessages)
	{
		string debuggingPath = "";
		if (ConversionOptions.DiagnosticsMode)
		{
			debuggingPath = Application.ExecutablePath + " CleanupPassTwo.txt";
		}

		List<string> lines = new List<string>();
		lines.AddRange(global::Constants.SplitLines(s));
		bool insideEnum = false;
		StringBuilder sb = new StringBuilder();
		string line = "";
		string trail = "";
		int i = -1;

		while (i < lines.Count - 1)
		{
			WarningHelper.BeginStatement();

			try
			{
				i++;
				int j = i;

				if (lines[i] == "ignore")
				{
					continue;
				}

				line = lines[i].TrimEnd('\r');

				if (ConversionOptions.DiagnosticsMode)
				{
					Utilities.RetainExpressions(debuggingPath, line);
				}

				if (line.Trim().Length != 0 && !line.TrimStart(new char[0]).StartsWith(WebURL, StringComparison.Ordinal) && !(line.Trim() == "{"))
				{
					// A closing-brace line ends an enum body.
					if (line.Trim() == "}" || line.Trim() == "};")
					{
						if (insideEnum)
						{
							insideEnum = false;
						}
					}
					else if (line.TrimStart(new char[0])[0] != '#')
					{
						// Lines starting with '#' skip this branch and pass through unchanged;
						// indexing [0] cannot fail because the trimmed line is non-empty.
						WarningHelper.StatementQuote = line;
						trail = "";
						DorbevoCommonForConvertCPlusToJava.ExtractComment(ref line, out trail);
						// Typedefs are applied first, so every later rewrite sees the underlying
						// types.
						ApplyTypedefs(ref line);

						if (!insideEnum && LineAnalysis.IsEnumHeader(line) && LineBlockUtilities.IsFollowedByBlock(line, lines, i))
						{
							insideEnum = true;
						}

						// Separates a pointer, reference or handle symbol wedged between names,
						// turning "int*p" into "int *p".
						SpaceBeforeOperator(ref line, '*');
						SpaceBeforeOperator(ref line, '&');
						SpaceBeforeOperator(ref line, '^');
						RemoveWideCharPrefixes(ref line);
						RemoveWideStringPrefixes(ref line);
						// MFC exception macros; END_CATCH lines come back as "ignore" and are
						// dropped.
						ConvertMfcExceptionMacros(ref line);

						if (line == "ignore")
						{
							continue;
						}

						if (line.Trim() == "BEGIN_INTERFACE" || line.Trim() == "END_INTERFACE")
						{
							line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
						}
						else
						{
							// From here on each step receives the output of the one before it,
							// starting with constructor parentheses and COM macros, then casts and
							// sizeof.
							AddMissingConstructorParens(ref line);
							ConvertSpecialMacros(ref line);
							FixArrayReturnPointer(ref line);
							DoReplacementBefore(ref line);
							SpecialSyntax.ConvertCasts(ref line);
							LineAnalysis.AddCastNotes(line);
							SpecialSyntax.ConvertSizeof(ref line);
							SpecialSyntax.ConvertTypeid(ref line);
							SpecialSyntax.ConvertConstCasts(ref line);

							if (!insideEnum)
							{
								DeclarationConverter.ConvertVoidAndTypes(ref line);
							}

							DoReplacementBefore2(ref line);

							// A bare "main()" gets an int return type, or Integer for VB.
							if (line.Trim() == "main()")
							{
								if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
								{
									line = global::Constants.GetWhitespaceAtStartOfString(line) + "Integer main()";
								}
								else
								{
									line = global::Constants.GetWhitespaceAtStartOfString(line) + "int main()";
								}
							}

							// Constant conditions written with 1 or 0 become true or false, with
							// spaces ignored in the comparison; "while ( 1 )" becomes "while
							// (true)".
							if (line.Trim().Replace(" ", "") == "if(1)")
							{
								line = global::Constants.GetWhitespaceAtStartOfString(line) + "if (true)";
							}
							else if (line.Trim().Replace(" ", "") == "if(0)")
							{
								line = global::Constants.GetWhitespaceAtStartOfString(line) + "if (false)";
							}
							else if (line.Trim().Replace(" ", "") == "else if(1)")
							{
								line = global::Constants.GetWhitespaceAtStartOfString(line) + "else if (true)";
							}
							else if (line.Trim().Replace(" ", "") == "else if(0)")
							{
								line = global::Constants.GetWhitespaceAtStartOfString(line) + "else if (false)";
							}
							else if (line.Trim().Replace(" ", "") == "while(1)")
							{
								line = global::Constants.GetWhitespaceAtStartOfString(line) + "while (true)";
							}
							else if (line.Trim().Replace(" ", "") == "while(0)")
							{
								line = global::Constants.GetWhitespaceAtStartOfString(line) + "while (false)";
							}

							LineBlockUtilities.NormalizeSpacing(ref line, lines, ref j);
							ConvertLibraryIdioms(ref line);
							DeclarationConverter.ConvertExpression(ref line);
							// Declspec handling may turn the line into "ignore", which drops it.
							ConvertDeclspec(ref line, sb);

							if (line == "ignore")
							{
								continue;
							}

							// Two fixed alignment macros are removed from lines containing the
							// _g1739._g1806 token.
							if (global::Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1806, 0, false, true) > -1)
							{
								global::Constants.ReplaceVariantFromLeftOperand(ref line, "_CRT_ALIGN(16) ", "", false, false, true);
								global::Constants.ReplaceVariantFromLeftOperand(ref line, "_CRT_ALIGN(8) ", "", false, false, true);
							}

							ConvertAccessModifiers(ref line);
							// Swaps two adjacent _g1739 tokens, putting _g1810 before _g1788.
							global::Constants.ReplaceVariant(ref line, _g1739._g1788 + " " + _g1739._g1810, _g1739._g1810 + " " + _g1739._g1788, false, false, true);

							if (StdArrayType == CPlusPlusVersion.CPlusCLI)
							{
								ConvertParensToBrackets(ref line);
								ConvertStdArrayToHandle(ref line);
							}
							else if (global::Constants.IndexOfVariantFromLeftOperand(line, "array<", 0, false, true) > -1)
							{
								WarningHelper.AddWarning(CommentKind.ToDo, "C++11 std::array is not converted since " + SettingsLanguagesAndKeywords.LanguageName + " does not allow fixed-size arrays for method return types or parameters:");
							}

							// static_assert lines are commented out with a warning.
							if (global::Constants.IndexOfVariantFromLeftOperand(line, "static_assert(", 0, false, true) > -1 || global::Constants.IndexOfVariantFromLeftOperand(line, "static_assert (", 0, false, true) > -1)
							{
								line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
								WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent in " + SettingsLanguagesAndKeywords.LanguageName + " to 'static_assert':");
							}

							// An inline namespace loses "inline" and gets a warning.
							int index = global::Constants.IndexOfVariantFromLeftOperand(line, "inline namespace ", 0, false, true);

							if (index > -1)
							{
								line = line.Remove(index, "inline ".Length);
								WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent in " + SettingsLanguagesAndKeywords.LanguageName + " to 'inline' namespaces:");
								WarningHelper.AddStatementQuote();
							}

							// alignas(...) is removed with a warning, while alignof only gets a
							// warning and stays.
							int alignasIndex = global::Constants.IndexOfVariantFromLeftOperand(line, "alignas(", 0, false, true);

							if (alignasIndex > -1)
							{
								int parenIndex = line.IndexOf('(', alignasIndex);
								int closeAlign = global::Constants.GetPositionCloseSymbol(line, parenIndex, BracketType.Round);
								if (closeAlign > -1)
								{
									line = line.Remove(alignasIndex, 1 + closeAlign - alignasIndex);
									WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent in " + SettingsLanguagesAndKeywords.LanguageName + " to 'alignas':");
									WarningHelper.AddStatementQuote();
								}
							}

							int alignOFIndex = global::Constants.IndexOfVariantFromLeftOperand(line, "alignof(", 0, false, true);

							if (alignOFIndex > -1)
							{
								int parenIndex = line.IndexOf('(', alignOFIndex);
								int closeAlign = global::Constants.GetPositionCloseSymbol(line, parenIndex, BracketType.Round);
								if (closeAlign > -1)
								{
									WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent in " + SettingsLanguagesAndKeywords.LanguageName + " to 'alignof':");
								}
							}

							// Drops a '%' right after '=', '(' or ',', and rewrites "=&" as " =
							// &".
							global::Constants.ReplaceVariant(ref line, " =% ", " = ", true);
							global::Constants.ReplaceVariant(ref line, " =%", " = ", true);
							global::Constants.ReplaceVariant(ref line, " = % ", " = ", true);
							global::Constants.ReplaceVariant(ref line, " = %", " = ", true);
							global::Constants.ReplaceVariant(ref line, "(%", "(", true);
							global::Constants.ReplaceVariant(ref line, "( %", "(", true);
							global::Constants.ReplaceVariant(ref line, ",%", ",", true);
							global::Constants.ReplaceVariant(ref line, ", %", ", ", true);
							global::Constants.ReplaceVariant(ref line, " =& ", " = &", true);
							global::Constants.ReplaceVariant(ref line, " =&", " = &", true);

							// Spaces around "->" and after "::" are removed before each "::" is
							// classified.
							global::Constants.ReplaceVariant(ref line, "-> ", "->", true, false, true);
							global::Constants.ReplaceVariant(ref line, " ->", "->", true, false, true);
							global::Constants.ReplaceVariant(ref line, ":: ", "::", true, false, true);

							// Each "::" is treated as global scope at line start, after
							// _g1739._g1794, after any character that cannot end a name except
							// '_', '>' and ']', or after a parenthesized group not preceded by a
							// name. A global one becomes "Global." for VB, DorbevoTempGlobalStr
							// plus '.' for C#, and nothing for Java. In C#, "x = ::f();" becomes
							// "x = DorbevoTempGlobal.f();".
							int colonIndex = -1;
							while ((colonIndex = global::Constants.IndexOfVariant(line, "::", colonIndex + 1, false, true)) > -1)
							{
								bool eraseGlobalNamespaceOp = false;
								bool eraseExtraSpace = false;
								if (colonIndex == 0)
								{
									eraseGlobalNamespaceOp = true;
								}
								else if (global::Constants.StringEndsWithIgnoringCase(line.Substring(0, colonIndex).TrimEnd(new char[0]), _g1739._g1794))
								{
									eraseGlobalNamespaceOp = true;
								}
								else
								{
									char prevChar = global::Constants.GetPreviousNonWhitespaceChar(line, colonIndex - 1);

									if ((!global::Constants.IsValidNameStartLetter(prevChar)) && (!char.IsDigit(prevChar)))
									{
										if (prevChar == ')')
										{
											// For a ')' before "::", the matching '(' is found,
											// and the operator is global when that group is not
											// itself preceded by a name or digit.
											int index_LastClose = line.LastIndexOf(')', colonIndex - 1);
											int beginningparen_index = global::Constants.GetPositionOpenSymbol(line, index_LastClose, BracketType.Round);

											if (beginningparen_index > -1 && beginningparen_index > 0)
											{
												char prevCharInContainer = global::Constants.GetPreviousNonWhitespaceChar(line, beginningparen_index - 1);

												if ((!global::Constants.IsValidNameStartLetter(prevCharInContainer)) && (!char.IsDigit(prevCharInContainer)))
												{
													eraseGlobalNamespaceOp = true;
												}
											}
										}
										else if ((prevChar != '_') && (prevChar != '>') && (prevChar != ']'))
										{
											eraseGlobalNamespaceOp = true;
										}
									}
									else if (Char.IsWhiteSpace(line[colonIndex - 1]))
									{
										eraseExtraSpace = true;
									}
								}

								if (eraseGlobalNamespaceOp)
								{
									if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
									{
										global::Constants.ReplaceAt(ref line, colonIndex, 2, "Global.");
									}
									else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
									{
										global::Constants.ReplaceAt(ref line, colonIndex, 2, DorbevoTempGlobalStr + ".");
									}
									else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
									{
										global::Constants.ReplaceAt(ref line, colonIndex, 2, "");
									}
								}
								else if (eraseExtraSpace)
								{
									global::Constants.ReplaceAt(ref line, colonIndex - 1, 1, "");
								}
							}

							// Removes spaces around '~' and '!' after "::", then separates them
							// from a preceding _g1739._g1810 token.
							if (line.IndexOf(':') > -1)
							{
								global::Constants.ReplaceVariant(ref line, ":: ~", "::~", true, false, true);
								global::Constants.ReplaceVariant(ref line, "::~ ", "::~", true, false, true);
								global::Constants.ReplaceVariant(ref line, ":: !", "::!", true, false, true);
								global::Constants.ReplaceVariant(ref line, "::! ", "::!", true, false, true);
							}

							global::Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1810 + "~", _g1739._g1810 + " ~", false, false, true);
							global::Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1810 + "!", _g1739._g1810 + " !", false, false, true);

							// isDeclaration means a method header followed by a block; the
							// operator-call and default-indexer rewrites below skip such lines.
							bool isDeclaration = LineBlockUtilities.IsFollowedByBlock(line, lines, i) && LineAnalysis.IsMethodHeader(line, "", true);

							// After the _g1739._g1785 token a space is put before each operator
							// character in CastyTest.
							if (line.IndexOf(_g1739._g1785, StringComparison.Ordinal) > -1)
							{
								foreach (char follower in CastyTest)
								{
									global::Constants.ReplaceVariant(ref line, _g1739._g1785 + follower, _g1739._g1785 + " " + follower, false, false, true);
								}

								// Explicit operator [] calls through '.', "->" or "::" become
								// subscripts: "a.operator [](3)" becomes "a[3]". The text from the
								// access symbol through the call's ')' is replaced by the
								// bracketed argument.
								if (!isDeclaration)
								{
									int operatorIndex = -1;
									while ((operatorIndex = global::Constants.IndexOfVariant(line, "operator []", operatorIndex + 1, false, true)) > 0)
									{
										char accessChar = global::Constants.GetPreviousNonWhitespaceChar(line, operatorIndex - 1);
										if (accessChar != '.' && accessChar != '>' && accessChar != ':')
										{
											continue;
										}

										int lenToClose = line.IndexOf(']', operatorIndex);

										if (lenToClose < line.Length - 1 && global::Constants.GetNextNonWhitespaceChar(line, lenToClose + 1) == '(')
										{
											int seekOpenParen = line.IndexOf('(', lenToClose + 1);
											int openAndCloseLen = global::Constants.GetPositionCloseSymbol(line, seekOpenParen, BracketType.Round);

											if (openAndCloseLen > -1)
											{
												string contentWithinParen = global::Constants.GetChildOrParentString(line, seekOpenParen, openAndCloseLen).Trim();

												if (accessChar == '>')
												{
													int charRemove = line.LastIndexOf("->", operatorIndex);

													if (charRemove > -1)
													{
														global::Constants.ReplaceAt(ref line, charRemove, 1 + openAndCloseLen - charRemove, "[" + contentWithinParen + "]");
													}
												}
												else if (accessChar == '.')
												{
													int charRemove = line.LastIndexOf('.', operatorIndex);

													global::Constants.ReplaceAt(ref line, charRemove, 1 + openAndCloseLen - charRemove, "[" + contentWithinParen + "]");
												}
												else if (accessChar == ':')
												{
													int charRemove = line.LastIndexOf("::", operatorIndex);

													if (charRemove > -1)
													{
														global::Constants.ReplaceAt(ref line, charRemove, 1 + openAndCloseLen - charRemove, "[" + contentWithinParen + "]");
													}
												}
											}
										}
									}
								}
							}

							// A default indexer reached through "::" or "->" loses "::default" or
							// "->default", so "p->default[2]" becomes "p[2]".
							if (!isDeclaration)
							{
								int classIndex = -1;
								while ((classIndex = global::Constants.IndexOfVariant(line, "default[", classIndex + 1, false, true)) > 0)
								{
									if (line.Substring(0, classIndex).EndsWith("::") || line.Substring(0, classIndex).EndsWith("->"))
									{
										line = line.Remove(classIndex - 2, 2 + "default".Length);
									}
								}
							}

							// ". " becomes "." unless the line contains "...".
							if (global::Constants.IndexOfVariant(line, ". ", 0, false, true) > -1 && !line.Contains("..."))
							{
								global::Constants.ReplaceVariant(ref line, ". ", ".", true, false, true);
							}

							line = line.Replace(DorbevoTempImmunityStr, "");
						}
					}
				}

				WarningHelper.AppendPendingWarnings(sb);

				if (sb.Length == 0)
				{
					sb.Append(line);
				}
				else
				{
					sb.Append(global::Constants.NewLineString + line);
				}

				if (trail.Length > 0)
				{
					sb.Append(" //" + trail);
					trail = "";
				}
			}
			catch
			{
				WarningHelper.Suppress = false;
				WarningHelper.AppendWarning(sb, CommentKind.ToDo, "The following line could not be converted:");
				sb.Append(global::Constants.NewLineString + WarningHelper.StatementQuote);
			}
		}

		if (ConversionOptions.DiagnosticsMode)
		{
			File.Delete(debuggingPath);
		}

		return sb.ToString();
	}

	/// <summary>
	/// Typedef replacement as in pass one with the last flag set, followed by removal of the
	/// DorbevoTempFlag_ suffix.
	/// </summary>
	private static void ApplyTypedefs(ref string line)
	{
		bool applied;
		List<string> appliedNames;
		Typedefs.ReplaceTypedefs(ref line, KnownTypedefs, out appliedNames, out applied, false, true);
		line = line.Replace("DorbevoTempFlag_", "");
	}

	/// <summary>
	/// Decides whether one conditional directive selects its branch, given the defined names.
	/// "#else if" is rewritten to "#elif" first. #ifdef and #ifndef test one name and are checked
	/// before the "#if" prefix they share. #if and #elif go to EvaluateCondition. Any other
	/// directive is false.
	/// </summary>
	private static bool IsConditionTrue(string directive, Dictionary<string, string> defines)
	{
		global::Constants.ReplaceVariant(ref directive, "#else if", "#elif", true, false, true);

		if (directive.StartsWith("#ifdef "))
		{
			string name = directive.Substring("#ifdef ".Length).Trim();
			if (defines.ContainsKey(name))
			{
				return true;
			}
		}
		else if (directive.StartsWith("#ifndef "))
		{
			string name = directive.Substring("#ifndef ".Length).Trim();
			if (!defines.ContainsKey(name))
			{
				return true;
			}
		}
		else if (directive.StartsWith("#if"))
		{
			string condition = directive.Substring("#if".Length).Trim();
			if (EvaluateCondition(condition, defines))
			{
				return true;
			}
		}
		else if (directive.StartsWith("#elif"))
		{
			string condition = directive.Substring("#elif".Length).Trim();
			if (EvaluateCondition(condition, defines))
			{
				return true;
			}
		}
		else
		{
			return false;
		}

		return false;
	}

	/// <summary>
	/// A bare name that is defined is true at once. Otherwise each defined(X) or "defined X"
	/// becomes 1 or 0, and what remains is evaluated only if it holds nothing but 0, 1, '!',
	/// '&amp;', '|', parentheses and spaces. Any other character, such as a number or an undefined
	/// name, gives false. With A defined, "defined(A) &amp;&amp; !defined(B)" becomes "1 &amp;&amp;
	/// !0".
	/// </summary>
	private static bool EvaluateCondition(string condition, Dictionary<string, string> defines)
	{
		if (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(condition) && defines.ContainsKey(condition))
		{
			return true;
		}

		int definedIndex = -1;
		// The search resumes one past the start of each replacement, which is now a single digit.
		while ((definedIndex = global::Constants.IndexOfVariantFromLeftOperand(condition, "defined", definedIndex + 1, false, true)) > -1)
		{
			int afterDefined = definedIndex + "defined".Length;
			if (afterDefined < condition.Length)
			{
				string name;
				int nameEnd;
				if (global::Constants.GetNextNonWhitespaceChar(condition, afterDefined) == '(')
				{
					int openParen = condition.IndexOf('(', afterDefined);
					int closeParen = global::Constants.GetPositionCloseSymbol(condition, openParen, BracketType.Round);
					nameEnd = closeParen + 1;
					name = global::Constants.GetChildOrParentString(condition, openParen, closeParen).Trim();
				}
				else
				{
					name = global::Constants.GetNamespaceAtStart(condition.Substring(afterDefined));
					nameEnd = condition.IndexOf(name, afterDefined) + name.Length;
				}

				if (name.Length != 0)
				{
					if (defines.ContainsKey(name))
					{
						global::Constants.ReplaceAt(ref condition, definedIndex, nameEnd - definedIndex, "1");
					}
					else
					{
						global::Constants.ReplaceAt(ref condition, definedIndex, nameEnd - definedIndex, "0");
					}
				}
			}
		}

		if (global::Constants.ContainsCharNotIn(condition, "01!&|() "))
		{
			return false;
		}

		return BooleanExpression.Evaluate(condition);
	}

	/// <summary>
	/// Evaluates the chain that starts at index and comments out or marks the lines of branches not
	/// taken, through the matching #endif. sums is the #if depth, wasFirstMet says whether the
	/// current top-level branch is active, and foundTwoOSomeThing records that a branch was already
	/// taken, so later #elif and #else branches stay inactive.
	/// </summary>
	private static void HandleSimpleMacro(ref string line, List<string> lines, int index, Dictionary<string, string> defines)
	{
		string directive = line.TrimStart(new char[0]);
		bool wasFirstMet = IsConditionTrue(directive, defines);
		int sums = 1;
		bool foundTwoOSomeThing = false;

		for (int lineIndex = index + 1; lineIndex < lines.Count; lineIndex++)
		{
			bool closer = false;
			bool met = false;
			bool elseMet = false;
			string another = lines[lineIndex].TrimStart(new char[0]);

			if (another.StartsWith("#if", StringComparison.Ordinal))
			{
				sums += 1;
			}
			else if (another.StartsWith("#endif", StringComparison.Ordinal))
			{
				sums -= 1;

				// A depth of zero marks the chain's own #endif, the last line touched.
				if (sums == 0)
				{
					closer = true;
				}
			}
			else if ((another.StartsWith("#elif", StringComparison.Ordinal)) || (another.StartsWith("#else if", StringComparison.Ordinal)))
			{
				// Top-level #elif: leaving an active branch ends selection for good, while an
				// untaken chain takes this branch if its condition holds.
				if (sums == 1)
				{
					if (wasFirstMet)
					{
						wasFirstMet = false;
						foundTwoOSomeThing = true;
					}
					else if (!foundTwoOSomeThing && IsConditionTrue(another, defines))
					{
						wasFirstMet = true;
					}

					met = true;
				}
			}
			else if ((another.StartsWith("#else", StringComparison.Ordinal)) && (sums == 1))
			{
				if (wasFirstMet)
				{
					wasFirstMet = false;
					foundTwoOSomeThing = true;
				}
				else if (!foundTwoOSomeThing)
				{
					wasFirstMet = true;
				}

				elseMet = true;
			}

			// Inactive lines, and the chain's own #elif, #else and #endif, become "ignore" with
			// OmitPreprocessedInactiveCode; otherwise directives get "///" and code gets "//".
			// With A defined, "#ifdef A / x / #else / y / #endif" keeps x and comments out #else,
			// y and #endif.
			if (!wasFirstMet || closer || met || elseMet)
			{
				if (SettingsPreprocessorAndConstants.OmitPreprocessedInactiveCode)
				{
					lines[lineIndex] = "ignore";
				}
				else if (another.StartsWith("#"))
				{
					lines[lineIndex] = "///" + lines[lineIndex];
				}
				else
				{
					lines[lineIndex] = WebURL + lines[lineIndex];
				}
			}

			if (closer)
			{
				break;
			}
		}

		// The directive that starts the chain is dropped or prefixed with "///" in the same way.
		if (SettingsPreprocessorAndConstants.OmitPreprocessedInactiveCode)
		{
			line = "ignore";
			return;
		}

		line = "///" + line;
	}

	/// <summary>
	/// Collapses a parenthesized pointer or reference to an array into a plain array declarator
	/// when the brackets end the statement or come before '='. For "int (*p)[10];", ")[" is at 7
	/// and its '(' at 4 with '*' after it. The brackets close at 11 with ';' next, and "int" is a
	/// name, so ')', '*' and '(' are removed, giving "int p[10];".
	/// </summary>
	private static void FixArrayReturnPointer(ref string line)
	{
		int bracketIndex = global::Constants.IndexOfVariant(line, ")[", 0, false, true);
		if (bracketIndex == -1)
		{
			bracketIndex = global::Constants.IndexOfVariant(line, ") [", 0, false, true);
		}

		if (bracketIndex == -1)
		{
			return;
		}

		int openParen = global::Constants.GetPositionOpenSymbol(line, bracketIndex, BracketType.Round);
		if (openParen > -1)
		{
			char pointerChar = global::Constants.GetNextNonWhitespaceChar(line, openParen + 1);
			if (pointerChar == '&' || pointerChar == '*')
			{
				int openBracket = line.IndexOf('[', bracketIndex);
				int closeBracket = global::Constants.GetPositionCloseSymbol(line, openBracket, BracketType.Square);
				if (closeBracket > -1)
				{
					char following;
					if (closeBracket == line.Length - 1)
					{
						following = '\0';
					}
					else
					{
						following = global::Constants.GetNextNonWhitespaceChar(line, closeBracket + 1);
					}

					if (following == '\0' || following == ';' || following == '=')
					{
						string beforeParen = line.Substring(0, openParen).Trim();
						if (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(beforeParen))
						{
							// Removing from right to left keeps the earlier indexes valid.
							line = line.Remove(bracketIndex, 1);
							int pointerIndex = line.IndexOf(pointerChar, openParen + 1);
							line = line.Remove(pointerIndex, 1);
							line = line.Remove(openParen, 1);
							global::Constants.RemoveExtraWhitespace(ref line);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// First, each DorbevoBraceInitializerStr marker directly followed by a balanced {...} is
	/// deleted and the braces are wrapped in parentheses, so the marked "Foo f{1, 2};" becomes "Foo
	/// f({1, 2});". Second, inside each parenthesized group a brace list that follows a name
	/// becomes "({...})", turning "f(Point{1, 2})" into "f(Point({1, 2}))". The second pass stops
	/// at a group when "struct" occurs from that '(' on.
	/// </summary>
	private static void ConvertBraceInitializers(ref string line)
	{
		int markerIndex = -1;
		while ((markerIndex = line.IndexOf(DorbevoBraceInitializerStr, markerIndex + 1)) > -1)
		{
			int afterMarker = markerIndex + DorbevoBraceInitializerStr.Length;
			if (afterMarker < line.Length && global::Constants.GetNextNonWhitespaceChar(line, afterMarker) == '{')
			{
				int openBrace = line.IndexOf('{', afterMarker);
				int closeBrace = global::Constants.GetPositionCloseSymbol(line, openBrace, BracketType.Curly);
				if (closeBrace > -1)
				{
					line = line.Insert(closeBrace + 1, ")");
					line = line.Insert(openBrace, "(");
					line = line.Remove(markerIndex, DorbevoBraceInitializerStr.Length);
				}
			}
		}

		int parenIndex = -1;
		while ((parenIndex = global::Constants.IndexOfVariant(line, '(', parenIndex + 1, false)) > -1)
		{
			int closeParen = global::Constants.GetPositionCloseSymbol(line, parenIndex, BracketType.Round);
			int braceIndex = parenIndex + 1;
			while ((braceIndex = global::Constants.IndexOfVariant(line, '{', braceIndex + 1, false)) > -1 && braceIndex < closeParen)
			{
				char previous = global::Constants.GetPreviousNonWhitespaceChar(line, braceIndex - 1);
				if (global::Constants.IsValidNameStartLetter(previous) || char.IsDigit(previous) || previous == '_')
				{
					if (global::Constants.IndexOfVariantFromLeftOperand(line, "struct", parenIndex, false, true) > -1)
					{
						break;
					}

					int closeBrace = global::Constants.GetPositionCloseSymbol(line, braceIndex, BracketType.Curly);
					if (closeBrace > -1 && closeBrace < closeParen)
					{
						line = line.Insert(closeBrace + 1, ")");
						line = line.Insert(braceIndex, "(");
					}
				}
			}
		}
	}

	private static void ConvertAccessModifiers(ref string line)
	{
		string internalKeyword = "internal";
		string protectedKeyword = "protected";

		if (line.IndexOf(':') > -1)
		{
			global::Constants.ReplaceVariant(ref line, _g1739._g1787 + " " + _g1739._g1790 + ":", internalKeyword + ":", true, false, true);
			global::Constants.ReplaceVariant(ref line, _g1739._g1790 + " " + _g1739._g1787 + ":", internalKeyword + ":", true, false, true);
			global::Constants.ReplaceVariant(ref line, _g1739._g1789 + " " + _g1739._g1790 + ":", protectedKeyword + " " + internalKeyword + ":", true, false, true);
			global::Constants.ReplaceVariant(ref line, _g1739._g1790 + " " + _g1739._g1789 + ":", protectedKeyword + " " + internalKeyword + ":", true, false, true);
		}

		if (global::Constants.IndexOfVariant(line, _g1739._g1789 + " " + _g1739._g1787, 0, false, true) > -1 || global::Constants.IndexOfVariant(line, _g1739._g1787 + " " + _g1739._g1789, 0, false, true) > -1)
		{
			WarningHelper.AddWarning(CommentKind.ToDo, "The 'protected private' C++ modifier does not translate to any " + SettingsLanguagesAndKeywords.LanguageName + " access modifier:");
			WarningHelper.AddStatementQuote();

			global::Constants.ReplaceVariant(ref line, _g1739._g1789 + " " + _g1739._g1787 + ":", protectedKeyword + ":", true, false, true);
			global::Constants.ReplaceVariant(ref line, _g1739._g1787 + " " + _g1739._g1789 + ":", protectedKeyword + ":", true, false, true);
		}

		// The first _g1739._g1787 token that is neither followed by ':' nor preceded by ':' or ','
		// becomes "internal".
		int privateIndex = global::Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1787, 0, false, true);

		if (privateIndex > -1)
		{
			int indexPastPrivate = privateIndex + _g1739._g1787.Length;

			if (indexPastPrivate < line.Length && global::Constants.GetNextNonWhitespaceChar(line, indexPastPrivate) != ':')
			{
				bool replaceWithInternal;
				if (privateIndex == 0)
				{
					replaceWithInternal = true;
				}
				else
				{
					char charBefore = global::Constants.GetPreviousNonWhitespaceChar(line, privateIndex - 1);
					if ((charBefore != ':') && (charBefore != ','))
					{
						replaceWithInternal = true;
					}
					else
					{
						replaceWithInternal = false;
					}
				}

				if (replaceWithInternal)
				{
					global::Constants.ReplaceAt(ref line, privateIndex, _g1739._g1787.Length, internalKeyword);
				}
			}
		}
	}

	/// <summary>
	/// Merges each directive ending in a backslash with the following lines until one no longer
	/// ends in a backslash. The consumed lines become "ignore", and block comments are then cut out
	/// of the merged text. "#define ADD(a, b) \" followed by "  ((a) + (b))" becomes "#define
	/// ADD(a, b)   ((a) + (b))". The last line of the list is not examined.
	/// </summary>
	internal static void LineContinuationEscapeToMultiline(List<string> lines)
	{
		int index = -1;
		while (index < lines.Count - 1)
		{
			index++;
			if (index < lines.Count - 1 && lines[index].TrimStart(new char[0]).StartsWith("#", StringComparison.Ordinal))
			{
				lines[index] = DorbevoCommonForConvertCPlusToJava.RemoveExtraneousPrepStatements(lines[index]);
				if (lines[index].TrimEnd(new char[0]).EndsWith("\\", StringComparison.Ordinal))
				{
					int nextIndex = index;
					while (lines[index].TrimEnd(new char[0]).EndsWith("\\", StringComparison.Ordinal))
					{
						int slashIndex = lines[index].LastIndexOf('\\');
						nextIndex++;
						lines[index] = lines[index].Substring(0, slashIndex) + lines[nextIndex];
						lines[nextIndex] = "ignore";
					}

					int commentStart = -1;
					while ((commentStart = global::Constants.IndexOfVariant(lines[index], "/*", commentStart + 1, false, true)) > -1)
					{
						int commentEnd = lines[index].IndexOf("*/", commentStart);
						if (commentEnd > -1)
						{
							lines[index] = lines[index].Substring(0, commentStart) + lines[index].Substring(commentEnd + 2);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Rewrites library idioms and compiler-specific names on one line. Each replacement group
	/// below runs on every line in the order written.
	/// </summary>
	private static void ConvertLibraryIdioms(ref string line)
	{
		// BOOST_FOREACH(x, items) becomes "for (x : items)", but only when the macro's ')' ends
		// the line and there are exactly two arguments.
		if (line.TrimStart(new char[0]).StartsWith("BOOST_FOREACH("))
		{
			int paren = line.IndexOf('(');
			int closeForeachParen = global::Constants.GetPositionCloseSymbol(line, paren, BracketType.Round);

			if (closeForeachParen == line.Length - 1)
			{
				string content = global::Constants.GetChildOrParentString(line, paren, closeForeachParen).Trim();
				string[] args = global::Constants.SplitIgnoringNested(content, ',');

				if (args.Length == 2)
				{
					line = global::Constants.GetWhitespaceAtStartOfString(line) + "for (" + args[0].Trim() + " : " + args[1].Trim() + ")";
				}
			}
		}

		// Smart pointer types become raw pointers and make_shared calls become new-expressions.
		// "std::shared_ptr<Foo>" becomes "Foo*", and "std::make_shared<Foo>(1)" becomes "new
		// Foo(1)", with the argument list left as it was.
		foreach (string boostSharedPtr in BoostSharedPtrs)
		{
			int boostSharedPtrIndex = -1;

			while ((boostSharedPtrIndex = global::Constants.IndexOfVariantFromLeftOperand(line, boostSharedPtr, boostSharedPtrIndex + 1, false, true)) > -1)
			{
				int startBoostIndex = boostSharedPtrIndex + boostSharedPtr.Length;

				if (global::Constants.GetNextNonWhitespaceChar(line, startBoostIndex) == '<')
				{
					int pauseGreaterThan = line.IndexOf('<', startBoostIndex);
					int holdClosingIndex = global::Constants.GetIndexCloseAngleBracket(line, pauseGreaterThan);

					if (holdClosingIndex > -1)
					{
						string whatsBetweenErrRefs = global::Constants.GetChildOrParentString(line, pauseGreaterThan, holdClosingIndex).Trim();

						global::Constants.ReplaceAt(ref line, boostSharedPtrIndex, 1 + holdClosingIndex - boostSharedPtrIndex, whatsBetweenErrRefs + "*");
					}
				}
			}
		}

		foreach (string boostMakeSharedPtr in BoostMakeSharePtrs)
		{
			int boostMakeSharedPtrIndex = -1;

			while ((boostMakeSharedPtrIndex = global::Constants.IndexOfVariantFromLeftOperand(line, boostMakeSharedPtr, boostMakeSharedPtrIndex + 1, false, true)) > -1)
			{
				int startBoostArg = boostMakeSharedPtrIndex + boostMakeSharedPtr.Length;

				if (global::Constants.GetNextNonWhitespaceChar(line, startBoostArg) == '<')
				{
					int pauseBeforeGreaterThan = line.IndexOf('<', startBoostArg);
					int holdMatchingDelimIndex = global::Constants.GetIndexCloseAngleBracket(line, pauseBeforeGreaterThan);
					if (holdMatchingDelimIndex > -1)
					{
						string whatsBetweenErrRefs = global::Constants.GetChildOrParentString(line, pauseBeforeGreaterThan, holdMatchingDelimIndex).Trim();

						global::Constants.ReplaceAt(ref line, boostMakeSharedPtrIndex, 1 + holdMatchingDelimIndex - boostMakeSharedPtrIndex, "new " + whatsBetweenErrRefs);
					}
				}
			}
		}

		global::Constants.ReplaceVariant(ref line, "(string)\"", "\"", true, false, false);
		global::Constants.ReplaceVariant(ref line, "* *", "**", true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "new struct ", "new ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "new class ", "new ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "cli::pin_ptr", "pin_ptr", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "cli::array", "array", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "cli::safe_cast", "safe_cast", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "std::array", "array", true, false, true);

		if (line.Contains("__"))
		{
			if (global::Constants.IndexOfVariantFromLeftOperand(line, "__LINE__", 0, false, true) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no direct equivalent in " + SettingsLanguagesAndKeywords.LanguageName + " to the C++ __LINE__ macro:");
			}

			if (global::Constants.IndexOfVariantFromLeftOperand(line, "__FILE__", 0, false, true) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no direct equivalent in " + SettingsLanguagesAndKeywords.LanguageName + " to the C++ __FILE__ macro:");
			}

			if (global::Constants.IndexOfVariantFromLeftOperand(line, "__DATE__", 0, false, true) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no direct equivalent in " + SettingsLanguagesAndKeywords.LanguageName + " to the C++ __DATE__ macro:");
			}

			if (global::Constants.IndexOfVariantFromLeftOperand(line, "__TIME__", 0, false, true) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no direct equivalent in " + SettingsLanguagesAndKeywords.LanguageName + " to the C++ __TIME__ macro:");
			}

			if (global::Constants.IndexOfVariantFromLeftOperand(line, "__STDC__", 0, false, true) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no direct equivalent in " + SettingsLanguagesAndKeywords.LanguageName + " to the C++ __STDC__ macro:");
			}

			if (global::Constants.IndexOfVariantFromLeftOperand(line, "__cplusplus", 0, false, true) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no direct equivalent in " + SettingsLanguagesAndKeywords.LanguageName + " to the C++ __cplusplus macro:");
			}

			if (global::Constants.IndexOfVariantFromLeftOperand(line, "__FUNCSIG__", 0, false, true) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no direct equivalent in " + SettingsLanguagesAndKeywords.LanguageName + " to the C++ __FUNCSIG__ macro:");
			}

			if (global::Constants.IndexOfVariantFromLeftOperand(line, "__FUNCTION__", 0, false, true) > -1)
			{
				if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
				{
					WarningHelper.AddWarning(CommentKind.ToDo, "There is no direct equivalent in " + SettingsLanguagesAndKeywords.LanguageName + " to the C++ __FUNCTION__ macro:");
				}
				else
				{
					global::Constants.ReplaceVariantFromLeftOperand(ref line, "__FUNCTION__", "System.Reflection.MethodBase.GetCurrentMethod().Name", true, false, true);
				}
			}

			global::Constants.ReplaceVariantFromLeftOperand(ref line, "__box ", "", true, false, true);

			// __box(x) becomes x. The '(' is five characters after "__box"; its matching ')' is
			// removed first, then the six characters "__box(", so boxIndex stays valid.
			int boxIndex = -1;
			while ((boxIndex = global::Constants.IndexOfVariantFromLeftOperand(line, "__box(", boxIndex + 1, false, true)) > -1)
			{
				int parenIndex = boxIndex + 5;
				int closeIndex = global::Constants.GetPositionCloseSymbol(line, parenIndex, BracketType.Round);

				line = line.Remove(closeIndex, 1);
				line = line.Remove(boxIndex, 6);
			}

			// __identifier(name) becomes @name, with the parentheses removed from right to left.
			int identifierIndex = -1;
			while ((identifierIndex = global::Constants.IndexOfVariant(line, "__identifier", identifierIndex + 1, false, true)) > -1)
			{
				if (global::Constants.GetNextNonWhitespaceChar(line, identifierIndex + "__identifier".Length) == '(')
				{
					int openParenIndex = line.IndexOf('(', identifierIndex);
					int closeParenIndex = global::Constants.GetPositionCloseSymbol(line, openParenIndex, BracketType.Round);

					if (closeParenIndex > -1)
					{
						line = line.Remove(closeParenIndex, 1);
						line = line.Remove(openParenIndex, 1);
						line = line.Remove(identifierIndex, "__identifier".Length);
						line = line.Insert(identifierIndex, "@");
					}
				}
			}
		}

		// Two adjacent tokens, _g1739._g1818 and ManagedNewModifier, collapse into _g1739._g1782.
		global::Constants.ReplaceVariant(ref line, _g1739._g1818 + " " + _g1739.ManagedNewModifier + " ", _g1739._g1782 + " ", true, false, !(SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode));

		// Only a "typename " at the very start of the line is removed.
		if (line.StartsWith("typename ", StringComparison.Ordinal))
		{
			global::Constants.ReplaceVariant(ref line, "typename ", "", false);
		}

		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__" + _g1739.Hook, _g1739.HookReplacement, true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, _g1739.Hook, _g1739.HookReplacement, true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "S\"", "\"", true, false, true);

		// A parameter list holding only the _g1739._g1811 token, with optional inner spaces, is
		// emptied. After '=', '(' or ',' the whole parenthesized group is removed; elsewhere only
		// its contents, leaving "()".
		if (line.IndexOf('(') > -1)
		{
			string voidParameter = "(" + _g1739._g1811 + ")";
			global::Constants.ReplaceVariant(ref line, "( " + _g1739._g1811 + " )", voidParameter, true, false, true);
			int voidIndex = -1;
			while ((voidIndex = global::Constants.IndexOfVariant(line, voidParameter, voidIndex + 1, false, true)) > -1)
			{
				if (voidIndex > 0)
				{
					char previous = global::Constants.GetPreviousNonWhitespaceChar(line, voidIndex - 1);
					if (previous == '=' || previous == '(' || previous == ',')
					{
						line = line.Remove(voidIndex, voidParameter.Length);
					}
					else
					{
						line = line.Remove(voidIndex + 1, voidParameter.Length - 2);
					}
				}
			}
		}

		// endl becomes a line-feed value: ControlChars.Lf for VB, a "\n" string literal otherwise.
		if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
		{
			global::Constants.ReplaceVariantFromLeftOperand(ref line, "endl", "ControlChars.Lf", true, false, true);
		}
		else
		{
			global::Constants.ReplaceVariantFromLeftOperand(ref line, "endl", "\"\\n\"", true, false, true);
		}

		if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
		{
			global::Constants.ReplaceVariantFromLeftOperand(ref line, "null", "Nothing", true, false, true);
		}

		// NULL and nullptr map to _g1739._g1783, TRUE and FALSE to 1 and 0, and upper-case OR and
		// AND to bitwise operators; gcnew becomes _g1739._g1782.
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "NULL", _g1739._g1783, true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "TRUE", "1", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "FALSE", "0", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "OR", "|", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "AND", "&", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "nullptr", _g1739._g1783, true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__nullptr", _g1739._g1783, true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "gcnew ", _g1739._g1782 + " ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "gcnew(", _g1739._g1782 + "(", true, false, true);

		// A comparison with _g1739._g1783 on the left is turned around. The operand after "==" is
		// cut out and inserted before the token with " == ", so "if (NULL == p)", after the
		// mapping above, ends up with p on the left.
		if (line.Contains("=="))
		{
			int nullIndex = -1;
			while ((nullIndex = global::Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1783, nullIndex + 1, false, true)) > -1)
			{
				int afterNull = nullIndex + _g1739._g1783.Length;
				if (afterNull < line.Length && line.Substring(afterNull).TrimStart(new char[0]).StartsWith("==", StringComparison.Ordinal))
				{
					int equalsIndex = line.IndexOf("==", afterNull);
					string operand = global::Constants.CPPGetNameAfterBinarySymbol(line, equalsIndex + 1, true, true).Trim();
					int operandIndex = line.IndexOf(operand, equalsIndex + 1, StringComparison.Ordinal);
					int operandEnd = operandIndex + operand.Length;
					line = line.Remove(afterNull, operandEnd - afterNull);
					line = line.Insert(nullIndex, operand + " == ");
				}
			}
		}

		// new(nothrow) in any of its four spacings becomes plain _g1739._g1782, and the extra
		// whitespace is removed.
		if (line.IndexOf('(') > -1 && global::Constants.IndexOfVariantFromLeftOperand(line, "nothrow", 0, false, true) > -1)
		{
			global::Constants.ReplaceVariantFromLeftOperand(ref line, "new ( nothrow )", _g1739._g1782 + " ", true, false, true);
			global::Constants.ReplaceVariantFromLeftOperand(ref line, "new (nothrow)", _g1739._g1782 + " ", true, false, true);
			global::Constants.ReplaceVariantFromLeftOperand(ref line, "new( nothrow )", _g1739._g1782 + " ", true, false, true);
			global::Constants.ReplaceVariantFromLeftOperand(ref line, "new(nothrow)", _g1739._g1782 + " ", true, false, true);
			global::Constants.RemoveExtraWhitespace(ref line);
		}
	}

	/// <summary>
	/// Handles the first __declspec(...) on the line. dllimport on a method prototype becomes a
	/// DllImport attribute with "&lt;dll file name&gt;" to fill in. The _g1739._g1788 modifier with
	/// get= or put= is recorded and the line dropped. deprecated becomes an Obsolete attribute with
	/// the same message. Anything else is removed with a warning.
	/// </summary>
	private static void ConvertDeclspec(ref string line, StringBuilder sb)
	{
		int declspecIndex = global::Constants.IndexOfVariantFromLeftOperand(line, "__declspec", 0, false, true);
		if (declspecIndex > -1 && global::Constants.GetNextNonWhitespaceChar(line, declspecIndex + "__declspec".Length) == '(')
		{
			int openParen = line.IndexOf('(', declspecIndex);
			int closeParen = global::Constants.GetPositionCloseSymbol(line, openParen, BracketType.Round);
			if (closeParen > -1)
			{
				// One space after the ')' is removed first, so deleting the declspec leaves no
				// double space.
				if (closeParen + 1 < line.Length && line[closeParen + 1] == ' ')
				{
					line = line.Remove(closeParen + 1, 1);
				}

				bool handled = false;
				int declspecLength = 1 + closeParen - declspecIndex;
				string modifier = global::Constants.GetNamespaceAtStart(line.Substring(openParen + 1));

				if (modifier == "dllimport")
				{
					if (line.EndsWith(";", StringComparison.Ordinal))
					{
						string withoutDeclspec = line.Remove(declspecIndex, declspecLength);
						if (LineAnalysis.IsMethodHeader(withoutDeclspec, "", false))
						{
							if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
							{
								WarningHelper.AddWarning(CommentKind.ToDo, "Enter the dll name in the loadLibrary call for the dll containing this method:");
							}
							else
							{
								WarningHelper.AddWarning(CommentKind.ToDo, "Enter the dll name in the following attribute:");
							}

							WarningHelper.AddStatementQuote();

							// _g1739._g1761 is put before the declaration when the line does not
							// already contain it.
							if (global::Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1761, 0, false, true) > -1)
							{
								line = global::Constants.GetWhitespaceAtStartOfString(line) + "[DllImport(<dll file name>)]" + withoutDeclspec.TrimStart(new char[0]);
							}
							else
							{
								line = global::Constants.GetWhitespaceAtStartOfString(line) + "[DllImport(<dll file name>)]" + _g1739._g1761 + " " + withoutDeclspec.TrimStart(new char[0]);
							}

							handled = true;
						}
					}
				}
				else if (modifier == _g1739._g1788)
				{
					// The property name is the last name before the trailing ';' or brackets.
					// Spaces are removed from the accessor list, so "(get=GetCount, put=SetCount)"
					// yields getter "GetCount" and setter "SetCount".
					string propertyName = global::Constants.GetVariableNameAtEnd(line.TrimEnd(new char[] { ';', ' ', ']', '[' }));
					if (propertyName.Length > 0)
					{
						int accessorParen = line.IndexOf('(', openParen + 1);
						string accessors = global::Constants.GetChildOrParentString(line, accessorParen, BracketType.Round).Replace(" ", "");
						int getIndex = accessors.IndexOf("get=", StringComparison.Ordinal);
						int putIndex = accessors.IndexOf("put=", StringComparison.Ordinal);
						if (getIndex > -1 || putIndex > -1)
						{
							string getter;
							if (getIndex > -1)
							{
								getter = global::Constants.GetNamespaceAtStart(accessors.Substring(getIndex + "get=".Length));
							}
							else
							{
								getter = "";
							}

							string setter;
							if (putIndex > -1)
							{
								setter = global::Constants.GetNamespaceAtStart(accessors.Substring(putIndex + "put=".Length));
							}
							else
							{
								setter = "";
							}

							DeclspecProperties.Add(new PropertyAccessors(getter, setter, propertyName));
							handled = true;
							line = "ignore";
						}
					}
				}
				else if (modifier == "deprecated")
				{
					handled = true;
					int messageParen = line.IndexOf('(', openParen + 1);
					string message;
					if (messageParen > -1 && messageParen < closeParen)
					{
						message = global::Constants.GetChildOrParentString(line, messageParen, BracketType.Round).Trim();
					}
					else
					{
						message = "";
					}

					line = global::Constants.GetWhitespaceAtStartOfString(line) + "[Obsolete(" + message + ")]" + line.Remove(declspecIndex, declspecLength);
				}

				if (!handled)
				{
					WarningHelper.StatementQuote = line;
					line = line.Remove(declspecIndex, declspecLength);
					WarningHelper.AddWarning(CommentKind.Warning, "Most '__declspec' modifiers cannot be converted to " + SettingsLanguagesAndKeywords.LanguageName + ".");
					WarningHelper.AddStatementQuote();
				}
			}
		}
	}

	/// <summary>
	/// Decides whether line holds a whole statement and where any following text begins. splitIndex
	/// is the last character to keep on this line (-1 for none), incomplete says the statement
	/// continues on the next line, and openBraceIndex marks an initializer brace left open. open
	/// gains the indentation of each opening brace and loses one entry per closing brace. The line
	/// itself may change.
	/// </summary>
	internal static void FindStatementSplit(ref string line, string nextLine, Stack<string> open, bool insideBraceList, out bool incomplete, out int splitIndex, out int openBraceIndex)
	{
		incomplete = false;
		splitIndex = -1;
		openBraceIndex = -1;
		string trimmed = line.TrimStart(new char[0]);

		if (trimmed == "{")
		{
			open.Push(global::Constants.GetWhitespaceAtStartOfString(line));
			return;
		}

		if (trimmed == "}" || trimmed == "};")
		{
			if (open.Count > 0)
			{
				open.Pop();
			}
			return;
		}

		// A leading '{' with more text after it splits right after the brace; "{ x = 1;" keeps "{"
		// here.
		if (trimmed.StartsWith("{", StringComparison.Ordinal))
		{
			open.Push(global::Constants.GetWhitespaceAtStartOfString(line));
			splitIndex = line.IndexOf('{');
			return;
		}

		// A leading "};" splits after its ';'.
		if (trimmed.StartsWith("};", StringComparison.Ordinal))
		{
			if (open.Count > 0)
			{
				open.Pop();
			}
			splitIndex = line.IndexOf('}') + 1;
			return;
		}

		// A leading '}' splits right after itself, except "} while" closing a do loop, which falls
		// through to the checks below.
		if (trimmed.StartsWith("}", StringComparison.Ordinal))
		{
			if (open.Count > 0)
			{
				open.Pop();
			}

			if (!line.Replace(" ", "").StartsWith("}while", StringComparison.Ordinal))
			{
				splitIndex = line.IndexOf('}');
				return;
			}
		}

		// In enum-style brace lists a leading comma is dropped, and any '}' on the line is split
		// off to start the next line. A trailing comma ends the item unless the line starts with
		// '[' and the comma lies inside square brackets. If the next line starts with '}' the item
		// is complete; if it starts with ',' that comma is added here instead.
		if (insideBraceList)
		{
			if (trimmed.StartsWith(",", StringComparison.Ordinal))
			{
				line = global::Constants.GetWhitespaceAtStartOfString(line) + line.TrimStart(new char[0]).TrimStart(new char[] { ',', ' ' });
			}

			int closeBraceIndex = global::Constants.IndexOfVariant(line, '}', 0, false);
			if (closeBraceIndex > -1)
			{
				splitIndex = closeBraceIndex - 1;
				return;
			}

			if (trimmed.EndsWith(",", StringComparison.Ordinal))
			{
				if (!trimmed.StartsWith("[", StringComparison.Ordinal) || !global::Constants.CharIsWithinParenthesesType(trimmed, trimmed.Length - 1, BracketType.Square))
				{
					return;
				}
			}
			else if (nextLine.StartsWith("}", StringComparison.Ordinal))
			{
				return;
			}

			if (nextLine.StartsWith(",", StringComparison.Ordinal))
			{
				line = line + ",";
				return;
			}
		}

		// A line opening with one of three _g1739 tokens, or with _g1755 not followed by _g1772,
		// splits right after the keyword. Lines opening with _g1772, _g1767, _g1813, _g1800 or
		// _g1747, or with _g1755 followed by _g1772, split after their parenthesized group.
		int keywordLength = 0;
		bool needsParens = false;
		string firstWord = global::Constants.GetNamespaceAtStart(trimmed);

		if (firstWord == _g1739._g1753)
		{
			keywordLength = _g1739._g1753.Length;
		}
		else if (firstWord == _g1739._g1805)
		{
			keywordLength = _g1739._g1805.Length;
		}
		else if (firstWord == _g1739._g1764)
		{
			keywordLength = _g1739._g1764.Length;
		}
		else if (firstWord == _g1739._g1755)
		{
			if (global::Constants.StringStartsWithIgnoringCase(trimmed.Substring(_g1739._g1755.Length).TrimStart(new char[0]), _g1739._g1772, false, true))
			{
				needsParens = true;
			}
			else
			{
				keywordLength = _g1739._g1755.Length;
			}
		}
		else if (firstWord == _g1739._g1772 || firstWord == _g1739._g1767 || firstWord == _g1739._g1813 || firstWord == _g1739._g1800 || firstWord == _g1739._g1747)
		{
			needsParens = true;
		}
		else
		{
			// For a template or generic specifier, the split comes after the closing '>' and after
			// any _g1739._g1812 constraint clauses, each a ':' followed by comma-separated
			// constraints. A missing '>' or ':', a constraint list ending in a comma or continued
			// on a line starting with ',', or a next line opening another clause all mean
			// incomplete.
			if (LineAnalysis.IsTemplateOrGenericSpecifier(line))
			{
				int openAngle = line.IndexOf('<');
				int closeAngle = global::Constants.GetIndexCloseAngleBracket(line, openAngle);
				if (closeAngle == -1)
				{
					incomplete = true;
					return;
				}

				if (closeAngle == line.Length - 1)
				{
					if (nextLine.StartsWith(_g1739._g1812 + " ", StringComparison.Ordinal))
					{
						incomplete = true;
					}
					return;
				}

				int position = closeAngle + 1;
				while (line.Substring(position).TrimStart(new char[0]).StartsWith(_g1739._g1812 + " ", StringComparison.Ordinal))
				{
					int whereIndex = line.IndexOf(_g1739._g1812, position, StringComparison.Ordinal);
					int colonIndex = line.IndexOf(':', whereIndex);
					if (colonIndex == -1)
					{
						incomplete = true;
						return;
					}

					position = colonIndex + 1;
					bool foundConstraint = false;
					string constraint;
					while ((constraint = global::Constants.GetNamespaceAtStart(line.Substring(position))).Length > 0)
					{
						foundConstraint = true;
						int constraintIndex = line.IndexOf(constraint, position, StringComparison.Ordinal);
						position = constraintIndex + constraint.Length;

						// A gcnew() constraint is skipped whole, as is _g1739._g1791 or _g1809
						// followed by _g1748, and a constraint's own <...> arguments.
						if (constraint == "gcnew" && global::Constants.GetNextNonWhitespaceChar(line, position) == '(')
						{
							int constraintParen = line.IndexOf('(', position);
							if (global::Constants.GetNextNonWhitespaceChar(line, constraintParen + 1) == ')')
							{
								position = 1 + line.IndexOf(')', constraintParen);
							}
						}
						else if (constraint == _g1739._g1791 || constraint == _g1739._g1809)
						{
							if (global::Constants.GetNamespaceAtStart(line.Substring(position)) == _g1739._g1748)
							{
								position = line.IndexOf(_g1739._g1748, position, StringComparison.Ordinal) + _g1739._g1748.Length;
							}
						}
						else if (global::Constants.GetNextNonWhitespaceChar(line, position) == '<')
						{
							int constraintAngle = line.IndexOf('<', position);
							int constraintAngleClose = global::Constants.GetIndexCloseAngleBracket(line, constraintAngle);
							if (constraintAngleClose > -1)
							{
								position = constraintAngleClose + 1;
							}
							else
							{
								incomplete = true;
								return;
							}
						}

						if (global::Constants.GetNextNonWhitespaceChar(line, position) == ',')
						{
							int commaIndex = line.IndexOf(',', position);
							if (commaIndex == line.Length - 1)
							{
								incomplete = true;
								return;
							}
							position = commaIndex + 1;
						}
						else
						{
							if (!nextLine.StartsWith(",", StringComparison.Ordinal))
							{
								break;
							}
							incomplete = true;
							return;
						}
					}

					if (!foundConstraint)
					{
						incomplete = true;
						return;
					}
				}

				if (nextLine.StartsWith(_g1739._g1812 + " ", StringComparison.Ordinal))
				{
					incomplete = true;
					return;
				}

				// position lies just past the last consumed constraint, so the remainder starts
				// there.
				splitIndex = position - 1;
				return;
			}

			// A line starting with _g1739._g1746 splits after its first ':' that is not part of
			// "::"; stepping the search by two skips the second colon of a pair. A ':' at the very
			// end leaves nothing to split off.
			if (global::Constants.StringStartsWithIgnoringCase(trimmed, _g1739._g1746, false, true))
			{
				int colonIndex = -1;
				while ((colonIndex = global::Constants.IndexOfVariant(line, ':', colonIndex + 2, false)) > -1)
				{
					if (colonIndex == line.Length - 1)
					{
						return;
					}

					if (line[colonIndex + 1] != ':')
					{
						break;
					}
				}

				if (colonIndex > -1)
				{
					keywordLength = line.Substring(0, colonIndex + 1).Trim().Length;
				}
			}
			else if (line.IndexOf(':') > -1)
			{
				// Otherwise, a ':' that is not part of "::" and has no '?' before it ends a label.
				// The label is either plain names or text that starts and ends with one of three
				// access tokens, and the split comes right after the ':'.
				int colonIndex = global::Constants.IndexOfVariant(trimmed, ':', 0, false);
				if (colonIndex > -1)
				{
					int questionIndex = trimmed.IndexOf('?');
					if (questionIndex == -1 || questionIndex > colonIndex)
					{
						if (colonIndex == trimmed.Length - 1 || trimmed[colonIndex + 1] != ':')
						{
							string label = trimmed.Substring(0, colonIndex).TrimEnd(new char[0]);
							if (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(label))
							{
								keywordLength = colonIndex + 1;
							}
							else if (label.StartsWith(_g1739._g1790 + " ", StringComparison.Ordinal) || label.StartsWith(_g1739._g1787 + " ", StringComparison.Ordinal) || label.StartsWith(_g1739._g1789 + " ", StringComparison.Ordinal))
							{
								if (label.EndsWith(" " + _g1739._g1790, StringComparison.Ordinal) || label.EndsWith(" " + _g1739._g1787, StringComparison.Ordinal) || label.EndsWith(" " + _g1739._g1789, StringComparison.Ordinal))
								{
									keywordLength = colonIndex + 1;
								}
							}
						}
					}
				}
			}
		}

		// A condition in parentheses splits right after the matching ')'. An unclosed '(' means
		// the condition continues, and a line with no '(' and no ';' is incomplete.
		if (needsParens)
		{
			int openParen = line.IndexOf('(');
			if (openParen > -1)
			{
				int closeParen = global::Constants.GetPositionCloseSymbol(line, openParen, BracketType.Round);
				if (closeParen > -1 && closeParen < line.Length)
				{
					splitIndex = closeParen;
					return;
				}

				incomplete = true;
				return;
			}

			if (!line.EndsWith(";", StringComparison.Ordinal))
			{
				incomplete = true;
				return;
			}
		}
		else if (keywordLength > 0)
		{
			// splitIndex is the keyword's last character: with four spaces of indentation and a
			// four-character keyword it is 7. A line holding only the keyword is not split.
			if (trimmed.Length > keywordLength)
			{
				splitIndex = global::Constants.GetWhitespaceAtStartOfString(line).Length + keywordLength - 1;
			}
			return;
		}

		// A '{' that BraceHelper.StartsBlock accepts moves to the next line, with the split just
		// before it.
		int braceIndex = -1;
		while ((braceIndex = global::Constants.IndexOfVariant(line, '{', braceIndex + 1, false)) > -1)
		{
			if (BraceHelper.StartsBlock(line, braceIndex, nextLine))
			{
				splitIndex = braceIndex - 1;
				return;
			}
		}

		// Scan for the statement's end, skipping string and char literals and balanced groups. ';'
		// splits after itself, a '}' followed by text other than _g1739._g1813 splits before
		// itself, and a block '{' splits before itself. An unclosed string, '[', '(' or '{' means
		// incomplete, and the open '{' is also reported through openBraceIndex.
		int delimiterIndex = -1;
		while (delimiterIndex < line.Length - 1 && (delimiterIndex = line.IndexOfAny(StatementDelimiters, delimiterIndex + 1)) > -1)
		{
			if (line[delimiterIndex] == '"')
			{
				delimiterIndex = global::Constants.GetIndexConstantStringEnds(line, delimiterIndex);
				if (delimiterIndex == -1)
				{
					incomplete = true;
					return;
				}
			}
			else if (line[delimiterIndex] == '\'')
			{
				int charEnd = global::Constants.GetIndexConstantCharEnds(line, delimiterIndex);
				if (charEnd > -1)
				{
					delimiterIndex = charEnd;
				}
			}
			else if (line[delimiterIndex] == ';')
			{
				splitIndex = delimiterIndex;
				return;
			}
			else if (line[delimiterIndex] == '}')
			{
				if (delimiterIndex < line.Length - 1 && !global::Constants.StringStartsWithIgnoringCase(line.Substring(delimiterIndex + 1).TrimStart(new char[0]), _g1739._g1813, false, true))
				{
					splitIndex = delimiterIndex - 1;
					return;
				}
			}
			else if (line[delimiterIndex] == '{')
			{
				bool needsMarker;
				if (IsBlockBrace(line.Substring(0, delimiterIndex).TrimEnd(new char[0]), out needsMarker))
				{
					splitIndex = delimiterIndex - 1;
					return;
				}

				// An initializer brace after a name gets DorbevoBraceInitializerStr inserted
				// before it, once, and the index moves past the marker before the braces are
				// skipped.
				if (needsMarker && !line.Substring(0, delimiterIndex).TrimEnd(new char[0]).EndsWith(DorbevoBraceInitializerStr))
				{
					line = line.Insert(delimiterIndex, DorbevoBraceInitializerStr);
					delimiterIndex += DorbevoBraceInitializerStr.Length;
				}

				int braceStart = delimiterIndex;
				delimiterIndex = global::Constants.GetPositionCloseSymbol(line, delimiterIndex, BracketType.Curly);
				if (delimiterIndex == -1)
				{
					openBraceIndex = braceStart;
					incomplete = true;
					return;
				}
			}
			else if (line[delimiterIndex] == '[')
			{
				delimiterIndex = global::Constants.GetIndexCloseSymbol(line, delimiterIndex, BracketType.Square);
				if (delimiterIndex == -1)
				{
					incomplete = true;
					return;
				}
			}
			else if (line[delimiterIndex] == '(')
			{
				delimiterIndex = global::Constants.GetPositionCloseSymbol(line, delimiterIndex, BracketType.Round);
				if (delimiterIndex == -1)
				{
					incomplete = true;
					return;
				}
			}
		}

		// No end was found. If the next line starts with an initializer '{', the marker is
		// appended if needed and the line is incomplete, so "int a[] =" joins "{1, 2};". A block
		// '{' next leaves the line complete. A '}' next means incomplete only if this line has a
		// '{'. Anything else means incomplete.
		if (nextLine.StartsWith("{", StringComparison.Ordinal))
		{
			bool needsMarker;
			if (!IsBlockBrace(trimmed, out needsMarker))
			{
				if (needsMarker && !line.EndsWith(DorbevoBraceInitializerStr))
				{
					line = line + DorbevoBraceInitializerStr;
				}
				incomplete = true;
				return;
			}
		}
		else if (nextLine.StartsWith("}", StringComparison.Ordinal))
		{
			if (line.IndexOf('{') > -1)
			{
				incomplete = true;
				return;
			}
		}
		else
		{
			incomplete = true;
		}
	}

	/// <summary>
	/// Decides whether a '{' after beforeBrace opens a block (true) or an initializer (false), and
	/// sets needsInitializerMarker for initializers that follow a name; beforeBrace must be
	/// non-empty. "x =" gives false. "Foo() : a" and "Point p" give false with the marker. "else",
	/// a class or namespace header, and "void f()" give true.
	/// </summary>
	private static bool IsBlockBrace(string beforeBrace, out bool needsInitializerMarker)
	{
		needsInitializerMarker = false;
		char lastChar = beforeBrace[beforeBrace.Length - 1];

		if (lastChar == '=')
		{
			return false;
		}

		// An array type after the _g1739._g1818 token, possibly with template arguments before the
		// '[', is followed by an array initializer.
		if (lastChar == ']')
		{
			int openBracket = global::Constants.GetPositionOpenSymbol(beforeBrace, beforeBrace.Length - 1, BracketType.Square);
			if (openBracket > -1)
			{
				int typeEnd = -1;
				if (global::Constants.GetPreviousNonWhitespaceChar(beforeBrace, openBracket - 1) == '>')
				{
					int closeAngle = beforeBrace.LastIndexOf('>', openBracket - 1);
					int openAngle = global::Constants.GetPositionOpenSymbol(beforeBrace, closeAngle, BracketType.Angle);
					if (openAngle > -1)
					{
						typeEnd = openAngle;
					}
				}
				else
				{
					typeEnd = openBracket;
				}

				if (typeEnd > -1)
				{
					string typeName = global::Constants.GetVariableNameAtEnd(beforeBrace.Substring(0, typeEnd));
					if (typeName.Length > 0)
					{
						int typeIndex = beforeBrace.LastIndexOf(typeName, typeEnd);
						if (global::Constants.StringEndsWithIgnoringCase(beforeBrace.Substring(0, typeIndex), _g1739._g1818 + " ", false, true))
						{
							return false;
						}
					}
				}
			}
		}

		// After ')' or '>', a gcnew with no '{' between it and the brace means the brace
		// initializes the created object.
		if (lastChar == ')' || lastChar == '>')
		{
			int gcnewIndex = global::Constants.LastIndexOfVariantFromLeftOperand(beforeBrace, "gcnew", beforeBrace.Length - 1, false, true);
			if (gcnewIndex > -1 && beforeBrace.IndexOf('{', gcnewIndex) == -1)
			{
				return false;
			}
		}
		else if (global::Constants.IsValidNameStartLetter(lastChar) || char.IsDigit(lastChar) || lastChar == '_')
		{
			// A name after a parenthesized group followed by ':', as in "Foo() : a", takes an
			// initializer brace that needs the marker. A name after a group without ':' ends a
			// header, so its brace opens a block.
			int openParen = beforeBrace.IndexOf('(', 0);
			if (openParen > -1)
			{
				int closeParen = global::Constants.GetPositionCloseSymbol(beforeBrace, openParen, BracketType.Round);
				if (closeParen > -1)
				{
					if (global::Constants.GetNextNonWhitespaceChar(beforeBrace, closeParen + 1) == ':')
					{
						needsInitializerMarker = true;
						return false;
					}
					return true;
				}
			}

			if (openParen == -1)
			{
				string lastWord = global::Constants.GetVariableNameAtEnd(beforeBrace);
				if (lastWord.Length > 0)
				{
					// These trailing words open blocks. Otherwise any type or namespace keyword
					// before the brace makes it a block, and any other trailing name is an
					// initializer needing the marker.
					switch (lastWord)
					{
						case "do":
						case "else":
						case "try":
						case "finally":
						case "asm":
						case "const":
						case "volatile":
						case "override":
						case "sealed":
						case "new":
							return true;
					}

					if (global::Constants.IndexOfVariantFromLeftOperand(beforeBrace, "class", 0, false, true) > -1 || global::Constants.IndexOfVariantFromLeftOperand(beforeBrace, "struct", 0, false, true) > -1 || global::Constants.IndexOfVariantFromLeftOperand(beforeBrace, "enum", 0, false, true) > -1 || global::Constants.IndexOfVariantFromLeftOperand(beforeBrace, "union", 0, false, true) > -1 || global::Constants.IndexOfVariantFromLeftOperand(beforeBrace, "namespace", 0, false, true) > -1 || global::Constants.IndexOfVariantFromLeftOperand(beforeBrace, "property", 0, false, true) > -1 || global::Constants.IndexOfVariantFromLeftOperand(beforeBrace, "event", 0, false, true) > -1 || global::Constants.IndexOfVariantFromLeftOperand(beforeBrace, "interface", 0, false, true) > -1 || global::Constants.IndexOfVariantFromLeftOperand(beforeBrace, "__interface", 0, false, true) > -1)
					{
						return true;
					}

					needsInitializerMarker = true;
					return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Rewrites double-underscore managed-extension keywords into their newer spellings; lines
	/// without "__" return at once. Longer combinations are replaced before the shorter ones they
	/// contain, and several results carry a "temp2003" prefix. For Java, __sealed becomes "final".
	/// </summary>
	private static void ConvertManagedExtensions(ref string line)
	{
		if (!line.Contains("__"))
		{
			return;
		}

		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__delegate ", "delegate ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__value class ", "temp2003value class ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__value struct ", "temp2003value struct ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__value enum ", "enum ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__gc class ", "temp2003ref class ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__gc struct ", "temp2003ref struct ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__gc __abstract class ", "temp2003abstract ref class ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__gc __abstract struct ", "temp2003abstract ref struct ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__nogc __abstract class ", "abstract class ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__nogc __abstract struct ", "abstract struct ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__abstract class ", "abstract class ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__abstract struct ", "abstract struct ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__abstract temp2003ref class ", "temp2003abstract ref class ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__abstract temp2003ref struct ", "temp2003abstract ref struct ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__abstract __nogc class ", "abstract class ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__abstract __nogc struct ", "abstract struct ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__gc __sealed class ", "temp2003sealed ref class ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__gc __sealed struct ", "temp2003sealed ref struct ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__nogc __sealed class ", "sealed class ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__nogc __sealed struct ", "sealed struct ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__sealed class ", "sealed class ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__sealed struct ", "sealed struct ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__sealed temp2003ref class ", "temp2003sealed ref class ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__sealed temp2003ref struct ", "temp2003sealed ref struct ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__sealed __nogc class ", "sealed class ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__sealed __nogc struct ", "sealed struct ", true, false, true);

		if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
		{
			global::Constants.ReplaceVariantFromLeftOperand(ref line, "__sealed ", "final ", true, false, true);
		}
		else
		{
			global::Constants.ReplaceVariantFromLeftOperand(ref line, "__sealed ", "sealed ", true, false, true);
		}

		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__nogc class ", "class ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__nogc struct ", "struct ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__gc __interface ", "interface ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__nogc __interface ", "interface ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__interface ", "interface ", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, " __gc[", "[", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__gc[", "[", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, " __nogc[", "[", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__nogc[", "[", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__gc* ", "", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__gc *", "", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__gc ", "", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__nogc* ", "", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__nogc *", "", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__nogc ", "", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__try", "try", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__finally", "finally", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__typeof", "typeof", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__inline", "inline", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "__forceinline", "forceinline", true, false, true);
	}

	/// <summary>
	/// For each recorded property, finds its getter and setter declarations and renames them
	/// get_Name and set_Name (getName and setName for Java), prefixing "__property ". When the
	/// declaration is a prototype, the matching definition after it is renamed too. A setter is
	/// renamed only when its line also contains _g1739._g1811. Getter "GetCount" of property
	/// "Count" becomes "get_Count" in C#.
	/// </summary>
	internal static void ConvertDeclspecProperties(List<string> lines)
	{
		bool useUnderscore;
		if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
		{
			useUnderscore = false;
		}
		else
		{
			useUnderscore = true;
		}

		foreach (PropertyAccessors property in DeclspecProperties)
		{
			int getterIndex;
			bool getterIsPrototype;
			if (property.Getter.Length > 0 && FindMethodDeclaration(lines, property.Getter, 0, out getterIndex, out getterIsPrototype))
			{
				string getterLine = lines[getterIndex].TrimEnd('\r');
				if (getterLine.Replace(" ", "").Contains(property.Getter + "("))
				{
					global::Constants.ReplaceVariantFromLeftOperand(ref getterLine, property.Getter, "get" + (useUnderscore ? "_" : "") + property.Name, false, false, true);
					getterLine = global::Constants.GetWhitespaceAtStartOfString(getterLine) + "__property " + getterLine.TrimStart(new char[0]);
					lines[getterIndex] = getterLine;
				}

				int getterDefinitionIndex;
				if (getterIsPrototype && FindMethodDefinition(lines, property.Getter, getterIndex + 1, out getterDefinitionIndex))
				{
					string definitionLine = lines[getterDefinitionIndex].TrimEnd('\r');
					if (definitionLine.Replace(" ", "").Contains(property.Getter + "("))
					{
						global::Constants.ReplaceVariant(ref definitionLine, property.Getter, "get" + (useUnderscore ? "_" : "") + property.Name, false, false, true);
						lines[getterDefinitionIndex] = definitionLine;
					}
				}
			}

			int setterIndex;
			bool setterIsPrototype;
			if (property.Setter.Length > 0 && FindMethodDeclaration(lines, property.Setter, 0, out setterIndex, out setterIsPrototype))
			{
				string setterLine = lines[setterIndex];
				if (setterLine.Replace(" ", "").Contains(property.Setter + "(") && setterLine.Contains(_g1739._g1811))
				{
					global::Constants.ReplaceVariantFromLeftOperand(ref setterLine, property.Setter, "set" + (useUnderscore ? "_" : "") + property.Name, false, false, true);
					setterLine = global::Constants.GetWhitespaceAtStartOfString(setterLine) + "__property " + setterLine.TrimStart(new char[0]);
					lines[setterIndex] = setterLine;

					int setterDefinitionIndex;
					if (setterIsPrototype && FindMethodDefinition(lines, property.Setter, setterIndex + 1, out setterDefinitionIndex))
					{
						string definitionLine = lines[setterDefinitionIndex].TrimEnd('\r');
						if (definitionLine.Replace(" ", "").Contains(property.Setter + "(") && definitionLine.Contains(_g1739._g1811))
						{
							global::Constants.ReplaceVariant(ref definitionLine, property.Setter, "set" + (useUnderscore ? "_" : "") + property.Name, false, false, true);
							lines[setterDefinitionIndex] = definitionLine;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the first line from start that is not a comment and contains methodName. It must be
	/// either a method header followed by a block (isPrototype false) or, once its comment is
	/// removed, a method header ending in ';' (isPrototype true).
	/// </summary>
	private static bool FindMethodDeclaration(List<string> lines, string methodName, int start, out int index, out bool isPrototype)
	{
		isPrototype = false;
		for (int lineIndex = start; lineIndex < lines.Count; lineIndex++)
		{
			string current = lines[lineIndex].Trim();
			if (current.Length >= 2 && !current.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, StringComparison.Ordinal) && global::Constants.IndexOfVariantFromLeftOperand(current, methodName, 0, false, true) > -1)
			{
				if (LineBlockUtilities.IsFollowedByBlock(current, lines, lineIndex))
				{
					if (LineAnalysis.IsMethodHeader(current, "", true))
					{
						index = lineIndex;
						return true;
					}
				}
				else
				{
					string comment;
					DorbevoCommonForConvertCPlusToJava.ExtractComment(ref current, out comment);
					if (current.EndsWith(";", StringComparison.Ordinal) && LineAnalysis.IsMethodHeader(current, "", false))
					{
						index = lineIndex;
						isPrototype = true;
						return true;
					}
				}
			}
		}

		index = -1;
		return false;
	}

	/// <summary>
	/// Returns the first non-comment line from start where methodName follows an access operator
	/// and the line is a method header followed by a block.
	/// </summary>
	private static bool FindMethodDefinition(List<string> lines, string methodName, int start, out int index)
	{
		for (int lineIndex = start; lineIndex < lines.Count; lineIndex++)
		{
			string current = lines[lineIndex].Trim();
			if (current.Length >= 2 && !current.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, StringComparison.Ordinal))
			{
				int nameIndex = global::Constants.IndexOfVariant(current, methodName, 0, false, true);
				if (nameIndex > -1 && global::Constants.FollowsAccessOperator(current, nameIndex) && LineBlockUtilities.IsFollowedByBlock(current, lines, lineIndex) && LineAnalysis.IsMethodHeader(current, "", true))
				{
					index = lineIndex;
					return true;
				}
			}
		}

		index = -1;
		return false;
	}

	/// <summary>
	/// Puts a space before op when it sits between a name character and a letter or digit, so
	/// "int*p" becomes "int *p", and "a*b" likewise becomes "a *b". After an insert the search
	/// meets the same op again, now after a space, and moves on. An op at index 1 is not
	/// considered.
	/// </summary>
	private static void SpaceBeforeOperator(ref string line, char op)
	{
		int index = -1;
		while ((index = global::Constants.IndexOfVariant(line, op, index + 1, true)) > -1)
		{
			if (index - 1 > 0 && index + 1 < line.Length)
			{
				if (global::Constants.IsValidNameStartLetter(line[index - 1]) || char.IsDigit(line[index - 1]) || line[index - 1] == '_')
				{
					if (global::Constants.IsValidNameStartLetter(line[index + 1]) || char.IsDigit(line[index + 1]))
					{
						line = line.Insert(index, " ");
					}
				}
			}
		}
	}

	/// <summary>
	/// Windows pointer type names become a base type followed by '*'; "LPDWORD x" becomes "DWORD *
	/// x".
	/// </summary>
	private static void DoReplacementBefore(ref string line)
	{
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "LPBOOL", "BOOL *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "LPBYTE", "BYTE *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "LPCOLORREF", "DWORD *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "LPDWORD", "DWORD *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "LPINT", "int *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "LPLONG", "long *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "LPVOID", "void *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "LPWORD", "WORD *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PBOOL", "BOOL *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PBOOLEAN", "BOOLEAN *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PBYTE", "BYTE *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PCHAR", "CHAR *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PDWORD", "DWORD *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PDWORDLONG", "DWORDLONG *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PDWORD_PTR", "DWORD_PTR *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PDWORD32", "DWORD32 *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PDWORD64", "DWORD64 *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PFLOAT", "FLOAT *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PHANDLE", "HANDLE *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PHKEY", "HKEY *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PINT", "int *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PINT_PTR", "INT_PTR *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PINT32", "INT32 *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PINT64", "INT64 *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PLONG", "LONG *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PLONGLONG", "LONGLONG *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PLONG_PTR", "LONG_PTR *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PLONG32", "LONG32 *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PLONG64", "LONG64 *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PSHORT", "SHORT *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PSIZE_T", "SIZE_T *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PSSIZE_T", "SSIZE_T *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PSTR", "CHAR *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PTBYTE", "TBYTE *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PTCHAR", "TCHAR *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PUCHAR", "UCHAR *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PUINT", "UINT *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PUINT_PTR", "UINT_PTR *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PUINT32", "UINT32 *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PUINT64", "UINT64 *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PULONG", "ULONG *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PULONGLONG", "ULONGLONG *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PULONG_PTR", "ULONG_PTR *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PULONG32", "ULONG32 *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PULONG64", "ULONG64 *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PUSHORT", "USHORT *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PVOID", "void *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PWCHAR", "WCHAR *", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "PWORD", "WORD *", true, false, true);
	}

	/// <summary>
	/// Alternative operator spellings become symbols; "a and not b" becomes "a &amp;&amp; ! b".
	/// </summary>
	private static void DoReplacementBefore2(ref string line)
	{
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "and", "&&", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "and_eq", "&=", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "bitand", "&", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "bitor", "|", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "compl", "~", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "not", "!", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "not_eq", "!=", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "or", "||", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "or_eq", "|=", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "xor", "^", true, false, true);
		global::Constants.ReplaceVariantFromLeftOperand(ref line, "xor_eq", "^=", true, false, true);
	}

	/// <summary>
	/// COM method macros are expanded. "STDMETHOD(Release)()" becomes "virtual HRESULT
	/// STDMETHODCALLTYPE Release()". "STDMETHOD_(ULONG, AddRef)()" becomes "virtual ULONG
	/// STDMETHODCALLTYPE AddRef()". "STDMETHODIMP_(ULONG)" becomes "ULONG STDMETHODCALLTYPE". The
	/// first '(' on the line is the macro's because the line starts with the macro.
	/// </summary>
	private static void ConvertSpecialMacros(ref string line)
	{
		if (line.IndexOf('(') == -1)
		{
			return;
		}

		if (line.TrimStart(new char[0]).StartsWith("STDMETHOD(", StringComparison.Ordinal))
		{
			int indStdm = line.IndexOf("STDMETHOD(", StringComparison.Ordinal);
			int indParen = line.IndexOf('(');
			int lenParen = global::Constants.GetPositionCloseSymbol(line, indParen, BracketType.Round);

			if (lenParen > -1)
			{
				string whatsBetween = global::Constants.GetChildOrParentString(line, indParen, lenParen);

				if (whatsBetween.Length > 0)
				{
					global::Constants.ReplaceAt(ref line, indStdm, 1 + lenParen - indStdm, "virtual HRESULT STDMETHODCALLTYPE " + whatsBetween);
				}
			}
		}
		else if (line.TrimStart(new char[0]).StartsWith("STDMETHOD_(", StringComparison.Ordinal))
		{
			int indStdm = line.IndexOf("STDMETHOD_(", StringComparison.Ordinal);
			int indParen = line.IndexOf('(');
			int lenParen = global::Constants.GetPositionCloseSymbol(line, indParen, BracketType.Round);

			if (lenParen > -1)
			{
				string whatsBetween = global::Constants.GetChildOrParentString(line, indParen, lenParen);
				string[] split = global::Constants.SplitIgnoringNested(whatsBetween, ',');

				if (split.Length == 2)
				{
					string left = split[0].Trim();
					string right = split[1].Trim();

					global::Constants.ReplaceAt(ref line, indStdm, 1 + lenParen - indStdm, "virtual " + left + " STDMETHODCALLTYPE " + right);
				}
			}
		}
		else if (line.TrimStart(new char[0]).StartsWith("STDMETHODIMP_(", StringComparison.Ordinal))
		{
			int indSpec = line.IndexOf("STDMETHODIMP_(", StringComparison.Ordinal);
			int indParen = line.IndexOf('(');
			int lenParen = global::Constants.GetPositionCloseSymbol(line, indParen, BracketType.Round);

			if (lenParen > -1)
			{
				string whatsBetween = global::Constants.GetChildOrParentString(line, indParen, lenParen);
				string[] split = global::Constants.SplitIgnoringNested(whatsBetween, ',');

				if (split.Length == 1)
				{
					string returnType = split[0].Trim();
					global::Constants.ReplaceAt(ref line, indSpec, 1 + lenParen - indSpec, returnType + " STDMETHODCALLTYPE");
				}
			}
		}
	}

	/// <summary>
	/// MFC exception macros: TRY becomes _g1739._g1805, and END_CATCH and END_CATCH_ALL are
	/// dropped. CATCH(T, e) becomes _g1739._g1747 with "(T e)", and CATCH_ALL(e) catches Exception,
	/// or System.Exception outside Java. THROW_LAST() and THROW(x) become _g1739._g1802 statements.
	/// </summary>
	private static void ConvertMfcExceptionMacros(ref string line)
	{
		string trimmed = line.Trim();

		if (trimmed == "TRY")
		{
			line = global::Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1805;
			return;
		}

		if (trimmed == "END_CATCH" || trimmed == "END_CATCH_ALL")
		{
			line = "ignore";
			return;
		}

		if (trimmed.StartsWith("CATCH(", StringComparison.Ordinal) || trimmed.StartsWith("AND_CATCH(", StringComparison.Ordinal))
		{
			int openParen = line.IndexOf('(');
			int closeParen = global::Constants.GetPositionCloseSymbol(line, openParen, BracketType.Round);
			if (closeParen > -1)
			{
				string arguments = global::Constants.GetChildOrParentString(line, openParen, closeParen);
				string[] parts = global::Constants.SplitIgnoringNested(arguments, ',');
				if (parts.Length == 2)
				{
					string exceptionType = parts[0].Trim();
					string exceptionName = parts[1].Trim();
					line = global::Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1747 + " (" + exceptionType + " " + exceptionName + ")";
					return;
				}
			}
		}
		else if (trimmed.StartsWith("CATCH_ALL(", StringComparison.Ordinal) || trimmed.StartsWith("AND_CATCH_ALL(", StringComparison.Ordinal))
		{
			int openParen = line.IndexOf('(');
			string exceptionName = global::Constants.GetChildOrParentString(line, openParen, BracketType.Round);
			if (global::Constants.SplitIgnoringNested(exceptionName, ',').Length == 1)
			{
				if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
				{
					line = global::Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1747 + " (Exception " + exceptionName + ")";
					return;
				}

				line = global::Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1747 + " (System.Exception " + exceptionName + ")";
				return;
			}
		}
		else
		{
			if (trimmed.Replace(" ", "") == "THROW_LAST();")
			{
				line = global::Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1802 + ";";
				return;
			}

			if (trimmed.StartsWith("THROW(", StringComparison.Ordinal))
			{
				int openParen = line.IndexOf('(');
				string thrown = global::Constants.GetChildOrParentString(line, openParen, BracketType.Round);
				if (global::Constants.SplitIgnoringNested(thrown, ',').Length == 1)
				{
					line = global::Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1802 + " " + thrown + ";";
				}
			}
		}
	}

	/// <summary>
	/// Rewrites each _g1739._g1818 array&lt;...&gt; expression as that token followed by the
	/// element type and brackets. With sizes, "array&lt;int&gt;(5)" gives "[5]", and "array&lt;int,
	/// 2&gt;(3, 4)" gives "[3, 4]" for C# and "[3][4]" for Java. Without sizes the rank argument
	/// decides, so rank 2 gives "[,]" or "[][]". When brackets already follow, the new ones go
	/// after them.
	/// </summary>
	private static void ConvertParensToBrackets(ref string line)
	{
		int idx = -1;

		while ((idx = global::Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1818 + " array", idx + 1, false, !(SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode))) > -1)
		{
			// With no '<' after this match, the search simply moves on.
			int parenIndex = line.IndexOf('<', idx);
			if (parenIndex == -1)
			{
				idx++;
			}
			else
			{
				int len = global::Constants.GetIndexCloseAngleBracket(line, parenIndex);
				if (len == -1)
				{
					return;
				}

				string between = global::Constants.GetChildOrParentString(line, parenIndex, len).Trim();
				if (between.Length == 0)
				{
					return;
				}

				string[] templateArgs = global::Constants.SplitIgnoringNested(between, ',');
				string baseType = templateArgs[0].Trim().TrimEnd(new char[] { '^', ' ' });
				string toput;
				int len2;

				if (len + 1 < line.Length && global::Constants.GetNextNonWhitespaceChar(line, len + 1) == '(')
				{
					int openDelimParen = global::Constants.IndexOfVariant(line, '(', len, false);
					if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
					{
						string arglist = global::Constants.GetChildOrParentString(line, openDelimParen, BracketType.Round);
						string[] arrSize = global::Constants.SplitIgnoringNested(arglist, ',');
						toput = "[";

						for (int i = 0; i < arrSize.Length; i++)
						{
							if (i > 0)
							{
								toput += "][";
							}

							toput += arrSize[i].Trim();
						}

						toput += "]";
					}
					else
					{
						toput = "[" + global::Constants.GetChildOrParentString(line, openDelimParen, BracketType.Round) + "]";
					}

					len2 = global::Constants.GetPositionCloseSymbol(line, openDelimParen, BracketType.Round);
				}
				else
				{
					string[] parts = global::Constants.SplitIgnoringNested(between, ',');
					if (parts.Length == 1)
					{
						toput = "[]";
					}
					else
					{
						string rankText = parts[1].Trim();
						int rank = ConvertLiteral.ToInt(rankText);
						if (rank > 0)
						{
							if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
							{
								toput = global::Constants.RepeatString(rank, "[]");
							}
							else
							{
								toput = "[" + global::Constants.RepeatString(rank - 1, ",") + "]";
							}

							DorbevoCommonForConvertCPlusToJava.AttachEmptyBracesIfNecessary(ref line, rank);
						}
						else
						{
							toput = "[]";
						}
					}

					len2 = len;
				}

				if (global::Constants.GetNextNonWhitespaceChar(line, len2 + 1) == '[')
				{
					int lenOpenBracket = line.IndexOf('[', len2 + 1);
					int lenOCloseBracket = global::Constants.GetIndexCloseSymbol(line, lenOpenBracket, BracketType.Square);
					line = line.Insert(lenOCloseBracket + 1, toput);
					global::Constants.ReplaceAt(ref line, idx, 1 + len2 - idx, _g1739._g1818 + " " + baseType);
				}
				else
				{
					// A size list of only zeros and commas followed by an empty "{}" has the
					// braces removed.
					if ((toput.IndexOf('0') > -1) && (toput.IndexOf(',') > -1) && (!global::Constants.ContainsCharNotIn(toput, "[] ,0")) && (global::Constants.GetNextNonWhitespaceChar(line, len2 + 1) == '{'))
					{
						int beginSquiggles = line.IndexOf('{', len2);
						int closeSquiggles = global::Constants.GetPositionCloseSymbol(line, beginSquiggles, BracketType.Curly);

						if (closeSquiggles > -1)
						{
							string whatsBetween = line.Substring(beginSquiggles, 1 + closeSquiggles - beginSquiggles);

							if (!global::Constants.ContainsCharNotIn(whatsBetween, "{} "))
							{
								line = line.Remove(beginSquiggles, whatsBetween.Length);
							}
						}
					}

					global::Constants.ReplaceAt(ref line, idx, 1 + len2 - idx, _g1739._g1818 + " " + baseType + toput);
				}
			}
		}
	}

	/// <summary>
	/// Turns array&lt;T&gt; and array&lt;T, N&gt; type names into T[] and T[,]-style arrays,
	/// scanning from the right so inner types are rewritten first. A leading "[...]" attribute is
	/// set aside and put back, and occurrences after "..." or ']' are skipped. For
	/// "array&lt;array&lt;int&gt;^&gt;^ x", the inner part becomes "int[]", then the outer
	/// "int[][]", and each '^' after a '&gt;' is removed, giving "int[][] x".
	/// </summary>
	private static void ConvertStdArrayToHandle(ref string line)
	{
		string templateList = line;
		string matching = "";

		if (templateList.TrimStart(new char[0]).StartsWith("[", StringComparison.Ordinal))
		{
			int ind = templateList.IndexOf('[');

			int lastInd = global::Constants.GetIndexCloseSymbol(templateList, ind, BracketType.Square);

			matching = templateList.Substring(0, lastInd + 1).Trim();
			templateList = templateList.Substring(lastInd + 1);
		}

		bool foundArray = false;
		int lastVal = templateList.Length;
		while ((lastVal > 0) && ((lastVal = global::Constants.LastIndexOfVariantFromLeftOperand(templateList, "array<", lastVal - 1, false, true)) > -1))
		{
			string beforeArray = templateList.Substring(0, lastVal).TrimEnd(new char[0]);

			if ((!(beforeArray.EndsWith("...", StringComparison.Ordinal))) && (!(beforeArray.EndsWith("]", StringComparison.Ordinal))))
			{
				int lindex = templateList.IndexOf('<', lastVal);
				int lastInd = global::Constants.GetIndexCloseAngleBracket(templateList, lindex);

				if (lastInd == -1)
				{
					return;
				}

				string betws = global::Constants.GetChildOrParentString(templateList, lindex, lastInd).Trim();

				if (betws.Length == 0)
				{
					return;
				}

				int size = 0;
				string[] templateArgs = global::Constants.SplitIgnoringNested(betws, ',');
				string baseType = templateArgs[0].Trim().TrimEnd(new char[] { '^', ' ' });

				if (templateArgs.Length == 1)
				{
					size = 1;
				}
				else
				{
					// With three or more template arguments this occurrence is left, and the
					// search continues to its left.
					if (templateArgs.Length != 2)
					{
						continue;
					}

					if (ConvertLiteral.IsInt(templateArgs[1].Trim()))
					{
						size = ConvertLiteral.ToInt(templateArgs[1].Trim());
					}
				}

				if (global::Constants.GetNextNonWhitespaceChar(templateList, lastInd + 1) == '^')
				{
					int refIndex = templateList.IndexOf('^', lastInd);
					templateList = templateList.Remove(refIndex, 1);
				}

				string indices = "[" + global::Constants.RepeatString(size - 1, ",") + "]";
				string withIndices;

				if (baseType.EndsWith("]", StringComparison.Ordinal))
				{
					int openSquare = global::Constants.GetIndexStartSymbol(baseType, baseType.Length - 1, BracketType.Square);

					if (openSquare > -1)
					{
						withIndices = baseType.Substring(0, openSquare) + indices + baseType.Substring(openSquare);
					}
					else
					{
						withIndices = baseType + indices;
					}
				}
				else
				{
					withIndices = baseType + indices;
				}

				global::Constants.ReplaceAt(ref templateList, lastVal, 1 + lastInd - lastVal, withIndices);
				DorbevoCommonForConvertCPlusToJava.AttachEmptyBracesIfNecessary(ref templateList, size);

				foundArray = true;
			}
		}

		if (foundArray)
		{
			line = global::Constants.GetWhitespaceAtStartOfString(templateList) + matching + templateList.TrimStart(new char[0]);
		}
	}

	/// <summary>
	/// L"..." loses its L. _T(...) and TEXT(...) are unwrapped only when their content starts and
	/// ends with a quote, so a wrapped literal keeps just the literal while _T(name) stays.
	/// </summary>
	private static void RemoveWideStringPrefixes(ref string line)
	{
		int prefixIndex = -1;
		while ((prefixIndex = global::Constants.IndexOfVariant(line, "L\"", prefixIndex + 1)) > -1)
		{
			line = line.Remove(prefixIndex, 1);
		}

		int macroIndex = -1;
		while ((macroIndex = global::Constants.IndexOfVariantFromLeftOperand(line, "_T(", macroIndex + 1, false, true)) > -1)
		{
			int openParen = line.IndexOf('(', macroIndex);
			int closeParen = global::Constants.GetPositionCloseSymbol(line, openParen, BracketType.Round);
			if (closeParen > -1)
			{
				string content = global::Constants.GetChildOrParentString(line, openParen, closeParen).Trim();
				if (content.StartsWith("\"", StringComparison.Ordinal) && content.EndsWith("\"", StringComparison.Ordinal))
				{
					global::Constants.ReplaceAt(ref line, macroIndex, 1 + closeParen - macroIndex, content);
				}
			}
		}

		int textIndex = -1;
		while ((textIndex = global::Constants.IndexOfVariantFromLeftOperand(line, "TEXT(", textIndex + 1, false, true)) > -1)
		{
			int openParen = line.IndexOf('(', textIndex);
			int closeParen = global::Constants.GetPositionCloseSymbol(line, openParen, BracketType.Round);
			if (closeParen > -1)
			{
				string content = global::Constants.GetChildOrParentString(line, openParen, closeParen).Trim();
				if (content.StartsWith("\"", StringComparison.Ordinal) && content.EndsWith("\"", StringComparison.Ordinal))
				{
					global::Constants.ReplaceAt(ref line, textIndex, 1 + closeParen - textIndex, content);
				}
			}
		}
	}

	/// <summary>
	/// L'x' and single-escape forms such as L'\n' lose the L; other L' sequences are left.
	/// </summary>
	private static void RemoveWideCharPrefixes(ref string line)
	{
		int prefixIndex = -1;
		while ((prefixIndex = global::Constants.IndexOfVariant(line, "L'", prefixIndex + 1)) > -1)
		{
			if ((line.Length > prefixIndex + 3 && line[prefixIndex + 3] == '\'') || (line.Length > prefixIndex + 4 && line[prefixIndex + 2] == '\\' && line[prefixIndex + 4] == '\''))
			{
				line = line.Remove(prefixIndex, 1);
			}
		}
	}

	/// <summary>
	/// Deletes every line from a process-only start marker through the matching end marker, both
	/// included. The index steps back after each removal, so the next line is not skipped.
	/// </summary>
	internal static void RemoveProcessOnlySections(List<string> lines)
	{
		bool inside = false;
		int index = -1;
		while (index < lines.Count - 1)
		{
			index++;
			bool remove;
			string line = lines[index].TrimEnd('\r');

			if (line.EndsWith("Dorbevo Process Only Start", StringComparison.Ordinal))
			{
				inside = true;
				remove = true;
			}
			else if (inside)
			{
				remove = true;
				if (line.EndsWith("Dorbevo Process Only End", StringComparison.Ordinal))
				{
					inside = false;
				}
			}
			else
			{
				remove = false;
			}

			if (remove)
			{
				lines.RemoveAt(index);
				index--;
			}
		}
	}

	/// <summary>
	/// Adds "()" after the type in a _g1739._g1818 expression that lacks an argument list: "Foo;"
	/// becomes "Foo();", and "Foo&lt;int&gt;" gets "()" after the '&gt;'. Nothing is added when the
	/// type is followed by '&amp;', '(', '*', '[', '^', a letter or a digit. A token preceded by
	/// ')' or ']', or an unclosed '&lt;', ends processing of the whole line.
	/// </summary>
	private static void AddMissingConstructorParens(ref string line)
	{
		int newIndex = -1;
		while ((newIndex = global::Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1818 + " ", newIndex + 1, false, true)) > -1)
		{
			int afterNew = newIndex + _g1739._g1818.Length;
			string typeName = global::Constants.GetNamespaceAtStart(line.Substring(afterNew));
			int typeIndex = line.IndexOf(typeName, afterNew, StringComparison.Ordinal);
			int typeEnd = typeIndex + typeName.Length;
			int insertIndex;

			if (global::Constants.GetNextNonWhitespaceChar(line, typeEnd) == '<')
			{
				int openAngle = line.IndexOf('<', typeEnd);
				int closeAngle = global::Constants.GetIndexCloseAngleBracket(line, openAngle);
				if (closeAngle == -1)
				{
					return;
				}
				insertIndex = closeAngle + 1;
			}
			else
			{
				insertIndex = typeEnd;
			}

			bool addParens = false;
			if (newIndex > 0)
			{
				char previous = global::Constants.GetPreviousNonWhitespaceChar(line, newIndex - 1);
				if (previous == ')' || previous == ']')
				{
					return;
				}
			}

			if (insertIndex == line.Length)
			{
				addParens = true;
			}
			else
			{
				char next = global::Constants.GetNextNonWhitespaceChar(line, insertIndex);
				if (next != '&' && next != '(' && next != '*' && next != '[' && next != '^' && !global::Constants.IsValidNameStartLetter(next) && !char.IsDigit(next))
				{
					addParens = true;
				}
			}

			if (addParens)
			{
				line = line.Insert(insertIndex, "()");
			}
		}
	}

	/// <summary>
	/// Removes conditional sections whose symbols are listed in OmitInactiveTokens, separated by
	/// ';'. Lines with '&amp;', and lines that are not #if or #elif, are left. #ifdef X is handled
	/// when X is listed. For #if and #elif, found needs any non-negated defined(X) naming a listed
	/// token, and handled needs all of them to. With tokens "A;B", "#if defined(A) || defined(C)"
	/// is found but not handled.
	/// </summary>
	private static void DealWithSquiggles(string line, List<string> lines, int index, out bool handled)
	{
		handled = false;

		if (ConversionOptions.OmitInactiveTokens.Length == 0)
		{
			return;
		}

		string contents = line.TrimStart(new char[0]);

		if (line.IndexOf('&') > -1)
		{
			return;
		}

		bool considerAdditional = false;

		if (!contents.StartsWith("#if", StringComparison.Ordinal))
		{
			if (contents.StartsWith("#elif", StringComparison.Ordinal))
			{
				considerAdditional = true;
			}
			else
			{
				return;
			}
		}

		string[] words = ConversionOptions.OmitInactiveTokens.Split(new char[] { ';' });
		bool found = false;

		if (contents.StartsWith("#ifdef", StringComparison.Ordinal))
		{
			string symbol = contents.Substring("#ifdef ".Length).Trim();

			for (int i = 0; i < words.Length; i++)
			{
				if (symbol == words[i])
				{
					found = true;
					handled = true;
					break;
				}
			}
		}
		else
		{
			bool final = true;
			int n = -1;

			while ((n = contents.IndexOf("defined", n + 1, StringComparison.Ordinal)) > -1)
			{
				if ((global::Constants.GetNextNonWhitespaceChar(contents, n + "defined".Length) == '(') && (global::Constants.GetPreviousNonWhitespaceChar(contents, n - 1) != '!'))
				{
					int lt = contents.IndexOf('(', n + "defined".Length);
					string whatFollows = global::Constants.GetChildOrParentString(contents, lt, BracketType.Round).Trim();

					bool isFound = false;

					for (int i = 0; i < words.Length; i++)
					{
						if (whatFollows == words[i])
						{
							found = true;
							isFound = true;

							break;
						}
					}

					if (isFound == false)
					{
						final = false;
					}
				}
			}

			if (found == false)
			{
				handled = false;
			}
			else
			{
				handled = final;
			}
		}

		if (found)
		{
			LineBlockUtilities.RemoveInactiveConditionalSection(considerAdditional, lines, index, ref handled);
		}
	}

	/// <summary>
	/// Recognises a string literal wrapped in parentheses after a prefix that IsStringTypeName
	/// accepts, and reduces value to just the literal.
	/// </summary>
	private static bool IfStyleSquigglesMatch(ref string value)
	{
		if (value.EndsWith(")"))
		{
			int lp = global::Constants.GetPositionOpenSymbol(value, value.Length - 1, BracketType.Round);

			if (lp > -1)
			{
				string literal = global::Constants.GetChildOrParentString(value, lp, BracketType.Round).Trim();

				if (global::Constants.StringIsConstantCharOrString(literal))
				{
					string castPrefix = value.Substring(0, lp).TrimEnd(new char[0]);

					if (CppLineConversions.IsStringTypeName(castPrefix))
					{
						value = literal;
						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Turns each R"delim(...)delim" raw string into an ordinary literal by removing the R, the
	/// delimiter and the parentheses and escaping backslashes and quotes inside. For s = R"(a\b)";
	/// the R and '(' go, giving s = "a\b)";. Then the ')' before the closing quote is removed and
	/// the backslash doubled, giving s = "a\\b";.
	/// </summary>
	private static void AdjustSimpleRawStringLit(ref string line, List<string> lines, int index)
	{
		int num = index + 1;
		int trigraph = -2;

		while ((trigraph = global::Constants.IndexOfVariant(line, "R\"", trigraph + 2, false, true)) > -1)
		{
			line = line.Remove(trigraph, 1);
			int paren = line.IndexOf('(', trigraph);

			if (paren == -1)
			{
				return;
			}

			string seekType;

			if (paren == trigraph + 1)
			{
				seekType = "";
				line = line.Remove(paren, 1);
			}
			else
			{
				seekType = line.Substring(trigraph + 1, paren - trigraph - 1);
				line = line.Remove(trigraph + 1, paren - trigraph);
			}

			string squareParen = ")" + seekType + "\"";

			int insideParen;

			if ((trigraph + 1) < line.Length)
			{
				insideParen = line.IndexOf(squareParen, trigraph);
			}
			else
			{
				insideParen = -1;
			}

			// If the closing sequence is not on this line, following lines are appended one at a
			// time with the join marker and marked "ignore" until it appears. num records the line
			// at which the next raw string's search of later lines begins.
			if (insideParen == -1)
			{
				for (int newIndex = num; newIndex < lines.Count; newIndex++)
				{
					int charLoc = line.Length - 1;
					line = line + DorbevoTempVerbatimStringLiteralLineJoin + lines[newIndex].TrimEnd(new char[] { '\r' });
					lines[newIndex] = "ignore";
					insideParen = line.IndexOf(squareParen, 1 + charLoc + DorbevoTempVerbatimStringLiteralLineJoin.Length);

					if (insideParen > -1)
					{
						num = newIndex + 1;
						break;
					}
				}
			}

			if (insideParen > -1)
			{
				line = line.Remove(insideParen, squareParen.Length - 1);
				int start = -1;

				// Each "+ "" +" collapses to "+", and insideParen moves back by the five removed
				// characters so it still points at the closing quote.
				while ((start = global::Constants.IndexOfVariant(line, "+ \"\" +", start + 1)) > -1)
				{
					global::Constants.ReplaceAt(ref line, start, "+ \"\" +".Length, "+");
					insideParen -= "+ \"\" +".Length - "+".Length;
				}

				// Backslashes between the opening quote and insideParen are doubled, and each
				// insert moves the end position one character to the right.
				int backslash = trigraph - 1;

				while (((backslash + 2) < line.Length) && ((backslash = line.IndexOf("\\", backslash + 2)) > -1))
				{
					if (backslash > insideParen)
					{
						break;
					}

					global::Constants.ReplaceAt(ref line, backslash, 1, "\\\\");

					insideParen += 1;
				}

				// Quotes inside the literal are escaped the same way; the closing quote at
				// insideParen stops the loop.
				int doubleq = trigraph;

				while (((doubleq + 1) < line.Length) && ((doubleq = line.IndexOf("\"", doubleq + 1)) > -1))
				{
					if (doubleq >= insideParen)
					{
						break;
					}

					global::Constants.ReplaceAt(ref line, doubleq, 1, "\\\"");

					insideParen += 1;
					doubleq += 1;
				}
			}
		}

		// Every join marker becomes a CR LF concatenation, so a multi-line raw string stays one
		// expression.
		line = line.Replace(DorbevoTempVerbatimStringLiteralLineJoin, "\" + \"\\r\\n\" + \"");
	}

	/// <summary>
	/// Undoes the fractured-initializer markers on one line. The Start1 suffix is cut off, the
	/// Start2 prefix and trailing ';' are removed, and the commented end-marker line becomes "};"
	/// with closedInitializer set. On comment lines any remaining markers are stripped.
	/// </summary>
	internal static void TaskBraceFracturesSubstitutions(ref string line, out bool closedInitializer)
	{
		closedInitializer = false;
		if (line.IndexOf(DorbevoInitializerSuffix) > -1)
		{
			if (line.EndsWith(DorbevoFracturedBraceInitializerStart1))
			{
				line = line.Substring(0, line.Length - DorbevoFracturedBraceInitializerStart1.Length);
			}
			else if (line.TrimStart(new char[0]).StartsWith(DorbevoFracturedBraceInitializerStart2))
			{
				line = global::Constants.GetWhitespaceAtStartOfString(line) + line.TrimStart(new char[0]).Substring(DorbevoFracturedBraceInitializerStart2.Length).TrimEnd(new char[] { ';' });
			}
			else if (line.TrimStart(new char[0]) == "//$DorbevoFracturedBraceInitializerClose")
			{
				line = global::Constants.GetWhitespaceAtStartOfString(line) + "};";
				closedInitializer = true;
			}

			if (line.TrimStart(new char[0]).StartsWith(WebURL))
			{
				line = line.Replace(DorbevoFracturedBraceInitializerStart1, "");
				line = line.Replace(DorbevoFracturedBraceInitializerStart2, "");
				line = line.Replace(DorbevoFracturedBraceInitializerEnd, "");
			}
		}
	}

	/// <summary>
	/// One namespace, class or struct entry on Cleanup's nesting stacks. Name may be empty, and
	/// TimesOpened counts its open brace lines as maintained by RemoveEmpty.
	/// </summary>
	private sealed class Blocks
	{
		internal string Name;
		internal int TimesOpened;

		internal Blocks(string name)
		{
			Name = name;
			TimesOpened = 0;
		}

		/// <summary>
		/// Stack.CopyTo writes the top element first, so walking the copy from the end joins names
		/// outermost first. A stack with N at the bottom and C on top gives "N.C", and empty names
		/// are skipped.
		/// </summary>
		internal static string GetQualifiedName(Stack<Blocks> blocks)
		{
			if (blocks.Count > 0)
			{
				Blocks[] items = new Blocks[blocks.Count];
				blocks.CopyTo(items, 0);
				string qualifiedName = "";
				for (int index = items.Length - 1; index > -1; index--)
				{
					if (qualifiedName.Length == 0)
					{
						qualifiedName = items[index].Name;
					}
					else if (items[index].Name.Length > 0)
					{
						qualifiedName = qualifiedName + "." + items[index].Name;
					}
				}
				return qualifiedName;
			}

			return "";
		}
	}

	/// <summary>
	/// Getter and setter method names (either may be empty) for property Name, taken from one
	/// declspec property attribute.
	/// </summary>
	private sealed class PropertyAccessors
	{
		internal string Getter;
		internal string Setter;
		internal string Name;

		internal PropertyAccessors(string getter, string setter, string name)
		{
			Getter = getter;
			Setter = setter;
			Name = name;
		}
	}
}
