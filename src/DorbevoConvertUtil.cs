/*
 * Static helpers that rewrite C++ (including C++/CLI and older managed syntax) source lines into
 * C#, Java or VB, choosing the output form from SettingsLanguagesAndKeywords.Language. Most
 * methods take a line by ref and edit it in place. Constructs that cannot be converted are
 * reported through WarningHelper.AddWarning, usually paired with AddStatementQuote. Methods that
 * also take the List<string> of file lines move, insert or remove whole lines; several mark
 * consumed lines with the text "ignore" instead of deleting them, so that indexes held by the
 * caller stay valid. ProcessMethodHeader drives the header helpers in a fixed order: it splits
 * combined declarations, pulls out-of-class implementations up to their declarations, converts
 * function pointers, and then moves trailing modifiers and strips calling-convention words. Shared
 * static state is limited to globalMembersClassName, which SetGlobalMembersClassName writes and
 * QualifyMemberReferences reads, and to the genericListConverter delegate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using CPlusPlusToJavaConverter;
using JavaConverter;
using cpptojavaport;
using LangTrans;

internal static class DorbevoConvertUtil
{
	internal const string _g1056 = "index";
	/// <summary>
	/// HandleBlankOrCommentLine swallows a comment line that is exactly the language comment prefix
	/// followed by this text.
	/// </summary>
	internal const string AnonymousNamespaceEndMarker = @"Dorbevo Anonymous Namespace End";
	/// <summary>
	/// ExtractOrphanedMethodImplementation reads the method name after this text, optionally
	/// followed by ':' and an owner prefix.
	/// </summary>
	internal const string OrphanedMethodImplementationMarker = @"Dorbevo Orphaned Method Implementation";
	/// <summary>
	/// InsertPendingImplementation expects "&lt;key&gt;-&lt;name&gt;" after this text. The key is
	/// cut at the first '-', so a key cannot contain a dash, but a name can.
	/// </summary>
	internal const string MethodImplementationNotFoundMarker = @"Dorbevo Method Implementation Not Found";
	internal const string ProcessOnlyStartMarker = @"Dorbevo Process Only Start";
	internal const string ProcessOnlyEndMarker = @"Dorbevo Process Only End";
	internal const string HeaderFileEndMarker = @"Dorbevo Header File End";
	/// <summary>
	/// RegisterForwardDeclaredType strips this text from a forward declaration and registers the
	/// type as legacy and unmanaged.
	/// </summary>
	internal const string Legacy2003Marker = "temp2003";

	/// <summary>
	/// Settings key under which TorbeLio stores, per project, the list of files that
	/// ApplyOmittedFiles removes from the conversion.
	/// </summary>
	private const string FilesToOmitKey = @"files to omit";
	/// <summary>
	/// Replacement headers used when a destructor or '!' finalizer has to become a finalize method
	/// in Java or VB.
	/// </summary>
	private const string JavaFinalizeHeader = "protected void finalize() throws Throwable";
	private const string VbFinalizeHeader = @"Protected Overrides Sub Finalize()";

	/// <summary>
	/// ConvertDynamicLibraryCalls scans for each of these call names. GetLibraryArgument accepts a
	/// single argument for every one of them, and a three-argument call only for LoadLibraryEx.
	/// </summary>
	private static readonly string[] libraryLoadFunctions = new string[]
{@"LoadLibrary", @"LoadLibraryEx", @"AfxLoadLibrary", @"GetModuleHandle"};
	/// <summary>
	/// Applied only to VB implementation lines in MoveImplementationToDeclaration; when it is null
	/// that step is skipped.
	/// </summary>
	private static ConvertGenericListMethod genericListConverter = SettingsLanguagesAndKeywords.ConvertGenericListOnTokenDelegate;

	internal const string LegacyParamArrayName = "LegacyParamArray";

	private const string DefineConstantsName = "DefineConstants";
	private const string GlobalMembersPrefix = "GlobalMembers";
	/// <summary>
	/// Null until SetGlobalMembersClassName runs. QualifyMemberReferences uses it as the owner name
	/// when no class name is given.
	/// </summary>
	private static string globalMembersClassName;

	internal static string SByteTypeName => DataTypeHelper.GetTypeKeyword(DataType.SByte);

	/// <summary>
	/// Example: ("Size", 2) gives "Size_ConditionalDefinition2".
	/// </summary>
	internal static string GetConditionalDefinitionName(string name, int index) => name + "_ConditionalDefinition" + index;

	/// <summary>
	/// Removes a noexcept specifier only when it ends the declaration: either it is the last text
	/// on the line, or it (or its parenthesized argument) is followed only by whitespace and ';'.
	/// newEnd is the last index to delete, so the semicolon survives. Example: "void f() noexcept;"
	/// has noexcept at 9..16 and ';' at 17, so newEnd is 16 and the result is "void f() ;".
	/// </summary>
	internal static void RemoveNoexcept(ref string line)
	{
		int idx = line.IndexOf(@"noexcept");
		var bDone = false;
		var newEnd = -1;
		if (idx > -1)
		{
			// noexcept is the final word, so the deletion runs to the end of the string.
			if (idx + @"noexcept".Length == line.Length)
			{
				bDone = true;
				newEnd = line.Length - 1;
			}
			else
			{
				var ch = Constants.GetNextNonWhitespaceChar(line, idx + @"noexcept".Length);
				if (ch == ';')
				{
					bDone = true;
					var semicolon = line.IndexOf(';', idx);
					newEnd = semicolon - 1;
				}
				else if (ch == '(')
				{
					// For noexcept(expr) the matching ')' is located. The specifier is removed
					// only when that ')' ends the line or is followed by ';'. A body brace or
					// other trailing text leaves the line untouched.
					var paren = line.IndexOf('(', idx);
					var closeParen = Constants.GetPositionCloseSymbol(line, paren, BracketType.Round);
					if (closeParen > -1)
					{
						if (closeParen == line.Length - 1)
						{
							bDone = true;
							newEnd = line.Length - 1;
						}
						else if (Constants.GetNextNonWhitespaceChar(line, closeParen + 1) == ';')
						{
							bDone = true;
							var semicolon = line.IndexOf(';', closeParen + 1);
							newEnd = semicolon - 1;
						}
					}
				}
			}
			// When no removable form was found, the line is left as it was and no warning is
			// recorded.
			if (bDone)
			{
				// Deletes from the 'n' through newEnd inclusive; the whitespace before noexcept is
				// kept, which is why the example above still contains " ;".
				line = line.Remove(idx, 1 + newEnd - idx);
				WarningHelper.AddWarning(CommentKind.ToDo, SettingsLanguagesAndKeywords.LanguageName + @" has no equivalent to 'noexcept':");
				WarningHelper.AddStatementQuote();
			}
		}
	}

	/// <summary>
	/// Strips a trailing "=default"/"= default" or "=delete"/"= delete", with or without a final
	/// ';', and puts the ';' back afterwards. Only the delete form adds a warning. Other spacings,
	/// such as "=  default", are not matched. Example: "X() = default;" is cut at its last '=' and
	/// becomes "X();".
	/// </summary>
	internal static void RemoveDefaultOrDeleteSpecifier(ref string line)
	{
		if (line.IndexOf('=') > -1)
		{
			if (line.TrimEnd(';').EndsWith(@"=default") || line.TrimEnd(';').EndsWith(@"= default"))
			{
				var bAddSemicolon = line.EndsWith(";");
				var idx = line.LastIndexOf('=');
				line = line.Substring(0, idx).TrimEnd();
				if (bAddSemicolon)
					line = line + ";";
			}
			else if (line.TrimEnd(';').EndsWith(@"=delete") || line.TrimEnd(';').EndsWith(@"= delete"))
			{
				var bAddSemicolon = line.EndsWith(";");
				var idx = line.LastIndexOf('=');
				line = line.Substring(0, idx).TrimEnd();
				if (bAddSemicolon)
					line = line + ";";
				WarningHelper.AddWarning(CommentKind.ToDo, SettingsLanguagesAndKeywords.LanguageName + @" has no equivalent to ' = delete':");
				WarningHelper.AddStatementQuote();
			}
		}
	}

	/// <summary>
	/// Comments out the lines that follow the directive at lineIndex, up to its matching #endif, or
	/// up to an #elif/#else at the same nesting level. The stopping directive itself is not
	/// commented. Nested #if..#endif pairs, including their own directives, are commented along
	/// with everything else.
	/// </summary>
	internal static void CommentOutConditionalBranch(List<string> lines, int lineIndex)
	{
		var intLevel = 1;
		for (var i = lineIndex + 1; i < lines.Count; i++)
		{
			// Spaces are removed before testing, so "#  if" and "# endif" are recognised as well.
			// Because #ifdef also starts with "#if", it raises the level too.
			var line = lines[i].TrimStart().Replace(" ", "");

			if (line.StartsWith(@"#if", StringComparison.Ordinal))
				intLevel += 1;
			else if (line.StartsWith(@"#endif", StringComparison.Ordinal))
			{
				intLevel -= 1;
				if (intLevel == 0)
					break;
			}
			else if (line.StartsWith(@"#elif", StringComparison.Ordinal) || line.StartsWith(@"#else", StringComparison.Ordinal))
			{
				if (intLevel == 1)
					break;
			}

			// A "//" prefix is prepended to the untouched original text, so indentation moves
			// right by two characters.
			lines[i] = @"//" + lines[i];
		}
	}

	internal static string CopyMethodName => SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode ? "copyFrom" : "CopyFrom";

	internal static string CopyConstructorCallWarning => @"The following line was determined to be a copy constructor call - this should be verified and a copy constructor should be created if it does not yet exist:";

	/// <summary>
	/// Turns "lhs = rhs" between objects of a ClassicType into a copy rather than a reference
	/// assignment. It acts only when rhs has typeName or a type derived from it. The line must
	/// contain '='.
	/// </summary>
	internal static void ConvertAssignmentToCopy(ref string line, TypeCategory typeKind, string typeName, string genericArgs)
	{
		if (typeKind == TypeCategory.ClassicType)
		{
			var eqIdx = line.IndexOf('=');
			// An indexed target such as "arr[i] = x" is left as a plain assignment.
			if (!line.Substring(0, eqIdx).TrimEnd().EndsWith(@"]", StringComparison.Ordinal))
			{
				// The right side is stripped of ';', spaces and a leading dereference '*', so "a =
				// *b;" is treated as copying from b.
				var strOrigParamName = line.Substring(eqIdx + 1).TrimStart().TrimEnd(';', ' ').TrimStart('*', ' ');
				// A right side that already begins with the _g1739._g1817 text followed by a space
				// has already been rewritten, so nothing is done.
				if (strOrigParamName.StartsWith(_g1739._g1817 + @" "))
					return;
				var strType = DataTypeHelper.GetExpressionTypeName(strOrigParamName);
				if (strType == typeName || SymbolTable.InheritsFrom(strType, typeName))
				{
					switch (typeName)
					{
						case @"ClassicVector":
						case @"ClassicMap":
						case @"ClassicStack":
						case @"ClassicQueue":
						case @"ClassicSet":
						case @"ClassicLinkedList":
							// Example: typeName "ClassicVector", genericArgs "<int>" and "v =
							// other;" become "v = " + _g1739._g1817 + "
							// ClassicVector<int>(other);". VB output gets no semicolon.
							line = line.Substring(0, eqIdx).TrimEnd() + @" = " + _g1739._g1817 + @" " + typeName + genericArgs + @"(" + strOrigParamName + @")";
							if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode)
								line = line + ";";
							return;
						default:
							// Any other class becomes "lhs.CopyFrom(rhs)" ("copyFrom" for Java),
							// and a warning asks for that method to be written.
							line = line.Substring(0, eqIdx).TrimEnd() + "." + CopyMethodName + @"(" + strOrigParamName + @")";
							if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode)
								line = line + ";";
							var strWarning = @"The following line was determined to be a copy assignment (rather than a reference assignment) - this should be verified and a '" + CopyMethodName + @"' method should be created if it does not yet exist:";
							WarningHelper.AddWarning(CommentKind.Warning, strWarning);
							WarningHelper.AddStatementQuote();
							break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Removes the '&amp;' in "name[...] = &amp;value". It requires exactly " = &amp;" right after
	/// the closing bracket. Example: "a[i] = &amp;x" has ']' at 3 and '&amp;' at 3 + 4 = 7, giving
	/// "a[i] = x".
	/// </summary>
	internal static void RemoveAddressOfAfterIndexedAssignment(ref string line, string identifier, int start)
	{
		if (Constants.GetNextNonWhitespaceChar(line, start + identifier.Length) == '[')
		{
			var openingBrack = line.IndexOf('[', start);
			var closingBrack = Constants.GetIndexCloseSymbol(line, openingBrack, BracketType.Square);
			if (closingBrack > -1 && closingBrack + 1 < line.Length && line.Substring(closingBrack + 1).StartsWith(" = &", StringComparison.Ordinal))
			{
				line = line.Remove(closingBrack + 4, 1);
			}
		}
	}

	/// <summary>
	/// Removes a unary '*' in front of an indexed identifier, as in "*p[i]". start and end are then
	/// located again from the edited line, because RemoveExtraWhitespace may shift the text by more
	/// than the one removed character.
	/// </summary>
	internal static void RemoveDereferenceBeforeIndexer(ref string line, string identifier, ref int start, ref int end)
	{
		if (Constants.GetNextNonWhitespaceChar(line, start + identifier.Length) == '[' && start - 1 > -1 && Constants.GetPreviousNonWhitespaceChar(line, start - 1) == '*')
		{
			// This is the nearest '*' at or before the identifier. IsUnaryOperatorPosition rejects
			// it when it is a multiplication such as "a * p[i]".
			var starPos = line.LastIndexOf('*', start);
			if (IsUnaryOperatorPosition(line, starPos))
			{
				line = line.Remove(starPos, 1);

				Constants.RemoveExtraWhitespace(ref line);

				// When end now lies past the shortened line, the last occurrence in the whole line
				// is used; otherwise the search runs backward from the old end.
				if (end >= line.Length)
					start = line.LastIndexOf(identifier);
				else
					start = line.LastIndexOf(identifier, end);

				end = start + identifier.Length;
			}
		}
	}

	/// <summary>
	/// True only when the whole line, with all spaces removed, is one access label followed by ':'.
	/// RemoveAccessSpecifierLabel, by contrast, also accepts a label with more code after it.
	/// accessSpecifier is "" on failure.
	/// </summary>
	internal static bool IsAccessSpecifierLine(string line, out string accessSpecifier)
	{
		var strWS = line.Trim().Replace(" ", "");
		// VB compares against capitalized forms of the tokens and the literal "Friend:"/"Protected
		// Friend:" labels.
		if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
		{
			if (strWS == Constants.CapitalizeWords(_g1739._g1790) + @":")
			{
				accessSpecifier = Constants.CapitalizeWords(_g1739._g1790);
				return true;
			}

			if (strWS == Constants.CapitalizeWords(_g1739._g1787) + @":")
			{
				accessSpecifier = Constants.CapitalizeWords(_g1739._g1787);
				return true;
			}

			if (strWS == @"Friend:")
			{
				accessSpecifier = @"Friend";
				return true;
			}

			if (strWS == Constants.CapitalizeWords(_g1739._g1789) + @":")
			{
				accessSpecifier = Constants.CapitalizeWords(_g1739._g1789);
				return true;
			}

			if (strWS == @"Protected Friend:")
			{
				accessSpecifier = @"Protected Friend";
				return true;
			}
			
			accessSpecifier = "";
			return false;
		}

		if (strWS == _g1739._g1790 + @":")
		{
			accessSpecifier = _g1739._g1790;
			return true;
		}

		if (strWS == _g1739._g1787 + @":")
		{
			accessSpecifier = _g1739._g1787;
			return true;
		}

		if (strWS == _g1739._g1777 + @":")
		{
			accessSpecifier = _g1739._g1777;
			return true;
		}

		if (strWS == _g1739._g1789 + @":")
		{
			accessSpecifier = _g1739._g1789;
			return true;
		}

		// The combined label is compared without the space, but it is returned with a space
		// between its two tokens.
		if (strWS == _g1739._g1789 + _g1739._g1777 + @":")
		{
			accessSpecifier = _g1739._g1789 + " " + _g1739._g1777;
			return true;
		}
		
		accessSpecifier = "";
		return false;
	}

	/// <summary>
	/// When the trimmed line starts with one of four tokens (_g1739._g1757, _g1748, _g1798 or
	/// _g1808), optionally preceded by _g1739._g1749 or _g1739._g1797, that token is deleted. The
	/// tokens are tried in this order and only the first match is removed.
	/// </summary>
	internal static void RemoveTypeKeywordPrefix(ref string line)
	{
		if (Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1757 + @" ", false, true) || Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1749 + @" " + _g1739._g1757 + @" ", false, true) || Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1797 + @" " + _g1739._g1757 + @" ", false, true))
			Constants.ReplaceVariant(ref line, _g1739._g1757 + @" ", "", false, false, true);
		else if (Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1748 + @" ", false, true) || Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1749 + @" " + _g1739._g1748 + @" ", false, true) || Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1797 + @" " + _g1739._g1748 + @" ", false, true))
			Constants.ReplaceVariant(ref line, _g1739._g1748 + @" ", "", false, false, true);
		else if (Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1798 + @" ", false, true) || Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1749 + @" " + _g1739._g1798 + @" ", false, true) || Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1797 + @" " + _g1739._g1798 + @" ", false, true))
			Constants.ReplaceVariant(ref line, _g1739._g1798 + @" ", "", false, false, true);
		else if (Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1808 + @" ", false, true) || Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1749 + @" " + _g1739._g1808 + @" ", false, true) || Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1797 + @" " + _g1739._g1808 + @" ", false, true))
			Constants.ReplaceVariant(ref line, _g1739._g1808 + @" ", "", false, false, true);

		// Runs on every line regardless of the checks above: the _g1739._g1763 token between
		// spaces collapses to a single space.
		Constants.ReplaceVariant(ref line, @" " + _g1739._g1763 + @" ", @" ", false, false, true);
	}

	/// <summary>
	/// Searches the lines after lineIndex for an out-of-class definition "Type Class::member" of a
	/// member declared inside the class. It returns any "= value" text in initializer and deletes
	/// the defining line. Only the first definition followed by ';', '[' or '=' is taken. Example:
	/// "int Cls::m = 5;" gives initializer " = 5;", and the line is removed.
	/// </summary>
	private static void ExtractOutOfClassInitializer(List<string> lines, int lineIndex, string className, string memberName, string memberType, string pointerSuffix, bool isConst, out string initializer)
	{
		initializer = @"";
		string strMarker;
		// For pointer members the marker has no spaces ("constint*Cls::m") and is compared against
		// the line with its spaces removed. Otherwise the marker is "const int Cls::m" with single
		// spaces, compared as written.
		if (pointerSuffix.Length > 0)
			strMarker = (isConst ? "const" : "") + memberType + pointerSuffix + className + @"::" + memberName;
		else
			strMarker = (isConst ? @"const " : "") + memberType + @" " + className + @"::" + memberName;
		for (var i = lineIndex + 1; i < lines.Count; i++)
		{
			var strLine = lines[i];
			// Trailing comments are split off before matching, so they do not block a match; the
			// removed line's comment is lost with it.
			DorbevoCommonForConvertCPlusToJava.ExtractComment(ref strLine, out var strComments);
			if (strLine.TrimStart().StartsWith(strMarker, StringComparison.Ordinal) || pointerSuffix.Length > 0 && strLine.TrimStart().Replace(" ", "").StartsWith(strMarker, StringComparison.Ordinal))
			{
				var strNormalizationTest = strLine.Trim();
				int intStart;
				if (pointerSuffix.Length > 0)
					intStart = strNormalizationTest.IndexOf(className + "::" + memberName, StringComparison.Ordinal) + className.Length + "::".Length + memberName.Length;
				else
					intStart = strMarker.Length;
				// The position after "Class::member" is computed separately for the pointer form,
				// because there the marker length does not match the spaced source text.
				var chCont = Constants.GetNextNonWhitespaceChar(strNormalizationTest, intStart);
				switch (chCont)
				{
					case ';':
					case '[':
					case '=':
						break;
					default:
						continue;
				}

				// initializer keeps the '=' and the trailing ';'. PrepareFieldDeclaration appends
				// it after trimming the declaration's own ';'.
				if (chCont == '=')
					initializer = strNormalizationTest.Substring(intStart);
				else if (chCont == '[')
				{
					// An array definition "int Cls::a[3] = {...};" yields only the text from after
					// the closing ']'. Without '=', the initializer stays empty.
					var bracket1 = strNormalizationTest.IndexOf('[', intStart);
					var bracket2 = Constants.GetIndexCloseSymbol(strNormalizationTest, bracket1, BracketType.Square);
					if (bracket2 > -1 && Constants.GetNextNonWhitespaceChar(strNormalizationTest, bracket2 + 1) == '=')
						initializer = strNormalizationTest.Substring(bracket2 + 1);
				}
				// The definition line is removed even when it carried no initializer, because a
				// bare "int Cls::m;" has no use once the field is declared in the class.
				lines.RemoveAt(i);
				return;
			}
		}
	}

	/// <summary>
	/// Strips '&amp;' from call arguments and records which argument positions of which callee took
	/// an address. Example: "f(&amp;a, b, &amp;c)" becomes "f(a, b, c)" and adds positions 0 and 2
	/// under "f". The scan restarts just after each '(' in the rewritten line, so nested calls
	/// inside the arguments are handled as well.
	/// </summary>
	internal static void RemoveAddressOfArguments(ref string line, Dictionary<string, List<int>> referenceArgs)
	{
		var start = -1;
		while ((start = Constants.IndexOfVariant(line, '(', start + 1, false)) > -1)
		{
			var args = Constants.GetChildOrParentString(line, start, BracketType.Round).Trim();

			// Lists without any '&' are skipped entirely, which keeps their original spacing.
			if (args.Length != 0 && args.IndexOf('&') != -1)
			{
				var arrParams = Constants.SplitIgnoringNested(args, ',');
				string strNewArgs = "";

				for (var i = 0; i < arrParams.Length; i++)
				{
					if (i > 0)
						strNewArgs += ", ";

					if (arrParams[i].TrimStart().StartsWith("&", StringComparison.Ordinal))
					{
						// In VB an argument such as &H1F is a hex literal rather than an
						// address-of, so it is copied unchanged.
						if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode || ConvertLiteral.IsHexNumber(arrParams[i].Trim()) == false)
						{
							var idx = -1;

							// Locates the callee name to the left of '('. A VB "(Of T)" group
							// before the argument list, or a '<...>' generic list in the other
							// languages, is stepped over first.
							if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && Constants.GetPreviousNonWhitespaceChar(line, start - 1) == ')')
							{
								var openingParen = line.LastIndexOf(')', start);
								var closingParen = Constants.GetPositionOpenSymbol(line, openingParen, BracketType.Round);
								if (closingParen > -1)
									idx = closingParen - 1;
							}
							else if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode && Constants.GetPreviousNonWhitespaceChar(line, start - 1) == '>')
							{
								var openingAngle = line.LastIndexOf('>', start);
								var closingAngle = Constants.GetPositionOpenSymbol(line, openingAngle, BracketType.Angle);
								if (closingAngle > -1)
									idx = closingAngle - 1;
							}
							else
								idx = start - 1;

							// When no name can be found, the '&' is still removed; only the record
							// is skipped.
							if (idx > -1)
							{
								var objName = Constants.GetVariableNameAtEnd(line.Substring(0, idx + 1));
								if (objName.Length > 0)
								{
									if (!referenceArgs.ContainsKey(objName))
										referenceArgs.Add(objName, new List<int>());
									referenceArgs[objName].Add(i);
								}
							}

							// Arguments are re-joined with ", ", so the original spacing around
							// commas is normalized.
							strNewArgs += arrParams[i].TrimStart(' ', '&');
						}
						else
						{
							strNewArgs += arrParams[i].Trim();
						}
					}
					else
					{
						strNewArgs += arrParams[i].Trim();
					}
				}

				// The rebuilt text replaces everything strictly between '(' and its matching ')'.
				var end = Constants.GetPositionCloseSymbol(line, start, BracketType.Round);
				
				Constants.ReplaceAt(ref line, start + 1, end - start - 1, strNewArgs);
			}
		}
	}

	/// <summary>
	/// If the nearest non-blank character before position is '&gt;', the matching '&lt;...&gt;'
	/// block is removed and true is returned. Example: position at '(' in "make&lt;int&gt; ("
	/// leaves "make (".
	/// </summary>
	internal static bool RemoveGenericArgumentsBefore(ref string line, int position)
	{
		if (Constants.GetPreviousNonWhitespaceChar(line, position - 1) == '>')
		{
			var idx = line.LastIndexOf('>', position);
			var opposing = Constants.GetPositionOpenSymbol(line, idx, BracketType.Angle);
			if (opposing > -1)
			{
				// Remove the angle brackets and their contents
				line = line.Remove(opposing, 1 + idx - opposing);
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Drops the _g1739._g1797 token when _g1739._g1749 also appears on the line.
	/// PrepareFieldDeclaration uses the returned true to still pull in an out-of-class initializer,
	/// since its own static check no longer sees the removed token.
	/// </summary>
	internal static bool RemoveStaticFromStaticConst(ref string line)
	{
		if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1797, 0, false, true) > -1 && Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1749, 0, false, true) > -1)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1797 + @" ", "", false, false, true);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Gives a type to a declaration that has none: when the line starts with _g1739._g1749
	/// followed directly by "name =", " int" (" Integer" in VB) is inserted after that token.
	/// Example: for a line "T x = 5" where T is that token, the result is "T int x = 5".
	/// </summary>
	private static void AddImplicitIntType(ref string line)
	{
		if (Constants.StringStartsWithIgnoringCase(line.TrimStart(), _g1739._g1749, false, true))
		{
			var strID = Constants.GetNamespaceAtStart(line.TrimStart().Substring(_g1739._g1749.Length));
			if (line.TrimStart().Replace(" ", "").StartsWith(_g1739._g1749 + strID + "=", StringComparison.Ordinal))
			{
				var constIdx = line.IndexOf(_g1739._g1749, StringComparison.Ordinal);
				if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
					line = line.Insert(constIdx + _g1739._g1749.Length, " Integer");
				else
					line = line.Insert(constIdx + _g1739._g1749.Length, " int");
			}
		}
	}

	/// <summary>
	/// Each pattern includes a trailing space, so a word at the very end of a line is not matched.
	/// inline and forceinline are removed silently, and only the first of the two that is found.
	/// Every other listed word is removed with a Note.
	/// </summary>
	internal static void RemoveCallingConventionModifiers(ref string line)
	{
		// Remove some keywords that aren't required by C#, Java, or VB.NET

		if (Constants.IndexOfVariantFromLeftOperand(line, @"inline ", 0, false, true) > -1)
			Constants.ReplaceVariantFromLeftOperand(ref line, @"inline ", "", false, false, true);
		else if (Constants.IndexOfVariantFromLeftOperand(line, @"forceinline ", 0, false, true) > -1)
			Constants.ReplaceVariantFromLeftOperand(ref line, @"forceinline ", "", false, false, true);

		if (Constants.IndexOfVariantFromLeftOperand(line, @"CALLBACK ", 0, false, true) > -1)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, @"CALLBACK ", "", false, false, true);
			WarningHelper.AddWarning(CommentKind.Note, @"CALLBACK is not available in " + SettingsLanguagesAndKeywords.LanguageName + @":");
			WarningHelper.AddStatementQuote();
		}

		if (Constants.IndexOfVariantFromLeftOperand(line, @"WINAPI ", 0, false, true) > -1)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, @"WINAPI ", "", false, false, true);
			WarningHelper.AddWarning(CommentKind.Note, @"WINAPI is not available in " + SettingsLanguagesAndKeywords.LanguageName + @":");
			WarningHelper.AddStatementQuote();
		}

		if (Constants.IndexOfVariantFromLeftOperand(line, @"APIENTRY ", 0, false, true) > -1)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, @"APIENTRY ", "", false, false, true);
			WarningHelper.AddWarning(CommentKind.Note, @"APIENTRY is not available in " + SettingsLanguagesAndKeywords.LanguageName + @":");
			WarningHelper.AddStatementQuote();
		}

		if (Constants.IndexOfVariantFromLeftOperand(line, @"EXPORT ", 0, false, true) > -1)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, @"EXPORT ", "", false, false, true);
			WarningHelper.AddWarning(CommentKind.Note, @"EXPORT is not available in " + SettingsLanguagesAndKeywords.LanguageName + @":");
			WarningHelper.AddStatementQuote();
		}

		if (Constants.IndexOfVariantFromLeftOperand(line, @"EXAPI ", 0, false, true) > -1)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, @"EXAPI ", "", false, false, true);
			WarningHelper.AddWarning(CommentKind.Note, @"EXAPI is not available in " + SettingsLanguagesAndKeywords.LanguageName + @":");
			WarningHelper.AddStatementQuote();
		}

		if (Constants.IndexOfVariantFromLeftOperand(line, @"_fastcall ", 0, false, true) > -1)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, @"_fastcall ", "", false, false, true);
			WarningHelper.AddWarning(CommentKind.Note, @"_fastcall is not available in " + SettingsLanguagesAndKeywords.LanguageName + @":");
			WarningHelper.AddStatementQuote();
		}

		if (Constants.IndexOfVariantFromLeftOperand(line, @"__fastcall ", 0, false, true) > -1)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, @"__fastcall ", "", false, false, true);
			WarningHelper.AddWarning(CommentKind.Note, @"__fastcall is not available in " + SettingsLanguagesAndKeywords.LanguageName + @":");
			WarningHelper.AddStatementQuote();
		}

		if (Constants.IndexOfVariantFromLeftOperand(line, @"_saveregs ", 0, false, true) > -1)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, @"_saveregs ", "", false, false, true);
			WarningHelper.AddWarning(CommentKind.Note, @"_saveregs is not used in " + SettingsLanguagesAndKeywords.LanguageName + @":");
			WarningHelper.AddStatementQuote();
		}

		if (Constants.IndexOfVariantFromLeftOperand(line, @"__stdcall ", 0, false, true) > -1)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, @"__stdcall ", "", false, false, true);
			WarningHelper.AddWarning(CommentKind.Note, @"__stdcall is not available in " + SettingsLanguagesAndKeywords.LanguageName + @":");
			WarningHelper.AddStatementQuote();
		}

		if (Constants.IndexOfVariantFromLeftOperand(line, @"__checkReturn ", 0, false, true) > -1)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, @"__checkReturn ", "", false, false, true);
			WarningHelper.AddWarning(CommentKind.Note, @"__checkReturn is not available in " + SettingsLanguagesAndKeywords.LanguageName + @":");
			WarningHelper.AddStatementQuote();
		}

		if (Constants.IndexOfVariantFromLeftOperand(line, @"__cdecl ", 0, false, true) > -1)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, @"__cdecl ", "", false, false, true);
			WarningHelper.AddWarning(CommentKind.Note, @"__cdecl is not available in " + SettingsLanguagesAndKeywords.LanguageName + @":");
			WarningHelper.AddStatementQuote();
		}

		if (Constants.IndexOfVariantFromLeftOperand(line, @"interrupt ", 0, false, true) > -1)
		{
			WarningHelper.AddWarning(CommentKind.ToDo, @"The 'interrupt' modifier is not used in " + SettingsLanguagesAndKeywords.LanguageName + @":");
		}

		if (Constants.IndexOfVariantFromLeftOperand(line, @"far ", 0, false, true) > -1)
		{
			WarningHelper.AddWarning(CommentKind.ToDo, @"The 'far' modifier is not used in " + SettingsLanguagesAndKeywords.LanguageName + @":");
		}
	}

	/// <summary>
	/// The check uses the bare names, but removal requires a following space; a name at the end of
	/// a line is therefore detected and reported, yet left in place. reportIssues controls only
	/// whether warnings are emitted.
	/// </summary>
	internal static void RemoveSegmentAndPinKeywords(ref string line, bool reportIssues)
	{
		if (Constants.IndexOfVariantFromLeftOperand(line, @"_cs", 0, false, true) > -1 || Constants.IndexOfVariantFromLeftOperand(line, @"_ds", 0, false, true) > -1 || Constants.IndexOfVariantFromLeftOperand(line, @"_es", 0, false, true) > -1 || Constants.IndexOfVariantFromLeftOperand(line, @"_ss", 0, false, true) > -1)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, @"_cs ", "", false, false, true);
			Constants.ReplaceVariantFromLeftOperand(ref line, @"_ds ", "", false, false, true);
			Constants.ReplaceVariantFromLeftOperand(ref line, @"_es ", "", false, false, true);
			Constants.ReplaceVariantFromLeftOperand(ref line, @"_ss ", "", false, false, true);
			if (reportIssues)
			{
				WarningHelper.AddWarning(CommentKind.Note, @"Segment register keywords are not supported in " + SettingsLanguagesAndKeywords.LanguageName + @":");
				WarningHelper.AddStatementQuote();
			}
		}

		if (Constants.IndexOfVariantFromLeftOperand(line, @"__pin", 0, false, true) > -1)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, @"__pin ", "", false, false, true);
			if (reportIssues)
			{
				if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
				{
					WarningHelper.AddWarning(CommentKind.ToDo, @"The MC++ __pin keyword is not converted (rewrite using the C# 'fixed' keyword):");
				}
				else
				{
					WarningHelper.AddWarning(CommentKind.ToDo, @"The MC++ __pin keyword is not converted:");
				}
				WarningHelper.AddStatementQuote();
			}
		}
	}

	/// <summary>
	/// For _g1739._g1744, the code skips any spaces, '*' and '&amp;' after it and reads the
	/// following name. The token is kept when that name is followed by '=' or '(', i.e. an
	/// initialized declaration or a call. It is removed otherwise. Example: the token followed by
	/// "x;" is removed, but followed by "x = f();" it stays. The other two tokens are always
	/// removed.
	/// </summary>
	internal static void RemoveUnsupportedStorageKeywords(ref string line, bool reportIssues)
	{
		if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1744, 0, false, true) > -1)
		{
			var idx = line.IndexOf(_g1739._g1744, StringComparison.Ordinal);
			var strAfterAuto = line.Substring(idx + _g1739._g1744.Length);
			var strAfterSpaceAndStar = strAfterAuto.TrimStart(' ', '*', '&');
			var strIdent = Constants.GetNamespaceAtStart(strAfterSpaceAndStar);
			var idxEndOfName = strAfterSpaceAndStar.IndexOf(strIdent, StringComparison.Ordinal) + strIdent.Length;
			var chAfterName = Constants.GetNextNonWhitespaceChar(strAfterSpaceAndStar, idxEndOfName);
			if (chAfterName != '=' && chAfterName != '(')
			{
				Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1744 + @" ", "", false, false, true);
				if (reportIssues)
				{
					WarningHelper.AddWarning(CommentKind.Note, @"'auto' variable declarations are not supported in " + SettingsLanguagesAndKeywords.LanguageName + @":");
					WarningHelper.AddStatementQuote();
				}
			}
		}

		if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1771, 0, false, true) > -1)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1771 + @" ", "", false, false, true);
			if (reportIssues)
			{
				WarningHelper.AddWarning(CommentKind.Note, @"'huge' variable declarations are not supported in " + SettingsLanguagesAndKeywords.LanguageName + @":");
				WarningHelper.AddStatementQuote();
			}
		}

		if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1792, 0, false, true) > -1)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1792 + @" ", "", false, false, true);
			if (reportIssues)
			{
				WarningHelper.AddWarning(CommentKind.Note, @"'register' variable declarations are not supported in " + SettingsLanguagesAndKeywords.LanguageName + @":");
				WarningHelper.AddStatementQuote();
			}
		}
	}

	/// <summary>
	/// Removes a pure "= 0" marker. In VB every "=0" and "= 0" in the line is deleted. Elsewhere
	/// only the forms directly before ';' are deleted, and a resulting " ;" is tightened. Example:
	/// "virtual void f() = 0;" becomes "virtual void f();".
	/// </summary>
	internal static void RemovePureSpecifier(ref string line)
	{
		if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
		{
			Constants.ReplaceVariant(ref line, @"=0", "", false);
			Constants.ReplaceVariant(ref line, @"= 0", "", false);
		}
		else
		{
			Constants.ReplaceVariant(ref line, @"=0;", @";", false);
			Constants.ReplaceVariant(ref line, @"= 0;", @";", false);
			Constants.ReplaceVariant(ref line, @" ;", @";", false);
		}
	}

	/// <summary>
	/// Works in three stages. A FreeLibrary call is commented out. An assignment from a
	/// library-load call records the variable and its literal library name in libraryHandles and
	/// replaces the call with an IntPtr construction. An assignment from a cast GetProcAddress call
	/// produces a DllImport stub in generatedDeclarations and assigns the stub name instead.
	/// </summary>
	internal static void ConvertDynamicLibraryCalls(ref string line, Dictionary<string, string> libraryHandles, Dictionary<string, StringPair> delegateTypes, List<string> generatedDeclarations)
	{
		if (line.TrimStart().StartsWith(@"FreeLibrary", StringComparison.Ordinal))
		{
			WarningHelper.AddWarning(CommentKind.Note, @"There is no " + SettingsLanguagesAndKeywords.LanguageName + @" equivalent to 'FreeLibrary':");
			line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
			return;
		}

		for (var i = 0; i < libraryLoadFunctions.Length; i++)
		{
			int idx;
			// The call must not start the line (index 0 is rejected) and must be followed by '('.
			if ((idx = Constants.IndexOfVariantFromLeftOperand(line, libraryLoadFunctions[i], 0, false, true)) > 0 && Constants.GetNextNonWhitespaceChar(line, idx + libraryLoadFunctions[i].Length) == '(')
			{
				var strArgs = GetLibraryArgument(line, idx, libraryLoadFunctions[i]);
				// Only calls with a literal library name that form the right side of '=' are
				// handled.
				if (strArgs.Length > 0 && Constants.GetPreviousNonWhitespaceChar(line, idx - 1) == '=')
				{
					var lastEqual = line.LastIndexOf('=', idx);
					string strVarName;
					// In a VB "Dim h As IntPtr = LoadLibrary(...)" the variable name is the word
					// before "As"; otherwise it is the name to the left of '='.
					if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && Constants.IndexOfVariantFromLeftOperand(line.Substring(0, lastEqual), @"As", 0, false, true) > -1)
					{
						var asIdx = Constants.LastIndexOfVariantFromLeftOperand(line, @"As", lastEqual);
						strVarName = Constants.GetVariableNameAtEnd(line.Substring(0, asIdx));
					}
					else
						strVarName = Constants.CPPGetNameBeforeBinarySymbol(line, lastEqual, false).Trim();

					if (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(strVarName))
					{
						// A handle assigned again takes its most recent library name.
						if (libraryHandles.ContainsKey(strVarName))
							libraryHandles.Remove(strVarName);

						libraryHandles.Add(strVarName, strArgs);

						WarningHelper.AddStatementQuote();
						if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
							WarningHelper.AddWarning(CommentKind.Note, strVarName + " is assigned the value 'new System.IntPtr()' in order to preserve the value of subsequent comparisons of " + strVarName + " to 'null':");
						else
							WarningHelper.AddWarning(CommentKind.Note, strVarName + " is assigned the value 'New System.IntPtr(1)' in order to preserve the value of subsequent comparisons of " + strVarName + " to 'Nothing':");
						WarningHelper.AddWarning(CommentKind.Note, @"Each subsequent call to 'GetProcAddress' with a first argument of " + strVarName + @" will result in the creation of a new 'DllImport' stub:");
						// The call, from its name through its closing ')', becomes "new
						// System.IntPtr()" or, in VB, "New System.IntPtr(1)".
						var paren = line.IndexOf('(', idx);
						var closingParen = Constants.GetPositionCloseSymbol(line, paren, BracketType.Round);
						if (closingParen > -1)
						{
							if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
								Constants.ReplaceAt(ref line, idx, 1 + closingParen - idx, @"new System.IntPtr()");
							else
								Constants.ReplaceAt(ref line, idx, 1 + closingParen - idx, @"New System.IntPtr(1)");
						}
					}
				}
			}
		}

		// GetProcAddress must likewise not sit at index 0 and must be followed by '('.
		var indexGet = Constants.IndexOfVariantFromLeftOperand(line, @"GetProcAddress", 0, false, true);
		if (indexGet > 0 && Constants.GetNextNonWhitespaceChar(line, indexGet + @"GetProcAddress".Length) == '(')
		{
			var indexParen = line.IndexOf('(', indexGet);
			var strArgs = Constants.GetChildOrParentString(line, indexParen, BracketType.Round).Trim();
			if (strArgs.Length > 0)
			{
				var arrPart = Constants.SplitIgnoringNested(strArgs, ',');
				// Only a two-argument call is converted; any other arity leaves the line
				// unchanged.
				if (arrPart.Length == 2)
				{
					var bReplaceCall = false;
					var strMethod = "";

					// A first argument that is itself a load call with a literal supplies the
					// library name directly, without any recorded handle. When several names
					// match, the last one wins.
					for (var i = 0; i < libraryLoadFunctions.Length; i++)
					{
						if (arrPart[0].TrimStart().StartsWith(libraryLoadFunctions[i], StringComparison.Ordinal))
						{
							bReplaceCall = true;
							strMethod = GetLibraryArgument(arrPart[0].TrimStart(), 0, libraryLoadFunctions[i]);
						}
					}

					// The call is rewritten only when it is cast: ')' stands right before
					// GetProcAddress, and '=' stands before that cast's '('.
					if (libraryHandles.Count > 0 || bReplaceCall)
					{
						if (Constants.GetPreviousNonWhitespaceChar(line, indexGet - 1) == ')')
						{
							var lastParen = line.LastIndexOf(')', indexGet);
							var openingParen = Constants.GetPositionOpenSymbol(line, lastParen, BracketType.Round);
							if (openingParen > -1 && Constants.GetPreviousNonWhitespaceChar(line, openingParen - 1) == '=')
							{
								var lastEqual = line.LastIndexOf('=', openingParen);
								var strTypeName = "";
								// The delegate type is looked up first as "<lhs>Delegate" and then
								// as the cast text. Example: "pfn = (MyFn)GetProcAddress(h,
								// \"Foo\")" tries "pfnDelegate", then "MyFn", in delegateTypes.
								var strGuess1 = line.Substring(0, lastEqual).Trim();
								if (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(strGuess1))
								{
									var strGuess2 = strGuess1 + "Delegate";
									if (delegateTypes.ContainsKey(strGuess2))
										strTypeName = strGuess2;
								}

								if (strTypeName.Length == 0)
								{
									var strGuess3 = Constants.GetChildOrParentString(line, openingParen, BracketType.Round).Trim();
									if (delegateTypes.ContainsKey(strGuess3))
										strTypeName = strGuess3;
								}

								if (strTypeName.Length > 0)
								{
									var strLibrary = arrPart[0].Trim();
									// The first argument must be a recorded handle variable unless
									// it was an inline load call.
									if (libraryHandles.ContainsKey(strLibrary) || bReplaceCall)
									{
										var strProc = arrPart[1].Trim();
										// The procedure name must be a literal; surrounding quotes
										// are trimmed off.
										if (Constants.StringIsConstantCharOrString(strProc))
										{
											// Get rid of combining quotes
											strProc = strProc.TrimEnd('\"').TrimStart('\"').Trim();

											bool bUseCast;

											string strCast;
											// A procedure name that is not a valid identifier gets
											// the stub name DLLMethod, and the literal is kept as
											// EntryPoint.
											if (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(strProc))
											{
												bUseCast = false;
												strCast = "";
											}
											else
											{
												bUseCast = true;
												strCast = "\"" + strProc + "\"";
												strProc = "DLLMethod";
											}

											// delegateTypes entries hold the return type in First
											// and the parameter list in Second. The VB branch
											// emits a Function when First is non-empty and a Sub
											// otherwise.
											var typeName = delegateTypes[strTypeName].First;
											string strLibName;
											if (bReplaceCall)
												strLibName = strMethod;
											else
												strLibName = libraryHandles[strLibrary];

											string strInFo;
											if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
											{
												// The stub is the DllImport attribute line plus a
												// declaration built from the _g1739._g1777,
												// _g1739._g1797 and _g1739._g1761 tokens, the return
												// type, the stub name and the parameter list, each
												// line prefixed with Tab.
												strInFo = DorbevoCommonForConvertCPlusToJava.Tab + @"[System.Runtime.InteropServices.DllImport(" + strLibName + (bUseCast ? ", EntryPoint=" + strCast : "") + ")]" + Constants.NewLineString + DorbevoCommonForConvertCPlusToJava.Tab + _g1739._g1777 + " " + _g1739._g1797 + " " + _g1739._g1761 + " " + typeName + " " + strProc + "(" + delegateTypes[strTypeName].Second + @");";
											}
											else
											{
												strInFo = DorbevoCommonForConvertCPlusToJava.Tab + "<System.Runtime.InteropServices.DllImport(" + strLibName + (bUseCast ? ", EntryPoint:=" + strCast : "") + ")> _" + Constants.NewLineString + DorbevoCommonForConvertCPlusToJava.Tab + "Friend Shared " + (delegateTypes[strTypeName].First.Length > 0 ? "Function" : "Sub") + " " + strProc + "(" + delegateTypes[strTypeName].Second + ")" + (delegateTypes[strTypeName].First.Length > 0 ? " As " + delegateTypes[strTypeName].First : "") + Constants.NewLineString + DorbevoCommonForConvertCPlusToJava.Tab + (delegateTypes[strTypeName].First.Length > 0 ? @"End Function" : "End Sub");
											}

											// An identical stub is added only once, so repeated
											// lookups of the same procedure share one declaration.
											if (!generatedDeclarations.Contains(strInFo))
												generatedDeclarations.Add(strInFo);

											// Everything from the '=' before the cast onwards is
											// replaced; VB inserts the _g1739._g1742 token before
											// the stub name.
											if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
												line = line.Substring(0, line.LastIndexOf('=', openingParen)).TrimEnd() + " = " + strProc + ";";
											else
												line = line.Substring(0, line.LastIndexOf('=', openingParen)).TrimEnd() + " = " + _g1739._g1742 + " " + strProc;
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the literal library argument of a load call, or "". When the argument text ends with
	/// ')', only the contents of its last parenthesized group are kept. Example: _T("x.dll")
	/// reduces to "x.dll" with quotes, provided StringIsConstantCharOrString accepts it.
	/// </summary>
	private static string GetLibraryArgument(string line, int start, string functionName)
	{
		var idx = line.IndexOf('(', start);
		var strArgs = Constants.GetChildOrParentString(line, idx, BracketType.Round).Trim();

		if (strArgs.Length > 0)
		{
			var strArray = Constants.SplitIgnoringNested(strArgs, ',');
			var iParams = strArray.Length;
			// For a three-argument LoadLibraryEx the whole argument text, commas included, is
			// passed on to the literal test.
			if (iParams == 1 || functionName == @"LoadLibraryEx" && iParams == 3)
			{
				if (strArgs.EndsWith(")", StringComparison.Ordinal))
				{
					var lastParen = Constants.GetPositionOpenSymbol(strArgs, strArgs.Length - 1, BracketType.Round);
					if (lastParen > -1)
						strArgs = Constants.GetChildOrParentString(strArgs, lastParen, BracketType.Round);
				}

				if (Constants.StringIsConstantCharOrString(strArgs))
					return strArgs;
			}
		}
		return "";
	}

	/// <summary>
	/// Decides whether a '*' or '&amp;' at position is a prefix (unary) operator. It is unary at
	/// the start of the line, after only whitespace, or when the previous non-blank character is an
	/// operator or opening punctuation from the list. Example: in "a = *p" it follows '=' and is
	/// unary; in "a *p" it follows 'a' and is treated as multiplication.
	/// </summary>
	internal static bool IsUnaryOperatorPosition(string line, int position)
	{
		if (position == 0)
			return true;

		if (line.Substring(0, position).Trim().Length == 0)
			return true;
		switch (Constants.GetPreviousNonWhitespaceChar(line, position - 1))
		{
			case '!':
			case '&':
			case '(':
			case '*':
			case '+':
			case ',':
			case '-':
			case '/':
			case ':':
			case '<':
			case '=':
			case '>':
			case '?':
			case '[':
			case '|':
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// Removes a dereference of identifier, which lies at [start, end). A "*(p)" whose parentheses
	/// hold exactly the identifier is first unwrapped to "*p". The star is then removed, and start
	/// and end are found again. Example: "x = *(p);" becomes "x = *p;" and then "x = p;". Returns
	/// false when nothing was removed.
	/// </summary>
	internal static bool RemovePointerDereference(ref string line, string identifier, ref int start, ref int end)
	{
		if (start > 0)
		{
			var ch = Constants.GetPreviousNonWhitespaceChar(line, start - 1);

			if (ch == '(')
			{
				var openingParen = line.LastIndexOf('(', start - 1);
				if (openingParen > 0)
				{
					var closingParen = Constants.GetPositionCloseSymbol(line, openingParen, BracketType.Round);

					// The unwrap applies only when the first ')' after the identifier is the one
					// matching the '(' in front of it, so "*(p + 1)" is left alone.
					if (closingParen > -1 && end < line.Length && Constants.GetNextNonWhitespaceChar(line, end) == ')' && line.IndexOf(')', end) == closingParen)
					{
						ch = Constants.GetPreviousNonWhitespaceChar(line, openingParen - 1);
						if (ch == '*')
						{
							line = line.Remove(closingParen, 1);
							line = line.Remove(openingParen, 1);
							start = start - 1;
							end = end - 1;
						}
					}
				}
			}

			// ch is either the original preceding character or, after unwrapping, the character
			// before the removed '('.
			if (ch == '*')
			{
				char chCont;
				if (end < line.Length)
				{
					chCont = Constants.GetNextNonWhitespaceChar(line, end);
					// "*p[i]" and "*p.x" are left for other handlers;
					// RemoveDereferenceBeforeIndexer covers the indexed form.
					if (chCont == '[')
						return false;
					if (chCont == '.')
						return false;
				}
				// This is the nearest '*' before the identifier. RemoveRedundantParentheses then
				// strips any parentheses left around the bare name.
				var starPos = line.LastIndexOf('*', start - 1);
				line = line.Remove(starPos, 1);
				RemoveRedundantParentheses(ref line, starPos, identifier);

				if (end >= line.Length)
					start = line.LastIndexOf(identifier);
				else
					start = line.LastIndexOf(identifier, end);
				end = start + identifier.Length;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Whole-line form: removes a '*' before each whole-word occurrence of identifier, except
	/// occurrences followed by '[' or '.'. Returns true if any star was removed.
	/// </summary>
	internal static bool RemovePointerDereference(ref string line, string identifier)
	{
		var bEverChanged = false;
		var idx = -1;
		while ((idx = Constants.IndexOfVariantFromLeftOperand(line, identifier, idx + 1, false, true)) > -1)
		{
			if (line.Length > idx - 1 && Constants.GetPreviousNonWhitespaceChar(line, idx - 1) == '*')
			{
				char chCont;
				if (idx + identifier.Length < line.Length)
				{
					chCont = Constants.GetNextNonWhitespaceChar(line, idx + identifier.Length);
					if (chCont == '[')
						continue;
					if (chCont == '.')
						continue;
				}

				var starPos = line.LastIndexOf('*', idx);

				line = line.Remove(starPos, 1);
				RemoveRedundantParentheses(ref line, starPos, identifier);
				bEverChanged = true;
			}
		}
		return bEverChanged;
	}

	/// <summary>
	/// Removes the '&amp;' directly before identifier at [start, end) and moves start and end onto
	/// the shortened line. "&amp;&amp;x" and "&amp; x", where a space follows the ampersand, are
	/// refused, which also leaves binary "a &amp; x" alone.
	/// </summary>
	internal static bool RemoveReferenceAmpersand(ref string line, string identifier, ref int start, ref int end)
	{
		if (start > 0 && Constants.GetPreviousNonWhitespaceChar(line, start - 1) == '&')
		{
			var ampPos = line.LastIndexOf('&', start);

			if (ampPos > 0 && line[ampPos - 1] == '&')
				return false; // T&& is an r-value reference, but we're only handling T& for l-values
			if (line[ampPos + 1] == ' ')
				return false;

			line = line.Remove(ampPos, 1);
			RemoveRedundantParentheses(ref line, ampPos, identifier);

			if (end >= line.Length)
				start = line.LastIndexOf(identifier);
			else
				start = line.LastIndexOf(identifier, end);
			end = start + identifier.Length;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Whole-line form of the same rule. It stops with false as soon as it meets a refused
	/// "&amp;&amp;" or "&amp; " occurrence.
	/// </summary>
	internal static bool RemoveReferenceAmpersand(ref string line, string identifier)
	{
		var bEverChanged = false;
		var idx = -1;
		while ((idx = Constants.IndexOfVariantFromLeftOperand(line, identifier, idx + 1, false, true)) > -1)
		{
			if (line.Length > idx - 1 && Constants.GetPreviousNonWhitespaceChar(line, idx - 1) == '&')
			{
				var ampPos = line.LastIndexOf('&', idx);

				if (ampPos > 0 && line[ampPos - 1] == '&')
					return false; // T&& is an r-value reference, but we're only handling T& for l-values
				if (line[ampPos + 1] == ' ')
					return false;

				line = line.Remove(ampPos, 1);
				RemoveRedundantParentheses(ref line, ampPos, identifier);
				bEverChanged = true;
			}
		}
		return bEverChanged;
	}

	/// <summary>
	/// Applies one of the two whole-line removals depending on how the variable was declared.
	/// References lose '&amp;', and the warning appears only if something was actually removed.
	/// Pointers that are not arrays or handles lose '*', and the value-type warning is added
	/// whether or not anything was removed.
	/// </summary>
	internal static void RemovePointerOrReferenceSymbols(ref string line, string variableName, string variableType, bool isReference, bool isPointer, bool isArray, bool isHandle)
	{
		if (isReference)
		{
			var bRemoved = RemoveReferenceAmpersand(ref line, variableName);
			if (bRemoved && SettingsLanguagesAndKeywords.HasValueSemantics(variableType))
			{
				WarningHelper.AddWarning(CommentKind.ToDo, SettingsLanguagesAndKeywords.LanguageName + @" does not have an equivalent for references to value types:");
				WarningHelper.AddStatementQuote();
			}
		}
		else if (isPointer && !isArray && !isHandle)
		{
			RemovePointerDereference(ref line, variableName);
			if (SettingsLanguagesAndKeywords.HasValueSemantics(variableType))
			{
				WarningHelper.AddWarning(CommentKind.ToDo, SettingsLanguagesAndKeywords.LanguageName + @" does not have an equivalent for pointers to value types:");
				WarningHelper.AddStatementQuote();
			}
		}
	}

	/// <summary>
	/// Called after a '*' or '&amp;' at position was deleted. When the character before position is
	/// '(' and the parentheses enclose exactly identifier, they are removed unless the '(' belongs
	/// to a call or cast. Example: "y = (*p);" becomes "y = (p);" and then "y = p;", while "f(*p)"
	/// keeps its parentheses as "f(p)".
	/// </summary>
	private static void RemoveRedundantParentheses(ref string line, int position, string identifier)
	{
		var idxPointerChar = position - 1;
		if (idxPointerChar > -1)
		{
			if (line[idxPointerChar] == '(')
			{
				var closeParen = Constants.GetPositionCloseSymbol(line, idxPointerChar, BracketType.Round);
				if (closeParen > -1)
				{
					if (Constants.GetChildOrParentString(line, idxPointerChar, closeParen).Trim() == identifier)
					{
						var bEffectRemoval = false;
						if (idxPointerChar > 0)
						{
							var ch = Constants.GetPreviousNonWhitespaceChar(line, idxPointerChar - 1);
							// A '(' preceded by a name character, '>', ')' or ']' opens a call or
							// an argument list, so those parentheses are kept.
							if (!Constants.IsValidNameStartLetter(ch) && !char.IsDigit(ch) && ch != '_' && ch != '>' && ch != ')' && ch != ']')
							{
								// For "((p))" the outer pair is removed as well, provided it is
								// not itself a call and its ')' is the first one after the inner
								// pair.
								if (ch == '(' && closeParen + 1 < line.Length && Constants.GetNextNonWhitespaceChar(line, closeParen + 1) == ')')
								{
									var idx3 = line.LastIndexOf(ch, idxPointerChar - 1);
									if (idx3 > 0)
									{
										var ch2 = Constants.GetPreviousNonWhitespaceChar(line, idx3 - 1);
										if (!Constants.IsValidNameStartLetter(ch2) && !char.IsDigit(ch2) && ch2 != '_' && ch2 != '>' && ch2 != ')' && ch2 != ']')
										{
											var idx4 = Constants.GetPositionCloseSymbol(line, idx3, BracketType.Round);
											if (line.IndexOf(')', closeParen + 1) == idx4)
											{
												line = line.Remove(idx4, 1);
												line = line.Remove(idx3, 1);
												idxPointerChar -= 1;
												position -= 1;
												closeParen -= 1;
											}
										}
									}
								}
								bEffectRemoval = true;
							}
						}
						else
						{
							bEffectRemoval = true;
						}

						if (bEffectRemoval)
						{
							line = line.Remove(closeParen, 1);
							line = line.Remove(idxPointerChar, 1);
							idxPointerChar -= 1;
							position -= 1;
						}
					}
				}
			}

			// Ensures a space before the identifier so that "T*p" does not fuse into "Tp". No
			// space is added after '.', '(' or '[', or before '[' or '('.
			if ((idxPointerChar > -1) && line[position] != '[' && line[position] != '(' && line[idxPointerChar] != '.' && line[idxPointerChar] != '(' && line[idxPointerChar] != '[')
			{
				DorbevoCommonForConvertCPlusToJava.EnsureSpaceAt(ref line, position);
			}

			Constants.RemoveExtraWhitespace(ref line);
		}
	}

	/// <summary>
	/// Removes '^' handle marks in two cases: inside angle brackets, and after the first
	/// _g1739._g1782 token. A '^' elsewhere, such as an XOR before that token, is kept.
	/// </summary>
	internal static void RemoveTemplateAndNewHandleSymbols(ref string line)
	{
		if (Constants.IndexOfVariant(line, '^', 0, false) == -1)
			return;

		// Found once before the loop and not recomputed after removals; since only characters
		// after it are deleted, its index stays valid.
		var iAssignToHandle = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1782, 0, false, true);

		var idx = -1;
		while (idx + 1 < line.Length && (idx = Constants.IndexOfVariant(line, '^', idx + 1, false)) > -1)
		{
			// Template declared in templates can have the form '<class ^>'
			if (Constants.CharIsWithinParenthesesType(line, idx, BracketType.Angle))
			{
				line = line.Remove(idx, 1);
			}
			else if (iAssignToHandle > -1 && idx > iAssignToHandle)
			{
				line = line.Remove(idx, 1);
			}
		}
	}

	/// <summary>
	/// Removes '^' handle marks and returns true if any was removed. With checkAssignment, only
	/// marks left of the first '=' or at or after a _g1739._g1782 token that follows it are
	/// removed, so an XOR on the right side survives. With checkOperators, "^=" and "^(" are kept.
	/// </summary>
	internal static bool RemoveHandleSymbols(ref string line, bool checkAssignment, bool checkOperators)
	{
		if (Constants.IndexOfVariant(line, '^', 0, false) == -1)
			return false;

		int iEquals;
		int iAssignToHandle;
		if (checkAssignment)
		{
			iEquals = Constants.IndexOfVariantFromLeftOperand(line, @"=", 0, false, true);
			if (iEquals > -1)
				iAssignToHandle = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1782, iEquals, false, true);
			else
				iAssignToHandle = -1;
		}
		else
		{
			iEquals = -1;
			iAssignToHandle = -1;
		}

		var bEverChanged = false;
		var idx = -1;
		while (idx + 1 < line.Length && (idx = Constants.IndexOfVariant(line, '^', idx + 1, false)) > -1)
		{
			if (!checkAssignment || iEquals <= -1 || idx <= iEquals || (iAssignToHandle != -1 && idx >= iAssignToHandle))
			{
				// After removal a space is inserted when the mark joined two words, and a doubled
				// space is collapsed. Example: "Foo^bar" gives "Foo bar", and "Foo ^ bar" gives
				// "Foo  bar" and then "Foo bar".
				if (!checkOperators || idx + 1 >= line.Length || (line[idx + 1] != '=' && line[idx + 1] != '('))
				{
					line = line.Remove(idx, 1);
					bEverChanged = true;

					if (idx < line.Length)
					{
						if (line[idx] != '[' && line[idx] != ' ' && line[idx] != '>')
						{
							if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode || line[idx] != ')')
							{
								if (line[idx] != ',' && line[idx - 1] != ' ')
								{
									line = line.Insert(idx, " ");
									continue;
								}
							}
						}
						if (line[idx] == ' ' && line[idx - 1] == ' ')
						{
							line = line.Remove(idx, 1);
						}
					}
				}
			}
		}
		return bEverChanged;
	}

	/// <summary>
	/// For a forward declaration of a nested class, struct or enum, finds the later qualified
	/// definition ("Outer::Name"). It strips the qualification from that header and moves the
	/// header and its whole block directly after lineIndex, reindented to the forward declaration's
	/// indentation. Returns true when a block was moved.
	/// </summary>
	private static bool MoveNestedTypeDefinition(ref string line, List<string> lines, int lineIndex, string currentNamespace, Stack<IfTokenMethodsMap> typeStack)
	{
		var strAdd = "";
		var bAddStar = false;

		// Cut off semicolon
		var trimmedLine = line.TrimEnd(';');
		// trimmedLine loses its ';' so that GetTypeName reads a clean name; the same helper serves
		// all three kinds, each with its own keyword token.
		if (LineAnalysis.IsClassHeader(line))
			strAdd = LineAnalysis.GetTypeName(ref trimmedLine, _g1739._g1748, out bAddStar);
		else if (LineAnalysis.IsStructureHeader(line))
			strAdd = LineAnalysis.GetTypeName(ref trimmedLine, _g1739._g1798, out bAddStar);
		else if (LineAnalysis.IsEnumHeader(line))
			strAdd = LineAnalysis.GetTypeName(ref trimmedLine, _g1739._g1757, out bAddStar);
		else
		{
			return false;
		}

		// The fully qualified prefix includes the namespace; the local prefix is used only while
		// the scan is still inside the same namespace.
		var qualifiedPrefix = LineAnalysis.GetQualifiedScope(currentNamespace, typeStack);

		var localPrefix = LineAnalysis.GetQualifiedScope("", typeStack);

		var strMarker = qualifiedPrefix + strAdd;
		var strMarker2 = localPrefix + strAdd;

		var strOutputLinePrev = Constants.GetWhitespaceAtStartOfString(line);

		var strNamespaceCurrent = currentNamespace;

		for (var i = lineIndex + 1; i < lines.Count; i++)
		{
			var strLine = lines[i].TrimEnd();
			DorbevoCommonForConvertCPlusToJava.ExtractComment(ref strLine, out var strComments);

			// A namespace line that opens a block changes the namespace used for the local-prefix
			// test below.
			if (strLine.TrimStart().StartsWith(@"namespace ", StringComparison.Ordinal))
			{
				if (LineBlockUtilities.IsFollowedByBlock(strLine, lines, i))
				{
					strNamespaceCurrent = LineAnalysis.GetNamespaceName(strLine);
				}
			}

			var strAdjust = "";

			var bContinue = false;

			if (Constants.IndexOfVariant(strLine, strMarker, 0, false, true) > -1)
			{
				strAdjust = qualifiedPrefix;
				bContinue = true;
			}
			else if (strNamespaceCurrent == currentNamespace)
			{
				if (Constants.IndexOfVariant(strLine, strMarker2, 0, false, true) > -1)
				{
					strAdjust = localPrefix;
					bContinue = true;
				}
			}

			// The match must start a block and be a type header; other lines that merely mention
			// the name are passed over.
			if (bContinue && LineBlockUtilities.IsFollowedByBlock(strLine, lines, i))
			{
				if (LineAnalysis.IsClassHeader(strLine) || LineAnalysis.IsStructureHeader(strLine) || LineAnalysis.IsEnumHeader(strLine))
				{
					var strOutputLine = Constants.GetWhitespaceAtStartOfString(strLine);

					var iInsertPoint = lineIndex;

					var newLevel = 0;

					// Block copying assumes '{' stands alone on its own line: only a line equal to
					// "{" raises the level, and any line starting with '}' lowers it. The copy
					// ends when the level returns to zero.
					var idx = i - 1;

					while (true)
					{
						idx += 1;

						var strLine2 = lines[idx];
						DorbevoCommonForConvertCPlusToJava.ExtractComment(ref strLine2, out var strComments2);

						if (idx == i)
						{
							// The qualification is removed from the header line only; body lines
							// keep their text.
							Constants.ReplaceVariant(ref strLine2, strAdjust, "", false);
						}

						DorbevoCommonForConvertCPlusToJava.Reindent(ref strLine2, strOutputLine, strOutputLinePrev);

						// Each line is removed at idx and inserted above it at iInsertPoint. That
						// net shift keeps the next unmoved line at idx + 1, which is why idx
						// simply increments.
						lines.RemoveAt(idx);

						iInsertPoint += 1;

						if (strComments2.Length > 0)
							lines.Insert(iInsertPoint, strLine2 + " " + SettingsLanguagesAndKeywords.LanguageCommentPrefix + strComments2);
						else
							lines.Insert(iInsertPoint, strLine2);

						if (LineBlockUtilities.StartsWithClosingBrace(strLine2.Trim()))
						{
							newLevel -= 1;
							if (newLevel == 0)
								break;
						}
						else if (strLine2.Trim() == @"{")
						{
							newLevel += 1;
						}
					}

					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Reshapes a flat brace initializer into the nested braces the declared dimensions need,
	/// padding the last row with defaultValue. It returns unchanged when the text already has at
	/// least as many leading '{' as there are dimensions, when there is no '= {', or when any
	/// dimension after the first is not an integer literal.
	/// </summary>
	internal static void NestArrayInitializer(ref string declaration, string arrayDims, string defaultValue, string typeName)
	{
		var eq = Constants.IndexOfVariant(declaration, '=', 0, false);
		if (eq == -1)
			return;
		var chAfterEquals = Constants.GetNextNonWhitespaceChar(declaration, eq + 1);
		if (chAfterEquals != '{')
			return;
		// iDims counts the consecutive '{' that open the initializer, ignoring spaces; "= {{1, 2},
		// ...}" gives 2.
		var iDims = 1;

		var openingParenLoc = declaration.IndexOf('{', eq);
		for (var i = openingParenLoc + 1; i < declaration.Length; i++)
		{
			if (declaration[i] == '{')
			{
				iDims += 1;
			}
			else if (declaration[i] != ' ')
				break;
		}

		int iBrackets;
		// Java writes dimensions as "[2][3]", so "][" separators are counted; the other languages
		// write "[2, 3]", so commas are counted.
		if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
			iBrackets = 1 + Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(arrayDims, "][", false);
		else
			iBrackets = 1 + Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(arrayDims, ',', false);
		if (iDims == iBrackets)
			return;
		if (iDims > iBrackets)
			return;
		var closingParen = Constants.GetPositionCloseSymbol(declaration, openingParenLoc, BracketType.Curly);
		var strInitializationNum2 = Constants.GetChildOrParentString(declaration, openingParenLoc, closingParen);

		Constants.ReplaceVariant(ref strInitializationNum2, "{", "", true);
		Constants.ReplaceVariant(ref strInitializationNum2, "}", "", true);

		// A body that, once all braces are removed, equals defaultValue is replaced by a plain
		// allocation: "lhs = " + _g1739._g1817 + " " + typeName + arrayDims.
		if (strInitializationNum2 == defaultValue)
		{
			// User explicitly called default constructor
			declaration = declaration.Substring(0, eq).TrimEnd() + " = " + _g1739._g1817 + " " + typeName + arrayDims;
			return;
		}

		var strDims = arrayDims.TrimStart('[').TrimEnd(']');
		string[] strArrDims;
		if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
			strArrDims = Constants.SplitIgnoringNested(strDims.Replace("][", ","), ',');
		else
			strArrDims = Constants.SplitIgnoringNested(strDims, ',');
		// Index 0 is never filled because the first dimension only limits the outer count.
		// iTotalInits is the product of the other sizes; for [2, 3] it is 3.
		var strArrIterationOrder = new int[iBrackets];
		var iTotalInits = 1;
		for (var i = 1; i < strArrDims.Length; i++)
		{
			if (int.TryParse(strArrDims[i].Trim(), out var iDim))
			{
				strArrIterationOrder[i] = iDim;
				iTotalInits *= iDim;
			}
			else
				return;
		}

		var arrList = new List<string>();
		var arrInit = Constants.SplitIgnoringNested(strInitializationNum2, ',');
		var strCombinedInit = "";
		var boolFirstClosing = true;

		// Worked example for [2, 3] with "{1, 2, 3, 4}" and default 0: rows close every 3 values,
		// giving "{1, 2, 3}" and an open "{4".
		for (var i = 0; i < arrInit.Length; i++)
		{
			if (boolFirstClosing)
			{
				strCombinedInit = "{";
				boolFirstClosing = false;
			}
			else
			{
				strCombinedInit += ", ";
			}

			strCombinedInit += arrInit[i].Trim();

			if ((i + 1) % strArrIterationOrder[iBrackets - 1] == 0)
			{
				strCombinedInit += "}";
				arrList.Add(strCombinedInit);
				if (i < arrInit.Length - 1)
					boolFirstClosing = true;
			}
		}

		// Pads up to the next multiple of iTotalInits. The example above continues with "{4, 0,
		// 0}", so the final result is "{{1, 2, 3}, {4, 0, 0}}".
		if (arrInit.Length % iTotalInits != 0)
		{
			var j = arrInit.Length;
			do
			{
				if (j % strArrIterationOrder[iBrackets - 1] == 0)
				{
					strCombinedInit = "{";
					boolFirstClosing = true;
				}

				j += 1;

				if (!boolFirstClosing)
					strCombinedInit += ", ";
				else
					boolFirstClosing = false;

				strCombinedInit += defaultValue;

				if (j % strArrIterationOrder[iBrackets - 1] == 0)
				{
					strCombinedInit += "}";
					arrList.Add(strCombinedInit);
				}
			} while (j % iTotalInits != 0);
		}

		// For three or more dimensions, the rows are grouped again by each inner size from the
		// second-to-last dimension down to index 1. For [2][2][2] with 8 values this gives pairs,
		// then pairs of pairs.
		for (var i = iBrackets - 2; i > 0; i--)
		{
			var tempList = new List<string>();
			strCombinedInit = "";
			boolFirstClosing = true;
			for (var j = 0; j < arrList.Count; j++)
			{
				if (boolFirstClosing)
				{
					strCombinedInit = "{";
					boolFirstClosing = false;
				}
				else
				{
					strCombinedInit += ", ";
				}

				strCombinedInit += arrList[j];

				if ((j + 1) % strArrIterationOrder[i] == 0)
				{
					strCombinedInit += "}";
					tempList.Add(strCombinedInit);
					if (j < arrList.Count - 1)
						boolFirstClosing = true;
				}
			}

			arrList.Clear();
			for (var k = 0; k < tempList.Count; k++)
				arrList.Add(tempList[k]);
			tempList.Clear();
		}

		// The outermost braces wrap all groups, and the result replaces the original '{...}' span.
		var strInit = "{";
		for (var i = 0; i < arrList.Count; i++)
		{
			if (i > 0)
				strInit += ", ";

			strInit += arrList[i];
		}

		strInit += "}";
		Constants.ReplaceAt(ref declaration, openingParenLoc, 1 + closingParen - openingParenLoc, strInit);
	}

	/// <summary>
	/// Checks the parameter count of a member operator. Unary-only symbols need 0. '+', '-' and '*'
	/// accept 0 or 1. Listed binary symbols need 1. A name starting with a letter, such as a
	/// conversion type, needs 0. Any other symbol needs 1. Example: ("-", 2) is false.
	/// </summary>
	internal static bool IsExpectedOperatorParameterCount(string op, int paramCount)
	{
		switch (op)
		{
			case "!":
			case "~":
			case "--":
			case "++":
			case "->":
				return (paramCount == 0);
			case "+":
				if (paramCount != 0)
					return (paramCount == 1);
				return true;
			case "-":
				if (paramCount != 0)
					return (paramCount == 1);
				return true;
			case "*":
				if (paramCount != 0)
					return (paramCount == 1);
				return true;

			case "/":
			case "+=":
			case "-=":
			case "*=":
			case "/=":
			case "==":
			case "=":
			case "delete":
			case "delete[]":
			case "new":
			case "new[]":
			case ",":
				return (paramCount == 1);

			default:
				if (Constants.IsValidNameStartLetter(op[0]))
					return (paramCount == 0);
				return (paramCount == 1);
		}
	}

	/// <summary>
	/// Maps CLI operator method names to the matching symbol, or to implicit/explicit for
	/// conversions. Unknown names give "". Both op_Subtraction and op_UnaryNegation yield "-", and
	/// both op_Addition and op_UnaryPlus yield "+".
	/// </summary>
	internal static string GetOperatorSymbol(string methodName)
	{
		switch (methodName)
		{
			case @"op_Implicit":
				return "implicit";
			case @"op_Explicit":
				return "explicit";
			case @"op_Addition":
				return "+";
			case @"op_BitwiseAnd":
				return "&";
			case @"op_BitwiseOr":
				return "|";
			case @"op_Decrement":
				return "--";
			case @"op_Division":
				return "/";
			case @"op_Equality":
				return "==";
			case @"op_ExclusiveOr":
				return "^";
			case @"op_GreaterThan":
				return ">";
			case @"op_GreaterThanOrEqual":
				return ">=";
			case @"op_Increment":
				return "++";
			case @"op_Inequality":
				return "!=";
			case @"op_LeftShift":
				return "<<";
			case @"op_LessThan":
				return "<";
			case @"op_LessThanOrEqual":
				return "<=";
			case @"op_Modulus":
				return "%";
			case @"op_Multiply":
				return "*";
			case @"op_Negation":
				return "!";
			case @"op_OnesComplement":
				return "~";
			case @"op_RightShift":
				return ">>";
			case @"op_Subtraction":
				return "-";
			case @"op_UnaryNegation":
				return "-";
			case @"op_UnaryPlus":
				return "+";
			default:
				return "";
		}
	}

	/// <summary>
	/// Splits one declaration of two methods, such as "int f(int a), g(int b);", into "int f(int
	/// a);" kept on the line and "int g(int b);" inserted after insertIndex. Example: "virtual int
	/// f() = 0, g();" gives "virtual int f() = 0;" and "virtual int g();". Returns true when a
	/// split happened.
	/// </summary>
	internal static bool SplitCombinedMethodDeclarations(ref string line, List<string> lines, ref int insertIndex)
	{
		// Outside VB, only statements ending in ';' are considered, so a definition followed by a
		// body is never split.
		if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode)
			if (!line.TrimEnd().EndsWith(@";", StringComparison.Ordinal))
				return false;

		var idxStartParams = Constants.IndexOfVariant(line, '(', 0, false);

		if (idxStartParams > -1)
		{
			var idxStopParams = Constants.GetPositionCloseSymbol(line, idxStartParams, BracketType.Round);
			// There must be room after the first ')' for at least ", x".
			if (idxStopParams > -1 && idxStopParams < line.Length - 2)
			{
				var idxStartParams2 = Constants.IndexOfVariant(line, '(', idxStopParams + 1, false);
				if (idxStartParams2 > -1)
				{
					// The second method is recognised by ',' right after the first parameter list,
					// or by a pure "=0," there.
					if (Constants.GetNextNonWhitespaceChar(line, idxStopParams + 1) == ',' || line.Substring(idxStopParams + 1).Replace(" ", "").StartsWith("=0,", StringComparison.Ordinal))
					{
						var comma = line.LastIndexOf(',', idxStartParams2);
						var methodName = Constants.GetNamespaceAtEnd(line.Substring(0, idxStartParams));
						var strMethodNameFound = line.LastIndexOf(methodName, idxStartParams);

						// The shared prefix is everything before the first method's name, i.e. its
						// return type and modifiers. A leading '*' on the second name is dropped
						// before that prefix is reused.
						var strHeader = line.Substring(0, strMethodNameFound);
						var strHeaderWithSecondParam = strHeader + line.Substring(comma + 1).TrimStart('*', ' ');
						insertIndex = insertIndex + 1;
						lines.Insert(insertIndex, strHeaderWithSecondParam);
						line = line.Substring(0, comma).TrimEnd();
						if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode)
							line = line + ";";
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Removes an access label at the start of the line and returns it, trying the four spacings of
	/// "label :". The combined two-token label is tested last, and each single label requires ':'
	/// right after its own token, so the combined form is still reached.
	/// </summary>
	internal static bool RemoveAccessSpecifierLabel(ref string line, out string accessSpecifier)
	{
		var strWS = line.Trim().Replace(" ", "");
		if (strWS.StartsWith(_g1739._g1790 + @":", StringComparison.Ordinal))
			accessSpecifier = _g1739._g1790;
		else if (strWS.StartsWith(_g1739._g1787 + @":", StringComparison.Ordinal))
			accessSpecifier = _g1739._g1787;
		else if (strWS.StartsWith(_g1739._g1777 + @":", StringComparison.Ordinal))
			accessSpecifier = _g1739._g1777;
		else if (strWS.StartsWith(_g1739._g1789 + @":", StringComparison.Ordinal))
			accessSpecifier = _g1739._g1789;
		else if (strWS.StartsWith(_g1739._g1789 + _g1739._g1777 + @":", StringComparison.Ordinal))
			accessSpecifier = _g1739._g1789 + " " + _g1739._g1777;
		else
			accessSpecifier = "";
		if (accessSpecifier.Length > 0)
		{
			Constants.ReplaceVariant(ref line, accessSpecifier + @" : ", "", false);
			Constants.ReplaceVariant(ref line, accessSpecifier + @" :", "", false);
			Constants.ReplaceVariant(ref line, accessSpecifier + @": ", "", false);
			Constants.ReplaceVariant(ref line, accessSpecifier + @":", "", false);
		}

		return accessSpecifier.Length > 0;
	}

	/// <summary>
	/// A level-n pointer becomes a reference with n - 1 extra array ranks: level 3 gives "[][]" and
	/// level 1 gives "".
	/// </summary>
	internal static string GetArraySuffixForPointerLevel(int pointerLevel)
	{
		return Constants.RepeatString(pointerLevel - 1, "[]");
	}

	/// <summary>
	/// Rewrites a pointer-to-pointer declarator as a single pointer to an array, adding one "[]"
	/// per extra star. Example: "**argv" becomes "*argv[]" and "***p" becomes "*p[][]". Declarators
	/// that do not start with "**" are returned merely trimmed.
	/// </summary>
	internal static string ConvertPointerToPointerToArray(string declarator)
	{
		declarator = declarator.TrimStart();
		if (declarator.StartsWith("**", StringComparison.Ordinal))
		{
			// Checking for pointers to pointers
			var intSecondStarLoc = 0;

			// Finds the end of the name that follows the stars; intSecondStarLoc stays 0 only when
			// nothing but stars and spaces follow.
			for (var i = 0; i < declarator.Length; i++)
			{
				if (declarator[i] != '*' && declarator[i] != ' ')
				{
					var identifier = Constants.GetNamespaceAtStart(declarator.Substring(i));
					if (identifier.Length > 0)
					{
						var idx = declarator.IndexOf(identifier, i, StringComparison.Ordinal);
						intSecondStarLoc = idx + identifier.Length;
						break;
					}
					else
					{
						intSecondStarLoc = i;
						break;
					}
				}
			}

			// Set a spot to add a new array dimension
			if (intSecondStarLoc == 0)
			{
				// A bare "**" with no name becomes "*[]".
				declarator = "*" + GetArraySuffixForPointerLevel(Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(declarator, '*', false));
			}
			else if (Constants.GetNextNonWhitespaceChar(declarator, intSecondStarLoc) != '[')
			{
				// The gap between the star-compressed length and the length without leading stars
				// and spaces is the number of leading stars when none are separated by a space.
				// For "**argv" it is 6 - 4 = 2.
				var intOrigStarCount = declarator.Replace("* ", "*").Length;

				var original = declarator;
				var intRemainingStarCount = intOrigStarCount - original.TrimStart(' ', '*').Length;

				var arraySuffix = GetArraySuffixForPointerLevel(intRemainingStarCount);
				// The suffix is inserted after the name, then all but one leading star are
				// dropped. A declarator already followed by '[' is left untouched.
				declarator = declarator.Insert(intSecondStarLoc, arraySuffix);
				// Bring back the original pointers
				declarator = "*" + declarator.Substring(intRemainingStarCount).TrimStart();
			}
		}

		return declarator;
	}

	/// <summary>
	/// Removes the array brackets from a declaration and returns them. Only brackets before any '='
	/// count, and brackets inside parentheses or angle brackets are ignored. arrayType receives
	/// LineAnalysis.GetArrayRankSpecifier of the bracket text. arraySpec receives the bracket text
	/// only when it differs from that rank form, i.e. when sizes were given.
	/// </summary>
	internal static void ExtractArraySpecifier(ref string declaration, out string arraySpec, out string arrayType)
	{
		arraySpec = "";
		arrayType = "";

		int lastBracket;
		var idxEquals = Constants.IndexOfVariant(declaration, '=', 0, false);
		if (idxEquals == -1)
			lastBracket = declaration.LastIndexOf(']');
		else
			lastBracket = declaration.LastIndexOf(']', idxEquals);

		if (lastBracket == -1)
			return;
		if (Constants.CharIsWithinParenthesesType(declaration, lastBracket, BracketType.Round))
			return;
		if (Constants.CharIsWithinParenthesesType(declaration, lastBracket, BracketType.Angle))
			return;
		var idxOpening = Constants.GetIndexStartSymbol(declaration, lastBracket, BracketType.Square);
		if (idxOpening == -1)
			return;

		var iLength = 1 + lastBracket - idxOpening;
		var strArray = declaration.Substring(idxOpening, iLength);
		// Outside Java, "][" is rewritten as ", " so the bracket text uses the single-bracket
		// multi-rank form before the rank is computed.
		if (SettingsLanguagesAndKeywords.Language != CodeLanguage.JavaCode)
		{
			Constants.ReplaceVariant(ref strArray, "][", ", ", true);
		}
		arrayType = LineAnalysis.GetArrayRankSpecifier(strArray);

		if (strArray.Replace(" ", "") == arrayType.Replace(" ", ""))
			arraySpec = "";
		else
			arraySpec = strArray;

		// The bracket group is cut out of the declaration, and the whitespace left behind is
		// normalized.
		declaration = declaration.Remove(idxOpening, iLength);

		Constants.RemoveExtraWhitespace(ref declaration);
	}

	/// <summary>
	/// Turns a function-pointer declaration into a delegate type declaration. Example: "int
	/// (*fp)(int a);" becomes "int fpDelegate(int a);", and the line "fpDelegate fp;" is inserted
	/// after it, both types being registered as FunctionPointerType. An initializer is moved to its
	/// own "fp = value" line. A trailing _g1739._g1749 token is removed with a warning.
	/// </summary>
	internal static void ConvertFunctionPointerToDelegate(ref string line, List<string> lines, ref int insertIndex, bool insideMethod, bool isParameter, bool isTypedef, string ownerName)
	{
		// When the line starts with _g1739._g1806, that token is removed and the pointer name
		// itself is registered as the type; no "Delegate" suffix and no variable line are added.
		var bAdd__stdcall = Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1806, false, true);
		if (bAdd__stdcall)
			Constants.ReplaceVariant(ref line, _g1739._g1806 + @" ", "", false);

		var idxStartParams = Constants.IndexOfVariant(line, '(', 0, false);

		var stopParams = Constants.GetPositionCloseSymbol(line, idxStartParams, BracketType.Round);

		var strName = Constants.GetNamespaceAtEnd(line.Substring(0, stopParams));

		if (bAdd__stdcall)
		{
			var namespaceName = NspaceObjects.SpceMember;
			string strTypeFullName;
			if (namespaceName.Length > 0)
				strTypeFullName = namespaceName + @"." + strName;
			else
				strTypeFullName = strName;
			ParseTree.RegisterType(strName, strTypeFullName, "", TypeCategory.FunctionPointerType, null, "");
		}
		else if (!isParameter && !isTypedef)
		{
			// Parameters and typedefs skip this step, because the pointer name is already the type
			// name there and no separate variable is needed.
			line = line.Insert(stopParams, "Delegate");
			stopParams += "Delegate".Length;
			var strDelegDecl = "";
			var strTypeName = strName + @"Delegate";

			var namespaceName = NspaceObjects.SpceMember;
			string strTypeFullName;
			if (namespaceName.Length > 0)
				strTypeFullName = namespaceName + @"." + strTypeName;
			else
				strTypeFullName = strTypeName;
			ParseTree.RegisterType(strTypeName, strTypeFullName, "", TypeCategory.FunctionPointerType, null, "");

			strDelegDecl = strDelegDecl + strTypeName + @" " + strName + @";";

			insertIndex = insertIndex + 1;
			lines.Insert(insertIndex, Constants.GetWhitespaceAtStartOfString(line) + strDelegDecl);
		}

		// This is the parameter list of the pointed-to function, which follows the "(*name)"
		// group.
		var idxLeftParen = line.IndexOf('(', stopParams);
		var idxRightParen = Constants.GetPositionCloseSymbol(line, idxLeftParen, BracketType.Round);

		if (line.Length > idxRightParen + 1)
		{
			// An initializer after that list is split off. Since insertIndex is advanced each
			// time, the "name = value" line lands after the variable line inserted above.
			if (Constants.GetNextNonWhitespaceChar(line, idxRightParen + 1) == '=' || line.Substring(idxRightParen + 1).Replace(" ", "").StartsWith(_g1739._g1749 + @"=", StringComparison.Ordinal))
			{
				var idxAssignment = line.IndexOf('=', idxRightParen);
				var strValue = strName + " " + line.Substring(idxAssignment);
				line = line.Substring(0, idxAssignment).TrimEnd();

				if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode)
					line = line + ";";
				insertIndex = insertIndex + 1;
				lines.Insert(insertIndex, Constants.GetWhitespaceAtStartOfString(line) + strValue);
			}
		}

		if (Constants.StringEndsWithIgnoringCase(line, _g1739._g1749 + (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode ? @";" : ""), false, true)) //does it end with const?
		{
			WarningHelper.AddWarning(CommentKind.Warning, @"'const' delegates are not available in " + SettingsLanguagesAndKeywords.LanguageName + @":");
			WarningHelper.AddStatementQuote();
			line = line.TrimEnd(';', ' ');
			line = line.Substring(0, line.Length - _g1739._g1749.Length).TrimEnd();
			if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode)
				line = line + ";";
		}

		// Deletes the ')' that closed "(*name". This must happen before the deletions below, which
		// rely on idxStartParams still pointing at the '('.
		line = line.Remove(stopParams, 1);

		var firstStar = line.IndexOf('*', idxStartParams);
		if (firstStar > -1 && firstStar < stopParams)
		{
			var iLength = firstStar - 1 - idxStartParams;
			if (iLength > 0)
			{
				var strModifier = line.Substring(idxStartParams + 1, iLength).Trim();
				if (strModifier.Length > 0)
				{
					if (!strModifier.EndsWith(@":", StringComparison.Ordinal) && !strModifier.EndsWith(@">", StringComparison.Ordinal))
					{
						WarningHelper.AddWarning(CommentKind.ToDo, @"The original C++ function pointer contained an unconverted modifier:");
						WarningHelper.AddStatementQuote();
					}
				}
			}
			line = line.Remove(idxStartParams + 1, firstStar - idxStartParams);
		}

		// The opening '(' goes last. A space is then guaranteed between the return type and the
		// name, and a doubled space is avoided.
		line = line.Remove(idxStartParams, 1);

		if (line[idxStartParams - 1] != ' ')
		{
			line = line.Insert(idxStartParams, " ");
			idxStartParams += 1;
		}
		if (line[idxStartParams] == ' ')
			line = line.Remove(idxStartParams, 1);

		line = line.Replace(@":: ", "::");

		if (insideMethod)
			WarningHelper.AddWarning(CommentKind.ToDo, @"This delegate declaration (converted from the original function pointer) must be moved outside of this method:");
	}

	/// <summary>
	/// Moves modifiers written after the parameter list, i.e. found past afterParams, to the front
	/// of the header in the target language's form. hasNewModifier reports the _g1739._g1782 case.
	/// Each token is matched with a leading space, so it must be a separate word.
	/// </summary>
	internal static void MoveTrailingMethodModifiers(ref string line, int afterParams, out bool hasNewModifier)
	{
		// C# puts the token in front; Java only warns after deleting it; VB uses Shadows.
		if (Constants.IndexOfVariant(line, " " + _g1739._g1782, 0, false, true) > afterParams)
		{
			hasNewModifier = true;
			Constants.ReplaceVariant(ref line, " " + _g1739._g1782, "", false, false, !(SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode));
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
				line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1782 + " " + line.Trim();
			else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
			{
				WarningHelper.AddWarning(CommentKind.Warning, @"There is no Java equivalent to the C++/CLI 'new' keyword used in this way:");
				WarningHelper.AddStatementQuote();
			}
			else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
				line = Constants.GetWhitespaceAtStartOfString(line) + @"Shadows " + line.Trim();
		}
		else
			hasNewModifier = false;

		// " final" is tested only when the _g1739._g1795 token is absent. Either one becomes the
		// token in C#, final in Java and NotOverridable in VB.
		var hasSealedModifier = Constants.IndexOfVariant(line, " " + _g1739._g1795, 0, false, true) > afterParams;
		var hasFinalModifier = !hasSealedModifier && Constants.IndexOfVariant(line, " final", 0, false, true) > afterParams;

		if (hasSealedModifier || hasFinalModifier)
		{
			if (hasSealedModifier)
				Constants.ReplaceVariant(ref line, " " + _g1739._g1795, "", false, false, true);
			else if (hasFinalModifier)
				Constants.ReplaceVariant(ref line, " final", "", false, false, true);

			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
				line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1795 +" " + line.Trim();
			else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
				line = Constants.GetWhitespaceAtStartOfString(line) + "final " + line.Trim();
			else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
				line = Constants.GetWhitespaceAtStartOfString(line) + @"NotOverridable " + line.Trim();
		}

		// The _g1739._g1786 token moves to the front (Overrides in VB).
		if (Constants.IndexOfVariant(line, " " + _g1739._g1786, 0, false, true) > afterParams)
		{
			Constants.ReplaceVariant(ref line, " " + _g1739._g1786, "", false, false, true);
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
				line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1786 + " " + line.Trim();
			else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
				line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1786 + " " + line.Trim();
			else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
				line = Constants.GetWhitespaceAtStartOfString(line) + @"Overrides " + line.Trim();
			// The _g1739._g1810 token is dropped, so that token and the override modifier never
			// appear together in the output header.
			Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1810 + @" ", "", false);
		}
	}

	/// <summary>
	/// Finds the out-of-class implementation of the method or property declared on line and pulls
	/// its body up to the declaration. Methods: the implementation header, with its qualification
	/// removed, replaces line and the body is moved after lineIndex. Properties: each
	/// "name::get"/"name::set" accessor is moved into the block after lineIndex, and true is
	/// returned once every accessor declared in the block has been found. Returns false when
	/// nothing matching is found.
	/// </summary>
	internal static bool MoveImplementationToDeclaration(ref string line, List<string> lines, int lineIndex, string currentNamespace, StringBuilder commentOutput, string className, Stack<IfTokenMethodsMap> typeStack, string methodName, bool isFriend, bool isOperator, bool markAsProperty, bool isProperty, out string getterAccess, out string setterAccess, Dictionary<string, string> macroReplacements, List<string> conditionalLines)
	{
		getterAccess = "";
		setterAccess = "";

		string qualifiedName;
		string localQualifiedName;
		// A friend function has no enclosing scope, so the bare name is matched.
		if (!isFriend)
		{
			qualifiedName = LineAnalysis.GetQualifiedScope(currentNamespace, typeStack);
			localQualifiedName = LineAnalysis.GetQualifiedScope("", typeStack);
		}
		else
		{
			qualifiedName = "";
			localQualifiedName = "";
		}
		qualifiedName += methodName;
		localQualifiedName += methodName;

		bool isIndexer;
		// Indexer properties use square brackets for their parameter list, so bracket choice and
		// parameter parsing follow this flag.
		if (isProperty)
			isIndexer = LineAnalysis.IsConvertibleIndexer(line) || LineAnalysis.IsNonConvertibleIndexer(line);
		else
			isIndexer = false;

		string openChar;
		string closeChar;
		BracketType bracketType;
		if (isIndexer)
		{
			openChar = "[";
			closeChar = "]";
			bracketType = BracketType.Square;
		}
		else
		{
			openChar = "(";
			closeChar = ")";
			bracketType = BracketType.Round;
		}

		// These declared parameter types, names and suffixes are later compared with the
		// implementation's, and used to fill in missing names.
		var paramTypes = new string[0];
		var paramNames = new string[0];
		var paramSuffixes = new string[0];
		LineAnalysis.GetParameterParts(line, isIndexer, ref paramTypes, ref paramNames, ref paramSuffixes);
		var paramCount = paramTypes.Length;

		var getterSuffix = "";
		var setterSuffix = "";
		var getterSealed = false;
		var setterSealed = false;
		var getterOverride = false;
		var setterOverride = false;
		bool hasGetter;
		bool hasSetter;
		var getterDone = false;
		var setterDone = false;
		var insertStarted = false;

		// CollectPropertyAccessors marks the accessor declarations in the block as "ignore" and
		// reports which accessors exist, their access levels and their modifiers.
		if (isProperty)
		{
			CollectPropertyAccessors(line, methodName, lines, lineIndex, out hasGetter, out hasSetter, out getterAccess, out setterAccess, out getterSuffix, out setterSuffix, out getterSealed, out setterSealed, out getterOverride, out setterOverride);
		}
		else
		{
			hasGetter = false;
			hasSetter = false;
		}

		var insertIndex = 0;
		var declIndent = Constants.GetWhitespaceAtStartOfString(line);
		string bodyIndent;
		// Property accessors are indented one Tab inside the declaration; method bodies take the
		// declaration's own indentation.
		if (isProperty)
			bodyIndent = declIndent + DorbevoCommonForConvertCPlusToJava.Tab;
		else
			bodyIndent = "";

		// namespaceCurrent follows namespace blocks while scanning, so a local (namespace-less)
		// qualification only matches within the declaring namespace.
		var namespaceCurrent = currentNamespace;
		var conditionalStart = -1;
		var conditionalSeen = false;

		for (var i = lineIndex + 1; i < lines.Count; i++)
		{
			var implLine = lines[i].TrimEnd();

			// Remembers the last conditional directive. It is forgotten after a second ordinary
			// code line past it, so only a directive that directly wraps the implementation is
			// carried along.
			if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode && implLine.TrimStart().StartsWith("#if", StringComparison.Ordinal) || SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && implLine.TrimStart().StartsWith("#If", StringComparison.Ordinal))
			{
				conditionalStart = i;
			}
			else if (conditionalStart > -1 && i > conditionalStart + 1 && implLine.Length > 0 && !implLine.TrimStart().StartsWith("#", StringComparison.Ordinal))
			{
				if (conditionalSeen)
				{
					conditionalStart = -1;
					conditionalSeen = false;
				}
				else
					conditionalSeen = true;
			}

			DorbevoCommonForConvertCPlusToJava.ExtractComment(ref implLine, out var implComments);
			if (implLine.Length == 0)
				continue;

			// Typedef and type replacements are applied first so that the implementation's
			// parameter types compare equal to the already converted declaration.
			TypedefTable.ApplyTypeReplacements(ref implLine, macroReplacements);
			TypeReplacementTable.ApplyReplacements(ref implLine);
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && genericListConverter != null)
				genericListConverter(ref implLine);

			if (implLine.TrimStart().StartsWith("namespace ", StringComparison.Ordinal) && LineBlockUtilities.IsFollowedByBlock(implLine, lines, i))
				namespaceCurrent = LineAnalysis.GetNamespaceName(implLine);

			var matchedName = "";
			var matched = false;
			// Operators are also compared with all spaces removed, because "operator +" and
			// "operator+" must match.
			if (Constants.IndexOfVariant(implLine, qualifiedName, 0, false, true) > -1 || isOperator && Constants.IndexOfVariant(implLine.Replace(" ", ""), qualifiedName.Replace(" ", ""), 0, true, true) > -1)
			{
				matchedName = qualifiedName;
				matched = true;
			}
			else if (namespaceCurrent == currentNamespace)
			{
				if (Constants.IndexOfVariant(implLine, localQualifiedName, 0, false, true) > -1 || isOperator && Constants.IndexOfVariant(implLine.Replace(" ", ""), localQualifiedName.Replace(" ", ""), 0, true, true) > -1)
				{
					matchedName = localQualifiedName;
					matched = true;
				}
			}

			// The match must open a block (a definition) and be a method header, or, for an
			// indexer, be followed directly by '['.
			if (!matched || !LineBlockUtilities.IsFollowedByBlock(implLine, lines, i))
				continue;

			if (!LineAnalysis.IsMethodHeader(implLine, className, true) && !(isIndexer && implLine.Replace(" ", "").IndexOf(matchedName + "[") > -1))
				continue;

			var matchesGetter = false;
			var matchesSetter = false;
			// For properties the header must name a declared accessor; getterDone and setterDone
			// track which ones have been moved.
			if (isProperty)
			{
				matchesGetter = hasGetter && implLine.Replace(" ", "").IndexOf(matchedName + "::" + _g1739._g1769, 0) > -1;
				matchesSetter = hasSetter && implLine.Replace(" ", "").IndexOf(matchedName + "::" + _g1739._g1796, 0) > -1;
				if (!matchesGetter && !matchesSetter)
					continue;
				if (matchesGetter)
					getterDone = true;
				else if (matchesSetter)
					setterDone = true;
			}
			else
			{
				// Overloads are told apart by parameter types; a mismatch keeps scanning for
				// another implementation.
				var implTypes = new string[0];
				var implNames = new string[0];
				var implSuffixes = new string[0];
				LineAnalysis.GetParameterParts(implLine, isIndexer, ref implTypes, ref implNames, ref implSuffixes);
				if (!ParameterTypesMatch(paramTypes, implTypes))
					continue;

				var args = "";
				var openPos = Constants.IndexOfVariant(implLine, openChar, 0);
				// A VB "(Of T)" generic list is skipped to reach the real parameter list.
				if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && implLine.Substring(openPos).StartsWith("(Of ", StringComparison.Ordinal))
				{
					var closeOf = Constants.GetPositionCloseSymbol(implLine, openPos, BracketType.Round);
					if (closeOf > -1)
						openPos = Constants.IndexOfVariant(implLine, openChar, closeOf);
				}
				var closePos = -1;
				if (openPos > -1)
				{
					closePos = Constants.GetPositionCloseSymbol(implLine, openPos, bracketType);
					args = Constants.GetChildOrParentString(implLine, openPos, closePos);
				}

				// Fills in parameter names and suffixes that the implementation left out but the
				// declaration has. Example: implementation "(int)" with declaration "(int x)"
				// becomes "(int x)".
				if (paramCount > 0 && args.Trim().Length > 0)
				{
					var newArgs = "";
					var argParts = Constants.SplitIgnoringNested(args, ',');
					for (var j = 0; j < argParts.Length; j++)
					{
						if (j > 0)
							newArgs += ", ";
						newArgs += argParts[j].Trim();
						if (paramNames[j].Length > 0 && implNames[j].Length == 0)
							newArgs = newArgs + " " + paramNames[j];
						if (paramSuffixes[j].Length > 0 && implSuffixes[j].Length == 0)
							newArgs += paramSuffixes[j];
					}
					Constants.ReplaceAt(ref implLine, openPos, 1 + closePos - openPos, openChar + newArgs + closeChar);
				}
			}

			var implIndent = Constants.GetWhitespaceAtStartOfString(implLine);
			// For methods the header is removed here because its text replaces line; for
			// properties the header moves along with the body in the loop below.
			if (!isProperty)
				lines.RemoveAt(i);

			if (isProperty)
			{
				if (!insertStarted)
				{
					insertIndex = lineIndex + 1;
					insertStarted = true;
				}
			}
			else
				insertIndex = lineIndex;

			// Carry the comments preceding the implementation over to the output
			var foundComments = false;
			// Walks upward from the implementation. Template lines are blanked, and comment and
			// blank lines are collected and marked "ignore". Converter-generated note lines are
			// skipped. At the first code line the collected comments are written to commentOutput
			// in their original order.
			var commentStack = new Stack<string>();
			for (var j = i - 1; j > -1; j--)
			{
				if (LineAnalysis.IsTemplateOrGenericSpecifier(lines[j]))
				{
					lines[j] = "ignore";
				}
				else if (lines[j].TrimStart().StartsWith("//", StringComparison.Ordinal) || lines[j].Trim().Length == 0)
				{
					var commentLine = lines[j];
					if (!commentLine.StartsWith("//ORIGINAL LINE: ") && !commentLine.StartsWith("//" + WarningHelper.NotePrefix) && !commentLine.StartsWith("//" + WarningHelper.ToDoPrefix) && !commentLine.StartsWith("//" + WarningHelper.WarningPrefix))
					{
						DorbevoCommonForConvertCPlusToJava.Reindent(ref commentLine, implIndent, declIndent);
						commentStack.Push(commentLine);
						foundComments = true;
					}
					lines[j] = "ignore";
				}
				else
				{
					if (!foundComments)
						break;

					// Leading blank lines collapse into a single newline before the first comment;
					// blank lines between comments are kept.
					var leading = true;
					var pendingBlank = false;
					while (commentStack.Count > 0)
					{
						var comment = commentStack.Pop();
						if (leading)
						{
							if (comment.Trim().Length == 0)
							{
								pendingBlank = true;
								continue;
							}
							leading = false;
						}
						if (pendingBlank)
						{
							if (commentOutput != null)
								commentOutput.Append(Constants.NewLineString);
							pendingBlank = false;
						}
						if (commentOutput != null)
							commentOutput.Append(Constants.NewLineString + comment);
					}
					break;
				}
			}

			// When a conditional directive wraps the implementation, the lines from that directive
			// up to the header go to conditionalLines and are blanked, unless conditionalLines is
			// null.
			if (conditionalStart > -1)
			{
				if (conditionalLines != null)
				{
					for (var j = conditionalStart; j < i; j++)
					{
						conditionalLines.Add(lines[j]);
						lines[j] = "ignore";
					}
				}
				conditionalStart = -1;
			}

			var getterModifiersAdded = false;
			var setterModifiersAdded = false;
			var level = 0;
			// Moves the block one line at a time, with the same remove-then-insert-above pattern
			// as MoveNestedTypeDefinition, so idx + 1 is always the next original line. The '{' is
			// expected alone on its own line.
			var idx = i - 1;
			while (true)
			{
				idx += 1;
				var bodyLine = lines[idx].TrimEnd();
				DorbevoCommonForConvertCPlusToJava.ExtractComment(ref bodyLine, out var bodyComments);

				// On the accessor header, "Name::" is removed, leaving the bare accessor name.
				if (isProperty && idx == i)
					Constants.ReplaceVariant(ref bodyLine, matchedName + "::", "", false);

				// Modifiers collected from the accessor declarations are appended to the moved
				// accessor header, once per accessor.
				if (matchesGetter && !getterModifiersAdded)
				{
					if (getterSealed)
						bodyLine = bodyLine + " " + _g1739._g1795;
					if (getterOverride)
						bodyLine = bodyLine + " " + _g1739._g1786;
					if (getterSuffix.Length > 0)
						bodyLine = bodyLine + " " + getterSuffix;
					getterModifiersAdded = true;
				}
				else if (matchesSetter && !setterModifiersAdded)
				{
					if (setterSealed)
						bodyLine = bodyLine + " " + _g1739._g1795;
					if (setterOverride)
						bodyLine = bodyLine + " " + _g1739._g1786;
					if (setterSuffix.Length > 0)
						bodyLine = bodyLine + " " + setterSuffix;
					setterModifiersAdded = true;
				}

				if (isProperty)
					DorbevoCommonForConvertCPlusToJava.Reindent(ref bodyLine, implIndent, bodyIndent);
				else
					DorbevoCommonForConvertCPlusToJava.Reindent(ref bodyLine, implIndent, declIndent);

				// Remaining qualified references to the member within the body are shortened to
				// the bare name.
				Constants.ReplaceVariant(ref bodyLine, matchedName, methodName, false);
				lines.RemoveAt(idx);
				insertIndex += 1;
				if (bodyComments.Length > 0)
					lines.Insert(insertIndex, bodyLine + " //" + bodyComments);
				else
					lines.Insert(insertIndex, bodyLine);

				if (LineBlockUtilities.StartsWithClosingBrace(bodyLine.Trim()))
				{
					level -= 1;
					if (level == 0)
						break;
				}
				else if (bodyLine.Trim() == "{")
				{
					level += 1;
				}
			}

			// Each match moves one accessor; the scan continues until every declared accessor has
			// been moved.
			if (isProperty)
			{
				if ((!hasGetter || getterDone) && (!hasSetter || setterDone))
					return true;
			}
			else
			{
				Constants.ReplaceVariant(ref implLine, matchedName, methodName, false);
				// Modifiers present in the declaration but missing from the implementation are
				// carried over: two are put in front, and the _g1739._g1795 and _g1739._g1786
				// tokens are appended at the end.
				var addStatic = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1797, 0, false, true) > -1 && Constants.IndexOfVariantFromLeftOperand(implLine, _g1739._g1797, 0, false, true) == -1;
				var addVirtual = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1810, 0, false, true) > -1 && Constants.IndexOfVariantFromLeftOperand(implLine, _g1739._g1810, 0, false, true) == -1;
				var addSealed = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1795, 0, false, true) > -1 && Constants.IndexOfVariantFromLeftOperand(implLine, _g1739._g1795, 0, false, true) == -1;
				var addOverride = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1786, 0, false, true) > -1 && Constants.IndexOfVariantFromLeftOperand(implLine, _g1739._g1786, 0, false, true) == -1;

				// markAsProperty puts "__" + _g1739._g1788 in front of the header.
				if (markAsProperty)
				{
					line = Constants.GetWhitespaceAtStartOfString(line) + (addStatic ? _g1739._g1797 + " " : "") + (addVirtual ? _g1739._g1810 + " " : "") + "__" + _g1739._g1788 + " " + implLine.Trim();
				}
				else
				{
					// Any "= ..." that followed ')' in the declaration is carried over. Example: a
					// declaration ending ") = 0;" adds " = 0" to the implementation header.
					var trailing = "";
					var assignPos = line.IndexOf(") =");
					if (assignPos > -1)
						trailing = line.Substring(assignPos + 1).TrimEnd(';', ' ');
					line = Constants.GetWhitespaceAtStartOfString(line) + (addStatic ? _g1739._g1797 + " " : "") + (addVirtual ? _g1739._g1810 + " " : "") + implLine.Trim() + trailing;
				}

				if (addSealed)
					line = line + " " + _g1739._g1795;
				if (addOverride)
					line = line + " " + _g1739._g1786;
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Parameter lists match when their counts are equal and each pair of types is equal, or when
	/// one type is "::"-qualified and ends with "::" plus the other. Example: "std::string" matches
	/// "string", but "A::B" does not match "C::B".
	/// </summary>
	internal static bool ParameterTypesMatch(string[] declaredTypes, string[] implementedTypes)
	{
		if (declaredTypes.Length != implementedTypes.Length)
			return false;

		for (var i = 0; i < declaredTypes.Length; i++)
		{
			bool same;
			if (declaredTypes[i] == implementedTypes[i])
				same = true;
			else if (declaredTypes[i].Contains("::") && declaredTypes[i].EndsWith("::" + implementedTypes[i], StringComparison.Ordinal))
				same = true;
			else if (implementedTypes[i].Contains("::") && implementedTypes[i].EndsWith("::" + declaredTypes[i], StringComparison.Ordinal))
				same = true;
			else
				same = false;

			if (!same)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Looks after lineIndex for an implementation named _g1739._g1796 + "_" + propertyName and
	/// moves its body, reindented, into the property block after lineIndex as a _g1739._g1796
	/// accessor. The implementation's parameter name becomes the _g1739._g1809 text. Returns true
	/// once a body has been moved.
	/// </summary>
	internal static bool MovePropertySetterImplementation(List<string> lines, string propertyName, string propertyType, int lineIndex, string indent, string currentNamespace, string className, Stack<IfTokenMethodsMap> typeStack, StringBuilder commentOutput, Dictionary<string, string> macroReplacements)
	{
		for (var i = lineIndex + 1; i < lines.Count; i++)
		{
			var line = lines[i];
			DorbevoCommonForConvertCPlusToJava.ExtractComment(ref line, out var comments);
			if (Constants.IndexOfVariant(line, _g1739._g1796 + "_" + propertyName, 0, false, true) > -1 && LineAnalysis.IsProperty2003(line))
			{
				var isImplementation = LineBlockUtilities.IsFollowedByBlock(line, lines, i);
				if (LineAnalysis.IsMethodHeader(line, "", isImplementation))
				{
					// A declaration found first is resolved by pulling its implementation up to
					// it; i-- then re-examines the same index, which now holds the implementation.
					if (!isImplementation)
					{
						var declaration = line.TrimEnd();
						if (MoveImplementationToDeclaration(ref declaration, lines, i, currentNamespace, commentOutput, className, typeStack, _g1739._g1796 + "_" + propertyName, false, false, true, false, out _, out _, macroReplacements, null))
						{
							lines[i] = declaration;
							i--;
						}
					}
					else
					{
						// The parameter type must match propertyType: in VB the last parameter is
						// checked, elsewhere there must be exactly one parameter.
						var paramTypes = LineAnalysis.GetParameterTypes(line, false);
						var paramNames = LineAnalysis.GetParameterNames(line);
						if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
						{
							if (propertyType != paramTypes[paramTypes.Length - 1])
								continue;
						}
						else if (paramTypes.Length != 1 || paramNames.Length != 1 || propertyType != paramTypes[0])
						{
							continue;
						}

						string valueName;
						if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
							valueName = paramNames[paramNames.Length - 1];
						else
							valueName = paramNames[0];

						// After RemoveAt(i), each body line is again removed at idx and inserted
						// above it, so the loop starting at i + 1 reads the lines in order. '{'
						// must stand alone on its line.
						var originalIndent = Constants.GetWhitespaceAtStartOfString(line);
						lines.RemoveAt(i);
						var insertIndex = lineIndex + 1;
						// VB accessors declare their parameter explicitly; C# and Java write only
						// the accessor token.
						if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
							lines.Insert(insertIndex, DorbevoCommonForConvertCPlusToJava.Tab + indent + _g1739._g1796 + "(ByVal " + _g1739._g1809 + " As " + propertyType + ")");
						else
							lines.Insert(insertIndex, DorbevoCommonForConvertCPlusToJava.Tab + indent + _g1739._g1796);

						var level = 0;
						var idx = i;
						while (true)
						{
							idx += 1;
							var bodyLine = lines[idx];
							DorbevoCommonForConvertCPlusToJava.ExtractComment(ref bodyLine, out var bodyComments);
							DorbevoCommonForConvertCPlusToJava.Reindent(ref bodyLine, originalIndent, indent);
							// The parameter name is replaced with the _g1739._g1809 text
							// throughout each body line.
							Constants.ReplaceVariant(ref bodyLine, valueName, _g1739._g1809, true, false, true);
							lines.RemoveAt(idx);
							insertIndex += 1;
							if (bodyComments.Length > 0)
								lines.Insert(insertIndex, DorbevoCommonForConvertCPlusToJava.Tab + bodyLine + " //" + bodyComments);
							else
								lines.Insert(insertIndex, DorbevoCommonForConvertCPlusToJava.Tab + bodyLine);

							if (LineBlockUtilities.StartsWithClosingBrace(bodyLine.Trim()))
							{
								level -= 1;
								if (level == 0)
									break;
							}
							else if (bodyLine.Trim() == "{")
							{
								level += 1;
							}
						}
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Getter counterpart of MovePropertySetterImplementation. It matches _g1739._g1769 + "_" +
	/// propertyName and moves the body only when the identifier just before the name equals
	/// propertyType.
	/// </summary>
	internal static bool MovePropertyGetterImplementation(List<string> lines, string propertyName, string propertyType, int lineIndex, string indent, string currentNamespace, string className, Stack<IfTokenMethodsMap> typeStack, StringBuilder commentOutput, Dictionary<string, string> macroReplacements)
	{
		for (var i = lineIndex + 1; i < lines.Count; i++)
		{
			var line = lines[i];
			DorbevoCommonForConvertCPlusToJava.ExtractComment(ref line, out var comments);
			if (Constants.IndexOfVariant(line, _g1739._g1769 + "_" + propertyName, 0, false, true) > -1 && LineAnalysis.IsProperty2003(line))
			{
				var isImplementation = LineBlockUtilities.IsFollowedByBlock(line, lines, i);
				if (LineAnalysis.IsMethodHeader(line, "", isImplementation))
				{
					if (!isImplementation)
					{
						var declaration = line.TrimEnd();
						if (MoveImplementationToDeclaration(ref declaration, lines, i, currentNamespace, commentOutput, className, typeStack, _g1739._g1769 + "_" + propertyName, false, false, true, false, out _, out _, macroReplacements, null))
						{
							lines[i] = declaration;
							i--;
						}
					}
					else
					{
						var namePos = line.IndexOf(_g1739._g1769 + "_" + propertyName, StringComparison.Ordinal);
						var returnType = Constants.GetVariableNameAtEnd(line.Substring(0, namePos));
						if (propertyType == returnType)
						{
							var originalIndent = Constants.GetWhitespaceAtStartOfString(line);
							lines.RemoveAt(i);
							var insertIndex = lineIndex + 1;
							lines.Insert(insertIndex, DorbevoCommonForConvertCPlusToJava.Tab + indent + _g1739._g1769);

							var level = 0;
							var idx = i;
							while (true)
							{
								idx += 1;
								var bodyLine = lines[idx];
								DorbevoCommonForConvertCPlusToJava.ExtractComment(ref bodyLine, out var bodyComments);
								DorbevoCommonForConvertCPlusToJava.Reindent(ref bodyLine, originalIndent, indent);
								lines.RemoveAt(idx);
								insertIndex += 1;
								if (bodyComments.Length > 0)
									lines.Insert(insertIndex, DorbevoCommonForConvertCPlusToJava.Tab + bodyLine + " //" + bodyComments);
								else
									lines.Insert(insertIndex, DorbevoCommonForConvertCPlusToJava.Tab + bodyLine);

								if (LineBlockUtilities.StartsWithClosingBrace(bodyLine.Trim()))
								{
									level -= 1;
									if (level == 0)
										break;
								}
								else if (bodyLine.Trim() == "{")
								{
									level += 1;
								}
							}
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Scans the declared property block after lineIndex. It records which accessors exist, the
	/// access label in force for each, any trailing assignment, and whether the _g1739._g1795 or
	/// _g1739._g1786 token appears. Every line inside the outer braces is marked "ignore"; the
	/// outer '{' and '}' lines are left in place.
	/// </summary>
	private static void CollectPropertyAccessors(string line, string propertyName, List<string> lines, int lineIndex, out bool hasGetter, out bool hasSetter, out string getterAccess, out string setterAccess, out string getterSuffix, out string setterSuffix, out bool getterSealed, out bool setterSealed, out bool getterOverride, out bool setterOverride)
	{
		hasGetter = false;
		hasSetter = false;
		getterAccess = "";
		setterAccess = "";
		getterSuffix = @"";
		setterSuffix = @"";
		getterSealed = false;
		setterSealed = false;
		getterOverride = false;
		setterOverride = false;

		var intLevel = 0;
		var currentAccess = "";
		var foundAccess = "";

		for (var i = lineIndex + 1; i < lines.Count; i++)
		{
			var strLine = lines[i];
			DorbevoCommonForConvertCPlusToJava.ExtractComment(ref strLine, out var strComments);

			// A line that is only an access label is consumed. A label followed by code is
			// stripped, and the code is still examined.
			if (IsAccessSpecifierLine(strLine, out foundAccess))
			{
				currentAccess = foundAccess;
				lines[i] = "ignore";
				continue;
			}
			if (RemoveAccessSpecifierLabel(ref strLine, out foundAccess))
				currentAccess = foundAccess;

			// The outer '{' does not get marked; a nested '{' falls through and is marked.
			if (strLine.Trim() == @"{")
			{
				intLevel += 1;
				if (intLevel == 1)
					continue;
			}
			else if (LineBlockUtilities.StartsWithClosingBrace(strLine.Trim()))
			{
				intLevel -= 1;
				if (intLevel == 0)
				{
					return;
				}
			}
			else if (Constants.IndexOfVariant(strLine, _g1739._g1811 + " " + _g1739._g1796, 0, false, true) > -1)
			{
				// Recognised by the _g1739._g1811 and _g1739._g1796 tokens separated by a space.
				hasSetter = true;
				if (currentAccess.Length > 0)
					setterAccess = currentAccess;
				setterSuffix = LineAnalysis.GetTrailingAssignment(strLine);
				setterSealed = Constants.IndexOfVariantFromLeftOperand(strLine, _g1739._g1795, 0, false, true) > -1;
				setterOverride = Constants.IndexOfVariantFromLeftOperand(strLine, _g1739._g1786, 0, false, true) > -1;
			}
			else if (Constants.IndexOfVariant(strLine, " " + _g1739._g1769, 0, false, true) > -1 || Constants.IndexOfVariant(strLine, "^" + _g1739._g1769, 0, false, true) > -1)
			{
				// Recognised by _g1739._g1769 preceded by a space or '^'.
				hasGetter = true;
				if (currentAccess.Length > 0)
					getterAccess = currentAccess;
				getterSuffix = LineAnalysis.GetTrailingAssignment(strLine);
				getterSealed = Constants.IndexOfVariantFromLeftOperand(strLine, _g1739._g1795, 0, false, true) > -1;
				getterOverride = Constants.IndexOfVariantFromLeftOperand(strLine, _g1739._g1786, 0, false, true) > -1;
			}

			lines[i] = "ignore";
		}
	}

	/// <summary>
	/// Writes the buffered blank and comment lines to one of three builders, then clears the
	/// buffer. Commented "#if" lines raise conditionalDepth, and an "#endif" marker while the depth
	/// is positive goes to the indented output. Any other line goes to indentedOutput when
	/// indentPending is set and keepWithMain is not, and to mainOutput otherwise.
	/// </summary>
	internal static void FlushPendingLines(List<string> pendingLines, StringBuilder output, bool indentPending, ref int conditionalDepth, StringBuilder mainOutput, StringBuilder indentedOutput, bool keepWithMain)
	{
		string strIfdefBlockFull;
		string strEndifBlockFull;
		// The marker prefix depends on a preprocessor setting: "//#if" when it is set, "///#if"
		// otherwise.
		if (SettingsPreprocessorAndConstants.NetBeansExplicitPreprocessor)
		{
			strIfdefBlockFull = "//#if";
			strEndifBlockFull = "//#endif";
		}
		else
		{
			strIfdefBlockFull = "///#if";
			strEndifBlockFull = "///#endif";
		}

		foreach (var strLine in pendingLines)
		{
			if (strLine.Length > 0)
			{
				// Without an open indented conditional, an endif marker belongs to the main
				// output.
				if (strLine.TrimStart().StartsWith(strEndifBlockFull, StringComparison.Ordinal))
				{
					if (conditionalDepth > 0)
					{
						conditionalDepth -= 1;
						if (indentedOutput.Length == 0)
							indentedOutput.Append(DorbevoCommonForConvertCPlusToJava.Tab + strLine);
						else
							indentedOutput.Append(Constants.NewLineString + DorbevoCommonForConvertCPlusToJava.Tab + strLine);
					}
					else
					{
						if (mainOutput.Length == 0)
							mainOutput.Append(strLine);
						else
							mainOutput.Append(Constants.NewLineString + strLine);
					}
				}
				else if (indentPending && !keepWithMain)
				{
					if (strLine.TrimStart().StartsWith(strIfdefBlockFull, StringComparison.Ordinal))
						conditionalDepth += 1;

					if (indentedOutput.Length == 0)
						indentedOutput.Append(DorbevoCommonForConvertCPlusToJava.Tab + strLine);
					else
						indentedOutput.Append(Constants.NewLineString + DorbevoCommonForConvertCPlusToJava.Tab + strLine);
				}
				else
				{
					if (mainOutput.Length == 0)
						mainOutput.Append(strLine);
					else
						mainOutput.Append(Constants.NewLineString + strLine);
				}
			}
			else
			{
				// Blank lines go to mainOutput or to output, and only once that builder already
				// has content, so no builder starts with a newline.
				if (keepWithMain)
				{
					if (mainOutput.Length > 0)
						mainOutput.Append(Constants.NewLineString);
				}
				else
				{
					if (output.Length > 0)
						output.Append(Constants.NewLineString);
				}
			}
		}

		pendingLines.Clear();
	}

	/// <summary>
	/// Removes up to two _g1739._g1749 tokens and then up to two "constexpr" words that stand
	/// before nameEnd, reducing nameEnd by each removed length. The original indentation is
	/// restored after each removal.
	/// </summary>
	internal static void RemoveConstFromConstructorHeader(ref string line, ref int nameEnd)
	{
		var strPrevSpace = Constants.GetWhitespaceAtStartOfString(line);

		for (var i = 1; i <= 2; i++)
		{
			// Strip off the accidentally unconverted 'const' from the constructor

			var constPos = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1749, 0, false, true);
			if (constPos <= -1 || constPos >= nameEnd)
				break;

			var l = _g1739._g1749.Length;
			line = line.Remove(constPos, l);
			nameEnd -= l;
			Constants.RemoveExtraWhitespace(ref line);

			// RemoveExtraWhitespace may alter leading whitespace, so the saved indentation is put
			// back.
			line = strPrevSpace + line.TrimStart();
		}

		for (var i = 1; i <= 2; i++)
		{
			// Strip off the accidentally unconverted 'constexpr' from the constructor

			var constexprPos = Constants.IndexOfVariantFromLeftOperand(line, @"constexpr", 0, false, true);
			if (constexprPos <= -1 || constexprPos >= nameEnd)
				break;

			var l = "constexpr".Length;
			line = line.Remove(constexprPos, l);
			nameEnd -= l;
			Constants.RemoveExtraWhitespace(ref line);

			line = strPrevSpace + line.TrimStart();
		}
	}

	/// <summary>
	/// Converts one method header. It strips syntax the targets lack, splits combined declarations,
	/// pulls an out-of-class body up to its declaration, and converts function pointers,
	/// destructors and special names. Through its out parameters it tells the caller what kind of
	/// header this was. restartLine with lineIndex decremented asks the caller to process the
	/// rewritten line again. skipOutput with an early return means the line has been fully
	/// replaced.
	/// </summary>
	internal static void ProcessMethodHeader(ref string line, ref LineCategory lineType, bool reportIssues, List<string> lines, ref int lineIndex, StringBuilder commentOutput, ref int insertIndex, bool inTypeBody, string className, bool isConstructor, string accessModifier, string pendingAttribute, Stack<IfTokenMethodsMap> typeStack, int typeDepth, ref bool insideMethod, bool isDefinition, Dictionary<string, string> macroReplacements, string ownerName, string currentNamespace, ref string getterAccess, ref string setterAccess, out bool restartLine, out bool skipOutput, out string methodName, out bool isIndexer, out bool isDeclarationOnly, out bool hasNewModifier, out bool isConstructorName, out bool implementationPending, out bool isMethodHeader, ExtractFunctionPointerReturnTypeMethod extractFunctionPointer, ConvertFunctionPointerReturnTypeMethod convertFunctionPointer, out bool hidesLegacyDispose, List<string> conditionalLines)
	{
		restartLine = false;
		skipOutput = false;
		methodName = "";
		isIndexer = false;
		isDeclarationOnly = false;
		hasNewModifier = false;
		isConstructorName = false;
		implementationPending = false;
		isMethodHeader = false;
		hidesLegacyDispose = false;

		// A "-> Type" that follows ')' outside any parentheses is a trailing return type. It is
		// cut off, keeping a final ';' if there was one.
		var idxArrowConversion = line.IndexOf(@"->");
		if (idxArrowConversion > -1 && Constants.GetPreviousNonWhitespaceChar(line, idxArrowConversion - 1) == ')')
		{
			if (!Constants.CharIsWithinParenthesesType(line, idxArrowConversion, BracketType.Round))
			{
				WarningHelper.AddWarning(CommentKind.ToDo, @"There is no " + SettingsLanguagesAndKeywords.LanguageName + @" equivalent to C++11 suffix return type syntax:");
				WarningHelper.AddStatementQuote();
				if (line.EndsWith(";"))
				{
					line = line.Substring(0, idxArrowConversion).TrimEnd() + ";";
				}
				else
				{
					line = line.Remove(idxArrowConversion).TrimEnd();
				}
			}
		}

		// After a split the line is a single declaration again, so its category is recomputed.
		if (lineType == LineCategory.MethodHeaderDeclaration || lineType == LineCategory.AbstractMethodHeader)
		{
			if (SplitCombinedMethodDeclarations(ref line, lines, ref insertIndex))
			{
				lineType = LineAnalysis.GetLineType(line, inTypeBody, className, lines, lineIndex, isConstructor, accessModifier.Length > 0, pendingAttribute);
			}
		}

		bool bFriendSkip;
		// bFriendSkip makes MoveImplementationToDeclaration look for the unqualified name.
		if (line.TrimStart().StartsWith(@"friend ", StringComparison.Ordinal))
		{
			if (reportIssues)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, SettingsLanguagesAndKeywords.LanguageName + @" has no concept of a 'friend' function:");
				WarningHelper.AddStatementQuote();
			}
			Constants.ReplaceVariant(ref line, @"friend ", @"", false, false, true);
			bFriendSkip = true;
		}
		else
			bFriendSkip = false;

		const string strVolatile = @"volatile ";
		if (line.TrimStart().StartsWith(strVolatile, StringComparison.Ordinal))
		{
			Constants.ReplaceVariant(ref line, strVolatile, @"", false, false, true);
		}

		if (lineType == LineCategory.MethodHeaderDeclaration || lineType == LineCategory.CPlusCLIMethod)
		{
			// Handles a "__property Type Name = { read = f, write = g };" form. Outside VB the
			// line must end with "};", while VB also accepts a final '}'. It builds a block with a
			// getter returning f and a setter assigning value to g.
			if (line.TrimStart().StartsWith(@"__property ", StringComparison.Ordinal))
			{
				if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && line.TrimEnd().EndsWith(@"}", StringComparison.Ordinal) || line.TrimEnd().EndsWith(@"};", StringComparison.Ordinal))
				{
					var eq = line.IndexOf('=');
					if (eq > -1 && Constants.GetNextNonWhitespaceChar(line, eq + 1) == '{')
					{
						var propertyName = Constants.GetVariableNameAtEnd(line.Substring(0, eq));
						if (propertyName.Length > 0)
						{
							var strReadField = "";
							var strWriteField = "";
							// read and write are matched as whole words after the '=' and must
							// themselves be followed by '='; the field names are read after that
							// '='.
							var readPos = Constants.IndexOfVariantFromLeftOperand(line, @"read", eq, false, true);
							if (readPos > 0 && Constants.GetNextNonWhitespaceChar(line, readPos + @"read".Length) == '=')
							{
								var intPos = line.IndexOf('=', readPos);
								strReadField = Constants.CPPGetNameAfterBinarySymbol(line, intPos, false, false).Trim();
							}
							var writePos = Constants.IndexOfVariantFromLeftOperand(line, @"write", eq, false, true);
							if (writePos > 0 && Constants.GetNextNonWhitespaceChar(line, writePos + @"write".Length) == '=')
							{
								var intPos = line.IndexOf('=', writePos);
								strWriteField = Constants.CPPGetNameAfterBinarySymbol(line, intPos, false, false).Trim();
							}
							if (strReadField.Length > 0 || strWriteField.Length > 0)
							{
								line = line.Substring(0, eq).TrimEnd();
								var strPrevSpace = Constants.GetWhitespaceAtStartOfString(line);
								var keywordPos = line.IndexOf("__property", StringComparison.Ordinal);
								var namePos = Constants.IndexOfVariantFromLeftOperand(line, propertyName, 0, false, true);
								var afterKeyword = keywordPos + "__property ".Length;
								// The property type is the text between "__property " and the
								// property name.
								var propertyType = line.Substring(afterKeyword, namePos - afterKeyword).Trim();
								insertIndex = insertIndex + 1;
								lines.Insert(insertIndex, strPrevSpace + @"{");
								if (strReadField.Length > 0)
								{
									insertIndex = insertIndex + 1;
									lines.Insert(insertIndex, strPrevSpace + DorbevoCommonForConvertCPlusToJava.Tab + propertyType + @" " + _g1739._g1769 + @"()");
									insertIndex = insertIndex + 1;
									lines.Insert(insertIndex, strPrevSpace + DorbevoCommonForConvertCPlusToJava.Tab + @"{");
									insertIndex = insertIndex + 1;
									if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
										lines.Insert(insertIndex, strPrevSpace + DorbevoCommonForConvertCPlusToJava.Tab + DorbevoCommonForConvertCPlusToJava.Tab + Constants.CapitalizeWords(_g1739._g1794) + " " + strReadField + ";");
									else
										lines.Insert(insertIndex, strPrevSpace + DorbevoCommonForConvertCPlusToJava.Tab + DorbevoCommonForConvertCPlusToJava.Tab + _g1739._g1794 + " " + strReadField + ";");
									insertIndex = insertIndex + 1;
									lines.Insert(insertIndex, strPrevSpace + DorbevoCommonForConvertCPlusToJava.Tab + @"}");
								}
								if (strWriteField.Length > 0)
								{
									insertIndex = insertIndex + 1;
									lines.Insert(insertIndex, strPrevSpace + DorbevoCommonForConvertCPlusToJava.Tab + _g1739._g1811 + " " + _g1739._g1796 + @"(" + propertyType + @" value)");
									insertIndex = insertIndex + 1;
									lines.Insert(insertIndex, strPrevSpace + DorbevoCommonForConvertCPlusToJava.Tab + @"{");
									insertIndex = insertIndex + 1;
									lines.Insert(insertIndex, strPrevSpace + DorbevoCommonForConvertCPlusToJava.Tab + DorbevoCommonForConvertCPlusToJava.Tab + strWriteField + @" = value;");
									insertIndex = insertIndex + 1;
									lines.Insert(insertIndex, strPrevSpace + DorbevoCommonForConvertCPlusToJava.Tab + @"}");
								}
								insertIndex = insertIndex + 1;
								lines.Insert(insertIndex, strPrevSpace + @"}");
								// The rewritten line is stored back, and lineIndex is stepped back
								// so the caller converts it again.
								Constants.ReplaceVariantFromLeftOperand(ref line, "__" + _g1739._g1788, _g1739._g1788, false, false, true);
								lines[lineIndex] = line;
								lineIndex = lineIndex - 1;
								restartLine = true;
								return;
							}
						}
					}
				}
			}

			// A header with no recognizable name is not emitted.
			isMethodHeader = true;
			var declaredName = LineAnalysis.GetMethodName(line);
			if (declaredName.Length == 0)
			{
				skipOutput = true;
				return;
			}

			// The implementation is moved only when reportIssues is set. When nothing is found,
			// implementationPending marks the header as a declaration only.
			if (reportIssues)
			{
				var isOperator = Constants.StringStartsWithIgnoringCase(declaredName, _g1739._g1785, false, true);
				getterAccess = @"";
				setterAccess = @"";
				var isAbstractMethod = LineAnalysis.IsProperty2003(line);

				if (MoveImplementationToDeclaration(ref line, lines, lineIndex, currentNamespace, commentOutput, className, typeStack, declaredName, bFriendSkip, isOperator, isAbstractMethod, lineType == LineCategory.CPlusCLIMethod, out getterAccess, out setterAccess, macroReplacements, conditionalLines))
				{
					lines[lineIndex] = line;
					lineIndex = lineIndex - 1;
					restartLine = true;
					return;
				}
				implementationPending = true;
			}
		}

		// Function-pointer conversion does not run for Java; the Java branch below skips the line
		// instead.
		if (isDefinition)
		{
			if (SettingsLanguagesAndKeywords.Language != CodeLanguage.JavaCode)
			{
				ConvertFunctionPointerToDelegate(ref line, lines, ref insertIndex, insideMethod, false, false, ownerName);
			}
		}

		if (LineAnalysis.IsFunctionPointerDeclaration(line))
		{
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
			{
				if (reportIssues)
				{
					WarningHelper.AddWarning(CommentKind.ToDo, @"There are no simple equivalents to function pointers in Java:");
				}
				// insideMethod is set to true here and the line is suppressed.
				insideMethod = true;
				skipOutput = true;
				return;
			}

			// Both delegates must be supplied; otherwise the function-pointer line passes through
			// unchanged.
			if (extractFunctionPointer != null && convertFunctionPointer != null)
			{
				if (extractFunctionPointer(line, out var functionPointerName))
				{
					convertFunctionPointer.Invoke(ref line, ref functionPointerName, lines, lineIndex, ref insertIndex, commentOutput, ownerName);
				}
			}
		}
		else if (line.EndsWith(@"]", StringComparison.Ordinal))
		{
			var idxOpening = Constants.GetIndexStartSymbol(line, line.Length - 1, BracketType.Square);
			if (idxOpening > 0)
			{
				if (Constants.GetPreviousNonWhitespaceChar(line, idxOpening - 1) == ')')
				{
					var strArray = line.Substring(idxOpening).Trim();
					if (Constants.ContainsCharNotIn(strArray, "[], "))
					{
						var strArrays = Constants.RemoveCharsNotIn(strArray, "[],");
						strArrays = strArrays.Replace("][", ",");
						line = line.Substring(0, idxOpening).TrimEnd();
						var idxOpen2 = Constants.GetPositionOpenSymbol(line, line.Length - 1, BracketType.Round);
						line = line.Substring(0, idxOpen2).TrimEnd() + strArrays + " " + line.Substring(idxOpen2 + 1);
						line = line.Substring(0, line.Length - 1);
					}
				}
			}
		}

		methodName = LineAnalysis.GetMethodName(line);

		// The copy assignment operator (_g1739._g1785 followed by " =") is renamed to
		// CopyMethodName.
		if (SettingsLanguagesAndKeywords.Language != CodeLanguage.JavaCode && methodName == _g1739._g1785 + @" =")
		{
			if (reportIssues)
			{
				WarningHelper.AddWarning(CommentKind.Note, @"This '" + CopyMethodName + @"' method was converted from the original " + SettingsLanguagesAndKeywords.TargetLanguageName + @" copy assignment operator:");
				WarningHelper.AddStatementQuote();
			}
			const string strOp = @" =";
			Constants.ReplaceVariant(ref line, _g1739._g1785 + strOp, CopyMethodName, false, false, true);
			methodName = CopyMethodName;
		}

		// A method named _g1739._g1780 is capitalized and made to carry _g1739._g1797. When it
		// takes argv, argv is renamed args in the header and the body, and lines starting with
		// "return 0" are dropped in a static int version. The return type becomes void when no
		// other value is returned, and an unused "int argc," parameter is removed.
		if (methodName == _g1739._g1780)
		{
			Constants.ReplaceVariant(ref line, _g1739._g1780, Constants.CapitalizeWords(_g1739._g1780), false, false, true);
			methodName = Constants.CapitalizeWords(_g1739._g1780);
			if (Constants.IndexOfVariant(line, _g1739._g1797, 0, false, true) == -1)
			{
				line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1797 + " " + line.Trim();
			}
			if (Constants.IndexOfVariantFromLeftOperand(line, "argv", 0, false, true) > -1)
			{
				var bodyEnd = LineBlockUtilities.FindBlockEnd(lines, lineIndex);
				if (bodyEnd > -1)
				{
					var strIntType = DataTypeHelper.GetTypeKeyword(DataType.Int);
					string strReturn;
					if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
						strReturn = @"Return";
					else
						strReturn = @"return";

					// Return handling applies only when the header starts with "static " plus the
					// int keyword, which the _g1739._g1797 prefixing above usually ensures.
					var bStatic = line.TrimStart().StartsWith(@"static " + strIntType + @" ", StringComparison.Ordinal);
					var bReturnsValue = false;
					var bUsesArgc = false;

					var argcPos = Constants.IndexOfVariantFromLeftOperand(line, "argc", 0, false, true);
					var bHasArgCArg = argcPos > -1;

					Constants.ReplaceVariantFromLeftOperand(ref line, "argv", "args", true, false, true);

					for (var i = lineIndex + 1; i < bodyEnd; i++)
					{
						var bodyLine = lines[i];
						Constants.ReplaceVariantFromLeftOperand(ref bodyLine, "argv", "args", true, false, true);
						lines[i] = bodyLine;
						// Bare "return 0" lines are replaced by "ignore"; any other value sets
						// bReturnsValue and keeps the int return type.
						if (bStatic && bodyLine.TrimStart().StartsWith(strReturn + " ", StringComparison.Ordinal))
						{
							if (bodyLine.TrimStart().StartsWith(strReturn + " 0", StringComparison.Ordinal))
							{
								lines[i] = "ignore";
							}
							else
								bReturnsValue = true;
						}
						if (bHasArgCArg)
						{
							if (Constants.IndexOfVariantFromLeftOperand(bodyLine, "argc", 0, false, true) > -1)
								bUsesArgc = true;
						}
					}
					if (!bReturnsValue)
						Constants.ReplaceVariantFromLeftOperand(ref line, strIntType, "void", false, false, true);

					// The parameter is removed only in the exact spelling "<int> argc,"; other
					// spacings stay.
					if (!bUsesArgc)
						if (line.Contains(strIntType + " argc,"))
							line = line.Replace(strIntType + " argc,", "");
				}
			}
		}

		// isDeclarationOnly decides whether a body is expected: pending implementations,
		// constructors without _g1739._g1797, abstract headers and non-VB API declarations have
		// none. Properties are declaration-only when their block contains _g1739._g1740.
		var bProperty2005 = lineType == LineCategory.ConvertibleIndexer2005;
		if (implementationPending)
		{
			isDeclarationOnly = true;
		}
		else if (isConstructor)
		{
			if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1797, 0, false, true) == -1)
			{
				isDeclarationOnly = true;
			}
		}
		else if (lineType == LineCategory.AbstractMethodHeader)
		{
			isDeclarationOnly = true;
		}
		else if (lineType == LineCategory.APIDeclaration && SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode)
		{
			isDeclarationOnly = true;
		}
		else
		{
			if (lineType == LineCategory.Property2005 || bProperty2005)
			{
				if (LineBlockUtilities.FindLineInBlock(lines, _g1739._g1740, lineIndex + 1, false, false, out _, "", false))
				{
					isDeclarationOnly = true;
				}
				else
				{
					isDeclarationOnly = false;
				}
			}
			else
			{
				isDeclarationOnly = false;
			}
		}

		// A leading _g1739._g1759 token is removed unless it introduces an operator or the line
		// contains "::operator".
		if (Constants.StringStartsWithIgnoringCase(line.TrimStart(), _g1739._g1759, false, true) && !Constants.StringStartsWithIgnoringCase(line.TrimStart(), _g1739._g1759 + " " + _g1739._g1785, false, true) && Constants.IndexOfVariant(line, @"::operator", 0, false, true) == -1)
		{
			Constants.ReplaceVariant(ref line, _g1739._g1759 + " ", "", false, false, true);
		}

		// A destructor becomes a Dispose-style header, and the line is then finalized with
		// skipOutput. RefCLIType classes get an explicit IDisposable.Dispose in C#, dispose() in
		// Java and Dispose() in VB. Ref2003Type classes get finalize headers in Java and VB and
		// stay unchanged in C#. Other classes get a Dispose whose modifiers depend on whether
		// Dispose is inherited and whether the destructor was marked with the _g1739._g1810 token.
		if (line.TrimStart().StartsWith(@"~", StringComparison.Ordinal) || line.TrimStart().StartsWith(_g1739._g1810 + @" ~", StringComparison.Ordinal))
		{
			var bVirtual = line.TrimStart().StartsWith(_g1739._g1810, StringComparison.Ordinal);
			if (typeDepth > 0 && ParseTree.GetTypeCategory(className) == TypeCategory.RefCLIType)
			{
				if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
					line = Constants.GetWhitespaceAtStartOfString(line) + (bVirtual ? _g1739._g1810 + " " : "") + _g1739._g1811 + @" IDisposable.Dispose()";
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
					line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1811 + @" dispose()";
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
					line = Constants.GetWhitespaceAtStartOfString(line) + @"Public " + (bVirtual ? "Overridable " : "") + @"Sub Dispose()";
			}
			else if (typeDepth > 0 && ParseTree.GetTypeCategory(className) == TypeCategory.Ref2003Type)
			{
				if (SettingsLanguagesAndKeywords.Language != CodeLanguage.CSharpCode)
				{
					if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
						line = Constants.GetWhitespaceAtStartOfString(line) + JavaFinalizeHeader;
					else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
						line = Constants.GetWhitespaceAtStartOfString(line) + VbFinalizeHeader;
				}
			}
			else
			{
				var bHasThrow = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1786, 0, false, true) > -1;

				// When Dispose is inherited, the new method overrides it if the destructor carried
				// the _g1739._g1810 token and hides it otherwise. hidesLegacyDispose reports this
				// to the caller.
				var bLegacySig = ParseTree.IsInheritedMember(@"Dispose", className, out _, out _, out _);

				if (bLegacySig)
					hidesLegacyDispose = true;

				if (reportIssues)
				{
					RemoveDefaultOrDeleteSpecifier(ref line);
					RemoveNoexcept(ref line);
				}

				if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
				{
					if (bLegacySig)
					{
						if (bVirtual)
							line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1790 + @" " + _g1739._g1786 + @" " + _g1739._g1811 + @" " + "Dispose()";
						else
							line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1790 + @" " + _g1739._g1782 + @" " + _g1739._g1811 + @" " + "Dispose()";
					}
					else
					{
						if (bVirtual)
							line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1790 + @" " + _g1739._g1810 + @" " + _g1739._g1811 + @" " + "Dispose()";
						else
							line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1790 + @" " + _g1739._g1811 + @" " + @"Dispose()";
					}
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
				{
					line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1790 + @" " + _g1739._g1811 + @" " + "dispose()";
				}
				else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
				{
					if (bLegacySig)
					{
						if (bVirtual)
							line = Constants.GetWhitespaceAtStartOfString(line) + "Public Overrides Sub Dispose()";
						else
							line = Constants.GetWhitespaceAtStartOfString(line) + "Public Shadows Sub Dispose()";
					}
					else
					{
						if (bVirtual)
							line = Constants.GetWhitespaceAtStartOfString(line) + "Public Overridable Sub Dispose()";
						else
							line = Constants.GetWhitespaceAtStartOfString(line) + "Public Sub Dispose()";
					}
				}

			}
			skipOutput = true;
			return;
		}

		// A "!Name" finalizer becomes "~Name" in C#, with a leading _g1739._g1810 token removed;
		// Java and VB get their finalize headers.
		if (line.TrimStart().StartsWith(@"!", StringComparison.Ordinal) || line.TrimStart().StartsWith(_g1739._g1810 + @" !", StringComparison.Ordinal))
		{
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
			{
				Constants.ReplaceVariant(ref line, @"!", @"~", false);

				if (line.TrimStart().StartsWith(_g1739._g1810 + @" ", StringComparison.Ordinal))
					Constants.ReplaceVariant(ref line, _g1739._g1810 + @" ", "", false, false, true);
			}
			else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
			{
				line = Constants.GetWhitespaceAtStartOfString(line) + JavaFinalizeHeader;
			}
			else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
			{
				line = Constants.GetWhitespaceAtStartOfString(line) + VbFinalizeHeader;
			}
			skipOutput = true;
			return;
		}

		// The parameter list ends at the last ']' for indexers and at the last ')' otherwise;
		// modifiers beyond it are moved to the front.
		isIndexer = lineType == LineCategory.ConvertibleIndexer2005 || lineType == LineCategory.NonConvertibleIndexer2005;
		int lastCharPos;
		if (isIndexer)
			lastCharPos = line.LastIndexOf(']');
		else
			lastCharPos = line.LastIndexOf(')');
		if (lastCharPos > -1)
		{
			MoveTrailingMethodModifiers(ref line, lastCharPos, out hasNewModifier);
		}

		RemoveCallingConventionModifiers(ref line);

		// Inside a class, a constructor is recognised by its name. Outside a class, "Name(" with
		// an optional leading _g1739._g1797 counts, unless the name is an operator, and so does
		// "Name::Name".
		if (className.Length > 0)
		{
			isConstructorName = className == methodName;
		}
		else
		{
			// The first form is a constructor written outside its class, which is reported with a
			// warning.
			if (line.TrimStart().StartsWith(methodName + @"(", StringComparison.Ordinal) || line.TrimStart().StartsWith(_g1739._g1797 + @" " + methodName + @"(", StringComparison.Ordinal))
			{
				if (Constants.StringStartsWithIgnoringCase(methodName, _g1739._g1785, false, true))
				{
					isConstructorName = false;
				}
				else
				{
					isConstructorName = true;
					if (reportIssues)
					{
						WarningHelper.AddWarning(CommentKind.Warning, @"The following constructor is declared outside of its associated class:");
					}
				}
			}
			else if (line.TrimStart().StartsWith(methodName + @"::" + methodName, StringComparison.Ordinal) || line.TrimStart().StartsWith(_g1739._g1797 + @" " + methodName + @"::" + methodName, StringComparison.Ordinal))
			{
				isConstructorName = true;
			}
			else
				isConstructorName = false;
		}
	}

	/// <summary>
	/// Decides where a buffered attribute goes. An "[assembly:" attribute replaces the line,
	/// without its ';'. Another attribute replaces the line only when the next code line is a
	/// preprocessor directive other than a region start; VB adds the " _" continuation.
	/// pendingAttribute is always emptied, so in every other case the attribute is not emitted
	/// here.
	/// </summary>
	internal static void EmitPendingAttribute(ref string line, ref string pendingAttribute, List<string> lines, int lineIndex)
	{
		int nextIndex;
		if (pendingAttribute.Trim().Replace(" ", "").StartsWith(@"[assembly:", StringComparison.Ordinal))
		{
			line = pendingAttribute.TrimEnd(';');
		}
		else if ((nextIndex = DorbevoCommonForConvertCPlusToJava.NextCodeLineIndex(lines, lineIndex + 1)) > -1 && lines[nextIndex].TrimStart().StartsWith(@"#", StringComparison.Ordinal))
		{
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
			{
				if (!lines[nextIndex].TrimStart().StartsWith("#Region", StringComparison.Ordinal))
				{
					line = pendingAttribute + " _";
				}
			}
			else if (!lines[nextIndex].TrimStart().StartsWith(@"#pragma region", StringComparison.Ordinal))
			{
				line = pendingAttribute;
			}
		}

		pendingAttribute = "";
	}

	internal static void HandleForwardTypeDeclaration(ref string line, List<string> lines, int lineIndex, string currentNamespace, Stack<IfTokenMethodsMap> typeStack, out bool moved)
	{
		moved = false;
		if (typeStack.Count == 0)
		{
			WarningHelper.AddWarning(CommentKind.Note, SettingsLanguagesAndKeywords.LanguageName + @" has no need of forward class declarations:");
			line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
		}
		else if (MoveNestedTypeDefinition(ref line, lines, lineIndex, currentNamespace, typeStack))
			moved = true;
		else
		{
			WarningHelper.AddWarning(CommentKind.ToDo, @"The implementation of the following type could not be found.");
			line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
		}
	}

	/// <summary>
	/// Keeps conversion state consistent across conditional branches. At #if, a clone of the
	/// current state is pushed when the block has an #else, and null otherwise. At #else/#elif the
	/// state is reset from that clone, so each branch starts from the state before the #if. At
	/// #endif the entry is popped.
	/// </summary>
	internal static void UpdateConditionalState(string directive, List<string> lines, int lineIndex, Stack<ConversionState> stateStack, ref ConversionState state)
	{
		if (directive.StartsWith(@"#if", StringComparison.Ordinal) || SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && directive.StartsWith("#If", StringComparison.Ordinal))
		{
			if (DorbevoCommonForConvertCPlusToJava.HasElseDirective(lines, lineIndex + 1))
			{
				stateStack.Push(state.Clone);
			}
			else
			{
				stateStack.Push((ConversionState)null);
			}
		}
		else if (directive.StartsWith(@"#else", StringComparison.Ordinal) || directive.StartsWith(@"#elif", StringComparison.Ordinal) || SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && directive.StartsWith("#Else", StringComparison.Ordinal))
		{
			// A null entry means there is no alternate branch to restore.
			if (stateStack.Count > 0 && stateStack.Peek() != null)
			{
				state = stateStack.Peek().Clone;
			}
		}
		else if (directive.StartsWith(@"#endif", StringComparison.Ordinal) || SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && directive.StartsWith("#End If", StringComparison.Ordinal))
		{
			if (stateStack.Count > 0)
			{
				stateStack.Pop();
			}
		}
	}

	/// <summary>
	/// A bare "asm" line inside a method starts a block, which TransformBlockLines handles as a
	/// whole. A single-line "asm ..." or asm("...") statement is commented out. Returns true when
	/// either form was handled; outside methods nothing happens.
	/// </summary>
	internal static bool CommentOutInlineAssembly(ref string line, bool insideMethod, List<string> lines, int lineIndex)
	{
		if (insideMethod && line.Trim() == @"asm")
		{
			WarningHelper.AddWarning(CommentKind.ToDo, SettingsLanguagesAndKeywords.LanguageName + @" does not allow embedded assembly instructions:");
			LineBlockUtilities.TransformBlockLines(ref line, lines, lineIndex);
			return true;
		}

		if (insideMethod && (line.TrimStart().StartsWith(@"asm ", StringComparison.Ordinal) || line.TrimStart().Replace(" ", "").StartsWith(@"asm(" + @"""", StringComparison.Ordinal)))
		{
			WarningHelper.AddWarning(CommentKind.ToDo, SettingsLanguagesAndKeywords.LanguageName + @" does not allow embedded assembly instructions:");
			line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
			return true;
		}

		return false;
	}

	internal static string MethodImplementationNotFoundWarning => @"The implementation of the following method could not be found:";
	internal static string MethodDeclarationNotFoundWarning => @"The original C++ declaration of the following method implementation was not found:";

	internal static bool InsertPendingImplementation(ref string line, Dictionary<string, List<NamedStringList>> pendingImplementations, List<string> lines, ref int insertIndex)
	{
		if (line.TrimStart().StartsWith("//") && line.Contains(MethodImplementationNotFoundMarker))
		{
			var intReturn = line.IndexOf(MethodImplementationNotFoundMarker, StringComparison.Ordinal);
			var strReturn = line.Substring(intReturn + MethodImplementationNotFoundMarker.Length);
			DorbevoCommonForConvertCPlusToJava.ExtractComment(ref strReturn, out var strComments);
			var intStart = strReturn.IndexOf('-');
			if (intStart > -1)
			{
				var strPos = strReturn.Substring(0, intStart);
				var strReturnType = strReturn.Substring(intStart + 1);
				// The marker and its payload are cut off the line in both outcomes.
				line = line.Substring(0, intReturn);
				if (pendingImplementations.ContainsKey(strPos))
				{
					var oneFoundMatch = false;
					for (var i = 0; i < pendingImplementations[strPos].Count; i++)
					{
						var pending = pendingImplementations[strPos][i];
						if (pending.Name == strReturnType)
						{
							// Lines whose first line is not indented get an extra Tab, so the
							// inserted body sits one level inside the type.
							var bNoExtraSpace = !pending.Items[0].StartsWith(" ");
							foreach (var strLine in pending.Items)
							{
								insertIndex = insertIndex + 1;
								lines.Insert(insertIndex, (bNoExtraSpace ? DorbevoCommonForConvertCPlusToJava.Tab : "") + strLine);
							}
							pendingImplementations[strPos].RemoveAt(i);
							if (pendingImplementations[strPos].Count == 0)
								pendingImplementations.Remove(strPos);
							oneFoundMatch = true;
							break;
						}
					}

					if (oneFoundMatch)
					{
						return true;
					}
				}
			}
			WarningHelper.AddWarning(CommentKind.ToDo, MethodImplementationNotFoundWarning);
			if (strComments.Length > 0)
				line = line + " //" + strComments;
		}
		return false;
	}

	/// <summary>
	/// Handles an implementation whose declaration was not found. markerText loses the marker and
	/// its payload. The qualifier in front of ".methodName" in line becomes ownerName, prefixed
	/// with any owner text given after ':' in the payload. The qualifier is then removed,
	/// destructor and finalizer names become Dispose or finalize headers, and extractBlock moves
	/// the block into blockLines. Returns false when ".methodName" or its qualifier is absent.
	/// </summary>
	internal static bool ExtractOrphanedMethodImplementation(ref string line, ref string markerText, List<string> lines, int lineIndex, List<string> blockLines, out string ownerName, out string methodName, ExtractBlockMethod extractBlock)
	{
		ownerName = "";

		var intReturn = markerText.IndexOf(OrphanedMethodImplementationMarker, StringComparison.Ordinal);
		var strReturn = markerText.Substring(intReturn + OrphanedMethodImplementationMarker.Length);

		var strUnexpected = "";

		var intStart = strReturn.IndexOf(':');
		if (intStart > -1)
		{
			methodName = strReturn.Substring(0, intStart).Trim();
			strUnexpected = strReturn.Substring(intStart + 1);
		}
		else
		{
			methodName = strReturn;
		}

		if (intReturn == 0)
		{
			markerText = "";
		}
		else
		{
			markerText = markerText.Substring(0, intReturn);
		}

		var strNextFunc = "." + methodName;
		var intStrNextFunc = line.IndexOf(strNextFunc, StringComparison.Ordinal);
		if (intStrNextFunc > -1)
		{
			var strPartialClassName = Constants.GetNamespaceAtEnd(line.Substring(0, intStrNextFunc));
			if (strPartialClassName.Length > 0)
			{
				// For get and set with a dotted qualifier, the code steps back one more dotted
				// segment, so the property segment becomes part of the method name and the rest
				// becomes the owner.
				if (strPartialClassName.Contains("."))
				{
					if (methodName == @"get" || methodName == @"set")
					{
						intStrNextFunc = line.LastIndexOf('.', intStrNextFunc - 1);
						strPartialClassName = Constants.GetNamespaceAtEnd(line.Substring(0, intStrNextFunc));
						methodName = Constants.GetNamespaceAtStart(line.Substring(intStrNextFunc + 1));
					}
				}

				ownerName = (strUnexpected.Length > 0 ? strUnexpected + @"." : "") + strPartialClassName;

				Constants.ReplaceVariant(ref line, strPartialClassName + "." + methodName, methodName, false, false, true);

				// Destructor headers follow the same target forms as in ProcessMethodHeader,
				// keeping an overridable flag where the line began with one.
				if (methodName.StartsWith("~", StringComparison.Ordinal))
				{
					if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
					{
						line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1790 + " " + _g1739._g1811 + " " + "dispose()";
					}
					else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
					{
						var bVirtual = line.TrimStart().StartsWith(_g1739._g1810, StringComparison.Ordinal);
						line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1790 + " " + (bVirtual ? _g1739._g1810 + " " : "") + _g1739._g1811 + " " + "Dispose()";
					}
					else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
					{
						var bVirtual = line.TrimStart().StartsWith("Overridable ", StringComparison.Ordinal);
						line = Constants.GetWhitespaceAtStartOfString(line) + "Public " + (bVirtual ? "Overridable " : "") + "Sub Dispose()";
					}
				}
				else if (methodName.StartsWith("!", StringComparison.Ordinal))
				{
					if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
					{
						line = Constants.GetWhitespaceAtStartOfString(line) + JavaFinalizeHeader;
					}
					else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
					{
						Constants.ReplaceVariant(ref line, "!", "~", false);
					}
					else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
					{
						line = Constants.GetWhitespaceAtStartOfString(line) + VbFinalizeHeader;
					}
				}

				extractBlock(ref line, lines, lineIndex, blockLines);
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Registers a type in ParseTree from a forward declaration using the _g1739._g1748 or
	/// _g1739._g1798 token. The name after that token is qualified with NspaceObjects.SpceMember
	/// when that is non-empty. A missing name registers nothing.
	/// </summary>
	internal static void RegisterForwardDeclaredType(string line)
	{
		var hasClass = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1748, 0, false, true) > -1;
		var hasStruct = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1798, 0, false, true) > -1;
		if (hasClass || hasStruct)
		{
			string strEnum;
			if (hasClass)
				strEnum = _g1739._g1748;
			else
				strEnum = _g1739._g1798;

			bool isLegacy2003;
			bool isManaged;
			if (Constants.IndexOfVariant(line, Legacy2003Marker, 0, true, true) > -1)
			{
				Constants.ReplaceVariant(ref line, Legacy2003Marker, "", true, true, true);
				isLegacy2003 = true;
				isManaged = false;
			}
			else
			{
				isLegacy2003 = false;
				// The type counts as managed when the _g1739._g1809 or _g1739._g1791 token
				// directly precedes the keyword; _g1739._g1809 also makes it a value type.
				if (Constants.IndexOfVariant(line, _g1739._g1809 + " " + strEnum, 0, false, true) > -1 || Constants.IndexOfVariant(line, _g1739._g1791 + " " + strEnum, 0, false, true) > -1)
					isManaged = true;
				else
					isManaged = false;
			}

			var strParent = LineAnalysis.GetNameAfterKeyword(line, strEnum);

			bool isValueType;
			if (Constants.IndexOfVariant(line, _g1739._g1809 + " " + strEnum, 0, false, true) > -1)
			{
				isValueType = true;
				if (strParent.Length == 0)
				{
					return; // nothing to store
				}
			}
			else
			{
				isValueType = false;
				if (strParent.Length == 0)
				{
					return; // nothing to store
				}
			}

			var typeKind = LineAnalysis.GetTypeKind(isLegacy2003, isManaged, isValueType, false, false);

			var namespaceName = NspaceObjects.SpceMember;
			string typeFullName;
			if (namespaceName.Length > 0)
				typeFullName = namespaceName + @"." + strParent;
			else
				typeFullName = strParent;
			ParseTree.RegisterType(strParent, typeFullName, "", typeKind, null, "");
		}
	}

	internal static bool IsStructDefinedInParameter(string parameter)
	{
		if (parameter.StartsWith(_g1739._g1798, StringComparison.Ordinal) && parameter.Contains("{"))
		{
			WarningHelper.AddWarning(CommentKind.ToDo, Application.ProductName + @" does not convert the long-outdated C practice of defining a struct in a parameter list:");
			return true;
		}
		return false;
	}

	internal static bool IsIndexableCollectionType(string typeName)
	{
		if (DorbevoCommonForConvertCPlusToJava.ListKeyCollections.Contains(typeName))
			return true;
		switch (typeName)
		{
			case "ClassicVector":
			case "ClassicMap":
				return true;
		}
		return false;
	}

	/// <summary>
	/// Extracts the header through the first parameter list. When that list contains a nested
	/// parenthesized group, the signature is rebuilt as the text before the nested '(' followed by
	/// ')' and the nested group, and true is returned. Example: "void f(a(b)) {" gives "void
	/// f(a)(b)". Without a nested group the plain header is returned with false; an unmatched '('
	/// gives "".
	/// </summary>
	internal static bool _g1124(string line, out string signature)
	{
		var intStart = line.IndexOf('(');
		var intStop = Constants.GetPositionCloseSymbol(line, intStart, BracketType.Round);
		if (intStop > -1)
		{
			signature = line.Substring(0, intStop + 1).Trim();
			var sub = signature.IndexOf('(', intStart + 1);
			if (sub > -1 && sub < intStop)
			{
				var sub2 = Constants.GetPositionCloseSymbol(signature, sub, BracketType.Round);
				if (sub2 > -1)
				{
					var strSub = signature.Substring(sub, 1 + sub2 - sub).Trim();
					signature = signature.Substring(0, sub) + @")" + strSub;
					return true;
				}
			}
		}
		else
			signature = "";
		return false;
	}

	/// <summary>
	/// Says whether a declaration without '=' needs an explicit default construction. It requires a
	/// plain class-typed variable: not an array, const, pointer, handle, reference or function
	/// pointer, and not string, object, a Classic...Iterator, an enum class, a function-pointer or
	/// managed-interface type, or a value type. Example: "Foo f;" with Foo a reference class gives
	/// true.
	/// </summary>
	internal static bool RequiresDefaultConstruction(string line, string variableType, bool isArray, bool isConst, bool isReference, bool isPointer, bool isHandle, bool isFunctionPointer)
	{
		if (!isArray && !isConst && !isPointer && !isHandle && !isReference && !isFunctionPointer && variableType != @"va_list" && !variableType.StartsWith(@"AnonymousInterface", StringComparison.Ordinal))
		{
			if (Constants.IndexOfVariant(line, '=', 0, false) == -1)
			{
				var blnString = DataTypeHelper.GetDataType(variableType) == DataType.String;

				var blnObject = DataTypeHelper.GetDataType(variableType) == DataType.Object;

				var blnClassicIterator = variableType.StartsWith("Classic") && variableType.EndsWith("Iterator"); //Just plain 'ClassicIterator' is not acceptable by itself

				var isEnumType = ParseTree.GetTypeCategory(variableType) == TypeCategory.EnumClass;

				var isFunctionPointerType = ParseTree.GetTypeCategory(variableType) == TypeCategory.FunctionPointerType;

				var isManagedInterfaceType = ParseTree.GetTypeCategory(variableType) == TypeCategory.ManagedInterface;

				var blnIsValueType = SettingsLanguagesAndKeywords.HasValueSemantics(variableType);

				// VB additionally requires that the line does not already say "As New".
				if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
				{
					if (!blnString && !blnObject && !blnClassicIterator)
					{
						if (!blnIsValueType)
						{
							if (!isFunctionPointerType)
							{
								if (!isManagedInterfaceType)
								{
									if (!isEnumType)
									{
										if (Constants.IndexOfVariantFromLeftOperand(line, "As New", 0, false, true) == -1)
										{
											return true;
										}
									}
								}
							}
						}
					}
				}
				else
				{
					if (!blnString && !blnObject && !blnClassicIterator)
					{
						if (!blnIsValueType)
						{
							if (!isFunctionPointerType)
							{
								if (!isManagedInterfaceType)
								{
									if (!isEnumType)
									{
										return true;
									}
								}
							}
						}
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Swaps a file name's last extension for the target source extension. When the resulting name
	/// is already in knownTypes, the extension is appended instead, so the name stays distinct.
	/// Example: "a.h" becomes "a" plus the extension, or "a.h" plus the extension when that first
	/// name is taken. A name without a dot is unchanged.
	/// </summary>
	internal static void ChangeToSourceExtension(ref string name, List<string> knownTypes)
	{
		var intDot = name.LastIndexOf('.');
		if (intDot > -1)
		{
			var strCheck = name.Substring(0, intDot) + SettingsLanguagesAndKeywords.LanguageSourceExtension;
			if (knownTypes.Contains(strCheck))
			{
				name = name + SettingsLanguagesAndKeywords.LanguageSourceExtension;
			}
			else
				name = strCheck;
		}
	}

	/// <summary>
	/// Classifies a blank or comment line. Inside a type or while state.Flag3, Flag4 or Flag12 is
	/// set, the line is deferred to the caller. Otherwise it is buffered into pendingLines and
	/// handled. The anonymous-namespace end marker is consumed outright outside Java, and a blank
	/// first line is dropped. Code lines come back neither handled nor deferred.
	/// </summary>
	internal static void HandleBlankOrCommentLine(string line, ConversionState state, int lineIndex, List<string> pendingLines, out bool handled, out bool deferred)
	{
		handled = false;
		deferred = false;

		if (line.Trim().Length == 0)
		{
			if (state.Flag3 || state.TypeStack.Count > 0 || state.Flag4 || state.Flag12)
			{
				deferred = true;
			}
			else if (lineIndex > 0)
			{
				pendingLines.Add("");
				handled = true;
			}
			else
			{
				handled = true;
			}
		}
		else
		{
			if (SettingsLanguagesAndKeywords.Language != CodeLanguage.JavaCode && line == SettingsLanguagesAndKeywords.LanguageCommentPrefix + AnonymousNamespaceEndMarker)
			{
				handled = true;
				return;
			}

			if (line.TrimStart().StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, StringComparison.Ordinal))
			{
				if (state.Flag3 || state.TypeStack.Count > 0 || state.Flag4 || state.Flag12)
				{
					deferred = true;
				}
				else
				{
					pendingLines.Add(line);
					handled = true;
				}
			}
		}
	}

	/// <summary>
	/// Rewrites the argument list after the _g1739._g1782 token in an event subscription. A first
	/// argument equal to _g1739._g1816 is dropped. A leading '&amp;' is stripped from each
	/// remaining argument, and an argument that is just a (possibly qualified) name is reduced to
	/// its last name. Example: "(X, &amp;Cls::Handler)", with X equal to that text, becomes
	/// "(Handler)".
	/// </summary>
	internal static void ConvertEventSubscriptionArguments(ref string line)
	{
		var idxBeforeEqual = Constants.IndexOfVariant(line, _g1739._g1782, 0);
		var idxParenAfterEqual = line.IndexOf('(', idxBeforeEqual + 1);
		if (idxParenAfterEqual > -1)
		{
			var strArgs = Constants.GetChildOrParentString(line, idxParenAfterEqual, BracketType.Round);
			var arrParts = Constants.SplitIgnoringNested(strArgs, ',');
			var strNewArgs = "(";
			var d = 0;
			for (var i = 0; i < arrParts.Length; i++)
			{
				arrParts[i] = arrParts[i].Trim();
				if (i == 0)
					if (arrParts[i] == _g1739._g1816)
						continue;
				d += 1;
				if (d > 1)
					strNewArgs += ", ";
				// d counts the arguments kept, so the dropped first argument does not leave a
				// leading comma.
				if (arrParts[i].StartsWith("&", StringComparison.Ordinal))
				{
					arrParts[i] = arrParts[i].TrimStart('&');
					if (arrParts[i] == Constants.GetNamespaceAtStart(arrParts[i]))
						strNewArgs += Constants.GetVariableNameAtEnd(arrParts[i]);
					else
						strNewArgs += arrParts[i];
				}
				else
					strNewArgs += arrParts[i];
			}
			strNewArgs += ")";
			var endingParen = Constants.GetPositionCloseSymbol(line, idxParenAfterEqual, BracketType.Round);

			Constants.ReplaceAt(ref line, idxParenAfterEqual, 1 + endingParen - idxParenAfterEqual, strNewArgs);
		}
	}

	/// <summary>
	/// For method and property header categories, flags a qualified member definition at position
	/// as an implementation without a declaration, warning when reportIssues is set. Every other
	/// category gives false.
	/// </summary>
	internal static void CheckOrphanImplementation(LineCategory lineType, string line, int position, bool reportIssues, out bool isOrphanImplementation)
	{
		switch (lineType)
		{
			case LineCategory.Property2003:
			case LineCategory.Property2005:
			case LineCategory.ConvertibleIndexer2005:
			case LineCategory.NonConvertibleIndexer2005:
			case LineCategory.MethodHeader:
			{
				isOrphanImplementation = LineAnalysis.IsQualifiedMemberDefinition(line, position);

				if (reportIssues && isOrphanImplementation)
				{
					WarningHelper.AddWarning(CommentKind.Warning, MethodDeclarationNotFoundWarning);
					WarningHelper.AddStatementQuote();
				}
				break;
			}
			default:
				isOrphanImplementation = false;
				break;
		}
	}

	/// <summary>
	/// Removes the stored omitted files from files. Unless _g19._g25 holds or silent is set, it
	/// also opens frmCPPFileSelection over both lists. A reported change is saved back; no change
	/// sets cancelled and returns before the header step. Finally, every omitted header's file name
	/// after its last backslash is registered as process-only.
	/// </summary>
	internal static void ApplyOmittedFiles(string projectKey, ref List<string> files, bool silent, out bool cancelled)
	{
		cancelled = false;

		var omittedFiles = TorbeLio.GetListOfStringsForKey(FilesToOmitKey, projectKey);

		// Both branches remove the omitted entries the same way; they differ only in showing the
		// selection dialog.
		if (_g19._g25)
		{
			foreach (string omittedFile in omittedFiles)
			{
				try
				{
					files.Remove(omittedFile);
				}
				catch
				{
				}
			}
		}
		else
		{
			foreach (string omittedFile in omittedFiles)
			{
				try
				{
					files.Remove(omittedFile);
				}
				catch
				{
				}
			}

			if (!silent)
			{
				new frmCPPFileSelection(_g19._g37, projectKey, ref files, ref omittedFiles, out var bChanged); // update dlg box contents
				if (bChanged)
				{
					TorbeLio.WriteListOfStringsForKey(FilesToOmitKey, projectKey, omittedFiles);
				}
				else
				{
					cancelled = true;
					return;
				}
			}
		}

		// Omitted headers are still read for their declarations. A path with no backslash is
		// skipped here.
		foreach (string strCheckFile in omittedFiles)
		{
			if (ConditionalCompilation.IsHeaderFile(strCheckFile))
			{
				var intLastSlash = strCheckFile.LastIndexOf("\\");
				if (intLastSlash > -1)
				{
					var strPhrase = strCheckFile.Substring(intLastSlash + 1).Trim();
					ConditionalCompilation.AddProcessOnlyFile(strPhrase);
				}
			}
		}
	}

	/// <summary>
	/// Builds the name of the class holding free-standing members from a file name. The last
	/// extension is dropped, the words are capitalized and the spaces removed, name characters are
	/// kept, and symbols such as '-' or '+' are spelled out as Minus or Plus. Any other character
	/// is dropped. An empty file name gives just "GlobalMembers".
	/// </summary>
	internal static void SetGlobalMembersClassName(string fileName)
	{
		var strResult = "";
		if (fileName.Length > 0)
		{
			int idx;
			string baseName;
			if ((idx = fileName.LastIndexOf('.')) > -1)
				baseName = Constants.CapitalizeWords(fileName.Substring(0, idx)).Replace(" ", "");
			else
				baseName = Constants.CapitalizeWords(fileName).Replace(" ", "");

			for (var i = 0; i < baseName.Length; i++)
			{
				var ch = baseName[i];
				if (Constants.IsValidNameStartLetter(ch) || char.IsDigit(ch) || ch == '_')
					strResult = strResult + ch;
				else if (ch == '*')
					strResult = strResult + "Star";
				else if (ch == '&')
					strResult = strResult + "Amp";
				else if (ch == '$')
					strResult = strResult + "Dollar";
				else if (ch == '?')
					strResult = strResult + "Question";
				else if (ch == '@')
					strResult = strResult + "At";
				else if (ch == '#')
					strResult = strResult + "Hash";
				else if (ch == '%')
					strResult = strResult + "Percent";
				else if (ch == '+')
					strResult = strResult + "Plus";
				else if (ch == '-')
					strResult = strResult + "Minus";
			}
		}
		globalMembersClassName = GlobalMembersPrefix + strResult;
	}

	internal static string GlobalMembersClassName => globalMembersClassName;

	internal static string DefineConstantsClassName => DefineConstantsName;

	internal static void TrimBaseTypeQualifiers(ref string line, List<ContextEntry> members)
	{
		foreach (var member in members)
		{
			if (member.Value.Length > 0)
			{
				Constants.ReplaceVariantFromLeftOperand(ref line, member.Value + @"::" + member.Name, member.Name, true, false, true); // Trim down things like Base::ClassType::Member to ClassType::Member
			}
		}
	}

	/// <summary>
	/// Qualifies references to each other member as "Context.Name", skipping local variables and
	/// variables of the owner type. Then it undoes the qualification after the _g1739._g1782 token
	/// and, when currentMember is set, at the start of the line.
	/// </summary>
	internal static void QualifyMemberReferences(ref string line, List<ContextEntry> members, string currentMember, string className)
	{
		foreach (var member in members)
		{
			if (member.Name != currentMember)
			{
				string ownerFullName;
				// Without a class name the global-members class is the owner.
				if (className.Length == 0)
					ownerFullName = GlobalMembersClassName;
				else
					ownerFullName = className;
				if (!SymbolTable.IsLocalVariable(member.Name))
				{
					if (ownerFullName.Length > 0 && SymbolTable.IsVariableOfType(member.Name, ownerFullName))
						continue;
					// The "&Name" form is replaced first, so its '&' is consumed instead of
					// becoming "&Context.Name" in the next call.
					Constants.ReplaceVariantFromLeftOperand(ref line, @"&" + member.Name, member.Context + "." + member.Name, true, false, true);
					Constants.ReplaceVariantFromLeftOperand(ref line, member.Name, member.Context + "." + member.Name, true, false, true);

					if (member.Value.Length > 0)
					{
						// Also trim things like Base::Member to ClassType::Member, and &Base::Member to &ClassType::Member
						Constants.ReplaceVariantFromLeftOperand(ref line, @"&" + member.Value + "::" + member.Name, member.Context + "." + member.Name, true, false, true);
						Constants.ReplaceVariantFromLeftOperand(ref line, member.Value + "::" + member.Name, member.Context + "." + member.Name, true, false, true);
					}
					Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1782 + " " + member.Context + "." + member.Name, _g1739._g1782 + " " + member.Name, true, false, true);

					if (currentMember.Length > 0)
					{
						if (Constants.StringStartsWithIgnoringCase(line.TrimStart(), member.Context + "." + member.Name))
						{
							Constants.ReplaceVariantFromLeftOperand(ref line, member.Context + "." + member.Name, member.Name, false, false, true);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Inside a type body, a line that is or starts with the _g1739._g1757 token has its whole
	/// block cut out into a new list in nestedBlocks; true tells the caller the line was consumed.
	/// </summary>
	internal static bool CollectNestedEnumBlock(ref string line, bool inTypeBody, List<string> lines, int lineIndex, List<List<string>> nestedBlocks)
	{
		if (inTypeBody)
		{
			if (line.Trim() == _g1739._g1757 || line.TrimStart().StartsWith(_g1739._g1757 + @" ", StringComparison.Ordinal))
			{
				var block = new List<string>();
				LineBlockUtilities.RemoveBlockAndCollect(ref line, lines, lineIndex, block);

				nestedBlocks.Add(block);

				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Inserts each collected block after lineIndex at that line's indentation. The first two lines
	/// and the last line keep that indentation, and the rest get one more Tab, matching a header,
	/// '{', body, '}' layout. The list is then cleared.
	/// </summary>
	internal static void InsertCollectedBlocks(List<string> lines, int lineIndex, List<List<string>> nestedBlocks)
	{
		if (nestedBlocks.Count > 0)
		{
			var indent = Constants.GetWhitespaceAtStartOfString(lines[lineIndex]);
			var intPos = lineIndex;

			foreach (var block in nestedBlocks)
			{
				for (var i = 0; i < block.Count; i++)
				{
					var strLine = block[i].Trim();

					if (i == 0 || i == 1 || i == block.Count - 1)
					{
						strLine = indent + strLine;
					}
					else
					{
						strLine = indent + DorbevoCommonForConvertCPlusToJava.Tab + strLine;
					}
					intPos = intPos + 1;
					lines.Insert(intPos, strLine);
				}
			}

			nestedBlocks.Clear();
		}
	}

	/// <summary>
	/// Prefixes each enum member reference with its enum name. Example: enum "Color" and member
	/// "Red" give "Color_Red".
	/// </summary>
	internal static void PrefixEnumMembers(ref string line, string enumName, List<string> enumMembers)
	{
		if (enumMembers.Count > 0 && enumName.Length > 0)
		{
			for (var i = 0; i < enumMembers.Count; i++)
			{
				Constants.ReplaceVariantFromLeftOperand(ref line, enumMembers[i], enumName + @"_" + enumMembers[i], true, false, true);
			}
		}
	}

	/// <summary>
	/// Splits an enum body line at commas, removes any leading attribute, and takes the name at the
	/// start of each item. When register is true it passes type, name and current namespace to
	/// DorbevoPointerCleanupUtility.AddDangerousMethod. VB trailing commas are trimmed first.
	/// </summary>
	internal static void RegisterEnumMembers(ref string line, string typeName, bool register)
	{
		var namespaceName = NspaceObjects.SpceMember;

		if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
		{
			line = line.TrimEnd(',');
		}

		if (line.Trim().Length > 0)
		{
			foreach (var part in Constants.SplitIgnoringNested(line, ','))
			{
				var strPart = part.Trim();

				if (strPart.Length == 0)
				{
					continue;
				}

				if (strPart.StartsWith(@"[", StringComparison.Ordinal))
				{
					LineBlockUtilities.RemoveAttribute(ref strPart);
				}

				var strInterface = Constants.GetVariableNameAtStart(strPart);

				if (register)
				{
					DorbevoPointerCleanupUtility.AddDangerousMethod(typeName, strInterface, namespaceName);
				}
			}
		}
	}

	/// <summary>
	/// Cuts the base list off a type header at the first single ':' and collects each base name
	/// without '^', the _g1739._g1810 token or its access prefix. Private and protected prefixes
	/// warn. A base without a prefix is public when defaultPublic is set or the header contains
	/// "ref class"/"ref struct", and private otherwise. inheritance holds the value set for the
	/// last base.
	/// </summary>
	internal static void ExtractBaseTypes(ref string line, bool defaultPublic, List<string> baseTypes, out InheritanceAccess inheritance)
	{
		inheritance = InheritanceAccess.NotApplicable;

		var intIdxOfFirstColon = Constants.IndexOfVariant(line, ':', 0, false);
		if (intIdxOfFirstColon > -1)
		{
			if (line[intIdxOfFirstColon + 1] != ':')
			{
				var strBases = line.Substring(intIdxOfFirstColon + 1);
				// "::template " inside a base name is tightened to "::".
				Constants.ReplaceVariantFromLeftOperand(ref strBases, @"::template ", @"::", true, false, true);
				line = line.Substring(0, intIdxOfFirstColon).TrimEnd();
				foreach (var basePart in Constants.SplitIgnoringNested(strBases, ','))
				{
					var strPart = basePart.Replace(" ^", "").Replace("^", "").Trim();
					Constants.ReplaceVariant(ref strPart, _g1739._g1810 + " ", "", false);

					var strAdjust = "";
					if (strPart.StartsWith(_g1739._g1787 + " ", StringComparison.Ordinal))
					{
						WarningHelper.AddStatementQuote();
						WarningHelper.AddWarning(CommentKind.ToDo, SettingsLanguagesAndKeywords.LanguageName + @" has no concept of 'private' inheritance:");
						inheritance = InheritanceAccess.PrivateInheritance;
						strAdjust = _g1739._g1787;
					}
					else if (strPart.StartsWith(_g1739._g1789 + " ", StringComparison.Ordinal))
					{
						WarningHelper.AddStatementQuote();
						WarningHelper.AddWarning(CommentKind.ToDo, SettingsLanguagesAndKeywords.LanguageName + @" has no concept of 'protected' inheritance:");
						inheritance = InheritanceAccess.ProtectedInheritance;
						strAdjust = _g1739._g1789;
					}
					else if (strPart.StartsWith(_g1739._g1790 + " ", StringComparison.Ordinal))
					{
						inheritance = InheritanceAccess.PublicInheritance;
						strAdjust = _g1739._g1790;
					}
					else
					{
						if (defaultPublic)
						{
							inheritance = InheritanceAccess.PublicInheritance;
						}
						else
						{
							var blnHasRefClass = Constants.IndexOfVariant(line, @"ref class", 0, false, true) > -1 || Constants.IndexOfVariant(line, @"ref struct", 0, false, true) > -1;

							if (blnHasRefClass)
								inheritance = InheritanceAccess.PublicInheritance;
							else
								inheritance = InheritanceAccess.PrivateInheritance;
						}
					}

					if (strAdjust.Length > 0)
						strPart = strPart.Substring(strAdjust.Length).TrimStart();

					baseTypes.Add(strPart);
				}
			}
		}
	}

	/// <summary>
	/// Removes _g1739._g1749 qualifiers through CppLineConversions.RemoveConstQualifiers and
	/// "constexpr " words; hadConst is true when either was present.
	/// </summary>
	private static void RemoveConstModifiers(ref string line, out bool hadConst)
	{
		var blnHasConst = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1749, 0, false, true) > -1;
		var blnHasConstExpr = Constants.IndexOfVariantFromLeftOperand(line, "constexpr", 0, false, true) > -1;
		if (blnHasConst || blnHasConstExpr)
		{
			if (blnHasConst)
			{
				CppLineConversions.RemoveConstQualifiers(ref line);
			}

			if (blnHasConstExpr)
			{
				Constants.ReplaceVariantFromLeftOperand(ref line, "constexpr ", "", false, false, true);
			}
		}
		hadConst = blnHasConst || blnHasConstExpr;
	}

	/// <summary>
	/// Order matters: RemoveStaticFromStaticConst and AddImplicitIntType both look at the
	/// _g1739._g1749 token, so they must run before RemoveConstModifiers deletes it.
	/// </summary>
	internal static void PrepareLocalDeclaration(ref string line, out bool isConst, out bool isVolatile)
	{
		RemoveTypeKeywordPrefix(ref line);
		RemoveSegmentAndPinKeywords(ref line, true);
		RemoveUnsupportedStorageKeywords(ref line, true);
		RemoveStaticFromStaticConst(ref line);
		AddImplicitIntType(ref line);
		RemoveConstModifiers(ref line, out isConst);
		isVolatile = Constants.IndexOfVariantFromLeftOperand(line, "volatile ", 0, false, true) > -1;
		if (isVolatile)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, "volatile ", "", false, false, true);
		}
	}

	/// <summary>
	/// Strips storage and qualifier words from a field declaration and reports them through the
	/// flags. It then reads the type and name. For static or static-with-_g1739._g1749 members it
	/// merges in the initializer from a later out-of-class definition. On a bit field it returns
	/// early, leaving the type, name and remaining flags at their defaults.
	/// </summary>
	internal static void PrepareFieldDeclaration(ref string line, string className, string accessModifier, List<string> lines, int lineIndex, out string variableName, out string variableType, out string arraySpec, out bool isStatic, out bool isConst, out bool hasStorageModifier, out bool isBitField, out bool isVolatile)
	{
		variableName = "";
		variableType = "";
		arraySpec = "";
		isStatic = false;
		isConst = false;
		hasStorageModifier = false;
		isBitField = false;
		isVolatile = false;

		RemoveTypeKeywordPrefix(ref line);
		RemoveSegmentAndPinKeywords(ref line, true);
		Constants.ReplaceVariantFromLeftOperand(ref line, @"mutable ", "", false, false, true);

		// Take care of unwanted (left-over) bitfield size indicator
		var intBitfield = Constants.IndexOfVariant(line, ':', 0, false);
		// A single ':' (not "::") is taken as a bit-field width.
		if (intBitfield > -1 && line.Length > intBitfield + 1 && line[intBitfield + 1] != ':')
		{
			WarningHelper.AddWarning(CommentKind.ToDo, SettingsLanguagesAndKeywords.LanguageName + @" does not allow bit fields:");
			isBitField = true;
			return;
		}

		hasStorageModifier = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1775, 0, false, true) > -1;
		if (hasStorageModifier)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1775 + " ", "", false, false, true);
		}

		// True only when both tokens were present. Because the static token is then already
		// removed, isStatic below is false and this flag carries that case.
		var bHasConstExpr = RemoveStaticFromStaticConst(ref line);

		AddImplicitIntType(ref line);

		// The _g1739._g1779 token is rewritten as the _g1739._g1749 token, so the const handling
		// below also covers it.
		if (line.IndexOf(_g1739._g1779) > -1)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1779 + @" ", _g1739._g1749 + @" ", false, false, true);
		}

		isStatic = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1797, 0, false, true) > -1;

		if (isStatic)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1797 + @" ", "", false, false, true);
		}

		if (accessModifier.Length > 0)
		{
			line = Constants.GetWhitespaceAtStartOfString(line) + accessModifier + @" " + line.TrimStart();
		}

		RemoveConstModifiers(ref line, out isConst);
		isVolatile = Constants.IndexOfVariantFromLeftOperand(line, "volatile ", 0, false, true) > -1;
		if (isVolatile)
		{
			Constants.ReplaceVariantFromLeftOperand(ref line, "volatile ", "", false, false, true);
		}

		// The type is read from the start of the line, minus any trailing '*'; the name and array
		// brackets follow it.
		var strWhat0 = Constants.CPPGetNameAfterBinarySymbol(line, -1, true, false);
		var strWhat = strWhat0.TrimEnd('*', ' ').TrimStart();

		variableName = LineAnalysis.GetNameAfter(line, strWhat, out arraySpec);
		variableType = LineAnalysis.RemoveTrailingBrackets(strWhat);

		if (variableType.Length > 0 && variableName.Length > 0 && className.Length > 0)
		{
			if (isStatic || bHasConstExpr)
			{
				var strVariable = line.IndexOf(strWhat);
				string strStarOrCaret;

				// The character after the type tells which pointer form to look for in the
				// out-of-class definition: '*', '^', '&' or "**".
				var strSomething = Constants.GetNextNonWhitespaceChar(line, strVariable + strWhat.Length);

				switch (strSomething)
				{
					case '*':
					case '^':
					case '&':
						if (line.Substring(strVariable + strWhat.Length).TrimStart().StartsWith(@"**"))
						{
							strStarOrCaret = @"**";
						}
						else
						{
							strStarOrCaret = strSomething.ToString();
						}
						break;
					default:
						strStarOrCaret = "";
						break;
				}

				ExtractOutOfClassInitializer(lines, lineIndex, className, variableName, variableType, strStarOrCaret, isConst, out var strAssignment);
				// The initializer is appended only when the declaration has no '=' of its own.
				if (strAssignment.Length > 0 && !line.Contains("="))
				{
					line = line.TrimEnd(';') + strAssignment;
				}
			}
		}
	}

	/// <summary>
	/// Guesses the type of an initializer. An expression starting with _g1739._g1782 gives the type
	/// name after it, any "&lt;...&gt;" as genericArgs, and bracket text reduced to "[],". Example:
	/// that token followed by " Foo&lt;int&gt;[10]" gives Foo, "&lt;int&gt;" and "[]". Otherwise
	/// DataTypeHelper is asked, and failing that a cast-like form may give the char type.
	/// </summary>
	internal static void InferTypeFromInitializer(string expression, out string typeName, out string genericArgs, out string arraySize)
	{
		typeName = "";
		genericArgs = "";
		arraySize = ""; // Array size

		expression = expression.TrimStart();

		if (expression.Length == 0)
		{
			return;
		}

		if (expression.StartsWith(_g1739._g1782 + " "))
		{
			typeName = Constants.GetNamespaceAtStart(expression.Substring(_g1739._g1782.Length + 1));
			if (typeName.Length > 0)
			{
				var intSearch = expression.IndexOf(typeName, _g1739._g1782.Length) + typeName.Length;

				if (intSearch < expression.Length)
				{
					var intLoc = -1;
					if (expression.Substring(intSearch).TrimStart().StartsWith("<"))
					{
						var intLoc2 = expression.IndexOf("<", intSearch);
						var intLoc3 = Constants.GetIndexCloseAngleBracket(expression, intLoc2);
						if (intLoc3 > -1)
						{
							genericArgs = expression.Substring(intLoc2, 1 + intLoc3 - intLoc2);
							intLoc = intLoc3 + 1;
						}
					}
					else
					{
						intLoc = intSearch;
					}

					// Array brackets are read after the generic arguments when those exist, and
					// directly after the name otherwise.
					if (intLoc > -1 && intLoc < expression.Length && expression.Substring(intLoc).TrimStart().StartsWith("["))
					{
						var intLoc4 = expression.IndexOf('[', intLoc);
						var intLoc5 = Constants.GetIndexCloseSymbol(expression, intLoc4, BracketType.Square);
						var strSpec = expression.Substring(intLoc4, 1 + intLoc5 - intLoc4);
						arraySize = Constants.RemoveCharsNotIn(strSpec, "[],");
					}
				}
				return;
			}
		}

		if (DataTypeHelper.TryGetExpressionType(expression, out typeName, out genericArgs, out arraySize))
		{
			return;
		}

		// When the text before the last parenthesized group is a name that ExpressionIsString
		// accepts, typeName becomes the char keyword.
		if (typeName.Length == 0 && expression.EndsWith(")"))
		{
			var intLoc = Constants.GetPositionOpenSymbol(expression, expression.Length - 1, BracketType.Round);
			if (intLoc > -1)
			{
				var castCandidate = expression.Substring(0, intLoc).Trim();
				if (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(castCandidate) && DataTypeHelper.ExpressionIsString(castCandidate)) // Possible C-style cast
				{
					typeName = DataTypeHelper.GetTypeKeyword(DataType.Char);
				}
			}
		}
	}

	/// <summary>
	/// Maps a Classic collection or iterator name (first resolved back through TypeReplacementTable
	/// unless NspaceObjects.FromIsCpp) to its std:: name and sets the collection flags. Unknown
	/// names pass through unchanged. Example: "ClassicSetIterator" gives
	/// "std::set&lt;?&gt;::iterator".
	/// </summary>
	internal static string MapClassicTypeToStdType(string typeName, string context, out bool isVector, out bool isSet, out bool isMap, out bool isMapIterator)
	{
		var nativeName = "";

		string strNamespace;
		if (NspaceObjects.FromIsCpp)
		{
			strNamespace = typeName;
		}
		else
		{
			var resolvedName = TypeReplacementTable.FindOriginalTypeName(typeName, context);
			if (resolvedName.Length == 0)
				strNamespace = typeName;
			else
				strNamespace = resolvedName;
		}

		switch (strNamespace)
		{
			case "ClassicVector":
				nativeName = "std::vector";
				break;
			case "ClassicVector<?>":
				nativeName = "std::vector<?>";
				break;
			case "ClassicMap":
				nativeName = "std::map";
				break;
			case "ClassicMap<?>":
				nativeName = "std::map<?>";
				break;
			case "ClassicQueue":
				nativeName = "std::queue";
				break;
			case "ClassicQueue<?>":
				nativeName = "std::queue<?>";
				break;
			case "ClassicLinkedList":
				nativeName = "std::list";
				break;
			case "ClassicLinkedList<?>":
				nativeName = "std::list<?>";
				break;
			case "ClassicStack":
				nativeName = "std::stack";
				break;
			case "ClassicStack<?>":
				nativeName = "std::stack<?>";
				break;
			case "ClassicSet":
				nativeName = "std::set";
				break;
			case "ClassicSet<?>":
				nativeName = "std::set<?>";
				break;
			case "ClassicVectorIterator":
				nativeName = "std::vector<?>::iterator";
				break;
			case "ClassicMapIterator":
				nativeName = "std::map<?>::iterator";
				break;
			case "ClassicQueueIterator":
				nativeName = "std::queue<?>::iterator";
				break;
			case "ClassicLinkedListIterator":
				nativeName = "std::list<?>::iterator";
				break;
			case "ClassicStackIterator":
				nativeName = "std::stack<?>::iterator";
				break;
			case "ClassicSetIterator":
				nativeName = "std::set<?>::iterator";
				break;
			case "String":
				nativeName = "std::string";
				break;
			case "RuntimeException":
				nativeName = "std::exception";
				break;
			default:
				nativeName = strNamespace;
				break;
		}

		ClassifyCollectionType(nativeName, out isVector, out isSet, out isMap, out isMapIterator);

		return nativeName;
	}

	/// <summary>
	/// At most one flag ends up true. vector and set are matched by prefix, so their
	/// "&lt;?&gt;::iterator" forms also count as vector or set. A generic map ending in
	/// "::iterator" counts as a map iterator. queue, list and stack set no flag.
	/// </summary>
	private static void ClassifyCollectionType(string typeName, out bool isVector, out bool isSet, out bool isMap, out bool isMapIterator)
	{
		isVector = false;
		isSet = false;
		isMap = false;
		isMapIterator = false;

		if (typeName.StartsWith("std::vector<") || typeName == "std::vector")
		{
			isVector = true;
			return;
		}
		if (typeName.StartsWith("std::set<") || typeName == "std::set")
		{
			isSet = true;
			return;
		}
		if (typeName == "std::map")
		{
			isMap = true;
			return;
		}
		if (typeName.StartsWith("std::map<"))
		{
			if (typeName.EndsWith("::iterator"))
			{
				isMapIterator = true;
				return;
			}
			isMap = true;
		}
	}

	/// <summary>
	/// Reverse mapping from std:: names to Classic names; std::exception maps to
	/// "java.lang.RuntimeException". Iterator types keep their generic arguments:
	/// "std::vector&lt;int&gt;::iterator" gives "ClassicVectorIterator&lt;int&gt;". Anything else
	/// is returned unchanged.
	/// </summary>
	internal static string MapStdTypeToClassicType(string typeName)
	{
		switch (typeName)
		{
			case "std::vector":
				return "ClassicVector";
			case "std::vector<?>":
				return "ClassicVector<?>";
			case "std::map":
				return "ClassicMap";
			case "std::map<?>":
				return "ClassicMap<?>";
			case "std::queue":
				return "ClassicQueue";
			case "std::queue<?>":
				return "ClassicQueue<?>";
			case "std::list":
				return "ClassicLinkedList";
			case "std::list<?>":
				return "ClassicLinkedList<?>";
			case "std::stack":
				return "ClassicStack";
			case "std::stack<?>":
				return "ClassicStack<?>";
			case "std::set":
				return "ClassicSet";
			case "std::set<?>":
				return "ClassicSet<?>";
			case "std::exception":
				return "java.lang.RuntimeException";
		}

		// const_iterator is mapped to the same Classic iterator as iterator.
		if (typeName.EndsWith(">::iterator") || typeName.EndsWith(">::const_iterator"))
		{
			var intGenericStart = typeName.IndexOf('<');
			var strGeneric = Constants.GetChildOrParentString(typeName, intGenericStart, BracketType.Angle);
			if (typeName.StartsWith("std::vector"))
			{
				return "ClassicVectorIterator<" + strGeneric + ">";
			}
			if (typeName.StartsWith("std::map"))
			{
				return "ClassicMapIterator<" + strGeneric + ">";
			}
			if (typeName.StartsWith("std::queue"))
			{
				return "ClassicQueueIterator<" + strGeneric + ">";
			}
			if (typeName.StartsWith("std::list"))
			{
				return "ClassicLinkedListIterator<" + strGeneric + ">";
			}
			if (typeName.StartsWith("std::stack"))
			{
				return "ClassicStackIterator<" + strGeneric + ">";
			}
			if (typeName.StartsWith("std::set"))
			{
				return "ClassicSetIterator<" + strGeneric + ">";
			}
		}

		return typeName;
	}

	/// <summary>
	/// Removes trailing cv-qualifiers from a method header, warning unless suppressWarnings is set.
	/// On declarations they are removed before ';' or before a pure "=0;"; on definitions, at the
	/// end of the line. "const volatile" is handled as one unit and ends the method; otherwise
	/// const or constexpr, and then volatile, are checked independently. Example: "int f() const;"
	/// gives "int f();", and "int f() const = 0;" gives "int f() = 0;".
	/// </summary>
	internal static void RemoveConstVolatileMethodQualifiers(ref string line, bool isDeclarationOnly, bool suppressWarnings)
	{
		// Normalizing to "const volatile" lets the combined checks below see a single spelling.
		Constants.ReplaceVariantFromLeftOperand(ref line, "volatile const", "const volatile", false, false, true);

		var bConstVolatile = false;
		if (isDeclarationOnly)
		{
			if (Constants.StringEndsWithIgnoringCase(line, "const volatile;", false, true))
			{
				bConstVolatile = true;
				line = line.TrimEnd(';', ' ');
				line = line.Substring(0, line.Length - "const volatile".Length).TrimEnd() + ';';
			}
			else if (line.Trim().Replace(" ", "").EndsWith("const volatile=0;"))
			{
				bConstVolatile = true;
				var idx = Constants.LastIndexOfVariantFromLeftOperand(line, "const volatile", line.Length - 1, false, true);
				line = line.Remove(idx, "const volatile".Length);
				Constants.RemoveExtraWhitespace(ref line);
			}
		}
		else if (Constants.StringEndsWithIgnoringCase(line, "const volatile", false, true))
		{
			bConstVolatile = true;
			line = line.Substring(0, line.Length - "const volatile".Length).TrimEnd();
		}

		if (bConstVolatile)
		{
			if (!suppressWarnings)
			{
				WarningHelper.AddWarning(CommentKind.Warning, "'const volatile' methods are not available in " + SettingsLanguagesAndKeywords.LanguageName + ":");
				WarningHelper.AddStatementQuote();
			}
			return;
		}

		var bConst = false;
		if (isDeclarationOnly)
		{
			if (Constants.StringEndsWithIgnoringCase(line, _g1739._g1749 + ";", false, true))
			{
				bConst = true;
				line = line.TrimEnd(';', ' ');
				line = line.Substring(0, line.Length - _g1739._g1749.Length).TrimEnd() + ';';
			}
			else if (Constants.StringEndsWithIgnoringCase(line, "constexpr;", false, true))
			{
				bConst = true;
				line = line.TrimEnd(';', ' ');
				line = line.Substring(0, line.Length - "constexpr".Length).TrimEnd() + ';';
			}
			else if (line.Trim().Replace(" ", "").EndsWith(_g1739._g1749 + "=0;"))
			{
				bConst = true;
				var idx = Constants.LastIndexOfVariantFromLeftOperand(line, _g1739._g1749, line.Length - 1, false, true);
				line = line.Remove(idx, _g1739._g1749.Length);
				Constants.RemoveExtraWhitespace(ref line);
			}
		}
		else if (Constants.StringEndsWithIgnoringCase(line, _g1739._g1749, false, true))
		{
			bConst = true;
			line = line.Substring(0, line.Length - _g1739._g1749.Length).TrimEnd();
		}
		else if (Constants.StringEndsWithIgnoringCase(line, "constexpr", false, true))
		{
			bConst = true;
			line = line.Substring(0, line.Length - "constexpr".Length).TrimEnd();
		}

		if (bConst)
		{
			if (!suppressWarnings)
			{
				WarningHelper.AddWarning(CommentKind.Warning, "'const' methods are not available in " + SettingsLanguagesAndKeywords.LanguageName + ":");
				WarningHelper.AddStatementQuote();
			}
		}

		var bVolatile = false;
		if (isDeclarationOnly)
		{
			if (Constants.StringEndsWithIgnoringCase(line, "volatile;", false, true))
			{
				bVolatile = true;
				line = line.TrimEnd(';', ' ');
				line = line.Substring(0, line.Length - "volatile".Length).TrimEnd() + ';';
			}
			else if (line.Trim().Replace(" ", "").EndsWith("volatile=0;"))
			{
				bVolatile = true;
				var idx = Constants.LastIndexOfVariantFromLeftOperand(line, "volatile", line.Length - 1, false, true);
				line = line.Remove(idx, "volatile".Length);
				Constants.RemoveExtraWhitespace(ref line);
			}
		}
		else if (Constants.StringEndsWithIgnoringCase(line, "volatile", false, true))
		{
			bVolatile = true;
			line = line.Substring(0, line.Length - "volatile".Length).TrimEnd();
		}

		if (bVolatile)
		{
			if (!suppressWarnings)
			{
				WarningHelper.AddWarning(CommentKind.Warning, "'volatile' methods are not available in " + SettingsLanguagesAndKeywords.LanguageName + ":");
				WarningHelper.AddStatementQuote();
			}
		}
	}

	/// <summary>
	/// Picks a name for the method that replaces an overloaded operator. When typeName already has
	/// an instance member named accessorName (queried with 1), "op_" is prefixed; when that name is
	/// also taken, "operator_" is used instead. Example: "Value" becomes "op_Value", or
	/// "operator_Value".
	/// </summary>
	internal static string GetOperatorAccessorName(string accessorName, string typeName)
	{
		if (SymbolTable.IsInstanceMemberOfType(accessorName, 1, typeName))
		{
			if (SymbolTable.IsInstanceMemberOfType(@"op_" + accessorName, 1, typeName))
				accessorName = @"operator_" + accessorName;
			else
				accessorName = @"op_" + accessorName;
		}

		return accessorName;
	}

	/// <summary>
	/// Rewrites a dereference of an object whose type overloads '*' into an accessor call: "*p"
	/// gives "p.Get()", or "Type.Get(p)" when isStatic is set, for an accessor named Get. A
	/// parenthesized "*(p)" keeps its parentheses, as "(p).Get()". start and end are moved to the
	/// identifier's new position.
	/// </summary>
	internal static void ConvertIndirectionOperator(ref string line, string identifier, string typeName, string accessorName, bool isStatic, ref int start, ref int end)
	{
		const string strP = @"*";
		accessorName = GetOperatorAccessorName(accessorName, typeName);

		if (start == 0)
			return;
		// blnWasConversion is the "*(" form, where the star applies to a parenthesized expression.
		var blnWasConversion = line.Substring(0, start).TrimEnd().EndsWith(strP + "(", StringComparison.Ordinal) || line.Substring(0, start).TrimEnd().EndsWith(strP + " (", StringComparison.Ordinal);
		if (blnWasConversion || line.Substring(0, start).TrimEnd().EndsWith(strP))
		{
			// Member and index access after the identifier are left alone.
			var ch = Constants.GetNextNonWhitespaceChar(line, end);
			if (ch == '.' || ch == '[')
				return;
			// A name, ')' or ']' before the star means multiplication, so the line is not changed.
			var idx = line.LastIndexOf(strP, start);
			if (idx > 0)
			{
				var ch2 = Constants.GetPreviousNonWhitespaceChar(line, idx - 1);
				if (Constants.IsValidNameStartLetter(ch2) || char.IsDigit(ch2) || ch2 == '_')
					return;
				if (ch2 == ')')
					return;
				if (ch2 == ']')
					return;
			}

			if (blnWasConversion)
			{
				var idx2 = line.LastIndexOf('(', start);
				var idx3 = Constants.GetPositionCloseSymbol(line, idx2, BracketType.Round);
				if (idx3 == -1)
					return;
				var strInside = line.Substring(idx2, 1 + idx3 - idx2);
				if (isStatic)
					Constants.ReplaceAt(ref line, idx, idx3 + 1 - idx, typeName + "." + accessorName + strInside);
				else
					Constants.ReplaceAt(ref line, idx, idx3 + 1 - idx, strInside + "." + accessorName + @"()");
			}
			else
			{
				if (isStatic)
					Constants.ReplaceAt(ref line, idx, end - idx, typeName + "." + accessorName + "(" + identifier + ")");
				else
					Constants.ReplaceAt(ref line, idx, end - idx, identifier + "." + accessorName + "()");
			}

			start = line.IndexOf(identifier, idx);
			end = start + identifier.Length;
		}
	}

	/// <summary>
	/// Rewrites "p-&gt;x" as "p.Get().x" for an overloaded '-&gt;', where Get is the chosen
	/// accessor name. start and end stay valid because the replaced text lies after end.
	/// </summary>
	internal static void ConvertArrowOperator(ref string line, string identifier, string typeName, string accessorName, ref int start, ref int end)
	{
		const string strP1 = @"->";
		accessorName = GetOperatorAccessorName(accessorName, typeName);

		if (end < line.Length)
		{
			if (line.Substring(end).StartsWith(strP1))
			{
				var idx = line.IndexOf(strP1, end);
				Constants.ReplaceAt(ref line, idx, strP1.Length, "." + accessorName + "().");
			}
		}
	}

	/// <summary>
	/// For each replacement entry of nativeType whose original member name appears in memberNames,
	/// registers the new member name with a fixed postfix appended in SymbolTable. Methods get
	/// default parameters from their argument text, variables are registered directly, instance
	/// members on collectionType and static ones on the entry's NewClassName. genericArgIndex and
	/// usesIteratorArgs are passed through.
	/// </summary>
	private static void RegisterMangledConversions(string nativeType, bool matchGeneric, List<string> memberNames, string collectionType, string iteratorType, int genericArgIndex, bool usesIteratorArgs)
	{
		var conversions = DorbevoMemberReplacementManager.GetArrayIfExists(nativeType, matchGeneric);
		if (conversions != null)
		{
			foreach (var conversion in conversions)
			{
				if (memberNames.Contains(conversion.ClassMemberName))
				{
					if (conversion.NewIsMethod)
					{
						CreateDefaultParameters(conversion.NewArguments, out var parameters, out var parameterCount);

						if (conversion.NewIsInstance)
						{
							SymbolTable.RegisterMethod(conversion.NewClassMemberName + @"DorbevoNameManglePostfix", collectionType, true, false, false, !conversion.NewIsInstance, parameterCount, parameterCount, parameters, false, iteratorType, "", "", true, false, false, false, TypeCategory.ClassicType, false, 0, false, genericArgIndex, usesIteratorArgs, true);
						}
						else
						{
							SymbolTable.RegisterMethod(conversion.NewClassMemberName + @"DorbevoNameManglePostfix", conversion.NewClassName, false, false, false, !conversion.NewIsInstance, parameterCount, parameterCount, parameters, false, iteratorType, "", "", true, false, false, false, TypeCategory.ClassicType, false, 0, false, genericArgIndex, usesIteratorArgs, true);
						}
					}
					else
					{
						if (conversion.NewIsInstance)
						{
							SymbolTable.RegisterVariable(conversion.NewClassMemberName + @"DorbevoNameManglePostfix", false, false, false, false, collectionType, true, iteratorType, false, 0, !conversion.NewIsInstance, false, false, TypeCategory.ClassicType, false, 0, false, false, false, false, "", "", false, genericArgIndex, usesIteratorArgs, true);
						}
						else
						{
							SymbolTable.RegisterVariable(conversion.NewClassMemberName + @"DorbevoNameManglePostfix", false, false, false, false, conversion.NewClassName, false, iteratorType, false, 0, !conversion.NewIsInstance, false, false, TypeCategory.ClassicType, false, 0, false, false, false, false, "", "", false, genericArgIndex, usesIteratorArgs, true);
						}
					}
				}
			}
		}
	}

	internal static void RegisterCollectionIteratorMembers()
	{
		var vectorIteratorName = @"ClassicVectorIterator<x, y>";
		TypeReplacementTable.ApplyReplacements(ref vectorIteratorName);
		string vectorIteratorType;
		var intType = vectorIteratorName.IndexOf('<');
		if (intType > -1)
			vectorIteratorType = vectorIteratorName.Substring(0, intType);
		else
			vectorIteratorType = vectorIteratorName;
		var vectorName = @"ClassicVector<x>";
		TypeReplacementTable.ApplyReplacements(ref vectorName);
		intType = vectorName.IndexOf('<');
		string vectorType;
		if (intType > -1)
			vectorType = vectorName.Substring(0, intType);
		else
			vectorType = vectorName;
		SymbolTable.RegisterMethod(@"begin", vectorType, true, false, false, false, 0, 0, null, false, vectorIteratorType, "", "", true, false, false, false, TypeCategory.ClassicType, false, 0, false, -1, true, true);

		SymbolTable.RegisterMethod(@"end", vectorType, true, false, false, false, 0, 0, null, false, vectorIteratorType, "", "", true, false, false, false, TypeCategory.ClassicType, false, 0, false, -1, true, true);

		MethodParameterInfo[] eraseParameters =
		{
			new MethodParameterInfo()
		};
		SymbolTable.RegisterMethod("erase", vectorType, true, false, false, false, 1, 1, eraseParameters, false, vectorIteratorType, "", "", true, false, false, false, TypeCategory.ClassicType, false, 0, false, -1, true, true);

		const string strV1 = @"std::vector";
		const bool blnV1 = true;

		// These lists restrict RegisterMangledConversions to exactly the members registered above
		// for the same type.
		var arrConversions = new List<string>();

		arrConversions.Add("begin");
		arrConversions.Add("end");
		arrConversions.Add("erase");

		RegisterMangledConversions(strV1, blnV1, arrConversions, vectorType, vectorIteratorType, -1, true);

		var setIteratorName = @"ClassicSetIterator<x, y>";
		TypeReplacementTable.ApplyReplacements(ref setIteratorName);
		intType = setIteratorName.IndexOf('<');
		string setIteratorType;
		if (intType > -1)
			setIteratorType = setIteratorName.Substring(0, intType);
		else
			setIteratorType = setIteratorName;
		var setName = @"ClassicSet<x>";
		TypeReplacementTable.ApplyReplacements(ref setName);
		intType = setName.IndexOf('<');
		string setType;
		if (intType > -1)
			setType = setName.Substring(0, intType);
		else
			setType = setName;
		SymbolTable.RegisterMethod(@"begin", setType, true, false, false, false, 0, 0, null, false, setIteratorType, "", "", true, false, false, false, TypeCategory.ClassicType, false, 0, false, -1, true, true);

		SymbolTable.RegisterMethod(@"end", setType, true, false, false, false, 0, 0, null, false, setIteratorType, "", "", true, false, false, false, TypeCategory.ClassicType, false, 0, false, -1, true, true);

		MethodParameterInfo[] setFindParameters =
		{
			new MethodParameterInfo()
		};
		SymbolTable.RegisterMethod("find", setType, true, false, false, false, 1, 1, setFindParameters, false, setIteratorType, "", "", true, false, false, false, TypeCategory.ClassicType, false, 0, false, -1, true, true);

		const string strV2 = @"std::set";
		const bool blnV2 = true;

		arrConversions = new List<string>();

		arrConversions.Add("begin");
		arrConversions.Add("end");
		arrConversions.Add("find");

		RegisterMangledConversions(strV2, blnV2, arrConversions, setType, setIteratorType, -1, true);

		var mapIteratorName = @"ClassicMapIterator<x, y>";
		TypeReplacementTable.ApplyReplacements(ref mapIteratorName);
		intType = mapIteratorName.IndexOf('<');
		string mapIteratorType;
		if (intType > -1)
			mapIteratorType = mapIteratorName.Substring(0, intType);
		else
			mapIteratorType = mapIteratorName;
		var mapName = @"ClassicMap<x, y>";
		TypeReplacementTable.ApplyReplacements(ref mapName);
		intType = mapName.IndexOf('<');
		string mapType;
		if (intType > -1)
			mapType = mapName.Substring(0, intType);
		else
			mapType = mapName;
		SymbolTable.RegisterMethod(@"begin", mapType, true, false, false, false, 0, 0, null, false, mapIteratorType, "", "", true, false, false, false, TypeCategory.ClassicType, false, 0, false, -1, true, true);

		SymbolTable.RegisterMethod(@"end", mapType, true, false, false, false, 0, 0, null, false, mapIteratorType, "", "", true, false, false, false, TypeCategory.ClassicType, false, 0, false, -1, true, true);

		MethodParameterInfo[] mapFindParameters =
		{
			new MethodParameterInfo()
		};
		SymbolTable.RegisterMethod("find", mapType, true, false, false, false, 1, 1, mapFindParameters, false, mapIteratorType, "", "", true, false, false, false, TypeCategory.ClassicType, false, 0, false, -1, true, true);

		const string strV3 = @"std::map";
		const bool blnV3 = true;

		arrConversions = new List<string>();

		arrConversions.Add("begin");
		arrConversions.Add("end");
		arrConversions.Add("find");

		RegisterMangledConversions(strV3, blnV3, arrConversions, mapType, mapIteratorType, -1, true);

		// first and second are registered as members of the map iterator type. In the mangled
		// registrations below they pass 0 and 1 as genericArgIndex, one for each of the map's two
		// generic arguments.
		SymbolTable.RegisterVariable("first", false, false, false, false, mapIteratorType, true, "", false, 0, false, false, false, TypeCategory.ClassicType, false, 0, false, false, false, false, "", "", false, 0, false, true);

		SymbolTable.RegisterVariable("second", false, false, false, false, mapIteratorType, true, "", false, 0, false, false, false, TypeCategory.ClassicType, false, 0, false, false, false, false, "", "", false, 1, false, true);

		const string strV4 = @"std::map<?>::iterator";
		const bool blnV4 = true;

		arrConversions = new List<string>();

		arrConversions.Add("first");

		RegisterMangledConversions(strV4, blnV4, arrConversions, mapIteratorType, "", 0, false);

		const string strV5 = @"std::map<?>::iterator";
		const bool blnV5 = true;

		var secondConversions = new List<string>();
		secondConversions.Add("second");

		RegisterMangledConversions(strV5, blnV5, secondConversions, mapIteratorType, "", 1, false);
	}

	/// <summary>
	/// Creates one default MethodParameterInfo for each top-level comma-separated part of
	/// parameterList. Example: "int a, map&lt;k, v&gt; b" gives 2, since the comma inside the angle
	/// brackets is nested. An empty list gives a count of 0 and null.
	/// </summary>
	private static void CreateDefaultParameters(string parameterList, out MethodParameterInfo[] parameters, out int parameterCount)
	{
		if (parameterList.Length == 0)
		{
			parameterCount = 0;
			parameters = null;
			return;
		}
		var parts = Constants.SplitIgnoringNested(parameterList, ',');
		parameterCount = parts.Length;

		parameters = new MethodParameterInfo[parameterCount];
		for (var i = 0; i < parameterCount; i++)
			parameters[i] = new MethodParameterInfo();
	}
}
