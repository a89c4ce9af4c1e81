//The pattern tests of the member replacement lookup (DorbevoMemberReplacementManager.GetArrayIfExists)
internal static class PatternFunctions
{
	//The VB 'Like' test: in the pattern '?' is any one character, '*' any run of characters, '#' a digit,
	//and [list] / [!list] one character in / not in the list (ranges such as a-z allowed)
	internal static bool Like(string text, string pattern)
	{
		return System.Text.RegularExpressions.Regex.IsMatch(text, ToRegex(pattern, true), System.Text.RegularExpressions.RegexOptions.Singleline);
	}

	/// <summary>
	/// Builds a regex anchored at both ends, so the whole text must match. With specialChars false
	/// only '?' is a wildcard. Example: "A?#" gives "^A.[0-9]$".
	/// </summary>
	internal static string ToRegex(string pattern, bool specialChars)
	{
		System.Text.StringBuilder regex = new System.Text.StringBuilder("^");
		for (int i = 0; i < pattern.Length; i++)
		{
			char c = pattern[i];
			// This is the next ']' after i. A '[' with no later ']', or the empty list "[]", is
			// escaped and matched as itself.
			int close = pattern.IndexOf(']', i + 1);
			if (c == '?')
			{
				regex.Append('.');
			}
			else if (specialChars && c == '*')
			{
				regex.Append(".*");
			}
			else if (specialChars && c == '#')
			{
				regex.Append("[0-9]");
			}
			else if (specialChars && c == '[' && close > i + 1)
			{
				string list = pattern.Substring(i + 1, close - i - 1);
				// A list that is only "!" stays the character '!' rather than becoming an empty
				// negated set.
				bool negated = list[0] == '!' && list.Length > 1;
				if (negated)
				{
					list = list.Substring(1);
				}
				regex.Append(negated ? "[^" : "[");
				foreach (char listChar in list)
				{
					// '-' stays unescaped so ranges such as a-z keep their meaning inside the
					// class.
					regex.Append(listChar == '-' ? "-" : System.Text.RegularExpressions.Regex.Escape(listChar.ToString()));
				}
				regex.Append(']');
				// Jump to the ']'; the loop increment then moves past it.
				i = close;
			}
			else
			{
				regex.Append(System.Text.RegularExpressions.Regex.Escape(c.ToString()));
			}
		}
		regex.Append('$');
		return regex.ToString();
	}
}

internal static class TypeNameFunctions
{
	//The type name without its VB generic type arguments ("(Of ...)"), or "" if it has none
	internal static string RemoveVBGenericTypes(string typeName)
	{
		// A name with no "(Of " gives "", not the name itself.
		int ofIndex = typeName.IndexOf("(Of ");
		if (ofIndex == -1)
		{
			return "";
		}
		while (ofIndex > -1)
		{
			// An "(Of " with no closing bracket ends the loop and leaves the rest untouched.
			// Example: "A(Of T).B(Of U)" gives "A.B".
			int closeIndex = Constants.GetPositionCloseSymbol(typeName, ofIndex, BracketType.Round);
			if (closeIndex == -1)
			{
				break;
			}
			typeName = typeName.Remove(ofIndex, closeIndex - ofIndex + 1);
			ofIndex = typeName.IndexOf("(Of ");
		}
		return typeName;
	}

	//'Like' with '*', '#' and '[' taken as themselves (pointer and array marks in type names): only '?' is a wildcard
	internal static bool Like_NoSpecialChars(string text, string pattern)
	{
		return System.Text.RegularExpressions.Regex.IsMatch(text, PatternFunctions.ToRegex(pattern, false), System.Text.RegularExpressions.RegexOptions.Singleline);
	}
}
