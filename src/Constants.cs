/*
 * Helpers for scanning single lines of C-like or VB source code held as plain strings: they find
 * names, operators, numeric and string literals, and bracket pairs by position. Most searches are
 * "variant" searches. These match case-insensitively unless told otherwise, require the match to
 * stand as a whole name bounded by characters from _validEndOfNameChars, and skip matches inside
 * string or char literals. The Replace helpers loop over these searches, and the FromLeftOperand
 * forms also skip matches reached through '.', '::' or '->'. Forward bracket matching
 * (GetPositionCloseSymbol, which steps over literals) and backward matching
 * (GetPositionOpenSymbol) support the operand readers CPPGetNameBeforeBinarySymbol and
 * CPPGetNameAfterBinarySymbol. The only mutable shared state is WriteFileDir, and a few methods
 * also read settings from SettingsLanguagesAndKeywords.
 */
using System;
using System.Collections.Generic;
using JavaConverter;

/// <summary>
/// Static class, so methods whose first parameter carries this (IsValidNameLetter, both
/// StringEndsWithIgnoringCase forms, ContainsCharNotIn and two IndexOfVariant forms) can also be
/// called as extension methods on char or string.
/// </summary>
internal static class Constants
{
	internal const char NewLineChar = '\n';
	internal const char CarriageReturnChar = '\r';
	internal const string TabString = "\t";
	internal const string DoubleQuoteString = "\"";
	
	/// <summary>
	/// Characters that may border a whole name; CharAtEndOfNameFound, GetMethodStart and
	/// GetFullMethodAtEnd treat anything absent from it, such as letters, digits, '_', '$' or '@',
	/// as part of a name.
	/// </summary>
	private const string _validEndOfNameChars = "\n\r\t {}[]().=,/<>+*-;:\"~^|?'!&%";
	/// <summary>
	/// Operator characters that CPPGetNameAfterBinarySymbol may carry an operand across when the
	/// symbol it started from is '=', '&lt;' or '&gt;'.
	/// </summary>
	private const string _invalidTemplateTypeChars = "+-*/%^<>=!";
	/// <summary>
	/// The same operator characters plus '&amp;' and '|', used when bitwise operators are included;
	/// '&amp;&amp;' and '||' get extra handling in SymbolEndsLogicalOperatorOrMethodDeclaration.
	/// </summary>
	private const string _invalidExpressionChars = "+-*/%^&|><=!";
	/// <summary>
	/// Carriage return followed by line feed, built in the static constructor;
	/// RemoveExtraWhitespace and CharIsWithinComment search for this two-character pair, so lines
	/// ending in '\n' alone do not match it.
	/// </summary>
	internal static readonly string NewLineString;
	/// <summary>
	/// Private, so it is read and written only through WriteFileDir; it starts as an empty string.
	/// </summary>
	private static string _writeFileDir;
	
	static Constants()
	{		
		_writeFileDir = "";
		NewLineString = CarriageReturnChar.ToString() + NewLineChar.ToString();
	}
	/// <summary>
	/// Accepts letters per char.IsLetter, '$', and every character above 127 with no further check;
	/// '_' and digits are not start letters, so callers that allow them test for them separately.
	/// </summary>
	internal static bool IsValidNameStartLetter(char letter)
	{
		if (letter == '\0')
		{
			return false;
		}
		if (letter == '$')
		{
			return true;
		}
		if (letter > 127)
		{
			return true;
		}
		return char.IsLetter(letter);
	}
	
	/// <summary>
	/// Adds '_' and '@' to the start-letter set; digits still return false, which is why several
	/// name scanners below pair this with char.IsDigit.
	/// </summary>
	internal static bool IsValidNameLetter(this char letter)
	{
		if (letter == '\0') return false;
		if (IsValidNameStartLetter(letter)) return true;
		if (letter == '_') return true;
		if (letter == '@') return true;
		return false;
	}
	
	internal static string WriteFileDir
	{
		get {return _writeFileDir;}
		set {_writeFileDir = value;}
	}
	
	/// <summary>
	/// Splits on '\n' whenever one is present, otherwise on '\r'; with "\r\n" endings, "a\r\nb"
	/// gives "a\r" and "b", so every line but the last keeps its '\r'.
	/// </summary>
	internal static string[] SplitLines(string code)
	{
		if (code.IndexOf(NewLineChar) > -1) return code.Split(NewLineChar);
		return code.Split(CarriageReturnChar);
	}
	
