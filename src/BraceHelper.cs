using System;

// Used by DorbevoPointerCleanupUtility.FindStatementSplit to put a block's opening brace on a line of its own
static class BraceHelper
{
	// True if the '{' at braceIndex opens a block: it ends the line, it is not inside parentheses or brackets
	// (a lambda passed as an argument), and neither what precedes it nor the next line makes it a brace initializer
	internal static bool StartsBlock(string line, int braceIndex, string nextLine)
	{
		if (line.Substring(braceIndex + 1).Trim().Length > 0)
		{
			return false;
		}

		string beforeBrace = line.Substring(0, braceIndex).TrimEnd();
		if (beforeBrace.Length == 0)
		{
			return false;
		}

		if (Constants.CharIsWithinParenthesesType(line, braceIndex, BracketType.Round) || Constants.CharIsWithinParenthesesType(line, braceIndex, BracketType.Square))
		{
			return false;
		}

		if ("=,([{?".IndexOf(beforeBrace[beforeBrace.Length - 1]) > -1 || Constants.GetLastWord(beforeBrace) == "return")
		{
			return false;
		}

		return !nextLine.EndsWith(",", StringComparison.Ordinal);
	}
}
