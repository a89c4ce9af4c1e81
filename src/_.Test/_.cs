using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

internal static class _g1732
{
	internal static string _g1733(string source, bool isNested, bool startsInMethod, bool wrapGlobals, List<_g1043> typeInfos, Dictionary<string, string> typeReplacements, string fileName, bool appendHelpers, _g1709 helperUsage)
	{
		if (!isNested)
		{
			_g1055._g1131(fileName);
		}
		string debugLogPath = "";
		if (!isNested && _g64._g70)
		{
			debugLogPath = Application.ExecutablePath + " MainPass.txt";
		}

		StringBuilder mainOutput = new StringBuilder();
		StringBuilder globalsOutput = new StringBuilder();
		StringBuilder currentOutput = mainOutput;

		Dictionary<string, List<int>> lineUsage = new Dictionary<string, List<int>>();
		List<List<string>> memberInitializers = new List<List<string>>();
		List<string> methodLocals = new List<string>();

		List<string> templateParameters = null;
		bool lineFlag = false;
		bool staticMemberDeclared = false;

		Dictionary<string, int> localCounts = new Dictionary<string, int>();
		List<string> loadedLibraries = new List<string>();
		int outputLineIndex = 0;

		_g1988 state = new _g1988();
		Stack<_g1988> conditionalStates = new Stack<_g1988>();
		List<string> preprocessorLines = new List<string>();
		StringBuilder imports = new StringBuilder();

		bool utilImportAdded = false;
		bool ioImportAdded = false;
		bool swingImportAdded = false;
		bool usesIo = false;
		List<string> refParameters = new List<string>();

		bool declarationSeen = false;

		Stack<string> namespaces = new Stack<string>();
		string line = "";
		int lineIndex = -1;
		int insertIndex = -1;

		state._g1995 = startsInMethod;

		string trailingComment = "";
		bool hasAttribute = false;
		string attributeText = "";
		bool attributeKept = false;
		string declaredType = "";
		bool blockMayClose = false;

		List<string> lines = new List<string>(); //the lines of the code

		lines.AddRange(_g1303._g1313(source));

		if (!isNested)
		{
			_g1182._g1194();
			_g80._g108(lines);
			_g1655._g1658();
			_g1655._g342();
			_g1655._g1660();
			_g80._g107(lines);
		}

		while (lineIndex < lines.Count - 1)
		{
			if (!isNested)
			{
				WarningHelper.BeginStatement();
			}

			try
			{
				lineIndex++;
				insertIndex = lineIndex;

				if (lines[lineIndex] == "ignore")
				{
					continue;
				}

				line = lines[lineIndex].TrimEnd('\r');
				if (_g64._g70)
				{
					Utilities.RetainExpressions(debugLogPath, line);
				}

				if (!isNested)
				{
					_g1303._g1312 = _g1303._g1319(line);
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

				if (!ConvertLine())
				{
					continue;
				}

				if (preprocessorLines.Count > 0)
				{
					_g1055._g1109(preprocessorLines, currentOutput, (currentOutput == globalsOutput), ref outputLineIndex, mainOutput, globalsOutput, false);
				}

				if (hasAttribute && !attributeKept)
				{
					WarningHelper.AddWarning(CommentKind.ToDo, _g1739._g1819);
				}

				if (!isNested)
				{
					WarningHelper.AppendPendingWarnings(currentOutput);
				}

				if (hasAttribute)
				{
					if (attributeKept)
					{
						if (currentOutput == globalsOutput)
						{
							currentOutput.Append(_g1303._g1308 + _g1565._g1593 + _g1303._g1319(line) + attributeText);
						}
						else
						{
							currentOutput.Append(_g1303._g1308 + _g1303._g1319(line) + attributeText);
						}
					}
					else if (currentOutput == globalsOutput)
					{
						currentOutput.Append(_g1303._g1308 + _g1565._g1593 + _g1303._g1319(line) + "//" + attributeText);
					}
					else
					{
						currentOutput.Append(_g1303._g1308 + _g1303._g1319(line) + "//" + attributeText);
					}
				}

				if (currentOutput == globalsOutput && line.Length > 0)
				{
					currentOutput.Append(((currentOutput.Length > 0) ? _g1303._g1308 : "") + _g1565._g1593 + line);
				}
				else
				{
					currentOutput.Append(((currentOutput.Length > 0) ? _g1303._g1308 : "") + line);
				}

				if (trailingComment.Length > 0)
				{
					currentOutput.Append(" //" + trailingComment);
					trailingComment = "";
				}

				if (blockMayClose && state._g1991.Count > 0)
				{
					_g1655._g1662(state._g1991, lines, lineIndex, false, out _, out bool classClosed, out _, out _, out _, out _);
					if (classClosed)
					{
						_g1655._g342();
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
			if (namespaces.Count > 0)
			{
				while (namespaces.Count > 0)
				{
					if (packageName.Length == 0)
					{
						if (_g868._g874)
						{
							packageName = namespaces.Pop().ToLower();
						}
						else
						{
							packageName = namespaces.Pop();
						}
					}
					else if (_g868._g874)
					{
						packageName = namespaces.Pop().ToLower() + "." + packageName;
					}
					else
					{
						packageName = namespaces.Pop() + "." + packageName;
					}
				}

				if (packageName.Length > 0 && _g868._g875.Length > 0)
				{
					packageName = _g868._g875 + "." + packageName;
				}
			}
			else if (_g868._g876.Length > 0)
			{
				packageName = _g868._g876;
			}

			if (preprocessorLines.Count > 0)
			{
				_g1055._g1109(preprocessorLines, currentOutput, (currentOutput == globalsOutput), ref outputLineIndex, mainOutput, globalsOutput, true);
			}

			if (!_g80._g97 && _g80._g96.Count > 0)
			{
				_g80._g98();

				mainOutput.Append(_g1303._g1308 + _g1303._g1308 + "final class " + _g1055._g1133);
				mainOutput.Append(_g1303._g1308 + "{");
				foreach (string constantName in _g80._g96.Keys)
				{
					if (_g80._g96[constantName].Count > 1)
					{
						WarningHelper.AppendWarning(mainOutput, CommentKind.ToDo, "The following #define constant was defined in alternate ways:");
					}

					string primaryDefinition = "";

					foreach (_g1215 definition in _g80._g96[constantName])
					{
						if (!definition._g1218)
						{
							primaryDefinition = definition._g1217;
							mainOutput.Append(_g1303._g1308 + _g1565._g1593 + primaryDefinition);
							break;
						}
					}

					foreach (_g1215 alternate in _g80._g96[constantName])
					{
						if (primaryDefinition.Length > 0)
						{
							if (alternate._g1217 != primaryDefinition)
							{
								mainOutput.Append(_g1303._g1308 + _g1565._g1593 + "//" + alternate._g1217);
							}
						}
						else
						{
							mainOutput.Append(_g1303._g1308 + _g1565._g1593 + alternate._g1217);
						}
					}
				}

				mainOutput.Append(_g1303._g1308 + "}");
			}

			if (appendHelpers)
			{
				if (helperUsage._g1710)
				{
					mainOutput.Append(_g1303._g1308 + _g1303._g1308 + HelperClasses.RandomNumberClassText);
				}

				if (helperUsage._g1711)
				{
					mainOutput.Append(_g1303._g1308 + _g1303._g1308 + HelperClasses.StringFunctionsClassText);
				}

				if (helperUsage._g1712)
				{
					mainOutput.Append(_g1303._g1308 + _g1303._g1308 + JavaTargetHelperClasses.DotNetToJavaStringHelperText);
				}

				if (helperUsage._g1713)
				{
					mainOutput.Append(_g1303._g1308 + _g1303._g1308 + JavaTargetHelperClasses.RefObjectText);
				}
			}
		}

		if (_g64._g70)
		{
			File.Delete(debugLogPath);
		}

		if (isNested)
		{
			return mainOutput.ToString();
		}

		if (globalsOutput.Length > 0)
		{
			globalsOutput.Append(_g1303._g1308 + "}");
		}

		string header = "";

		if (packageName.Length > 0)
		{
			header = header + "package " + packageName + ";" + _g1303._g1308 + _g1303._g1308;
		}

		if (imports.Length > 0)
		{
			header = header + imports.ToString() + _g1303._g1308 + _g1303._g1308;
		}

		if (globalsOutput.Length > 0)
		{
			header = header + globalsOutput.ToString() + _g1303._g1308 + _g1303._g1308;
		}

		if (header.Length > 0)
		{
			return header + mainOutput.ToString().TrimStart('\r', '\n');
		}

		return mainOutput.ToString();

		bool FinishLine()
		{
			if (!line.TrimStart().StartsWith("import ") && !state._g2010)
			{
				_g650._g692(ref line, mainOutput, ref helperUsage._g1712, _g181._g196(line));
			}

			Globals.QualifyNamespaces(ref line);
			return true;
		}

		bool ConvertLine()
		{
			_g1565._g1605(ref line, out trailingComment);

			if (_g111._g145(ref line, preprocessorLines, imports, trailingComment, state._g2019, out bool emitNow, ref outputLineIndex, mainOutput, globalsOutput, ref state._g2007))
			{
				if (emitNow)
				{
					Globals.QualifyNamespaces(ref line);
					return true;
				}
				return false;
			}

			_g1055._g1127(line, state, lineIndex, preprocessorLines, out bool skipLine, out bool emitAsIs);
			if (skipLine)
			{
				return false;
			}
			if (emitAsIs)
			{
				return true;
			}

			_g909._g917(ref line);
			_g1249._g1263(ref line, typeReplacements);

			if (_g1249._g1266(line, null, preprocessorLines, (conditionalStates.Count > 0)))
			{
				return false;
			}

			if (line.TrimStart().StartsWith("#"))
			{
				WarningHelper.StatementQuote = line;

				ConvertPreprocessorLine(ref line, ref state, lines, lineIndex, conditionalStates, preprocessorLines, out bool preprocessorHandled);
				if (preprocessorHandled)
				{
					return false;
				}
			}

			if (_g181._g230(line))
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "Java has no concept of a 'friend' class:");
				line = _g1565._g1596(line);
				return true;
			}

			if (_g181._g188(line))
			{
				string compactLine = line.Trim().Replace(" ", "");

				if (!compactLine.StartsWith("template<>"))
				{
					templateParameters = _g181._g189(line);

					_g1655._g1663(line, out state._g2007);

					_g181._g232(line, state._g2007);

					if (preprocessorLines.Count > 0)
					{
						_g1055._g1109(preprocessorLines, currentOutput, (currentOutput == globalsOutput), ref outputLineIndex, mainOutput, globalsOutput, false);
					}

					WarningHelper.AppendPendingWarnings(currentOutput);
				}
				return false;
			}

			if (_g181._g217(line))
			{
				_g1055._g1114(ref line, lines, lineIndex, state._g2006, state._g1989, out bool typedefHandled);
				return !typedefHandled;
			}

			if (line.TrimStart().StartsWith("["))
			{
				WarningHelper.StatementQuote = line;

				_g1655._g1664(ref line, out attributeText, out attributeKept);
				if (line.Trim() == ";")
				{
					line = attributeText;
					attributeText = "";
					WarningHelper.AddWarning(CommentKind.ToDo, _g1739._g1819);
					return true;
				}

				if (line.Trim().Length == 0)
				{
					_g1055._g1113(ref line, ref attributeText, lines, lineIndex);
					return true;
				}

				hasAttribute = true;
			}

			if (!state._g1995)
			{
				LineBlockUtilities.RemoveSemicolonAfterClosingBrace(ref line, out lineFlag);
			}

			if (!isNested)
			{
				WarningHelper.StatementQuote = line;
			}

			bool wasInMethod = state._g1995;

			ProcessBlockLine(ref line, state, out bool isBraceLine, out bool braceHandled, isNested, ref currentOutput, mainOutput, lines, lineIndex, ref blockMayClose, lineFlag, localCounts, refParameters, loadedLibraries, memberInitializers, methodLocals);

			if (braceHandled)
			{
				return false;
			}

			if (isBraceLine)
			{
				if (wasInMethod && !state._g1995)
				{
					LineBlockUtilities.RemoveSemicolonAfterClosingBrace(ref line, out lineFlag);
				}
				return true;
			}

			if (_g1055._g1077(line, out string accessLevel))
			{
				state._g2000 = accessLevel;
				if (state._g1990.Count > 0)
				{
					state._g1990.Pop();
				}
				state._g1990.Push(state._g2000);

				return false;
			}

			if (state._g2010)
			{
				_g1666._g1683(line, state, lines, lineIndex, currentOutput, hasAttribute, attributeText, attributeKept, ref trailingComment, out bool enumHandled);
				if (!enumHandled)
				{
					return FinishLine();
				}

				return false;
			}

			if (state._g1991.Count > 0 && !isNested)
			{
				_g1715 currentBlock = state._g1991.Peek();

				if (currentBlock._g1717 == ParseState.HeaderState)
				{
					currentBlock._g1717 = ParseState.WaitingForStatement;
				}

				if (currentBlock._g1717 == ParseState.WaitingForStatement && line.TrimEnd().EndsWith(";") && currentBlock._g1716 != BlockType.DoWhileBlock)
				{
					blockMayClose = true;
				}
			}

			bool isMethodStart = LineBlockUtilities.IsFollowedByBlock(line, lines, lineIndex);
			bool isFunctionPointer;
			if (isMethodStart)
			{
				isFunctionPointer = false;
			}
			else
			{
				isFunctionPointer = _g181._g187(line);
			}

			LineCategory kind;
			if (state._g1995 && !isFunctionPointer)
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
					kind = _g181._g182(line, isMethodStart, state._g2016, lines, lineIndex, state._g1996, (state._g1992.Length > 0), attributeText);
				}

				if (kind != LineCategory.FileLevelDeclaration)
				{
					state._g1992 = "";
				}
				switch (kind)
				{
					case LineCategory.FracturedBraceInitializer:
						break;
					case LineCategory.DelegateDeclaration:
						currentOutput = mainOutput;
						declarationSeen = true;
						line = _g1565._g1596(line);
						WarningHelper.AddWarning(CommentKind.ToDo, "There are no simple equivalents to delegates in Java:");
						state._g2007 = "";
						return true;
					case LineCategory.ShorthandProperty:
						currentOutput = mainOutput;
						declarationSeen = true;
						_g1055._g1094(ref line, false, true);
						_g1666._g1669(line, state._g2000, currentOutput, state._g1996, state._g2016, state._g2007);
						return false;
					case LineCategory.ExternHeader:
						currentOutput = mainOutput;
						declarationSeen = true;
						WarningHelper.AddWarning(CommentKind.ToDo, "Extern blocks are not supported in Java.");
						state._g1991.Push(new _g1715(BlockType.ExternBlock));
						break;
					case LineCategory.FunctionPointer:
						currentOutput = mainOutput;
						declarationSeen = true;
						line = _g1565._g1596(line);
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
						currentOutput = mainOutput;
						_g1655._g342();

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

						state._g2010 = true;
						state._g2011 = false;
						state._g2013 = "";
						_g1249._g1265(ref line, lines, lineIndex, _g1739._g1757, typeReplacements);

						if (state._g1989.Count == 0)
						{
							if (!_g807._g848(line))
							{
								line = _g1303._g1319(line) + _g1739._g1790 + " " + line.Trim();
							}
						}
						else
						{
							_g111._g113(ref line, state._g2000, state._g1993, state._g1994);
						}

						if (_g1303._g1358(line, _g1739._g1757 + " " + _g1739._g1748, 0) > -1)
						{
							_g1303._g1347(ref line, _g1739._g1757 + " " + _g1739._g1748, _g1739._g1757, false);
						}
						else if (_g1303._g1358(line, _g1739._g1757 + " " + _g1739._g1798, 0) > -1)
						{
							_g1303._g1347(ref line, _g1739._g1757 + " " + _g1739._g1798, _g1739._g1757, false);
						}

						if (line.IndexOf(":") > -1)
						{
							int colonIndex = line.LastIndexOf(":");
							if (line[colonIndex - 1] != ':')
							{
								line = line.Substring(0, colonIndex).TrimEnd();
							}
						}

						state._g77 = _g181._g205(line);

						if (state._g77.Length == 0)
						{
							state._g77 = "AnonymousEnum";

							_g1037._g1041++;

							if (_g1037._g1041 > 1)
							{
								state._g77 += _g1037._g1041.ToString();
							}

							WarningHelper.AddWarning(CommentKind.Note, "Enums must be named in Java, so the following enum has been named " + state._g77 + ":");

							_g1303._g1347(ref line, _g1739._g1757, _g1739._g1757 + " " + state._g77, false);
						}

						state._g1991.Push(new _g1715(BlockType.EnumBlock, state._g77));
						break;
					case LineCategory.EventDeclaration:
						declarationSeen = true;

						if (LineBlockUtilities.IsFollowedByBlock(line, lines, lineIndex))
						{
							LineBlockUtilities.TransformBlockLines(ref line, lines, lineIndex);
						}
						else
						{
							line = _g1565._g1596(line);
						}
						WarningHelper.AddWarning(CommentKind.ToDo, "There are no simple equivalents to events in Java:");
						return true;
					case LineCategory.AccessRedeclaration:
						WarningHelper.AddWarning(CommentKind.Note, "Access declarations are not available in Java:");
						line = _g1565._g1596(line);
						return true;
					case LineCategory.FileLevelDeclaration:
						declarationSeen = true;

						if (wrapGlobals && state._g1989.Count == 0 && !state._g1996)
						{
							currentOutput = globalsOutput;

							EnsureGlobalsClass(globalsOutput);
						}

						if (_g1303._g1358(line, _g1739._g1761, 0) > -1)
						{
							WarningHelper.AddWarning(CommentKind.Note, "'extern' variable declarations are not required in Java:");

							line = _g1565._g1596(line);
							return true;
						}

						bool wasStatic = _g1303._g1360(line, _g1739._g1797, 0) > -1;

						_g1666._g1667(ref line, lines, lineIndex, ref insertIndex, state._g2016, state._g1992, out declaredType, state._g2000, false, state._g2018 != null && state._g2018._g1728, out string initializerText);

						if (currentOutput == globalsOutput || initializerText.Length > 0)
						{
							_g1055._g1134(ref line, typeInfos);
						}

						if (!wasStatic && _g1303._g1360(line, _g1739._g1797, 0) == -1 && currentOutput == globalsOutput)
						{
							line = _g1303._g1319(line) + _g1739._g1797 + " " + line.TrimStart();
						}

						if (currentOutput == globalsOutput)
						{
							if (wasStatic)
							{
								_g111._g113(ref line, _g1739._g1777, state._g1993, state._g1994);
							}
							else
							{
								_g111._g113(ref line, _g1739._g1790, state._g1993, state._g1994);
							}
						}
						else
						{
							_g111._g113(ref line, state._g2000, state._g1993, state._g1994);
						}

						state._g1992 = "";
						break;
					case LineCategory.NamespaceAlias:
						currentOutput = mainOutput;

						WarningHelper.AddWarning(CommentKind.ToDo, "There is no Java equivalent to C++ namespace aliases:");

						line = _g1565._g1596(line);

						int equalsPosition = line.IndexOf("=");
						if (equalsPosition > -1)
						{
							string aliasName = _g1303._g1397(line.Substring(0, equalsPosition));
							string aliasTarget = line.Substring(equalsPosition + 1).TrimEnd(';').Trim();

							for (int aliasLine = lineIndex + 1; aliasLine < lines.Count; aliasLine++)
							{
								string laterLine = lines[aliasLine].TrimEnd();

								if (laterLine.Length == 0 || laterLine.StartsWith("//"))
								{
									continue;
								}

								_g1565._g1605(ref laterLine, out string laterComment);

								int aliasPosition = -1;
								while ((aliasPosition = _g1303._g1360(laterLine, aliasName, aliasPosition + 1)) > -1)
								{
									if (aliasPosition + aliasName.Length < laterLine.Length && laterLine[aliasPosition + aliasName.Length] == '.')
									{
										_g1303._g1346(ref laterLine, aliasPosition, aliasName.Length, aliasTarget.Replace(".", "::"));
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

						state._g2006 = _g181._g204(line);

						if (state._g2006.Length == 0)
						{
							int braceLine = _g1565._g1612(lines, lineIndex + 1, true);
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
							if (RemoveEmptyNamespace(lines, lineIndex))
							{
								return false;
							}
							state._g1991.Push(new _g1715(BlockType.NamespaceBlock));

							if (declarationSeen)
							{
								WarningHelper.AddWarning(CommentKind.ToDo, "Only the namespaces at the beginning of the file can be converted to the Java 'package' for this file:");

								WarningHelper.AddStatementQuote();
								currentOutput.Append(_g1303._g1308);

								WarningHelper.AppendPendingWarnings(currentOutput);
							}
							else
							{
								namespaces.Push(state._g2006);
							}

							_g1182._g1205(state._g2006);
						}

						return false;
					default:
						if (LineBlockUtilities.IsFollowedByBlock(line, lines, lineIndex))
						{
							state._g1995 = true;
							state._g1991.Push(new _g1715(BlockType.MethodBlock));
							WarningHelper.AddWarning(CommentKind.ToDo, "The following method format was not recognized, possibly due to an unrecognized macro:");
							return true;
						}
						WarningHelper.AddWarning(CommentKind.ToDo, "The following statement was not recognized, possibly due to an unrecognized macro:");
						return true;
				}
			}

			if (kind == LineCategory.Other)
			{
				state._g1992 = "";
				_g1055._g1136(ref line, isMethodStart, lines, lineIndex, memberInitializers);

				if (_g1055._g1116(ref line, state._g1995, lines, lineIndex))
				{
					return true;
				}

				if (state._g1995 && _g181._g202(line, out bool isMemberPointer))
				{
					if (_g1303._g1358(line, _g1739._g1761, 0) > -1)
					{
						WarningHelper.AddWarning(CommentKind.Note, "'extern' variable declarations are not required in Java:");

						line = _g1565._g1596(line);
						return true;
					}

					if (isMemberPointer)
					{
						WarningHelper.AddWarning(CommentKind.Note, "Data member pointers are not available in Java:");

						line = _g1565._g1596(line);
						return true;
					}

					_g1666._g1668(ref line, lines, ref insertIndex, true, state._g1991.Count, out declaredType);

					staticMemberDeclared = true;
				}
				else if (line.TrimStart().StartsWith(_g1739._g1743) || line.TrimStart().StartsWith(_g1739._g1743.ToUpper()))
				{
					_g111._g137(ref line);
				}
				else if (LineBlockUtilities.IsIfStatement(line))
				{
					state._g1995 = true;
					state._g1991.Push(new _g1715(BlockType.IfBlock));
				}
				else if (LineBlockUtilities.IsElseIfStatement(line))
				{
					state._g1995 = true;
					state._g1991.Push(new _g1715(BlockType.ElseIfBlock));
				}
				else if (line.TrimStart().StartsWith(_g1739._g1767 + " (") || line.TrimStart().StartsWith(_g1739._g1767 + "("))
				{
					state._g1995 = true;

					_g1666._g1681(ref line, state._g1991.Count, lines, ref insertIndex, out declaredType);

					_g1565._g1654(ref line, lines, lineIndex, false);

					_g1715 forBlock = new _g1715(BlockType.ForBlock);

					state._g1991.Push(forBlock);
				}
				else if (line.TrimStart().StartsWith(_g1739._g1767 + " " + _g1739._g1754 + " (") || line.TrimStart().StartsWith(_g1739._g1767 + " " + _g1739._g1754 + "("))
				{
					state._g1995 = true;

					_g1303._g1347(ref line, _g1739._g1767 + " " + _g1739._g1754, _g1739._g1767, false, false, true);

					int openParen = line.IndexOf("(");
					int inPosition = _g1303._g1360(line, " in", openParen, false, true);
					if (inPosition > -1)
					{
						_g1303._g1346(ref line, inPosition, 3, " :");

						string loopVariable = line.Substring(openParen + 1, inPosition - openParen - 1).Trim();

						if (loopVariable.IndexOf(" ") > -1)
						{
							string loopDeclaration = loopVariable + " = foo();";
							_g1666._g1668(ref loopDeclaration, lines, ref insertIndex, false, state._g1991.Count, out declaredType);

							int assignmentPosition = loopDeclaration.LastIndexOf('=');

							loopDeclaration = loopDeclaration.Substring(0, assignmentPosition).TrimEnd();

							_g1303._g1346(ref line, openParen + 1, inPosition - openParen - 1, loopDeclaration);
						}
					}

					_g1715 forEachBlock = new _g1715(BlockType.ForEachBlock);

					state._g1991.Push(forEachBlock);
				}
				else if (LineBlockUtilities.IsWhileStatement(line))
				{
					state._g1995 = true;

					_g1565._g1653(ref line, lines, lineIndex);

					if (line.EndsWith(";"))
					{
						if (state._g1991.Count > 0 && state._g1991.Peek()._g1716 == BlockType.DoWhileBlock)
						{
							blockMayClose = true;
						}
					}
					else
					{
						state._g1991.Push(new _g1715(BlockType.WhileBlock));
					}
				}
				else if (line.Trim().Replace(" ", "").StartsWith("}" + _g1739._g1813))
				{
					state._g1995 = true;

					if (state._g1991.Count > 0 && state._g1991.Peek()._g1716 == BlockType.DoWhileBlock)
					{
						blockMayClose = true;
					}
				}
				else if (_g1303._g1315(line.Trim(), _g1739._g1747, false, true))
				{
					if (line.Trim().Replace(" ", "") == _g1739._g1747 + "(...)")
					{
						line = _g1303._g1319(line) + _g1739._g1747 + " (java.lang.Exception e)";
					}
					else
					{
						int catchOpen = line.IndexOf("(");
						if (catchOpen > -1)
						{
							int catchClose = _g1303._g1367(line, catchOpen, BracketType.Round);

							string catchArgument = _g1303._g1399(line, catchOpen, BracketType.Round).Trim();
							string catchParameter = catchArgument.TrimEnd('^', '&', '*', ' ');

							if (catchParameter.IndexOf(" ") > -1)
							{
								string catchDeclaration = catchParameter + ";";
								_g1666._g1668(ref catchDeclaration, lines, ref insertIndex, false, state._g1991.Count, out declaredType);

								_g1303._g1346(ref line, catchOpen + 1, catchClose - catchOpen - 1, catchDeclaration.TrimEnd(';'));
							}
							else
							{
								_g1303._g1346(ref line, catchOpen + 1, catchClose - catchOpen - 1, catchParameter);
							}
						}
					}
					state._g1991.Push(new _g1715(BlockType.CatchBlock));
				}
				else
				{
					if (line.TrimStart().StartsWith("__except"))
					{
						WarningHelper.AddWarning(CommentKind.ToDo, "Except blocks are not supported in Java:");

						state._g1991.Push(new _g1715(BlockType.ExceptBlock));

						return true;
					}

					if (_g1303._g1315(line.Trim(), _g1739._g1746, false, true))
					{
						state._g1995 = true;
						_g807._g830(ref line);
					}
					else if (_g1303._g1315(line.Trim(), _g1739._g1800, false, true))
					{
						state._g1995 = true;
						state._g1991.Push(new _g1715(BlockType.SwitchBlock));
					}
					else if (line.Trim().Replace(" ", "") == _g1739._g1751 + ":")
					{
						state._g1995 = true;
					}
					else if (state._g1995 && _g181._g215(line))
					{
						WarningHelper.AddWarning(CommentKind.ToDo, "Java does not allow declaring types within methods:");
						LineBlockUtilities.TransformBlockLines(ref line, lines, lineIndex);
					}
					else if (state._g1995 && _g181._g214(line))
					{
						WarningHelper.AddWarning(CommentKind.ToDo, "Java does not allow declaring types within methods:");
						LineBlockUtilities.TransformBlockLines(ref line, lines, lineIndex);
					}
					else if (state._g1995 && _g181._g218(line))
					{
						WarningHelper.AddWarning(CommentKind.ToDo, "Unions are not supported in Java.");
						LineBlockUtilities.TransformBlockLines(ref line, lines, lineIndex);
					}
					else
					{
						if (line.TrimStart().StartsWith(_g1739._g1761))
						{
							if (_g1303._g1314(line.Trim(), _g1739._g1761 + " \"C\"") || _g1303._g1314(line.Trim(), _g1739._g1761 + " \"C++\""))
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

				_g181._g190(ref line, templateParameters);

				if (currentOutput == globalsOutput)
				{
					_g1055._g1134(ref line, typeInfos);
				}

				_g1055._g1135(ref line, typeInfos, declaredType, state._g2016);

				_g1055._g1093(ref line);

				if (state._g2004)
				{
					_g1303._g1349(ref line, _g1739._g1794 + " &", _g1739._g1794 + " ", false);
				}

				_g111._g156(ref line, false);
				_g111._g141(ref line);

				if (_g181._g238(line) || _g181._g239(line))
				{
					_g1055._g1128(ref line);
				}

				if (_g111._g136(line, lines, lineIndex, currentOutput, out bool closesBlock))
				{
					if (closesBlock && state._g1991.Count > 0)
					{
						state._g1991.Peek()._g1717 = ParseState.WaitingForClosingBrace;
						blockMayClose = false;
					}
					return false;
				}

				_g111._g124(ref line);
				_g111._g125(ref line);

				bool typeCheckFound = false;
				_g252._g264(ref line, currentOutput, lines, lineIndex, state._g1991, blockMayClose, staticMemberDeclared, ref insertIndex, ref typeCheckFound, ref helperUsage._g1711, ref helperUsage._g1710, out bool lineConsumed);
				if (lineConsumed)
				{
					return false;
				}

				if (typeCheckFound && !state._g2008)
				{
					_g807._g857(ref line, currentOutput, lines, lineIndex, ref state._g2008, ref usesIo);
				}

				_g377._g378(ref line, currentOutput, ref helperUsage._g1711, ref helperUsage._g1712);

				_g1666._g1676(ref line);
				_g1666._g1675(ref line);

				_g181._g233(line);

				_g111._g126(ref line);

				_g1303._g1347(ref line, "::typeid", ".class", true, false, true);

				if (_g1303._g1360(line, _g1739._g1807, 0) > -1)
				{
					WarningHelper.AddWarning(CommentKind.ToDo, "There is no Java equivalent to the classic C++ 'typeid' operator:");
				}

				if (state._g1998)
				{
					_g111._g123(ref line, currentOutput, ref state._g1999, out bool emitted);
					if (emitted)
					{
						return true;
					}
				}
			}

			if (kind == LineCategory.Other || kind == LineCategory.MethodHeader || kind == LineCategory.FileLevelDeclaration)
			{
				_g111._g150(ref line, _g80._g100, (kind == LineCategory.MethodHeader), state._g1989, state._g2006, "");
			}

			_g650._g678(ref line);
			_g650._g677(ref line);

			_g1055._g1079(ref line, lineUsage);

			_g1055._g1088(ref line, _g1739._g1801);

			if (kind == LineCategory.Other || kind == LineCategory.FileLevelDeclaration)
			{
				_g111._g139(ref line, state._g2019, state._g2005, "");
				_g111._g140(ref line, state._g2016, state._g2005);
			}

			if (kind == LineCategory.Other && _g245._g247(line, 0, lines, lineIndex) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "C++11 lambdas are not converted to Java:");

				_g1715 lambdaBlock = new _g1715(BlockType.LambdaBlock, ParseState.HeaderState);

				state._g1991.Push(lambdaBlock);
			}

			if (kind == LineCategory.Other || kind == LineCategory.FileLevelDeclaration)
			{
				ConvertTypeUsage(ref line, state, kind, staticMemberDeclared, currentOutput, lines, ref insertIndex, helperUsage, out bool lineReplaced, true);
				if (lineReplaced)
				{
					return false;
				}

				if (!state._g1996 && !_g807._g848(line))
				{
					ConvertMemberAccess(ref line, state, kind, staticMemberDeclared, currentOutput, lines, lineIndex, ref insertIndex, localCounts, lineUsage, ref blockMayClose, true);
				}
			}

			_g111._g142(ref line);

			if (kind == LineCategory.Other)
			{
				bool needsSwing = false;
				bool conversionFlag = false;
				_g650._g701(ref line, ref conversionFlag, ref needsSwing, ref usesIo, ref state._g2008, currentOutput, lines, lineIndex, _g181._g196(line));

				if (helperUsage._g1710 && !utilImportAdded)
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

				_g252._g279(ref line, out bool needsSwingForInput);
				if (needsSwingForInput && !swingImportAdded)
				{
					AddSwingImport(imports);
					swingImportAdded = true;
				}
			}

			_g1723 classInfo = state._g2018;
			if (classInfo != null && classInfo._g1727 != null)
			{
				foreach (_g308 member in classInfo._g1727)
				{
					if (!_g1931._g1446(member._g87))
					{
						_g1303._g1349(ref line, member._g87, _g1739._g1801 + "." + member._g87, true);
					}

					int memberPosition = -1;
					while ((memberPosition = _g1303._g1360(line, _g1739._g1801, memberPosition + 1, false, true)) > -1)
					{
						_g1004._g1010(ref line, memberPosition + _g1739._g1801.Length, member._g310, _g1739._g1769 + member._g87, _g1739._g1796 + member._g87);
					}
				}
			}

			_g111._g154(ref line, state._g2016);

			if (kind == LineCategory.Other || kind == LineCategory.FileLevelDeclaration)
			{
				_g938._g951(ref line);
				ConvertTypeUsage(ref line, state, kind, staticMemberDeclared, currentOutput, lines, ref insertIndex, helperUsage, out bool lineReplacedAgain, false);
				if (lineReplacedAgain)
				{
					return false;
				}

				_g1055._g1138(ref line, state._g2003, methodLocals);

				if (kind == LineCategory.Other)
				{
					_g807._g850(ref line, refParameters);
				}

				if (!state._g1996 && !_g807._g848(line))
				{
					ConvertMemberAccess(ref line, state, kind, staticMemberDeclared, currentOutput, lines, lineIndex, ref insertIndex, localCounts, lineUsage, ref blockMayClose, false);
				}

				_g807._g822(ref line);
			}

			_g111._g143(ref line);

			_g252._g267(line);

			if (kind == LineCategory.Other || kind == LineCategory.MethodHeader || kind == LineCategory.AbstractMethodHeader || kind == LineCategory.FileLevelDeclaration)
			{
				_g807._g841(ref line);

				bool stringHelperFlag = false;
				_g650._g680(ref line, ref helperUsage._g1712, ref stringHelperFlag);
			}

			return FinishLine();
		}
	}

	private static void EnsureGlobalsClass(StringBuilder globalsOutput)
	{
		if (globalsOutput.Length == 0)
		{
			globalsOutput.Append("public class " + _g1055._g1132);
			globalsOutput.Append(_g1303._g1308 + "{");
		}
	}

	private static void ResetMethodState(_g1988 state, List<string> lines, int lineIndex, List<List<string>> memberInitializers, List<string> methodLocals, Dictionary<string, int> localCounts, List<string> refParameters)
	{
		localCounts.Clear();
		state._g1995 = false;
		state._g2003 = "";
		state._g2004 = false;
		state._g2005 = false;
		state._g1998 = false;
		state._g1999 = false;
		state._g2001 = "";
		state._g2002 = "";
		state._g2009 = false;
		state._g2008 = false;
		_g1055._g1137(lines, lineIndex, memberInitializers);
		methodLocals.Clear();
		refParameters.Clear();
		_g1655._g1660();
	}

	internal static Dictionary<string, List<_g1051>> _g1734
	{
		get
		{
			return orphanMethods;
		}
	}

	private static void AppendOrphanClasses(Dictionary<string, List<_g1051>> orphans, List<string> lines, ref int insertIndex)
	{
		foreach (string className in orphans.Keys)
		{
			insertIndex++;
			lines.Insert(insertIndex, "");
			insertIndex++;
			lines.Insert(insertIndex, _g1739._g1790 + " " + _g1739._g1748 + " " + className);
			insertIndex++;
			lines.Insert(insertIndex, "{");

			foreach (_g1051 method in orphans[className])
			{
				bool needsIndent = !method._g1053[0].StartsWith(" ");

				foreach (string methodLine in method._g1053)
				{
					insertIndex++;
					lines.Insert(insertIndex, (needsIndent ? _g1565._g1593 : "") + methodLine);
				}
			}

			insertIndex++;
			lines.Insert(insertIndex, "}");
		}

		orphans.Clear();
	}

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

	private static void ConvertMemberAccess(ref string line, _g1988 state, LineCategory kind, bool staticMemberDeclared, StringBuilder output, List<string> lines, int lineIndex, ref int insertIndex, Dictionary<string, int> localCounts, Dictionary<string, List<int>> lineUsage, ref bool blockMayClose, bool firstPass)
	{
		bool needsClosingBrace = false;
		bool isLocalClass = _g181._g195(lines, lineIndex, out string indent);

		_g1931._g1935(ref line, state._g2016, state._g2017, false, localCounts, isLocalClass, indent, output, lines, ref insertIndex, ref needsClosingBrace, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), lineUsage, firstPass);

		if (state._g2016.Length > 0)
		{
			List<string> baseClasses = _g340._g346(state._g2016);
			if (baseClasses != null)
			{
				foreach (string baseClass in baseClasses)
				{
					_g1931._g1935(ref line, baseClass, state._g2017, true, localCounts, isLocalClass, indent, output, lines, ref insertIndex, ref needsClosingBrace, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), lineUsage, firstPass);
				}
			}
		}

		_g1931._g1937(ref line, state._g2016, state._g2017, localCounts, isLocalClass, indent, output, lines, ref insertIndex, ref needsClosingBrace, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), lineUsage, firstPass);

		_g1931._g1936(ref line, state._g2016, state._g2017, localCounts, isLocalClass, indent, output, lines, ref insertIndex, ref needsClosingBrace, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), lineUsage, firstPass);

		_g1931._g1938(ref line, state._g2016, state._g2017, state._g2017, localCounts, isLocalClass, indent, output, lines, ref insertIndex, ref needsClosingBrace, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), lineUsage, firstPass);

		if (needsClosingBrace)
		{
			if (state._g1991.Count > 0)
			{
				state._g1991.Peek()._g1717 = ParseState.WaitingForClosingBrace;
				blockMayClose = false;
			}

			insertIndex = insertIndex + 1;

			lines.Insert(insertIndex, indent + "}");
		}
	}

	private static void ConvertTypeUsage(ref string line, _g1988 state, LineCategory kind, bool staticMemberDeclared, StringBuilder output, List<string> lines, ref int insertIndex, _g1709 helperUsage, out bool lineReplaced, bool firstPass)
	{
		_g1931._g1944(ref line, state._g2016, false, WarningHelper.StatementQuote, lines, ref insertIndex, ref helperUsage._g1711, kind, staticMemberDeclared, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), output, ref helperUsage._g1712, firstPass);

		if (state._g2016.Length > 0)
		{
			List<string> baseClasses = _g340._g346(state._g2016);
			if (baseClasses != null)
			{
				foreach (string baseClass in baseClasses)
				{
					_g1931._g1944(ref line, baseClass, true, WarningHelper.StatementQuote, lines, ref insertIndex, ref helperUsage._g1711, kind, staticMemberDeclared, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), output, ref helperUsage._g1712, firstPass);
				}
			}
		}

