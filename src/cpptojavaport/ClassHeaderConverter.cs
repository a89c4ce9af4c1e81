using System;
using System.Collections.Generic;
using JavaConverter;

namespace cpptojavaport
{
	/// <summary>
	/// Holds no per-call state; the one field is the line-rewriting delegate read from the settings
	/// when the class is first used.
	/// </summary>
	internal static class LineAnalysis
	{
		/// <summary>
		/// Rewrites a line through its ref parameter. GetParameterParts, GetParameterNames,
		/// GetParameterTypes and GetMethodName call it only for VB and only when it is non-null,
		/// while IsVariableDeclaration calls it without either condition.
		/// </summary>
		private static LineModifier lineProcessor;

		/// <summary>
		/// Runs once before the first member is used, so the field keeps the delegate reference
		/// held at that moment and does not see a later change to OptionalLineProcessingMethod.
		/// </summary>
		static LineAnalysis()
		{
			lineProcessor = SettingsLanguagesAndKeywords.OptionalLineProcessingMethod;
		}

		/// <summary>
		/// Returns the category of one trimmed-or-raw source line. followedByBrace selects the
		/// block-header branch; otherwise the line must end in ';' unless the output is VB.
		/// className lets constructors be recognised, lines and lineIndex allow look-ahead into the
		/// following block, newSyntax switches the property and indexer handling, atFileLevel
		/// separates file-level declarations from member lines, and attributes carries the text of
		/// any attribute block so DllImport prototypes can be found. Any line that fits no rule
		/// comes back as Other.
		/// </summary>
		internal static LineCategory GetLineType(string line, bool followedByBrace, string className, List<string> lines, int lineIndex, bool newSyntax, bool atFileLevel, string attributes)
		{
			// The marker line is tested before the brace check, so it is classified the same way
			// whether or not a block follows; the cheap '$' search skips the trim for most lines.
			if (line.IndexOf('$') > -1 && line.TrimStart().StartsWith("$DorbevoFracturedBraceInitializerBody = "))
			{
				return LineCategory.FracturedBraceInitializer;
			}

			// The tests run in a fixed order and the first one that matches decides, so a line
			// that fits several predicates, for example one holding both an interface and a class
			// token, gets the earlier category.
			if (followedByBrace)
			{
				if (IsInterfaceHeader(line))
				{
					return LineCategory.InterfaceHeader;
				}
				if (IsEnumHeader(line))
				{
					return LineCategory.EnumHeader;
				}
				if (IsClassHeader(line))
				{
					return LineCategory.ClassHeader;
				}
				if (IsStructureHeader(line))
				{
					return LineCategory.StructureHeader;
				}
				if (IsEventDeclaration(line))
				{
					return LineCategory.EventDeclaration;
				}
				// Accepts a named namespace or a bare "namespace" line that opens an unnamed
				// namespace block.
				if (line.TrimStart().StartsWith("namespace ", StringComparison.Ordinal) || line.Trim() == "namespace")
				{
					return LineCategory.NamespaceStatement;
				}
				if (IsUnionHeader(line))
				{
					return LineCategory.UnionHeader;
				}
				if (IsExternHeader(line))
				{
					return LineCategory.ExternHeader;
				}
				// Passing true lets a single-word name before '(' count as a method when a body
				// follows; the property checks below then narrow the category.
				if (IsMethodHeader(line, className, true))
				{
					// True only for a non-2003 property whose body has no "{" line nested inside
					// another; such simple blocks are sorted into indexers or properties here.
					if (IsPropertyWithoutNestedBlocks(line, lines, lineIndex))
					{
						// With the newer syntax, the convertible-indexer test runs before the
						// non-convertible one. For C# and VB the first test accepts
						// multi-parameter indexers too, so they land in ConvertibleIndexer2005.
						if (newSyntax)
						{
							if (IsConvertibleIndexer(line))
							{
								return LineCategory.ConvertibleIndexer2005;
							}
							if (IsNonConvertibleIndexer(line))
							{
								return LineCategory.NonConvertibleIndexer2005;
							}
							return LineCategory.Property2005;
						}

						// Old-syntax headers count as properties only when the _g1739._g1740 token
						// appears in the block that starts on the next line; otherwise the block
						// is treated as a C++/CLI method.
						int abstractIndex;
						if (LineBlockUtilities.FindLineInBlock(lines, _g1739._g1740, lineIndex + 1, false, false, out abstractIndex, "", false))
						{
							if (IsConvertibleIndexer(line))
							{
								return LineCategory.ConvertibleIndexer2005;
							}
							if (IsNonConvertibleIndexer(line))
							{
								return LineCategory.NonConvertibleIndexer2005;
							}
							return LineCategory.Property2005;
						}
						return LineCategory.CPlusCLIMethod;
					}
					// Properties with nested blocks: the double-underscore 2003 form is tested
					// first, then indexers, then the 2005 form; anything left is an ordinary
					// method header.
					if (IsProperty2003(line))
					{
						return LineCategory.Property2003;
					}
					if (IsConvertibleIndexer(line))
					{
						return LineCategory.ConvertibleIndexer2005;
					}
					if (IsNonConvertibleIndexer(line))
					{
						return LineCategory.NonConvertibleIndexer2005;
					}
					if (IsProperty2005(line))
					{
						return LineCategory.Property2005;
					}
					return LineCategory.MethodHeader;
				}
			}
			else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode || line.EndsWith(";", StringComparison.Ordinal))
			{
				// Semicolon-terminated lines, or any non-brace line when the output is VB.
				// Delegate and event declarations are tested before method prototypes because they
				// also contain a parameter list.
				if (IsDelegateDeclaration(line))
				{
					return LineCategory.DelegateDeclaration;
				}
				if (IsEventDeclaration(line))
				{
					return LineCategory.EventDeclaration;
				}
				// false means a single-word name before '(' is only a method when it is a
				// constructor, a destructor or a finaliser, so plain calls such as "f(x);" do not
				// match.
				if (IsMethodHeader(line, className, false))
				{
					if (newSyntax)
					{
						// Every trailing ';' is removed so the property and indexer predicates see
						// the header without its terminator; the change is local to this call.
						line = line.TrimEnd(';');
						if (IsProperty2003(line))
						{
							return LineCategory.Property2003;
						}
						if (IsShorthandProperty(line))
						{
							return LineCategory.ShorthandProperty;
						}
						if (IsConvertibleIndexer(line))
						{
							return LineCategory.ConvertibleIndexer2005;
						}
						if (IsNonConvertibleIndexer(line))
						{
							return LineCategory.NonConvertibleIndexer2005;
						}
						if (IsProperty2005(line))
						{
							return LineCategory.Property2005;
						}
						return LineCategory.MethodHeader;
					}
					// Older-syntax prototypes: abstract declarations, DllImport prototypes and
					// shorthand properties are split out before the generic prototype category.
					if (IsAbstractMethod(line))
					{
						return LineCategory.AbstractMethodHeader;
					}
					if (IsApiDeclaration(line, attributes))
					{
						return LineCategory.APIDeclaration;
					}
					if (IsShorthandProperty(line))
					{
						return LineCategory.ShorthandProperty;
					}
					// Three call shapes are kept out of MethodHeaderDeclaration: a bare
					// "_g1769();" line, a line with " _g1769(" or " _g1769 (" whose spaceless form
					// ends in "();", and a line that starts with "_g1811 _g1796(" and ends in ';'.
					// Spaces are removed first, so "_g1769 ( );" still matches the first shape.
					if (line.Trim().Replace(" ", "") == _g1739._g1769 + "();" || ((line.Contains(" " + _g1739._g1769 + "(") || line.Contains(" " + _g1739._g1769 + " (")) && line.Trim().Replace(" ", "").EndsWith("();", StringComparison.Ordinal)) || (line.TrimStart().StartsWith(_g1739._g1811 + " " + _g1739._g1796 + "(", StringComparison.Ordinal) && line.TrimEnd().EndsWith(";", StringComparison.Ordinal)))
					{
						return LineCategory.Other;
					}
					// Any remaining method-shaped line ending in ';' is treated as a prototype.
					return LineCategory.MethodHeaderDeclaration;
				}

				// The test holds when the trimmed text left of the first '=' equals the trailing
				// name that GetNamespaceAtEnd takes from it, meaning nothing but a name is
				// assigned. That is a file-level declaration only at file scope and Other inside a
				// type.
				int equalsIndex = Constants.IndexOfVariant(line, '=', 0, false);
				if (equalsIndex > -1 && Constants.GetNamespaceAtEnd(line.Substring(0, equalsIndex).Trim()) == line.Substring(0, equalsIndex).Trim())
				{
					if (atFileLevel)
					{
						return LineCategory.FileLevelDeclaration;
					}
					return LineCategory.Other;
				}

				// With no '(' at all, a member line made only of one name, equal to the name
				// GetNamespaceAtStart reads from the line, is an access redeclaration. A line
				// starting with "namespace " is an alias, and anything else counts as a
				// declaration.
				int parenIndex = Constants.IndexOfVariant(line, '(', 0, false);
				if (parenIndex == -1)
				{
					if (!atFileLevel)
					{
						if (line.Trim().TrimEnd(';') == Constants.GetNamespaceAtStart(line))
						{
							return LineCategory.AccessRedeclaration;
						}
					}
					if (line.TrimStart().StartsWith("namespace ", StringComparison.Ordinal))
					{
						return LineCategory.NamespaceAlias;
					}
					return LineCategory.FileLevelDeclaration;
				}
				// An '=' that comes before the first '(' means the parenthesis belongs to the
				// initializer, as in "int x = f();", so the line is a declaration wherever it
				// appears.
				if (equalsIndex > -1 && equalsIndex < parenIndex)
				{
					return LineCategory.FileLevelDeclaration;
				}
			}
			return LineCategory.Other;
		}

		/// <summary>
		/// Flags are checked by priority: interface, then enum class, then the 2003 syntax, then
		/// the CLI syntax, with ClassicType as the fallback. For example is2003Syntax=true and
		/// isValueType=true give Value2003Type even when isCliType is also true, and
		/// isInterface=true wins over every other flag.
		/// </summary>
		internal static TypeCategory GetTypeKind(bool is2003Syntax, bool isCliType, bool isValueType, bool isInterface, bool isEnumClass)
		{
			if (isInterface)
			{
				return TypeCategory.ManagedInterface;
			}
			if (isEnumClass)
			{
				return TypeCategory.EnumClass;
			}
			if (is2003Syntax)
			{
				if (isValueType)
				{
					return TypeCategory.Value2003Type;
				}
				return TypeCategory.Ref2003Type;
			}
			if (isCliType)
			{
				if (isValueType)
				{
					return TypeCategory.ValueCLIType;
				}
				return TypeCategory.RefCLIType;
			}
			return TypeCategory.ClassicType;
		}