	/// <summary>
	/// Lengths must match, and each differing position passes only if strOne's character is a name
	/// letter whose other case equals strTwo's: "Abc" vs "aBC" is true, while "a1" vs "a2" is false
	/// because '1' is not a name letter.
	/// </summary>
	internal static bool StringEqualIgnoringCase(string strOne, string strTwo)
	{
		if (strOne.Length != strTwo.Length) return false;
		for (int a = 0; a < strOne.Length; a++)
		{
			if (strOne[a] != strTwo[a])
			{
				if (IsValidNameStartLetter(strOne[a]))
				{
					if (char.IsUpper(strOne[a]))
					{
						if (char.ToLower(strOne[a]) != strTwo[a]) return false;
					}
					else
					{
						if (char.ToUpper(strOne[a]) != strTwo[a]) return false;
					}
				}
				else // invalid name letter, so these are 2 different names
				{
					return false;
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// Case-insensitive prefix test in the same manner as StringEqualIgnoringCase, followed by a
	/// whole-name check on the character right after the prefix; at index 0 CharAtEndOfNameFound
	/// has no left side to test.
	/// </summary>
	internal static bool StringStartsWithIgnoringCase(string strOne, string strTwo)
	{
		if (strOne.Length < strTwo.Length) return false;
		for (int a = 0; a < strTwo.Length; a++)
		{
			if (strOne[a] != strTwo[a])
			{
				if (IsValidNameStartLetter(strOne[a]))
				{
					if (char.IsUpper(strOne[a]))
					{
						if (char.ToLower(strOne[a]) != strTwo[a]) return false;
					}
					else
					{
						if (char.ToUpper(strOne[a]) != strTwo[a]) return false;
					}
				}
				else // invalid name letter, so these are 2 different names
				{
					return false;
				}
			}
		}
		// "OK" will cause "Okay" to return true. So need to check if there's a valid character after it
		return CharAtEndOfNameFound(strOne, strTwo, 0);
	}
	
	/// <summary>
	/// caseSensitive switches to an exact character compare, and includeValidCharInVariant skips
	/// the trailing boundary check so a bare prefix match is enough; with caseSensitive false,
	/// "Okay" starts with "OK" only when includeValidCharInVariant is true.
	/// </summary>
	internal static bool StringStartsWithIgnoringCase(string strOne, string strTwo, bool includeValidCharInVariant, bool caseSensitive)
	{
		if (strOne.Length < strTwo.Length) return false;
		if (caseSensitive)
		{
			for (int a = 0; a < strTwo.Length; a++)
			{
				if (strOne[a] != strTwo[a]) return false;
			}
		}
		else
		{
			for (int a = 0; a < strTwo.Length; a++)
			{
				if (strOne[a] != strTwo[a])
				{
					if (IsValidNameStartLetter(strOne[a]))
					{
						if (char.IsUpper(strOne[a]))
						{
							if (char.ToLower(strOne[a]) != strTwo[a]) return false;
						}
						else
						{
							if (char.ToUpper(strOne[a]) != strTwo[a]) return false;
						}
					}
					else // invalid name letter, so these are 2 different names
					{
						return false;
					}
				}
			}
		}
		if (includeValidCharInVariant) return true;
		return CharAtEndOfNameFound(strOne, strTwo, 0);
	}

	/// <summary>
	/// Compares strTwo with the last strTwo.Length characters of strOne, offset by difference,
	/// taking the case flip from strTwo's character. The final check looks at the character just
	/// before the suffix, so "myValue" does not end with "value" but "my.value" does.
	/// </summary>
	internal static bool StringEndsWithIgnoringCase(this string strOne, string strTwo)
	{
		int difference = strOne.Length - strTwo.Length;
		if (difference < 0) return false;
		for (int a = 0; a < strTwo.Length; a++)
		{
			if (strTwo[a] != strOne[difference + a])
			{
				if (IsValidNameStartLetter(strTwo[a]))
				{
					if (char.IsUpper(strTwo[a]))
					{
						if (char.ToLower(strTwo[a]) != strOne[difference + a]) return false;
					}
					else
					{
						if (char.ToUpper(strTwo[a]) != strOne[difference + a]) return false;
					}
				}
				else // invalid name letter, so these are 2 different names
				{
					return false;
				}
			}
		}
		return CharAtEndOfNameFound(strOne, strTwo, difference);
	}

	/// <summary>
	/// Same suffix test with the two switches of the prefix overload: caseSensitive demands exact
	/// characters and includeValidCharInVariant drops the check on the character before the suffix.
	/// </summary>
	internal static bool StringEndsWithIgnoringCase(this string strOne, string strTwo, bool includeValidCharInVariant, bool caseSensitive)
	{
		int difference = strOne.Length - strTwo.Length;
		if (difference < 0) return false;
		
		if (caseSensitive)
		{
			for (int a = 0; a < strTwo.Length; a++)
			{
				if (strTwo[a] != strOne[difference + a])
				{
					return false;
				}
			}
		}
		else
		{
			for (int a = 0; a < strTwo.Length; a++)
			{
				if (strTwo[a] != strOne[difference + a])
				{
					if (IsValidNameStartLetter(strTwo[a]))
					{
						if (char.IsUpper(strTwo[a]))
						{
							if (char.ToLower(strTwo[a]) != strOne[difference + a]) return false;
						}
						else
						{
							if (char.ToUpper(strTwo[a]) != strOne[difference + a]) return false;
						}
					}
					else // invalid name letter, so these are 2 different names
					{
						return false;
					}
				}
			}
		}
		
		if (includeValidCharInVariant) return true;
		return CharAtEndOfNameFound(strOne, strTwo, difference);
	}

	/// <summary>
	/// TrimStart removes every kind of whitespace, so the prefix returned can mix spaces, tabs and
	/// line breaks; an all-whitespace string comes back whole.
	/// </summary>
	internal static string GetWhitespaceAtStartOfString(string str)
	{
		int length = str.Length - str.TrimStart().Length;
		if (length == 0) return "";
		return str.Substring(0, length);
	}

	/// <summary>
	/// Scans backward to find where a numeric literal at the end of the string begins; digits, '.',
	/// '-', exponent pairs and hex letters are taken, and the first other character ends the
	/// number. For "x = 2.5e-3" the pair "e-" is stepped over, the space stops the scan and
	/// "2.5e-3" is returned, while "x;" returns "" because its last character already stops the
	/// scan.
	/// </summary>
	internal static string GetNumberAtEnd(string doubleValue)
	{
		bool exponentFound = false;
		int exponentIndex = 0;
		for (int a = doubleValue.Length - 1; a > -1; a--)
		{
			// An 'E' or 'e' followed by a digit or sign is an exponent; this a-- plus the loop's
			// own a-- step over both characters at once.
			if (a > 0 && (doubleValue[a - 1] == 'E' || doubleValue[a - 1] == 'e') && (char.IsDigit(doubleValue[a]) || doubleValue[a] == '+' || doubleValue[a] == '-'))
			{
				a--;
				continue;
			}
			if (!char.IsDigit(doubleValue[a]) && doubleValue[a] != '.' && doubleValue[a] != '-')
			{
				// A space directly after '-' is let through, so "y = - 5" gives "- 5".
				if (a == 0 || doubleValue.Substring(a - 1, 2) != "- ")
				{
					// Once a hex letter has been seen, meeting a character that is neither a hex
					// digit nor the 'x' of "0x" returns only the text after the recorded hex
					// letter.
					if (exponentFound)
					{
						if (doubleValue[a] == 'X' || doubleValue[a] == 'x')
						{
							if (a > 0 && doubleValue[a - 1] == '0')
							{
								return doubleValue.Substring(a - 1);
							}
						}
						else if (!CharIsHexDigit(doubleValue[a]))
						{
							return doubleValue.Substring(exponentIndex + 1);
						}
					}
					else
					{
						// The first hex letter met from the right sets exponentFound and records
						// its index, and scanning goes on in case a "0x" prefix lies further left:
						// "n = 0xFF" returns "0xFF".
						if (CharIsHexLetter(doubleValue[a]))
						{
							exponentFound = true;
							exponentIndex = a;
						}
						else if (doubleValue[a] == 'X' || doubleValue[a] == 'x')
						{
							if (a > 0 && doubleValue[a - 1] == '0')
							{
								return doubleValue.Substring(a - 1);
							}
						}
					}
					if (!exponentFound)
					{
						if (a == doubleValue.Length - 1)
						{
							return "";
						}
						else
						{
							return doubleValue.Substring(a + 1);
						}
					}
				}
			}
		}
		// Reached only when no character stopped the scan, so the whole string is the number.
		return doubleValue;
	}
	
	private static bool CharIsHexDigit(char c)
	{
		if (char.IsDigit(c)) return true;
		return CharIsHexLetter(c);
	}
	
	private static bool CharIsHexLetter(char c)
	{
		return c == 'a' || c == 'A' || c == 'b' || c == 'B' || c == 'c' || c == 'C' || c == 'd' || c == 'D' || c == 'e' || c == 'E' || c == 'f' || c == 'F';
	}

	/// <summary>
	/// Recognises a quoted char literal of exactly three characters, like 'a', or four with a
	/// backslash second, like '\n'; longer escape forms return false.
	/// </summary>
	internal static bool StringIsChar(string str)
	{
		if (str.Length == 0) return false;
		if (str.Length == 3 || (str.Length == 4 && str[1] == '\\'))
		{
			if (str[0] == '\'' && str[str.Length - 1] == '\'') return true;
		}
		return false;
	}
	
	// e.g. "x"c
	internal static bool StringIsVBCharLiteral(string str)
	{
		// After trimming, the text must be four characters: a one-character quoted string and then
		// 'c' or 'C'; the inner character cannot be '"' because StringIsConstantCharOrString
		// rejects an inner quote.
		str = str.Trim();
		if (str.Length == 0) return false;
		if (str.Length == 4)
		{
			if (str[str.Length - 1] == 'c' || str[str.Length - 1] == 'C')
			{
				if (StringIsConstantCharOrString(str.Substring(0, 3))) return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Exact, case-sensitive comparison with the two values _g1739.String and _g1739.StdString.
	/// </summary>
	internal static bool StringIsString(string str)
	{
		if (str == _g1739.String) return true;
		if (str == _g1739.StdString) return true;
		return false;
	}

	/// <summary>
	/// Only the lowercase spellings match, so "True" returns false.
	/// </summary>
	internal static bool StringIsBoolean(string str)
	{
		return str == "true" || str == "false";
	}

	/// <summary>
	/// True when code starts and ends with '"' and holds no other '"' between them; lengths 1 and 2
	/// pass on the end check alone.
	/// </summary>
	internal static bool StringIsConstantCharOrString(string code)
	{
		if (code.Length == 0) return false;
		if (code[0] == '"' && code[code.Length - 1] == '"')
		{
			if (code.Length <= 2) return true;
			if (code.Substring(1, code.Length - 2).IndexOf('"', 0) == -1) return true;
		}
		return false;
	}

	/// <summary>
	/// Rejects lines accepted by Helpers.Statements.IsPreprocessorDirective or
	/// GlobalDictionary.IsCPlusKeyword and lines wrapped whole in one pair of parentheses; for a
	/// line ending in ')', the text before its matching '(' is also tested with
	/// IsPreprocessorDirective.
	/// </summary>
	internal static bool CodeIsValidConditional(string line)
	{
		if (Helpers.Statements.IsPreprocessorDirective(line) || GlobalDictionary.IsCPlusKeyword(line)) return false;

		if (CodeIsWithinParentheses(line)) return false;
		if (line.EndsWith(")"))
		{
			int index = GetPositionOpenSymbol(line, line.Length - 1, BracketType.Round);
			if (index > -1)
			{
				string code = line.Substring(0, index).TrimEnd();
				if (Helpers.Statements.IsPreprocessorDirective(code)) return false;
			}
		}

		return true;
	}

	/// <summary>
	/// True only when the trimmed line opens with '(' whose matching ')' is its last character: "(a
	/// + b)" is true, "(a)(b)" is false because the first '(' closes at index 2.
	/// </summary>
	internal static bool CodeIsWithinParentheses(string line)
	{
		if (line.Trim().Length > 0)
		{
			if (line.TrimStart()[0] == '(')
			{
				if (GetPositionCloseSymbol(line.Trim(), 0, BracketType.Round) == line.Trim().Length - 1)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Removes at most one trailing c, compared ordinally.
	/// </summary>
	internal static void RemoveCharAtEndIfExists(ref string str, char c)
	{
		if (str.EndsWith(c.ToString(), StringComparison.Ordinal))
		{
			str = str.Substring(0, str.Length - 1);
		}
	}

	/// <summary>
	/// Tries '.', then '::', then '-&gt;', and reports the first kind found anywhere rather than
	/// the leftmost: for "a::b.c" it returns "." at index 4 even though "::" comes first. Matches
	/// inside literals are skipped; with none found operatorIndex is -1 and nextOperator is empty.
	/// </summary>
	internal static void GetOperatorTypeAndIndex(string code, int expressionIndex, out string nextOperator, out int operatorIndex)
	{
		operatorIndex = IndexOfVariant(code, '.', expressionIndex, true);
		if (operatorIndex > -1)
		{
			nextOperator = ".";
			return;
		}
		operatorIndex = IndexOfVariant(code, "::", expressionIndex, true, true);
		if (operatorIndex > -1)
		{
			nextOperator = "::";
			return;
		}
		operatorIndex = IndexOfVariant(code, "->", expressionIndex, true, true);
		if (operatorIndex > -1)
		{
			nextOperator = "->";
			return;
		}
		nextOperator = "";
	}
	
	/// <summary>
	/// Uppercases the first character and each character that follows a space; the rest keep their
	/// case, so "hello wORLD" becomes "Hello WORLD".
	/// </summary>
	internal static string CapitalizeWords(string str)
	{
		bool afterSpace = false;
		for (int a = 0; a < str.Length; a++)
		{
			if (a == 0 || afterSpace)
			{
				str = str.Remove(a, 1).Insert(a, str[a].ToString().ToUpper());
			}
			// Read after the replacement, so the flag reflects the character now at a; Remove plus
			// Insert keeps the length, so indexes stay aligned.
			afterSpace = str[a] == ' ';
		}
		return str;
	}
	
	// if the name at index is preceded by '.', "::" or "->"
	internal static bool FollowsAccessOperator(string code, int index)
	{
		if (index > 0 && code[index - 1] == '.') return true;
		// The two-character operators need index of at least 2, so at index 1 only '.' can match.
		if (index > 1)
		{
			if (code[index - 2] == ':' && code[index - 1] == ':') return true;
			if (code[index - 2] == '-' && code[index - 1] == '>') return true;
		}
		return false;
	}
	
	/// <summary>
	/// Only the one character before index is inspected: '.' gives operatorIndex index - 1, while
	/// ':' or '&gt;' is taken as the end of "::" or "-&gt;" and gives index - 2 without checking
	/// the character before it. For "a-&gt;b" at index 3 the result is true with operatorIndex 1.
	/// </summary>
	internal static bool FollowsAccessOperator(string code, int index, out int operatorIndex)
	{
		if (index > 0)
		{
			if (code[index - 1] == '.')
			{
				operatorIndex = index - 1;
				return true;
			}
			if (code[index - 1] == ':')
			{
				operatorIndex = index - 2;
				return true;
			}
			if (code[index - 1] == '>')
			{
				operatorIndex = index - 2;
				return true;
			}
		}
		operatorIndex = -1;
		return false;
	}
	
	/// <summary>
	/// An empty str returns false.
	/// </summary>
	internal static bool ContainsCharNotIn(this string str, string chars)
	{
		for (int a = 0; a < str.Length; a++)
		{
			if (chars.IndexOf(str[a]) == -1) return true;
		}
		return false;
	}
	
	/// <summary>
	/// Walks from the end so each Remove leaves the indexes still to be visited unchanged; "a1b2"
	/// with chars "12" gives "12".
	/// </summary>
	internal static string RemoveCharsNotIn(string str, string chars)
	{
		string result = str;
		for (int a = result.Length - 1; a > -1; a--)
		{
			if (chars.IndexOf(result[a]) == -1)
			{
				result = result.Remove(a, 1);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Keeps name start letters, digits and '_' and drops everything else, including '@' and
	/// whitespace; "a-b_1" gives "ab_1".
	/// </summary>
	internal static string RemoveNonNameChars(string str)
	{
		string result = "";
		for (int a = 0; a < str.Length; a++)
		{
			if (IsValidNameStartLetter(str[a]) || char.IsDigit(str[a]) || str[a] == '_')
			{
				result += str[a].ToString();
			}
		}
		return result;
	}
	
	// index is at the binary symbol; returns the operand on its left
	internal static string CPPGetNameBeforeBinarySymbol(string code, int index, bool ignoreKeywords)
	{
		// Walks left from the symbol at index over one operand, jumping whole bracket groups,
		// templates, literals and name chains, and returns code.Substring(start, index - start),
		// so whitespace between operand and symbol is kept. For "y = foo(1) + 2" with index at '+'
		// and foo not a keyword, ')' jumps to '(', "foo" is read, '=' ends the scan and the result
		// is "foo(1) ".
		if (index == 0) return "";
		char c = GetPreviousNonWhitespaceChar(code, index - 1);
		// Only an operand that can end in ')', ']', a digit, '"', a name character or '>' is read;
		// anything else, such as another operator, gives "".
		if (c != ')' && c != ']' && !char.IsDigit(c) && c != '"' && !IsValidNameStartLetter(c) && c != '_' && c != '>') return "";
		
		bool nameFound = false;
		int position = index;
		int start = -1;
		char previousSymbol = '\0';
		while (true)
		{
			// Moves position onto the character c just found by the whitespace skip, so each
			// branch below starts on that character.
			position = code.LastIndexOf(c, position - 1);
			if (c == ')')
			{
				position = GetPositionOpenSymbol(code, position, BracketType.Round);
				if (position == -1) return "";
				previousSymbol = '(';
			}
			else if (c == ']')
			{
				// GetIndexStartSymbol also takes in directly touching groups, so "a[1][2]" is
				// stepped back to its first '['.
				position = GetIndexStartSymbol(code, position, BracketType.Square);
				if (position == -1) return "";
				previousSymbol = '[';
			}
			else if (c == '.')
			{
				previousSymbol = c;
			}
			else if (c == ':')
			{
				// A lone ':' ends the operand after it; "::" is stepped over as a scope separator.
				if (position - 1 > -1 && code[position - 1] == ':')
				{
					previousSymbol = ':';
					position--;
				}
				else
				{
					start = position + 1;
					break;
				}
			}
			else if (c == '>')
			{
				// '>' is either the end of "->", a template's closing bracket (jumping to its '<'
				// via GetIndexOpenAngleBracket), or otherwise an operator that ends the operand.
				int openAngleIndex;
				if (position - 1 > -1 && code[position - 1] == '-')
				{
					previousSymbol = '-';
					position--;
				}
				else if ((openAngleIndex = GetIndexOpenAngleBracket(code, position)) > -1)
				{
					position = openAngleIndex;
					previousSymbol = '<';
				}
				else
				{
					start = position + 1;
					break;
				}
			}
			else if (IsValidNameStartLetter(c) || c == '_' || char.IsDigit(c))
			{
				// GetNamespaceAtEnd takes the whole dotted, "::" or "->" chain ending here; when
				// it starts with a digit the text is reread as a number so forms like "1.5e3" stay
				// in one piece.
				string name = GetNamespaceAtEnd(code.Substring(0, position + 1));
				if (char.IsDigit(c) && name.Length > 0 && char.IsDigit(name[0]))
				{
					name = GetNumberAtEnd(code.Substring(0, position + 1));
				}
				else if (!ignoreKeywords && SettingsLanguagesAndKeywords.LanguageKeywordFunction(name) && name != _g1739._g1783 && name != _g1739._g1801 && !DataTypeHelper.IsPrimitiveTypeKeyword(name)
				         && previousSymbol != '.' && previousSymbol != '\0' && previousSymbol != '[' && previousSymbol != ':' && previousSymbol != '-')
				{
					// A keyword met after a bracket group, such as "return" before "(x)", is left
					// out: position sits on its last letter, so + 2 skips that letter and one
					// following character.
					start = position + 2;
					break;
				}
				position -= name.Length - 1;
				nameFound = true;
				previousSymbol = code[position];
				// A name starting with '.', which GetNamespaceAtEnd returns when a ')' or ']'
				// precedes the dot, is a member access on the group to its left, so it does not
				// count as a finished name.
				if (name.Length > 0 && name[0] == '.') nameFound = false;
			}
			else if (c == '"')
			{
				// A string literal is taken whole and ends the operand; nothing left of it is
				// included.
				string constantString = GetConstantStringAtEnd(code.Substring(0, position + 1));
				position -= constantString.Length - 1;
				start = position;
				break;
			}
			else
			{
				// Any other character ends the operand; the start moves past it and past one
				// space.
				start = position + 1;
				if (code[start] == ' ') start++;
				break;
			}
			
			if (position == 0)
			{
				start = position;
				break;
			}
			// Each step resumes from the next non-whitespace character to the left; '\0' means
			// only whitespace remains.
			c = GetPreviousNonWhitespaceChar(code, position - 1);
			if (c == '\0')
			{
				start = position;
				break;
			}
			// Two names separated only by whitespace, as in "int x", end the operand at the
			// right-hand name, except that a preceding _g1739._g1782 word followed by a space is
			// pulled in; a ']' or '}' left of a name also ends it.
			if (nameFound)
			{
				if (IsValidNameStartLetter(c) || c == '_')
				{
					if (c == 'w' && code.Substring(0, position).EndsWith(_g1739._g1782 + " ", StringComparison.Ordinal))
					{
						start = position - 1 - _g1739._g1782.Length;
					}
					else
					{
						start = position;
					}
					break;
				}
				if (c == ']' || c == '}')
				{
					start = position;
					break;
				}
				nameFound = false;
			}
		}
		if (start > -1) return code.Substring(start, index - start);
		return "";
	}
	
	// index is at the binary symbol; returns the operand on its right
	internal static string CPPGetNameAfterBinarySymbol(string code, int index, bool includeTemplates, bool includeBitwiseOperators)
	{
		// Mirror of CPPGetNameBeforeBinarySymbol: walks right from the symbol at index and returns
		// code.Substring(index + 1, end - index), keeping whitespace after the symbol. An index of
		// -1 is handled and reads the operand from the start of code.
		if (index == code.Length - 1) return "";
		// When the symbol is '=', '<' or '>', the operand may continue across a following
		// character from _invalidTemplateTypeChars: for "x = a + b;" with index at '=', '+' is
		// crossed, "b" is read, ';' stops the scan and " a + b" is returned.
		bool includeLogicalOperators = index > -1 && (code[index] == '=' || code[index] == '<' || code[index] == '>');
		char c = GetNextNonWhitespaceChar(code, index + 1);
		// Only characters that can begin an operand are accepted: '(', a digit, unary '-', '!' or
		// '~', a quote, or a name character; otherwise "" is returned.
		if (c == '(' || char.IsDigit(c) || c == '-' || c == '!' || c == '~' || c == '"' || c == '\'' || IsValidNameStartLetter(c) || c == '@' || c == '_')
		{
			bool nameFound = false;
			int position = index;
			int end = -1;
			char previousSymbol = '\0';
			while (true)
			{
				// Moves position onto the character c just found by the whitespace skip.
				position = code.IndexOf(c, position + 1);
				int closeAngleIndex;
				if (c == '(')
				{
					position = GetPositionCloseSymbol(code, position, BracketType.Round);
					if (position == -1) return "";
					previousSymbol = ')';
					// After the closing ')' the operand may still run on across an operator, in
					// which case position moves to that operator and it becomes previousSymbol.
					if (SymbolEndsLogicalOperatorOrMethodDeclaration(code, includeLogicalOperators, includeBitwiseOperators, ref position))
					{
						previousSymbol = code[position];
					}
				}
				else if (c == '[')
				{
					// GetIndexCloseSymbol also takes in following groups, so "[1][2]" is read to
					// its last ']'.
					position = GetIndexCloseSymbol(code, position, BracketType.Square);
					if (position == -1) return "";
					previousSymbol = ']';
					if (SymbolEndsLogicalOperatorOrMethodDeclaration(code, includeLogicalOperators, includeBitwiseOperators, ref position))
					{
						previousSymbol = code[position];
					}
				}
				else if (includeTemplates && c == '<' && (closeAngleIndex = GetIndexCloseAngleBracket(code, position)) > -1)
				{
					position = closeAngleIndex;
					previousSymbol = '>';
				}
				else if (c == '.')
				{
					previousSymbol = c;
				}
				else if (c == '-' && previousSymbol == '\0')
				{
					previousSymbol = c;
				}
				else if (previousSymbol == '\0' && (c == '!' || c == '~'))
				{
					previousSymbol = c;
				}
				else if (IsValidNameStartLetter(c) || c == '_' || (c == '@' && previousSymbol == '\0'))
				{
					// A leading _g1739.Delete or _g1739._g1782 word and its space are stepped
					// over, so the name after it is read as the operand.
					if (code.Substring(position).StartsWith(_g1739.Delete + " ", StringComparison.Ordinal))
					{
						position += 1 + _g1739.Delete.Length;
					}
					else if (code.Substring(position).StartsWith(_g1739._g1782 + " ", StringComparison.Ordinal))
					{
						position += 1 + _g1739._g1782.Length;
					}
					else if (previousSymbol == ']' || (includeTemplates && previousSymbol == '>'))
					{
						// A name right after a ']' or, with includeTemplates, a template '>'
						// starts a new token, so the operand ends before it, minus one space.
						end = position - 1;
						if (code[end] == ' ') end--;
						break;
					}
					string name = GetNamespaceAtStart(code.Substring(position));
					// After a ')' group, a keyword name other than the three listed _g1739 values
					// ends the operand before it.
					if (previousSymbol == ')' && SettingsLanguagesAndKeywords.LanguageKeywordFunction(name) && name != _g1739._g1749 && name != _g1739._g1783 && name != _g1739._g1801)
					{
						end = position - 1;
						if (code[end] == ' ') end--;
						break;
					}
					position += name.Length - 1;
					// If an operator follows, position jumps onto it and the name is not finished;
					// otherwise nameFound lets a second adjacent name end the operand below.
					if (!SymbolEndsLogicalOperatorOrMethodDeclaration(code, includeLogicalOperators, includeBitwiseOperators, ref position))
					{
						nameFound = true;
						previousSymbol = code[position];
					}
				}
				else if (c == '0' && position < code.Length - 1 && char.ToUpper(code[position + 1]) == 'X')
				{
					// A "0x" literal is read to its last digit and ends the operand; after a ')'
					// or ']' group it is not joined to that group.
					if (previousSymbol == ')' || previousSymbol == ']')
					{
						end = position - 1;
						if (code[end] == ' ') end--;
						break;
					}
					position += GetHexNumberLength(code.Substring(position)) - 1;
					end = position;
					break;
				}
				else if (char.IsDigit(c) || (previousSymbol == '\0' && c == '-' && char.IsDigit(GetNextNonWhitespaceChar(code, position + 1))))
				{
					// GetNumberAtStart reads the number, sign included; the operand goes on only
					// when a '.' or a crossable operator follows.
					position += GetNumberAtStart(code.Substring(position)).Length - 1;
					if (!((position + 1 < code.Length && code[position + 1] == '.') || SymbolEndsLogicalOperatorOrMethodDeclaration(code, includeLogicalOperators, includeBitwiseOperators, ref position)))
					{
						end = position;
						break;
					}
				}
				else if (c == '"')
				{
					// The string literal is taken to its closing quote and continues only for a
					// member access '.' or a crossable operator.
					position += GetConstantStringAtStart(code.Substring(position)).Length - 1;
					bool continues = false;
					if (position + 1 < code.Length)
					{
						if (code[position + 1] == '.')
						{
							continues = true;
						}
						else
						{
							continues = SymbolEndsLogicalOperatorOrMethodDeclaration(code, includeLogicalOperators, includeBitwiseOperators, ref position);
						}
					}
					if (!continues)
					{
						end = position;
						break;
					}
				}
				else if (c == '\'')
				{
					// A char literal ends the operand unless a '.' follows; an unmatched quote
					// leaves position on it and scanning goes on.
					int charEndIndex = GetIndexConstantCharEnds(code, position);
					bool isChar = charEndIndex > -1;
					if (isChar) position = charEndIndex;
					if (isChar && !(position + 1 < code.Length && code[position + 1] == '.'))
					{
						end = position;
						break;
					}
				}
				else if (c == ':')
				{
					// A lone ':' ends the operand before it; "::" keeps the name chain going.
					if (position + 1 < code.Length && code[position + 1] == ':')
					{
						previousSymbol = ':';
						position++;
					}
					else
					{
						end = position - 1;
						break;
					}
				}
				else if (c == '-')
				{
					// '-' met after something was already read is either "->", which continues the
					// chain, or a binary minus, which ends the operand.
					if (position + 1 < code.Length && code[position + 1] == '>')
					{
						previousSymbol = '>';
						position++;
					}
					else
					{
						end = position - 1;
						break;
					}
				}
				else if (includeBitwiseOperators && c == '=')
				{
					// With includeBitwiseOperators an '=' is crossed, and if the next
					// non-whitespace character is in _invalidExpressionChars position moves onto
					// it.
					char nextChar = GetNextNonWhitespaceChar(code, position + 1);
					if (_invalidExpressionChars.IndexOf(nextChar) > -1)
					{
						position = code.IndexOf(nextChar, position + 1);
					}
				}
				else
				{
					// Any other character, such as ')' or ',', ends the operand before it, minus
					// one space.
					end = position - 1;
					if (code[end] == ' ') end--;
					break;
				}
				
				// Reaching the end of code, or only whitespace after position, closes the operand
				// at position.
				if (position == code.Length - 1)
				{
					end = position;
					break;
				}
				c = GetNextNonWhitespaceChar(code, position + 1);
				if (c == '\0')
				{
					end = position;
					break;
				}
				// Two names separated only by whitespace end the operand at the first of them.
				if (nameFound)
				{
					if (IsValidNameLetter(c))
					{
						end = position;
						break;
					}
					nameFound = false;
				}
			}
			if (end > -1) return code.Substring(index + 1, end - index);
		}
		return "";
	}

	/// <summary>
	/// Decides whether an operand continues past an operator: when the next non-whitespace
	/// character is in the relevant set, index moves to that character's first occurrence after
	/// index and true is returned. Nothing happens when index is the last position of code.
	/// </summary>
	private static bool SymbolEndsLogicalOperatorOrMethodDeclaration(string code, bool includeLogicalOperators, bool includeBitwiseOperators, ref int index)
	{
		if (index <= code.Length - 2) // if it's not at the end of a string
		{
			if (includeLogicalOperators)
			{
				char c = GetNextNonWhitespaceChar(code, index + 1);
				if (_invalidTemplateTypeChars.IndexOf(c) > -1)
				{
					int indexOfNextTokenEnd = code.IndexOf(c, index + 1);
					index = indexOfNextTokenEnd;
					return true;
				}
			}
			if (includeBitwiseOperators)
			{
				char c = GetNextNonWhitespaceChar(code, index + 1);
				if (_invalidExpressionChars.IndexOf(c) > -1)
				{
					int indexOfNextTokenEnd = code.IndexOf(c, index + 1);
					// In bitwise mode a doubled "&&" or "||" returns false so logical operators
					// still end the operand: "a & b" continues, "a && b" does not.
					if (c == '&')
					{
						if (indexOfNextTokenEnd + 1 < code.Length && GetNextNonWhitespaceChar(code, indexOfNextTokenEnd + 1) == '&') // different forms of "L && R", "L & &R", etc.
						{
							return false;
						}
					}
					else if (c == '|')
					{
						if (indexOfNextTokenEnd + 1 < code.Length && GetNextNonWhitespaceChar(code, indexOfNextTokenEnd + 1) == '|') // different forms of "L || R", "L | |R", etc.
						{
							return false;
						}
					}
					index = indexOfNextTokenEnd;
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Counts the run of characters after index that appear in ConvertLiteral.s_OctChars; if the
	/// run reaches the end of str, str.Length - index - 2 is returned instead.
	/// </summary>
	internal static int GetNumOfHexDigitsAfter(string str, int index)
	{
		for (int a = index + 1; a < str.Length; a++)
		{
			if (ConvertLiteral.s_OctChars.IndexOf(str[a]) == -1)
			{
				return a - index - 1;
			}
		}
		return str.Length - index - 2;
	}
	
	// index is at the start of a hex literal; true if it has 8 digits and the first is 8 or higher
	internal static bool HexLiteralExceedsInt(string code, int index)
	{
		// The character after the two-character prefix is checked first, so only literals whose
		// leading digit is one of the listed cases go on to the length test.
		if (index + 2 < code.Length)
		{
			switch (code[index + 2].ToString().ToUpper())
			{
				case "8":
				case "9":
				case "A":
				case "B":
				case "C":
				case "D":
				case "E":
				case "F":
					int length;
					if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode)
					{
						length = GetVBHexNumberLength(code.Substring(index));
					}
					else
					{
						length = GetHexNumberLength(code.Substring(index));
					}
					// A length of 10 is the prefix plus eight digits; for the VB form the measured
					// length also counts any suffix.
					if (length == 10) return true;
					break;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Reads a numeric literal at the start of str: an optional '-' (with at most one space after
	/// it), digits and '.', an exponent such as "e-3", and one trailing letter. "12.5f;" gives
	/// "12.5f", "1.5e-3)" gives "1.5e-3", "3.x" gives "3" because a '.' right before the letter is
	/// dropped, and a non-numeric first character gives "".
	/// </summary>
	internal static string GetNumberAtStart(string str)
	{
		bool isNegative = str.Length > 0 && str[0] == '-';
		for (int a = 0; a < str.Length; a++)
		{
			if (!char.IsDigit(str[a]) && str[a] != '.')
			{
				if (a == 0 && isNegative) continue;
				if (a == 1 && isNegative && str[1] == ' ') continue;
				if (a == 0) return "";
				if (IsValidNameStartLetter(str[a]))
				{
					if (a + 1 < str.Length && (char.IsDigit(str[a + 1]) || str[a + 1] == '+' || str[a + 1] == '-')
					    && (str[a] == 'E' || str[a] == 'e'))
					{
						a++;
						continue;
					}
					if (str[a - 1] == '.') return str.Substring(0, a - 1);
					return str.Substring(0, a + 1);
				}
				return str.Substring(0, a);
			}
		}
		return str;
	}
	
	// length of a "0x" hex literal at the start of str, or 0
	internal static int GetHexNumberLength(string str)
	{
		// Measured from index 2 to the first character not in ConvertLiteral.s_OctChars; the
		// prefix is part of the length, so a bare "0x" measures 2.
		if (!str.StartsWith("0X", StringComparison.Ordinal) && !str.StartsWith("0x", StringComparison.Ordinal)) return 0;
		for (int a = 2; a < str.Length; a++)
		{
			if (ConvertLiteral.s_OctChars.IndexOf(str[a]) == -1) return a;
		}
		return str.Length;
	}
	
	// length of a "&H" hex literal at the start of str including its suffix, or 0
	internal static int GetVBHexNumberLength(string str)
	{
		// After the digits, a closing '&' counts as one more character; otherwise a run of name
		// letters is counted as the suffix.
		if (!str.StartsWith("&H", StringComparison.Ordinal) && !str.StartsWith("&h", StringComparison.Ordinal)) return 0;
		for (int a = 2; a < str.Length; a++)
		{
			if (ConvertLiteral.s_OctChars.IndexOf(str[a]) == -1)
			{
				if (str[a] == '&') return a + 1;
				int suffixLength = 0;
				for (int b = a; b < str.Length; b++)
				{
					if (!IsValidNameStartLetter(str[b])) break;
					suffixLength++;
				}
				return a + suffixLength;
			}
		}
		return str.Length;
	}
	
	/// <summary>
	/// str must be non-empty. If it does not open with '"' only its first character is returned, so
	/// callers adding Length - 1 to a position stay put; otherwise the text through the first
	/// unescaped closing quote is returned, or all of str if there is none.
	/// </summary>
	internal static string GetConstantStringAtStart(string str)
	{
		if (str[0] != '"') return str[0].ToString();
		int index = 0;
		while ((index = str.IndexOf('"', index + 1)) > -1)
		{
			if (!CharIsEscaped(str, index)) return str.Substring(0, index + 1);
		}
		return str;
	}
	
	// true if an odd number of backslashes precede index
	internal static bool CharIsEscaped(string code, int index)
	{
		// Two backslashes before a character cancel out and leave it unescaped; three escape it.
		bool escaped = false;
		for (int a = index - 1; a > -1; a--)
		{
			if (code[a] != '\\') break;
			escaped = !escaped;
		}
		return escaped;
	}
	
	/// <summary>
	/// Returns the trailing string literal with both quotes, found by searching left for the
	/// previous unescaped '"'; "" when str does not end in a quote, and all of str when no opening
	/// quote is found.
	/// </summary>
	internal static string GetConstantStringAtEnd(string str)
	{
		if (str[str.Length - 1] != '"') return "";
		int index = str.Length - 1;
		while ((index = str.LastIndexOf('"', index - 1)) > -1)
		{
			if (!CharIsEscaped(str, index)) return str.Substring(index);
		}
		return str;
	}
	
	/// <summary>
	/// Index form of GetConstantStringAtEnd: -1 when str does not end in '"', and 0 when no
	/// unescaped opening quote is found.
	/// </summary>
	internal static int GetIndexConstantStringStartAtEnd(string str)
	{
		if (str[str.Length - 1] != '"') return -1;
		int index = str.Length - 1;
		while ((index = str.LastIndexOf('"', index - 1)) > -1)
		{
			if (CharIsEscaped(str, index))
			{
				index--;
			}
			else
			{
				return index;
			}
		}
		return 0;
	}
	
	internal static void ReplaceAt(ref string code, int index, int length, string replacement)
	{
		code = code.Remove(index, length).Insert(index, replacement);
	}
	
	/// <summary>
	/// Case-insensitive, whole-name replacement outside literals, using the three-argument
	/// IndexOfVariant. Each new search starts after the inserted newValue, so a newValue such as
	/// "(x)" replacing "x" is not matched again and the loop ends.
	/// </summary>
	internal static void ReplaceVariant(ref string code, string oldValue, string newValue, bool replaceAll)
	{
		int index = IndexOfVariant(code, oldValue, 0);
		if (index > -1)
		{
			if (replaceAll)
			{
				do
				{
					code = code.Remove(index, oldValue.Length).Insert(index, newValue);
					index = IndexOfVariant(code, oldValue, index + newValue.Length);
				} while (index > -1);
				return;
			}
			code = code.Remove(index, oldValue.Length).Insert(index, newValue);
		}
	}
	
	/// <summary>
	/// Same loop, with caseSensitive selecting exact matching and includeValidCharInVariant
	/// dropping the whole-name boundary test on every search.
	/// </summary>
	internal static void ReplaceVariant(ref string code, string oldValue, string newValue, bool replaceAll, bool includeValidCharInVariant, bool caseSensitive)
	{
		int index = IndexOfVariant(code, oldValue, 0, includeValidCharInVariant, caseSensitive);
		if (index > -1)
		{
			if (replaceAll)
			{
				do
				{
					code = code.Remove(index, oldValue.Length).Insert(index, newValue);
					index = IndexOfVariant(code, oldValue, index + newValue.Length, includeValidCharInVariant, caseSensitive);
				} while (index > -1);
				return;
			}
			code = code.Remove(index, oldValue.Length).Insert(index, newValue);
		}
	}
	
	/// <summary>
	/// Like ReplaceVariant, but matches right after '.', '::' or '-&gt;' are left alone, so in
	/// "v.size + size" only the second "size" is replaced.
	/// </summary>
	internal static void ReplaceVariantFromLeftOperand(ref string code, string oldValue, string newValue, bool replaceAll)
	{
		int index = IndexOfVariantFromLeftOperand(code, oldValue, 0);
		if (index > -1)
		{
			if (replaceAll)
			{
				do
				{
					code = code.Remove(index, oldValue.Length).Insert(index, newValue);
					index = IndexOfVariantFromLeftOperand(code, oldValue, index + newValue.Length);
				} while (index > -1);
				return;
			}
			code = code.Remove(index, oldValue.Length).Insert(index, newValue);
		}
	}
	
	/// <summary>
	/// Both switches are passed to IndexOfVariantFromLeftOperand on every search.
	/// </summary>
	internal static void ReplaceVariantFromLeftOperand(ref string code, string oldValue, string newValue, bool replaceAll, bool includeValidCharInVariant, bool caseSensitive)
	{
		int index = IndexOfVariantFromLeftOperand(code, oldValue, 0, includeValidCharInVariant, caseSensitive);
		if (index > -1)
		{
			if (replaceAll)
			{
				do
				{
					code = code.Remove(index, oldValue.Length).Insert(index, newValue);
					index = IndexOfVariantFromLeftOperand(code, oldValue, index + newValue.Length, includeValidCharInVariant, caseSensitive);
				} while (index > -1);
				return;
			}
			code = code.Remove(index, oldValue.Length).Insert(index, newValue);
		}
	}
	
	/// <summary>
	/// Replaces only the last qualifying occurrence, searching backward from the end; this search
	/// rejects a match after '.' but does not look for '::' or '-&gt;'.
	/// </summary>
	internal static void ReplaceLastVariantFromLeftOperand(ref string code, string oldValue, string newValue)
	{
		int index = LastIndexOfVariantFromLeftOperand(code, oldValue, code.Length - 1);
		if (index > -1)
		{
			code = code.Remove(index, oldValue.Length).Insert(index, newValue);
		}
	}
	
	/// <summary>
	/// Replaces whole-name matches even inside string and char literals, using
	/// IndexOfVariantAnywhere.
	/// </summary>
	internal static void ReplaceVariantAnywhere(ref string code, string oldValue, string newValue, bool replaceAll)
	{
		int index = IndexOfVariantAnywhere(code, oldValue, 0);
		if (index > -1)
		{
			if (replaceAll)
			{
				do
				{
					code = code.Remove(index, oldValue.Length).Insert(index, newValue);
					index = IndexOfVariantAnywhere(code, oldValue, index + newValue.Length);
				} while (index > -1);
				return;
			}
			code = code.Remove(index, oldValue.Length).Insert(index, newValue);
		}
	}
	
	internal static void ReplaceVariantAnywhere(ref string code, string oldValue, string newValue, bool replaceAll, bool includeValidCharInVariant, bool caseSensitive)
	{
		int index = IndexOfVariantAnywhere(code, oldValue, 0, includeValidCharInVariant, caseSensitive);
		if (index > -1)
		{
			if (replaceAll)
			{
				do
				{
					code = code.Remove(index, oldValue.Length).Insert(index, newValue);
					index = IndexOfVariantAnywhere(code, oldValue, index + newValue.Length, includeValidCharInVariant, caseSensitive);
				} while (index > -1);
				return;
			}
			code = code.Remove(index, oldValue.Length).Insert(index, newValue);
		}
	}
	
	/// <summary>
	/// Returns the changed text instead of updating a caller's variable; the ref call works on the
	/// parameter.
	/// </summary>
	internal static string GetStringWithVariantReplaced(string code, string oldValue, string newValue, bool replaceAll)
	{
		ReplaceVariant(ref code, oldValue, newValue, replaceAll);
		return code;
	}
	
	internal static string GetStringWithVariantReplaced(string code, string oldValue, string newValue, bool replaceAll, bool includeValidCharInVariant, bool caseSensitive)
	{
		ReplaceVariant(ref code, oldValue, newValue, replaceAll, includeValidCharInVariant, caseSensitive);
		return code;
	}
	
	// splits at separator, skipping brackets, templates, strings and chars
	internal static string[] SplitIgnoringNested(string code, char separator)
	{
		// parts is created only once a separator is met, so code without one comes back as a
		// one-element array holding code itself.
		List<string> parts = null;
		bool separatorFound = false;
		char[] symbols = { separator, '<', '[', '{', '(', '"', '\'' };
		int start = 0;
		int index = -1;
		// For "f(a, b), c" split at ',' the result is "f(a, b)" and " c"; parts are not trimmed.
		while (index + 1 < code.Length && (index = code.IndexOfAny(symbols, index + 1)) > -1)
		{
			// An unterminated literal or unmatched bracket stops the scan, and the remaining text
			// becomes the last part.
			if (code[index] == '\'')
			{
				index = GetIndexConstantCharEnds(code, index);
				if (index == -1) break;
			}
			else if (code[index] == '"')
			{
				index = GetIndexConstantStringEnds(code, index);
				if (index == -1) break;
			}
			else if (code[index] == '<')
			{
				// '<' is skipped as a template only when GetIndexCloseAngleBracket accepts it;
				// otherwise it stays an ordinary character and scanning goes on after it.
				int closeAngleIndex = GetIndexCloseAngleBracket(code, index);
				if (closeAngleIndex != -1) index = closeAngleIndex;
			}
			else if (code[index] == '(')
			{
				index = GetPositionCloseSymbol(code, index, BracketType.Round);
				if (index == -1) break;
			}
			else if (code[index] == '[')
			{
				index = GetPositionCloseSymbol(code, index, BracketType.Square);
				if (index == -1) break;
			}
			else if (code[index] == '{')
			{
				index = GetPositionCloseSymbol(code, index, BracketType.Curly);
				if (index == -1) break;
			}
			else
			{
				string part = code.Substring(start, index - start);
				if (!separatorFound)
				{
					parts = new List<string>();
					separatorFound = true;
				}
				parts.Add(part);
				start = index + 1;
			}
		}
		if (separatorFound)
		{
			parts.Add(code.Substring(start));
			return parts.ToArray();
		}
		return new string[] { code };
	}
	
	/// <summary>
	/// Backward char search that skips hits inside string or char literals; unless
	/// includeValidCharInVariant is true a name character must also have no name characters beside
	/// it. A negative or out-of-range index or a '\0' variant gives -1.
	/// </summary>
	internal static int LastIndexOfVariant(string code, char variant, int index, bool includeValidCharInVariant)
	{
		if (index < 0 || variant == '\0') return -1;
		if (code.Length <= index) return -1;
		
		int position = code.LastIndexOf(variant, index);
		if (position == -1) return -1;
		
		while (true)
		{
			if (includeValidCharInVariant || CharAtEndOfNameFound(code, variant, position))
			{
				if (!CharIsWithinQuotes(code, position) && !CharIsWithinChar(code, position)) return position;
			}
			if (position <= 0) return -1;
			position = code.LastIndexOf(variant, position - 1);
			if (position == -1) return -1;
		}
	}
	
	/// <summary>
	/// Forward counterpart of the char LastIndexOfVariant; index must be inside code.
	/// </summary>
	internal static int IndexOfVariant(this string code, char variant, int index, bool includeValidCharInVariant)
	{
		if (index < 0 || variant == '\0') return -1;
		if (code.Length < index + 1) return -1;
		
		int position = code.IndexOf(variant, index);
		if (position == -1) return -1;
		
		while (true)
		{
			if (includeValidCharInVariant || CharAtEndOfNameFound(code, variant, position))
			{
				if (!CharIsWithinQuotes(code, position) && !CharIsWithinChar(code, position)) return position;
			}
			if (code.Length < position + 2) return -1;
			position = code.IndexOf(variant, position + 1);
			if (position == -1) return -1;
		}
	}
	
	/// <summary>
	/// Finds the variant's last character first, then compares earlier characters right to left;
	/// position starts at index + length - 1 so any match begins at or after index.
	/// </summary>
	private static int IndexOfCaseSensitive(string code, string variant, int index)
	{
		int length = variant.Length;
		if (code.Length < index + length) return -1;
		if (length == 1) return code.IndexOf(variant[0], index);
		
		int position = index + length - 1;
		while ((position = code.IndexOf(variant[length - 1], position)) > -1)
		{
			for (int a = 1; a < length; a++)
			{
				if (code[position - a] == variant[length - a - 1])
				{
					if (a == length - 1) return position - length + 1;
				}
				else
				{
					// A mismatch at the last character of code leaves no room for a later match.
					if (position == code.Length - 1) return -1;
					break;
				}
			}
			position++;
		}
		return -1;
	}
	
	/// <summary>
	/// Same scheme as IndexOfCaseSensitive, but a name letter in variant also matches its other
	/// case while other characters must be equal, so "A+b" finds "a+B".
	/// </summary>
	private static int IndexOfIgnoringCase(string code, string variant, int index)
	{
		int length = variant.Length;
		if (code.Length < index + length) return -1;
		if (length == 1) return IndexOfCharIgnoringCase(code, variant[0], index);
		
		int position = index + length - 1;
		while ((position = IndexOfCharIgnoringCase(code, variant[length - 1], position)) > -1)
		{
			for (int a = 1; a < length; a++)
			{
				char c = variant[length - a - 1];
				bool match = code[position - a] == c
					|| (IsValidNameStartLetter(c) && code[position - a] == (char.IsUpper(c) ? char.ToLower(c) : char.ToUpper(c)));
				if (match)
				{
					if (a == length - 1) return position - length + 1;
				}
				else
				{
					if (position == code.Length - 1) return -1;
					break;
				}
			}
			position++;
		}
		return -1;
	}
	
	/// <summary>
	/// Returns the earliest hit of either case: the other case is searched only over the span
	/// before the exact hit, or over the rest of code when there is no exact hit.
	/// </summary>
	private static int IndexOfCharIgnoringCase(string code, char c, int index)
	{
		int position = code.IndexOf(c, index);
		if (position == index) return position;
		if (IsValidNameStartLetter(c))
		{
			char otherCase = char.IsUpper(c) ? char.ToLower(c) : char.ToUpper(c);
			if (position == -1) return code.IndexOf(otherCase, index);
			int otherPosition = code.IndexOf(otherCase, index, position - index);
			if (otherPosition > -1) return otherPosition;
			return position;
		}
		return position;
	}
	
	/// <summary>
	/// Finds the variant's first character searching backward, then compares forward; position
	/// starts at index - length + 1 so a match never runs past index.
	/// </summary>
	private static int LastIndexOfCaseSensitive(string code, string variant, int index)
	{
		int length = variant.Length;
		if (index < length - 1) return -1;
		if (code.Length <= index) return -1;
		if (length == 1) return code.LastIndexOf(variant[0], index);
		
		int position = index - length + 1;
		while ((position = code.LastIndexOf(variant[0], position)) > -1)
		{
			for (int a = 1; a < length; a++)
			{
				if (code[position + a] == variant[a])
				{
					if (a == length - 1) return position;
				}
				else
				{
					if (position == 0) return -1;
					break;
				}
			}
			position--;
		}
		return -1;
	}
	
	/// <summary>
	/// Case-insensitive form of LastIndexOfCaseSensitive, with the same other-case rule for name
	/// letters as IndexOfIgnoringCase.
	/// </summary>
	private static int LastIndexOfIgnoringCase(string code, string variant, int index)
	{
		int length = variant.Length;
		if (index < length - 1) return -1;
		if (code.Length <= index) return -1;
		if (length == 1) return LastIndexOfCharIgnoringCase(code, variant[0], index);
		
		int position = index - length + 1;
		while ((position = LastIndexOfCharIgnoringCase(code, variant[0], position)) > -1)
		{
			for (int a = 1; a < length; a++)
			{
				char c = variant[a];
				bool match = code[position + a] == c
					|| (IsValidNameStartLetter(c) && code[position + a] == (char.IsUpper(c) ? char.ToLower(c) : char.ToUpper(c)));
				if (match)
				{
					if (a == length - 1) return position;
				}
				else
				{
					if (position == 0) return -1;
					break;
				}
			}
			position--;
		}
		return -1;
	}
	
	/// <summary>
	/// Returns the later hit of either case: LastIndexOf(otherCase, index, index - position) only
	/// covers the span after the exact hit.
	/// </summary>
	private static int LastIndexOfCharIgnoringCase(string code, char c, int index)
	{
		int position = code.LastIndexOf(c, index);
		if (position == index) return position;
		if (IsValidNameStartLetter(c))
		{
			char otherCase = char.IsUpper(c) ? char.ToLower(c) : char.ToUpper(c);
			if (position == -1) return code.LastIndexOf(otherCase, index);
			int otherPosition = code.LastIndexOf(otherCase, index, index - position);
			if (otherPosition > -1) return otherPosition;
			return position;
		}
		return position;
	}
	
	/// <summary>
	/// Finds each raw match and returns the first that passes the boundary rule (unless
	/// includeValidCharInVariant) and lies outside literals. For "size" in "resize(size)", the hit
	/// at 2 fails because 'e' precedes it, and 7 is returned.
	/// </summary>
	internal static int IndexOfVariant(this string code, string variant, int index, bool includeValidCharInVariant, bool caseSensitive)
	{
		if (index < 0 || variant.Length == 0) return -1;
		
		int position;
		if (caseSensitive)
		{
			position = IndexOfCaseSensitive(code, variant, index);
		}
		else
		{
			position = IndexOfIgnoringCase(code, variant, index);
		}
		if (position == -1) return -1;
		
		while (true)
		{
			if (includeValidCharInVariant || CharAtEndOfNameFound(code, variant, position))
			{
				if (!CharIsWithinQuotes(code, position) && !CharIsWithinChar(code, position)) return position;
			}
			
			if (caseSensitive)
			{
				position = IndexOfCaseSensitive(code, variant, position + 1);
			}
			else
			{
				position = IndexOfIgnoringCase(code, variant, position + 1);
			}
			if (position == -1) return -1;
		}
	}
	
	/// <summary>
	/// Adds to IndexOfVariant a rejection of matches right after '.', '::' or '-&gt;', so only a
	/// name not reached through an access operator is returned.
	/// </summary>
	internal static int IndexOfVariantFromLeftOperand(string code, string variant, int index, bool includeValidCharInVariant, bool caseSensitive)
	{
		if (index < 0 || variant.Length == 0) return -1;
		
		int position;
		if (caseSensitive)
		{
			position = IndexOfCaseSensitive(code, variant, index);
		}
		else
		{
			position = IndexOfIgnoringCase(code, variant, index);
		}
		if (position == -1) return -1;
		
		while (true)
		{
			if (position <= 0 || code[position - 1] != '.')
			{
				if (includeValidCharInVariant || CharAtEndOfNameFound(code, variant, position))
				{
					if (!CharIsWithinQuotes(code, position) && !CharIsWithinChar(code, position))
					{
						// && binds tighter than ||, so from position 2 on neither "::" nor "->"
						// may precede the match.
						if (position <= 1 || (code[position - 2] != ':' || code[position - 1] != ':')
							&& (code[position - 2] != '-' || code[position - 1] != '>'))
						{
							return position;
						}
					}
				}
			}
			
			if (caseSensitive)
			{
				position = IndexOfCaseSensitive(code, variant, position + 1);
			}
			else
			{
				position = IndexOfIgnoringCase(code, variant, position + 1);
			}
			if (position == -1) return -1;
		}
	}
	
	/// <summary>
	/// Case-insensitive, whole-name, outside-literal search with no switches; ReplaceVariant's
	/// four-argument form relies on it.
	/// </summary>
	internal static int IndexOfVariant(string code, string variant, int index)
	{
		if (index < 0 || variant.Length == 0) return -1;
		
		int position = IndexOfIgnoringCase(code, variant, index);
		if (position == -1) return -1;

		while (true)
		{
			if (CharAtEndOfNameFound(code, variant, position) && !CharIsWithinQuotes(code, position) && !CharIsWithinChar(code, position))
			{
				return position;
			}
			
			position = IndexOfIgnoringCase(code, variant, position + 1);
			if (position == -1) return -1;
		}
	}
	
	// like IndexOfVariant, but also finds the variant within quotes and chars
	internal static int IndexOfVariantAnywhere(string code, string variant, int index)
	{
		if (index < 0 || variant.Length == 0) return -1;
		
		int position = IndexOfIgnoringCase(code, variant, index);
		if (position == -1) return -1;
		
		while (true)
		{
			if (CharAtEndOfNameFound(code, variant, position)) return position;
			
			position = IndexOfIgnoringCase(code, variant, position + 1);
			if (position == -1) return -1;
		}
	}
	
	/// <summary>
	/// Literals are not excluded here, and includeValidCharInVariant also drops the boundary test,
	/// leaving a plain substring search.
	/// </summary>
	internal static int IndexOfVariantAnywhere(string code, string variant, int index, bool includeValidCharInVariant, bool caseSensitive)
	{
		if (index < 0 || variant.Length == 0) return -1;
		
		int position;
		if (caseSensitive)
		{
			position = IndexOfCaseSensitive(code, variant, index);
		}
		else
		{
			position = IndexOfIgnoringCase(code, variant, index);
		}
		if (position == -1) return -1;
		
		while (true)
		{
			if (includeValidCharInVariant || CharAtEndOfNameFound(code, variant, position))
			{
				return position;
			}
			
			if (caseSensitive)
			{
				position = IndexOfCaseSensitive(code, variant, position + 1);
			}
			else
			{
				position = IndexOfIgnoringCase(code, variant, position + 1);
			}
			if (position == -1) return -1;
		}
	}
	
	/// <summary>
	/// Switch-free form: case-insensitive, whole-name, outside literals, and not after '.', '::' or
	/// '-&gt;'.
	/// </summary>
	internal static int IndexOfVariantFromLeftOperand(string code, string variant, int index)
	{
		if (index < 0 || variant.Length == 0) return -1;

		int position = IndexOfIgnoringCase(code, variant, index);
		if (position == -1) return -1;

		while (true)
		{
			if (position <= 0 || code[position - 1] != '.')
			{
				if (CharAtEndOfNameFound(code, variant, position) && !CharIsWithinQuotes(code, position) && !CharIsWithinChar(code, position))
				{
					if (position <= 1 || (code[position - 2] != ':' || code[position - 1] != ':')
							&& (code[position - 2] != '-' || code[position - 1] != '>'))
					{
						return position;
					}
				}
			}
			position = IndexOfIgnoringCase(code, variant, position + 1);
			if (position == -1) return -1;
		}
	}
	
	// index is before the symbol; returns the open symbol that is not closed before index
	internal static int GetIndexUnclosedOpenSymbol(string code, int index, BracketType type)
	{
		// index must be at least 1, and Angle uses raw '<' and '>'. For "f(a, (b), c" with index
		// at its end, the ')' is counted, the inner '(' balances it, and the '(' at 1 is returned.
		if (index < 1) return -1;
		
		char openSymbol, closeSymbol;
		switch (type)
		{
			case BracketType.Round: openSymbol = '('; closeSymbol = ')'; break;
			case BracketType.Curly: openSymbol = '{'; closeSymbol = '}'; break;
			case BracketType.Square: openSymbol = '['; closeSymbol = ']'; break;
			case BracketType.Angle: openSymbol = '<'; closeSymbol = '>'; break;
			default: return -1;
		}
		
		int openCount = 0;
		int closeCount = 0;
		for (int a = index - 1; a > 0; a--)
		{
			if (code[a] == openSymbol)
			{
				if (openCount == closeCount) return a;
				openCount++;
			}
			else if (code[a] == closeSymbol)
			{
				closeCount++;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Raw angle-bracket matching that steps over literals but does not check that the enclosed
	/// text is a template; GetIndexCloseAngleBracket adds that check.
	/// </summary>
	internal static int GetPositionCloseAngleSymbol(string code, int openSymbolIndex)
	{
		return GetPositionCloseSymbol(code, openSymbolIndex, '<', '>');
	}
	
	// index is at the open symbol
	private static int GetPositionCloseSymbol(string line, int index, char openParenthesis, char closeParenthesis)
	{
		// Counts nesting from the open symbol at index and steps over char and string literals so
		// brackets inside them are ignored; an unterminated literal or a symbol never closed gives
		// -1. For "(a[(b)])" from 0 the result is 7.
		char[] chars = { openParenthesis, closeParenthesis, '"', '\'' };
		int openCount = 1;
		int result;
		for (int a = index; a + 1 < line.Length && (a = line.IndexOfAny(chars, a + 1)) > -1;)
		{
			if (line[a] == '\'')
			{
				result = GetIndexConstantCharEnds(line, a);
				if (result > -1)
				{
					a = result;
				}
				else
				{
					return -1;
				}
			}
			else if (line[a] == '"')
			{
				result = GetIndexConstantStringEnds(line, a);
				if (result > -1)
				{
					a = result;
				}
				else
				{
					return -1;
				}
			}
			else if (line[a] == openParenthesis)
			{
				openCount++;
			}
			else if (line[a] == closeParenthesis)
			{
				openCount--;
				if (openCount == 0) return a;
			}
		}
		return -1;
	}

	/// <summary>
	/// Any kind other than Round, Curly or Square, Angle included, returns -1.
	/// </summary>
	internal static int GetPositionCloseSymbol(string code, int openSymbolIndex, BracketType type)
	{
		switch (type)
		{
			case BracketType.Round: return GetPositionCloseSymbol(code, openSymbolIndex, '(', ')');
			case BracketType.Curly: return GetPositionCloseSymbol(code, openSymbolIndex, '{', '}');
			case BracketType.Square: return GetPositionCloseSymbol(code, openSymbolIndex, '[', ']');
			default: return -1;
		}
	}
	
	// index is at the close symbol
	internal static int GetPositionOpenSymbol(string code, int closeSymbolIndex, BracketType type)
	{
		// Walks left with literal-aware char searches, each step taking whichever of the nearest
		// open and close symbols lies further right: a close raises the count, an open lowers it,
		// and the open that brings it to zero is returned. For "f(g(x))" with index 6 the ')' at 5
		// makes 2, the '(' at 3 makes 1, and the '(' at 1 is returned.
		bool searching = false;
		int closedCount = 1;
		int a = -1, b = -1;
		
		int currentIndex = closeSymbolIndex;
		do
		{
			switch (type)
			{
				case BracketType.Round:
					a = LastIndexOfVariant(code, '(', currentIndex - 1, true);
					b = LastIndexOfVariant(code, ')', currentIndex - 1, true);
					break;
				case BracketType.Square:
					a = LastIndexOfVariant(code, '[', currentIndex - 1, true);
					b = LastIndexOfVariant(code, ']', currentIndex - 1, true);
					break;
				case BracketType.Curly:
					a = LastIndexOfVariant(code, '{', currentIndex - 1, true);
					b = LastIndexOfVariant(code, '}', currentIndex - 1, true);
					break;
				case BracketType.Angle:
					a = LastIndexOfVariant(code, '<', currentIndex - 1, true);
					b = LastIndexOfVariant(code, '>', currentIndex - 1, true);
					break;
			}

			if (b > -1 && b > a)
			{
				closedCount++;
				currentIndex = b;
			}
			else
			{
				if (a == -1)
				{
					searching = true;
				}
				else
				{
					closedCount--;
					if (closedCount == 0)
					{
						searching = true;
					}
					else
					{
						if (a == 0) return -1;
						currentIndex = a;
					}
				}
			}
		} while (!searching);
		return a;
	}
	
	/// <summary>
	/// Trims trailing spaces, keeps leading indentation, and collapses each run of spaces into one
	/// outside string literals, so "int    x " becomes "int x". A double space found beyond the
	/// position of the first "\r\n", measured before any removal, ends the method.
	/// </summary>
	internal static void RemoveExtraWhitespace(ref string s)
	{
		s = s.TrimEnd(' ');
		if (s.Length == 0) return;
		
		int startSearch = s.Length - s.TrimStart(' ').Length;
		int newLine = s.IndexOf(NewLineString);
		while ((startSearch = s.IndexOf("  ", startSearch, StringComparison.Ordinal)) > -1)
		{
			if (newLine > -1 && startSearch > newLine)
			{
				return;
			}
			if (CharIsWithinQuotes(s, startSearch))
			{
				startSearch++;
			}
			else
			{
				s = s.Remove(startSearch, 1);
			}
		}
	}

	/// <summary>
	/// Backward counterpart of the three-argument IndexOfVariant; CharIsWithinComment uses it to
	/// find a comment start.
	/// </summary>
	internal static int LastIndexOfVariant(string code, string variant, int index)
	{
		if (index < 0 || variant.Length == 0) return -1;
		
		int position = LastIndexOfIgnoringCase(code, variant, index);
		if (position == -1) return -1;

		while (true)
		{
			if (CharAtEndOfNameFound(code, variant, position) && !CharIsWithinQuotes(code, position) && !CharIsWithinChar(code, position))
			{
				return position;
			}
			if (position <= 0) return -1;
			position = LastIndexOfIgnoringCase(code, variant, position - 1);
			if (position == -1) return -1;
		}
	}
	
	/// <summary>
	/// Rejects a match preceded by '.', but unlike the five-argument form does not test for '::' or
	/// '-&gt;'.
	/// </summary>
	internal static int LastIndexOfVariantFromLeftOperand(string code, string variant, int index)
	{
		if (index < 0 || variant.Length == 0) return -1;
		
		int position = LastIndexOfIgnoringCase(code, variant, index);
		if (position == -1) return -1;
		
		while (true)
		{
			if (position <= 0 || code[position - 1] != '.')
			{
				if (CharAtEndOfNameFound(code, variant, position) && !CharIsWithinQuotes(code, position) && !CharIsWithinChar(code, position))
				{
					return position;
				}
			}
			if (position <= 0) return -1;
			
			position = LastIndexOfIgnoringCase(code, variant, position - 1);
			if (position == -1) return -1;
		}
	}
	
	/// <summary>
	/// Backward form of the flag-taking IndexOfVariantFromLeftOperand, rejecting matches after '.',
	/// '::' or '-&gt;'.
	/// </summary>
	internal static int LastIndexOfVariantFromLeftOperand(string code, string variant, int index, bool includeValidCharInVariant, bool caseSensitive)
	{
		if (index < 0 || variant.Length == 0) return -1;
		
		int position;
		if (caseSensitive)
		{
			position = LastIndexOfCaseSensitive(code, variant, index);
		}
		else
		{
			position = LastIndexOfIgnoringCase(code, variant, index);
		}
		if (position == -1) return -1;
		
		while (true)
		{
			if (position <= 0 || code[position - 1] != '.')
			{
				if (includeValidCharInVariant || CharAtEndOfNameFound(code, variant, position))
				{
					if (!CharIsWithinQuotes(code, position) && !CharIsWithinChar(code, position))
					{
						if (position <= 1 || (code[position - 2] != ':' || code[position - 1] != ':')
							&& (code[position - 2] != '-' || code[position - 1] != '>'))
						{
							return position;
						}
					}
				}
			}
			
			if (position <= 0) return -1;
		
			if (caseSensitive)
			{
				position = LastIndexOfCaseSensitive(code, variant, position - 1);
			}
			else
			{
				position = LastIndexOfIgnoringCase(code, variant, position - 1);
			}
			if (position == -1) return -1;
		}
	}
	
	/// <summary>
	/// Backward form of the flag-taking IndexOfVariant.
	/// </summary>
	internal static int LastIndexOfVariant(string code, string variant, int index, bool includeValidCharInVariant, bool caseSensitive)
	{
		if (index < 0 || variant.Length == 0) return -1;
		
		int position;
		if (caseSensitive)
		{
			position = LastIndexOfCaseSensitive(code, variant, index);
		}
		else
		{
			position = LastIndexOfIgnoringCase(code, variant, index);
		}
		if (position == -1) return -1;
		
		while (true)
		{
			if (includeValidCharInVariant || CharAtEndOfNameFound(code, variant, position))
			{
				if (!CharIsWithinQuotes(code, position) && !CharIsWithinChar(code, position)) return position;
			}
			
			if (position <= 0) return -1;
			
			if (caseSensitive)
			{
				position = LastIndexOfCaseSensitive(code, variant, position - 1);
			}
			else
			{
				position = LastIndexOfIgnoringCase(code, variant, position - 1);
			}
			if (position == -1) return -1;
		}
	}
	
	/// <summary>
	/// True when the last comment start ending at or before index, found outside literals, lies
	/// after the last "\r\n" before index, that is on the same line; with neither present both
	/// searches give -1 and the result is false.
	/// </summary>
	internal static bool CharIsWithinComment(string code, int index)
	{
		if (LastIndexOfVariant(code, SettingsLanguagesAndKeywords.LanguageCommentStart, index) > code.LastIndexOf(NewLineString, index, StringComparison.Ordinal))
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// index needs a character on each side. Three shapes count: index on the backslash of an
	/// escape right after a quote, index on the character after such a backslash, or a single
	/// character between two quotes; escapes starting with x, 0, u or U are accepted without
	/// locating the closing quote.
	/// </summary>
	internal static bool CharIsWithinChar(string code, int index)
	{
		if (index - 1 > -1 && index + 1 < code.Length)
		{
			if (code[index] == '\\')
			{
				if (code[index - 1] == '\'')
				{
					if (index + 3 < code.Length)
					{
						if (code[index + 1] == 'x' || code[index + 1] == '0' || code[index + 1] == 'u' || code[index + 1] == 'U') return true;
					}
					if (code[index + 2] == '\'') return true;
				}
			}
			else if (code[index - 1] == '\\')
			{
				if (index - 2 > -1 && code[index - 2] == '\'')
				{
					if (index + 2 < code.Length)
					{
						if (code[index] == 'x' || code[index] == '0' || code[index] == 'u' || code[index] == 'U') return true;
					}
					if (code[index + 1] == '\'') return true;
				}
			}
			else if (code[index - 1] == '\'' && code[index + 1] == '\'')
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Toggles on each unescaped '"' before index, so an odd count means inside; a quote exactly at
	/// index is not counted, so an opening quote reports false and a closing one true. For s = "a",
	/// index on 'a' gives true.
	/// </summary>
	internal static bool CharIsWithinQuotes(string code, int index)
	{
		if (code.IndexOf('"', 0) > -1)
		{
			bool withinQuotes = false;
			int quoteIndex = -1;
			while ((quoteIndex = code.IndexOf('"', quoteIndex + 1)) < index && quoteIndex > -1)
			{
				if (!CharIsEscaped(code, quoteIndex))
				{
					// a '"' char does not start or end a string
					if (quoteIndex <= 0 || quoteIndex >= code.Length - 1 || code[quoteIndex - 1] != '\'' || code[quoteIndex + 1] != '\'')
					{
						withinQuotes = !withinQuotes;
					}
				}
			}
			return withinQuotes;
		}
		return false;
	}
	
	internal static bool CharIsWithinCharOrQuotes(string code, int index)
	{
		if (CharIsWithinChar(code, index)) return true;
		if (CharIsWithinQuotes(code, index)) return true;
		return false;
	}
	
	/// <summary>
	/// Same toggle count as CharIsWithinQuotes, but without the exception for a '"' char literal,
	/// after first testing for a char literal.
	/// </summary>
	internal static bool CharIsWithinCharOrAnyQuotes(string code, int index)
	{
		if (CharIsWithinChar(code, index)) return true;
		if (code.IndexOf('"') > -1)
		{
			bool withinQuotes = false;
			int quoteIndex = -1;
			while ((quoteIndex = code.IndexOf('"', quoteIndex + 1)) < index && quoteIndex > -1)
			{
				if (!CharIsEscaped(code, quoteIndex))
				{
					withinQuotes = !withinQuotes;
				}
			}
			return withinQuotes;
		}
		return false;
	}
	
	// index is at ', where the source code is 'x', '\n', etc. And returns the index of the close ' (above examples) or -1
	internal static int GetIndexConstantCharEnds(string code, int currentIndex)
	{
		// With a backslash after the quote, escapes starting with x, 0, u or U end at the next
		// quote and any other must close at currentIndex + 3; without one the quote must close at
		// currentIndex + 2. 'a' from 0 gives 2, '\n' gives 3, and 'ab' gives -1.
		if (currentIndex + 1 < code.Length && code[currentIndex + 1] == '\\')
		{
			if (currentIndex + 2 < code.Length)
			{
				if (code[currentIndex + 2] == 'x' || code[currentIndex + 2] == '0' || code[currentIndex + 2] == 'u' || code[currentIndex + 2] == 'U') // escape char
				{
					return code.IndexOf('\'', currentIndex + 2);
				}
			}
			if (currentIndex + 3 < code.Length && code[currentIndex + 3] == '\'')
			{
				return currentIndex + 3;
			}
		}
		else if (currentIndex + 2 < code.Length && code[currentIndex + 2] == '\'')
		{
			return currentIndex + 2;
		}
		return -1;
	}

	// index is at "
	// if there is no index found, -1 is returned
	internal static int GetIndexConstantStringEnds(string code, int index)
	{
		// Quotes that CharIsEscaped reports as escaped are passed over, so a literal holding an
		// escaped quote ends at its final quote.
		int result = index;
		while ((result = code.IndexOf('"', result + 1)) > -1)
		{
			if (!CharIsEscaped(code, result))
			{
				return result;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Checks each opening symbol left of currentIndex, nearest first, and returns true once one is
	/// unmatched or closes beyond currentIndex; in "f(a) + g(b, c)" the ',' at 10 is inside because
	/// the '(' at 8 closes at 13.
	/// </summary>
	internal static bool CharIsWithinParenthesesType(string line, int currentIndex, BracketType type)
	{
		if (currentIndex < 1) return false;
		
		switch (type)
		{
			case BracketType.Round:
				int index = currentIndex;
				while (index > 0 && (index = LastIndexOfVariant(line, '(', index - 1, true)) > -1)
				{
					int closingParenthesisIndex = GetPositionCloseSymbol(line, index, BracketType.Round);
					if (closingParenthesisIndex > currentIndex || closingParenthesisIndex == -1)
					{
						return true;
					}
				}
				return false;
			case BracketType.Square:
				int bracketIndex = currentIndex;
				while (bracketIndex > 0 && (bracketIndex = LastIndexOfVariant(line, '[', bracketIndex - 1, true)) > -1)
				{
					int closingBracketIndex = GetPositionCloseSymbol(line, bracketIndex, BracketType.Square);
					if (closingBracketIndex > currentIndex || closingBracketIndex == -1)
					{
						return true;
					}
				}
				return false;
			case BracketType.Curly:
				int curlyIndex = currentIndex;
				while (curlyIndex > 0 && (curlyIndex = LastIndexOfVariant(line, '{', curlyIndex - 1, true)) > -1)
				{
					int closingCurlyIndex = GetPositionCloseSymbol(line, curlyIndex, BracketType.Curly);
					if (closingCurlyIndex > currentIndex || closingCurlyIndex == -1)
					{
						return true;
					}
				}
				return false;
			case BracketType.Angle:
				int angleIndex = currentIndex;
				while (angleIndex > 0 && (angleIndex = LastIndexOfVariant(line, '<', angleIndex - 1, true)) > -1)
				{
					int closingAngleIndex = GetIndexCloseAngleBracket(line, angleIndex);
					if (closingAngleIndex > currentIndex || closingAngleIndex == -1) return true;
				}
				return false;
			default:
				return false;
		}
	}
	
	/// <summary>
	/// Counts only outermost groups, since each search resumes after the group's close, and an
	/// unmatched opener stops the count: "f(a(b)) + g(c)" gives 2. Kinds other than Round and
	/// Square give 0.
	/// </summary>
	internal static int GetNumOfParenthesesTypeOnLine(string code, BracketType type)
	{
		int numParentheses = 0;
		int index = -1;
		char parenthesis;
		switch (type)
		{
			case BracketType.Round: parenthesis = '('; break;
			case BracketType.Square: parenthesis = '['; break;
			default:
				return 0;
		}
		while ((index = code.IndexOf(parenthesis, index + 1)) > -1)
		{
			int result = GetPositionCloseSymbol(code, index, type);
			if (result == -1) break;
			numParentheses++;
			index = result;
		}
		return numParentheses;
	}

	/// <summary>
	/// Same walk, collecting each outermost group with its brackets: "f(a) + g(b)" yields "(a)" and
	/// "(b)"; other kinds give null.
	/// </summary>
	internal static List<string> GetStringsWithinParenthesesType(string code, BracketType type)
	{
		char parenthesis;
		switch (type)
		{
			case BracketType.Round: parenthesis = '('; break;
			case BracketType.Square: parenthesis = '['; break;
			default:
				return null;
		}
		List<string> results = new List<string>();
		int	index	= -1;
		while ((index = code.IndexOf(parenthesis, index + 1)) > -1)
		{
			int closingIndex = GetPositionCloseSymbol(code, index, type);
			if (closingIndex == -1) break;
			results.Add(code.Substring(index, 1 + closingIndex - index));
			index = closingIndex;
		}
		return results;
	}
	
	/// <summary>
	/// Counts case-sensitive occurrences of startString. With countNumOfOccurrences true every one
	/// counts; otherwise a hit inside a string literal makes the scan jump to the next unescaped
	/// quote, and hits inside char literals are not counted.
	/// </summary>
	internal static int CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(string line, string startString, bool countNumOfOccurrences)
	{
		if (line.Length == 0) return 0;
		
		int numOccurrences = 0;
		int currentMarker = -1;
		while (true)
		{
			currentMarker = IndexOfCaseSensitive(line, startString, currentMarker + 1);
            if (currentMarker <= -1) break;
            if (countNumOfOccurrences)
            {
                numOccurrences++;
            }
            else
            {
                if (CharIsWithinQuotes(line, currentMarker))
                {
                    currentMarker = GetIndexConstantStringEnds(line, currentMarker);
                    if (currentMarker != -1) continue;
                    break;
                }
                else if (!CharIsWithinChar(line, currentMarker))
                {
                    numOccurrences++;
                }
            }
		}
		return numOccurrences;
	}
	
	/// <summary>
	/// Single-character form of the count above, with the same literal handling.
	/// </summary>
	internal static int CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(string line, char startChar, bool countNumOfOccurrences)
	{
		if (line.Length == 0) return 0;
		
		int numOccurrences = 0;
		int currentMarker = -1;
		while (true)
		{
			currentMarker = line.IndexOf(startChar, currentMarker + 1);
            if (currentMarker <= -1) break;
            if (countNumOfOccurrences)
            {
                numOccurrences++;
            }
            else
            {
                if (CharIsWithinQuotes(line, currentMarker))
                {
                    currentMarker = GetIndexConstantStringEnds(line, currentMarker);
                    if (currentMarker != -1) continue;
                    break;
                }
                else if (!CharIsWithinChar(line, currentMarker))
                {
                    numOccurrences++;
                }
            }
		}
		return numOccurrences;
	}
	
	/// <summary>
	/// '\0' stands for nothing left; the operand readers above test for it.
	/// </summary>
	internal static char GetNextNonWhitespaceChar(string line, int index)
	{
		for (int a = index; a < line.Length; a++)
		{
			if (!char.IsWhiteSpace(line[a])) return line[a];
		}
		return '\0';
	}

	internal static int GetNextNonWhitespaceCharIndex(string line, int index)
	{
		for (int a = index; a < line.Length; a++)
		{
			if (!char.IsWhiteSpace(line[a])) return a;
		}
		return -1;
	}
	
	/// <summary>
	/// index must be below line.Length; '\0' is returned when only whitespace lies at or before
	/// index.
	/// </summary>
	internal static char GetPreviousNonWhitespaceChar(string line, int index)
	{
		for (int a = index; a > -1; a--)
		{
			if (!char.IsWhiteSpace(line[a])) return line[a];
		}
		return '\0';
	}
	
	/// <summary>
	/// Leading whitespace is dropped and the word ends at the next whitespace, so "  int x" gives
	/// "int".
	/// </summary>
	internal static string GetFirstWord(string code)
	{
		code = code.TrimStart();
		for (int a = 0; a < code.Length; a++)
		{
			if (char.IsWhiteSpace(code[a]))
			{
				return code.Substring(0, a);
			}
		}
		return code;
	}
	
	// the whole of str is one of the words (a keyword set such as GlobalDictionary.CPlusKeywords)
	internal static bool IsContainedAsWholeString(string str, Dictionary<string, string> words)
	{
		return words.ContainsKey(str);
	}
	
	// str starts with one of the words, followed by a character that cannot continue a name
	internal static bool IsContainedAtStartOfString(string str, Dictionary<string, string> words)
	{
		// Counts name letters and digits from the start and looks up that whole run, so "int x"
		// checks "int" and "intx" checks "intx"; str is not trimmed first.
		int length = 0;
		while (length < str.Length && (str[length].IsValidNameLetter() || char.IsDigit(str[length]))) length++;
		return length > 0 && words.ContainsKey(str.Substring(0, length));
	}
	
	/// <summary>
	/// Trailing whitespace is dropped, so "a = b " gives "b".
	/// </summary>
	internal static string GetLastWord(string code)
	{
		code = code.TrimEnd();
		for (int a = code.Length - 1; a > -1; a--)
		{
			if (char.IsWhiteSpace(code[a]))
			{
				return code.Substring(a + 1);
			}
		}
		return code;
	}
	
	internal static string GetVariableNameAtStart(string s)
	{
		s = s.TrimStart();
		if (s.Length == 0) return "";
		if (!IsValidNameLetter(s[0])) return "";
		for (int a = 1; a < s.Length; a++)
		{
			if (!IsValidNameStartLetter(s[a]) && !char.IsDigit(s, a) && s[a] != '_')
			{
				return s.Substring(0, a);
			}
		}
		return s;
	}
	
	/// <summary>
	/// Reads a name together with any '.', '::' or '-&gt;' that joins it to further names:
	/// "a.b::c-&gt;d + e" gives "a.b::c-&gt;d". '@' is allowed only right after a separator.
	/// </summary>
	internal static string GetNamespaceAtStart(string s)
	{
		s = s.TrimStart();
		if (s.Length == 0) return "";
		if (!IsValidNameLetter(s[0])) return "";
		
		bool isNamespace = false;
		for (int a = 1; a < s.Length; a++)
		{
			if (!IsValidNameStartLetter(s[a]) && !char.IsDigit(s, a) && s[a] != '_')
			{
				if (!(isNamespace && s[a] == '@'))
				{
					if (s[a] == '.')
					{
						isNamespace = true;
						continue;
					}
					if (a < s.Length - 1)
					{
						if (s[a] == ':' && s[a + 1] == ':')
						{
							isNamespace = true;
							a++;
							continue;
						}
						else if (s[a] == '-' && s[a + 1] == '>')
						{
							isNamespace = true;
							a++;
							continue;
						}
						return s.Substring(0, a);
					}
					return s.Substring(0, a);
				}
			}
			isNamespace = false;
		}
		return s;
	}
	
	/// <summary>
	/// Takes the text up to the first character of _validEndOfNameChars other than '.', so
	/// "obj.Run(x)" gives "obj.Run"; "" when the line opens with such a character.
	/// </summary>
	internal static string GetMethodStart(string line)
	{
		line = line.TrimStart();
		if (line.Length == 0) return "";
		
		int index = line.Length;
		for (int a = 0; a <= line.Length - 1; a++)
		{
			if (_validEndOfNameChars.IndexOf(line[a]) > -1 && line[a] != '.')
			{
				index = a;
				break;
			}
		}
		if (index == 0) return "";
		return line.Substring(0, index).Trim();
	}

	/// <summary>
	/// Finds the last '.' not inside () or [] and returns the text before it: "a.b(c.d).e" gives
	/// "a.b(c.d)"; "" when no such dot exists or it is at index 0.
	/// </summary>
	internal static string CPPGetNamespaceUpOneLevel(string code)
	{
		int dot = code.Length;
		do
		{
			dot = code.LastIndexOf('.', dot - 1);
			if (dot == -1) return "";
		} while (CharIsWithinParenthesesType(code, dot, BracketType.Round) || CharIsWithinParenthesesType(code, dot, BracketType.Square));
		
		if (dot > 0)
		{
			return code.Substring(0, dot).TrimStart();
		}
		return "";
	}
	
	/// <summary>
	/// Turns "::" into '.' and returns the part after the last dot: "std::vector" gives "vector",
	/// and text with no separator comes back unchanged.
	/// </summary>
	internal static string GetNamespaceFromParentChildString(string fullName)
	{
		fullName = fullName.Replace("::", ".")	;
		int a = fullName.LastIndexOf('.');
		if (a > -1) return fullName.Substring(a + 1);
		return fullName;
	}

	internal static string GetVariableNameAtEnd(string s)
	{
		s = s.TrimEnd();
		if (s.Length == 0) return "";
		for (int a = s.Length - 1; a > -1; a--)
		{
			if (s[a] == '@') return s.Substring(a);
			if (!IsValidNameStartLetter(s[a]) && !char.IsDigit(s, a) && s[a] != '_')
			{
				return s.Substring(a + 1);
			}
		}
		return s;
	}

	
	/// <summary>
	/// Scans left over a name chain, stepping over "::" and "-&gt;" as pairs and keeping '.', so "x
	/// = a.b::c" gives "a.b::c". A '.' after a non-name character such as ')' stays at the front,
	/// as in "(p).q" giving ".q".
	/// </summary>
	internal static string GetNamespaceAtEnd(string s)
	{
		s = s.TrimEnd();
		if (s.Length == 0) return "";
		for (int a = s.Length - 1; a > -1; a--)
		{
			if (!IsValidNameStartLetter(s[a]) && !char.IsDigit(s, a) && s[a] != '_')
			{
				if (a > 0 && s[a - 1] == ':' && s[a] == ':')
				{
					a--;
				}
				else if (a > 0 && s[a - 1] == '-' && s[a] == '>')
				{
					a--;
				}
				else if (s[a] == '@')
				{
					// An '@' not preceded by '.', "::" or "->" starts the name and is returned
					// with it; otherwise scanning continues past it.
					if (a > 1 && s[a - 1] != '.' && !(s[a - 2] == ':' && s[a - 1] == ':') && !(s[a - 2] == '-' && s[a - 1] == '>'))
					{
						return s.Substring(a);
					}
				}
				else if (a > 0 && s[a] == '.')
				{
				}
				else
				{
					return s.Substring(a + 1);
				}
			}
		}
		return s;
	}
	
	/// <summary>
	/// Mirror of GetMethodStart from the end: "x = obj.Run" gives "obj.Run", and "" when the last
	/// character is in _validEndOfNameChars.
	/// </summary>
	internal static string GetFullMethodAtEnd(string s)
	{
		s = s.TrimEnd();
		if (s.Length == 0) return "";
		int index = s.Length;
		for (int a = s.Length - 1; a > -1; a--)
		{
			if (_validEndOfNameChars.IndexOf(s[a]) > -1 && s[a] != '.')
			{
				index = s.Length - 1 - a;
				break;
			}
		}
		if (index == 0) return "";
		return s.Substring(s.Length - index, index).Trim();
	}
	
	// index is at the open symbol
	internal static string GetChildOrParentString(string line, int endSymbolIndex, BracketType type)
	{
		// Returns the text strictly between the open symbol at endSymbolIndex and its match, or ""
		// when unmatched; Angle uses raw matching without the template check. "f(a,(b))" at 1
		// gives "a,(b)".
		int closeSymbolIndex;
		if (type == BracketType.Angle)
		{
			closeSymbolIndex = GetPositionCloseSymbol(line, endSymbolIndex, '<', '>');
		}
		else
		{
			closeSymbolIndex = GetPositionCloseSymbol(line, endSymbolIndex, type);
		}

		if (closeSymbolIndex > -1)
		{
			return line.Substring(endSymbolIndex + 1, closeSymbolIndex - endSymbolIndex - 1);
		}
		else
		{
			return "";
		}
	}
	
	/// <summary>
	/// Same slice when the caller already has the close index.
	/// </summary>
	internal static string GetChildOrParentString(string line, int index, int closeSymbolIndex)
	{
		if (closeSymbolIndex > -1)
		{
			return line.Substring(index + 1, closeSymbolIndex - index - 1);
		}
		return "";
	}

	// no ValidNameLetters are on the left or right of name
	internal static bool CharAtEndOfNameFound(string code, string name, int index)
	{
		// Each side is checked only where the name's own edge character is a name character, so
		// names that begin or end with an operator need no boundary. "size" in "resize" at 2 fails
		// on the 'e' before it, and since digits count as name characters "x1" does not match at
		// the start of "x12".
		if (index > 0 && _validEndOfNameChars.IndexOf(name[0]) == -1)
		{
			if (_validEndOfNameChars.IndexOf(code[index - 1]) == -1) return false;
		}
		if (index + name.Length < code.Length)
		{
			if (_validEndOfNameChars.IndexOf(name[name.Length - 1]) == -1)
			{
				if (_validEndOfNameChars.IndexOf(code[index + name.Length]) == -1) return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// A character from _validEndOfNameChars needs no boundary; any other needs non-name characters
	/// on both sides.
	/// </summary>
	private static bool CharAtEndOfNameFound(string code, char name, int index)
	{
		if (_validEndOfNameChars.IndexOf(name) == -1)
		{
			if (index > 0 && _validEndOfNameChars.IndexOf(code[index - 1]) == -1) return false;
			if (index + 1 < code.Length && _validEndOfNameChars.IndexOf(code[index + 1]) == -1) return false;
		}
		return true;
	}
	
	/// <summary>
	/// A count of zero or less gives "".
	/// </summary>
	internal static string RepeatString(int count, string str)
	{
		string result = "";
		for (int a = 1; a <= count; a++)
		{
			result += str;
		}
		return result;
	}
	
	// number of brackets still open before index, ignoring strings and chars
	internal static int GetParenthesesDepth(string code, int index)
	{
		// Round, curly and square brackets are counted together, an unterminated literal stops the
		// scan, and a negative balance is reported as 0. For "f(a[1], " at its end the depth is 1.
		int depth = 0;
		for (int a = 0; a < index; a++)
		{
			if (!char.IsWhiteSpace(code[a]))
			{
				if (code[a].ToString() == "\"")
				{
					a = GetIndexConstantStringEnds(code, a);
					if (a == -1) break;
				}
				else if (code[a] == '\'')
				{
					// The closing quote of a char literal is searched from two past the opening
					// one, or three when a backslash follows it.
					if (code[a + 1] == '\\') a++;
					a = code.IndexOf('\'', a + 2);
					if (a == -1) break;
				}
				else if (code[a] == '(' || code[a] == '{' || code[a] == '[')
				{
					depth++;
				}
				else if (code[a] == ')' || code[a] == '}' || code[a] == ']')
				{
					depth--;
				}
			}
		}
		if (depth < 0) return 0;
		return depth;
	}

	// index is at '<'
	// returns index of close angle bracket ">" or -1
	internal static int GetIndexCloseAngleBracket(string line, int index)
	{
		// Rejects '<' followed by '(' or '=', then requires the enclosed text to pass
		// IsValidNameTemplateTypes: "List<int> x" at 4 gives 8, while "a < b && c > d" gives -1
		// because the enclosed text holds "&&".
		if (index < 0 || index >= line.Length || line[index] != '<') return -1;

		if (index + 1 < line.Length)
		{
			char c = GetNextNonWhitespaceChar(line, index + 1);
			if (c == '(' || c == '=') return -1;
		}
		
		int closeParenIndex = GetPositionCloseSymbol(line, index, '<', '>');
		if (closeParenIndex == -1) return -1;
		
		string partToCheck = line.Substring(index, 1 + closeParenIndex - index);
		if (IsValidNameTemplateTypes(partToCheck))
		{
			return closeParenIndex;
		}
		else
		{
			return -1;
		}
	}
	
	// index is at '>'
	// return index of opening angle bracket "<" or -1
	internal static int GetIndexOpenAngleBracket(string line, int index)
	{
		// Backward counterpart: finds the '<' by raw matching and applies the same content check.
		if (index < 1 || index >= line.Length || line[index] != '>') return -1;
		
		int startIndex = GetPositionOpenSymbol(line, index, BracketType.Angle);
		if (startIndex == -1) return -1;
		
		string partToCheck = line.Substring(startIndex, 1 + index - startIndex);
		if (IsValidNameTemplateTypes(partToCheck))
		{
			return startIndex;
		}
		return -1;
	}
	
	// text includes the angle brackets
	private static bool IsValidNameTemplateTypes(string text)
	{
		// Drops the outer brackets; a lone "?" or any text containing "extends" passes at once.
		text = text.Substring(1, text.Length - 2);
		
		if (text == "?") return true;
		if (text.IndexOf("extends") > -1) return true;
		
		// Trailing '&' and spaces are trimmed, then "&&" or "==" rejects the text, as does any
		// character outside name characters, digits, '_', whitespace, nested angle brackets and .
		// , [ ] ^ * % & : ? =, so "a + b" fails on '+'.
		text = text.TrimEnd(new char[]{'&', ' '});
		for (int a = 0; a < text.Length; a++)
		{
			if (text[a] == '&')
			{
				if (a + 1 < text.Length && text[a + 1] == '&')
				{
					return false;
				}
			}
			else if (text[a] != '?')
			{
				if (text[a] == '=')
				{
					if (a + 1 < text.Length && text[a + 1] == '=')
					{
						return false;
					}
				}
				else if (!char.IsWhiteSpace(text[a]) && !IsValidNameStartLetter(text[a])
				         && !char.IsDigit(text[a]) && text[a] != '_' && text[a] != '<' && text[a] != '>'
				         && text[a] != '.' && text[a] != ',' && text[a] != '[' && text[a] != ']' && text[a] != '^'
				         && text[a] != '*' && text[a] != '%' && text[a] != '&' && text[a] != ':')
				{
					return false;
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// Matches the open symbol at searchStartIndex and keeps going while the next non-whitespace
	/// character opens another group of the same kind, so "a[1][2] + b" from 1 gives 6; curly
	/// brackets return the first match.
	/// </summary>
	internal static int GetIndexCloseSymbol(string code, int searchStartIndex, BracketType type)
	{
		if (searchStartIndex == -1) return -1;
		int indexCloseSymbol = GetPositionCloseSymbol(code, searchStartIndex, type);
		char openSymbol = '\0';
		switch (type)
		{
			case BracketType.Round: openSymbol = '('; break;
			case BracketType.Square: openSymbol = '['; break;
			case BracketType.Angle: openSymbol = '<'; break;
			default: return indexCloseSymbol;
		}
		
		bool stopSearching = true;
		while (stopSearching)
		{
			if (indexCloseSymbol == -1) return -1;
			if (code.Length > indexCloseSymbol + 1)
			{
				if (GetNextNonWhitespaceChar(code, indexCloseSymbol + 1) == openSymbol)
				{
					int result = code.IndexOf(openSymbol, indexCloseSymbol + 1);
					indexCloseSymbol = GetPositionCloseSymbol(code, result, type);
				}
				else
				{
					stopSearching = false;
				}
			}
			else
			{
				stopSearching = false;
			}
		}
		
		return indexCloseSymbol;
	}
	
	/// <summary>
	/// Steps to the open symbol and on through groups that touch it with no whitespace between, so
	/// "a[1][2]" from 6 gives 1.
	/// </summary>
	internal static int GetIndexStartSymbol(string code, int closeIndex, BracketType type)
	{
		if (closeIndex == -1) return -1;
		int indexStartSymbol = GetPositionOpenSymbol(code, closeIndex, type);
		char closeSymbol = '\0';
		switch (type)
		{
			case BracketType.Round: closeSymbol = ')'; break;
			case BracketType.Square: closeSymbol = ']'; break;
			case BracketType.Angle: closeSymbol = '>'; break;
			default: return closeIndex;
		}
		
		bool stopSearching = true;
		while (stopSearching)
		{
			if (indexStartSymbol > 0)
			{
				if (code[indexStartSymbol - 1] == closeSymbol)
				{
					indexStartSymbol = GetPositionOpenSymbol(code, indexStartSymbol - 1, type);
				}
				else
				{
					stopSearching = false;
				}
			}
			else
			{
				stopSearching = false;
			}
		}
		return indexStartSymbol;
	}
	
	/// <summary>
	/// index is at a name; the operand before the symbol preceding it is read with keywords
	/// honoured. A leading parenthesised group is kept when it is the whole result or is followed
	/// by '.', and otherwise stripped, so "(Foo*) obj-&gt;Run" with index at 'R' gives "obj" when
	/// obj is not taken as a keyword.
	/// </summary>
	internal static string GetMethodNameFromUncastDeclarationStatement(string code, int index)
	{
		string derivedMethodName;
		if (code[index - 1] == ':' && code[index - 2] == ':')
		{
			derivedMethodName = CPPGetNameBeforeBinarySymbol(code, index - 2, false).Trim();
		}
		else if (code[index - 1] == '>' && code[index - 2] == '-')
		{
			derivedMethodName = CPPGetNameBeforeBinarySymbol(code, index - 2, false).Trim();
		}
		else
		{
			derivedMethodName = CPPGetNameBeforeBinarySymbol(code, index - 1, false).Trim();
		}
		
		if (derivedMethodName.StartsWith("(", StringComparison.Ordinal))
		{
			int closingParenIndex = GetPositionCloseSymbol(derivedMethodName, 0, BracketType.Round);
			if (closingParenIndex == derivedMethodName.Length - 1) return derivedMethodName;
			if (derivedMethodName[closingParenIndex + 1] == '.') return derivedMethodName;
			return derivedMethodName.Substring(closingParenIndex + 1).TrimStart();
		}
		return derivedMethodName;
	}
}
