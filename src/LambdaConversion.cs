/*
 * Finds and rewrites C++ lambda expressions inside a code snippet string.
 * FindStartIndexOfLambdaExpressionUsedAsArgument is the core scanner, and
 * IsLambdaExpressionUsedAsArgument wraps it. The other methods take the position of a lambda's
 * capture list or its closing bracket. They strip an explicit return type, test whether the body
 * starts with a C++ keyword, check that every capture is by reference, or delete the capture list.
 */
using System;
using System.Collections.Generic;

static class LambdaConversion {
    static internal bool IsLambdaExpressionUsedAsArgument(string cppSnippet, int openSqrPos, string functionName) {
		string codeSnippet = cppSnippet;
		int startSearchHere = 0;

		int openCirclePos;
		List<string> functionNames = new List<string> ();
		functionNames.Add (functionName);

		openCirclePos = FindStartIndexOfLambdaExpressionUsedAsArgument (codeSnippet, startSearchHere, functionNames, -1);
		// A lambda found at or after openSqrPos does not count.
		if (openCirclePos > -1 && openCirclePos < openSqrPos)
			return true;

		return false;
	}

	static internal int FindStartIndexOfLambdaExpressionUsedAsArgument(string cppSnippet, int patternStart, List<string> rgstrStmts, int ixCurStmt) {
		string codeSnippet = cppSnippet;
		int startSearchHere = patternStart - 1;

		// The loop requires an index above zero, so a '[' at index 0 is never examined.
		while ((startSearchHere = Constants.IndexOfVariant (codeSnippet, '[', startSearchHere + 1, false)) > 0) {
			bool bFound = false;
			// A '[' counts as a lambda opener if the trimmed text before it matches the C++
			// keyword list, or if the previous non-blank character is '=', '(' or ','.
			if (Constants.IsContainedAsWholeString (codeSnippet.Substring (0, startSearchHere).Trim (), GlobalDictionary.CPlusKeywords)) {
				bFound = true;
			} else {
				char cPrevChar = Constants.GetPreviousNonWhitespaceChar (codeSnippet, startSearchHere - 1);
				if (cPrevChar == '=' || cPrevChar == '(' || cPrevChar == ',')
					bFound = true;
			}

			if (bFound) {
				int endPos = Constants.GetPositionCloseSymbol (codeSnippet, startSearchHere, BracketType.Square);

				if (endPos == -1)
					return -1;

				// Trailing semicolons are dropped so that a ']' ending the statement is treated as
				// its last character.
				codeSnippet = codeSnippet.TrimEnd (';');
				if (endPos >= codeSnippet.Length - 1) {
					// If the ']' ends the snippet, the lambda body must start on the next
					// statement.
					if (ixCurStmt < rgstrStmts.Count - 1 && rgstrStmts [ixCurStmt + 1].TrimStart ().StartsWith ("{", StringComparison.Ordinal))
						return startSearchHere;
					else
						return -1;
				} else {

					char ch1 = Constants.GetNextNonWhitespaceChar (codeSnippet, endPos + 1);

					if (ch1 == '(' || ch1 == '{')
						return startSearchHere;
					else if (ch1 == '-' && codeSnippet.Substring (endPos + 1).TrimStart().StartsWith("->", StringComparison.Ordinal))
						return startSearchHere;
				}
			}
		}

		return -1;
	}

	static internal bool TruncateLambdaReturnIfReturnTypeIsSpecifiedExplicitly(ref string codeSnippet, int endPos) {
		// For "f() -> int {x}" with endPos 2, everything from index 3 up to the '{' at 11 is
		// removed, which gives "f(){x}". If there is no '{', everything after endPos is cut.
		if (endPos < codeSnippet.Length -1 && codeSnippet.Substring (endPos + 1).TrimStart().StartsWith("->", StringComparison.Ordinal)) {
			int startOfBlock = codeSnippet.IndexOf ('{', endPos + 1);

			if (startOfBlock > -1) {
				codeSnippet = codeSnippet.Remove (endPos + 1, startOfBlock - endPos - 1);
			}  else {
				codeSnippet = codeSnippet.Substring (0, endPos + 1);
			}
			return true;
		}
		return false;
	}

	static internal bool IsLambdaConvertibleIntoMutableMethod(string codeSnippet, List<string> rgstrStmts, int ixCurStmt, int endPos) {
		if (endPos < codeSnippet.Length - 1) {
			int startOfBlock = codeSnippet.IndexOf ('{', endPos + 1);
			// The body's first text is taken either from within the snippet or, when the next
			// statement is just "{", from the statement after that.
			if (startOfBlock > -1 && Constants.IsContainedAtStartOfString (codeSnippet.Substring (startOfBlock + 1).TrimStart (), GlobalDictionary.CPlusKeywords))
				return true;
		}
		if (ixCurStmt < rgstrStmts.Count - 2 && rgstrStmts [ixCurStmt + 1].TrimStart ().StartsWith ("{", StringComparison.Ordinal) && Constants.IsContainedAtStartOfString (rgstrStmts [ixCurStmt + 2].TrimStart (), GlobalDictionary.CPlusKeywords))
			return true;
		return false;
	}

	static internal bool ConvertLambdaStartIntoLambdaT(string codeSnippet, int patternStart) {
		string strBracArgs = Constants.GetChildOrParentString (codeSnippet, patternStart, BracketType.Square).Trim ();
		if (strBracArgs.Length == 0) {
			return true;
		} else if (strBracArgs == new string ('&', 1)) {
			return true;
		} else {
			foreach (string strArg in Constants.SplitIgnoringNested (strBracArgs, ',')) {
				if (!strArg.TrimStart ().StartsWith ("&", StringComparison.Ordinal)) {
					// not allowing lambdas with arguments passed by value.
					WarningHelper.AddWarning (CommentKind.ToDo, "Only lambda expressions having all locals passed by reference can be converted to " + SettingsLanguagesAndKeywords.LanguageName);
					return false;
				}
			}
			return true;
		}
	}

	/// <summary>
	/// Removes the capture list from '[' through its matching ']', for example 3 characters for
	/// "[&amp;]".
	/// </summary>
	static internal void RemoveRedundantSquareBrackets(ref string codeSnippet, int startOfSquareBrackets) {
		int endPos = Constants.GetPositionCloseSymbol (codeSnippet, startOfSquareBrackets, BracketType.Square);
		codeSnippet = codeSnippet.Remove (startOfSquareBrackets, (1 + endPos - startOfSquareBrackets));
	}
}