		_g1931._g1946(ref line, state._g2016, WarningHelper.StatementQuote, lines, ref insertIndex, ref helperUsage._g1711, kind, staticMemberDeclared, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), output, ref helperUsage._g1712, firstPass);

		_g1931._g1945(ref line, state._g2016, WarningHelper.StatementQuote, lines, ref insertIndex, ref helperUsage._g1711, kind, staticMemberDeclared, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), output, ref helperUsage._g1712, firstPass);

		_g1931._g1948(ref line, state._g2016, WarningHelper.StatementQuote, lines, ref insertIndex, ref helperUsage._g1711, kind, staticMemberDeclared, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), output, ref helperUsage._g1712, firstPass);

		_g1931._g1947(ref line, WarningHelper.StatementQuote, lines, ref insertIndex, ref helperUsage._g1711, kind, staticMemberDeclared, (staticMemberDeclared || kind == LineCategory.FileLevelDeclaration), output, ref helperUsage._g1712, firstPass);

		if (line == "ignore")
		{
			lineReplaced = true;
		}
		else
		{
			lineReplaced = false;
		}
	}

	internal static string _g1735(string code, bool isCompleteFile)
	{
		string debugLogPath = "";
		if (_g64._g70)
		{
			debugLogPath = Application.ExecutablePath + " FinalPass.txt";
		}

		StringBuilder output = new StringBuilder();
		string trailingComment = "";

		if (isCompleteFile)
		{
			orphanMethods.Clear();
		}

		List<string> lines = new List<string>(); //the lines of the code

		lines.AddRange(_g1303._g1313(code));

		string line = "";
		int lineIndex = -1;
		int insertIndex = -1;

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
			if (_g64._g70)
			{
				Utilities.RetainExpressions(debugLogPath, line);
			}

			WarningHelper.BeginStatement();

			_g252._g278(ref line);

			try
			{
				if (line.Trim().Length >= 2 && !line.TrimStart().StartsWith("@Deprecated"))
				{
					if (line.TrimStart().StartsWith("//"))
					{
						if (line.TrimStart() == "//temp_closing_brace")
						{
							line = _g1303._g1319(line) + "}";
						}
						else
						{
							_g807._g842(ref line);
						}
					}
					else
					{
						_g80._g110(ref line, out bool isMacroLine);

						if (!isMacroLine)
						{
							if (!isCompleteFile && _g1055._g1119(ref line, orphanMethods, lines, ref insertIndex))
							{
								continue;
							}

							WarningHelper.StatementQuote = line;

							_g1565._g1605(ref line, out trailingComment);

							if (_g1303._g1360(line, "sizeof", 0, false, true) > -1)
							{
								WarningHelper.AddWarning(CommentKind.ToDo, "There is no Java equivalent to 'sizeof':");
							}
							else if (trailingComment.Contains("Quillon Orphaned Method Implementation"))
							{
								List<string> methodLines = new List<string>();
								if (_g1055._g1120(ref line, ref trailingComment, lines, lineIndex, methodLines, out string className, out string methodName, new ExtractBlockMethod(LineBlockUtilities.RemoveBlockAndCollect)))
								{
									if (!orphanMethods.ContainsKey(className))
									{
										orphanMethods.Add(className, new List<_g1051>());
									}

									orphanMethods[className].Add(new _g1051(methodName, methodLines));
									continue;
								}
							}

							_g1303._g1349(ref line, _g1739._g1810 + " ", "", false, false, true);

							if (_g1303._g1360(line, _g1739._g1786, 0, false, true) > -1)
							{
								_g1303._g1349(ref line, _g1739._g1786 + " ", "", false, false, true);
								output.Append(_g1303._g1308 + _g1565._g1595(_g1303._g1319(line) + "@Override"));
							}

							//access modifiers
							if (line.TrimStart().StartsWith(_g1739._g1789 + " " + _g1739._g1777))
							{
								_g1303._g1349(ref line, _g1739._g1789 + " " + _g1739._g1777, _g1739._g1789, false, false, true);
							}

							if (line.TrimStart().StartsWith(_g1739._g1777 + " "))
							{
								_g1303._g1349(ref line, _g1739._g1777, _g1739._g1790, false, false, true);
							}

							//array declarations
							_g1303._g1347(ref line, " *[", "[", false);
							_g1303._g1347(ref line, " * [", "[", false);
							_g1303._g1347(ref line, "* [", "[", false);
							_g1303._g1347(ref line, "*[", "[", false);

							_g172._g178(ref line);

							_g1666._g1679(ref line);

							_g111._g142(ref line);

							_g807._g836(ref line);

							_g1303._g1349(ref line, "System.Windows.Forms.DialogResult", "int", true, false, false);
							_g1303._g1349(ref line, "DialogResult", "int", true, false, false);

							_g1565._g1623(ref line);

							_g807._g839(ref line);

							_g807._g851(ref line);

							_g1158._g1173(ref line, "ULL", "");
							_g1158._g1173(ref line, "UL", "");
							_g1158._g1173(ref line, "LU", "");
							_g1158._g1173(ref line, "U", "");
							_g1158._g1173(ref line, "L", "");
							_g1158._g1173(ref line, "LL", "L");

							_g807._g838(ref line);

							_g807._g852(ref line);

							_g650._g682(ref line);

							_g650._g675(ref line);

							_g650._g694(ref line);

							_g807._g853(ref line);

							_g807._g843(ref line);

							_g938._g943(ref line);

							WarningHelper.AppendPendingWarnings(output);
						}
					}
				}

				if (line.Trim().Length > 0)
				{
					_g1291._g1296(ref line, ref trailingComment);
				}

				if (output.Length == 0)
				{
					output.Append(line);
				}
				else
				{
					output.Append(_g1303._g1308 + line);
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

		if (_g64._g70)
		{
			File.Delete(debugLogPath);
		}

		return output.ToString();
	}

	internal static string _g1736(string code)
	{
		string debugLogPath = "";
		if (_g64._g70)
		{
			debugLogPath = Application.ExecutablePath + " FormattingPass.txt";
		}

		StringBuilder output = new StringBuilder();
		string trailingComment = "";
		string lineComment = "";
		bool followsComment = false;
		string line = "";

		int lineIndex = -1;

		List<string> lines = new List<string>(); //the lines of the code

		lines.AddRange(_g1303._g1313(code));

		while (lineIndex < lines.Count - 1)
		{
			lineIndex = lineIndex + 1;

			if (lines[lineIndex] == "ignore")
			{
				continue;
			}

			line = lines[lineIndex].TrimEnd('\r');

			if (_g64._g70)
			{
				Utilities.RetainExpressions(debugLogPath, line);
			}

			bool startsFresh = false;

			try
			{
				if (line.Trim().Length != 0)
				{
					bool skipFormatting = false;

					if (line.Trim().Length > 1)
					{
						if (followsComment)
						{
							startsFresh = true;
							followsComment = false;
						}

						LineBlockUtilities.ExtractPreserveMarkers(ref line, out lineComment, out skipFormatting, out followsComment);

						if (!skipFormatting && !line.TrimStart().StartsWith("//") && !line.TrimStart().StartsWith("#"))
						{
							_g1565._g1605(ref line, out trailingComment);
						}
					}

					if (!skipFormatting)
					{
						StyleOptions.AlignBraces(ref line, lines, lineIndex, false);

						LineBlockUtilities.RemoveCopyWithoutConversionMarker(ref line);

						line = _g1565._g1595(line);

						StyleOptions.ApplySpacing(ref line);
					}
				}

				if (output.Length == 0 || startsFresh)
				{
					output.Append(line);
				}
				else
				{
					output.Append(_g1303._g1308 + line);
				}

				StyleOptions.ApplyBraceStyle(ref line, lines, output, lineIndex);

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

		if (_g64._g70)
		{
			File.Delete(debugLogPath);
		}

		return output.ToString();
	}

	private static void AddUtilImport(StringBuilder imports)
	{
		string importLine = "import java.util.*;";

		if (_g1303._g1358(imports.ToString(), importLine, 0, false, true) == -1)
		{
			if (imports.Length == 0)
			{
				imports.Append(importLine);
			}
			else
			{
				imports.Append(_g1303._g1308 + importLine);
			}
		}
	}

	private static void AddIoImport(StringBuilder imports)
	{
		string importLine = "import java.io.*;";

		if (_g1303._g1358(imports.ToString(), importLine, 0, false, true) == -1)
		{
			if (imports.Length == 0)
			{
				imports.Append(importLine);
			}
			else
			{
				imports.Append(_g1303._g1308 + importLine);
			}
		}
	}

	private static void AddSwingImport(StringBuilder imports)
	{
		string importLine = "import javax.swing.*;";

		if (_g1303._g1358(imports.ToString(), importLine, 0, false, true) == -1)
		{
			if (imports.Length == 0)
			{
				imports.Append(importLine);
			}
			else
			{
				imports.Append(_g1303._g1308 + importLine);
			}
		}
	}

	internal static string _g1737(string code)
	{
		bool extraFlag;
		return _g1738(code, true, false, "", "", out extraFlag);
	}

	internal static string _g1738(string code, bool isCompleteFile, bool isPartialCode, string codeName, string codeValue, out bool extraFlag)
	{
		int unusedCount;

		bool preprocessorFlag = false;

		string converted = _g80._g103(code, out unusedCount, isCompleteFile, isPartialCode, codeName, codeValue, out extraFlag, ref preprocessorFlag);

		if (converted.Length > 0)
		{
			converted = _g80._g104(converted, isCompleteFile);

			bool startsInMethod;
			if (isCompleteFile)
			{
				startsInMethod = _g181._g243(converted);
			}
			else
			{
				startsInMethod = false;
			}

			Dictionary<string, string> typeReplacements = new Dictionary<string, string>();
			List<_g1043> typeInfos = new List<_g1043>();
			List<string> lines = new List<string>();

			lines.AddRange(_g1303._g1313(converted));

			_g340._g376(lines, LookupCategory.Types, startsInMethod, typeInfos, preprocessorFlag, typeReplacements, codeName);

			lines = new List<string>();
			lines.AddRange(_g1303._g1313(converted));

			_g340._g376(lines, LookupCategory.Members, startsInMethod, typeInfos, preprocessorFlag, typeReplacements, codeName);

			lines = new List<string>();
			lines.AddRange(_g1303._g1313(converted));

			_g340._g376(lines, LookupCategory.BaseClassMembers, startsInMethod, typeInfos, preprocessorFlag, typeReplacements, codeName);

			_g1709 helperUsage = new _g1709();

			converted = _g1733(converted, false, startsInMethod, preprocessorFlag, typeInfos, typeReplacements, codeName, true, helperUsage);

			converted = _g1735(converted, isCompleteFile);

			if (!isCompleteFile)
			{
				orphanMethods.Clear();
			}

			string formatted = _g1736(converted);
			return formatted.TrimStart('\n', '\r').TrimEnd();
		}
		else
		{
			return "";
		}
	}

	private static void ConvertMethodHeader(ref string line, _g1988 state, bool appendHelpers, ref LineCategory kind, bool wrapGlobals, ref StringBuilder output, StringBuilder globalsOutput, StringBuilder mainOutput, List<string> lines, ref int lineIndex, ref int insertIndex, bool isMethodStart, string attributeText, bool isFunctionPointer, Dictionary<string, string> typeReplacements, ref string declaredType, List<string> loadedLibraries, List<string> refParameters, _g1709 helperUsage, List<_g1043> typeInfos, out bool handled, out bool emitLine, List<string> methodLocals, List<string> insertedLines)
	{
		handled = false;
		emitLine = false;

		_g111._g151(ref line, ref kind, lines, lineIndex);
		bool isOrphan;
		_g1055._g1129(kind, line, state._g1989.Count, appendHelpers, out isOrphan);
		if (wrapGlobals && state._g1989.Count == 0 && !state._g1996 && !isOrphan)
		{
			output = globalsOutput;
			EnsureGlobalsClass(globalsOutput);
		}
		else if (isOrphan)
		{
			output = mainOutput;
		}

		string className = state._g2016;

		_g1055._g1111(ref line, ref kind, true, lines, ref lineIndex, output, ref insertIndex, isMethodStart, className, state._g1996, state._g1992, attributeText, state._g1989, state._g1989.Count, ref state._g1995, isFunctionPointer, typeReplacements, state._g2000, state._g2006, ref state._g2001, ref state._g2002, out bool alreadyHandled, out bool alreadyInserted, out state._g2003, out bool isInline, out bool isPrototype, out bool skipOverride, out bool isTemplateMember, out bool implementationMissing, out bool isForward, null, null, out state._g2009, insertedLines);

		if (insertedLines.Count > 0)
		{
			return;
		}

		if (alreadyHandled)
		{
			handled = true;
			return;
		}

		if (!isPrototype && !isFunctionPointer && !isForward && kind != LineCategory.Property2005 && kind != LineCategory.ConvertibleIndexer2005)
		{
			state._g1995 = true;
			state._g1991.Push(new _g1715(BlockType.MethodBlock));
		}

		if (alreadyInserted)
		{
			if (implementationMissing)
			{
				if (appendHelpers)
				{
					WarningHelper.AddWarning(CommentKind.ToDo, _g1055._g1117);
					line = _g1565._g1596(line);
				}
				else
				{
					line = _g1565._g1596(line) + "Quillon Method Implementation Not Found" + _g1182._g1213 + "-" + state._g2003;
				}
				emitLine = true;
			}
			return;
		}

		List<string> defaultOverloads = new List<string>();

		bool isStatic = _g1303._g1358(line, _g1739._g1797, 0) > -1;

		state._g2005 = isStatic;

		_g1666._g1670(ref line, lines, ref lineIndex, ref insertIndex, output, state._g2003, isInline, out state._g1998, defaultOverloads, className, state._g2019, isPrototype, isStatic, state._g2007, out state._g2004, out bool returnsFunctionPointer, isTemplateMember, refParameters, false, kind, state._g2000);

		if (refParameters.Count > 0)
		{
			helperUsage._g1713 = true;
		}

		if (isTemplateMember && state._g1989.Count > 0 && state._g1989.Peek()._g1728 && !state._g1989.Peek()._g1729)
		{
			_g807._g859(output, line, state._g2016);
			state._g1989.Peek()._g1729 = true;
		}

		if (isStatic)
		{
			if (isTemplateMember && !isPrototype)
			{
				line = _g1303._g1319(line) + ((output == globalsOutput) ? _g1565._g1593 : "") + _g1739._g1797;
				WarningHelper.AppendPendingWarnings(output);
				output.Append(_g1303._g1308 + line);
				handled = true;
				return;
			}
		}

		if (implementationMissing)
		{
			if (appendHelpers)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, _g1055._g1117);
				line = _g1565._g1596(line);
			}
			else
			{
				line = _g1565._g1596(line) + "Quillon Method Implementation Not Found" + _g1182._g1213 + "-" + state._g2003;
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

		if (state._g2007.Length > 0)
		{
			state._g2007 = "";
		}

		bool isOperatorOverload = false;

		if (_g1303._g1315(line.Trim(), _g1739._g1810, false, true))
		{
			if (isPrototype)
			{
				_g1303._g1349(ref line, _g1739._g1810 + " ", "", false);
			}
		}

		if (isPrototype)
		{
			if (line.Trim().Replace(" ", "").EndsWith("=0;"))
			{
				_g1055._g1085(ref line);

				if (!state._g1996)
				{
					line = _g1303._g1319(line) + _g1739._g1740 + " " + line.Trim();
				}
			}
			else if (_g1303._g1358(line, _g1739._g1740, 0) > -1)
			{
				_g1303._g1347(ref line, _g1739._g1740, "", false);

				//be sure the ; stays at the end of the method declaration
				_g1303._g1347(ref line, " ;", ";", false);

				if (!state._g1996)
				{
					line = _g1303._g1319(line) + _g1739._g1740 + " " + line.Trim();
				}
			}
		}

		if (isPrototype && !state._g1996 && _g181._g209(line))
		{
			_g1303._g1347(ref line, "__" + _g1739._g1788 + " ", "", false);

			_g111._g113(ref line, state._g2000, state._g1993, state._g1994);
			return;
		}

		if (kind == LineCategory.Property2003)
		{
			_g1303._g1347(ref line, "__" + _g1739._g1788 + " ", "", false);
		}
		else if (kind == LineCategory.NonConvertibleIndexer2005)
		{
			_g1666._g1674(ref line, state._g2003, lines, lineIndex, state._g2001, state._g2002, isPrototype);
		}
		else
		{
			if (kind == LineCategory.Property2005 || kind == LineCategory.ConvertibleIndexer2005)
			{
				if (isPrototype)
				{
					_g1666._g1672(ref line, state._g2003, lines, lineIndex, state._g1996, (kind == LineCategory.ConvertibleIndexer2005), state._g2000, state._g1993, state._g1994);
					emitLine = true;
					return;
				}
				_g1666._g1673(line, state._g2003, lines, lineIndex, state._g2001, state._g2002, (kind == LineCategory.ConvertibleIndexer2005), state._g2000, state._g1993, state._g1994);

				lines[lineIndex] = "ignore";
				handled = true;
				return;
			}

			if (_g181._g200(line))
			{
				isOperatorOverload = true;

				bool returnsReference = WarningHelper.StatementQuote.Trim().Replace(" ", "").Contains("&operator");

				_g1666._g1671(ref line, returnsReference);
			}
		}

		if (!isOperatorOverload)
		{
			bool isOperatorName = _g1303._g1315(state._g2003, _g1739._g1785, false, true);
			string operatorReplacement = _g1055._g1097(state._g2003);
			if (isOperatorName || operatorReplacement.Length > 0)
			{
				if (state._g2003 == _g1739._g1785 + " =")
				{
					WarningHelper.AddWarning(CommentKind.Note, "This '" + _g1055._g1072 + "' method was converted from the original C++ copy assignment operator:");

					WarningHelper.AddStatementQuote();

					_g1303._g1347(ref line, _g1739._g1785 + " =", _g1055._g1072, false, false, true);
					state._g2003 = _g1055._g1072;
				}
				else
				{
					if (operatorReplacement.Length > 0 || _g807._g823(line) == OperatorMapping.OpNotConverted)
					{
						WarningHelper.AddWarning(CommentKind.ToDo, "The following operator cannot be converted to Java:");
					}
					else
					{
						_g807._g828(ref line);

						_g111._g113(ref line, state._g2000, state._g1993, state._g1994);
					}

					emitLine = true;
					return;
				}
			}
		}

		if (isOrphan)
		{
			declaredType = declaredType + "Quillon Orphaned Method Implementation" + state._g2003;
		}

		if (!isFunctionPointer && !isPrototype && !isForward)
		{
			_g1655._g1661(lines, lineIndex, output, (isStatic || ((output == globalsOutput) && !isOrphan)), typeInfos, typeReplacements, methodLocals, state._g2003);
		}

		bool hasVirtual = _g1303._g1360(line, _g1739._g1810, 0, false, true) > -1;

		bool hasOverride = _g1303._g1360(line, _g1739._g1786, 0, false, true) > -1;

		bool hasFinal = _g1303._g1360(line, _g1739._g1765, 0, false, true) > -1;

		if (hasVirtual)
		{
			if (hasFinal)
			{
				_g1303._g1349(ref line, _g1739._g1810 + " ", "", false, false, true);
			}
			else if (hasOverride)
			{
				_g1303._g1349(ref line, _g1739._g1810 + " ", "", false, false, true);
			}
		}

		if (!_g868._g877 && !isStatic && !isTemplateMember && !isPrototype && !hasVirtual && !hasOverride && !hasFinal && state._g2000 != "private" && !state._g1997)
		{
			if (state._g2000.Length != 0 || state._g1994)
			{
				string accessModifier = _g1689._g1704(line);

				if (accessModifier.Length > 0)
				{
					if (accessModifier != "private")
					{
						_g1303._g1349(ref line, accessModifier, accessModifier + " " + _g1739._g1765, false, false, true);
					}
				}
				else
				{
					line = _g1303._g1319(line) + _g1739._g1765 + " " + line.TrimStart();
				}
			}
		}

		if (!isPrototype && !isFunctionPointer && kind == LineCategory.MethodHeader && !hasOverride && !skipOverride)
		{
			bool isHidden;
			bool isBaseVirtual;
			bool isBaseFinal;

			if (_g340._g361(state._g2003, state._g2016, out isHidden, out isBaseVirtual, out isBaseFinal) && !isHidden && !isBaseFinal)
			{
				if (hasVirtual || isBaseVirtual)
				{
					line = _g1303._g1319(line) + _g1739._g1786 + " " + line.TrimStart();
				}
			}
		}

		if (!state._g1996 || isStatic)
		{
			if (state._g1996)
			{
				if (isStatic)
				{
					WarningHelper.AddWarning(CommentKind.ToDo, "Java does not allow static methods within interfaces.");
				}
			}

			if (!isStatic && output == globalsOutput && !isOrphan)
			{
				string accessModifier = _g1689._g1704(line);
				if (accessModifier.Length > 0)
				{
					_g1303._g1349(ref line, accessModifier, accessModifier + " " + _g1739._g1797, false, false, true);
				}
				else
				{
					line = _g1303._g1319(line) + _g1739._g1797 + " " + line.TrimStart();
				}
			}

			if (!isForward)
			{
				if (isOrphan)
				{
					_g111._g113(ref line, _g1739._g1790, state._g1993, state._g1994);
				}
				else if (output == globalsOutput)
				{
					if (isStatic)
					{
						_g111._g113(ref line, _g1739._g1777, state._g1993, state._g1994);
					}
					else
					{
						_g111._g113(ref line, _g1739._g1790, state._g1993, state._g1994);
					}
				}
				else
				{
					_g111._g113(ref line, state._g2000, state._g1993, state._g1994);
				}
			}
		}

		if (kind == LineCategory.APIDeclaration)
		{
			int dllImportPosition = attributeText.IndexOf("DllImport");

			if (dllImportPosition > -1)
			{
				int argumentPosition = attributeText.IndexOf("(", dllImportPosition);

				if (argumentPosition > -1)
				{
					char firstChar = _g1303._g1386(attributeText, argumentPosition + 1);

					if (firstChar.ToString() == "\"" || firstChar == '<')
					{
						WarningHelper.AppendPendingWarnings(output);

						output.Append(_g1303._g1308 + line);

						string libraryName;

						if (firstChar == '<')
						{
							int anglePosition = attributeText.IndexOf("<");

							libraryName = "<" + _g1303._g1399(attributeText, anglePosition, BracketType.Angle) + ">";
						}
						else
						{
							int quotePosition = attributeText.IndexOf("\"", argumentPosition);

							libraryName = _g1303._g1342(attributeText.Substring(quotePosition));
						}

						if (!loadedLibraries.Contains(libraryName))
						{
							loadedLibraries.Add(libraryName);

							string indent = _g1303._g1319(line);

							output.Append(_g1303._g1308 + indent + _g1739._g1797);
							output.Append(_g1303._g1308 + indent + "{");
							output.Append(_g1303._g1308 + indent + _g1565._g1593 + "System.loadLibrary(" + libraryName + ");");
							output.Append(_g1303._g1308 + indent + "}");
						}

						handled = true;
						return;
					}
				}
			}
		}

		if (defaultOverloads.Count > 0)
		{
			WarningHelper.AddWarning(CommentKind.Note, "Java does not allow default values for parameters. Overloaded methods are inserted above.");

			WarningHelper.AddStatementQuote();

			_g111._g149(state._g2003, line, defaultOverloads, output, isTemplateMember, _g1303._g1360(line, _g1739._g1811, 0, false, true) == -1, state._g1989, state._g2006, "");
		}

		if (state._g1995)
		{
			_g807._g832(ref line, lines, lineIndex, LineBlockUtilities.FindBlockEnd(lines, lineIndex));
		}
	}

	private static void ConvertPreprocessorLine(ref string line, ref _g1988 state, List<string> lines, int lineIndex, Stack<_g1988> conditionalStates, List<string> preprocessorLines, out bool handled)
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

			if (Settings.ExpandMacros)
			{
				int definePosition = line.IndexOf("#define ");
				string definition = line.Substring(definePosition + "#define ".Length).Trim();
				string macroName = _g1303._g1391(definition);
				if (_g80._g99.Contains(macroName))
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

			if (!_g1684._g1685 && !directive.StartsWith("#else") && !directive.StartsWith("#elif") && !directive.StartsWith("#endif"))
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no preprocessor in Java:");
			}

			commentOnly = _g807._g840(directive);

			_g1055._g1115(directive, lines, lineIndex, conditionalStates, ref state);
		}

		if (_g1684._g1685)
		{
			if (commentOnly)
			{
				line = _g1303._g1319(line) + "//" + line.TrimStart();
			}
			else
			{
				line = _g1303._g1319(line) + "///" + line.TrimStart();
			}
		}
		else
		{
			line = _g1303._g1319(line) + "///" + line.TrimStart();
		}

		WarningHelper.CopyPendingWarnings(preprocessorLines);
		preprocessorLines.Add(line);

		handled = true;
	}

	private static void ConvertClassHeader(ref string line, _g1988 state, LineCategory kind, List<string> lines, int lineIndex, Dictionary<string, string> typeReplacements, List<string> templateParameters)
	{
		_g1931._g1940();

		if (kind == LineCategory.UnionHeader)
		{
			WarningHelper.AddWarning(CommentKind.ToDo, "Unions are not supported in Java:");
			WarningHelper.AddStatementQuote();
		}

		string typeKeyword;
		string className;

		_g181._g224(ref line, lines, lineIndex, kind, typeReplacements, ref state._g1994, ref state._g1993, out typeKeyword, out className, out _, out _);

		_g111._g118(ref line, className, typeKeyword, (_g807._g848(line)), state._g1989.Count, state._g2000, state._g1993, state._g1994);

		List<string> baseTypes = new List<string>();

		if (kind == LineCategory.ClassHeader || kind == LineCategory.StructureHeader)
		{
			_g1055._g1140(ref line, (kind == LineCategory.StructureHeader), baseTypes, out _);

			if (baseTypes.Count > 0)
			{
				_g1182._g1190 = baseTypes[0];
			}
		}

		bool isValueType = false;

		if (_g1303._g1358(line, _g1739._g1809 + " " + typeKeyword, 0) > -1 || kind == LineCategory.UnionHeader)
		{
			if (kind == LineCategory.UnionHeader)
			{
				_g1303._g1347(ref line, _g1739._g1808, _g1739._g1765 + " " + _g1739._g1748, false, false, true);
			}
			else
			{
				_g1303._g1347(ref line, (_g1739._g1809 + " " + typeKeyword), (_g1739._g1765 + " " + _g1739._g1748), false, false, true);

				WarningHelper.AddWarning(CommentKind.Warning, "Java does not allow user-defined value types. The behavior of this class will differ from the original:");
				WarningHelper.AddStatementQuote();
				isValueType = true;
			}

			state._g1997 = true;

			if (className.Length == 0)
			{
				className = "AnonymousStruct";

				_g1037._g1038++;

				if (_g1037._g1038 > 1)
				{
					className += _g1037._g1038.ToString();
				}

				WarningHelper.AddWarning(CommentKind.Note, "Classes must be named in Java, so the following class has been named " + className + ":");
				_g1303._g1347(ref line, (_g1739._g1765 + " " + _g1739._g1748), (_g1739._g1765 + " " + _g1739._g1748 + " " + className), false);

				_g111._g157(ref line);
			}
		}
		else
		{
			if (_g1303._g1358(line, _g1739._g1791 + " " + typeKeyword, 0) > -1)
			{
				_g1303._g1347(ref line, (_g1739._g1791 + " " + typeKeyword), typeKeyword, false);
			}

			if (className.Length == 0)
			{
				className = "AnonymousClass";

				_g1037._g1039++;

				if (_g1037._g1039 > 1)
				{
					className += _g1037._g1039.ToString();
				}

				WarningHelper.AddWarning(CommentKind.Note, "Classes must be named in Java, so the following class has been named " + className + ":");
				_g1303._g1347(ref line, typeKeyword, (typeKeyword + " " + className), false);

				_g111._g157(ref line);
			}

			_g1303._g1349(ref line, _g1739._g1798, _g1739._g1748, false);
		}

		if (_g1303._g1358(line, " " + _g1739._g1740, 0) > -1)
		{
			_g1303._g1347(ref line, " " + _g1739._g1740, "", false);
			int classPosition = _g1303._g1360(line, _g1739._g1748, 0);
			line = line.Insert(classPosition, _g1739._g1740 + " ");
		}

		if (_g1303._g1358(line, " " + _g1739._g1795, 0) > -1)
		{
			_g1303._g1347(ref line, " " + _g1739._g1795, "", false);

			int classPosition = _g1303._g1360(line, _g1739._g1748, 0);

			line = line.Insert(classPosition, _g1739._g1765 + " ");

			state._g1997 = true;
		}

		_g1303._g1349(ref line, (_g1739._g1740 + " " + _g1739._g1765), _g1739._g1765, false, false, true);

		if (kind == LineCategory.ClassHeader)
		{
			state._g2000 = _g1739._g1787;
		}
		else
		{
			state._g2000 = _g1739._g1790;
		}

		state._g1990.Push(state._g2000);

		bool isInterface = false;

		if (_g1303._g1360(line, _g1739._g1740, 0, false, true) > -1 && _g340._g363(className) && baseTypes.Count == 0)
		{
			if (state._g1993 || state._g1994)
			{
				_g1303._g1349(ref line, _g1739._g1740 + " ", "", false, false, true);
				_g1303._g1349(ref line, _g1739._g1748, _g1739._g1776, false, false, true);

				state._g1993 = false;
				state._g1994 = false;

				isInterface = true;
				state._g1996 = true;
			}
		}

		if (isInterface)
		{
			state._g1991.Push(new _g1715(BlockType.InterfaceBlock, className));
		}
		else
		{
			state._g1991.Push(new _g1715(BlockType.ClassBlock, className));
		}

		int interfaceCount = 0;
		if (baseTypes.Count > 0)
		{
			int baseClassCount = 0;
			foreach (string baseType in baseTypes)
			{
				if (interfaceCount > 0 || _g181._g244(baseType) || _g340._g359(baseType))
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

		if (state._g2007.Length == 0)
		{
			templatePrefix = "";
		}
		else
		{
			templatePrefix = state._g2007;
			if (baseTypes.Count > 0)
			{
				int extendsPosition = _g1303._g1360(line, _g1739._g1760, 0, false, true);
				if (extendsPosition > -1)
				{
					line = line.Insert(extendsPosition - 1, state._g2007);
				}
				else
				{
					int implementsPosition = _g1303._g1360(line, _g1739._g1773, 0, false, true);
					if (implementsPosition > -1)
					{
						line = line.Insert(implementsPosition - 1, state._g2007);
					}
				}
			}
			else
			{
				line = line + state._g2007;
			}

			_g1303._g1369(ref line);

			state._g2007 = "";
		}

		if (state._g1989.Count > 0 && _g1303._g1360(line, _g1739._g1797, 0, false, true) == -1)
		{
			_g1303._g1349(ref line, _g1739._g1748, _g1739._g1797 + " " + _g1739._g1748, false, false, true);
		}

		if (!isInterface)
		{
			state._g1989.Push(new _g1723(className, baseTypes, templatePrefix, isValueType));
		}

		_g1182._g1200(className, templateParameters);

		if (_g340._g372(_g1182._g1213))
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
				string memberIndent = _g1303._g1319(line) + _g1565._g1593;
				lines.Insert(braceLine + 1, memberIndent + "public int compareTo(" + className + " otherInstance)");
				lines.Insert(braceLine + 2, memberIndent + "{");
				lines.Insert(braceLine + 3, memberIndent + _g1565._g1593 + "if (lessThan(otherInstance))");
				lines.Insert(braceLine + 4, memberIndent + _g1565._g1593 + "{");
				lines.Insert(braceLine + 5, memberIndent + _g1565._g1593 + _g1565._g1593 + "return -1;");
				lines.Insert(braceLine + 6, memberIndent + _g1565._g1593 + "}");
				lines.Insert(braceLine + 7, memberIndent + _g1565._g1593 + "else if (otherInstance.lessThan(this))");
				lines.Insert(braceLine + 8, memberIndent + _g1565._g1593 + "{");
				lines.Insert(braceLine + 9, memberIndent + _g1565._g1593 + _g1565._g1593 + "return 1;");
				lines.Insert(braceLine + 10, memberIndent + _g1565._g1593 + "}");
				lines.Insert(braceLine + 11, "");
				lines.Insert(braceLine + 12, memberIndent + _g1565._g1593 + "return 0;");
				lines.Insert(braceLine + 13, memberIndent + "}");
				lines.Insert(braceLine + 14, "");
			}
		}

		if (baseTypes.Count == 0 && _g340._g355(_g1182._g1213))
		{
			line = line + " " + _g1739._g1760 + " RuntimeException";
		}
	}

	private static void ConvertInterfaceHeader(ref string line, _g1988 state, List<string> lines, int lineIndex, Dictionary<string, string> typeReplacements, List<string> templateParameters)
	{
		state._g1996 = true;

		_g1249._g1265(ref line, lines, lineIndex, _g1739._g1776, typeReplacements);

		if (state._g1989.Count == 0)
		{
			if (!_g807._g848(line))
			{
				line = _g1303._g1319(line) + _g1739._g1790 + " " + line.Trim();
			}
		}
		else
		{
			_g111._g113(ref line, state._g2000, state._g1993, state._g1994);
		}

		_g1303._g1347(ref line, _g1739._g1776 + " " + _g1739._g1748, _g1739._g1776, false);

		_g1303._g1347(ref line, _g1739._g1776 + " " + _g1739._g1798, _g1739._g1776, false);

		string interfaceName = _g181._g203(line);

		if (interfaceName.Length == 0)
		{
			interfaceName = "AnonymousInterface";

			_g1037._g1040++;
			if (_g1037._g1040 > 1)
			{
				interfaceName += _g1037._g1040.ToString();
			}

			WarningHelper.AddWarning(CommentKind.Note, "Interfaces must be named in Java, so the following interface has been named " + interfaceName + ":");
			_g1303._g1347(ref line, _g1739._g1776, _g1739._g1776 + " " + interfaceName, false);
		}

		state._g2000 = _g1739._g1790;

		state._g1990.Push(state._g2000);

		List<string> baseTypes = new List<string>();

		_g1055._g1140(ref line, false, baseTypes, out _);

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

		state._g1991.Push(new _g1715(BlockType.InterfaceBlock, interfaceName));

		_g1182._g1200(interfaceName, templateParameters);

		if (state._g2007.Length > 0)
		{
			int extendsPosition = _g1303._g1360(line, _g1739._g1760, 0, false, true);
			if (extendsPosition > -1)
			{
				line = line.Insert((extendsPosition - 1), state._g2007);
			}
			else
			{
				line = line + state._g2007;
			}

			_g1303._g1369(ref line);

			state._g2007 = "";
		}
	}

	private static void ProcessBlockLine(ref string line, _g1988 state, out bool isBraceLine, out bool handled, bool isNested, ref StringBuilder output, StringBuilder mainOutput, List<string> lines, int lineIndex, ref bool blockMayClose, bool lineFlag, Dictionary<string, int> localCounts, List<string> refParameters, List<string> loadedLibraries, List<List<string>> memberInitializers, List<string> methodLocals)
	{
		handled = false;

		_g1666._g1680(line, out isBraceLine, out bool endsStatement, out bool isTry, out bool isCatchAll, out bool isFinally, out bool isGet, out bool isSet, out bool isElse, out bool isDo, out bool isOpeningBrace, out bool isClosingBrace);

		if (!isBraceLine)
		{
			return;
		}

		if (isOpeningBrace)
		{
			_g1715 openedBlock;
			if (state._g1991.Count > 0)
			{
				openedBlock = state._g1991.Peek();
			}
			else
			{
				openedBlock = new _g1715(BlockType.UnknownBlock);
			}

			if (state._g1991.Count > 0 && openedBlock._g1716 == BlockType.NamespaceBlock)
			{
				openedBlock._g1717 = ParseState.WaitingForClosingBrace;
				handled = true;
				return;
			}

			if (state._g1991.Count > 0)
			{
				if (openedBlock._g1716 == BlockType.ExternBlock || openedBlock._g1716 == BlockType.ExceptBlock)
				{
					openedBlock._g1717 = ParseState.WaitingForClosingBrace;
					return;
				}
			}

			if (state._g1991.Count == 0 || openedBlock._g1717 != ParseState.HeaderState)
			{
				state._g1991.Push(new _g1715(BlockType.UnknownBlock, ParseState.WaitingForClosingBrace));
				return;
			}

			openedBlock._g1717 = ParseState.WaitingForClosingBrace;
			return;
		}

		if (isClosingBrace)
		{
			if (state._g1991.Count > 0)
			{
				if (state._g1991.Peek()._g1716 == BlockType.LambdaBlock)
				{
					if (lineIndex + 1 < lines.Count && (lines[lineIndex + 1].TrimStart().StartsWith(")") || lines[lineIndex + 1].TrimStart().StartsWith("(")))
					{
						line = line + lines[lineIndex + 1].TrimStart();
						lines[lineIndex + 1] = "ignore";
					}
				}
				else if (state._g1991.Peek()._g1716 == BlockType.DoWhileBlock)
				{
					return;
				}

				if (lineFlag)
				{
					state._g1992 = "";
				}
				else
				{
					switch (state._g1991.Peek()._g1716)
					{
						case BlockType.ClassBlock:
						case BlockType.EnumBlock:
						case BlockType.InterfaceBlock:
							state._g1992 = state._g1991.Peek()._g1718;
							break;
						default:
							state._g1992 = "";
							break;
					}
				}

				_g1655._g1662(state._g1991, lines, lineIndex, true, out bool blockClosed, out bool classClosed, out bool interfaceClosed, out bool methodClosed, out bool enumClosed, out bool namespaceClosed);

				if (enumClosed)
				{
					_g807._g831(output, line, state);
					state._g77 = "";
					state._g2011 = false;
					state._g2013 = "";
					state._g2010 = false;
				}
				else
				{
					if (namespaceClosed)
					{
						_g1182._g1206();
						state._g2006 = _g1182._g1210();
						output = mainOutput;
						handled = true;
						return;
					}

					if (methodClosed)
					{
						if (state._g2009)
						{
							mainOutput.Append(_g1303._g1308 + _g1303._g1319(line) + _g1565._g1593 + _g1739._g1815 + ".dispose();");
						}
						ResetMethodState(state, lines, lineIndex, memberInitializers, methodLocals, localCounts, refParameters);
					}
				}

				if (blockClosed)
				{
					if (classClosed || interfaceClosed)
					{
						if (state._g1990.Count > 0)
						{
							state._g1990.Pop();
							if (state._g1990.Count > 0)
							{
								state._g2000 = state._g1990.Peek();
							}
							else
							{
								state._g2000 = "";
							}
						}
					}

					if (interfaceClosed)
					{
						state._g1996 = false;
						_g1182._g1203();
					}
					else if (classClosed)
					{
						_g1655._g342();
						state._g1993 = false;
						state._g1994 = false;
						state._g1997 = false;
						loadedLibraries.Clear();
						_g1182._g1203();

						if (state._g1989.Count > 0)
						{
							if (state._g2018._g1728)
							{
								_g807._g834(state._g2016, output, _g1303._g1319(line));
							}
							_g1931._g1941(state._g1989.Peek()._g319);
							state._g1989.Pop();
						}

						ResetMethodState(state, lines, lineIndex, memberInitializers, methodLocals, localCounts, refParameters);
					}
				}
				else
				{
					if (!isNested)
					{
						WarningHelper.AppendPendingWarnings(output);
					}
					_g1931._g444(state._g1991.Count + 1);
					handled = true;
					return;
				}
			}

			_g1931._g444(state._g1991.Count + 1);
			return;
		}

		if (state._g1991.Count > 0)
		{
			_g1715 currentBlock = state._g1991.Peek();
			if (currentBlock._g1717 == ParseState.HeaderState)
			{
				currentBlock._g1717 = ParseState.WaitingForStatement;
			}

			if (endsStatement && currentBlock._g1717 == ParseState.WaitingForStatement)
			{
				blockMayClose = true;
			}
		}

		if (isElse)
		{
			state._g1995 = true;
			state._g1991.Push(new _g1715(BlockType.ElseBlock));
			return;
		}

		if (isTry)
		{
			state._g1995 = true;
			state._g1991.Push(new _g1715(BlockType.TryBlock));
			return;
		}

		if (isCatchAll)
		{
			state._g1991.Push(new _g1715(BlockType.CatchBlock));
			line = line + " (java.lang.Exception e)";
			return;
		}

		if (isFinally)
		{
			state._g1991.Push(new _g1715(BlockType.FinallyBlock));
			return;
		}

		if (isGet)
		{
			state._g1995 = true;
			state._g1991.Push(new _g1715(BlockType.GetBlock));
			return;
		}

		if (isSet)
		{
			state._g1995 = true;
			state._g1991.Push(new _g1715(BlockType.SetBlock));
			return;
		}

		if (isDo)
		{
			state._g1995 = true;
			state._g1991.Push(new _g1715(BlockType.DoWhileBlock));
		}
	}

	private static Dictionary<string, List<_g1051>> orphanMethods = new Dictionary<string, List<_g1051>>();
}
