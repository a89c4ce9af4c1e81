using System;
using System.Collections.Generic;

namespace cpptojavaport
{
	internal static class LineAnalysis
	{
		private static LineProcessor lineProcessor;

		static LineAnalysis()
		{
			lineProcessor = ConversionSettings.PreprocessLine;
		}

		internal static LineCategory GetLineType(string line, bool followedByBrace, string className, List<string> lines, int lineIndex, bool newSyntax, bool atFileLevel, string attributes)
		{
			if (line.IndexOf('$') > -1 && line.TrimStart().StartsWith("$DorbevoFracturedBraceInitializerBody = "))
			{
				return LineCategory.FracturedBraceInitializer;
			}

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
				if (IsMethodHeader(line, className, true))
				{
					if (IsPropertyWithoutNestedBlocks(line, lines, lineIndex))
					{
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

						int abstractIndex;
						if (LineBlockUtilities.FindLineInBlock(lines, Keywords.Abstract, lineIndex + 1, false, false, out abstractIndex, "", false))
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
			else if (ConversionSettings.Language == CodeLanguage.VBCode || line.EndsWith(";", StringComparison.Ordinal))
			{
				if (IsDelegateDeclaration(line))
				{
					return LineCategory.DelegateDeclaration;
				}
				if (IsEventDeclaration(line))
				{
					return LineCategory.EventDeclaration;
				}
				if (IsMethodHeader(line, className, false))
				{
					if (newSyntax)
					{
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
					if (line.Trim().Replace(" ", "") == Keywords.Get + "();" || ((line.Contains(" " + Keywords.Get + "(") || line.Contains(" " + Keywords.Get + " (")) && line.Trim().Replace(" ", "").EndsWith("();", StringComparison.Ordinal)) || (line.TrimStart().StartsWith(Keywords.Void + " " + Keywords.Set + "(", StringComparison.Ordinal) && line.TrimEnd().EndsWith(";", StringComparison.Ordinal)))
					{
						return LineCategory.Other;
					}
					return LineCategory.MethodHeaderDeclaration;
				}

				int equalsIndex = StringHelper.IndexOfCode(line, '=', 0, false);
				if (equalsIndex > -1 && StringHelper.GetLastQualifiedWord(line.Substring(0, equalsIndex).Trim()) == line.Substring(0, equalsIndex).Trim())
				{
					if (atFileLevel)
					{
						return LineCategory.FileLevelDeclaration;
					}
					return LineCategory.Other;
				}

				int parenIndex = StringHelper.IndexOfCode(line, '(', 0, false);
				if (parenIndex == -1)
				{
					if (!atFileLevel)
					{
						if (line.Trim().TrimEnd(';') == StringHelper.GetFirstQualifiedWord(line))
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
				if (equalsIndex > -1 && equalsIndex < parenIndex)
				{
					return LineCategory.FileLevelDeclaration;
				}
			}
			return LineCategory.Other;
		}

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

		internal static string GetNameAfter(string line, string keyword, out string qualifier)
		{
			int keywordIndex = line.IndexOf(keyword, StringComparison.Ordinal);
			string afterKeyword = line.Substring(keywordIndex + keyword.Length);
			string name = StringHelper.GetFirstQualifiedWord(afterKeyword.TrimStart('*', ' ', '&', '^', '%', '[', ']', ','));
			if (name.Contains("::"))
			{
				int separatorIndex = name.LastIndexOf("::");
				qualifier = name.Substring(0, separatorIndex);
				return name.Substring(separatorIndex + 2);
			}
			qualifier = "";
			return name;
		}

		internal static bool IsEnumHeader(string line)
		{
			if (StringHelper.IndexOfWord(line, Keywords.Enum, 0, false, true) > -1 && line.IndexOf('(') == -1)
			{
				return true;
			}
			return false;
		}

		internal static bool IsEventDeclaration(string line)
		{
			if (StringHelper.IndexOfWord(line, Keywords.Event, 0, false, true) > -1 || StringHelper.IndexOfWord(line, "__" + Keywords.Event, 0, false, true) > -1)
			{
				return true;
			}
			return false;
		}

		private static bool IsDelegateDeclaration(string line)
		{
			if (StringHelper.IndexOfWord(line, Keywords.Delegate, 0, false, true) > -1)
			{
				return true;
			}
			return false;
		}

		private static bool IsAbstractMethod(string line)
		{
			if (line.Trim().TrimEnd(';').Replace(" ", "").EndsWith("=0", StringComparison.Ordinal) || StringHelper.IndexOfWord(line, Keywords.Abstract, 0, false, true) > -1)
			{
				if (StringHelper.IndexOfWord(line, Keywords.Class, 0, false, true) == -1)
				{
					return true;
				}
			}
			return false;
		}

		private static bool IsApiDeclaration(string line, string attributes)
		{
			if (StringHelper.IndexOfCode(attributes, "DllImport", 0, false, true) > -1)
			{
				int parenIndex = StringHelper.IndexOfCode(line, '(', 0, false);
				if (parenIndex > -1)
				{
					return true;
				}
			}
			return false;
		}

		private static bool IsShorthandProperty(string line)
		{
			if (line.IndexOf('(') == -1)
			{
				if (StringHelper.StartsWithWord(line.Trim(), Keywords.Property + " ", false, true) || StringHelper.StartsWithWord(line.Trim(), Keywords.Static + " " + Keywords.Property + " ", false, true))
				{
					return true;
				}
			}
			return false;
		}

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
			if (StringHelper.GetFirstQualifiedWord(line.TrimStart()).Length == 0)
			{
				return false;
			}
			if (StringHelper.StartsWithWord(line.TrimStart(), Keywords.Return, false, true))
			{
				return false;
			}
			if (ConversionSettings.Language == CodeLanguage.VBCode && StringHelper.StartsWithWord(line.TrimStart(), StringHelper.Capitalize(Keywords.Return), false, true))
			{
				return false;
			}

			int parenIndex = StringHelper.IndexOfCode(line, '(', 0, false);
			if (parenIndex > -1)
			{
				if (StringHelper.IndexOfCode(line.Substring(0, parenIndex), Keywords.Operator, 0, false, true) > -1)
				{
					return false;
				}
				int equalsIndex = line.IndexOf('=');
				if (equalsIndex > -1 && equalsIndex < parenIndex)
				{
					return false;
				}
				int closeParenIndex = StringHelper.FindClosingBracket(line, parenIndex, BracketType.Round);
				int asteriskIndex = StringHelper.IndexOfCode(line, '*', parenIndex, false);
				if (asteriskIndex == -1 || asteriskIndex > closeParenIndex)
				{
					return false;
				}
				if (line.Length > closeParenIndex + 1 && StringHelper.NextNonSpaceChar(line, closeParenIndex + 1) == '(')
				{
					int parametersStart = line.IndexOf('(', closeParenIndex);
					int parametersEnd = StringHelper.FindClosingBracket(line, parametersStart, BracketType.Round);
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

		internal static bool IsTemplateOrGenericSpecifier(string line)
		{
			string compact = line.Trim().Replace(" ", "");
			if (compact.StartsWith("generic<", StringComparison.Ordinal) || compact.StartsWith("template<", StringComparison.Ordinal))
			{
				return true;
			}
			return false;
		}

		internal static List<string> GetTemplateParameterNames(string specifier)
		{
			int openIndex = StringHelper.IndexOfCode(specifier, '<', 0, false);
			if (openIndex == -1)
			{
				return null;
			}
			int colonIndex = specifier.IndexOf(':');
			if (colonIndex > -1 && openIndex > colonIndex)
			{
				return null;
			}
			int closeIndex = StringHelper.FindClosingAngle(specifier, openIndex);
			if (closeIndex == -1)
			{
				return null;
			}

			string contents = StringHelper.GetBracketContents(specifier, openIndex, closeIndex);
			List<string> names = new List<string>();
			foreach (string parameter in StringHelper.SplitOutsideBrackets(contents, ','))
			{
				string name = parameter.Trim();
				if (name.StartsWith("typename "))
				{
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
				name = StringHelper.GetFirstWord(name);
				names.Add(name);
			}
			return names;
		}

		internal static void ReplaceTemplateDefaultConstructions(ref string line, List<string> parameterNames)
		{
			if (parameterNames != null)
			{
				foreach (string name in parameterNames)
				{
					if (ConversionSettings.Language == CodeLanguage.CSharpCode)
					{
						StringHelper.ReplaceWholeWord(ref line, name + "()", "default(" + name + ")", true, false, true);
					}
					else if (ConversionSettings.Language == CodeLanguage.JavaCode)
					{
						StringHelper.ReplaceWholeWord(ref line, name + "()", "null", true, false, true);
					}
					else if (ConversionSettings.Language == CodeLanguage.VBCode)
					{
						StringHelper.ReplaceWholeWord(ref line, name + "()", "Nothing", true, false, true);
					}
				}
			}
		}

		internal static string GetReturnTypeBefore(string header, int nameIndex)
		{
			string beforeName = header.Substring(0, nameIndex).TrimEnd(' ', '*', '&', '^', '%');
			return StringHelper.GetTypeBefore(beforeName, beforeName.Length, false).Trim();
		}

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

		internal static MethodDefinition FindMatchingDefinition(string methodName, Dictionary<string, List<MethodDefinition>> definitions, Stack<ScopeEntry> scopes, string namespaceName, string ownerName, out bool matchedTemplateArgument)
		{
			matchedTemplateArgument = false;
			string scope = GetQualifiedScope(namespaceName, scopes).Replace("::", ".").TrimEnd('.');

			foreach (MethodDefinition definition in definitions[methodName])
			{
				if (definition.OwnerName == scope)
				{
					return definition;
				}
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

			foreach (MethodDefinition definition in definitions[methodName])
			{
				if (definition.OwnerName.Length == 0)
				{
					return definition;
				}
			}
			return null;
		}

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
				string firstWord = StringHelper.GetFirstWord(header);
				if (header.TrimStart().StartsWith(firstWord + "::" + firstWord, StringComparison.Ordinal))
				{
					return true;
				}
				int closeParenIndex = header.LastIndexOf(')');
				if (closeParenIndex > -1)
				{
					int openParenIndex = StringHelper.FindOpeningBracket(header, closeParenIndex, BracketType.Round);
					if (openParenIndex > -1)
					{
						string name = StringHelper.GetLastWord(header.Substring(0, openParenIndex));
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

		internal static bool PreviousLineIsControlStatement(List<string> lines, int lineIndex, out string indentation)
		{
			indentation = "";
			if (lineIndex > 0)
			{
				int previousIndex = LineHelper.PreviousCodeLineIndex(lines, lineIndex - 1);
				if (previousIndex > -1)
				{
					string previousLine = lines[previousIndex].Trim();
					if (previousLine.Length > 1 && IsControlStatement(previousLine))
					{
						indentation = StringHelper.GetIndentation(lines[previousIndex]);
						return true;
					}
				}
			}
			return false;
		}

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
			if (StringHelper.StartsWithWord(trimmed, Keywords.Do, false, true) || StringHelper.StartsWithWord(trimmed, Keywords.Else, false, true) || StringHelper.StartsWithWord(trimmed, Keywords.Try, false, true) || StringHelper.StartsWithWord(trimmed, Keywords.Finally, false, true))
			{
				return true;
			}
			return false;
		}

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
				if (current.Length != 0 && !current.StartsWith(ConversionSettings.CommentDelimiter, StringComparison.Ordinal))
				{
					string comment;
					LineHelper.RemoveTrailingComment(ref current, out comment);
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

		internal static string GetGetterType(string line)
		{
			int getterIndex = line.IndexOf(" " + Keywords.Get + "_");
			if (getterIndex == -1)
			{
				return "";
			}
			if (ConversionSettings.Language == CodeLanguage.VBCode)
			{
				int asIndex = StringHelper.IndexOfWord(line, "As", getterIndex);
				return StringHelper.GetFirstQualifiedWord(line.Substring(asIndex + "As".Length));
			}
			return StringHelper.GetLastQualifiedWord(line.Substring(0, getterIndex));
		}

		internal static string GetSetterType(string line)
		{
			int setterIndex = line.IndexOf(" " + Keywords.Set + "_");
			if (setterIndex == -1)
			{
				return "";
			}
			int parenIndex = line.IndexOf('(', setterIndex);
			if (parenIndex == -1)
			{
				return "";
			}
			if (ConversionSettings.Language == CodeLanguage.VBCode)
			{
				int closeParenIndex = StringHelper.FindClosingBracket(line, parenIndex, BracketType.Round);
				if (closeParenIndex == -1)
				{
					return "";
				}
				return StringHelper.GetLastQualifiedWord(line.Substring(0, closeParenIndex));
			}
			return StringHelper.GetFirstQualifiedWord(line.Substring(parenIndex + 1));
		}

		private static bool IsJumpStatement(string line)
		{
			if (line.Trim() == Keywords.Break + ";" || StringHelper.StartsWithWord(line.TrimStart(), Keywords.Throw, false, true) || line.Trim() == Keywords.Continue + ";" || StringHelper.StartsWithWord(line.TrimStart(), Keywords.Return, false, true) || StringHelper.StartsWithWord(line.TrimStart(), Keywords.Goto, false, true))
			{
				return true;
			}
			if (ConversionSettings.Language == CodeLanguage.VBCode)
			{
				if (StringHelper.StartsWithWord(line.TrimStart(), "Exit", false, true) || StringHelper.StartsWithWord(line.TrimStart(), "Throw", false, true) || StringHelper.StartsWithWord(line.TrimStart(), "Continue", false, true) || StringHelper.StartsWithWord(line.TrimStart(), "Return", false, true) || StringHelper.StartsWithWord(line.TrimStart(), "GoTo", false, true))
				{
					return true;
				}
			}
			return false;
		}

		internal static bool IsSubscriptOperator(string header)
		{
			return header.Trim().Replace(" ", "").IndexOf(Keywords.Operator + "[](") > -1;
		}

		internal static string GetDeclaredName(string line)
		{
			int equalsIndex = StringHelper.IndexOfCode(line, '=', 0, false);
			if (equalsIndex > -1)
			{
				return StringHelper.GetLastWord(line.Substring(0, equalsIndex));
			}
			return StringHelper.GetLastWord(line.TrimEnd(';'));
		}

		internal static bool IsVariableDeclaration(string line, out bool isMemberPointer)
		{
			isMemberPointer = false;
			line = line.Trim();

			if (ConversionSettings.Language == CodeLanguage.VBCode)
			{
				if (line.StartsWith(StringHelper.Capitalize(Keywords.Return) + " ", StringComparison.Ordinal))
				{
					return false;
				}
				if (line == StringHelper.Capitalize(Keywords.Return))
				{
					return false;
				}
			}
			else
			{
				if (!line.EndsWith(";", StringComparison.Ordinal))
				{
					if (StringHelper.IndexOfCode(line.Replace(" ", ""), "=[", 0, false, true) > -1)
					{
						if (line.EndsWith(")", StringComparison.Ordinal) || line.EndsWith("]", StringComparison.Ordinal))
						{
							return true;
						}
					}
					return false;
				}
				if (line.StartsWith(Keywords.Return + " ", StringComparison.Ordinal))
				{
					return false;
				}
				if (line == Keywords.Return)
				{
					return false;
				}
			}

			if (line.StartsWith(Keywords.Goto + " ", StringComparison.Ordinal) || line.StartsWith(Keywords.Throw + " ", StringComparison.Ordinal) || line.StartsWith(Keywords.Else + " ", StringComparison.Ordinal))
			{
				return false;
			}
			if (StringHelper.StartsWithWord(line, Keywords.For, false, true))
			{
				return false;
			}
			if (StringHelper.StartsWithWord(line, "delete", false, true))
			{
				return false;
			}

			lineProcessor.Invoke(ref line);
			if (line.TrimEnd(';') == StringHelper.ExtractType(line, -1, false, false))
			{
				return false;
			}

			TypeConversion.RemoveStorageSpecifiers(ref line);
			if (ConversionSettings.Language != CodeLanguage.VBCode && line.TrimStart().StartsWith(Keywords.Static + " ", StringComparison.Ordinal))
			{
				line = line.Substring(Keywords.Static.Length).TrimStart();
			}
			if (StringHelper.StartsWithWord(line, Keywords.Const, false, true))
			{
				string constName = StringHelper.GetFirstQualifiedWord(line.Substring(Keywords.Const.Length));
				if (line.Replace(" ", "").StartsWith(Keywords.Const + constName + "=", StringComparison.Ordinal))
				{
					return true;
				}
			}
			if (line.StartsWith("*", StringComparison.Ordinal) || line.StartsWith("&", StringComparison.Ordinal))
			{
				return false;
			}
			if (StringHelper.StartsWithWord(line, Keywords.Void, false, true))
			{
				return false;
			}

			TypeConversion.RemoveTypeQualifiers(ref line);
			TypeConversion.RemoveSignedness(ref line, false);
			TypeConversion.RemoveManagedModifiers(ref line, false);
			StringHelper.ReplaceWholeWord(ref line, "volatile ", "", false, false, true);
			DeclarationCleaner.RemoveMacros(ref line);
			StringHelper.ReplaceWholeWord(ref line, Keywords.Extern + " ", "", false, false, true);
			StringHelper.ReplaceWholeWord(ref line, "constexpr ", "", false, false, true);
			if (ConversionSettings.Language == CodeLanguage.VBCode)
			{
				StringHelper.ReplaceWholeWord(ref line, Keywords.Static + " ", "", false, false, true);
			}

			string typeName = StringHelper.GetFirstQualifiedWord(line);
			if (typeName == "decltype" && StringHelper.NextNonSpaceChar(line, typeName.Length) == '(')
			{
				return true;
			}

			int spaceIndex;
			if (StringHelper.NextNonSpaceChar(line, typeName.Length) == '[' || line.Substring(typeName.Length).Replace(" ", "").StartsWith("^[", StringComparison.Ordinal) || line.Substring(typeName.Length).Replace(" ", "").StartsWith("*[", StringComparison.Ordinal))
			{
				int openBracketIndex = line.IndexOf('[');
				int closeBracketIndex = StringHelper.FindClosingBracketRaw(line, openBracketIndex, BracketType.Square);
				if (closeBracketIndex > -1)
				{
					char next = StringHelper.NextNonSpaceChar(line, closeBracketIndex + 1);
					if (!StringHelper.IsIdentifierChar(next))
					{
						return false;
					}
					spaceIndex = StringHelper.IndexOfCode(line, " ", closeBracketIndex);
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
					if (line[typeName.Length] == '^' || line[typeName.Length] == '&' || line[typeName.Length] == '*')
					{
						line = line.Insert(typeName.Length, " ");
					}
				}
				spaceIndex = StringHelper.IndexOfCode(line, " ", 0);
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

			remainder = remainder.TrimStart('*', '&', '^', '%', ' ');
			string name = StringHelper.GetFirstWord(remainder);
			if (name.Length == 0)
			{
				return false;
			}

			char following = StringHelper.NextNonSpaceChar(remainder, name.Length);
			if (following == '=' || (ConversionSettings.Language != CodeLanguage.VBCode && following == ';') || (ConversionSettings.Language == CodeLanguage.VBCode && following == '\0') || following == ',' || following == '(' || following == '[')
			{
				return true;
			}
			return false;
		}

		internal static string GetInterfaceName(string line)
		{
			int colonIndex = StringHelper.IndexOfCode(line, ':', 0, false);
			if (colonIndex > -1)
			{
				string name = StringHelper.GetLastWord(line.Substring(0, colonIndex));
				if (name == Keywords.Interface)
				{
					return "";
				}
				return name;
			}
			if (StringHelper.EndsWithWord(line, Keywords.Interface, false, true))
			{
				return "";
			}
			return StringHelper.GetLastWord(line);
		}

		internal static string GetNamespaceName(string line)
		{
			if (line.Trim() == "namespace")
			{
				return "";
			}
			return StringHelper.GetLastQualifiedWord(line);
		}

		internal static string GetEnumName(string line)
		{
			int colonIndex = StringHelper.IndexOfCode(line, ':', 0, false);
			if (colonIndex > -1)
			{
				string name = StringHelper.GetLastWord(line.Substring(0, colonIndex));
				if (name == Keywords.Enum)
				{
					return "";
				}
				return name;
			}
			if (StringHelper.EndsWithWord(line, Keywords.Enum, false, true))
			{
				return "";
			}
			return StringHelper.GetLastWord(line);
		}

		internal static bool IsProperty(string header)
		{
			return IsProperty2003(header) || IsProperty2005(header);
		}

		internal static bool IsConvertibleIndexer(string header)
		{
			if (IsProperty2005(header) && StringHelper.IndexOfCode(header, Keywords.Default + "[", 0, false, true) > -1)
			{
				if (ConversionSettings.Language == CodeLanguage.VBCode || ConversionSettings.Language == CodeLanguage.CSharpCode)
				{
					return true;
				}
				int closeIndex = header.LastIndexOf(']');
				int openIndex = StringHelper.FindOpeningBracket(header, closeIndex, BracketType.Square);
				if (openIndex > -1)
				{
					string contents = StringHelper.GetBracketContents(header, openIndex, closeIndex);
					if (StringHelper.SplitOutsideBrackets(contents, ',').Length == 1)
					{
						return true;
					}
				}
			}
			return false;
		}

		internal static bool IsNonConvertibleIndexer(string header)
		{
			if (IsProperty2005(header))
			{
				if (header.EndsWith("]", StringComparison.Ordinal) || header.Replace(" ", "").EndsWith("]" + Keywords.New, StringComparison.Ordinal))
				{
					if (StringHelper.IndexOfCode(header, Keywords.Default + "[", 0, false, true) == -1)
					{
						return true;
					}
					if (ConversionSettings.Language != CodeLanguage.VBCode)
					{
						int closeIndex = header.LastIndexOf(']');
						int openIndex = StringHelper.FindOpeningBracket(header, closeIndex, BracketType.Square);
						if (openIndex > -1)
						{
							string contents = StringHelper.GetBracketContents(header, openIndex, closeIndex);
							if (StringHelper.SplitOutsideBrackets(contents, ',').Length != 1)
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		internal static bool IsProperty2003(string header)
		{
			if (StringHelper.IndexOfWord(header, "__" + Keywords.Property, 0, false, true) > -1)
			{
				return true;
			}
			return false;
		}

		internal static bool IsProperty2005(string header)
		{
			int propertyIndex = StringHelper.IndexOfWord(header, Keywords.Property, 0, false, true);
			if (propertyIndex > -1 && !StringHelper.IsInsideBrackets(header, propertyIndex, BracketType.Round))
			{
				return true;
			}
			return false;
		}

		internal static int GetThrowSpecificationIndex(string header)
		{
			int throwIndex = StringHelper.IndexOfCode(header, Keywords.Throw, 0, false, true);
			if (throwIndex > -1)
			{
				if (StringHelper.NextNonSpaceChar(header, throwIndex + Keywords.Throw.Length) == '(')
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
			if (StringHelper.StartsWithWord(line.TrimStart(), "decltype(", false, true))
			{
				int openIndex = line.IndexOf('(');
				int closeIndex = StringHelper.FindClosingBracket(line, openIndex, BracketType.Round);
				if (closeIndex > -1)
				{
					isDecltype = true;
					WarningHelper.AddWarning(CommentKind.ToDo, "There is no " + ConversionSettings.LanguageName + " equivalent to 'decltype':");
					return line.Substring(0, closeIndex + 1).TrimStart();
				}
				return "";
			}
			return StringHelper.ExtractType(line, -1, true, false).TrimEnd('*', ' ').TrimStart();
		}

		internal static string RemoveTrailingBrackets(string typeName)
		{
			string result = typeName;
			if (result.EndsWith("]", StringComparison.Ordinal))
			{
				int openIndex = StringHelper.FindOpeningBracketRaw(result, result.Length - 1, BracketType.Square);
				if (openIndex > -1)
				{
					result = result.Substring(0, openIndex).TrimEnd();
				}
			}
			if (ConversionSettings.Language == CodeLanguage.VBCode && result.EndsWith(")", StringComparison.Ordinal))
			{
				int openIndex = StringHelper.FindOpeningBracket(result, result.Length - 1, BracketType.Round);
				if (openIndex > -1)
				{
					result = result.Substring(0, openIndex).TrimEnd();
				}
			}
			if (result.EndsWith(">", StringComparison.Ordinal))
			{
				int openIndex = StringHelper.FindOpeningBracket(result, result.Length - 1, BracketType.Angle);
				if (openIndex > -1)
				{
					result = result.Substring(0, openIndex).TrimEnd();
				}
			}
			return result;
		}

		internal static bool IsClassHeader(string line)
		{
			int keywordIndex = StringHelper.IndexOfWord(line, Keywords.Class, 0, false, true);
			if (keywordIndex > -1 && !StringHelper.IsInsideBrackets(line, keywordIndex, BracketType.Round) && !StringHelper.IsInsideBrackets(line, keywordIndex, BracketType.Angle))
			{
				return true;
			}
			return false;
		}

		internal static bool IsStructureHeader(string line)
		{
			int keywordIndex = StringHelper.IndexOfWord(line, Keywords.Struct, 0, false, true);
			if (keywordIndex > -1 && !StringHelper.IsInsideBrackets(line, keywordIndex, BracketType.Round) && !StringHelper.IsInsideBrackets(line, keywordIndex, BracketType.Angle) && line.IndexOf('(') == -1 && line.IndexOf('}') == -1)
			{
				string afterKeyword = line.Substring(keywordIndex + Keywords.Struct.Length).Trim();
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

		internal static string GetTypeName(ref string line, string keyword, out bool removedModifiers)
		{
			removedModifiers = false;
			string searchLine = line.Replace("::", "xx");
			int colonIndex = StringHelper.IndexOfCode(searchLine, ':', 0, false);
			int angleIndex = StringHelper.IndexOfCode(searchLine, '<', 0, false);
			if (angleIndex == -1 && ConversionSettings.Language == CodeLanguage.VBCode)
			{
				angleIndex = StringHelper.IndexOfCode(searchLine, "(Of ", 0, false, true);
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
				string name = StringHelper.GetLastWord(line.Substring(0, nameEnd));
				if (name == keyword)
				{
					return "";
				}
				typeName = name;
			}
			else
			{
				if (StringHelper.EndsWithWord(line.TrimEnd(), keyword))
				{
					return "";
				}
				typeName = StringHelper.GetLastWord(line);
			}

			int keywordIndex = StringHelper.IndexOfWord(line, keyword, 0, false, true);
			if (StringHelper.GetFirstQualifiedWord(line.Substring(keywordIndex + keyword.Length)) != typeName)
			{
				removedModifiers = true;
				int modifiersStart = keywordIndex + keyword.Length + 1;
				int nameIndex;
				if (nameEnd > -1)
				{
					nameIndex = StringHelper.LastIndexOfCode(line, typeName, nameEnd);
				}
				else
				{
					nameIndex = StringHelper.LastIndexOfCode(line, typeName, line.Length - 1);
				}
				line = line.Remove(modifiersStart, nameIndex - modifiersStart);
			}
			return typeName;
		}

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
							int secondSpace = StringHelper.IndexOfCode(declaration, " ", firstSpace + 1);
							if (secondSpace > 0)
							{
								int colonIndex = declaration.IndexOf(':');
								if (colonIndex == -1 || colonIndex > secondSpace)
								{
									char next = StringHelper.NextNonSpaceChar(declaration, secondSpace + 1);
									if (StringHelper.IsIdentifierChar(next) || next == '*' || next == '&')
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

		internal static bool IsUnionHeader(string line)
		{
			if (StringHelper.IndexOfCode(line, Keywords.Union, 0, false, true) > -1 && line.IndexOf('(') == -1)
			{
				return true;
			}
			return false;
		}

		internal static bool IsMethodHeader(string line, string className, bool followedByBrace)
		{
			int parenIndex = StringHelper.IndexOfCode(line, '(', 0, false);
			if (parenIndex > -1 && line.Substring(0, parenIndex).Trim().Length > 0)
			{
				if (StringHelper.EndsWithWord(line.Substring(0, parenIndex).TrimEnd(), "decltype", false, true))
				{
					return false;
				}
				int closeParenIndex = StringHelper.FindClosingBracket(line, parenIndex, BracketType.Round);
				if (closeParenIndex == -1)
				{
					return false;
				}
				if (closeParenIndex < line.Length - 1)
				{
					char next = StringHelper.NextNonSpaceChar(line, closeParenIndex + 1);
					if (next == '.' || next == '+' || next == '*' || next == '/')
					{
						return false;
					}
				}

				string parameterList = StringHelper.GetBracketContents(line, parenIndex, BracketType.Round).Trim();
				if (parameterList.Length > 0)
				{
					string[] parameters = StringHelper.SplitOutsideBrackets(parameterList, ',');
					for (int i = 0; i < parameters.Length; i++)
					{
						if (LineHelper.IsValueExpression(parameters[i].Trim(), new IsDefinedConstantOrEnumValue(TypeHelper.IsConstantOrEnumValue)) && parameters[i].Trim() != "...")
						{
							return false;
						}
					}
				}

				int equalsIndex = line.IndexOf('=');
				if (equalsIndex > -1 && equalsIndex < parenIndex && StringHelper.IndexOfCode(line.Substring(0, parenIndex), Keywords.Operator, 0, false, true) == -1)
				{
					return false;
				}
				if (line.TrimStart().StartsWith("case ", StringComparison.Ordinal))
				{
					return false;
				}

				string beforeParen = line.Substring(0, parenIndex).Trim();
				if (beforeParen == Keywords.If || beforeParen == Keywords.Switch || beforeParen == Keywords.Catch || beforeParen == Keywords.While || beforeParen == Keywords.For || beforeParen == Keywords.For + " " + Keywords.Each)
				{
					return false;
				}

				if (beforeParen.IndexOf(' ') == -1)
				{
					int separatorIndex = StringHelper.LastIndexOfCode(beforeParen, "::", beforeParen.Length - 1);
					if (separatorIndex > -1)
					{
						string ownerName = "";
						if (StringHelper.PreviousNonSpaceChar(beforeParen, separatorIndex - 1) == '>')
						{
							int closeAngleIndex = beforeParen.LastIndexOf('>', separatorIndex - 1);
							int openAngleIndex = StringHelper.FindOpeningBracket(beforeParen, closeAngleIndex, BracketType.Angle);
							if (openAngleIndex > -1)
							{
								ownerName = StringHelper.GetLastWord(beforeParen.Substring(0, openAngleIndex));
							}
						}
						if (ownerName.Length == 0)
						{
							ownerName = StringHelper.GetLastWord(beforeParen.Substring(0, separatorIndex));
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
					if (beforeParen == Keywords.ElseIf)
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

		internal static bool IsAccessSpecifier(string line)
		{
			if (line.IndexOf(':') == -1)
			{
				return false;
			}
			if (StringHelper.IndexOfWord(line, Keywords.Public + ":", 0, false, true) > -1 || StringHelper.IndexOfWord(line, Keywords.Private + ":", 0, false, true) > -1 || StringHelper.IndexOfWord(line, Keywords.Protected + ":", 0, false, true) > -1)
			{
				return true;
			}
			return false;
		}

		internal static void GetParameterParts(string header, bool isIndexer, ref string[] types, ref string[] defaults)
		{
			if (ConversionSettings.Language == CodeLanguage.VBCode && lineProcessor != null)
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

			int openIndex = StringHelper.IndexOfCode(header, openBracket, 0);
			if (openIndex > -1)
			{
				string contents = StringHelper.GetBracketContents(header, openIndex, bracketType);
				if (contents.Trim().Length > 0)
				{
					string[] parameters = StringHelper.SplitOutsideBrackets(contents, ',');
					types = new string[parameters.Length];
					defaults = new string[parameters.Length];
					for (int i = 0; i < parameters.Length; i++)
					{
						if (StringHelper.StartsWithWord(parameters[i], Keywords.Const, false, true))
						{
							string afterConst = parameters[i].Substring(Keywords.Const.Length).TrimStart();
							types[i] = Keywords.Const + " " + StringHelper.GetFirstQualifiedWord(afterConst);
						}
						else
						{
							types[i] = StringHelper.GetFirstQualifiedWord(parameters[i]);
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

		internal static void GetParameterParts(string header, bool isIndexer, ref string[] types, ref string[] names, ref string[] defaults)
		{
			if (ConversionSettings.Language == CodeLanguage.VBCode && lineProcessor != null)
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

			int openIndex = StringHelper.IndexOfCode(header, openBracket, 0);
			if (openIndex > -1)
			{
				string contents = StringHelper.GetBracketContents(header, openIndex, bracketType);
				if (contents.Trim().Length > 0)
				{
					string[] parameters = StringHelper.SplitOutsideBrackets(contents, ',');
					types = new string[parameters.Length];
					names = new string[parameters.Length];
					defaults = new string[parameters.Length];
					for (int i = 0; i < parameters.Length; i++)
					{
						if (StringHelper.StartsWithWord(parameters[i], Keywords.Const, false, true))
						{
							string afterConst = parameters[i].Substring(Keywords.Const.Length).TrimStart();
							types[i] = Keywords.Const + " " + StringHelper.GetFirstQualifiedWord(afterConst);
						}
						else
						{
							types[i] = StringHelper.GetFirstQualifiedWord(parameters[i]);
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
								names[i] = StringHelper.GetLastWord(parameters[i].Substring(0, equalsIndex));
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
								names[i] = StringHelper.GetLastWord(parameters[i]);
							}
						}
					}
				}
			}
		}

		internal static string[] GetParameterNames(string header)
		{
			if (ConversionSettings.Language == CodeLanguage.VBCode && lineProcessor != null)
			{
				lineProcessor.Invoke(ref header);
			}

			int openIndex = StringHelper.IndexOfCode(header, '(', 0, false);
			if (openIndex > -1)
			{
				string contents = StringHelper.GetBracketContents(header, openIndex, BracketType.Round);
				if (contents.Trim().Length > 0)
				{
					string[] parameters = StringHelper.SplitOutsideBrackets(contents, ',');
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
							names[i] = StringHelper.GetLastWord(parameters[i].Substring(0, equalsIndex));
						}
						else
						{
							names[i] = StringHelper.GetLastWord(parameters[i]);
						}
					}
					return names;
				}
			}
			return new string[0];
		}

		internal static void AnalyzeTypeHeader(ref string line, List<string> lines, int lineIndex, LineCategory lineType, Dictionary<string, string> macros, ref bool isStructure, ref bool isClass, out string keyword, out string typeName, out bool is2003Syntax, out bool isCliType)
		{
			if (lineType == LineCategory.ClassHeader)
			{
				keyword = Keywords.Class;
			}
			else if (lineType == LineCategory.UnionHeader)
			{
				keyword = Keywords.Union;
			}
			else
			{
				keyword = Keywords.Struct;
			}

			HeaderPreprocessor.Prepare(ref line, lines, lineIndex, keyword, macros);

			if (StringHelper.IndexOfCode(line, "temp2003", 0, true, true) > -1)
			{
				StringHelper.ReplaceAll(ref line, "temp2003", "", true, true, true);
				is2003Syntax = true;
				isCliType = false;
			}
			else
			{
				is2003Syntax = false;
				if (StringHelper.IndexOfCode(line, Keywords.Value + " " + keyword, 0, false, true) > -1 || StringHelper.IndexOfCode(line, Keywords.Ref + " " + keyword, 0, false, true) > -1)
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
					WarningHelper.AddWarning(CommentKind.Warning, "The original type declaration contained unconverted modifiers:");
					WarningHelper.AddStatementQuote();
				}
			}

			if (lineType == LineCategory.StructureHeader)
			{
				isStructure = true;
				return;
			}
			isClass = true;
		}

		internal static string GetQualifiedScope(string namespaceName, Stack<ScopeEntry> scopes)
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
				ScopeEntry[] entries = new ScopeEntry[scopes.Count];
				scopes.CopyTo(entries, 0);
				if (namespaceName.Length > 0)
				{
					scope += "::";
				}
				for (int i = entries.Length - 1; i > -1; i--)
				{
					if (i == entries.Length - 1)
					{
						scope = scope + entries[i].Name + entries[i].TemplateSuffix;
					}
					else
					{
						scope = scope + "::" + entries[i].Name + entries[i].TemplateSuffix;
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

		internal static bool ReturnsArrayVariable(List<string> lines, int lineIndex)
		{
			int returnIndex;
			if (LineBlockUtilities.FindLineInBlock(lines, "return ", lineIndex + 1, false, true, out returnIndex, "", false))
			{
				string returnLine = lines[returnIndex].Trim();
				string returned = returnLine.Substring("return".Length + 1).TrimEnd(';');
				if (LineHelper.IsIdentifier(returned) && IsArrayVariable(returned, lines, lineIndex, "", "", false))
				{
					return true;
				}
			}
			return false;
		}

		internal static bool IsArrayVariable(string variableName, List<string> lines, int lineIndex, string typeName, string declaration, bool searchNested)
		{
			if (TypeConversion.IsBuiltInType(typeName))
			{
				return false;
			}
			if (TemplateHelper.IsTemplateParameter(typeName))
			{
				return false;
			}

			if (declaration.Length > 0)
			{
				int equalsIndex = declaration.IndexOf('=');
				if (equalsIndex > -1)
				{
					string firstWord = StringHelper.GetFirstQualifiedWord(declaration.Substring(equalsIndex + 1));
					if (firstWord.Length > 0)
					{
						if (firstWord == Keywords.New)
						{
							int newIndex = declaration.IndexOf(Keywords.New, equalsIndex + 1);
							int afterNew = newIndex + Keywords.New.Length;
							string allocated = declaration.Substring(afterNew).TrimStart();
							if (allocated.StartsWith(typeName + "[") || allocated.StartsWith(typeName + " ["))
							{
								return true;
							}
						}
						else
						{
							string initializerType = StringHelper.ExtractType(declaration, equalsIndex, true, false).Trim();
							if (TypeHelper.IsArrayType(initializerType))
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
				arrayPatterns = new string[] { "delete[]" + variableName, variableName + "=" + Keywords.New + typeName + "[" };
			}
			else
			{
				arrayPatterns = new string[] { "delete[]" + variableName };
			}
			if (LineBlockUtilities.FindLineInBlockIgnoringSpaces(lines, arrayPatterns, lineIndex + 1, false, true, out foundIndex, searchNested))
			{
				return true;
			}

			if (typeName.Length == 0 && LineBlockUtilities.FindLineInBlockIgnoringSpaces(lines, variableName + "=" + Keywords.New, lineIndex + 1, false, false, out foundIndex, ""))
			{
				string allocationLine = lines[foundIndex].Trim();
				int equalsIndex = allocationLine.IndexOf('=');
				int newIndex = allocationLine.IndexOf(Keywords.New, equalsIndex + 1);
				int afterNew = newIndex + Keywords.New.Length;
				string allocatedType = StringHelper.GetFirstQualifiedWord(allocationLine.Substring(afterNew));
				if (allocatedType.Length > 0)
				{
					int typeIndex = allocationLine.IndexOf(allocatedType, afterNew);
					if (StringHelper.NextNonSpaceChar(allocationLine, typeIndex + allocatedType.Length) == '[')
					{
						return true;
					}
				}
			}
			return false;
		}

		internal static bool IsPrecededByStatement(string line, List<string> lines, int lineIndex)
		{
			int previousIndex = LineHelper.PreviousCodeLineIndex(lines, lineIndex - 1);
			if (previousIndex > -1)
			{
				if (lines[previousIndex].Trim() == "}" || lines[previousIndex].Trim() == "};")
				{
					previousIndex = LineHelper.PreviousCodeLineIndex(lines, previousIndex - 1);
				}
				if (lines[previousIndex].Trim() != "{" && !IsJumpStatement(lines[previousIndex]) && !StringHelper.StartsWithWord(lines[previousIndex].Trim(), Keywords.Case, false, true))
				{
					return true;
				}
			}
			return false;
		}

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

		internal static bool IsFriendTypeDeclaration(string line)
		{
			if (line.EndsWith(";", StringComparison.Ordinal))
			{
				if (line.TrimStart().StartsWith("friend class", StringComparison.Ordinal) || line.TrimStart().StartsWith("friend struct", StringComparison.Ordinal))
				{
					return true;
				}
				if (line.TrimStart().StartsWith("friend ", StringComparison.Ordinal) && StringHelper.CountOccurrences(line.Trim(), ' ', false) == 1)
				{
					return true;
				}
			}
			return false;
		}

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

		internal static void AddTemplateSpecifierNotes(string line, string specifier)
		{
			string compact = line.Trim().Replace(" ", "");
			if (StringHelper.StartsWithWord(compact, "template", false, true))
			{
				if (!compact.StartsWith("template<typename", StringComparison.Ordinal) && !compact.StartsWith("template<class", StringComparison.Ordinal))
				{
					WarningHelper.AddWarning(CommentKind.ToDo, "C++ template specifiers with non-type parameters cannot be converted to " + ConversionSettings.LanguageName + ":");
				}
				else if (specifier.IndexOf('=') > -1)
				{
					WarningHelper.AddWarning(CommentKind.ToDo, "C++ template specifiers containing defaults cannot be converted to " + ConversionSettings.LanguageName + ":");
				}
				else
				{
					WarningHelper.AddWarning(CommentKind.ToDo, "The original C++ template specifier was replaced with a " + ConversionSettings.LanguageName + " generic specifier, which may not produce the same behavior:");
				}
				if (specifier.IndexOf("typename...") > -1 || specifier.IndexOf("class...") > -1)
				{
					WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent in " + ConversionSettings.LanguageName + " to C++11 variadic templates:");
				}
				WarningHelper.StatementQuote = line;
				WarningHelper.AddStatementQuote();
			}
		}

		internal static void AddCastNotes(string line)
		{
			if (StringHelper.IndexOfCode(line, "reinterpret_cast", 0, false, true) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent to 'reinterpret_cast' in " + ConversionSettings.LanguageName + ":");
			}
			if (StringHelper.IndexOfCode(line, "const_cast", 0, false, true) > -1)
			{
				WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent to 'const_cast' in " + ConversionSettings.LanguageName + ":");
			}
		}

		internal static bool IsExternHeader(string line)
		{
			if (StringHelper.IndexOfCode(line, Keywords.Extern, 0, false, true) > -1 && line.IndexOf('(') == -1)
			{
				return true;
			}
			return false;
		}

		internal static string[] GetParameterTypes(string header, bool isIndexer)
		{
			if (ConversionSettings.Language == CodeLanguage.VBCode && lineProcessor != null)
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

			int openIndex = StringHelper.IndexOfCode(header, openBracket, 0);
			if (openIndex > -1)
			{
				string contents = StringHelper.GetBracketContents(header, openIndex, bracketType);
				if (contents.Trim().Length > 0)
				{
					string[] parameters = StringHelper.SplitOutsideBrackets(contents, ',');
					for (int i = 0; i < parameters.Length; i++)
					{
						parameters[i] = StringHelper.GetFirstQualifiedWord(parameters[i]);
					}
					return parameters;
				}
			}
			return new string[0];
		}

		internal static string GetNameAfterKeyword(string line, string keyword)
		{
			int keywordIndex = StringHelper.IndexOfWord(line, keyword, 0, false, true);
			return StringHelper.GetFirstWord(line.Substring(keywordIndex + keyword.Length));
		}

		internal static string GetUnionName(string line)
		{
			int keywordIndex = StringHelper.IndexOfWord(line, Keywords.Union, 0, false, true);
			return StringHelper.GetFirstWord(line.Substring(keywordIndex + Keywords.Union.Length));
		}

		internal static bool IsEventSubscription(string line)
		{
			if (StringHelper.IndexOfCode(line, "+=", 0, false, true) == -1)
			{
				return false;
			}
			int operatorIndex = StringHelper.IndexOfCode(line, "+= " + Keywords.New, 0, false, true);
			if (operatorIndex == -1)
			{
				operatorIndex = StringHelper.IndexOfCode(line, "+=" + Keywords.New, 0, false, true);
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

		internal static bool IsEventUnsubscription(string line)
		{
			int operatorIndex = StringHelper.IndexOfCode(line, "-= " + Keywords.New, 0, false, true);
			if (operatorIndex == -1)
			{
				operatorIndex = StringHelper.IndexOfCode(line, "-=" + Keywords.New, 0, false, true);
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

		internal static bool StartsWithControlKeyword(string line)
		{
			if (line.TrimStart().StartsWith(Keywords.If, StringComparison.Ordinal))
			{
				return true;
			}
			if (line.TrimStart().StartsWith(Keywords.Else, StringComparison.Ordinal))
			{
				return true;
			}
			if (line.TrimStart().StartsWith(Keywords.While, StringComparison.Ordinal))
			{
				return true;
			}
			if (line.TrimStart().StartsWith(Keywords.Do, StringComparison.Ordinal))
			{
				return true;
			}
			if (line.TrimStart().StartsWith(Keywords.For, StringComparison.Ordinal))
			{
				return true;
			}
			return false;
		}

		internal static bool IsInterfaceHeader(string line)
		{
			int keywordIndex = StringHelper.IndexOfWord(line, Keywords.Interface, 0, false, true);
			if (keywordIndex > -1 && !StringHelper.IsInsideBrackets(line, keywordIndex, BracketType.Round) && !StringHelper.IsInsideBrackets(line, keywordIndex, BracketType.Angle))
			{
				return true;
			}
			return false;
		}

		internal static string GetMethodName(string header)
		{
			if (ConversionSettings.Language == CodeLanguage.VBCode && lineProcessor != null)
			{
				lineProcessor.Invoke(ref header);
			}

			int colonIndex = -1;
			int searchIndex = header.Length;
			while ((searchIndex = header.LastIndexOf(':', searchIndex - 1)) > -1)
			{
				if (searchIndex > 0 && header[searchIndex - 1] == ':')
				{
					searchIndex--;
				}
				else if (!StringHelper.IsInsideBrackets(header, searchIndex, BracketType.Round))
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
				openParenIndex = StringHelper.FindOpeningBracket(header, closeParenIndex, BracketType.Round);
			}

			if (openParenIndex > -1)
			{
				if (TypeConversion.RemoveExplicitSpecialization(ref header, openParenIndex))
				{
					openParenIndex = header.IndexOf('(');
				}
				int operatorIndex = StringHelper.IndexOfCode(header, Keywords.Operator, 0, false, true);
				if (operatorIndex > -1)
				{
					return header.Substring(operatorIndex, openParenIndex - operatorIndex).Trim();
				}
				if (header.LastIndexOf('~', openParenIndex) > -1)
				{
					return "~" + StringHelper.GetLastWord(header.Substring(0, openParenIndex));
				}
				if (header.LastIndexOf('!', openParenIndex) > -1)
				{
					return "!" + StringHelper.GetLastWord(header.Substring(0, openParenIndex));
				}
				return StringHelper.GetLastWord(header.Substring(0, openParenIndex));
			}

			if (header.EndsWith("}", StringComparison.Ordinal))
			{
				int openBraceIndex = StringHelper.FindOpeningBracket(header, header.Length - 1, BracketType.Curly);
				return StringHelper.GetLastWord(header.Substring(0, openBraceIndex));
			}

			if (IsConvertibleIndexer(header) || IsNonConvertibleIndexer(header))
			{
				int openBracketIndex = StringHelper.FindOpeningBracket(header, header.Length - 1, BracketType.Square);
				if (openBracketIndex > -1)
				{
					return StringHelper.GetLastWord(header.Substring(0, openBracketIndex));
				}
				return "";
			}

			return StringHelper.GetLastWord(header.TrimEnd(';'));
		}

		internal static bool IsMethodBodyCode(string code)
		{
			List<string> codeLines = new List<string>();
			codeLines.AddRange(StringHelper.SplitLines(code));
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
							LineHelper.RemoveTrailingComment(ref line, out comment);
							bool followedByBrace = LineBlockUtilities.IsFollowedByBlock(line, codeLines, i);
							if (!followedByBrace && IsFunctionPointerDeclaration(line))
							{
								return false;
							}

							LineCategory lineType = GetLineType(line, followedByBrace, "", codeLines, i, false, false, "");
							if (lineType == LineCategory.FileLevelDeclaration)
							{
								if (StringHelper.IndexOfWord(line, Keywords.Literal, 0, false, true) > -1)
								{
									return false;
								}
								if (StringHelper.IndexOfWord(line, Keywords.Inline, 0, false, true) > -1)
								{
									return false;
								}
								if (StringHelper.IndexOfWord(line, Keywords.Static, 0, false, true) > -1)
								{
									return false;
								}
								int equalsIndex = line.IndexOf('=');
								if (equalsIndex > -1 && line[equalsIndex + 1] != '=')
								{
									string target = StringHelper.GetLastQualifiedWord(line.Substring(0, equalsIndex));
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

		internal static bool IsInterfaceName(string typeName)
		{
			string name = StringHelper.GetUnqualifiedName(typeName);
			if (name.Length > 2 && name.StartsWith("I") && char.IsUpper(name[1]) && !char.IsUpper(name[2]))
			{
				return true;
			}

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
