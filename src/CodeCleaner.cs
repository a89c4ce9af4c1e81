using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.IO;

static class DorbevoPointerCleanupUtility
{
        const string WebURL = "//";
	internal const string DorbevoTempGlobalStr = "DorbevoTempGlobal";
	const string DorbevoBraceInitializerStr = "DorbevoBraceInitializer";
	internal const string DorbevoTempImmunityStr = "DorbevoTempImmunity";
	internal const char DorbevoInitializerSuffix = '$';
	internal const string DorbevoFracturedBraceInitializerStart1 = "$DorbevoFracturedBraceInitializerStart };";
	internal const string DorbevoFracturedBraceInitializerStart2 = "$DorbevoFracturedBraceInitializerBody = ";
	internal const string DorbevoFracturedBraceInitializerEnd = "$DorbevoFracturedBraceInitializerClose";
	const string DorbevoTempVerbatimOpenTag = "DorbevoTempVerbatimOpenTag";
	const string DorbevoTempVerbatimCloseTag = "DorbevoTempVerbatimCloseTag";
	const string DorbevoTempVerbatimDoubleQuote = "DorbevoTempVerbatimDoubleQuote";
	const string DorbevoTempVerbatimBackslash = "DorbevoTempVerbatimBackslash";
	const string DorbevoTempVerbatimStringLiteralLineJoin = "DorbevoTempVerbatimStringLiteralLineJoin";
	private static Dictionary<string, List<DangerousMethodChange>> CastyMethods;
	private static TypedefHandler Typedefs;
	private static List<string> KnownTypedefs;
	private static MacroHandler Macros;
	private static ConstantHandler Constants;
	private static List<string> MacroIssueList;
	private static List<PropertyAccessors> DeclspecProperties;
	private enum CPlusPlusVersion
	{
		Undetermined,
		CPlus11,
		CPlusCLI
	}
	private static CPlusPlusVersion StdArrayType = CPlusPlusVersion.Undetermined;
	private static readonly char[] CastyTest = new char [] { '&', '|', '!', '~', '(', '[', ',', '%', '^', '+', '-', '*', '/', '=', '<', '>' };
	private static readonly List<string> boilerplates_CPlusCLI = new List<string>() { "gcnew", "cli::array", "System::", "ref class", "ref struct", "value class", "value struct", "interface class" };
	private static string[] BoostSharedPtrs = new string[] { "boost::shared_ptr", "std::shared_ptr", "shared_ptr" };
	private static string[] BoostMakeSharePtrs = new string[] { "boost::make_shared", "std::make_shared", "make_shared" };
	private static char[] StatementDelimiters = new char[] { '"', '\'', ';', '}', '{', '[', '(' };

	internal static bool IsKnownTypedef(string identifier)
	{
		return KnownTypedefs.Contains(identifier);
	}
	internal static Dictionary<string, List<ConstantDefinition>> MacroConstants
	{
		get
		{
			return Constants.Constants;
		}
	}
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
	internal static Dictionary<string, List<DangerousMethodChange>> DangerousMethods
	{
		get
		{
			return CastyMethods;
		}
	}
	internal static void AddDangerousMethod(string ifYouChange, string methodName, string thenAlsoChange)
	{
		bool skip = false;
		if (CastyMethods.ContainsKey(methodName))
		{
			foreach (DangerousMethodChange change in CastyMethods[methodName])
			{
				if ((change.IfYouChange == ifYouChange) && (change.ThenAlsoChange == thenAlsoChange))
				{
					skip = true;
					break;
				}
			}
		}
		else
		{
			CastyMethods.Add(methodName, new List<DangerousMethodChange>());
		}
		if (!skip)
		{
			CastyMethods[methodName].Add(new DangerousMethodChange(ifYouChange, thenAlsoChange));
		}
	}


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