		/// <summary>
		/// Expects keyword to occur in line. Pointer, reference, handle, bracket and comma
		/// characters are trimmed from the text after the first keyword, and the leading qualified
		/// name is split at its last "::". If GetNamespaceAtStart yields "A::B::C", qualifier
		/// becomes "A::B" and "C" is returned; an unqualified name gives an empty qualifier.
		/// </summary>
		internal static string GetNameAfter(string line, string keyword, out string qualifier)
		{
			int keywordIndex = line.IndexOf(keyword, StringComparison.Ordinal);
			string afterKeyword = line.Substring(keywordIndex + keyword.Length);
			string name = Constants.GetNamespaceAtStart(afterKeyword.TrimStart('*', ' ', '&', '^', '%', '[', ']', ','));
			if (name.Contains("::"))
			{
				int separatorIndex = name.LastIndexOf("::");
				qualifier = name.Substring(0, separatorIndex);
				return name.Substring(separatorIndex + 2);
			}
			qualifier = "";
			return name;
		}

		/// <summary>
		/// The no-'(' condition keeps a function whose parameters or return type use the enum token
		/// from being read as an enum header.
		/// </summary>
		internal static bool IsEnumHeader(string line)
		{
			if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1757, 0, false, true) > -1 && line.IndexOf('(') == -1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Matches the event token either alone or with the double-underscore prefix of the older
		/// syntax.
		/// </summary>
		internal static bool IsEventDeclaration(string line)
		{
			if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1758, 0, false, true) > -1 || Constants.IndexOfVariantFromLeftOperand(line, "__" + _g1739._g1758, 0, false, true) > -1)
			{
				return true;
			}
			return false;
		}

		private static bool IsDelegateDeclaration(string line)
		{
			if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1752, 0, false, true) > -1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// A prototype is abstract when its spaceless text without semicolons ends in "=0", for
		/// example "virtual void f() = 0;" becomes "virtualvoidf()=0", or when it holds the
		/// _g1739._g1740 token. It is rejected if the _g1739._g1748 token also appears.
		/// </summary>
		private static bool IsAbstractMethod(string line)
		{
			if (line.Trim().TrimEnd(';').Replace(" ", "").EndsWith("=0", StringComparison.Ordinal) || Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1740, 0, false, true) > -1)
			{
				if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1748, 0, false, true) == -1)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only the attribute text is searched for DllImport; the line itself just needs a '(' so
		/// that it looks like a function prototype.
		/// </summary>
		private static bool IsApiDeclaration(string line, string attributes)
		{
			if (Constants.IndexOfVariant(attributes, "DllImport", 0, false, true) > -1)
			{
				int parenIndex = Constants.IndexOfVariant(line, '(', 0, false);
				if (parenIndex > -1)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A shorthand property has no parameter list and starts with the _g1739._g1788 token,
		/// optionally preceded by the _g1739._g1797 token, each followed by a space.
		/// </summary>
		private static bool IsShorthandProperty(string line)
		{
			if (line.IndexOf('(') == -1)
			{
				if (Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1788 + " ", false, true) || Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1797 + " " + _g1739._g1788 + " ", false, true))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Recognises declarations of the form "int (*fp)(int);". The line must start with a name
		/// that is not the _g1739._g1794 token, and its first parenthesis group must not be an
		/// operator name. No '=' may come before that group, a '*' must lie inside it, and a second
		/// balanced group must follow. Tracing "int (*fp)(int);": '(' at 4, '*' at 5 and ')' at 8,
		/// then the next non-blank character is '(' and that group closes, so the result is true.
		/// </summary>
		internal static bool IsFunctionPointerDeclaration(string line)
		{
			if (line.TrimStart().StartsWith("(", StringComparison.Ordinal))
			{
				return false;
			}
			if (line.TrimStart().StartsWith("*", StringComparison.Ordinal))
			{
				return false;
			}
			if (Constants.GetNamespaceAtStart(line.TrimStart()).Length == 0)
			{
				return false;
			}
			if (Constants.StringStartsWithIgnoringCase(line.TrimStart(), _g1739._g1794, false, true))
			{
				return false;
			}
			// In VB the capitalised form of the same keyword is rejected as well.
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && Constants.StringStartsWithIgnoringCase(line.TrimStart(), Constants.CapitalizeWords(_g1739._g1794), false, true))
			{
				return false;
			}

			int parenIndex = Constants.IndexOfVariant(line, '(', 0, false);
			if (parenIndex > -1)
			{
				if (Constants.IndexOfVariant(line.Substring(0, parenIndex), _g1739._g1785, 0, false, true) > -1)
				{
					return false;
				}
				int equalsIndex = line.IndexOf('=');
				if (equalsIndex > -1 && equalsIndex < parenIndex)
				{
					return false;
				}
				int closeParenIndex = Constants.GetPositionCloseSymbol(line, parenIndex, BracketType.Round);
				int asteriskIndex = Constants.IndexOfVariant(line, '*', parenIndex, false);
				if (asteriskIndex == -1 || asteriskIndex > closeParenIndex)
				{
					return false;
				}
				// Only a second parameter list that starts straight after the first group and is
				// closed makes this a function pointer; a cast such as "(T*)x" stops here.
				if (line.Length > closeParenIndex + 1 && Constants.GetNextNonWhitespaceChar(line, closeParenIndex + 1) == '(')
				{
					int parametersStart = line.IndexOf('(', closeParenIndex);
					int parametersEnd = Constants.GetPositionCloseSymbol(line, parametersStart, BracketType.Round);
					if (parametersEnd == -1)
					{
						return false;
					}
					return true;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// Spaces are removed first, so "template &lt;class T&gt;" and "generic &lt; typename T
		/// &gt;" both match.
		/// </summary>
		internal static bool IsTemplateOrGenericSpecifier(string line)
		{
			string compact = line.Trim().Replace(" ", "");
			if (compact.StartsWith("generic<", StringComparison.Ordinal) || compact.StartsWith("template<", StringComparison.Ordinal))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the names declared in a template specifier, or null when there is no '&lt;',
		/// when a ':' comes before the '&lt;', when the angle bracket is unclosed, or when any
		/// parameter lacks a "typename " or "class " prefix. Null therefore also covers non-type
		/// parameters such as "int N". For "template&lt;typename T, class U&gt;" the result is T
		/// and U.
		/// </summary>
		internal static List<string> GetTemplateParameterNames(string specifier)
		{
			int openIndex = Constants.IndexOfVariant(specifier, '<', 0, false);
			if (openIndex == -1)
			{
				return null;
			}
			int colonIndex = specifier.IndexOf(':');
			if (colonIndex > -1 && openIndex > colonIndex)
			{
				return null;
			}
			int closeIndex = Constants.GetIndexCloseAngleBracket(specifier, openIndex);
			if (closeIndex == -1)
			{
				return null;
			}

			string contents = Constants.GetChildOrParentString(specifier, openIndex, closeIndex);
			List<string> names = new List<string>();
			// The split ignores commas nested inside brackets, so a default such as "class A =
			// pair<int, int>" stays one parameter.
			foreach (string parameter in Constants.SplitIgnoringNested(contents, ','))
			{
				string name = parameter.Trim();
				if (name.StartsWith("typename "))
				{
					// Replace removes every "typename " in the parameter text, not only the
					// leading one.
					name = name.Replace("typename ", "");
				}
				else if (name.StartsWith("class "))
				{
					name = name.Replace("class ", "");
				}
				else
				{
					return null;
				}
				name = Constants.GetVariableNameAtStart(name);
				names.Add(name);
			}
			return names;
		}

		/// <summary>
		/// Rewrites value-initialisation of a template parameter, "T()", into the output language's
		/// default value: default(T) for C#, null for Java and Nothing for VB. A null list, as
		/// returned by GetTemplateParameterNames for unsupported specifiers, leaves the line
		/// unchanged.
		/// </summary>
		internal static void ReplaceTemplateDefaultConstructions(ref string line, List<string> parameterNames)
		{
			if (parameterNames != null)
			{
				foreach (string name in parameterNames)
				{
					if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
					{
						Constants.ReplaceVariantFromLeftOperand(ref line, name + "()", "default(" + name + ")", true, false, true);
					}
					else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
					{
						Constants.ReplaceVariantFromLeftOperand(ref line, name + "()", "null", true, false, true);
					}
					else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
					{
						Constants.ReplaceVariantFromLeftOperand(ref line, name + "()", "Nothing", true, false, true);
					}
				}
			}
		}

		/// <summary>
		/// Text before nameIndex has trailing pointer, reference, handle and tracking-reference
		/// characters removed, then the last operand name is taken as the return type.
		/// </summary>
		internal static string GetReturnTypeBefore(string header, int nameIndex)
		{
			string beforeName = header.Substring(0, nameIndex).TrimEnd(' ', '*', '&', '^', '%');
			return Constants.CPPGetNameBeforeBinarySymbol(beforeName, beforeName.Length, false).Trim();
		}

		/// <summary>
		/// Returns the text from the first '=' after the last ')' up to the end, minus trailing
		/// blanks and semicolons. For "void f() = 0;" that is "= 0". Without a ')' or a later '='
		/// it returns an empty string.
		/// </summary>
		internal static string GetTrailingAssignment(string line)
		{
			int closeParenIndex = line.LastIndexOf(')');
			if (closeParenIndex > -1)
			{
				int equalsIndex = line.IndexOf('=', closeParenIndex);
				if (equalsIndex > -1)
				{
					return line.Substring(equalsIndex).TrimEnd().TrimEnd(';');
				}
			}
			return "";
		}

		/// <summary>
		/// methodName must be a key of definitions; the indexer throws otherwise. The first pass
		/// walks the list in order and returns the first definition whose owner equals the current
		/// scope in dotted form, equals ownerName, or equals one of ownerName's generic arguments,
		/// the last case also setting matchedTemplateArgument. The second pass falls back to the
		/// first definition with no owner, and null means none fit.
		/// </summary>
		internal static MemberOwner FindMatchingDefinition(string methodName, Dictionary<string, List<MemberOwner>> definitions, Stack<IfTokenMethodsMap> scopes, string namespaceName, string ownerName, out bool matchedTemplateArgument)
		{
			matchedTemplateArgument = false;
			// GetQualifiedScope returns "N::Outer::" style text; turning "::" into '.' and
			// trimming the final dot gives "N.Outer" for comparison with OwnerName.
			string scope = GetQualifiedScope(namespaceName, scopes).Replace("::", ".").TrimEnd('.');

			foreach (MemberOwner definition in definitions[methodName])
			{
				if (definition.OwnerName == scope)
				{
					return definition;
				}
				// Owner-name matches apply only when both names are non-empty, so an unowned
				// definition can only be picked in the second pass.
				if (ownerName.Length > 0 && definition.OwnerName.Length > 0)
				{
					if (definition.OwnerName == ownerName)
					{
						return definition;
					}
					if (TemplateHelper.HasTemplateArguments(ownerName))
					{
						List<string> arguments = LineBlockUtilities.GetGenericArguments(ownerName);
						if (arguments != null)
						{
							foreach (string argument in arguments)
							{
								if (definition.OwnerName == argument)
								{
									matchedTemplateArgument = true;
									return definition;
								}
							}
						}
					}
				}
			}

			foreach (MemberOwner definition in definitions[methodName])
			{
				if (definition.OwnerName.Length == 0)
				{
					return definition;
				}
			}
			return null;
		}

		/// <summary>
		/// Detects an out-of-class member definition at brace depth 0, such as "int Foo::Bar(int
		/// x)". A "::~" or "::!" destructor or finaliser and a "Foo::Foo" constructor match at
		/// once. Otherwise the name before the last parameter list must be directly preceded by
		/// "::" or by "::operator". For "int Foo::Bar(int x)" the name is Bar and the text before
		/// it, "int Foo::", ends in "::".
		/// </summary>
		internal static bool IsQualifiedMemberDefinition(string header, int braceDepth)
		{
			if (braceDepth > 0)
			{
				return false;
			}
			if (header.Contains("::~") || header.Contains("::!"))
			{
				return true;
			}
			if (header.Contains("::"))
			{
				string firstWord = Constants.GetVariableNameAtStart(header);
				// The first word is compared with the word after "::", so "Vec::Vec(" matches but
				// "Vec::Size(" falls through to the general test.
				if (header.TrimStart().StartsWith(firstWord + "::" + firstWord, StringComparison.Ordinal))
				{
					return true;
				}
				int closeParenIndex = header.LastIndexOf(')');
				if (closeParenIndex > -1)
				{
					int openParenIndex = Constants.GetPositionOpenSymbol(header, closeParenIndex, BracketType.Round);
					if (openParenIndex > -1)
					{
						string name = Constants.GetVariableNameAtEnd(header.Substring(0, openParenIndex));
						if (name.Length > 0)
						{
							int nameIndex = header.LastIndexOf(name, openParenIndex);
							string beforeName = header.Substring(0, nameIndex);
							if (beforeName.EndsWith("::", StringComparison.Ordinal))
							{
								return true;
							}
							if (beforeName.TrimEnd().EndsWith("::operator", StringComparison.Ordinal))
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Looks back to the nearest code line before lineIndex. When that line is a control
		/// statement it returns true and reports the line's leading whitespace through indentation,
		/// which stays empty otherwise. Single-character lines such as "{" or "}" are excluded by
		/// the length check.
		/// </summary>
		internal static bool PreviousLineIsControlStatement(List<string> lines, int lineIndex, out string indentation)
		{
			indentation = "";
			if (lineIndex > 0)
			{
				int previousIndex = DorbevoCommonForConvertCPlusToJava.PreviousCodeLineIndex(lines, lineIndex - 1);
				if (previousIndex > -1)
				{
					string previousLine = lines[previousIndex].Trim();
					if (previousLine.Length > 1 && IsControlStatement(previousLine))
					{
						indentation = Constants.GetWhitespaceAtStartOfString(lines[previousIndex]);
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The text before the first '(' must equal one of the listed keywords exactly, so "if ("
		/// and "else if(" match while "myif(" does not. Without such a match, four more tokens are
		/// accepted as a line prefix.
		/// </summary>
		internal static bool IsControlStatement(string line)
		{
			int parenIndex = line.IndexOf('(');
			if (parenIndex > -1)
			{
				string keyword = line.Substring(0, parenIndex).Trim();
				switch (keyword)
				{
					case "if":
					case "else if":
					case "for":
					case "for each":
					case "while":
					case "switch":
					case "catch":
						return true;
				}
			}

			string trimmed = line.Trim();
			if (trimmed.Length < 2)
			{
				return false;
			}
			if (Constants.StringStartsWithIgnoringCase(trimmed, _g1739._g1753, false, true) || Constants.StringStartsWithIgnoringCase(trimmed, _g1739._g1755, false, true) || Constants.StringStartsWithIgnoringCase(trimmed, _g1739._g1805, false, true) || Constants.StringStartsWithIgnoringCase(trimmed, _g1739._g1764, false, true))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Accepts only non-2003 properties, then scans the lines after the header, skipping blank
		/// and comment-only lines and removing trailing comments. A line that is exactly "{" raises
		/// the depth, and reaching depth 2 makes the result false. A line starting with a closing
		/// brace lowers it, and the scan stops when the depth returns to 0. For example "{", "{",
		/// "}", "}" gives false, while a single "{ ... }" pair gives true.
		/// </summary>
		internal static bool IsPropertyWithoutNestedBlocks(string line, List<string> lines, int lineIndex)
		{
			if (!IsProperty(line))
			{
				return false;
			}
			if (IsProperty2003(line))
			{
				return false;
			}

			int depth = 0;
			bool result = true;
			for (int i = lineIndex + 1; i < lines.Count; i++)
			{
				string current = lines[i].Trim();
				if (current.Length != 0 && !current.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, StringComparison.Ordinal))
				{
					string comment;
					DorbevoCommonForConvertCPlusToJava.ExtractComment(ref current, out comment);
					if (current == "{")
					{
						depth++;
						if (depth > 1)
						{
							result = false;
						}
					}
					else if (LineBlockUtilities.StartsWithClosingBrace(current))
					{
						depth--;
						if (depth == 0)
						{
							break;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Finds " _g1769_" in the line. In C-family output the type is the qualified name just
		/// before it; in VB it is the name after the "As" that follows it. Without the marker the
		/// result is an empty string.
		/// </summary>
		internal static string GetGetterType(string line)
		{
			int getterIndex = line.IndexOf(" " + _g1739._g1769 + "_");
			if (getterIndex == -1)
			{
				return "";
			}
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
			{
				int asIndex = Constants.IndexOfVariantFromLeftOperand(line, "As", getterIndex);
				return Constants.GetNamespaceAtStart(line.Substring(asIndex + "As".Length));
			}
			return Constants.GetNamespaceAtEnd(line.Substring(0, getterIndex));
		}

		/// <summary>
		/// Finds " _g1796_" followed by a '('. In C-family output the type is the first name inside
		/// the parentheses; in VB it is the trailing name of the text up to the matching ')', where
		/// VB puts "As Type". It returns an empty string when the marker, the '(' or, in VB, the
		/// ')' is missing.
		/// </summary>
		internal static string GetSetterType(string line)
		{
			int setterIndex = line.IndexOf(" " + _g1739._g1796 + "_");
			if (setterIndex == -1)
			{
				return "";
			}
			int parenIndex = line.IndexOf('(', setterIndex);
			if (parenIndex == -1)
			{
				return "";
			}
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
			{
				int closeParenIndex = Constants.GetPositionCloseSymbol(line, parenIndex, BracketType.Round);
				if (closeParenIndex == -1)
				{
					return "";
				}
				return Constants.GetNamespaceAtEnd(line.Substring(0, closeParenIndex));
			}
			return Constants.GetNamespaceAtStart(line.Substring(parenIndex + 1));
		}

		/// <summary>
		/// Two tokens must form the whole line with a ';' and three others only need to start it;
		/// VB adds its own jump keywords as prefixes.
		/// </summary>
		private static bool IsJumpStatement(string line)
		{
			if (line.Trim() == _g1739._g1745 + ";" || Constants.StringStartsWithIgnoringCase(line.TrimStart(), _g1739._g1802, false, true) || line.Trim() == _g1739._g1750 + ";" || Constants.StringStartsWithIgnoringCase(line.TrimStart(), _g1739._g1794, false, true) || Constants.StringStartsWithIgnoringCase(line.TrimStart(), _g1739._g1770, false, true))
			{
				return true;
			}
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
			{
				if (Constants.StringStartsWithIgnoringCase(line.TrimStart(), "Exit", false, true) || Constants.StringStartsWithIgnoringCase(line.TrimStart(), "Throw", false, true) || Constants.StringStartsWithIgnoringCase(line.TrimStart(), "Continue", false, true) || Constants.StringStartsWithIgnoringCase(line.TrimStart(), "Return", false, true) || Constants.StringStartsWithIgnoringCase(line.TrimStart(), "GoTo", false, true))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Spaces are removed first, so "operator [] (" matches as well as "operator[](" built from
		/// the _g1739._g1785 token.
		/// </summary>
		internal static bool IsSubscriptOperator(string header)
		{
			return header.Trim().Replace(" ", "").IndexOf(_g1739._g1785 + "[](") > -1;
		}

		/// <summary>
		/// Takes the last name before the first '=' or, with no initializer, before the trailing
		/// semicolons: "int count = 0;" and "int count;" both give "count".
		/// </summary>
		internal static string GetDeclaredName(string line)
		{
			int equalsIndex = Constants.IndexOfVariant(line, '=', 0, false);
			if (equalsIndex > -1)
			{
				return Constants.GetVariableNameAtEnd(line.Substring(0, equalsIndex));
			}
			return Constants.GetVariableNameAtEnd(line.TrimEnd(';'));
		}

		/// <summary>
		/// Decides whether a statement declares variables by reducing it to "type declarator..."
		/// and checking what follows the first declarator name. isMemberPointer is set when the
		/// declarator contains "::*".
		/// </summary>
		internal static bool IsVariableDeclaration(string line, out bool isMemberPointer)
		{
			isMemberPointer = false;
			line = line.Trim();

			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
			{
				if (line.StartsWith(Constants.CapitalizeWords(_g1739._g1794) + " ", StringComparison.Ordinal))
				{
					return false;
				}
				if (line == Constants.CapitalizeWords(_g1739._g1794))
				{
					return false;
				}
			}
			else
			{
				// Outside VB a declaration must end in ';'. The one exception is a spaceless line
				// containing "=[" that ends in ')' or ']', as in a lambda initializer split across
				// lines.
				if (!line.EndsWith(";", StringComparison.Ordinal))
				{
					if (Constants.IndexOfVariant(line.Replace(" ", ""), "=[", 0, false, true) > -1)
					{
						if (line.EndsWith(")", StringComparison.Ordinal) || line.EndsWith("]", StringComparison.Ordinal))
						{
							return true;
						}
					}
					return false;
				}
				if (line.StartsWith(_g1739._g1794 + " ", StringComparison.Ordinal))
				{
					return false;
				}
				if (line == _g1739._g1794)
				{
					return false;
				}
			}

			// Statements that start with these keywords, or with the two tokens below, are never
			// declarations.
			if (line.StartsWith(_g1739._g1770 + " ", StringComparison.Ordinal) || line.StartsWith(_g1739._g1802 + " ", StringComparison.Ordinal) || line.StartsWith(_g1739._g1755 + " ", StringComparison.Ordinal))
			{
				return false;
			}
			if (Constants.StringStartsWithIgnoringCase(line, _g1739._g1767, false, true))
			{
				return false;
			}
			if (Constants.StringStartsWithIgnoringCase(line, "delete", false, true))
			{
				return false;
			}

			// After the rewrite, a line that is one operand with nothing but its semicolons, for
			// example a bare call or name, cannot declare anything.
			lineProcessor.Invoke(ref line);
			if (line.TrimEnd(';') == Constants.CPPGetNameAfterBinarySymbol(line, -1, false, false))
			{
				return false;
			}

			// Storage, calling-convention and qualifier keywords are removed so that the first
			// name on the line is the declared type.
			DorbevoConvertUtil.RemoveStaticFromStaticConst(ref line);
			if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode && line.TrimStart().StartsWith(_g1739._g1797 + " ", StringComparison.Ordinal))
			{
				line = line.Substring(_g1739._g1797.Length).TrimStart();
			}
			// A _g1739._g1749 declaration written as "token Name =" is accepted as soon as its
			// spaceless form shows the name directly followed by '='.
			if (Constants.StringStartsWithIgnoringCase(line, _g1739._g1749, false, true))
			{
				string constName = Constants.GetNamespaceAtStart(line.Substring(_g1739._g1749.Length));
				if (line.Replace(" ", "").StartsWith(_g1739._g1749 + constName + "=", StringComparison.Ordinal))
				{
					return true;
				}
			}
			// A leading '*' or '&' marks a dereference or address expression rather than a type.
			if (line.StartsWith("*", StringComparison.Ordinal) || line.StartsWith("&", StringComparison.Ordinal))
			{
				return false;
			}
			if (Constants.StringStartsWithIgnoringCase(line, _g1739._g1811, false, true))
			{
				return false;
			}

			DorbevoConvertUtil.RemoveTypeKeywordPrefix(ref line);
			DorbevoConvertUtil.RemoveSegmentAndPinKeywords(ref line, false);
			DorbevoConvertUtil.RemoveUnsupportedStorageKeywords(ref line, false);
			Constants.ReplaceVariantFromLeftOperand(ref line, "volatile ", "", false, false, true);
			DorbevoConvertUtil.RemoveCallingConventionModifiers(ref line);
			Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1761 + " ", "", false, false, true);
			Constants.ReplaceVariantFromLeftOperand(ref line, "constexpr ", "", false, false, true);
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
			{
				Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1797 + " ", "", false, false, true);
			}

			string typeName = Constants.GetNamespaceAtStart(line);
			// "decltype(expr) x" is accepted without further checks because the type is an
			// expression.
			if (typeName == "decltype" && Constants.GetNextNonWhitespaceChar(line, typeName.Length) == '(')
			{
				return true;
			}

			int spaceIndex;
			// Array-typed declarations such as "int[] a" or "T^[] a" must have a name letter after
			// the closing ']'; the declarator is then searched for from the first space after that
			// bracket.
			if (Constants.GetNextNonWhitespaceChar(line, typeName.Length) == '[' || line.Substring(typeName.Length).Replace(" ", "").StartsWith("^[", StringComparison.Ordinal) || line.Substring(typeName.Length).Replace(" ", "").StartsWith("*[", StringComparison.Ordinal))
			{
				int openBracketIndex = line.IndexOf('[');
				int closeBracketIndex = Constants.GetIndexCloseSymbol(line, openBracketIndex, BracketType.Square);
				if (closeBracketIndex > -1)
				{
					char next = Constants.GetNextNonWhitespaceChar(line, closeBracketIndex + 1);
					if (!Constants.IsValidNameLetter(next))
					{
						return false;
					}
					spaceIndex = Constants.IndexOfVariant(line, " ", closeBracketIndex);
				}
				else
				{
					return false;
				}
			}
			else
			{
				if (typeName.Length + 1 < line.Length)
				{
					// A pointer, reference or handle symbol stuck to the type, as in "int* p;",
					// gets a space in front so the first space lands right after the type; if it
					// does not, the first word was not a plain type.
					if (line[typeName.Length] == '^' || line[typeName.Length] == '&' || line[typeName.Length] == '*')
					{
						line = line.Insert(typeName.Length, " ");
					}
				}
				spaceIndex = Constants.IndexOfVariant(line, " ", 0);
				if (spaceIndex != typeName.Length)
				{
					return false;
				}
			}

			string remainder = line.Substring(spaceIndex + 1).Trim();
			if (remainder.IndexOf("::*") > -1)
			{
				isMemberPointer = true;
				return true;
			}

			// Declarator symbols are trimmed and the next name must be followed by '=', ',', '(',
			// '[', ';' outside VB, or the end of the line in VB. For "int * p;" the remainder "*
			// p;" becomes "p;", the name is p and the next character is ';', so the result is
			// true; "int a, b;" passes through the ','.
			remainder = remainder.TrimStart('*', '&', '^', '%', ' ');
			string name = Constants.GetVariableNameAtStart(remainder);
			if (name.Length == 0)
			{
				return false;
			}

			char following = Constants.GetNextNonWhitespaceChar(remainder, name.Length);
			if (following == '=' || (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode && following == ';') || (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && following == '\0') || following == ',' || following == '(' || following == '[')
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The name just before the first ':' of a base list is used; if that name is the interface
		/// keyword itself, or the header ends with the keyword, the interface is unnamed and the
		/// result is empty.
		/// </summary>
		internal static string GetInterfaceName(string line)
		{
			int colonIndex = Constants.IndexOfVariant(line, ':', 0, false);
			if (colonIndex > -1)
			{
				string name = Constants.GetVariableNameAtEnd(line.Substring(0, colonIndex));
				if (name == _g1739._g1776)
				{
					return "";
				}
				return name;
			}
			if (Constants.StringEndsWithIgnoringCase(line, _g1739._g1776, false, true))
			{
				return "";
			}
			return Constants.GetVariableNameAtEnd(line);
		}

		/// <summary>
		/// A bare "namespace" line names an unnamed namespace, so an empty string is returned.
		/// </summary>
		internal static string GetNamespaceName(string line)
		{
			if (line.Trim() == "namespace")
			{
				return "";
			}
			return Constants.GetNamespaceAtEnd(line);
		}

		/// <summary>
		/// Same rule as GetInterfaceName, with the enum keyword: the name before a ':'
		/// underlying-type clause, or empty for an unnamed enum.
		/// </summary>
		internal static string GetEnumName(string line)
		{
			int colonIndex = Constants.IndexOfVariant(line, ':', 0, false);
			if (colonIndex > -1)
			{
				string name = Constants.GetVariableNameAtEnd(line.Substring(0, colonIndex));
				if (name == _g1739._g1757)
				{
					return "";
				}
				return name;
			}
			if (Constants.StringEndsWithIgnoringCase(line, _g1739._g1757, false, true))
			{
				return "";
			}
			return Constants.GetVariableNameAtEnd(line);
		}

		internal static bool IsProperty(string header)
		{
			return IsProperty2003(header) || IsProperty2005(header);
		}

		/// <summary>
		/// A 2005 property with a "_g1751[" indexer is always convertible for VB and C#. For Java
		/// only an indexer whose last bracket group splits into exactly one part at top-level
		/// commas is convertible, so "[int i]" passes and "[int i, int j]" does not.
		/// </summary>
		internal static bool IsConvertibleIndexer(string header)
		{
			if (IsProperty2005(header) && Constants.IndexOfVariant(header, _g1739._g1751 + "[", 0, false, true) > -1)
			{
				if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode || SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
				{
					return true;
				}
				int closeIndex = header.LastIndexOf(']');
				int openIndex = Constants.GetPositionOpenSymbol(header, closeIndex, BracketType.Square);
				if (openIndex > -1)
				{
					string contents = Constants.GetChildOrParentString(header, openIndex, closeIndex);
					if (Constants.SplitIgnoringNested(contents, ',').Length == 1)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A 2005 property header ending in ']' or, without spaces, in "]_g1782" is non-convertible
		/// when it lacks "_g1751[". Outside VB it is also non-convertible when its last bracket
		/// group holds more than one parameter. GetLineType tests IsConvertibleIndexer first, so
		/// for C# such a multi-parameter indexer still ends up convertible there.
		/// </summary>
		internal static bool IsNonConvertibleIndexer(string header)
		{
			if (IsProperty2005(header))
			{
				if (header.EndsWith("]", StringComparison.Ordinal) || header.Replace(" ", "").EndsWith("]" + _g1739._g1782, StringComparison.Ordinal))
				{
					if (Constants.IndexOfVariant(header, _g1739._g1751 + "[", 0, false, true) == -1)
					{
						return true;
					}
					if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode)
					{
						int closeIndex = header.LastIndexOf(']');
						int openIndex = Constants.GetPositionOpenSymbol(header, closeIndex, BracketType.Square);
						if (openIndex > -1)
						{
							string contents = Constants.GetChildOrParentString(header, openIndex, closeIndex);
							if (Constants.SplitIgnoringNested(contents, ',').Length != 1)
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Any standalone operand equal to the double-underscore form of the property token marks
		/// the older syntax.
		/// </summary>
		internal static bool IsProperty2003(string header)
		{
			if (Constants.IndexOfVariantFromLeftOperand(header, "__" + _g1739._g1788, 0, false, true) > -1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The token must not lie inside round parentheses, so a parameter named or typed with it
		/// does not turn a method into a property.
		/// </summary>
		internal static bool IsProperty2005(string header)
		{
			int propertyIndex = Constants.IndexOfVariantFromLeftOperand(header, _g1739._g1788, 0, false, true);
			if (propertyIndex > -1 && !Constants.CharIsWithinParenthesesType(header, propertyIndex, BracketType.Round))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only the first occurrence of the _g1739._g1802 token is examined; it counts as a throw
		/// specification only when the next non-blank character is '(', and otherwise -1 is
		/// returned.
		/// </summary>
		internal static int GetThrowSpecificationIndex(string header)
		{
			int throwIndex = Constants.IndexOfVariant(header, _g1739._g1802, 0, false, true);
			if (throwIndex > -1)
			{
				if (Constants.GetNextNonWhitespaceChar(header, throwIndex + _g1739._g1802.Length) == '(')
				{
					return throwIndex;
				}
				return -1;
			}
			return -1;
		}

		internal static string GetDeclarationType(string line, out bool isDecltype)
		{
			isDecltype = false;
			if (Constants.StringStartsWithIgnoringCase(line.TrimStart(), "decltype(", false, true))
			{
				int openIndex = line.IndexOf('(');
				int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);
				if (closeIndex > -1)
				{
					isDecltype = true;
					WarningHelper.AddWarning(CommentKind.ToDo, "There is no " + SettingsLanguagesAndKeywords.LanguageName + " equivalent to 'decltype':");
					return line.Substring(0, closeIndex + 1).TrimStart();
				}
				return "";
			}
			return Constants.CPPGetNameAfterBinarySymbol(line, -1, true, false).TrimEnd('*', ' ').TrimStart();
		}

		/// <summary>
		/// Removes at most one trailing group of each kind, in this order: a square-bracket group,
		/// then a VB parenthesis group, then an angle-bracket group. Tracing "List&lt;int&gt;[]":
		/// the "[]" goes first, leaving "List&lt;int&gt;", then "&lt;int&gt;" goes, leaving "List".
		/// </summary>
		internal static string RemoveTrailingBrackets(string typeName)
		{
			string result = typeName;
			if (result.EndsWith("]", StringComparison.Ordinal))
			{
				int openIndex = Constants.GetIndexStartSymbol(result, result.Length - 1, BracketType.Square);
				if (openIndex > -1)
				{
					result = result.Substring(0, openIndex).TrimEnd();
				}
			}
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && result.EndsWith(")", StringComparison.Ordinal))
			{
				int openIndex = Constants.GetPositionOpenSymbol(result, result.Length - 1, BracketType.Round);
				if (openIndex > -1)
				{
					result = result.Substring(0, openIndex).TrimEnd();
				}
			}
			if (result.EndsWith(">", StringComparison.Ordinal))
			{
				int openIndex = Constants.GetPositionOpenSymbol(result, result.Length - 1, BracketType.Angle);
				if (openIndex > -1)
				{
					result = result.Substring(0, openIndex).TrimEnd();
				}
			}
			return result;
		}

		/// <summary>
		/// The keyword must not be inside round or angle brackets, so a keyword inside a template
		/// parameter list or a parameter list does not make the line a class header.
		/// </summary>
		internal static bool IsClassHeader(string line)
		{
			int keywordIndex = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1748, 0, false, true);
			if (keywordIndex > -1 && !Constants.CharIsWithinParenthesesType(line, keywordIndex, BracketType.Round) && !Constants.CharIsWithinParenthesesType(line, keywordIndex, BracketType.Angle))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// On top of the bracket rules, the line may hold no '(' or '}', and the text after the
		/// keyword, cut at the first '&lt;' or ':', must be one space-free word. "&lt;keyword&gt;
		/// Point : Base" leaves "Point" and matches; "&lt;keyword&gt; Point p" leaves two words and
		/// is read as a variable, not a header.
		/// </summary>
		internal static bool IsStructureHeader(string line)
		{
			int keywordIndex = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1798, 0, false, true);
			if (keywordIndex > -1 && !Constants.CharIsWithinParenthesesType(line, keywordIndex, BracketType.Round) && !Constants.CharIsWithinParenthesesType(line, keywordIndex, BracketType.Angle) && line.IndexOf('(') == -1 && line.IndexOf('}') == -1)
			{
				string afterKeyword = line.Substring(keywordIndex + _g1739._g1798.Length).Trim();
				int endIndex = afterKeyword.IndexOfAny(new char[] { '<', ':' });
				if (endIndex > -1)
				{
					afterKeyword = afterKeyword.Substring(0, endIndex).TrimEnd();
				}
				if (afterKeyword.Split(' ').Length == 1)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Finds the declared type name and removes any modifier words between the keyword and that
		/// name from line, setting removedModifiers. The name ends at whichever comes first of a
		/// single ':' and '&lt;', or "(Of " in VB, or at the line end. If the name found there is
		/// the keyword itself, the type is unnamed and an empty string is returned.
		/// </summary>
		internal static string GetTypeName(ref string line, string keyword, out bool removedModifiers)
		{
			removedModifiers = false;
			// Each "::" becomes two letters of the same length, so indexes still match line while
			// qualified names no longer look like a base-list colon.
			string searchLine = line.Replace("::", "xx");
			int colonIndex = Constants.IndexOfVariant(searchLine, ':', 0, false);
			int angleIndex = Constants.IndexOfVariant(searchLine, '<', 0, false);
			if (angleIndex == -1 && SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
			{
				angleIndex = Constants.IndexOfVariant(searchLine, "(Of ", 0, false, true);
			}

			int nameEnd;
			if (colonIndex > -1 && (angleIndex == -1 || colonIndex < angleIndex))
			{
				nameEnd = colonIndex;
			}
			else if (angleIndex > -1 && (colonIndex == -1 || angleIndex < colonIndex))
			{
				nameEnd = angleIndex;
			}
			else
			{
				nameEnd = -1;
			}

			string typeName;
			if (nameEnd > -1)
			{
				string name = Constants.GetVariableNameAtEnd(line.Substring(0, nameEnd));
				if (name == keyword)
				{
					return "";
				}
				typeName = name;
			}
			else
			{
				if (Constants.StringEndsWithIgnoringCase(line.TrimEnd(), keyword))
				{
					return "";
				}
				typeName = Constants.GetVariableNameAtEnd(line);
			}

			int keywordIndex = Constants.IndexOfVariantFromLeftOperand(line, keyword, 0, false, true);
			// When the name right after the keyword differs from the type name, the words in
			// between are removed. For "<keyword> EXPORT Foo : Base", the removal runs from one
			// character past the keyword up to the last "Foo" before the ':', leaving "<keyword>
			// Foo : Base".
			if (Constants.GetNamespaceAtStart(line.Substring(keywordIndex + keyword.Length)) != typeName)
			{
				removedModifiers = true;
				int modifiersStart = keywordIndex + keyword.Length + 1;
				int nameIndex;
				if (nameEnd > -1)
				{
					nameIndex = Constants.LastIndexOfVariant(line, typeName, nameEnd);
				}
				else
				{
					nameIndex = Constants.LastIndexOfVariant(line, typeName, line.Length - 1);
				}
				line = line.Remove(modifiersStart, nameIndex - modifiersStart);
			}
			return typeName;
		}

		/// <summary>
		/// Matches a ';'-terminated line that starts with one of the listed type-introducing
		/// prefixes. For plain class, struct and enum (not enum class) a second word followed by a
		/// name letter, '*' or '&amp;' before any ':' makes it a variable declaration instead.
		/// "struct Point p;" gives false because 'p' follows the second space, while "class Foo;"
		/// has no second space and gives true.
		/// </summary>
		internal static bool IsTypeForwardDeclaration(string line)
		{
			if (line.EndsWith(";", StringComparison.Ordinal))
			{
				if (line.IndexOf("class ", StringComparison.Ordinal) > -1 || line.IndexOf("struct ", StringComparison.Ordinal) > -1 || line.IndexOf("interface ", StringComparison.Ordinal) > -1 || line.IndexOf("enum ", StringComparison.Ordinal) > -1)
				{
					string trimmed = line.TrimStart();
					if (trimmed.StartsWith("class ", StringComparison.Ordinal) || trimmed.StartsWith("struct ", StringComparison.Ordinal) || trimmed.StartsWith("interface ", StringComparison.Ordinal) || trimmed.StartsWith("enum ", StringComparison.Ordinal) || trimmed.StartsWith("temp2003__gc class ", StringComparison.Ordinal) || trimmed.StartsWith("temp2003__gc struct ", StringComparison.Ordinal) || trimmed.StartsWith("temp2003__value class ", StringComparison.Ordinal) || trimmed.StartsWith("temp2003__value struct ", StringComparison.Ordinal) || trimmed.StartsWith("ref class ", StringComparison.Ordinal) || trimmed.StartsWith("ref struct ", StringComparison.Ordinal) || trimmed.StartsWith("value class ", StringComparison.Ordinal) || trimmed.StartsWith("value struct ", StringComparison.Ordinal))
					{
						if (trimmed.StartsWith("class ", StringComparison.Ordinal) || trimmed.StartsWith("struct ", StringComparison.Ordinal) || (trimmed.StartsWith("enum ", StringComparison.Ordinal) && !trimmed.StartsWith("enum class ", StringComparison.Ordinal)))
						{
							string declaration = line.Trim();
							int firstSpace = declaration.IndexOf(' ');
							int secondSpace = Constants.IndexOfVariant(declaration, " ", firstSpace + 1);
							if (secondSpace > 0)
							{
								int colonIndex = declaration.IndexOf(':');
								if (colonIndex == -1 || colonIndex > secondSpace)
								{
									char next = Constants.GetNextNonWhitespaceChar(declaration, secondSpace + 1);
									if (Constants.IsValidNameLetter(next) || next == '*' || next == '&')
									{
										return false;
									}
								}
							}
						}
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The token must appear and the line must have no '(' so that functions using the union
		/// type are not read as union headers.
		/// </summary>
		internal static bool IsUnionHeader(string line)
		{
			if (Constants.IndexOfVariant(line, _g1739._g1808, 0, false, true) > -1 && line.IndexOf('(') == -1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Decides whether the text before the first '(' names a function being declared or defined
		/// rather than called. Unbalanced parentheses, a decltype, or an expression operator after
		/// ')' rule it out, as does an argument that is a constant value other than "...". So do an
		/// '=' before '(' outside operator declarations, a case label, or one of the listed
		/// keywords in front of the parenthesis. Lines without '(' count only when they are
		/// properties.
		/// </summary>
		internal static bool IsMethodHeader(string line, string className, bool followedByBrace)
		{
			int parenIndex = Constants.IndexOfVariant(line, '(', 0, false);
			if (parenIndex > -1 && line.Substring(0, parenIndex).Trim().Length > 0)
			{
				if (Constants.StringEndsWithIgnoringCase(line.Substring(0, parenIndex).TrimEnd(), "decltype", false, true))
				{
					return false;
				}
				int closeParenIndex = Constants.GetPositionCloseSymbol(line, parenIndex, BracketType.Round);
				if (closeParenIndex == -1)
				{
					return false;
				}
				if (closeParenIndex < line.Length - 1)
				{
					char next = Constants.GetNextNonWhitespaceChar(line, closeParenIndex + 1);
					if (next == '.' || next == '+' || next == '*' || next == '/')
					{
						return false;
					}
				}

				string parameterList = Constants.GetChildOrParentString(line, parenIndex, BracketType.Round).Trim();
				if (parameterList.Length > 0)
				{
					string[] parameters = Constants.SplitIgnoringNested(parameterList, ',');
					for (int i = 0; i < parameters.Length; i++)
					{
						// "foo(1, 2);" is rejected here because "1" is a constant value, which a
						// parameter declaration cannot be.
						if (DorbevoCommonForConvertCPlusToJava.IsConstantValue(parameters[i].Trim(), new IsDefinedConstantOrEnumValue(LangTrans.SymbolTable.IsConstantOrEnumValue)) && parameters[i].Trim() != "...")
						{
							return false;
						}
					}
				}

				int equalsIndex = line.IndexOf('=');
				if (equalsIndex > -1 && equalsIndex < parenIndex && Constants.IndexOfVariant(line.Substring(0, parenIndex), _g1739._g1785, 0, false, true) == -1)
				{
					return false;
				}
				if (line.TrimStart().StartsWith("case ", StringComparison.Ordinal))
				{
					return false;
				}

				string beforeParen = line.Substring(0, parenIndex).Trim();
				if (beforeParen == _g1739._g1772 || beforeParen == _g1739._g1800 || beforeParen == _g1739._g1747 || beforeParen == _g1739._g1813 || beforeParen == _g1739._g1767 || beforeParen == _g1739._g1767 + " " + _g1739._g1754)
				{
					return false;
				}

				// A single word before '(' is ambiguous between a call and a declaration. It is
				// accepted for a qualified constructor, a constructor named className, or a "~" or
				// "!" destructor or finaliser. Otherwise it is accepted only when a body follows
				// and the line is not a control statement.
				if (beforeParen.IndexOf(' ') == -1)
				{
					int separatorIndex = Constants.LastIndexOfVariant(beforeParen, "::", beforeParen.Length - 1);
					if (separatorIndex > -1)
					{
						string ownerName = "";
						// For a template owner such as "Vec<T>::Vec", the owner name is read from
						// before the '<' so that it can equal the member name.
						if (Constants.GetPreviousNonWhitespaceChar(beforeParen, separatorIndex - 1) == '>')
						{
							int closeAngleIndex = beforeParen.LastIndexOf('>', separatorIndex - 1);
							int openAngleIndex = Constants.GetPositionOpenSymbol(beforeParen, closeAngleIndex, BracketType.Angle);
							if (openAngleIndex > -1)
							{
								ownerName = Constants.GetVariableNameAtEnd(beforeParen.Substring(0, openAngleIndex));
							}
						}
						if (ownerName.Length == 0)
						{
							ownerName = Constants.GetVariableNameAtEnd(beforeParen.Substring(0, separatorIndex));
						}
						string memberName = beforeParen.Substring(separatorIndex + 2).Trim();
						if (ownerName == memberName)
						{
							return true;
						}
					}
					if (beforeParen == className)
					{
						return true;
					}
					if (beforeParen.Replace(" ", "") == "~" + className || beforeParen.Replace(" ", "").IndexOf("::~") > -1)
					{
						return true;
					}
					if (beforeParen.Replace(" ", "") == "!" + className || beforeParen.Replace(" ", "").IndexOf("::!") > -1)
					{
						return true;
					}
					if (IsControlStatement(line))
					{
						return false;
					}
					if (followedByBrace)
					{
						return true;
					}
				}
				else
				{
					// Two or more words before '(' mean a return type or modifiers are present,
					// which marks a declaration unless the text is exactly the _g1739._g1756
					// token.
					if (beforeParen == _g1739._g1756)
					{
						return false;
					}
					return true;
				}
			}
			else if (IsProperty(line))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Requires a ':' and one of three tokens written directly before a ':' as a standalone
		/// operand.
		/// </summary>
		internal static bool IsAccessSpecifier(string line)
		{
			if (line.IndexOf(':') == -1)
			{
				return false;
			}
			if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1790 + ":", 0, false, true) > -1 || Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1787 + ":", 0, false, true) > -1 || Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1789 + ":", 0, false, true) > -1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fills types and defaults with one entry per top-level parameter of the first '(' or, for
		/// indexers, '[' group. The arrays are left as passed when there is no such group or it is
		/// empty. A _g1739._g1749 prefix is kept on the type, and a default keeps a leading space
		/// plus the "=" text. A parameter "int x = 5" therefore yields the type read by
		/// GetNamespaceAtStart and the default " = 5", while no '=' gives an empty default.
		/// </summary>
		internal static void GetParameterParts(string header, bool isIndexer, ref string[] types, ref string[] defaults)
		{
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && lineProcessor != null)
			{
				lineProcessor.Invoke(ref header);
			}

			string openBracket;
			BracketType bracketType;
			if (isIndexer)
			{
				openBracket = "[";
				bracketType = BracketType.Square;
			}
			else
			{
				openBracket = "(";
				bracketType = BracketType.Round;
			}

			int openIndex = Constants.IndexOfVariant(header, openBracket, 0);
			if (openIndex > -1)
			{
				string contents = Constants.GetChildOrParentString(header, openIndex, bracketType);
				if (contents.Trim().Length > 0)
				{
					string[] parameters = Constants.SplitIgnoringNested(contents, ',');
					types = new string[parameters.Length];
					defaults = new string[parameters.Length];
					for (int i = 0; i < parameters.Length; i++)
					{
						if (Constants.StringStartsWithIgnoringCase(parameters[i], _g1739._g1749, false, true))
						{
							string afterConst = parameters[i].Substring(_g1739._g1749.Length).TrimStart();
							types[i] = _g1739._g1749 + " " + Constants.GetNamespaceAtStart(afterConst);
						}
						else
						{
							types[i] = Constants.GetNamespaceAtStart(parameters[i]);
						}

						int equalsIndex = parameters[i].IndexOf('=');
						if (equalsIndex > -1)
						{
							defaults[i] = " " + parameters[i].Substring(equalsIndex);
						}
						else
						{
							defaults[i] = "";
						}
					}
				}
			}
		}

		/// <summary>
		/// Same as the two-array overload, plus a name per parameter. A parameter whose
		/// declaration, with '*', '&amp;', '^', '%' and spaces removed, equals its type without
		/// spaces is unnamed and gets an empty name. "int*" reduces to "int" and is unnamed, while
		/// "int* p" reduces to "intp" and yields "p".
		/// </summary>
		internal static void GetParameterParts(string header, bool isIndexer, ref string[] types, ref string[] names, ref string[] defaults)
		{
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && lineProcessor != null)
			{
				lineProcessor.Invoke(ref header);
			}

			string openBracket;
			BracketType bracketType;
			if (isIndexer)
			{
				openBracket = "[";
				bracketType = BracketType.Square;
			}
			else
			{
				openBracket = "(";
				bracketType = BracketType.Round;
			}

			int openIndex = Constants.IndexOfVariant(header, openBracket, 0);
			if (openIndex > -1)
			{
				string contents = Constants.GetChildOrParentString(header, openIndex, bracketType);
				if (contents.Trim().Length > 0)
				{
					string[] parameters = Constants.SplitIgnoringNested(contents, ',');
					types = new string[parameters.Length];
					names = new string[parameters.Length];
					defaults = new string[parameters.Length];
					for (int i = 0; i < parameters.Length; i++)
					{
						if (Constants.StringStartsWithIgnoringCase(parameters[i], _g1739._g1749, false, true))
						{
							string afterConst = parameters[i].Substring(_g1739._g1749.Length).TrimStart();
							types[i] = _g1739._g1749 + " " + Constants.GetNamespaceAtStart(afterConst);
						}
						else
						{
							types[i] = Constants.GetNamespaceAtStart(parameters[i]);
						}

						int equalsIndex = parameters[i].IndexOf('=');
						if (equalsIndex > -1)
						{
							defaults[i] = " " + parameters[i].Substring(equalsIndex);
							string declaration = parameters[i].Substring(0, equalsIndex).Trim();
							if (declaration.Replace("*", "").Replace("&", "").Replace("^", "").Replace("%", "").Replace(" ", "") == types[i].Replace(" ", ""))
							{
								names[i] = "";
							}
							else
							{
								names[i] = Constants.GetVariableNameAtEnd(parameters[i].Substring(0, equalsIndex));
							}
						}
						else
						{
							defaults[i] = "";
							if (parameters[i].Trim().Replace("*", "").Replace("&", "").Replace("^", "").Replace("%", "").Replace(" ", "") == types[i].Replace(" ", ""))
							{
								names[i] = "";
							}
							else
							{
								names[i] = Constants.GetVariableNameAtEnd(parameters[i]);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns one name per top-level parameter, or an empty array when there is no parameter
		/// list or it is blank. An array suffix is cut before the name is read, so "int values[10]"
		/// gives "values", and a default value is ignored by reading the name before '='.
		/// </summary>
		internal static string[] GetParameterNames(string header)
		{
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && lineProcessor != null)
			{
				lineProcessor.Invoke(ref header);
			}

			int openIndex = Constants.IndexOfVariant(header, '(', 0, false);
			if (openIndex > -1)
			{
				string contents = Constants.GetChildOrParentString(header, openIndex, BracketType.Round);
				if (contents.Trim().Length > 0)
				{
					string[] parameters = Constants.SplitIgnoringNested(contents, ',');
					string[] names = new string[parameters.Length];
					for (int i = 0; i < parameters.Length; i++)
					{
						if (parameters[i].TrimEnd().EndsWith("]", StringComparison.Ordinal))
						{
							int bracketIndex = parameters[i].IndexOf('[');
							if (bracketIndex > -1)
							{
								parameters[i] = parameters[i].Substring(0, bracketIndex);
							}
						}

						int equalsIndex = parameters[i].IndexOf('=');
						if (equalsIndex > -1)
						{
							names[i] = Constants.GetVariableNameAtEnd(parameters[i].Substring(0, equalsIndex));
						}
						else
						{
							names[i] = Constants.GetVariableNameAtEnd(parameters[i]);
						}
					}
					return names;
				}
			}
			return new string[0];
		}

		/// <summary>
		/// keyword is picked by lineType: the _g1739._g1748 token for class headers, _g1739._g1808
		/// for unions and _g1739._g1798 for everything else. Typedef forms are converted first. A
		/// "temp2003" marker is removed and selects the older syntax, otherwise the CLI form is
		/// detected by the _g1739._g1809 or _g1739._g1791 token before the keyword. The name is
		/// then read by the method that fits the case.
		/// </summary>
		internal static void AnalyzeTypeHeader(ref string line, List<string> lines, int lineIndex, LineCategory lineType, Dictionary<string, string> macros, ref bool isStructure, ref bool isClass, out string keyword, out string typeName, out bool is2003Syntax, out bool isCliType)
		{
			if (lineType == LineCategory.ClassHeader)
			{
				keyword = _g1739._g1748;
			}
			else if (lineType == LineCategory.UnionHeader)
			{
				keyword = _g1739._g1808;
			}
			else
			{
				keyword = _g1739._g1798;
			}

			TypedefTable.ConvertTypedefTypeHeader(ref line, lines, lineIndex, keyword, macros);

			if (Constants.IndexOfVariant(line, "temp2003", 0, true, true) > -1)
			{
				Constants.ReplaceVariant(ref line, "temp2003", "", true, true, true);
				is2003Syntax = true;
				isCliType = false;
			}
			else
			{
				is2003Syntax = false;
				if (Constants.IndexOfVariant(line, _g1739._g1809 + " " + keyword, 0, false, true) > -1 || Constants.IndexOfVariant(line, _g1739._g1791 + " " + keyword, 0, false, true) > -1)
				{
					isCliType = true;
				}
				else
				{
					isCliType = false;
				}
			}

			if (lineType == LineCategory.UnionHeader)
			{
				typeName = GetUnionName(line);
			}
			else if (isCliType)
			{
				typeName = GetNameAfterKeyword(line, keyword);
			}
			else
			{
				bool removedModifiers = false;
				typeName = GetTypeName(ref line, keyword, out removedModifiers);
				if (removedModifiers)
				{
					// Only GetTypeName removes modifier words, so this warning and the statement
					// quote appear only for classic, non-union headers.
					WarningHelper.AddWarning(CommentKind.Warning, "The original type declaration contained unconverted modifiers:");
					WarningHelper.AddStatementQuote();
				}
			}

			// Structure headers set isStructure and every other category sets isClass; the flag
			// not set keeps the value the caller passed in.
			if (lineType == LineCategory.StructureHeader)
			{
				isStructure = true;
				return;
			}
			isClass = true;
		}

		/// <summary>
		/// Builds a "::"-joined scope from the namespace and the entries of scopes, ending in "::",
		/// or returns an empty string when both are empty. Each entry adds its CcsMethodData
		/// followed by its ParametersListAsString.
		/// </summary>
		internal static string GetQualifiedScope(string namespaceName, Stack<IfTokenMethodsMap> scopes)
		{
			string scope;
			if (namespaceName.Length > 0)
			{
				scope = namespaceName;
			}
			else
			{
				scope = "";
			}

			if (scopes.Count > 0)
			{
				IfTokenMethodsMap[] entries = new IfTokenMethodsMap[scopes.Count];
				// Stack.CopyTo writes the top of the stack first, so walking the array from the
				// end visits the outermost entry first. With namespace "N" and entries pushed A
				// then B, the array is [B, A] and the result is "N::A::B::".
				scopes.CopyTo(entries, 0);
				if (namespaceName.Length > 0)
				{
					scope += "::";
				}
				for (int i = entries.Length - 1; i > -1; i--)
				{
					if (i == entries.Length - 1)
					{
						scope = scope + entries[i].CcsMethodData + entries[i].ParametersListAsString;
					}
					else
					{
						scope = scope + "::" + entries[i].CcsMethodData + entries[i].ParametersListAsString;
					}
				}
				return scope + "::";
			}

			if (scope.Length > 0)
			{
				return scope + "::";
			}
			return "";
		}

		/// <summary>
		/// Takes the expression of the first "return " line found in the block after lineIndex,
		/// without its trailing semicolons. It reports true when that expression passes
		/// IsPotentiallyManyIdentifiersValidName and then IsArrayVariable with no type or
		/// declaration to go on.
		/// </summary>
		internal static bool ReturnsArrayVariable(List<string> lines, int lineIndex)
		{
			int returnIndex;
			if (LineBlockUtilities.FindLineInBlock(lines, "return ", lineIndex + 1, false, true, out returnIndex, "", false))
			{
				string returnLine = lines[returnIndex].Trim();
				string returned = returnLine.Substring("return".Length + 1).TrimEnd(';');
				if (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(returned) && IsArrayVariable(returned, lines, lineIndex, "", "", false))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Tries several kinds of evidence in turn and returns true on the first match. Indexable
		/// collection types, and types for which NspaceObjects.HaveU is true, are excluded first.
		/// Next comes a declaration initialised with "_g1782 T[" or with a value whose type the
		/// symbol table lists as an array type. Then a later subscript use, a "delete[]" or an
		/// array allocation assigned to the variable in the following lines.
		/// </summary>
		internal static bool IsArrayVariable(string variableName, List<string> lines, int lineIndex, string typeName, string declaration, bool searchNested)
		{
			if (DorbevoConvertUtil.IsIndexableCollectionType(typeName))
			{
				return false;
			}
			if (NspaceObjects.HaveU(typeName))
			{
				return false;
			}

			if (declaration.Length > 0)
			{
				int equalsIndex = declaration.IndexOf('=');
				if (equalsIndex > -1)
				{
					string firstWord = Constants.GetNamespaceAtStart(declaration.Substring(equalsIndex + 1));
					if (firstWord.Length > 0)
					{
						if (firstWord == _g1739._g1782)
						{
							// The allocated type must be exactly typeName followed by '[' or " [",
							// so the array check needs the declared type to match the allocation.
							int newIndex = declaration.IndexOf(_g1739._g1782, equalsIndex + 1);
							int afterNew = newIndex + _g1739._g1782.Length;
							string allocated = declaration.Substring(afterNew).TrimStart();
							if (allocated.StartsWith(typeName + "[") || allocated.StartsWith(typeName + " ["))
							{
								return true;
							}
						}
						else
						{
							string initializerType = Constants.CPPGetNameAfterBinarySymbol(declaration, equalsIndex, true, false).Trim();
							if (LangTrans.SymbolTable.HasArrayType(initializerType))
							{
								return true;
							}
						}
					}
				}
			}

			int foundIndex;
			string[] subscriptPatterns = new string[] { variableName + "[", variableName + " [" };
			if (LineBlockUtilities.FindLineInBlock(lines, subscriptPatterns, lineIndex + 1, false, false, out foundIndex))
			{
				return true;
			}

			string[] arrayPatterns;
			if (typeName.Length > 0)
			{
				arrayPatterns = new string[] { "delete[]" + variableName, variableName + "=" + _g1739._g1782 + typeName + "[" };
			}
			else
			{
				arrayPatterns = new string[] { "delete[]" + variableName };
			}
			if (LineBlockUtilities.FindLineInBlockIgnoringSpaces(lines, arrayPatterns, lineIndex + 1, false, true, out foundIndex, searchNested))
			{
				return true;
			}

			// Without a known type, a later "name = _g1782 X" line counts when a '[' comes right
			// after the allocated type X.
			if (typeName.Length == 0 && LineBlockUtilities.FindLineInBlockIgnoringSpaces(lines, variableName + "=" + _g1739._g1782, lineIndex + 1, false, false, out foundIndex, ""))
			{
				string allocationLine = lines[foundIndex].Trim();
				int equalsIndex = allocationLine.IndexOf('=');
				int newIndex = allocationLine.IndexOf(_g1739._g1782, equalsIndex + 1);
				int afterNew = newIndex + _g1739._g1782.Length;
				string allocatedType = Constants.GetNamespaceAtStart(allocationLine.Substring(afterNew));
				if (allocatedType.Length > 0)
				{
					int typeIndex = allocationLine.IndexOf(allocatedType, afterNew);
					if (Constants.GetNextNonWhitespaceChar(allocationLine, typeIndex + allocatedType.Length) == '[')
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Finds the code line before lineIndex and, if it only closes a block ("}" or "};"), steps
		/// back to the line before that block. The result is true unless that line opens a block,
		/// is a jump statement, or starts with the _g1739._g1746 token.
		/// </summary>
		internal static bool IsPrecededByStatement(string line, List<string> lines, int lineIndex)
		{
			int previousIndex = DorbevoCommonForConvertCPlusToJava.PreviousCodeLineIndex(lines, lineIndex - 1);
			if (previousIndex > -1)
			{
				if (lines[previousIndex].Trim() == "}" || lines[previousIndex].Trim() == "};")
				{
					previousIndex = DorbevoCommonForConvertCPlusToJava.PreviousCodeLineIndex(lines, previousIndex - 1);
				}
				if (lines[previousIndex].Trim() != "{" && !IsJumpStatement(lines[previousIndex]) && !Constants.StringStartsWithIgnoringCase(lines[previousIndex].Trim(), _g1739._g1746, false, true))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// All patterns are matched with spaces removed, so "i += 2" and "i+=2" both count. The
		/// search starts at lineIndex itself, not the next line.
		/// </summary>
		internal static bool IsIncrementedOrDecremented(string variableName, List<string> lines, int lineIndex)
		{
			int foundIndex;
			string[] patterns = new string[]
			{
				variableName + "++",
				"++" + variableName,
				variableName + "+=",
				variableName + "=" + variableName + "+",
				variableName + "--",
				"--" + variableName,
				variableName + "-="
			};
			if (LineBlockUtilities.FindLineInBlockIgnoringSpaces(lines, patterns, lineIndex, false, false, out foundIndex, false))
			{
				return true;
			}

			// "x = x - 1" counts as a decrement, but "p = p->next" becomes "p=p->next", where the
			// pattern "p=p-" is followed by '>', so member access is rejected.
			string subtraction = variableName + "=" + variableName + "-";
			if (LineBlockUtilities.FindLineInBlockIgnoringSpaces(lines, subtraction, lineIndex, false, false, out foundIndex, ""))
			{
				string compact = lines[foundIndex].Trim().Replace(" ", "");
				int subtractionIndex = compact.IndexOf(subtraction);
				if (compact[subtractionIndex + subtraction.Length] == '>')
				{
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Matches ';'-terminated "friend class" or "friend struct" lines, or "friend Name;" with
		/// exactly one space outside quotes and comments, for example "friend Foo;".
		/// </summary>
		internal static bool IsFriendTypeDeclaration(string line)
		{
			if (line.EndsWith(";", StringComparison.Ordinal))
			{
				if (line.TrimStart().StartsWith("friend class", StringComparison.Ordinal) || line.TrimStart().StartsWith("friend struct", StringComparison.Ordinal))
				{
					return true;
				}
				if (line.TrimStart().StartsWith("friend ", StringComparison.Ordinal) && Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(line.Trim(), ' ', false) == 1)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Keeps only '[', ']' and ',' characters: "int[,]" becomes "[,]". Walking backwards means
		/// each Remove only shifts characters that were already visited.
		/// </summary>
		internal static string GetArrayRankSpecifier(string typeName)
		{
			string result = typeName;
			for (int i = result.Length - 1; i > -1; i--)
			{
				if (result[i] != '[' && result[i] != ']' && result[i] != ',')
				{
					result = result.Remove(i, 1);
				}
			}
			return result;
		}

		/// <summary>
		/// Only lines starting with "template" get notes. Non-type parameters, defaults and plain
		/// type parameters each get one of three mutually exclusive notes, and variadic
		/// "typename..." or "class..." adds another. StatementQuote is set to the line before
		/// AddStatementQuote is called.
		/// </summary>
		internal static void AddTemplateSpecifierNotes(string line, string specifier)
		{
			string compact = line.Trim().Replace(" ", "");
			if (Constants.StringStartsWithIgnoringCase(compact, "template", false, true))
			{
				if (!compact.StartsWith("template<typename", StringComparison.Ordinal) && !compact.StartsWith("template<class", StringComparison.Ordinal))
				{
					WarningHelper.AddWarning(CommentKind.ToDo, "C++ template specifiers with non-type parameters cannot be converted to " + SettingsLanguagesAndKeywords.LanguageName + ":");
				}
				else if (specifier.IndexOf('=') > -1)
				{
					WarningHelper.AddWarning(CommentKind.ToDo, "C++ template specifiers containing defaults cannot be converted to " + SettingsLanguagesAndKeywords.LanguageName + ":");
				}
				else
				{
					WarningHelper.AddWarning(CommentKind.ToDo, "The original C++ template specifier was replaced with a " + SettingsLanguagesAndKeywords.LanguageName + " generic specifier, which may not produce the same behavior:");
				}
				if (specifier.IndexOf("typename...") > -1 || specifier.IndexOf("class...") > -1)
				{
					WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent in " + SettingsLanguagesAndKeywords.LanguageName + " to C++11 variadic templates:");
				}
				WarningHelper.StatementQuote = line;
				WarningHelper.AddStatementQuote();
			}
		}

		internal static void AddCastNotes(string line)
		{
			if (Constants.IndexOfVariant(line, "reinterpret_cast", 0, false, true) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent to 'reinterpret_cast' in " + SettingsLanguagesAndKeywords.LanguageName + ":");
			}
			if (Constants.IndexOfVariant(line, "const_cast", 0, false, true) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent to 'const_cast' in " + SettingsLanguagesAndKeywords.LanguageName + ":");
			}
		}

		/// <summary>
		/// The token must be present and there must be no '(', so extern function prototypes are
		/// not read as extern block headers.
		/// </summary>
		internal static bool IsExternHeader(string line)
		{
			if (Constants.IndexOfVariant(line, _g1739._g1761, 0, false, true) > -1 && line.IndexOf('(') == -1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the leading qualified name of each top-level parameter, or an empty array when
		/// there is no list or it is blank. Unlike GetParameterParts, a _g1739._g1749 prefix is not
		/// kept here.
		/// </summary>
		internal static string[] GetParameterTypes(string header, bool isIndexer)
		{
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && lineProcessor != null)
			{
				lineProcessor.Invoke(ref header);
			}

			string openBracket;
			BracketType bracketType;
			if (isIndexer)
			{
				openBracket = "[";
				bracketType = BracketType.Square;
			}
			else
			{
				openBracket = "(";
				bracketType = BracketType.Round;
			}

			int openIndex = Constants.IndexOfVariant(header, openBracket, 0);
			if (openIndex > -1)
			{
				string contents = Constants.GetChildOrParentString(header, openIndex, bracketType);
				if (contents.Trim().Length > 0)
				{
					string[] parameters = Constants.SplitIgnoringNested(contents, ',');
					for (int i = 0; i < parameters.Length; i++)
					{
						parameters[i] = Constants.GetNamespaceAtStart(parameters[i]);
					}
					return parameters;
				}
			}
			return new string[0];
		}

		/// <summary>
		/// Reads the plain name directly after the first standalone keyword; the keyword is
		/// expected to occur in line.
		/// </summary>
		internal static string GetNameAfterKeyword(string line, string keyword)
		{
			int keywordIndex = Constants.IndexOfVariantFromLeftOperand(line, keyword, 0, false, true);
			return Constants.GetVariableNameAtStart(line.Substring(keywordIndex + keyword.Length));
		}

		internal static string GetUnionName(string line)
		{
			int keywordIndex = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1808, 0, false, true);
			return Constants.GetVariableNameAtStart(line.Substring(keywordIndex + _g1739._g1808.Length));
		}

		/// <summary>
		/// A subscription is "target += _g1782 ...(" with or without the space, where target is one
		/// word without spaces and a '(' follows the operator. Any other "+=" returns false.
		/// </summary>
		internal static bool IsEventSubscription(string line)
		{
			if (Constants.IndexOfVariant(line, "+=", 0, false, true) == -1)
			{
				return false;
			}
			int operatorIndex = Constants.IndexOfVariant(line, "+= " + _g1739._g1782, 0, false, true);
			if (operatorIndex == -1)
			{
				operatorIndex = Constants.IndexOfVariant(line, "+=" + _g1739._g1782, 0, false, true);
			}
			if (operatorIndex > -1)
			{
				string target = line.Substring(0, operatorIndex).Trim();
				if (target.IndexOf(' ') == -1)
				{
					int parenIndex = line.IndexOf('(', operatorIndex + 1);
					if (parenIndex > -1)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Mirrors IsEventSubscription for "-=", but without the early "-=" search.
		/// </summary>
		internal static bool IsEventUnsubscription(string line)
		{
			int operatorIndex = Constants.IndexOfVariant(line, "-= " + _g1739._g1782, 0, false, true);
			if (operatorIndex == -1)
			{
				operatorIndex = Constants.IndexOfVariant(line, "-=" + _g1739._g1782, 0, false, true);
			}
			if (operatorIndex > -1)
			{
				string target = line.Substring(0, operatorIndex).Trim();
				if (target.IndexOf(' ') == -1)
				{
					int parenIndex = line.IndexOf('(', operatorIndex + 1);
					if (parenIndex > -1)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// These are plain prefix tests with no word boundary, so a name that starts with one of
		/// the tokens also returns true.
		/// </summary>
		internal static bool StartsWithControlKeyword(string line)
		{
			if (line.TrimStart().StartsWith(_g1739._g1772, StringComparison.Ordinal))
			{
				return true;
			}
			if (line.TrimStart().StartsWith(_g1739._g1755, StringComparison.Ordinal))
			{
				return true;
			}
			if (line.TrimStart().StartsWith(_g1739._g1813, StringComparison.Ordinal))
			{
				return true;
			}
			if (line.TrimStart().StartsWith(_g1739._g1753, StringComparison.Ordinal))
			{
				return true;
			}
			if (line.TrimStart().StartsWith(_g1739._g1767, StringComparison.Ordinal))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The keyword must not be inside round or angle brackets, as with class headers.
		/// </summary>
		internal static bool IsInterfaceHeader(string line)
		{
			int keywordIndex = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1776, 0, false, true);
			if (keywordIndex > -1 && !Constants.CharIsWithinParenthesesType(line, keywordIndex, BracketType.Round) && !Constants.CharIsWithinParenthesesType(line, keywordIndex, BracketType.Angle))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the method name of a header, keeping an "operator..." text whole and adding a
		/// "~" or "!" prefix for destructors and finalisers.
		/// </summary>
		internal static string GetMethodName(string header)
		{
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && lineProcessor != null)
			{
				lineProcessor.Invoke(ref header);
			}

			int colonIndex = -1;
			int searchIndex = header.Length;
			// Searches backwards for a single ':' outside parentheses, which marks a constructor
			// initializer list; for a "::" pair the index steps back so the next search starts
			// before both colons. For "Foo::Foo(int x) : base(x)" the colon before "base" is
			// found, so the ')' of "(int x)" is used and the result is "Foo".
			while ((searchIndex = header.LastIndexOf(':', searchIndex - 1)) > -1)
			{
				if (searchIndex > 0 && header[searchIndex - 1] == ':')
				{
					searchIndex--;
				}
				else if (!Constants.CharIsWithinParenthesesType(header, searchIndex, BracketType.Round))
				{
					colonIndex = searchIndex;
					break;
				}
			}

			int closeParenIndex;
			if (colonIndex > -1)
			{
				closeParenIndex = header.LastIndexOf(')', colonIndex);
			}
			else
			{
				// Without an initializer list, the parameter list ends at the last ')' before a
				// throw specification, or at the last ')' of the header.
				int throwIndex = GetThrowSpecificationIndex(header);
				if (throwIndex > -1)
				{
					closeParenIndex = header.LastIndexOf(')', throwIndex);
				}
				else
				{
					closeParenIndex = header.LastIndexOf(')');
				}
			}

			int openParenIndex = -1;
			if (closeParenIndex > -1)
			{
				openParenIndex = Constants.GetPositionOpenSymbol(header, closeParenIndex, BracketType.Round);
			}

			if (openParenIndex > -1)
			{
				// Generic arguments before the parameter list are removed, which shifts text, so
				// the '(' position is looked up again.
				if (DorbevoConvertUtil.RemoveGenericArgumentsBefore(ref header, openParenIndex))
				{
					openParenIndex = header.IndexOf('(');
				}
				int operatorIndex = Constants.IndexOfVariant(header, _g1739._g1785, 0, false, true);
				if (operatorIndex > -1)
				{
					return header.Substring(operatorIndex, openParenIndex - operatorIndex).Trim();
				}
				if (header.LastIndexOf('~', openParenIndex) > -1)
				{
					return "~" + Constants.GetVariableNameAtEnd(header.Substring(0, openParenIndex));
				}
				if (header.LastIndexOf('!', openParenIndex) > -1)
				{
					return "!" + Constants.GetVariableNameAtEnd(header.Substring(0, openParenIndex));
				}
				return Constants.GetVariableNameAtEnd(header.Substring(0, openParenIndex));
			}

			// Without a parameter list, an inline brace body, an indexer's bracket group or the
			// trailing semicolons are stripped to reach the name.
			if (header.EndsWith("}", StringComparison.Ordinal))
			{
				int openBraceIndex = Constants.GetPositionOpenSymbol(header, header.Length - 1, BracketType.Curly);
				return Constants.GetVariableNameAtEnd(header.Substring(0, openBraceIndex));
			}

			if (IsConvertibleIndexer(header) || IsNonConvertibleIndexer(header))
			{
				int openBracketIndex = Constants.GetPositionOpenSymbol(header, header.Length - 1, BracketType.Square);
				if (openBracketIndex > -1)
				{
					return Constants.GetVariableNameAtEnd(header.Substring(0, openBracketIndex));
				}
				return "";
			}

			return Constants.GetVariableNameAtEnd(header.TrimEnd(';'));
		}

		/// <summary>
		/// Decides whether a code fragment reads as statements rather than declarations. Lines
		/// shorter than two characters are ignored. An #include, an attribute line, a template
		/// specifier, an access specifier, a function pointer declaration or any category other
		/// than Other makes it false. A control statement makes it true at once, and a fragment
		/// with nothing that rules it out is also true.
		/// </summary>
		internal static bool IsMethodBodyCode(string code)
		{
			List<string> codeLines = new List<string>();
			codeLines.AddRange(Constants.SplitLines(code));
			for (int i = 0; i < codeLines.Count; i++)
			{
				string line = codeLines[i].TrimEnd('\r').Trim();
				if (line.Length > 1)
				{
					if (line[0] == '#')
					{
						if (line.StartsWith("#include", StringComparison.Ordinal))
						{
							return false;
						}
					}
					else
					{
						if (line[0] == '[')
						{
							return false;
						}
						if (IsTemplateOrGenericSpecifier(line))
						{
							return false;
						}
						if (!line.StartsWith("//", StringComparison.Ordinal))
						{
							if (IsAccessSpecifier(line))
							{
								return false;
							}
							if (IsControlStatement(line))
							{
								return true;
							}

							string comment;
							DorbevoCommonForConvertCPlusToJava.ExtractComment(ref line, out comment);
							bool followedByBrace = LineBlockUtilities.IsFollowedByBlock(line, codeLines, i);
							if (!followedByBrace && IsFunctionPointerDeclaration(line))
							{
								return false;
							}

							// Passing an empty class name, old syntax and member scope means
							// FileLevelDeclaration comes from the declaration rules of
							// GetLineType, not from atFileLevel.
							LineCategory lineType = GetLineType(line, followedByBrace, "", codeLines, i, false, false, "");
							if (lineType == LineCategory.FileLevelDeclaration)
							{
								// A declaration line still rules the fragment out when it carries
								// the _g1739._g1779, Inline or _g1739._g1797 token, or assigns to
								// a "::"-qualified name, which marks a definition outside a
								// function.
								if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1779, 0, false, true) > -1)
								{
									return false;
								}
								if (Constants.IndexOfVariantFromLeftOperand(line, _g1739.Inline, 0, false, true) > -1)
								{
									return false;
								}
								if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1797, 0, false, true) > -1)
								{
									return false;
								}
								int equalsIndex = line.IndexOf('=');
								// The character after '=' is checked so that a "==" comparison is
								// not read as an assignment.
								if (equalsIndex > -1 && line[equalsIndex + 1] != '=')
								{
									string target = Constants.GetNamespaceAtEnd(line.Substring(0, equalsIndex));
									if (target.Contains("::"))
									{
										return false;
									}
								}
							}
							else if (lineType != LineCategory.Other)
							{
								return false;
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// A name counts as an interface when it follows the "I" + capital + non-capital pattern,
		/// for example "IComparable" (I, C, o), while "IO" is too short. Otherwise the type without
		/// generic arguments must be one of the listed Java interface names.
		/// </summary>
		internal static bool IsInterfaceName(string typeName)
		{
			string name = Constants.GetNamespaceFromParentChildString(typeName);
			if (name.Length > 2 && name.StartsWith("I") && char.IsUpper(name[1]) && !char.IsUpper(name[2]))
			{
				return true;
			}

			// The pattern check uses the name returned by GetNamespaceFromParentChildString, but
			// the list check uses the full typeName with only its "<...>" part cut off, so
			// qualified names must match the listed form exactly.
			int angleIndex = typeName.IndexOf('<');
			if (angleIndex > -1)
			{
				typeName = typeName.Substring(0, angleIndex).TrimEnd();
			}

			switch (typeName)
			{
				case "java.lang.Comparable":
				case "java.util.Comparator":
				case "java.util.Collection":
				case "Iterable":
				case "java.util.Map":
				case "java.util.Iterator":
				case "java.util.List":
					return true;
				default:
					return false;
			}
		}
	}
}