	internal static void ClearState()
	{
		Typedefs = new TypedefHandler();
		KnownTypedefs = new List<string>();
		Macros = new MacroHandler();
		MacroIssueList = new List<string>();
		Constants = new ConstantHandler();
		FoundCast = false;
		CastyMethods = new Dictionary<string, List<DangerousMethodChange>>();
        }
	internal static string Cleanup(string s, out int linesConvertedToCs, bool showMessages, bool dorbevoProcessOnly, string openPath, string writeHeadersTo, out bool filesProcessed, ref bool realCode)
	{
		ConversionSettings.ShowMessages = showMessages;
		SourceFiles.SetSourcePath(openPath);
		Macros = new MacroHandler();
		MacroIssueList = new List<string>();

		const string extraDebuggingFileName = "CleanupPassOne.txt";
		string debuggingPath = "";
		if (DebugSettings.DebuggingOn)
		{
			debuggingPath = Application.ExecutablePath + " " + extraDebuggingFileName;
		}

		StdArrayType = CPlusPlusVersion.Undetermined;
		filesProcessed = false;
		linesConvertedToCs = 0;
		int curly = 0;
		DeclspecProperties = new List<PropertyAccessors>();

		Dictionary<string, string> boilerPlateDefines = new Dictionary<string, string>();

		string headerFile = Options.HeaderFile;

		if ((headerFile.Length > 0) && File.Exists(headerFile))
		{
			s = "#include \"" + headerFile + "\"" + StringHelper.NewLine + StringHelper.NewLine + s;
		}

		List<string> lines = new List<string>();
		lines.AddRange(StringHelper.SplitLines(s));
		LineBlockUtilities.AdjustLines(lines);
		LineContinuationEscapeToMultiline(lines);
		SpecialSyntax.ConvertVerbatimStrings(lines);

		StringBuilder sb = new StringBuilder();

		string line = "";
		string trail = "";
		string pendingTrail = "";

		int i = -1;
		int j;
		int k;
		int linesTrivial = 0;
		int braceLines = 0;

		Stack<string> open = new Stack<string>();
		bool memberLineExtension = false;
		bool joinWithoutSpace = false;
		string memberPartialBuild = "";
		List<string> memberLinesFromSplit = new List<string>();
		bool insideDorbevoProcessOnlySection = false;
		bool onDorbevoProcessOnlyEnd = false;
		int dorbevoProcessOnlyLines = 0;
		Stack<FileInfo> fileStack = new Stack<FileInfo>();
		bool insideBraceList = false;
		int pendingSplits = 0;

		Stack<Blocks> namespaces = new Stack<Blocks>();
		Stack<Blocks> classStructUnions = new Stack<Blocks>();

		while (i < lines.Count - 1)
		{
			WarningHelper.BeginStatement();

			try
			{
				i++;
				j = i;

				if (lines[i] == "ignore")
				{
					continue;
				}

				line = lines[i].TrimEnd('\r');

				if (line.EndsWith(";;", StringComparison.Ordinal) && (!StringHelper.IsInsideLiteral(line, line.Length - 1)))
				{
					line = line.Substring(0, line.Length - 1);
				}

				k = line.IndexOf('\r');

				if (k > -1)
				{
					j++;
					lines.Insert(j, line.Substring(k + 1));
					line = line.Substring(0, k);
				}

				if (DebugSettings.DebuggingOn)
				{
					Utilities.RetainExpressions(debuggingPath, line);
				}

				LineHelper.PrepareLine(ref line);

				bool onSplitRemainder;
				if (pendingSplits > 0)
				{
					pendingSplits--;
					onSplitRemainder = true;
				}
				else
				{
					onSplitRemainder = false;
				}

				if (line.TrimStart(new char[0]).StartsWith(WebURL, StringComparison.Ordinal))
				{
					if (line.IndexOf("\t") > -1)
					{
						int temp = line.Length - line.TrimStart(new char[0]).Length;

						line = line.Substring(0, temp).Replace("\t", LineHelper.Indent) + line.Substring(temp);
					}
				}
				else if (!joinWithoutSpace)
				{
					StringHelper.ReplaceInCode(ref line, "\t", LineHelper.Indent, true);
				}

				trail = "";
				onDorbevoProcessOnlyEnd = false;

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

				if (insideDorbevoProcessOnlySection)
				{
					dorbevoProcessOnlyLines++;
				}

				bool appendNow = false;

				if (line.TrimStart(new char[0]).StartsWith(WebURL, StringComparison.Ordinal))
				{
					if (line.TrimEnd(new char[0]).EndsWith("\\", StringComparison.Ordinal))
					{
						line = line.TrimEnd(new char[] { '\\', ' ' });

						if ((i + 1 < lines.Count) && (!lines[i + 1].StartsWith(WebURL, StringComparison.Ordinal)))
						{
							lines[i + 1] = WebURL + lines[i + 1];
						}
					}

					if (line.TrimStart(new char[0]).StartsWith("//#", StringComparison.Ordinal))
					{
						line = StringHelper.GetIndent(line) + "/" + line.TrimStart(new char[0]);
					}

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

					LineHelper.SeparateComment(ref line, out trail);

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

					if (!onSplitRemainder)
					{
						AdjustSimpleRawStringLit(ref line, lines, i);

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
								if (line.TrimStart(new char[0]).StartsWith("#include", StringComparison.Ordinal))
								{
									IncludeProcessor.ProcessInclude(ref line, lines, i, openPath, writeHeadersTo, insideDorbevoProcessOnlySection, fileStack, out filesProcessed, true);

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

						int attributeIndex = -1;
						while ((attributeIndex = StringHelper.IndexOfWordInCode(line, "__attribute__", attributeIndex + 1, false, true)) > -1)
						{
							if (line.Substring(attributeIndex + "__attribute__".Length).TrimStart(new char[0]).StartsWith("(("))
							{
								int parenIndex = line.IndexOf('(', attributeIndex);
								int closeIndex = StringHelper.FindClosingDelimiter(line, parenIndex, BracketType.Round);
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

						StringHelper.ReplaceWordInCode(ref line, Keywords.Delete + " [", Keywords.Delete + "[", false, false, true);
						StringHelper.ReplaceWordInCode(ref line, Keywords.Default + " [", Keywords.Default + "[", false, false, true);

						if (line.Trim() == "{;")
						{
							line = StringHelper.GetIndent(line) + "{";
						}

						line = line.Replace("} ;", "};");
						StringHelper.CollapseSpaces(ref line);
					}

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
						while (StringHelper.LastIndexOfInCode(line.TrimStart(new char[0]), "#define", line.Length - 1, true, true) > 0)
						{
							int defineIndex = StringHelper.LastIndexOfInCode(line, "#define", line.Length - 1, true, true);
							lines.Insert(i + 1, StringHelper.GetIndent(line) + line.Substring(defineIndex).Trim());
							line = line.Substring(0, defineIndex).TrimEnd(new char[0]);
							WarningHelper.StatementQuote = line;
						}

						bool isDirective = false;

						if (line.TrimStart(new char[0]).StartsWith("#", StringComparison.Ordinal))
						{
							StringHelper.ReplaceWordInCode(ref line, "_DEBUG", "DEBUG", true, false, true);

							bool platformHandled;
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

							if (str.Length > 0)
							{
								int lenNext = LineHelper.NextNonBlankLine(lines, i + 1);
								if (lenNext > -1)
								{
									string strsubsequent = lines[lenNext].Trim();
									if (strsubsequent.StartsWith("#define", StringComparison.Ordinal))
									{
										StringHelper.CollapseSpaces(ref strsubsequent);

										bool isNormalDefine = strsubsequent == ("#define " + str);
										bool isValidatedABinding = strsubsequent.StartsWith("#define " + str + " ", StringComparison.Ordinal);
										if (isNormalDefine || isValidatedABinding)
										{
											int closeEndifSubsequentLine = LineBlockUtilities.FindMatchingEndif(lines, i);
											if (closeEndifSubsequentLine > -1)
											{
												bool skipBypass = false;

												if (isValidatedABinding)
												{
													int endDef = LineHelper.NextNonBlankLine(lines, lenNext + 1);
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

							StringHelper.CollapseSpaces(ref line);

							if (line.TrimStart(new char[0]).StartsWith("#include", StringComparison.Ordinal))
							{
								bool expanded;
								List<string> expandedNames;
								bool skipConstants;
								Macros.Expand(ref line, true, out expanded, out expandedNames, out skipConstants, MacroIssueList, false);
								if (!skipConstants)
								{
									Constants.Apply(ref line);
								}

								IncludeProcessor.ProcessInclude(ref line, lines, i, openPath, writeHeadersTo, insideDorbevoProcessOnlySection, fileStack, out filesProcessed, false);

								if (filesProcessed)
								{
									return "";
								}
							}
							else
							{
								if ((line.Trim() == "#if 0") || (line.Trim() == "#elif 0"))
								{
									SourceFiles.CommentOutDisabledBlock(lines, i);
								}

								if (Options.MacrosToConstants && line.TrimStart(new char[0]).StartsWith("#if"))
								{
									HandleSimpleMacro(ref line, lines, i, boilerPlateDefines);
									appendNow = true;
								}
								else
								{
									if (line.TrimStart(new char[0]).StartsWith("#if", StringComparison.Ordinal))
									{
										LineBlockUtilities.MoveContinuationIntoConditionalBranches(lines, i, new StabilizeLineMethod(FindStatementSplit));
									}

									LineConverter.ConvertDirective(ref line);

									if (line.TrimStart(new char[0]).StartsWith("#error") || line.TrimStart(new char[0]).StartsWith(WebURL))
									{
										appendNow = true;
									}
								}
							}

							if (!appendNow)
							{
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

						if (!appendNow && !isDirective)
						{
							ConvertManagedExtensions(ref line);
							StringHelper.ReplaceWordInCode(ref line, Keywords.Public + " :", Keywords.Public + ":", false);
							StringHelper.ReplaceWordInCode(ref line, Keywords.Private + " :", Keywords.Private + ":", false);
							StringHelper.ReplaceWordInCode(ref line, Keywords.Protected + " :", Keywords.Protected + ":", false);

							string nextLine = "";
							int nextLineIndex = LineHelper.NextCodeLine(lines, i + 1, true);
							if (nextLineIndex > -1)
							{
								nextLine = lines[nextLineIndex].Trim();
								string nextComment;
								LineHelper.SeparateComment(ref nextLine, out nextComment);
							}

							bool incomplete = false;
							int splitIndex = -1;
							int openBraceIndex = -1;

							if (line.IndexOf('$') <= -1 || !line.Contains(DorbevoFracturedBraceInitializerStart2))
							{
								FindStatementSplit(ref line, nextLine, open, insideBraceList, out incomplete, out splitIndex, out openBraceIndex);
							}

							if (incomplete && openBraceIndex > -1)
							{
								bool afterEquals = openBraceIndex > 0 && StringHelper.PrevNonSpaceChar(line, openBraceIndex - 1) == '=';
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

							if (splitIndex > -1)
							{
								if (splitIndex < line.Length - 1)
								{
									pendingSplits++;
									string remainder = line.Substring(splitIndex + 1).TrimStart(new char[0]);

									if (!(remainder.TrimEnd(new char[0]) == ";") || !StringHelper.StartsWithWord(line.TrimStart(new char[0]), Keywords.While, false, true))
									{
										line = line.Substring(0, splitIndex + 1).TrimEnd(new char[0]);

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
											if (line.TrimStart(new char[0]).StartsWith(Keywords.Case + " ", StringComparison.Ordinal) || line.TrimStart(new char[0]).StartsWith(Keywords.Default, StringComparison.Ordinal))
											{
												indentRemainder = true;
											}
											else
											{
												indentRemainder = false;
											}
										}
										else if (DeclarationHelper.IsGenericDeclaration(line))
										{
											indentRemainder = false;
										}
										else
										{
											indentRemainder = true;
										}

										if (closesBlock && open.Count > 0)
										{
											lines.Insert(i + 1, open.Peek() + remainder);
										}
										else
										{
											lines.Insert(i + 1, StringHelper.GetIndent(line) + (indentRemainder ? LineHelper.Indent : "") + remainder);
										}
									}
								}
							}
							else if (lines.Count > i + 1 && nextLine.Length > 0)
							{
								if (incomplete)
								{
									bool nextIsDefine = false;
									if (nextLineIndex > i + 1)
									{
										int directiveIndex = LineHelper.NextNonBlankLine(lines, i + 1);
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
										if (line.EndsWith("\"", StringComparison.Ordinal))
										{
											if (nextLine.StartsWith("\"", StringComparison.Ordinal))
											{
												line += " + ";
											}
										}
										else if (line.EndsWith("\\", StringComparison.Ordinal))
										{
											if ((ConverterResources.DestLanguage == CodeLanguage.VBCode && StringHelper.IsInsideCharLiteral(line, line.Length - 1)) || StringHelper.IsInsideStringLiteral(line, line.Length - 1))
											{
												joinWithoutSpace = true;
												line = line.Substring(0, line.Length - 1);
											}
											else if (StringHelper.PrevNonSpaceChar(line, line.Length - 2) == '"')
											{
												line = line.TrimEnd(new char[] { '\\', ' ' }) + " + ";
											}
											else
											{
												line = line.TrimEnd(new char[] { '\\' });
											}
										}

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
									memberLineExtension = false;
									memberPartialBuild = "";
									joinWithoutSpace = false;
								}
							}

							if (!appendNow)
							{
								LineHelper.AdjustLine(ref line);

								if (insideBraceList)
								{
									if (line.Trim() != "{" && (line.Trim() == "};" || line.Trim() == "}"))
									{
										insideBraceList = false;
									}
								}
								else if (DeclarationHelper.IsEnumDeclaration(line) && LineBlockUtilities.IsFollowedByBlock(line, lines, i))
								{
									insideBraceList = true;
								}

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
							ConvertBraceInitializers(ref line);

							if (!line.TrimStart(new char[0]).StartsWith(Keywords.Typedef + " ", StringComparison.Ordinal) && !line.TrimStart(new char[0]).StartsWith("#if", StringComparison.Ordinal) && !line.TrimStart(new char[0]).StartsWith("#elif ", StringComparison.Ordinal) && !line.TrimStart(new char[0]).StartsWith("#undef ", StringComparison.Ordinal))
							{
								string beforeExpansion = line;
								bool expanded;
								List<string> expandedNames;
								bool skipConstants;
								Macros.Expand(ref line, false, out expanded, out expandedNames, out skipConstants, MacroIssueList, false);
								if (!skipConstants)
								{
									Constants.Apply(ref line);
								}

								if (expanded && line != beforeExpansion)
								{
									lines[i] = line;
									i--;
									continue;
								}
							}

							bool isDefine = false;

							if (isDirective)
							{
								const string NEW_PREPROCESSOR = "#if";
								const string ELSE_PREPROCESSOR = "#else";
								const string ELIF_PREPROCESSOR = "#elif";
								const string ENDIF_PREPROCESSOR = "#endif";

								if (line.TrimStart(new char[0]).StartsWith(NEW_PREPROCESSOR, StringComparison.Ordinal))
								{
									curly++;
									Macros.SaveMacros();
									Macros.SaveFunctionMacros();
									Typedefs.SaveTypedefs();
								}
								else if (line.TrimStart(new char[0]).StartsWith(ELIF_PREPROCESSOR, StringComparison.Ordinal) || line.Trim() == ELSE_PREPROCESSOR)
								{
									Typedefs.RestoreTypedefs(curly);
									Macros.RestoreMacros(curly);
									Macros.RestoreFunctionMacros(curly);
									Macros.DropSavedMacros();
									Macros.SaveMacros();
									Macros.DropSavedFunctionMacros();
									Macros.SaveFunctionMacros();
									Typedefs.DropSavedTypedefs();
									Typedefs.SaveTypedefs();
								}
								else if (line.TrimStart(new char[0]).StartsWith(ENDIF_PREPROCESSOR, StringComparison.Ordinal))
								{
									Typedefs.MergeTypedefs(curly);
									Macros.MergeMacros(curly);
									Macros.MergeFunctionMacros(curly);
									curly--;
									Macros.DropSavedMacros();
									Macros.DropSavedFunctionMacros();
									Typedefs.DropSavedTypedefs();
								}

								if (Options.MacrosToConstants && (boilerPlateDefines.Count > 0) && line.TrimStart(new char[0]).StartsWith("#undef", StringComparison.Ordinal))
								{
									int idx = line.IndexOf("#undef", StringComparison.Ordinal);
									string restr = line.Substring(idx + "#undef".Length).Trim();
									string prefLast = StringHelper.GetLeadingName(restr);
									if (boilerPlateDefines.ContainsKey(prefLast))
									{
										boilerPlateDefines.Remove(prefLast);
									}
								}

								if (line.TrimStart(new char[0]).StartsWith("#define ", StringComparison.Ordinal))
								{
									isDefine = true;
									ConvertDefineDirective(ref line, boilerPlateDefines, insideDorbevoProcessOnlySection, curly, classStructUnions.Count > 0);
								}
							}

							if (!isDefine)
							{
								int squareIndex = -1;
								while ((squareIndex = StringHelper.IndexOfInCode(line, "[[", squareIndex + 1, false, true)) > -1)
								{
									int matchEnd = StringHelper.FindClosingDelimiter(line, squareIndex, BracketType.Square);

									if (matchEnd > -1)
									{
										WarningHelper.AddStatementQuote();
										WarningHelper.AddWarning(CommentKind.ToDo, "C++11 attributes are not converted to " + ConverterResources.DestLanguageName + ":");

										line = line.Remove(squareIndex, 1 + matchEnd - squareIndex);
									}
								}

								StringHelper.ReplaceWordInCode(ref line, "decltype (", "decltype(", true, false, true);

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

								if (StringHelper.StartsWithWord(line.Trim(), Keywords.Typedef + " ", false, true))
								{
									line = line.Replace(" [", "[");

									if ((line.IndexOf('(') == -1) || (line.TrimStart(new char[0]).StartsWith("typedef decltype(")))
									{
										string temp;

										if (!line.EndsWith(";", StringComparison.Ordinal))
										{
											if (StringHelper.IndexOfInCode(line, Keywords.Class, 0, false, true) > -1)
											{
												temp = Keywords.Class;
											}
											else if (StringHelper.IndexOfInCode(line, Keywords.Struct, 0, false, true) > -1)
											{
												temp = Keywords.Struct;
											}
											else if (StringHelper.IndexOfInCode(line, Keywords.Union, 0, false, true) > -1)
											{
												temp = Keywords.Union;
											}
											else if (StringHelper.IndexOfInCode(line, Keywords.Enum, 0, false, true) > -1)
											{
												temp = Keywords.Enum;
											}
											else if (StringHelper.IndexOfInCode(line, Keywords.Interface, 0, false, true) > -1)
											{
												temp = Keywords.Interface;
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

											if (line.TrimStart(new char[0]).StartsWith(Keywords.Typedef + " " + Keywords.Public + " ", StringComparison.Ordinal))
											{
												StringHelper.ReplaceInCode(ref line, Keywords.Typedef + " " + Keywords.Public, Keywords.Typedef, false, false, true);
											}
											else if (line.TrimStart(new char[0]).StartsWith(Keywords.Typedef + " " + Keywords.Private + " ", StringComparison.Ordinal))
											{
												StringHelper.ReplaceInCode(ref line, Keywords.Typedef + " " + Keywords.Private, Keywords.Typedef, false, false, true);

												privateTypedef = true;
											}
											else if (line.TrimStart(new char[0]).StartsWith(Keywords.Typedef + " " + Keywords.Protected + " ", StringComparison.Ordinal))
											{
												StringHelper.ReplaceInCode(ref line, Keywords.Typedef + " " + Keywords.Protected, Keywords.Typedef, false, false, true);
											}

											string[] declarators = StringHelper.SplitOutsideBrackets(line.Trim().TrimEnd(new char[] { ';' }), ',');
											if (declarators.Length > 1)
											{
												line = declarators[0] + ";";
												string firstName = TypedefHandler.GetTypedefName(declarators[0]);
												int nameIndex = declarators[0].LastIndexOf(firstName);
												string baseType = declarators[0].Substring(0, nameIndex);
												for (int declaratorIndex = 1; declaratorIndex < declarators.Length; declaratorIndex++)
												{
													string extraTypedef = baseType + declarators[declaratorIndex] + ";";
													j++;
													lines.Insert(j, extraTypedef);
												}
											}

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
									if (LineBlockUtilities.IsFollowedByBlock(line, lines, i))
									{
										if (DeclarationHelper.IsInterfaceDeclaration(line) || DeclarationHelper.IsEnumDeclaration(line))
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
											namespaces.Push(new Blocks(DeclarationHelper.GetNamespaceName(line)));
										}
										else
										{
											bool isClass = DeclarationHelper.IsClassDeclaration(line);
											bool isStruct;
											if (isClass)
											{
												isStruct = false;
											}
											else
											{
												isStruct = DeclarationHelper.IsStructDeclaration(line);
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
													keyword = Keywords.Class;
												}
												else
												{
													keyword = Keywords.Struct;
												}

												string declaration = line;
												StringHelper.ReplaceWordInCode(ref declaration, " " + Keywords.Sealed, "", false, false, true);
												StringHelper.ReplaceWordInCode(ref declaration, " " + Keywords.Abstract, "", false, false, true);
												StringHelper.ReplaceWordInCode(ref declaration, Keywords.Typedef + " ", "", false, false, true);
												int keywordIndex = StringHelper.IndexOfWordInCode(declaration, keyword, 0, false, true);
												string className = StringHelper.GetLeadingName(declaration.Substring(keywordIndex + keyword.Length));
												if (className.Length != 0)
												{
													classStructUnions.Push(new Blocks(className));
												}
											}
										}
									}

									List<string> appliedNames;
									bool typedefApplied;
									Typedefs.Apply(ref line, KnownTypedefs, out appliedNames, out typedefApplied, false, false);
									line = line.Replace("DorbevoTempFlag_", "");

									if (!insideDorbevoProcessOnlySection && line.IndexOf("\\?") > -1)
									{
										WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent to escaping the '?' character in " + ConverterResources.DestLanguageName + ":");
									}

									if (openPath.Length > 0)
									{
										realCode = true;
									}
									else if (line.TrimStart(new char[0]).StartsWith("#include", StringComparison.Ordinal))
									{
										realCode = true;
									}

									StringHelper.ReplaceInCode(ref line, "array <", "array<", true, false, true);

									if (StdArrayType == CPlusPlusVersion.Undetermined)
									{
										DetectArrayType(line);
									}
								}
							}
						}
					}
				}

				if (insideDorbevoProcessOnlySection)
				{
					if (onDorbevoProcessOnlyEnd)
					{
						insideDorbevoProcessOnlySection = false;
					}
				}

				WarningHelper.AppendPendingWarnings(sb);

				if (sb.Length == 0)
				{
					sb.Append(line);
				}
				else
				{
					sb.Append(StringHelper.NewLine + line);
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
						sb.Append(StringHelper.NewLine + memberLinesFromSplit[modi]);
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
					sb.Append(StringHelper.NewLine + WarningHelper.StatementQuote);
				}
			}
		}

		linesConvertedToCs = lines.Count - linesTrivial - dorbevoProcessOnlyLines - braceLines;

		if (showMessages && !dorbevoProcessOnly)
		{
			if (License.Mode == ProductEdition.Demo && License.MaxLines != 200)
			{
				WarningHelper.ShowError(WarningHelper.EncodedMessage6);
				return "";
			}

			if (!License.AllowsLines(linesConvertedToCs))
			{
				return "";
			}
		}

		if (DebugSettings.DebuggingOn)
		{
			File.Delete(debuggingPath);
		}

		return sb.ToString();
	}

	private static void ConvertDefineDirective(ref string line, Dictionary<string, string> boilerPlateDefines, bool insideDorbevoProcessOnlySection, int curly, bool isPrivate)
	{
		int idx = line.IndexOf("#define ", StringComparison.Ordinal);
		string restr = line.Substring(idx + "#define ".Length).Trim();
		string prefLast = StringHelper.GetLeadingName(restr);

		if (Options.MacrosToConstants && (!boilerPlateDefines.ContainsKey(prefLast)))
		{
			boilerPlateDefines.Add(prefLast, null);
		}

		int valIdx = StringHelper.IndexOfInCode(restr, prefLast, 0, false, true);

		bool skip = false;

		if (((valIdx + prefLast.Length) < restr.Length) && (StringHelper.NextNonSpaceChar(restr, valIdx + prefLast.Length) == '('))
		{
			int parenStart = restr.IndexOf('(');
			int parenEnd = StringHelper.FindClosingDelimiter(restr, parenStart, BracketType.Round);
			if (parenEnd > -1)
			{
				if (parenEnd + 1 < restr.Length)
				{
					if (Settings.ExpandMacros)
					{
						string codeInBracesStyleMacro = restr.Substring(parenEnd + 1).Trim();
						if (codeInBracesStyleMacro.Length > 0)
						{
							bool variadic = false;
							string arglist = StringHelper.GetTextBetween(restr, parenStart, parenEnd);
							string[] argArr = null;
							bool argFound = false;
							if (arglist.Trim().Length > 0)
							{
								argArr = StringHelper.SplitOutsideBrackets(arglist, ',');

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

							if (argFound)
							{
								StringHelper.ReplaceWordInCode(ref codeInBracesStyleMacro, prefLast, prefLast + "DorbevoTempFlag_", true, false, true);
								Macros.AddFunctionMacro(prefLast, argArr, codeInBracesStyleMacro, variadic, insideDorbevoProcessOnlySection, MacroIssueList, curly);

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
					string macroVal = restr.Substring(prefLast.Length).Trim();
					restr = prefLast + " " + macroVal.Substring(1, macroVal.Length - 2);
					line = "#define " + prefLast + " " + restr;
				}
			}
		}

		if (skip)
		{
			return;
		}

		if (restr == prefLast)
		{
			Macros.AddMacro(prefLast, "", insideDorbevoProcessOnlySection, MacroIssueList, curly, false);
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
		Typedefs.Apply(ref pastDeclaration, KnownTypedefs, out appliedNames, out undoneFind, false, false);

		if (undoneFind)
		{
			pastDeclaration = origPastDecl;
		}

		if (StringHelper.IsStringLiteral(pastDeclaration) || IfStyleSquigglesMatch(ref pastDeclaration))
		{
			found = true;
			if (isPrivate)
			{
				if (ConverterResources.DestLanguage == CodeLanguage.CSharpCode)
				{
					privateInit = "const string " + prefLast + " = " + pastDeclaration + ";";
				}
				else
				{
					privateInit = "const String " + prefLast + " = " + pastDeclaration + ";";
				}
			}
			else if (ConverterResources.DestLanguage == CodeLanguage.CSharpCode)
			{
				pastInit = accessModifier + " const string " + prefLast + " = " + pastDeclaration + ";";
			}
			else if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
			{
				pastInit = accessModifier + " Const " + prefLast + " As String = " + pastDeclaration;
			}
			else if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
			{
				pastInit = accessModifier + " static final String " + prefLast + " = " + pastDeclaration + ";";
			}
		}
		else if (StringHelper.IsCharLiteral(pastDeclaration))
		{
			found = true;
			if (isPrivate)
			{
				if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
				{
					privateInit = "const Char " + prefLast + " = " + pastDeclaration + ";";
				}
				else
				{
					privateInit = "const char " + prefLast + " = " + pastDeclaration + ";";
				}
			}
			else if (ConverterResources.DestLanguage == CodeLanguage.CSharpCode)
			{
				pastInit = accessModifier + " const char " + prefLast + " = " + pastDeclaration + ";";
			}
			else if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
			{
				pastInit = accessModifier + " Const " + prefLast + " As Char = " + pastDeclaration;
			}
			else if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
			{
				pastInit = accessModifier + " static final char " + prefLast + " = " + pastDeclaration + ";";
			}
		}
		else if (NumberHelper.IsIntegerLiteral(pastDeclaration))
		{
			found = true;
			string suffix;

			if (pastDeclaration.EndsWith("L", StringComparison.Ordinal) || pastDeclaration.EndsWith("l", StringComparison.Ordinal))
			{
				suffix = TypeNames.GetName(DataType.Long);
			}
			else if (StringHelper.ExceedsIntRange(pastDeclaration, 0))
			{
				suffix = TypeNames.GetName(DataType.Long);
			}
			else
			{
				suffix = TypeNames.GetName(DataType.Int);
			}

			if (isPrivate)
			{
				privateInit = "const " + suffix + " " + prefLast + " = " + pastDeclaration + ";";
			}
			else if (ConverterResources.DestLanguage == CodeLanguage.CSharpCode)
			{
				pastInit = accessModifier + " const " + suffix + " " + prefLast + " = " + pastDeclaration + ";";
			}
			else if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
			{
				pastInit = accessModifier + " Const " + prefLast + " As " + suffix + " = " + pastDeclaration;
			}
			else if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
			{
				pastInit = accessModifier + " static final " + suffix + " " + prefLast + " = " + pastDeclaration + ";";
			}
		}
		else
		{
			bool nonNumeric = StringHelper.ContainsOtherThan(pastDeclaration, "-.0123456789");
			bool hasDouble = false;
			bool hasFloat = false;
			bool hasULongLong = false;
			bool hasUInt = false;
			bool hasLongLong = false;
			bool hasLong = false;
			if (nonNumeric)
			{
				hasDouble = NumberHelper.IsScientific(pastDeclaration);
				if (!hasDouble)
				{
					if (StringHelper.EndsWithWord(pastDeclaration, "F", true, false) && !StringHelper.ContainsOtherThan(pastDeclaration.Substring(0, pastDeclaration.Length - 1), "-.0123456789"))
					{
						hasFloat = true;
					}
					else if (StringHelper.EndsWithWord(pastDeclaration, "ULL", true, false) && !StringHelper.ContainsOtherThan(pastDeclaration.Substring(0, pastDeclaration.Length - 3), "-.0123456789"))
					{
						hasULongLong = true;
						pastDeclaration = pastDeclaration.Substring(0, pastDeclaration.Length - 3);
					}
					else if ((StringHelper.EndsWithWord(pastDeclaration, "UL", true, false) || StringHelper.EndsWithWord(pastDeclaration, "LU", true, false)) && !StringHelper.ContainsOtherThan(pastDeclaration.Substring(0, pastDeclaration.Length - 2), "-.0123456789"))
					{
						hasUInt = true;
						pastDeclaration = pastDeclaration.Substring(0, pastDeclaration.Length - 2);
					}
					else if (StringHelper.EndsWithWord(pastDeclaration, "U", true, false) && !StringHelper.ContainsOtherThan(pastDeclaration.Substring(0, pastDeclaration.Length - 1), "-.0123456789"))
					{
						hasUInt = true;
						pastDeclaration = pastDeclaration.Substring(0, pastDeclaration.Length - 1);
					}
					else if (StringHelper.EndsWithWord(pastDeclaration, "LL", true, false) && !StringHelper.ContainsOtherThan(pastDeclaration.Substring(0, pastDeclaration.Length - 2), "-.0123456789"))
					{
						hasLongLong = true;
						pastDeclaration = pastDeclaration.Substring(0, pastDeclaration.Length - 2);
					}
					else if (StringHelper.EndsWithWord(pastDeclaration, "L", true, false) && !StringHelper.ContainsOtherThan(pastDeclaration.Substring(0, pastDeclaration.Length - 1), "-.0123456789"))
					{
						hasLong = true;
						pastDeclaration = pastDeclaration.Substring(0, pastDeclaration.Length - 1);
					}
					else if (pastDeclaration.StartsWith("(", StringComparison.Ordinal))
					{
						if (pastDeclaration.StartsWith("(unsigned long long)", StringComparison.Ordinal) && (pastDeclaration != "(unsigned long long)"))
						{
							string tempIsNow = pastDeclaration.Substring("(unsigned long long)".Length);

							if (!StringHelper.ContainsOtherThan(tempIsNow, "-0123456789"))
							{
								hasULongLong = true;
								pastDeclaration = tempIsNow;
							}
						}
						else if (pastDeclaration.StartsWith("(unsigned long)", StringComparison.Ordinal) && (pastDeclaration != "(unsigned long)"))
						{
							string tempIsNow = pastDeclaration.Substring("(unsigned long)".Length);

							if (!StringHelper.ContainsOtherThan(tempIsNow, "-0123456789"))
							{
								hasUInt = true;
								pastDeclaration = tempIsNow;
							}
						}
						else if (pastDeclaration.StartsWith("(unsigned)", StringComparison.Ordinal) && (pastDeclaration != "(unsigned)"))
						{
							string tempIsNow = pastDeclaration.Substring("(unsigned)".Length);

							if (!StringHelper.ContainsOtherThan(tempIsNow, "-0123456789"))
							{
								hasUInt = true;
								pastDeclaration = tempIsNow;
							}
						}
						else if (pastDeclaration.StartsWith("(long long)", StringComparison.Ordinal) && (pastDeclaration != "(long long)"))
						{
							string tempIsNow = pastDeclaration.Substring("(long long)".Length);

							if (!StringHelper.ContainsOtherThan(tempIsNow, "-0123456789"))
							{
								hasLongLong = true;
								pastDeclaration = tempIsNow;
							}
						}
						else if (pastDeclaration.StartsWith("(long)", StringComparison.Ordinal) && (pastDeclaration != "(long)"))
						{
							string tempIsNow = pastDeclaration.Substring("(long)".Length);

							if (!StringHelper.ContainsOtherThan(tempIsNow, "-0123456789"))
							{
								hasLong = true;
								pastDeclaration = tempIsNow;
							}
						}
					}
				}
			}

			if ((!hasDouble) && (!hasFloat) && (!hasULongLong) && (!hasUInt) && (!hasLongLong) && (!hasLong) && nonNumeric)
			{
				Macros.AddMacro(prefLast, pastDeclaration, insideDorbevoProcessOnlySection, MacroIssueList, curly, true);
				line = WarningHelper.StatementQuote;
			}
			else if (hasFloat)
			{
				found = true;
				if (isPrivate)
				{
					if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
					{
						privateInit = "const Single " + prefLast + " = " + pastDeclaration + ";";
					}
					else
					{
						privateInit = "const float " + prefLast + " = " + pastDeclaration + ";";
					}
				}
				else if (ConverterResources.DestLanguage == CodeLanguage.CSharpCode)
				{
					pastInit = accessModifier + " const float " + prefLast + " = " + pastDeclaration + ";";
				}
				else if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
				{
					pastInit = accessModifier + " Const " + prefLast + " As Single = " + pastDeclaration;
				}
				else if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
				{
					pastInit = accessModifier + " static final float " + prefLast + " = " + pastDeclaration + ";";
				}
			}
			else if (hasDouble || (pastDeclaration.IndexOf('.') > -1))
			{
				found = true;
				if (isPrivate)
				{
					if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
					{
						privateInit = "const Double " + prefLast + " = " + pastDeclaration + ";";
					}
					else
					{
						privateInit = "const double " + prefLast + " = " + pastDeclaration + ";";
					}
				}
				else if (ConverterResources.DestLanguage == CodeLanguage.CSharpCode)
				{
					pastInit = accessModifier + " const double " + prefLast + " = " + pastDeclaration + ";";
				}
				else if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
				{
					pastInit = accessModifier + " Const " + prefLast + " As Double = " + pastDeclaration;
				}
				else if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
				{
					pastInit = accessModifier + " static final double " + prefLast + " = " + pastDeclaration + ";";
				}
			}
			else if (hasULongLong)
			{
				found = true;
				if (isPrivate)
				{
					if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
					{
						privateInit = "const ULong " + prefLast + " = " + pastDeclaration + ";";
					}
					else if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
					{
						privateInit = "const long " + prefLast + " = " + pastDeclaration + ";";
					}
					else
					{
						privateInit = "const ulong " + prefLast + " = " + pastDeclaration + ";";
					}
				}
				else if (ConverterResources.DestLanguage == CodeLanguage.CSharpCode)
				{
					pastInit = accessModifier + " const ulong " + prefLast + " = " + pastDeclaration + ";";
				}
				else if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
				{
					pastInit = accessModifier + " Const " + prefLast + " As ULong = " + pastDeclaration;
				}
				else if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
				{
					pastInit = accessModifier + " static final long " + prefLast + " = " + pastDeclaration + ";";
				}
			}
			else if (hasUInt)
			{
				found = true;
				if (isPrivate)
				{
					if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
					{
						privateInit = "const UInteger " + prefLast + " = " + pastDeclaration + ";";
					}
					else if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
					{
						privateInit = "const int " + prefLast + " = " + pastDeclaration + ";";
					}
					else
					{
						privateInit = "const uint " + prefLast + " = " + pastDeclaration + ";";
					}
				}
				else if (ConverterResources.DestLanguage == CodeLanguage.CSharpCode)
				{
					pastInit = accessModifier + " const uint " + prefLast + " = " + pastDeclaration + ";";
				}
				else if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
				{
					pastInit = accessModifier + " Const " + prefLast + " As UInteger = " + pastDeclaration;
				}
				else if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
				{
					pastInit = accessModifier + " static final int " + prefLast + " = " + pastDeclaration + ";";
				}
			}
			else if (hasLongLong)
			{
				found = true;
				if (isPrivate)
				{
					if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
					{
						privateInit = "const Long " + prefLast + " = " + pastDeclaration + ";";
					}
					else
					{
						privateInit = "const long " + prefLast + " = " + pastDeclaration + ";";
					}
				}
				else if (ConverterResources.DestLanguage == CodeLanguage.CSharpCode)
				{
					pastInit = accessModifier + " const long " + prefLast + " = " + pastDeclaration + ";";
				}
				else if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
				{
					pastInit = accessModifier + " Const " + prefLast + " As Long = " + pastDeclaration;
				}
				else if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
				{
					pastInit = accessModifier + " static final long " + prefLast + " = " + pastDeclaration + ";";
				}
			}
			else
			{
				found = true;
				if (isPrivate)
				{
					if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
					{
						privateInit = "const Integer " + prefLast + " = " + pastDeclaration + ";";
					}
					else
					{
						privateInit = "const int " + prefLast + " = " + pastDeclaration + ";";
					}
				}
				else if (ConverterResources.DestLanguage == CodeLanguage.CSharpCode)
				{
					pastInit = accessModifier + " const int " + prefLast + " = " + pastDeclaration + ";";
				}
				else if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
				{
					pastInit = accessModifier + " Const " + prefLast + " As Integer = " + pastDeclaration;
				}
				else if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
				{
					pastInit = accessModifier + " static final int " + prefLast + " = " + pastDeclaration + ";";
				}
			}
		}

		if (!found)
		{
			return;
		}

		if (isPrivate && (privateInit.Length > 0))
		{
			string indenter = StringHelper.GetIndent(line);

			if (indenter.Length == 0)
			{
				indenter = LineHelper.Indent;
			}

			line = indenter + privateInit;
			return;
		}

		Constants.Add(prefLast, new ConstantDefinition(prefLast, pastInit, (curly > 0)));

		if (ConverterResources.DestLanguage == CodeLanguage.CSharpCode)
		{
			line = StringHelper.GetIndent(line) + "#define " + prefLast;
			return;
		}

		if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
		{
			line = StringHelper.GetIndent(line) + "#Const " + prefLast + " = " + StringHelper.ToDestinationKeyword(Keywords.True);
			return;
		}

		if (ConverterResources.DestLanguage != CodeLanguage.JavaCode)
		{
			return;
		}

		line = WarningHelper.StatementQuote.Replace("#define ", "#Const ");
	}

	private static void DetectArrayType(string line)
	{
		if (StringHelper.IndexOfWordInCode(line, "std::array", 0, false, true) > -1)
		{
			StdArrayType = CPlusPlusVersion.CPlus11;
			return;
		}

		int arrayIndex = -1;
		while ((arrayIndex = StringHelper.IndexOfInCode(line, "array<", arrayIndex + 1, false, true)) > -1)
		{
			int angleIndex = line.IndexOf('<', arrayIndex);
			string between = StringHelper.GetTextBetween(line, angleIndex, BracketType.Angle).Trim();
			if (StringHelper.SplitOutsideBrackets(between, ',').Length == 1)
			{
				StdArrayType = CPlusPlusVersion.CPlusCLI;
				return;
			}
		}

		foreach (string boilerplate in boilerplates_CPlusCLI)
		{
			if (StringHelper.IndexOfWordInCode(line, boilerplate, 0, false, true) > -1)
			{
				StdArrayType = CPlusPlusVersion.CPlusCLI;
				return;
			}
		}
	}

	internal static string CleanupPassTwo(string s, bool showMessages)
	{
		string debuggingPath = "";
		if (DebugSettings.DebuggingOn)
		{
			debuggingPath = Application.ExecutablePath + " CleanupPassTwo.txt";
		}

		List<string> lines = new List<string>();
		lines.AddRange(StringHelper.SplitLines(s));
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

				if (DebugSettings.DebuggingOn)
				{
					Utilities.RetainExpressions(debuggingPath, line);
				}

				if (line.Trim().Length != 0 && !line.TrimStart(new char[0]).StartsWith(WebURL, StringComparison.Ordinal) && !(line.Trim() == "{"))
				{
					if (line.Trim() == "}" || line.Trim() == "};")
					{
						if (insideEnum)
						{
							insideEnum = false;
						}
					}
					else if (line.TrimStart(new char[0])[0] != '#')
					{
						WarningHelper.StatementQuote = line;
						trail = "";
						LineHelper.SeparateComment(ref line, out trail);
						ApplyTypedefs(ref line);

						if (!insideEnum && DeclarationHelper.IsEnumDeclaration(line) && LineBlockUtilities.IsFollowedByBlock(line, lines, i))
						{
							insideEnum = true;
						}

						SpaceBeforeOperator(ref line, '*');
						SpaceBeforeOperator(ref line, '&');
						SpaceBeforeOperator(ref line, '^');
						RemoveWideCharPrefixes(ref line);
						RemoveWideStringPrefixes(ref line);
						ConvertMfcExceptionMacros(ref line);

						if (line == "ignore")
						{
							continue;
						}

						if (line.Trim() == "BEGIN_INTERFACE" || line.Trim() == "END_INTERFACE")
						{
							line = LineHelper.CommentOut(line);
						}
						else
						{
							AddMissingConstructorParens(ref line);
							ConvertSpecialMacros(ref line);
							FixArrayReturnPointer(ref line);
							DoReplacementBefore(ref line);
							SpecialSyntax.ConvertCasts(ref line);
							UsageTracker.Record(line);
							SpecialSyntax.ConvertSizeof(ref line);
							SpecialSyntax.ConvertTypeid(ref line);
							SpecialSyntax.ConvertConstCasts(ref line);

							if (!insideEnum)
							{
								LineConverter.ConvertDeclaration(ref line);
							}

							DoReplacementBefore2(ref line);

							if (line.Trim() == "main()")
							{
								if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
								{
									line = StringHelper.GetIndent(line) + "Integer main()";
								}
								else
								{
									line = StringHelper.GetIndent(line) + "int main()";
								}
							}

							if (line.Trim().Replace(" ", "") == "if(1)")
							{
								line = StringHelper.GetIndent(line) + "if (true)";
							}
							else if (line.Trim().Replace(" ", "") == "if(0)")
							{
								line = StringHelper.GetIndent(line) + "if (false)";
							}
							else if (line.Trim().Replace(" ", "") == "else if(1)")
							{
								line = StringHelper.GetIndent(line) + "else if (true)";
							}
							else if (line.Trim().Replace(" ", "") == "else if(0)")
							{
								line = StringHelper.GetIndent(line) + "else if (false)";
							}
							else if (line.Trim().Replace(" ", "") == "while(1)")
							{
								line = StringHelper.GetIndent(line) + "while (true)";
							}
							else if (line.Trim().Replace(" ", "") == "while(0)")
							{
								line = StringHelper.GetIndent(line) + "while (false)";
							}

							LineBlockUtilities.NormalizeSpacing(ref line, lines, ref j);
							ConvertLibraryIdioms(ref line);
							LineConverter.ConvertStatement(ref line);
							ConvertDeclspec(ref line, sb);

							if (line == "ignore")
							{
								continue;
							}

							if (StringHelper.IndexOfWordInCode(line, Keywords.Typedef, 0, false, true) > -1)
							{
								StringHelper.ReplaceWordInCode(ref line, "_CRT_ALIGN(16) ", "", false, false, true);
								StringHelper.ReplaceWordInCode(ref line, "_CRT_ALIGN(8) ", "", false, false, true);
							}

							ConvertAccessModifiers(ref line);
							StringHelper.ReplaceInCode(ref line, Keywords.Property + " " + Keywords.Virtual, Keywords.Virtual + " " + Keywords.Property, false, false, true);

							if (StdArrayType == CPlusPlusVersion.CPlusCLI)
							{
								ConvertParensToBrackets(ref line);
								ConvertStdArrayToHandle(ref line);
							}
							else if (StringHelper.IndexOfWordInCode(line, "array<", 0, false, true) > -1)
							{
								WarningHelper.AddWarning(CommentKind.ToDo, "C++11 std::array is not converted since " + ConverterResources.DestLanguageName + " does not allow fixed-size arrays for method return types or parameters:");
							}

							if (StringHelper.IndexOfWordInCode(line, "static_assert(", 0, false, true) > -1 || StringHelper.IndexOfWordInCode(line, "static_assert (", 0, false, true) > -1)
							{
								line = LineHelper.CommentOut(line);
								WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent in " + ConverterResources.DestLanguageName + " to 'static_assert':");
							}

							int index = StringHelper.IndexOfWordInCode(line, "inline namespace ", 0, false, true);

							if (index > -1)
							{
								line = line.Remove(index, "inline ".Length);
								WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent in " + ConverterResources.DestLanguageName + " to 'inline' namespaces:");
								WarningHelper.AddStatementQuote();
							}

							int alignasIndex = StringHelper.IndexOfWordInCode(line, "alignas(", 0, false, true);

							if (alignasIndex > -1)
							{
								int parenIndex = line.IndexOf('(', alignasIndex);
								int closeAlign = StringHelper.FindClosingDelimiter(line, parenIndex, BracketType.Round);
								if (closeAlign > -1)
								{
									line = line.Remove(alignasIndex, 1 + closeAlign - alignasIndex);
									WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent in " + ConverterResources.DestLanguageName + " to 'alignas':");
									WarningHelper.AddStatementQuote();
								}
							}

							int alignOFIndex = StringHelper.IndexOfWordInCode(line, "alignof(", 0, false, true);

							if (alignOFIndex > -1)
							{
								int parenIndex = line.IndexOf('(', alignOFIndex);
								int closeAlign = StringHelper.FindClosingDelimiter(line, parenIndex, BracketType.Round);
								if (closeAlign > -1)
								{
									WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent in " + ConverterResources.DestLanguageName + " to 'alignof':");
								}
							}

							StringHelper.ReplaceInCode(ref line, " =% ", " = ", true);
							StringHelper.ReplaceInCode(ref line, " =%", " = ", true);
							StringHelper.ReplaceInCode(ref line, " = % ", " = ", true);
							StringHelper.ReplaceInCode(ref line, " = %", " = ", true);
							StringHelper.ReplaceInCode(ref line, "(%", "(", true);
							StringHelper.ReplaceInCode(ref line, "( %", "(", true);
							StringHelper.ReplaceInCode(ref line, ",%", ",", true);
							StringHelper.ReplaceInCode(ref line, ", %", ", ", true);
							StringHelper.ReplaceInCode(ref line, " =& ", " = &", true);
							StringHelper.ReplaceInCode(ref line, " =&", " = &", true);

							StringHelper.ReplaceInCode(ref line, "-> ", "->", true, false, true);
							StringHelper.ReplaceInCode(ref line, " ->", "->", true, false, true);
							StringHelper.ReplaceInCode(ref line, ":: ", "::", true, false, true);

							int colonIndex = -1;
							while ((colonIndex = StringHelper.IndexOfInCode(line, "::", colonIndex + 1, false, true)) > -1)
							{
								bool eraseGlobalNamespaceOp = false;
								bool eraseExtraSpace = false;
								if (colonIndex == 0)
								{
									eraseGlobalNamespaceOp = true;
								}
								else if (StringHelper.EndsWithWord(line.Substring(0, colonIndex).TrimEnd(new char[0]), Keywords.Return))
								{
									eraseGlobalNamespaceOp = true;
								}
								else
								{
									char prevChar = StringHelper.PrevNonSpaceChar(line, colonIndex - 1);

									if ((!StringHelper.IsLetter(prevChar)) && (!char.IsDigit(prevChar)))
									{
										if (prevChar == ')')
										{
											int index_LastClose = line.LastIndexOf(')', colonIndex - 1);
											int beginningparen_index = StringHelper.FindOpeningDelimiter(line, index_LastClose, BracketType.Round);

											if (beginningparen_index > -1 && beginningparen_index > 0)
											{
												char prevCharInContainer = StringHelper.PrevNonSpaceChar(line, beginningparen_index - 1);

												if ((!StringHelper.IsLetter(prevCharInContainer)) && (!char.IsDigit(prevCharInContainer)))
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
									if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
									{
										StringHelper.ReplaceRange(ref line, colonIndex, 2, "Global.");
									}
									else if (ConverterResources.DestLanguage == CodeLanguage.CSharpCode)
									{
										StringHelper.ReplaceRange(ref line, colonIndex, 2, DorbevoTempGlobalStr + ".");
									}
									else if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
									{
										StringHelper.ReplaceRange(ref line, colonIndex, 2, "");
									}
								}
								else if (eraseExtraSpace)
								{
									StringHelper.ReplaceRange(ref line, colonIndex - 1, 1, "");
								}
							}

							if (line.IndexOf(':') > -1)
							{
								StringHelper.ReplaceInCode(ref line, ":: ~", "::~", true, false, true);
								StringHelper.ReplaceInCode(ref line, "::~ ", "::~", true, false, true);
								StringHelper.ReplaceInCode(ref line, ":: !", "::!", true, false, true);
								StringHelper.ReplaceInCode(ref line, "::! ", "::!", true, false, true);
							}

							StringHelper.ReplaceWordInCode(ref line, Keywords.Virtual + "~", Keywords.Virtual + " ~", false, false, true);
							StringHelper.ReplaceWordInCode(ref line, Keywords.Virtual + "!", Keywords.Virtual + " !", false, false, true);

							bool isDeclaration = LineBlockUtilities.IsFollowedByBlock(line, lines, i) && DeclarationHelper.IsMethodDeclaration(line, "", true);

							if (line.IndexOf(Keywords.Operator, StringComparison.Ordinal) > -1)
							{
								foreach (char follower in CastyTest)
								{
									StringHelper.ReplaceInCode(ref line, Keywords.Operator + follower, Keywords.Operator + " " + follower, false, false, true);
								}

								if (!isDeclaration)
								{
									int operatorIndex = -1;
									while ((operatorIndex = StringHelper.IndexOfInCode(line, "operator []", operatorIndex + 1, false, true)) > 0)
									{
										char accessChar = StringHelper.PrevNonSpaceChar(line, operatorIndex - 1);
										if (accessChar != '.' && accessChar != '>' && accessChar != ':')
										{
											continue;
										}

										int lenToClose = line.IndexOf(']', operatorIndex);

										if (lenToClose < line.Length - 1 && StringHelper.NextNonSpaceChar(line, lenToClose + 1) == '(')
										{
											int seekOpenParen = line.IndexOf('(', lenToClose + 1);
											int openAndCloseLen = StringHelper.FindClosingDelimiter(line, seekOpenParen, BracketType.Round);

											if (openAndCloseLen > -1)
											{
												string contentWithinParen = StringHelper.GetTextBetween(line, seekOpenParen, openAndCloseLen).Trim();

												if (accessChar == '>')
												{
													int charRemove = line.LastIndexOf("->", operatorIndex);

													if (charRemove > -1)
													{
														StringHelper.ReplaceRange(ref line, charRemove, 1 + openAndCloseLen - charRemove, "[" + contentWithinParen + "]");
													}
												}
												else if (accessChar == '.')
												{
													int charRemove = line.LastIndexOf('.', operatorIndex);

													StringHelper.ReplaceRange(ref line, charRemove, 1 + openAndCloseLen - charRemove, "[" + contentWithinParen + "]");
												}
												else if (accessChar == ':')
												{
													int charRemove = line.LastIndexOf("::", operatorIndex);

													if (charRemove > -1)
													{
														StringHelper.ReplaceRange(ref line, charRemove, 1 + openAndCloseLen - charRemove, "[" + contentWithinParen + "]");
													}
												}
											}
										}
									}
								}
							}

							if (!isDeclaration)
							{
								int classIndex = -1;
								while ((classIndex = StringHelper.IndexOfInCode(line, "default[", classIndex + 1, false, true)) > 0)
								{
									if (line.Substring(0, classIndex).EndsWith("::") || line.Substring(0, classIndex).EndsWith("->"))
									{
										line = line.Remove(classIndex - 2, 2 + "default".Length);
									}
								}
							}

							if (StringHelper.IndexOfInCode(line, ". ", 0, false, true) > -1 && !line.Contains("..."))
							{
								StringHelper.ReplaceInCode(ref line, ". ", ".", true, false, true);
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
					sb.Append(StringHelper.NewLine + line);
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
				sb.Append(StringHelper.NewLine + WarningHelper.StatementQuote);
			}
		}

		if (DebugSettings.DebuggingOn)
		{
			File.Delete(debuggingPath);
		}

		return sb.ToString();
	}

	private static void ApplyTypedefs(ref string line)
	{
		bool applied;
		List<string> appliedNames;
		Typedefs.Apply(ref line, KnownTypedefs, out appliedNames, out applied, false, true);
		line = line.Replace("DorbevoTempFlag_", "");
	}

	private static bool IsConditionTrue(string directive, Dictionary<string, string> defines)
	{
		StringHelper.ReplaceInCode(ref directive, "#else if", "#elif", true, false, true);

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

	private static bool EvaluateCondition(string condition, Dictionary<string, string> defines)
	{
		if (LineHelper.IsIdentifier(condition) && defines.ContainsKey(condition))
		{
			return true;
		}

		int definedIndex = -1;
		while ((definedIndex = StringHelper.IndexOfWordInCode(condition, "defined", definedIndex + 1, false, true)) > -1)
		{
			int afterDefined = definedIndex + "defined".Length;
			if (afterDefined < condition.Length)
			{
				string name;
				int nameEnd;
				if (StringHelper.NextNonSpaceChar(condition, afterDefined) == '(')
				{
					int openParen = condition.IndexOf('(', afterDefined);
					int closeParen = StringHelper.FindClosingDelimiter(condition, openParen, BracketType.Round);
					nameEnd = closeParen + 1;
					name = StringHelper.GetTextBetween(condition, openParen, closeParen).Trim();
				}
				else
				{
					name = StringHelper.GetFirstWord(condition.Substring(afterDefined));
					nameEnd = condition.IndexOf(name, afterDefined) + name.Length;
				}

				if (name.Length != 0)
				{
					if (defines.ContainsKey(name))
					{
						StringHelper.ReplaceRange(ref condition, definedIndex, nameEnd - definedIndex, "1");
					}
					else
					{
						StringHelper.ReplaceRange(ref condition, definedIndex, nameEnd - definedIndex, "0");
					}
				}
			}
		}

		if (StringHelper.ContainsOtherThan(condition, "01!&|() "))
		{
			return false;
		}

		return BooleanExpression.Evaluate(condition);
	}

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

				if (sums == 0)
				{
					closer = true;
				}
			}
			else if ((another.StartsWith("#elif", StringComparison.Ordinal)) || (another.StartsWith("#else if", StringComparison.Ordinal)))
			{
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

			if (!wasFirstMet || closer || met || elseMet)
			{
				if (Options.RemoveInactiveCode)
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

		if (Options.RemoveInactiveCode)
		{
			line = "ignore";
			return;
		}

		line = "///" + line;
	}

	private static void FixArrayReturnPointer(ref string line)
	{
		int bracketIndex = StringHelper.IndexOfInCode(line, ")[", 0, false, true);
		if (bracketIndex == -1)
		{
			bracketIndex = StringHelper.IndexOfInCode(line, ") [", 0, false, true);
		}

		if (bracketIndex == -1)
		{
			return;
		}

		int openParen = StringHelper.FindOpeningDelimiter(line, bracketIndex, BracketType.Round);
		if (openParen > -1)
		{
			char pointerChar = StringHelper.NextNonSpaceChar(line, openParen + 1);
			if (pointerChar == '&' || pointerChar == '*')
			{
				int openBracket = line.IndexOf('[', bracketIndex);
				int closeBracket = StringHelper.FindClosingDelimiter(line, openBracket, BracketType.Square);
				if (closeBracket > -1)
				{
					char following;
					if (closeBracket == line.Length - 1)
					{
						following = '\0';
					}
					else
					{
						following = StringHelper.NextNonSpaceChar(line, closeBracket + 1);
					}

					if (following == '\0' || following == ';' || following == '=')
					{
						string beforeParen = line.Substring(0, openParen).Trim();
						if (LineHelper.IsIdentifier(beforeParen))
						{
							line = line.Remove(bracketIndex, 1);
							int pointerIndex = line.IndexOf(pointerChar, openParen + 1);
							line = line.Remove(pointerIndex, 1);
							line = line.Remove(openParen, 1);
							StringHelper.CollapseSpaces(ref line);
						}
					}
				}
			}
		}
	}

	private static void ConvertBraceInitializers(ref string line)
	{
		int markerIndex = -1;
		while ((markerIndex = line.IndexOf(DorbevoBraceInitializerStr, markerIndex + 1)) > -1)
		{
			int afterMarker = markerIndex + DorbevoBraceInitializerStr.Length;
			if (afterMarker < line.Length && StringHelper.NextNonSpaceChar(line, afterMarker) == '{')
			{
				int openBrace = line.IndexOf('{', afterMarker);
				int closeBrace = StringHelper.FindClosingDelimiter(line, openBrace, BracketType.Curly);
				if (closeBrace > -1)
				{
					line = line.Insert(closeBrace + 1, ")");
					line = line.Insert(openBrace, "(");
					line = line.Remove(markerIndex, DorbevoBraceInitializerStr.Length);
				}
			}
		}

		int parenIndex = -1;
		while ((parenIndex = StringHelper.IndexOfInCode(line, '(', parenIndex + 1, false)) > -1)
		{
			int closeParen = StringHelper.FindClosingDelimiter(line, parenIndex, BracketType.Round);
			int braceIndex = parenIndex + 1;
			while ((braceIndex = StringHelper.IndexOfInCode(line, '{', braceIndex + 1, false)) > -1 && braceIndex < closeParen)
			{
				char previous = StringHelper.PrevNonSpaceChar(line, braceIndex - 1);
				if (StringHelper.IsLetter(previous) || char.IsDigit(previous) || previous == '_')
				{
					if (StringHelper.IndexOfWordInCode(line, "struct", parenIndex, false, true) > -1)
					{
						break;
					}

					int closeBrace = StringHelper.FindClosingDelimiter(line, braceIndex, BracketType.Curly);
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
			StringHelper.ReplaceInCode(ref line, Keywords.Private + " " + Keywords.Public + ":", internalKeyword + ":", true, false, true);
			StringHelper.ReplaceInCode(ref line, Keywords.Public + " " + Keywords.Private + ":", internalKeyword + ":", true, false, true);
			StringHelper.ReplaceInCode(ref line, Keywords.Protected + " " + Keywords.Public + ":", protectedKeyword + " " + internalKeyword + ":", true, false, true);
			StringHelper.ReplaceInCode(ref line, Keywords.Public + " " + Keywords.Protected + ":", protectedKeyword + " " + internalKeyword + ":", true, false, true);
		}

		if (StringHelper.IndexOfInCode(line, Keywords.Protected + " " + Keywords.Private, 0, false, true) > -1 || StringHelper.IndexOfInCode(line, Keywords.Private + " " + Keywords.Protected, 0, false, true) > -1)
		{
			WarningHelper.AddWarning(CommentKind.ToDo, "The 'protected private' C++ modifier does not translate to any " + ConverterResources.DestLanguageName + " access modifier:");
			WarningHelper.AddStatementQuote();

			StringHelper.ReplaceInCode(ref line, Keywords.Protected + " " + Keywords.Private + ":", protectedKeyword + ":", true, false, true);
			StringHelper.ReplaceInCode(ref line, Keywords.Private + " " + Keywords.Protected + ":", protectedKeyword + ":", true, false, true);
		}

		int privateIndex = StringHelper.IndexOfWordInCode(line, Keywords.Private, 0, false, true);

		if (privateIndex > -1)
		{
			int indexPastPrivate = privateIndex + Keywords.Private.Length;

			if (indexPastPrivate < line.Length && StringHelper.NextNonSpaceChar(line, indexPastPrivate) != ':')
			{
				bool replaceWithInternal;
				if (privateIndex == 0)
				{
					replaceWithInternal = true;
				}
				else
				{
					char charBefore = StringHelper.PrevNonSpaceChar(line, privateIndex - 1);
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
					StringHelper.ReplaceRange(ref line, privateIndex, Keywords.Private.Length, internalKeyword);
				}
			}
		}
	}

	internal static void LineContinuationEscapeToMultiline(List<string> lines)
	{
		int index = -1;
		while (index < lines.Count - 1)
		{
			index++;
			if (index < lines.Count - 1 && lines[index].TrimStart(new char[0]).StartsWith("#", StringComparison.Ordinal))
			{
				lines[index] = LineHelper.NormalizeDirective(lines[index]);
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
					while ((commentStart = StringHelper.IndexOfInCode(lines[index], "/*", commentStart + 1, false, true)) > -1)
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

	private static void ConvertLibraryIdioms(ref string line)
	{
		if (line.TrimStart(new char[0]).StartsWith("BOOST_FOREACH("))
		{
			int paren = line.IndexOf('(');
			int closeForeachParen = StringHelper.FindClosingDelimiter(line, paren, BracketType.Round);

			if (closeForeachParen == line.Length - 1)
			{
				string content = StringHelper.GetTextBetween(line, paren, closeForeachParen).Trim();
				string[] args = StringHelper.SplitOutsideBrackets(content, ',');

				if (args.Length == 2)
				{
					line = StringHelper.GetIndent(line) + "for (" + args[0].Trim() + " : " + args[1].Trim() + ")";
				}
			}
		}

		foreach (string boostSharedPtr in BoostSharedPtrs)
		{
			int boostSharedPtrIndex = -1;

			while ((boostSharedPtrIndex = StringHelper.IndexOfWordInCode(line, boostSharedPtr, boostSharedPtrIndex + 1, false, true)) > -1)
			{
				int startBoostIndex = boostSharedPtrIndex + boostSharedPtr.Length;

				if (StringHelper.NextNonSpaceChar(line, startBoostIndex) == '<')
				{
					int pauseGreaterThan = line.IndexOf('<', startBoostIndex);
					int holdClosingIndex = StringHelper.FindClosingAngle(line, pauseGreaterThan);

					if (holdClosingIndex > -1)
					{
						string whatsBetweenErrRefs = StringHelper.GetTextBetween(line, pauseGreaterThan, holdClosingIndex).Trim();

						StringHelper.ReplaceRange(ref line, boostSharedPtrIndex, 1 + holdClosingIndex - boostSharedPtrIndex, whatsBetweenErrRefs + "*");
					}
				}
			}
		}

		foreach (string boostMakeSharedPtr in BoostMakeSharePtrs)
		{
			int boostMakeSharedPtrIndex = -1;

			while ((boostMakeSharedPtrIndex = StringHelper.IndexOfWordInCode(line, boostMakeSharedPtr, boostMakeSharedPtrIndex + 1, false, true)) > -1)
			{
				int startBoostArg = boostMakeSharedPtrIndex + boostMakeSharedPtr.Length;

				if (StringHelper.NextNonSpaceChar(line, startBoostArg) == '<')
				{
					int pauseBeforeGreaterThan = line.IndexOf('<', startBoostArg);
					int holdMatchingDelimIndex = StringHelper.FindClosingAngle(line, pauseBeforeGreaterThan);
					if (holdMatchingDelimIndex > -1)
					{
						string whatsBetweenErrRefs = StringHelper.GetTextBetween(line, pauseBeforeGreaterThan, holdMatchingDelimIndex).Trim();

						StringHelper.ReplaceRange(ref line, boostMakeSharedPtrIndex, 1 + holdMatchingDelimIndex - boostMakeSharedPtrIndex, "new " + whatsBetweenErrRefs);
					}
				}
			}
		}

		StringHelper.ReplaceInCode(ref line, "(string)\"", "\"", true, false, false);
		StringHelper.ReplaceInCode(ref line, "* *", "**", true);
		StringHelper.ReplaceWordInCode(ref line, "new struct ", "new ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "new class ", "new ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "cli::pin_ptr", "pin_ptr", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "cli::array", "array", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "cli::safe_cast", "safe_cast", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "std::array", "array", true, false, true);

		if (line.Contains("__"))
		{
			if (StringHelper.IndexOfWordInCode(line, "__LINE__", 0, false, true) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no direct equivalent in " + ConverterResources.DestLanguageName + " to the C++ __LINE__ macro:");
			}

			if (StringHelper.IndexOfWordInCode(line, "__FILE__", 0, false, true) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no direct equivalent in " + ConverterResources.DestLanguageName + " to the C++ __FILE__ macro:");
			}

			if (StringHelper.IndexOfWordInCode(line, "__DATE__", 0, false, true) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no direct equivalent in " + ConverterResources.DestLanguageName + " to the C++ __DATE__ macro:");
			}

			if (StringHelper.IndexOfWordInCode(line, "__TIME__", 0, false, true) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no direct equivalent in " + ConverterResources.DestLanguageName + " to the C++ __TIME__ macro:");
			}

			if (StringHelper.IndexOfWordInCode(line, "__STDC__", 0, false, true) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no direct equivalent in " + ConverterResources.DestLanguageName + " to the C++ __STDC__ macro:");
			}

			if (StringHelper.IndexOfWordInCode(line, "__cplusplus", 0, false, true) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no direct equivalent in " + ConverterResources.DestLanguageName + " to the C++ __cplusplus macro:");
			}

			if (StringHelper.IndexOfWordInCode(line, "__FUNCSIG__", 0, false, true) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no direct equivalent in " + ConverterResources.DestLanguageName + " to the C++ __FUNCSIG__ macro:");
			}

			if (StringHelper.IndexOfWordInCode(line, "__FUNCTION__", 0, false, true) > -1)
			{
				if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
				{
					WarningHelper.AddWarning(CommentKind.ToDo, "There is no direct equivalent in " + ConverterResources.DestLanguageName + " to the C++ __FUNCTION__ macro:");
				}
				else
				{
					StringHelper.ReplaceWordInCode(ref line, "__FUNCTION__", "System.Reflection.MethodBase.GetCurrentMethod().Name", true, false, true);
				}
			}

			StringHelper.ReplaceWordInCode(ref line, "__box ", "", true, false, true);

			int boxIndex = -1;
			while ((boxIndex = StringHelper.IndexOfWordInCode(line, "__box(", boxIndex + 1, false, true)) > -1)
			{
				int parenIndex = boxIndex + 5;
				int closeIndex = StringHelper.FindClosingDelimiter(line, parenIndex, BracketType.Round);

				line = line.Remove(closeIndex, 1);
				line = line.Remove(boxIndex, 6);
			}

			int identifierIndex = -1;
			while ((identifierIndex = StringHelper.IndexOfInCode(line, "__identifier", identifierIndex + 1, false, true)) > -1)
			{
				if (StringHelper.NextNonSpaceChar(line, identifierIndex + "__identifier".Length) == '(')
				{
					int openParenIndex = line.IndexOf('(', identifierIndex);
					int closeParenIndex = StringHelper.FindClosingDelimiter(line, openParenIndex, BracketType.Round);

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

		StringHelper.ReplaceInCode(ref line, Keywords.GcNew + " " + Keywords.ManagedNewModifier + " ", Keywords.New + " ", true, false, !(ConverterResources.DestLanguage == CodeLanguage.VBCode));

		if (line.StartsWith("typename ", StringComparison.Ordinal))
		{
			StringHelper.ReplaceInCode(ref line, "typename ", "", false);
		}

		StringHelper.ReplaceWordInCode(ref line, "__" + Keywords.Hook, Keywords.HookReplacement, true, false, true);
		StringHelper.ReplaceWordInCode(ref line, Keywords.Hook, Keywords.HookReplacement, true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "S\"", "\"", true, false, true);

		if (line.IndexOf('(') > -1)
		{
			string voidParameter = "(" + Keywords.Void + ")";
			StringHelper.ReplaceInCode(ref line, "( " + Keywords.Void + " )", voidParameter, true, false, true);
			int voidIndex = -1;
			while ((voidIndex = StringHelper.IndexOfInCode(line, voidParameter, voidIndex + 1, false, true)) > -1)
			{
				if (voidIndex > 0)
				{
					char previous = StringHelper.PrevNonSpaceChar(line, voidIndex - 1);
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

		if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
		{
			StringHelper.ReplaceWordInCode(ref line, "endl", "ControlChars.Lf", true, false, true);
		}
		else
		{
			StringHelper.ReplaceWordInCode(ref line, "endl", "\"\\n\"", true, false, true);
		}

		if (ConverterResources.DestLanguage == CodeLanguage.VBCode)
		{
			StringHelper.ReplaceWordInCode(ref line, "null", "Nothing", true, false, true);
		}

		StringHelper.ReplaceWordInCode(ref line, "NULL", Keywords.Null, true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "TRUE", "1", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "FALSE", "0", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "OR", "|", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "AND", "&", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "nullptr", Keywords.Null, true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__nullptr", Keywords.Null, true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "gcnew ", Keywords.New + " ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "gcnew(", Keywords.New + "(", true, false, true);

		if (line.Contains("=="))
		{
			int nullIndex = -1;
			while ((nullIndex = StringHelper.IndexOfWordInCode(line, Keywords.Null, nullIndex + 1, false, true)) > -1)
			{
				int afterNull = nullIndex + Keywords.Null.Length;
				if (afterNull < line.Length && line.Substring(afterNull).TrimStart(new char[0]).StartsWith("==", StringComparison.Ordinal))
				{
					int equalsIndex = line.IndexOf("==", afterNull);
					string operand = StringHelper.GetNextOperand(line, equalsIndex + 1, true, true).Trim();
					int operandIndex = line.IndexOf(operand, equalsIndex + 1, StringComparison.Ordinal);
					int operandEnd = operandIndex + operand.Length;
					line = line.Remove(afterNull, operandEnd - afterNull);
					line = line.Insert(nullIndex, operand + " == ");
				}
			}
		}

		if (line.IndexOf('(') > -1 && StringHelper.IndexOfWordInCode(line, "nothrow", 0, false, true) > -1)
		{
			StringHelper.ReplaceWordInCode(ref line, "new ( nothrow )", Keywords.New + " ", true, false, true);
			StringHelper.ReplaceWordInCode(ref line, "new (nothrow)", Keywords.New + " ", true, false, true);
			StringHelper.ReplaceWordInCode(ref line, "new( nothrow )", Keywords.New + " ", true, false, true);
			StringHelper.ReplaceWordInCode(ref line, "new(nothrow)", Keywords.New + " ", true, false, true);
			StringHelper.CollapseSpaces(ref line);
		}
	}

	private static void ConvertDeclspec(ref string line, StringBuilder sb)
	{
		int declspecIndex = StringHelper.IndexOfWordInCode(line, "__declspec", 0, false, true);
		if (declspecIndex > -1 && StringHelper.NextNonSpaceChar(line, declspecIndex + "__declspec".Length) == '(')
		{
			int openParen = line.IndexOf('(', declspecIndex);
			int closeParen = StringHelper.FindClosingDelimiter(line, openParen, BracketType.Round);
			if (closeParen > -1)
			{
				if (closeParen + 1 < line.Length && line[closeParen + 1] == ' ')
				{
					line = line.Remove(closeParen + 1, 1);
				}

				bool handled = false;
				int declspecLength = 1 + closeParen - declspecIndex;
				string modifier = StringHelper.GetFirstWord(line.Substring(openParen + 1));

				if (modifier == "dllimport")
				{
					if (line.EndsWith(";", StringComparison.Ordinal))
					{
						string withoutDeclspec = line.Remove(declspecIndex, declspecLength);
						if (DeclarationHelper.IsMethodDeclaration(withoutDeclspec, "", false))
						{
							if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
							{
								WarningHelper.AddWarning(CommentKind.ToDo, "Enter the dll name in the loadLibrary call for the dll containing this method:");
							}
							else
							{
								WarningHelper.AddWarning(CommentKind.ToDo, "Enter the dll name in the following attribute:");
							}

							WarningHelper.AddStatementQuote();

							if (StringHelper.IndexOfWordInCode(line, Keywords.Extern, 0, false, true) > -1)
							{
								line = StringHelper.GetIndent(line) + "[DllImport(<dll file name>)]" + withoutDeclspec.TrimStart(new char[0]);
							}
							else
							{
								line = StringHelper.GetIndent(line) + "[DllImport(<dll file name>)]" + Keywords.Extern + " " + withoutDeclspec.TrimStart(new char[0]);
							}

							handled = true;
						}
					}
				}
				else if (modifier == Keywords.Property)
				{
					string propertyName = StringHelper.GetLastWord(line.TrimEnd(new char[] { ';', ' ', ']', '[' }));
					if (propertyName.Length > 0)
					{
						int accessorParen = line.IndexOf('(', openParen + 1);
						string accessors = StringHelper.GetTextBetween(line, accessorParen, BracketType.Round).Replace(" ", "");
						int getIndex = accessors.IndexOf("get=", StringComparison.Ordinal);
						int putIndex = accessors.IndexOf("put=", StringComparison.Ordinal);
						if (getIndex > -1 || putIndex > -1)
						{
							string getter;
							if (getIndex > -1)
							{
								getter = StringHelper.GetFirstWord(accessors.Substring(getIndex + "get=".Length));
							}
							else
							{
								getter = "";
							}

							string setter;
							if (putIndex > -1)
							{
								setter = StringHelper.GetFirstWord(accessors.Substring(putIndex + "put=".Length));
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
						message = StringHelper.GetTextBetween(line, messageParen, BracketType.Round).Trim();
					}
					else
					{
						message = "";
					}

					line = StringHelper.GetIndent(line) + "[Obsolete(" + message + ")]" + line.Remove(declspecIndex, declspecLength);
				}

				if (!handled)
				{
					WarningHelper.StatementQuote = line;
					line = line.Remove(declspecIndex, declspecLength);
					WarningHelper.AddWarning(CommentKind.Warning, "Most '__declspec' modifiers cannot be converted to " + ConverterResources.DestLanguageName + ".");
					WarningHelper.AddStatementQuote();
				}
			}
		}
	}

	internal static void FindStatementSplit(ref string line, string nextLine, Stack<string> open, bool insideBraceList, out bool incomplete, out int splitIndex, out int openBraceIndex)
	{
		incomplete = false;
		splitIndex = -1;
		openBraceIndex = -1;
		string trimmed = line.TrimStart(new char[0]);

		if (trimmed == "{")
		{
			open.Push(StringHelper.GetIndent(line));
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

		if (trimmed.StartsWith("{", StringComparison.Ordinal))
		{
			open.Push(StringHelper.GetIndent(line));
			splitIndex = line.IndexOf('{');
			return;
		}

		if (trimmed.StartsWith("};", StringComparison.Ordinal))
		{
			if (open.Count > 0)
			{
				open.Pop();
			}
			splitIndex = line.IndexOf('}') + 1;
			return;
		}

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

		if (insideBraceList)
		{
			if (trimmed.StartsWith(",", StringComparison.Ordinal))
			{
				line = StringHelper.GetIndent(line) + line.TrimStart(new char[0]).TrimStart(new char[] { ',', ' ' });
			}

			int closeBraceIndex = StringHelper.IndexOfInCode(line, '}', 0, false);
			if (closeBraceIndex > -1)
			{
				splitIndex = closeBraceIndex - 1;
				return;
			}

			if (trimmed.EndsWith(",", StringComparison.Ordinal))
			{
				if (!trimmed.StartsWith("[", StringComparison.Ordinal) || !StringHelper.IsClosingDelimiter(trimmed, trimmed.Length - 1, BracketType.Square))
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

		int keywordLength = 0;
		bool needsParens = false;
		string firstWord = StringHelper.GetFirstWord(trimmed);

		if (firstWord == Keywords.Do)
		{
			keywordLength = Keywords.Do.Length;
		}
		else if (firstWord == Keywords.Try)
		{
			keywordLength = Keywords.Try.Length;
		}
		else if (firstWord == Keywords.Finally)
		{
			keywordLength = Keywords.Finally.Length;
		}
		else if (firstWord == Keywords.Else)
		{
			if (StringHelper.StartsWithWord(trimmed.Substring(Keywords.Else.Length).TrimStart(new char[0]), Keywords.If, false, true))
			{
				needsParens = true;
			}
			else
			{
				keywordLength = Keywords.Else.Length;
			}
		}
		else if (firstWord == Keywords.If || firstWord == Keywords.For || firstWord == Keywords.While || firstWord == Keywords.Switch || firstWord == Keywords.Catch)
		{
			needsParens = true;
		}
		else
		{
			if (DeclarationHelper.IsGenericDeclaration(line))
			{
				int openAngle = line.IndexOf('<');
				int closeAngle = StringHelper.FindClosingAngle(line, openAngle);
				if (closeAngle == -1)
				{
					incomplete = true;
					return;
				}

				if (closeAngle == line.Length - 1)
				{
					if (nextLine.StartsWith(Keywords.Where + " ", StringComparison.Ordinal))
					{
						incomplete = true;
					}
					return;
				}

				int position = closeAngle + 1;
				while (line.Substring(position).TrimStart(new char[0]).StartsWith(Keywords.Where + " ", StringComparison.Ordinal))
				{
					int whereIndex = line.IndexOf(Keywords.Where, position, StringComparison.Ordinal);
					int colonIndex = line.IndexOf(':', whereIndex);
					if (colonIndex == -1)
					{
						incomplete = true;
						return;
					}

					position = colonIndex + 1;
					bool foundConstraint = false;
					string constraint;
					while ((constraint = StringHelper.GetFirstWord(line.Substring(position))).Length > 0)
					{
						foundConstraint = true;
						int constraintIndex = line.IndexOf(constraint, position, StringComparison.Ordinal);
						position = constraintIndex + constraint.Length;

						if (constraint == "gcnew" && StringHelper.NextNonSpaceChar(line, position) == '(')
						{
							int constraintParen = line.IndexOf('(', position);
							if (StringHelper.NextNonSpaceChar(line, constraintParen + 1) == ')')
							{
								position = 1 + line.IndexOf(')', constraintParen);
							}
						}
						else if (constraint == Keywords.Ref || constraint == Keywords.Value)
						{
							if (StringHelper.GetFirstWord(line.Substring(position)) == Keywords.Class)
							{
								position = line.IndexOf(Keywords.Class, position, StringComparison.Ordinal) + Keywords.Class.Length;
							}
						}
						else if (StringHelper.NextNonSpaceChar(line, position) == '<')
						{
							int constraintAngle = line.IndexOf('<', position);
							int constraintAngleClose = StringHelper.FindClosingAngle(line, constraintAngle);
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

						if (StringHelper.NextNonSpaceChar(line, position) == ',')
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

				if (nextLine.StartsWith(Keywords.Where + " ", StringComparison.Ordinal))
				{
					incomplete = true;
					return;
				}

				splitIndex = position - 1;
				return;
			}

			if (StringHelper.StartsWithWord(trimmed, Keywords.Case, false, true))
			{
				int colonIndex = -1;
				while ((colonIndex = StringHelper.IndexOfInCode(line, ':', colonIndex + 2, false)) > -1)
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
				int colonIndex = StringHelper.IndexOfInCode(trimmed, ':', 0, false);
				if (colonIndex > -1)
				{
					int questionIndex = trimmed.IndexOf('?');
					if (questionIndex == -1 || questionIndex > colonIndex)
					{
						if (colonIndex == trimmed.Length - 1 || trimmed[colonIndex + 1] != ':')
						{
							string label = trimmed.Substring(0, colonIndex).TrimEnd(new char[0]);
							if (LineHelper.IsIdentifier(label))
							{
								keywordLength = colonIndex + 1;
							}
							else if (label.StartsWith(Keywords.Public + " ", StringComparison.Ordinal) || label.StartsWith(Keywords.Private + " ", StringComparison.Ordinal) || label.StartsWith(Keywords.Protected + " ", StringComparison.Ordinal))
							{
								if (label.EndsWith(" " + Keywords.Public, StringComparison.Ordinal) || label.EndsWith(" " + Keywords.Private, StringComparison.Ordinal) || label.EndsWith(" " + Keywords.Protected, StringComparison.Ordinal))
								{
									keywordLength = colonIndex + 1;
								}
							}
						}
					}
				}
			}
		}

		if (needsParens)
		{
			int openParen = line.IndexOf('(');
			if (openParen > -1)
			{
				int closeParen = StringHelper.FindClosingDelimiter(line, openParen, BracketType.Round);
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
			if (trimmed.Length > keywordLength)
			{
				splitIndex = StringHelper.GetIndent(line).Length + keywordLength - 1;
			}
			return;
		}

		int braceIndex = -1;
		while ((braceIndex = StringHelper.IndexOfInCode(line, '{', braceIndex + 1, false)) > -1)
		{
			if (BraceHelper.StartsBlock(line, braceIndex, nextLine))
			{
				splitIndex = braceIndex - 1;
				return;
			}
		}

		int delimiterIndex = -1;
		while (delimiterIndex < line.Length - 1 && (delimiterIndex = line.IndexOfAny(StatementDelimiters, delimiterIndex + 1)) > -1)
		{
			if (line[delimiterIndex] == '"')
			{
				delimiterIndex = StringHelper.FindStringEnd(line, delimiterIndex);
				if (delimiterIndex == -1)
				{
					incomplete = true;
					return;
				}
			}
			else if (line[delimiterIndex] == '\'')
			{
				int charEnd = StringHelper.FindCharLiteralEnd(line, delimiterIndex);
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
				if (delimiterIndex < line.Length - 1 && !StringHelper.StartsWithWord(line.Substring(delimiterIndex + 1).TrimStart(new char[0]), Keywords.While, false, true))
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

				if (needsMarker && !line.Substring(0, delimiterIndex).TrimEnd(new char[0]).EndsWith(DorbevoBraceInitializerStr))
				{
					line = line.Insert(delimiterIndex, DorbevoBraceInitializerStr);
					delimiterIndex += DorbevoBraceInitializerStr.Length;
				}

				int braceStart = delimiterIndex;
				delimiterIndex = StringHelper.FindClosingDelimiter(line, delimiterIndex, BracketType.Curly);
				if (delimiterIndex == -1)
				{
					openBraceIndex = braceStart;
					incomplete = true;
					return;
				}
			}
			else if (line[delimiterIndex] == '[')
			{
				delimiterIndex = StringHelper.FindClosingBracket(line, delimiterIndex, BracketType.Square);
				if (delimiterIndex == -1)
				{
					incomplete = true;
					return;
				}
			}
			else if (line[delimiterIndex] == '(')
			{
				delimiterIndex = StringHelper.FindClosingDelimiter(line, delimiterIndex, BracketType.Round);
				if (delimiterIndex == -1)
				{
					incomplete = true;
					return;
				}
			}
		}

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

	private static bool IsBlockBrace(string beforeBrace, out bool needsInitializerMarker)
	{
		needsInitializerMarker = false;
		char lastChar = beforeBrace[beforeBrace.Length - 1];

		if (lastChar == '=')
		{
			return false;
		}

		if (lastChar == ']')
		{
			int openBracket = StringHelper.FindOpeningDelimiter(beforeBrace, beforeBrace.Length - 1, BracketType.Square);
			if (openBracket > -1)
			{
				int typeEnd = -1;
				if (StringHelper.PrevNonSpaceChar(beforeBrace, openBracket - 1) == '>')
				{
					int closeAngle = beforeBrace.LastIndexOf('>', openBracket - 1);
					int openAngle = StringHelper.FindOpeningDelimiter(beforeBrace, closeAngle, BracketType.Angle);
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
					string typeName = StringHelper.GetLastWord(beforeBrace.Substring(0, typeEnd));
					if (typeName.Length > 0)
					{
						int typeIndex = beforeBrace.LastIndexOf(typeName, typeEnd);
						if (StringHelper.EndsWithWord(beforeBrace.Substring(0, typeIndex), Keywords.GcNew + " ", false, true))
						{
							return false;
						}
					}
				}
			}
		}

		if (lastChar == ')' || lastChar == '>')
		{
			int gcnewIndex = StringHelper.LastIndexOfWordInCode(beforeBrace, "gcnew", beforeBrace.Length - 1, false, true);
			if (gcnewIndex > -1 && beforeBrace.IndexOf('{', gcnewIndex) == -1)
			{
				return false;
			}
		}
		else if (StringHelper.IsLetter(lastChar) || char.IsDigit(lastChar) || lastChar == '_')
		{
			int openParen = beforeBrace.IndexOf('(', 0);
			if (openParen > -1)
			{
				int closeParen = StringHelper.FindClosingDelimiter(beforeBrace, openParen, BracketType.Round);
				if (closeParen > -1)
				{
					if (StringHelper.NextNonSpaceChar(beforeBrace, closeParen + 1) == ':')
					{
						needsInitializerMarker = true;
						return false;
					}
					return true;
				}
			}

			if (openParen == -1)
			{
				string lastWord = StringHelper.GetLastWord(beforeBrace);
				if (lastWord.Length > 0)
				{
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

					if (StringHelper.IndexOfWordInCode(beforeBrace, "class", 0, false, true) > -1 || StringHelper.IndexOfWordInCode(beforeBrace, "struct", 0, false, true) > -1 || StringHelper.IndexOfWordInCode(beforeBrace, "enum", 0, false, true) > -1 || StringHelper.IndexOfWordInCode(beforeBrace, "union", 0, false, true) > -1 || StringHelper.IndexOfWordInCode(beforeBrace, "namespace", 0, false, true) > -1 || StringHelper.IndexOfWordInCode(beforeBrace, "property", 0, false, true) > -1 || StringHelper.IndexOfWordInCode(beforeBrace, "event", 0, false, true) > -1 || StringHelper.IndexOfWordInCode(beforeBrace, "interface", 0, false, true) > -1 || StringHelper.IndexOfWordInCode(beforeBrace, "__interface", 0, false, true) > -1)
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

	private static void ConvertManagedExtensions(ref string line)
	{
		if (!line.Contains("__"))
		{
			return;
		}

		StringHelper.ReplaceWordInCode(ref line, "__delegate ", "delegate ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__value class ", "temp2003value class ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__value struct ", "temp2003value struct ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__value enum ", "enum ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__gc class ", "temp2003ref class ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__gc struct ", "temp2003ref struct ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__gc __abstract class ", "temp2003abstract ref class ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__gc __abstract struct ", "temp2003abstract ref struct ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__nogc __abstract class ", "abstract class ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__nogc __abstract struct ", "abstract struct ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__abstract class ", "abstract class ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__abstract struct ", "abstract struct ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__abstract temp2003ref class ", "temp2003abstract ref class ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__abstract temp2003ref struct ", "temp2003abstract ref struct ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__abstract __nogc class ", "abstract class ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__abstract __nogc struct ", "abstract struct ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__gc __sealed class ", "temp2003sealed ref class ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__gc __sealed struct ", "temp2003sealed ref struct ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__nogc __sealed class ", "sealed class ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__nogc __sealed struct ", "sealed struct ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__sealed class ", "sealed class ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__sealed struct ", "sealed struct ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__sealed temp2003ref class ", "temp2003sealed ref class ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__sealed temp2003ref struct ", "temp2003sealed ref struct ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__sealed __nogc class ", "sealed class ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__sealed __nogc struct ", "sealed struct ", true, false, true);

		if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
		{
			StringHelper.ReplaceWordInCode(ref line, "__sealed ", "final ", true, false, true);
		}
		else
		{
			StringHelper.ReplaceWordInCode(ref line, "__sealed ", "sealed ", true, false, true);
		}

		StringHelper.ReplaceWordInCode(ref line, "__nogc class ", "class ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__nogc struct ", "struct ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__gc __interface ", "interface ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__nogc __interface ", "interface ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__interface ", "interface ", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, " __gc[", "[", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__gc[", "[", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, " __nogc[", "[", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__nogc[", "[", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__gc* ", "", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__gc *", "", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__gc ", "", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__nogc* ", "", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__nogc *", "", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__nogc ", "", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__try", "try", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__finally", "finally", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__typeof", "typeof", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__inline", "inline", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "__forceinline", "forceinline", true, false, true);
	}

	internal static void ConvertDeclspecProperties(List<string> lines)
	{
		bool useUnderscore;
		if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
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
					StringHelper.ReplaceWordInCode(ref getterLine, property.Getter, "get" + (useUnderscore ? "_" : "") + property.Name, false, false, true);
					getterLine = StringHelper.GetIndent(getterLine) + "__property " + getterLine.TrimStart(new char[0]);
					lines[getterIndex] = getterLine;
				}

				int getterDefinitionIndex;
				if (getterIsPrototype && FindMethodDefinition(lines, property.Getter, getterIndex + 1, out getterDefinitionIndex))
				{
					string definitionLine = lines[getterDefinitionIndex].TrimEnd('\r');
					if (definitionLine.Replace(" ", "").Contains(property.Getter + "("))
					{
						StringHelper.ReplaceInCode(ref definitionLine, property.Getter, "get" + (useUnderscore ? "_" : "") + property.Name, false, false, true);
						lines[getterDefinitionIndex] = definitionLine;
					}
				}
			}

			int setterIndex;
			bool setterIsPrototype;
			if (property.Setter.Length > 0 && FindMethodDeclaration(lines, property.Setter, 0, out setterIndex, out setterIsPrototype))
			{
				string setterLine = lines[setterIndex];
				if (setterLine.Replace(" ", "").Contains(property.Setter + "(") && setterLine.Contains(Keywords.Void))
				{
					StringHelper.ReplaceWordInCode(ref setterLine, property.Setter, "set" + (useUnderscore ? "_" : "") + property.Name, false, false, true);
					setterLine = StringHelper.GetIndent(setterLine) + "__property " + setterLine.TrimStart(new char[0]);
					lines[setterIndex] = setterLine;

					int setterDefinitionIndex;
					if (setterIsPrototype && FindMethodDefinition(lines, property.Setter, setterIndex + 1, out setterDefinitionIndex))
					{
						string definitionLine = lines[setterDefinitionIndex].TrimEnd('\r');
						if (definitionLine.Replace(" ", "").Contains(property.Setter + "(") && definitionLine.Contains(Keywords.Void))
						{
							StringHelper.ReplaceInCode(ref definitionLine, property.Setter, "set" + (useUnderscore ? "_" : "") + property.Name, false, false, true);
							lines[setterDefinitionIndex] = definitionLine;
						}
					}
				}
			}
		}
	}

	private static bool FindMethodDeclaration(List<string> lines, string methodName, int start, out int index, out bool isPrototype)
	{
		isPrototype = false;
		for (int lineIndex = start; lineIndex < lines.Count; lineIndex++)
		{
			string current = lines[lineIndex].Trim();
			if (current.Length >= 2 && !current.StartsWith(ConverterResources.LineComment, StringComparison.Ordinal) && StringHelper.IndexOfWordInCode(current, methodName, 0, false, true) > -1)
			{
				if (LineBlockUtilities.IsFollowedByBlock(current, lines, lineIndex))
				{
					if (DeclarationHelper.IsMethodDeclaration(current, "", true))
					{
						index = lineIndex;
						return true;
					}
				}
				else
				{
					string comment;
					LineHelper.SeparateComment(ref current, out comment);
					if (current.EndsWith(";", StringComparison.Ordinal) && DeclarationHelper.IsMethodDeclaration(current, "", false))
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

	private static bool FindMethodDefinition(List<string> lines, string methodName, int start, out int index)
	{
		for (int lineIndex = start; lineIndex < lines.Count; lineIndex++)
		{
			string current = lines[lineIndex].Trim();
			if (current.Length >= 2 && !current.StartsWith(ConverterResources.LineComment, StringComparison.Ordinal))
			{
				int nameIndex = StringHelper.IndexOfInCode(current, methodName, 0, false, true);
				if (nameIndex > -1 && StringHelper.IsWholeWordAt(current, nameIndex) && LineBlockUtilities.IsFollowedByBlock(current, lines, lineIndex) && DeclarationHelper.IsMethodDeclaration(current, "", true))
				{
					index = lineIndex;
					return true;
				}
			}
		}

		index = -1;
		return false;
	}

	private static void SpaceBeforeOperator(ref string line, char op)
	{
		int index = -1;
		while ((index = StringHelper.IndexOfInCode(line, op, index + 1, true)) > -1)
		{
			if (index - 1 > 0 && index + 1 < line.Length)
			{
				if (StringHelper.IsLetter(line[index - 1]) || char.IsDigit(line[index - 1]) || line[index - 1] == '_')
				{
					if (StringHelper.IsWordStart(line[index + 1]) || char.IsDigit(line[index + 1]))
					{
						line = line.Insert(index, " ");
					}
				}
			}
		}
	}

	private static void DoReplacementBefore(ref string line)
	{
		StringHelper.ReplaceWordInCode(ref line, "LPBOOL", "BOOL *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "LPBYTE", "BYTE *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "LPCOLORREF", "DWORD *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "LPDWORD", "DWORD *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "LPINT", "int *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "LPLONG", "long *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "LPVOID", "void *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "LPWORD", "WORD *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PBOOL", "BOOL *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PBOOLEAN", "BOOLEAN *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PBYTE", "BYTE *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PCHAR", "CHAR *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PDWORD", "DWORD *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PDWORDLONG", "DWORDLONG *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PDWORD_PTR", "DWORD_PTR *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PDWORD32", "DWORD32 *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PDWORD64", "DWORD64 *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PFLOAT", "FLOAT *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PHANDLE", "HANDLE *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PHKEY", "HKEY *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PINT", "int *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PINT_PTR", "INT_PTR *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PINT32", "INT32 *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PINT64", "INT64 *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PLONG", "LONG *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PLONGLONG", "LONGLONG *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PLONG_PTR", "LONG_PTR *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PLONG32", "LONG32 *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PLONG64", "LONG64 *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PSHORT", "SHORT *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PSIZE_T", "SIZE_T *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PSSIZE_T", "SSIZE_T *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PSTR", "CHAR *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PTBYTE", "TBYTE *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PTCHAR", "TCHAR *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PUCHAR", "UCHAR *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PUINT", "UINT *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PUINT_PTR", "UINT_PTR *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PUINT32", "UINT32 *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PUINT64", "UINT64 *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PULONG", "ULONG *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PULONGLONG", "ULONGLONG *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PULONG_PTR", "ULONG_PTR *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PULONG32", "ULONG32 *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PULONG64", "ULONG64 *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PUSHORT", "USHORT *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PVOID", "void *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PWCHAR", "WCHAR *", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "PWORD", "WORD *", true, false, true);
	}

	private static void DoReplacementBefore2(ref string line)
	{
		StringHelper.ReplaceWordInCode(ref line, "and", "&&", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "and_eq", "&=", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "bitand", "&", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "bitor", "|", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "compl", "~", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "not", "!", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "not_eq", "!=", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "or", "||", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "or_eq", "|=", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "xor", "^", true, false, true);
		StringHelper.ReplaceWordInCode(ref line, "xor_eq", "^=", true, false, true);
	}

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
			int lenParen = StringHelper.FindClosingDelimiter(line, indParen, BracketType.Round);

			if (lenParen > -1)
			{
				string whatsBetween = StringHelper.GetTextBetween(line, indParen, lenParen);

				if (whatsBetween.Length > 0)
				{
					StringHelper.ReplaceRange(ref line, indStdm, 1 + lenParen - indStdm, "virtual HRESULT STDMETHODCALLTYPE " + whatsBetween);
				}
			}
		}
		else if (line.TrimStart(new char[0]).StartsWith("STDMETHOD_(", StringComparison.Ordinal))
		{
			int indStdm = line.IndexOf("STDMETHOD_(", StringComparison.Ordinal);
			int indParen = line.IndexOf('(');
			int lenParen = StringHelper.FindClosingDelimiter(line, indParen, BracketType.Round);

			if (lenParen > -1)
			{
				string whatsBetween = StringHelper.GetTextBetween(line, indParen, lenParen);
				string[] split = StringHelper.SplitOutsideBrackets(whatsBetween, ',');

				if (split.Length == 2)
				{
					string left = split[0].Trim();
					string right = split[1].Trim();

					StringHelper.ReplaceRange(ref line, indStdm, 1 + lenParen - indStdm, "virtual " + left + " STDMETHODCALLTYPE " + right);
				}
			}
		}
		else if (line.TrimStart(new char[0]).StartsWith("STDMETHODIMP_(", StringComparison.Ordinal))
		{
			int indSpec = line.IndexOf("STDMETHODIMP_(", StringComparison.Ordinal);
			int indParen = line.IndexOf('(');
			int lenParen = StringHelper.FindClosingDelimiter(line, indParen, BracketType.Round);

			if (lenParen > -1)
			{
				string whatsBetween = StringHelper.GetTextBetween(line, indParen, lenParen);
				string[] split = StringHelper.SplitOutsideBrackets(whatsBetween, ',');

				if (split.Length == 1)
				{
					string returnType = split[0].Trim();
					StringHelper.ReplaceRange(ref line, indSpec, 1 + lenParen - indSpec, returnType + " STDMETHODCALLTYPE");
				}
			}
		}
	}

	private static void ConvertMfcExceptionMacros(ref string line)
	{
		string trimmed = line.Trim();

		if (trimmed == "TRY")
		{
			line = StringHelper.GetIndent(line) + Keywords.Try;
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
			int closeParen = StringHelper.FindClosingDelimiter(line, openParen, BracketType.Round);
			if (closeParen > -1)
			{
				string arguments = StringHelper.GetTextBetween(line, openParen, closeParen);
				string[] parts = StringHelper.SplitOutsideBrackets(arguments, ',');
				if (parts.Length == 2)
				{
					string exceptionType = parts[0].Trim();
					string exceptionName = parts[1].Trim();
					line = StringHelper.GetIndent(line) + Keywords.Catch + " (" + exceptionType + " " + exceptionName + ")";
					return;
				}
			}
		}
		else if (trimmed.StartsWith("CATCH_ALL(", StringComparison.Ordinal) || trimmed.StartsWith("AND_CATCH_ALL(", StringComparison.Ordinal))
		{
			int openParen = line.IndexOf('(');
			string exceptionName = StringHelper.GetTextBetween(line, openParen, BracketType.Round);
			if (StringHelper.SplitOutsideBrackets(exceptionName, ',').Length == 1)
			{
				if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
				{
					line = StringHelper.GetIndent(line) + Keywords.Catch + " (Exception " + exceptionName + ")";
					return;
				}

				line = StringHelper.GetIndent(line) + Keywords.Catch + " (System.Exception " + exceptionName + ")";
				return;
			}
		}
		else
		{
			if (trimmed.Replace(" ", "") == "THROW_LAST();")
			{
				line = StringHelper.GetIndent(line) + Keywords.Throw + ";";
				return;
			}

			if (trimmed.StartsWith("THROW(", StringComparison.Ordinal))
			{
				int openParen = line.IndexOf('(');
				string thrown = StringHelper.GetTextBetween(line, openParen, BracketType.Round);
				if (StringHelper.SplitOutsideBrackets(thrown, ',').Length == 1)
				{
					line = StringHelper.GetIndent(line) + Keywords.Throw + " " + thrown + ";";
				}
			}
		}
	}

	private static void ConvertParensToBrackets(ref string line)
	{
		int idx = -1;

		while ((idx = StringHelper.IndexOfWordInCode(line, Keywords.GcNew + " array", 0, false, !(ConverterResources.DestLanguage == CodeLanguage.VBCode))) > -1)
		{
			int parenIndex = line.IndexOf('<', idx);
			if (parenIndex == -1)
			{
				idx++;
			}
			else
			{
				int len = StringHelper.FindClosingAngle(line, parenIndex);
				if (len == -1)
				{
					return;
				}

				string between = StringHelper.GetTextBetween(line, parenIndex, len).Trim();
				if (between.Length == 0)
				{
					return;
				}

				string[] templateArgs = StringHelper.SplitOutsideBrackets(between, ',');
				string baseType = templateArgs[0].Trim().TrimEnd(new char[] { '^', ' ' });
				string toput;
				int len2;

				if (len + 1 < line.Length && StringHelper.NextNonSpaceChar(line, len + 1) == '(')
				{
					int openDelimParen = StringHelper.IndexOfInCode(line, '(', len, false);
					if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
					{
						string arglist = StringHelper.GetTextBetween(line, openDelimParen, BracketType.Round);
						string[] arrSize = StringHelper.SplitOutsideBrackets(arglist, ',');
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
						toput = "[" + StringHelper.GetTextBetween(line, openDelimParen, BracketType.Round) + "]";
					}

					len2 = StringHelper.FindClosingDelimiter(line, openDelimParen, BracketType.Round);
				}
				else
				{
					string[] parts = StringHelper.SplitOutsideBrackets(between, ',');
					if (parts.Length == 1)
					{
						toput = "[]";
					}
					else
					{
						string rankText = parts[1].Trim();
						int rank = NumberHelper.GetRank(rankText);
						if (rank > 0)
						{
							if (ConverterResources.DestLanguage == CodeLanguage.JavaCode)
							{
								toput = StringHelper.Repeat(rank, "[]");
							}
							else
							{
								toput = "[" + StringHelper.Repeat(rank - 1, ",") + "]";
							}

							LineHelper.AdjustArrayRank(ref line, rank);
						}
						else
						{
							toput = "[]";
						}
					}

					len2 = len;
				}

				if (StringHelper.NextNonSpaceChar(line, len2 + 1) == '[')
				{
					int lenOpenBracket = line.IndexOf('[', len2 + 1);
					int lenOCloseBracket = StringHelper.FindClosingBracket(line, lenOpenBracket, BracketType.Square);
					line = line.Insert(lenOCloseBracket + 1, toput);
					StringHelper.ReplaceRange(ref line, idx, 1 + len2 - idx, Keywords.GcNew + " " + baseType);
				}
				else
				{
					if ((toput.IndexOf('0') > -1) && (toput.IndexOf(',') > -1) && (!StringHelper.ContainsOtherThan(toput, "[] ,0")) && (StringHelper.NextNonSpaceChar(line, len2 + 1) == '{'))
					{
						int beginSquiggles = line.IndexOf('{', len2);
						int closeSquiggles = StringHelper.FindClosingDelimiter(line, beginSquiggles, BracketType.Curly);

						if (closeSquiggles > -1)
						{
							string whatsBetween = line.Substring(beginSquiggles, 1 + closeSquiggles - beginSquiggles);

							if (!StringHelper.ContainsOtherThan(whatsBetween, "{} "))
							{
								line = line.Remove(beginSquiggles, whatsBetween.Length);
							}
						}
					}

					StringHelper.ReplaceRange(ref line, idx, 1 + len2 - idx, Keywords.GcNew + " " + baseType + toput);
				}
			}
		}
	}

	private static void ConvertStdArrayToHandle(ref string line)
	{
		string templateList = line;
		string matching = "";

		if (templateList.TrimStart(new char[0]).StartsWith("[", StringComparison.Ordinal))
		{
			int ind = templateList.IndexOf('[');

			int lastInd = StringHelper.FindClosingBracket(templateList, ind, BracketType.Square);

			matching = templateList.Substring(0, lastInd + 1).Trim();
			templateList = templateList.Substring(lastInd + 1);
		}

		bool foundArray = false;
		int lastVal = templateList.Length;
		while ((lastVal > 0) && ((lastVal = StringHelper.LastIndexOfWordInCode(templateList, "array<", lastVal - 1, false, true)) > -1))
		{
			string beforeArray = templateList.Substring(0, lastVal).TrimEnd(new char[0]);

			if ((!(beforeArray.EndsWith("...", StringComparison.Ordinal))) && (!(beforeArray.EndsWith("]", StringComparison.Ordinal))))
			{
				int lindex = templateList.IndexOf('<', lastVal);
				int lastInd = StringHelper.FindClosingAngle(templateList, lindex);

				if (lastInd == -1)
				{
					return;
				}

				string betws = StringHelper.GetTextBetween(templateList, lindex, lastInd).Trim();

				if (betws.Length == 0)
				{
					return;
				}

				int size = 0;
				string[] templateArgs = StringHelper.SplitOutsideBrackets(betws, ',');
				string baseType = templateArgs[0].Trim().TrimEnd(new char[] { '^', ' ' });

				if (templateArgs.Length == 1)
				{
					size = 1;
				}
				else
				{
					if (templateArgs.Length != 2)
					{
						continue;
					}

					if (NumberHelper.IsInteger(templateArgs[1].Trim()))
					{
						size = NumberHelper.ToInteger(templateArgs[1].Trim());
					}
				}

				if (StringHelper.NextNonSpaceChar(templateList, lastInd + 1) == '^')
				{
					int refIndex = templateList.IndexOf('^', lastInd);
					templateList = templateList.Remove(refIndex, 1);
				}

				string indices = "[" + StringHelper.Repeat(size - 1, ",") + "]";
				string withIndices;

				if (baseType.EndsWith("]", StringComparison.Ordinal))
				{
					int openSquare = StringHelper.FindOpeningBracket(baseType, baseType.Length - 1, BracketType.Square);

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

				StringHelper.ReplaceRange(ref templateList, lastVal, 1 + lastInd - lastVal, withIndices);
				LineHelper.AdjustArrayRank(ref templateList, size);

				foundArray = true;
			}
		}

		if (foundArray)
		{
			line = StringHelper.GetIndent(templateList) + matching + templateList.TrimStart(new char[0]);
		}
	}

	private static void RemoveWideStringPrefixes(ref string line)
	{
		int prefixIndex = -1;
		while ((prefixIndex = StringHelper.IndexOfInCode(line, "L\"", prefixIndex + 1)) > -1)
		{
			line = line.Remove(prefixIndex, 1);
		}

		int macroIndex = -1;
		while ((macroIndex = StringHelper.IndexOfWordInCode(line, "_T(", macroIndex + 1, false, true)) > -1)
		{
			int openParen = line.IndexOf('(', macroIndex);
			int closeParen = StringHelper.FindClosingDelimiter(line, openParen, BracketType.Round);
			if (closeParen > -1)
			{
				string content = StringHelper.GetTextBetween(line, openParen, closeParen).Trim();
				if (content.StartsWith("\"", StringComparison.Ordinal) && content.EndsWith("\"", StringComparison.Ordinal))
				{
					StringHelper.ReplaceRange(ref line, macroIndex, 1 + closeParen - macroIndex, content);
				}
			}
		}

		int textIndex = -1;
		while ((textIndex = StringHelper.IndexOfWordInCode(line, "TEXT(", textIndex + 1, false, true)) > -1)
		{
			int openParen = line.IndexOf('(', textIndex);
			int closeParen = StringHelper.FindClosingDelimiter(line, openParen, BracketType.Round);
			if (closeParen > -1)
			{
				string content = StringHelper.GetTextBetween(line, openParen, closeParen).Trim();
				if (content.StartsWith("\"", StringComparison.Ordinal) && content.EndsWith("\"", StringComparison.Ordinal))
				{
					StringHelper.ReplaceRange(ref line, textIndex, 1 + closeParen - textIndex, content);
				}
			}
		}
	}

	private static void RemoveWideCharPrefixes(ref string line)
	{
		int prefixIndex = -1;
		while ((prefixIndex = StringHelper.IndexOfInCode(line, "L'", prefixIndex + 1)) > -1)
		{
			if (line.Length > prefixIndex + 2 && line[prefixIndex + 3] == '\'')
			{
				line = line.Remove(prefixIndex, 1);
			}
		}
	}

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

	private static void AddMissingConstructorParens(ref string line)
	{
		int newIndex = -1;
		while ((newIndex = StringHelper.IndexOfWordInCode(line, Keywords.GcNew + " ", newIndex + 1, false, true)) > -1)
		{
			int afterNew = newIndex + Keywords.GcNew.Length;
			string typeName = StringHelper.GetFirstWord(line.Substring(afterNew));
			int typeIndex = line.IndexOf(typeName, afterNew, StringComparison.Ordinal);
			int typeEnd = typeIndex + typeName.Length;
			int insertIndex;

			if (StringHelper.NextNonSpaceChar(line, typeEnd) == '<')
			{
				int openAngle = line.IndexOf('<', typeEnd);
				int closeAngle = StringHelper.FindClosingAngle(line, openAngle);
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
				char previous = StringHelper.PrevNonSpaceChar(line, newIndex - 1);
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
				char next = StringHelper.NextNonSpaceChar(line, insertIndex);
				if (next != '&' && next != '(' && next != '*' && next != '[' && next != '^' && !StringHelper.IsLetter(next) && !char.IsDigit(next))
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

	private static void DealWithSquiggles(string line, List<string> lines, int index, out bool handled)
	{
		handled = false;

		if (DebugSettings.PlatformSymbols.Length == 0)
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

		string[] words = DebugSettings.PlatformSymbols.Split(new char[] { ';' });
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
				if ((StringHelper.NextNonSpaceChar(contents, n + "defined".Length) == '(') && (StringHelper.PrevNonSpaceChar(contents, n - 1) != '!'))
				{
					int lt = contents.IndexOf('(', n + "defined".Length);
					string whatFollows = StringHelper.GetTextBetween(contents, lt, BracketType.Round).Trim();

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

	private static bool IfStyleSquigglesMatch(ref string value)
	{
		if (value.EndsWith(")"))
		{
			int lp = StringHelper.FindOpeningDelimiter(value, value.Length - 1, BracketType.Round);

			if (lp > -1)
			{
				string literal = StringHelper.GetTextBetween(value, lp, BracketType.Round).Trim();

				if (StringHelper.IsStringLiteral(literal))
				{
					string castPrefix = value.Substring(0, lp).TrimEnd(new char[0]);

					if (SpecialSyntax.IsCastPrefix(castPrefix))
					{
						value = literal;
						return true;
					}
				}
			}
		}

		return false;
	}

	private static void AdjustSimpleRawStringLit(ref string line, List<string> lines, int index)
	{
		int num = index + 1;
		int trigraph = -2;

		while ((trigraph = StringHelper.IndexOfInCode(line, "R\"", trigraph + 2, false, true)) > -1)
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

				while ((start = StringHelper.IndexOfInCode(line, "+ \"\" +", start + 1)) > -1)
				{
					StringHelper.ReplaceRange(ref line, start, "+ \"\" +".Length, "+");
					insideParen -= "+ \"\" +".Length - "+".Length;
				}

				int backslash = trigraph - 1;

				while (((backslash + 2) < line.Length) && ((backslash = line.IndexOf("\\", backslash + 2)) > -1))
				{
					if (backslash > insideParen)
					{
						break;
					}

					StringHelper.ReplaceRange(ref line, backslash, 1, "\\\\");

					insideParen += 1;
				}

				int doubleq = trigraph;

				while (((doubleq + 1) < line.Length) && ((doubleq = line.IndexOf("\"", doubleq + 1)) > -1))
				{
					if (doubleq >= insideParen)
					{
						break;
					}

					StringHelper.ReplaceRange(ref line, doubleq, 1, "\\\"");

					insideParen += 1;
					doubleq += 1;
				}
			}
		}

		line = line.Replace(DorbevoTempVerbatimStringLiteralLineJoin, "\" + \"\\r\\n\" + \"");
	}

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
				line = StringHelper.GetIndent(line) + line.TrimStart(new char[0]).Substring(DorbevoFracturedBraceInitializerStart2.Length).TrimEnd(new char[] { ';' });
			}
			else if (line.TrimStart(new char[0]) == "//$DorbevoFracturedBraceInitializerClose")
			{
				line = StringHelper.GetIndent(line) + "};";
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

	private sealed class Blocks
	{
		internal string Name;
		internal int TimesOpened;

		internal Blocks(string name)
		{
			Name = name;
			TimesOpened = 0;
		}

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
