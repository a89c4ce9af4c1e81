/*
 * Rewrites one line of source text in place during translation between languages. It renames
 * types, methods and members, turns property reads and writes into getter and setter calls and
 * back, turns indexers into calls, and replaces casts, operators and constructor-then-member
 * chains with other forms. Every public method takes the line by ref, edits it through Constants
 * helpers, and reads SettingsLanguagesAndKeywords.Language and TargetLanguage to choose which
 * syntax rules apply. The property and indexer rewrites share TryGetAssignment or
 * TryGetIndexerAssignment to detect a plain or compound assignment, and ConvertAssignmentToSetter
 * to build the setter call. Scanning loops resume one character past the previous hit on the
 * already-edited line.
 */
using System;

internal static class ReplacementHelper {
	/// <summary>
	/// Sentinel qualifier. When it is passed, ReplacePropertyAccess and ReplaceMemberWithFunction
	/// search for ".name" after any expression instead of after one specific qualifier.
	/// </summary>
	internal const string AnyQualifier = "<any>";
	/// <summary>
	/// Returns true when the text at position must be a type in VB: the text before it ends
	/// (case-insensitively) with " As ", " New ", "(Of ", " Is " or "GetType(", or it is a later
	/// argument of CType, CTypeDynamic, TryCast or DirectCast. For example, in "Dim x As Foo" at
	/// Foo, the text before is "Dim x As ", so the result is true.
	/// </summary>
	internal static bool IsVbTypeContext(string line, int position) {
		if (position > 0) {
			string before = line.Substring(0, position);
			if (Constants.StringEndsWithIgnoringCase(before, " As ") || Constants.StringEndsWithIgnoringCase(before, " New ") || Constants.StringEndsWithIgnoringCase(before, "(Of ") || Constants.StringEndsWithIgnoringCase(before, " Is ") || Constants.StringEndsWithIgnoringCase(before, "GetType(")) return true;
		}
		// Cast check: the previous non-space character is a comma inside round brackets, so the
		// name just before the unclosed '(' is tested. In "CType(o, Foo)" at Foo, open is 5 and
		// prefix is "CType", so the result is true.
		if (position > 0 && Constants.GetPreviousNonWhitespaceChar(line, position - 1) == ',') if (Constants.CharIsWithinParenthesesType(line, position, BracketType.Round)) {
			int open = Constants.GetIndexUnclosedOpenSymbol(line, position, BracketType.Round);
			if (open > - 1) {
				string prefix = line.Substring(0, open);
				if (Constants.StringEndsWithIgnoringCase(prefix, "CType") || Constants.StringEndsWithIgnoringCase(prefix, "CTypeDynamic") || Constants.StringEndsWithIgnoringCase(prefix, "TryCast") || Constants.StringEndsWithIgnoringCase(prefix, "DirectCast")) return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Replaces oldName at position with newName only when the surrounding syntax suggests a type
	/// use. Each early return leaves the line untouched. Only the VB type-context shortcut and the
	/// final ReplaceAt edit the line.
	/// </summary>
	internal static void ReplaceTypeName(ref string line, int position, string oldName, string newName) {
		// When either side is VB, a known type context is replaced at once, and all later
		// heuristics are skipped.
		if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode || SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode) if (IsVbTypeContext(line, position)) {
			Constants.ReplaceAt(ref line, position, oldName.Length, newName);
			return;
		}
		string before = line.Substring(0, position);
		int after = position + oldName.Length;
		if (after < line.Length) {
			// The first non-space character after the name selects which of the following rules
			// applies.
			char next = Constants.GetNextNonWhitespaceChar(line, after);
			if (next == '(') {
				if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode) {
					// In VB source, a name followed by '(' after Function, Sub or Property is a
					// declared member name, so it is kept.
					if (Constants.StringEndsWithIgnoringCase(before, "Function ") || Constants.StringEndsWithIgnoringCase(before, "Sub ") || Constants.StringEndsWithIgnoringCase(before, "Property ")) return;
				}
				else if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode || SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode) {
					// In C++, "Name(" counts as a type use only after gcnew, new, return or throw,
					// or after '='. For example, "x = Foo(1)" has '=' before Foo and falls through
					// to the replacement. Any other "Name(" is taken as a function call and kept.
					if (!before.EndsWith("gcnew ") && !before.EndsWith("new ") && !before.EndsWith("return ") && !before.EndsWith("return (") && !before.EndsWith("return(") && !before.EndsWith("throw ") && !before.EndsWith("throw (") && !before.EndsWith("throw(") && (position <= 0 || Constants.GetPreviousNonWhitespaceChar(line, position - 1) != '=')) return;
				}
				else {
					// In the remaining languages, only "new Name(" counts as a type use.
					if (!before.EndsWith("new ")) return;
				}
			}
			else if (next == '.') {
				if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode || SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode) {
					// In VB or C# source, a following '.' is member access on the type, so a
					// trailing '?' is dropped from the new name. With newName "Bar?", "Foo.X"
					// becomes "Bar.X".
					if (newName.EndsWith("?")) {
						Constants.ReplaceAt(ref line, position, oldName.Length, newName.TrimEnd('?'));
						return;
					}
				}
			}
			else if (next == '-') {
				// In C++, "Name->" dereferences a variable with that name, so it is kept.
				if ((SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode || SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode) && line.Substring(after).StartsWith("->")) return;
			}
			else if (next == '=') {
				// A name followed by '=' is an assignment target and is kept. The exceptions are
				// VB source where the name starts the line or follows " As ", as in "Dim x As Foo
				// = ...".
				if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode || position > 0 && !before.EndsWith(" As ")) return;
			}
			else if (next == '!') return;
			else if (next == '[') if (position > 0 && !line.Substring(0, position).TrimEnd().EndsWith(_g1739._g1817)) {
					char previous = Constants.GetPreviousNonWhitespaceChar(line, position - 1);
					// The line is kept when some previous character exists and it is none of '<',
					// '(', a name-start letter, a digit or '_'. For example, "= Foo[" is kept as
					// an indexed variable.
					if (previous != '\0' && previous != '<' && previous != '(' && !Constants.IsValidNameStartLetter(previous) && !char.IsDigit(previous) && previous != '_') return;
				}
			// In VB, "Name As ..." declares a variable called Name, so it is kept.
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode) if (line.Substring(after).StartsWith(" As ")) return;
		}
		if (position > 0) {
			char previous = Constants.GetPreviousNonWhitespaceChar(line, position - 1);
			// A name right after ^, %, * or & is left alone when either side is C++.
			if (previous == '^' || previous == '%' || previous == '*' || previous == '&') {
				if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode || SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode) return;
			}
			else if (previous == '>') {
				// The name follows a generic close '>'. The matching '<' is found, and the name is
				// skipped when the generic's own name ends with oldName or newName, so in
				// "Foo<int> Foo" the second Foo is kept.
				int close = line.LastIndexOf('>', position - 1);
				int open = Constants.GetPositionOpenSymbol(line, close, BracketType.Angle);
				if (open > - 1) {
					string genericName = line.Substring(0, open).TrimEnd();
					if (genericName.EndsWith(oldName) || genericName.EndsWith(newName)) return;
				}
			}
			else {
				// In "Foo Foo", the second Foo is a variable named after its type and is kept.
				if (before.EndsWith(oldName + " ") || before.EndsWith(newName + " ")) return;
				if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode) {
					// The name being declared after Class, Structure, Interface or Enum keeps its
					// name. The lowercase keywords are used for non-VB targets.
					if (Constants.StringEndsWithIgnoringCase(before.TrimEnd(), "Class") || Constants.StringEndsWithIgnoringCase(before.TrimEnd(), "Structure") || Constants.StringEndsWithIgnoringCase(before.TrimEnd(), "Interface") || Constants.StringEndsWithIgnoringCase(before.TrimEnd(), "Enum")) return;
				}
				else {
					if (Constants.StringEndsWithIgnoringCase(before.TrimEnd(), "class", false, true) || Constants.StringEndsWithIgnoringCase(before.TrimEnd(), "struct", false, true) || Constants.StringEndsWithIgnoringCase(before.TrimEnd(), "interface", false, true) || Constants.StringEndsWithIgnoringCase(before.TrimEnd(), "enum", false, true)) return;
				}
			}
		}
		Constants.ReplaceAt(ref line, position, oldName.Length, newName);
	}
	/// <summary>
	/// Position should be at a '.'. The member right after the dot is renamed, and the method
	/// reports whether it matched. For "a.Count" with position 1, ReplaceAt starts at index 2.
	/// </summary>
	internal static bool ReplaceMemberAfter(ref string line, int position, string oldMember, string newMember) {
		if (position < line.Length && Constants.StringStartsWithIgnoringCase(line.Substring(position), "." + oldMember, false, true)) {
			Constants.ReplaceAt(ref line, position + 1, oldMember.Length, newMember);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Like ReplaceMemberAfter, but the member must be called with exactly argCount arguments.
	/// Arguments are split with SplitIgnoringNested, so "x.Add(f(a,b), c)" counts two arguments.
	/// </summary>
	internal static bool ReplaceMethodAfter(ref string line, int position, string oldMethod, string newMethod, int argCount) {
		if (position < line.Length && Constants.StringStartsWithIgnoringCase(line.Substring(position), "." + oldMethod + "(", false, true)) {
			int open = line.IndexOf('(', position);
			string arguments = Constants.GetChildOrParentString(line, open, BracketType.Round).Trim();
			// An empty argument list matches only argCount 0, and a non-empty one never matches 0.
			// Splitting is used only for non-empty lists.
			if (arguments.Length == 0 && argCount > 0) return false;
			else if (arguments.Length > 0 && argCount == 0) return false;
			else if (arguments.Length == 0 && argCount == 0 || Constants.SplitIgnoringNested(arguments, ',').Length == argCount) {
				Constants.ReplaceAt(ref line, position + 1, oldMethod.Length, newMethod);
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Turns "obj[i]" into "obj.getter(i)", or an assignment "obj[i] = v" into a setter call. This
	/// happens only when the bracket holds exactly indexCount comma-separated indexes.
	/// </summary>
	internal static void ReplaceIndexer(ref string line, int position, int indexCount, string getterName, string setterName) {
		int open;
		if (position < line.Length && line.Substring(position).TrimStart().StartsWith("[", StringComparison.Ordinal)) {
			open = line.IndexOf('[', position);
			// One space before '[' is removed, so "obj [i]" becomes "obj[i]" and the inserted
			// ".name" attaches to obj. open shifts back with it.
			if (open != position) if (line[open - 1] == ' ') {
					line = line.Remove(open - 1, 1);
					open--;
				}
		}
		else return;
		string indexes = Constants.GetChildOrParentString(line, open, BracketType.Square);
		if (indexes.Trim().Length > 0 && indexCount == Constants.SplitIgnoringNested(indexes, ',').Length) {
			int close = Constants.GetPositionCloseSymbol(line, open, BracketType.Square);
			if (close > - 1) {
				string value, op;
				// The assignment is detected while the square brackets still exist, because
				// TryGetIndexerAssignment looks for the matching ']'.
				bool isAssignment = TryGetIndexerAssignment(line, open, out value, out op);
				// Each bracket is replaced by one character, so open and close stay valid for both
				// edits.
				Constants.ReplaceAt(ref line, open, 1, "(");
				Constants.ReplaceAt(ref line, close, 1, ")");
				if (isAssignment) {
					// For example, "a[i] = v;" becomes "a(i) = v;", then "a.setX(i) = v;".
					// ConvertAssignmentToSetter, with the setter name at open+1, then moves "i"
					// into the call and gives "a.setX(i, v);".
					line = line.Insert(open, "." + setterName);
					ConvertAssignmentToSetter(ref line, setterName, open + 1, op, value, setterName);
				}
				else {
					line = line.Insert(open, "." + getterName);
				}
			}
		}
	}
	/// <summary>
	/// When the text at position starts with ".propertyName" and is not followed by '(', the span
	/// from start to the end of the name is replaced with "functionName(target)". start then moves
	/// past "functionName(" so the caller can resume inside the call. For example, "s.Length" with
	/// function Len becomes "Len(s)".
	/// </summary>
	internal static void ReplacePropertyWithFunction(ref string line, string target, string propertyName, string functionName, ref int start, ref int position) {
		if (position >= line.Length) return;
		if (line.Substring(position).TrimStart().StartsWith("." + propertyName)) {
			int end = position + 1 + propertyName.Length;
			if (end < line.Length && Constants.GetNextNonWhitespaceChar(line, end) == '(') return;
			Constants.ReplaceAt(ref line, start, end - start, functionName + "(" + target + ")");
			start += functionName.Length + 1;
		}
	}
	/// <summary>
	/// Rewrites every occurrence of the property. Writes become setter calls and reads become
	/// "getter()". An empty setterName or getterName disables that side. The search text depends on
	/// the qualifier: ".name" for AnyQualifier, the bare name when the qualifier is empty, or
	/// "qualifier.name" otherwise.
	/// </summary>
	internal static void ReplacePropertyAccess(ref string line, string qualifier, string propertyName, string setterName, string getterName, bool wholeWord) {
		string search;
		if (qualifier == AnyQualifier) search = "." + propertyName;
		else if (qualifier.Length == 0) search = propertyName;
		else search = qualifier + "." + propertyName;
		int found = - 1;
		while ((found = Constants.IndexOfVariant(line, search, found + 1, false, wholeWord)) > - 1) {
			int namePosition;
			if (qualifier == AnyQualifier) {
				// For AnyQualifier, a dot preceded by a space is not attached to an expression, so
				// that hit is skipped.
				if (found > 0 && line[found - 1] == ' ') continue;
				namePosition = found + 1;
			}
			else if (qualifier.Length > 0) namePosition = found + qualifier.Length + 1;
			else {
				// With an empty qualifier, only unqualified uses count. Hits that follow an access
				// operator are skipped.
				if (Constants.FollowsAccessOperator(line, found)) continue;
				namePosition = found;
			}
			int afterName;
			string value, op;
			if (TryGetAssignment(line, propertyName, namePosition, out value, out op)) {
				if (setterName.Length > 0) {
					bool hadSemicolon;
					// The trailing semicolon is removed before conversion and added back
					// afterwards, so it stays after the rewritten call.
					if (line.EndsWith(";", StringComparison.Ordinal)) {
						line = line.TrimEnd(';');
						value = value.TrimEnd(';');
						hadSemicolon = true;
					}
					else hadSemicolon = false;
					ConvertAssignmentToSetter(ref line, propertyName, namePosition, op, value, setterName);
					if (hadSemicolon) line = line + ";";
				}
			}
			else if (getterName.Length > 0) {
				afterName = namePosition + propertyName.Length;
				// A read is rewritten only when the name is not already followed by '('. "x.Name +
				// 1" becomes "x.getName() + 1", while "x.Name()" is kept.
				if (afterName == line.Length || Constants.GetNextNonWhitespaceChar(line, afterName) != '(') Constants.ReplaceAt(ref line, namePosition, propertyName.Length, getterName + "()");
			}
		}
	}
	/// <summary>
	/// Passes explicit getter and setter names. A side is enabled only when its name is non-empty,
	/// and end starts just after the property name.
	/// </summary>
	internal static void ReplaceProperty(ref string line, string propertyName, string setterName, string getterName, int position) {
		int end = position + propertyName.Length;
		ReplaceProperty(ref line, propertyName, position, getterName.Length > 0, setterName.Length > 0, getterName, setterName, false, ref end);
	}
	/// <summary>
	/// Builds the accessor names by prefixing the strings held in _g1739._g1769 and _g1739._g1796
	/// to the property name. end returns how far the rewritten name now reaches.
	/// </summary>
	internal static void ReplaceProperty(ref string line, string propertyName, int position, bool replaceGetter, bool replaceSetter, ref int end) {
		string getterName = _g1739._g1769 + propertyName;
		string setterName = _g1739._g1796 + propertyName;
		ReplaceProperty(ref line, propertyName, position, replaceGetter, replaceSetter, getterName, setterName, false, ref end);
	}
	/// <summary>
	/// Shared core. An assignment becomes a setter call, except that for C# or VB targets a name
	/// inside curly braces is left as is. A read becomes "getter()", and end grows by the length
	/// difference. For "Name" to "getName()", end grows by 7 - 4 + 2 = 5.
	/// </summary>
	static void ReplaceProperty(ref string line, string propertyName, int position, bool replaceGetter, bool replaceSetter, string getterName, string setterName, bool reserved, ref int end) {
		string value, op;
		if (TryGetAssignment(line, propertyName, position, out value, out op)) {
			if (replaceSetter) {
				if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CSharpCode || SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode) {
					if (Constants.CharIsWithinParenthesesType(line, position, BracketType.Curly)) return;
				}
				bool hadSemicolon;
				if (line.EndsWith(";", StringComparison.Ordinal)) {
					line = line.TrimEnd(';');
					value = value.TrimEnd(';');
					hadSemicolon = true;
				}
				else hadSemicolon = false;
				ConvertAssignmentToSetter(ref line, propertyName, position, op, value, setterName);
				if (hadSemicolon) {
					line = line + ";";
				}
			}
		}
		else if (replaceGetter) {
			// The read is skipped when the name is already called, so end is only advanced when
			// text was inserted.
			if (end == line.Length || Constants.GetNextNonWhitespaceChar(line, end) != '(') {
				Constants.ReplaceAt(ref line, position, propertyName.Length, getterName + "()");
				end += getterName.Length - propertyName.Length + "()".Length;
			}
		}
	}
	/// <summary>
	/// Rewrites "target op value" into a setter call. It cuts the line at the operator and moves
	/// any trailing "(args)" to the front of the setter's arguments. A compound operator is
	/// expanded with a read of the old value: "x.Count += 2;" becomes "x.setCount(x.Count + 2);".
	/// </summary>
	internal static void ConvertAssignmentToSetter(ref string line, string propertyName, int position, string op, string value, string setterName) {
		bool hadSemicolon = false;
		if (line.EndsWith(";", StringComparison.Ordinal)) {
			line = line.TrimEnd(';');
			value = value.TrimEnd(';');
			hadSemicolon = true;
		}
		// The operator is searched only after the name, so an operator-like character earlier in
		// the line is not matched.
		int opIndex = Constants.IndexOfVariant(line, op, position + propertyName.Length);
		line = line.Substring(0, opIndex).TrimEnd();
		string getterCall;
		getterCall = line;
		// If the name at position was already turned into a "set..." name, as ReplaceIndexer does,
		// the read form is made by changing that 's' to 'g', giving "a.getX(i)" for compound
		// operators.
		if (getterCall.Substring(position).StartsWith("set")) Constants.ReplaceAt(ref getterCall, position, 1, "g");
		getterCall = getterCall.TrimStart();
		string leadingArguments;
		// A trailing ')' marks a parameterized access. Its arguments become the leading setter
		// arguments, and the bracket pair is removed from the line.
		if (line[line.Length - 1] == ')') {
			int close = line.Length - 1;
			int open = Constants.GetPositionOpenSymbol(line, close, BracketType.Round);
			string arguments = Constants.GetChildOrParentString(line, open, close).Trim();
			if (arguments.Length > 0) leadingArguments = arguments + ", ";
			else leadingArguments = "";
			line = line.Remove(open, 1 + close - open);
		}
		else leadingArguments = "";
		string replacement;
		switch (op) {
			case "=":
				replacement = setterName + "(" + leadingArguments + value + ")";
				break;
			case "+=":
			case "-=":
			case "*=":
			case "/=":
			case "&=":
			case "|=":
			case "^=":
			// The compound operator's first character is the binary operator, so "-=" produces
			// "getter - value".
			char operatorChar = op[0];
			replacement = setterName + "(" + leadingArguments + getterCall + " " + operatorChar + " " + value + ")";
			break;
			default:
			return;
		}
		Constants.ReplaceAt(ref line, position, propertyName.Length, replacement);
		if (hadSemicolon) {
			line = line + ";";
		}
	}
	/// <summary>
	/// Detects whether the name at position is the target of =, +=, -=, *=, /=, &amp;=, |= or ^=,
	/// and returns the right-hand side as value. "==" is not an assignment.
	/// </summary>
	internal static bool TryGetAssignment(string line, string name, int position, out string value, out string op) {
		value = "";
		op = "";
		string target = Constants.CPPGetNameBeforeBinarySymbol(line, position + name.Length, false);
		// For VB targets, the assigned expression must start the line. The length of the
		// expression ending at the name steps back to its start. If "x.Name" is returned for
		// "x.Name = 1" with the name at 2, the checked prefix is empty.
		if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode) if (line.Substring(0, position - (target.Length - name.Length)).Trim().Length != 0) return false;
		// Plain '=' is tested first with "==" excluded. A compound operator never starts with '=',
		// so the order cannot confuse them.
		if (line.Substring(position + name.Length).Trim().StartsWith("=", StringComparison.Ordinal) && !line.Substring(position + name.Length).Trim().StartsWith("==", StringComparison.Ordinal)) op = "=";
		else if (line.Substring(position + name.Length).Trim().StartsWith("+=", StringComparison.Ordinal)) op = "+=";
		else if (line.Substring(position + name.Length).Trim().StartsWith("-=", StringComparison.Ordinal)) op = "-=";
		else if (line.Substring(position + name.Length).Trim().StartsWith("*=", StringComparison.Ordinal)) op = "*=";
		else if (line.Substring(position + name.Length).Trim().StartsWith("/=", StringComparison.Ordinal)) op = "/=";
		else if (line.Substring(position + name.Length).Trim().StartsWith("&=", StringComparison.Ordinal)) op = "&=";
		else if (line.Substring(position + name.Length).Trim().StartsWith("|=", StringComparison.Ordinal)) op = "|=";
		else if (line.Substring(position + name.Length).Trim().StartsWith("^=", StringComparison.Ordinal)) op = "^=";
		if (op.Length > 0) {
			int opIndex = line.IndexOf(op, position + name.Length);
			if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CSharpCode) {
				// For C# targets, a plain '=' inside curly braces still counts as an assignment,
				// but with an empty value.
				if (op == "=" && Constants.CharIsWithinParenthesesType(line, opIndex, BracketType.Curly)) value = "";
				else value = line.Substring(opIndex + op.Length).Trim();
			}
			else value = line.Substring(opIndex + op.Length).Trim();
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same operator detection for an indexer: the text after the ']' that matches the '[' at
	/// bracketPosition is tested, and value is everything after the operator. For VB targets, it
	/// returns false when the text before the bracket is exactly the target expression.
	/// </summary>
	internal static bool TryGetIndexerAssignment(string line, int bracketPosition, out string value, out string op) {
		value = "";
		op = "";
		string target = Constants.CPPGetNameBeforeBinarySymbol(line, bracketPosition, false);
		if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode) if (line.Substring(0, bracketPosition).Trim() == target) return false;
		int close = Constants.GetPositionCloseSymbol(line, bracketPosition, BracketType.Square);
		if (close > - 1) {
			if (line.Substring(close + 1).Trim().StartsWith("=", StringComparison.Ordinal) && !line.Substring(close + 1).Trim().StartsWith("==", StringComparison.Ordinal)) op = "=";
			else if (line.Substring(close + 1).Trim().StartsWith("+=", StringComparison.Ordinal)) op = "+=";
			else if (line.Substring(close + 1).Trim().StartsWith("-=", StringComparison.Ordinal)) op = "-=";
			else if (line.Substring(close + 1).Trim().StartsWith("*=", StringComparison.Ordinal)) op = "*=";
			else if (line.Substring(close + 1).Trim().StartsWith("/=", StringComparison.Ordinal)) op = "/=";
			else if (line.Substring(close + 1).Trim().StartsWith("&=", StringComparison.Ordinal)) op = "&=";
			else if (line.Substring(close + 1).Trim().StartsWith("|=", StringComparison.Ordinal)) op = "|=";
			else if (line.Substring(close + 1).Trim().StartsWith("^=", StringComparison.Ordinal)) op = "^=";
			if (op.Length > 0) {
				int opIndex = line.IndexOf(op, close + 1);
				value = line.Substring(opIndex + op.Length).Trim();
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Turns a one-argument call "f(x)" into "x.member", or "x.member()" when appendParentheses is
	/// set. Any other argument count is left alone.
	/// </summary>
	internal static void ReplaceFunctionWithMember(ref string line, string functionName, string memberName, string conversionFunction, bool appendParentheses) {
		int found = - 1;
		while ((found = Constants.IndexOfVariant(line, functionName, found + 1, true, true)) > - 1) {
			if (Constants.GetNextNonWhitespaceChar(line, found + functionName.Length) == '(') {
				int open = line.IndexOf('(', found);
				string argument = Constants.GetChildOrParentString(line, open, BracketType.Round).Trim();
				if (argument.Length > 0) {
					string[] arguments = Constants.SplitIgnoringNested(argument, ',');
					if (arguments.Length == 1) {
						int close = Constants.GetPositionCloseSymbol(line, open, BracketType.Round);
						// Without a matching ')' this hit is skipped, and the search resumes
						// further on.
						if (close == - 1) continue;
						// An argument that passes the name check is used directly, and any other
						// argument is wrapped. For example, "Len(a + b)" with Convert.ToString
						// becomes "Convert.ToString(a + b).Length".
						if (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(argument)) Constants.ReplaceAt(ref line, found, 1 + close - found, argument + "." + memberName + (appendParentheses?"()":""));
						else {
							if (conversionFunction == "System.Convert.ToString" || conversionFunction == "Convert.ToString" || conversionFunction == "String.valueOf") {
								// With a string-conversion function, a char or string literal
								// already has the member, so it is used without wrapping.
								if (Constants.StringIsConstantCharOrString(argument)) {
									Constants.ReplaceAt(ref line, found, 1 + close - found, argument + "." + memberName + (appendParentheses?"()":""));
									continue;
								}
							}
							Constants.ReplaceAt(ref line, found, 1 + close - found, conversionFunction + "(" + argument + ")." + memberName + (appendParentheses?"()":""));
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Renames every call of oldName that has exactly argCount arguments, and returns true if any
	/// call was renamed. Mentions not followed by '(' are kept.
	/// </summary>
	internal static bool ReplaceMethodName(ref string line, string oldName, string newName, int argCount) {
		bool replaced = false;
		int found = - 1;
		while ((found = Constants.IndexOfVariantFromLeftOperand(line, oldName, found + 1, false, true)) > - 1) {
			if (Constants.GetNextNonWhitespaceChar(line, found + oldName.Length) == '(') {
				int open = line.IndexOf('(', found);
				string arguments = Constants.GetChildOrParentString(line, open, BracketType.Round).Trim();
				if (arguments.Length == 0 && argCount > 0) continue;
				else if (arguments.Length > 0 && argCount == 0) continue;
				else if (arguments.Length == 0 && argCount == 0 || Constants.SplitIgnoringNested(arguments, ',').Length == argCount) {
					Constants.ReplaceAt(ref line, found, oldName.Length, newName);
					replaced = true;
				}
			}
		}
		return replaced;
	}
	/// <summary>
	/// Turns "qualifier.member" into "functionName(qualifier)". An empty qualifier that is not the
	/// AnyQualifier sentinel does nothing.
	/// </summary>
	internal static void ReplaceMemberWithFunction(ref string line, string qualifier, string memberName, string functionName, Scope kind) {
		string search;
		if (qualifier == AnyQualifier) search = "." + memberName;
		else {
			if (qualifier.Length == 0) return;
			else search = qualifier + "." + memberName;
		}
		int found = - 1;
		while ((found = Constants.IndexOfVariant(line, search, found + 1, false, true)) > - 1) {
			int dot = line.IndexOf('.', found);
			// A member followed by '(' is kept unless the target is VB.
			if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode || Constants.GetNextNonWhitespaceChar(line, dot + 1 + memberName.Length) != '(') {
				string target = Constants.CPPGetNameBeforeBinarySymbol(line, dot, false).Trim();
				if (target.Length > 0) {
					// A non-default kind or AnyQualifier accepts any target. Otherwise the
					// expression before the dot must equal the qualifier.
					if (kind != default(Scope) || qualifier == AnyQualifier || target == qualifier) {
						int start = line.LastIndexOf(target, dot);
						int end = dot + memberName.Length;
						// The replaced span runs from the target's start through the member. For
						// "s.Length + 1" with Len, start is 0 and dot is 1, so end is 7 and 8
						// characters become "Len(s)".
						Constants.ReplaceAt(ref line, start, 1 + end - start, functionName + "(" + target.Trim() + ")");
					}
				}
			}
		}
	}
	/// <summary>
	/// Turns "qualifier.member" into "qualifier.method()", keeping the target. A member followed by
	/// '(' is kept unless the target is VB, and a non-default kind skips the target check.
	/// </summary>
	internal static void ReplaceMemberWithMethod(ref string line, string qualifier, string memberName, string methodName, Scope kind) {
		int found = - 1;
		while ((found = Constants.IndexOfVariant(line, qualifier + "." + memberName, found + 1, false, true)) > - 1) {
			int dot = line.IndexOf('.', found);
			string target = Constants.CPPGetNameBeforeBinarySymbol(line, dot, false).Trim();
			if (kind != default(Scope) || target == qualifier) {
				if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode || Constants.GetNextNonWhitespaceChar(line, dot + 1 + memberName.Length) != '(') Constants.ReplaceAt(ref line, dot + 1, memberName.Length, methodName + "()");
			}
		}
	}
	/// <summary>
	/// Turns "x.m()" into "functionName(x)", and in C++ source also "x-&gt;m()". It returns whether
	/// anything was replaced. For "s.ToUpper()", found is 1 and "()" is at 9, so end is 10 and 11
	/// characters become "f(s)".
	/// </summary>
	internal static bool ReplaceMethodCallWithFunction(ref string line, string methodName, string functionName) {
		bool replaced = false;
		int found = - 1;
		while ((found = Constants.IndexOfVariant(line, "." + methodName + "()", found + 1, false, true)) > - 1) {
			string target = Constants.CPPGetNameBeforeBinarySymbol(line, found, false).Trim();
			if (target.Length > 0) {
				int start = line.LastIndexOf(target, found);
				int end = line.IndexOf("()", found) + 1;
				Constants.ReplaceAt(ref line, start, 1 + end - start, functionName + "(" + target.Trim() + ")");
				replaced = true;
			}
		}
		if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode) {
			found = - 1;
			while ((found = Constants.IndexOfVariant(line, "->" + methodName + "()", found + 1, false, true)) > - 1) {
				string target = Constants.CPPGetNameBeforeBinarySymbol(line, found, false).Trim();
				if (target.Length > 0) {
					int start = line.LastIndexOf(target, found);
					int end = line.IndexOf("()", found) + 1;
					Constants.ReplaceAt(ref line, start, 1 + end - start, functionName + "(" + target.Trim() + ")");
					replaced = true;
				}
			}
		}
		return replaced;
	}
	/// <summary>
	/// Turns "old()" into "new", dropping the empty parentheses. Calls with arguments are kept.
	/// </summary>
	internal static bool ReplaceParameterlessCall(ref string line, string oldName, string newName) {
		bool replaced = false;
		int found = - 1;
		while ((found = Constants.IndexOfVariantFromLeftOperand(line, oldName, found + 1, false, true)) > - 1) {
			if (Constants.GetNextNonWhitespaceChar(line, found + oldName.Length) == '(') {
				int open = line.IndexOf('(', found);
				string arguments = Constants.GetChildOrParentString(line, open, BracketType.Round).Trim();
				if (arguments.Length == 0) {
					int close = Constants.GetPositionCloseSymbol(line, open, BracketType.Round);
					if (close > - 1) {
						// The ')' is removed before the '(' so that open still points at the right
						// character.
						line = line.Remove(close, 1);
						line = line.Remove(open, 1);
					}
					Constants.ReplaceAt(ref line, found, oldName.Length, newName);
					replaced = true;
				}
			}
		}
		return replaced;
	}
	/// <summary>
	/// At position, "target.methodName(i)" with one argument becomes "target[i]", or "target(i)" in
	/// VB. It returns true whenever the prefix matched, even if the argument count stopped the
	/// edit.
	/// </summary>
	internal static bool ReplaceGetterWithIndexer(ref string line, string target, int position, string methodName) {
		if (line.Substring(position).StartsWith(target + "." + methodName + "(", StringComparison.Ordinal)) {
			int open = line.IndexOf('(', position + target.Length + 1 + methodName.Length);
			int close = Constants.GetPositionCloseSymbol(line, open, BracketType.Round);
			if (close > - 1) {
				string argument = Constants.GetChildOrParentString(line, open, close).Trim();
				if (argument.Length > 0) {
					string[] arguments = Constants.SplitIgnoringNested(argument, ',');
					if (arguments.Length == 1) {
						if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode) Constants.ReplaceAt(ref line, position, 1 + close - position, target + "(" + arguments[0].Trim() + ")");
						else Constants.ReplaceAt(ref line, position, 1 + close - position, target + "[" + arguments[0].Trim() + "]");
					}
				}
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Turns a setter call statement "target.methodName(v)" into "target.propertyName = v". The
	/// call must start the line and have one argument. Its ')' must end the line in VB, or be
	/// followed by one last character (such as ';') in other languages.
	/// </summary>
	internal static bool ReplaceSetterWithAssignment(ref string line, string target, string methodName, string propertyName) {
		int found = Constants.IndexOfVariant(line, target + "." + methodName + "(", 0, false, true);
		bool qualified;
		// An empty target with no ".methodName(" match falls back to an unqualified call at the
		// line start, which produces "propertyName = v".
		if (found == - 1 && target.Length == 0) {
			if (!line.TrimStart().StartsWith(methodName + "(", StringComparison.Ordinal)) return false;
			found = Constants.IndexOfVariant(line, methodName + "(", 0, false, true);
			qualified = false;
		}
		else {
			if (target.Length > 0) {
				if (!line.TrimStart().StartsWith(target + "." + methodName + "(", StringComparison.Ordinal)) return false;
			}
			else {
				// With an empty target, the hit is ".methodName(", so the expression before the
				// dot must begin the line.
				string actualTarget = Constants.CPPGetNameBeforeBinarySymbol(line, found, false);
				if (actualTarget.Length > 0) {
					if (!line.TrimStart().StartsWith(actualTarget + "." + methodName + "(", StringComparison.Ordinal)) return false;
				}
			}
			qualified = true;
		}
		if (found > - 1) {
			int open;
			if (qualified) open = line.IndexOf('(', found + target.Length + 1 + methodName.Length);
			else open = line.IndexOf('(', found + methodName.Length);
			int close = Constants.GetPositionCloseSymbol(line, open, BracketType.Round);
			if (close > - 1) {
				string argument = Constants.GetChildOrParentString(line, open, close).Trim();
				if (argument.Length > 0) {
					string[] arguments = Constants.SplitIgnoringNested(argument, ',');
					if (arguments.Length == 1) {
						bool endsStatement;
						// endsStatement checks that nothing but the statement terminator follows
						// the call, so a call inside a larger expression is kept.
						if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && close == line.Length - 1) endsStatement = true;
						else if (close == line.Length - 2) endsStatement = true;
						else endsStatement = false;
						if (endsStatement) {
							if (qualified) Constants.ReplaceAt(ref line, found, 1 + close - found, target + "." + propertyName + " = " + argument);
							else Constants.ReplaceAt(ref line, found, 1 + close - found, propertyName + " = " + argument);
						}
					}
				}
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Turns "target.methodName(k, v)" at the end of a statement into "target[k] = v", or
	/// "target(k) = v" in VB. Exactly two arguments are required. Unlike
	/// ReplaceSetterWithAssignment, the call need not start the line, and the result is true
	/// whenever the call text was found.
	/// </summary>
	internal static bool ReplaceSetterWithIndexer(ref string line, string target, string methodName) {
		int found = Constants.IndexOfVariant(line, target + "." + methodName + "(", 0, false, true);
		if (found > - 1) {
			int open = line.IndexOf('(', found + target.Length + 1 + methodName.Length);
			int close = Constants.GetPositionCloseSymbol(line, open, BracketType.Round);
			if (close > - 1) {
				string argument = Constants.GetChildOrParentString(line, open, close).Trim();
				if (argument.Length > 0) {
					string[] arguments = Constants.SplitIgnoringNested(argument, ',');
					if (arguments.Length == 2) {
						bool endsStatement;
						if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && close == line.Length - 1) endsStatement = true;
						else if (close == line.Length - 2) endsStatement = true;
						else endsStatement = false;
						if (endsStatement) {
							if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode) Constants.ReplaceAt(ref line, found, 1 + close - found, target + "(" + arguments[0].Trim() + ") = " + arguments[1].Trim());
							else Constants.ReplaceAt(ref line, found, 1 + close - found, target + "[" + arguments[0].Trim() + "] = " + arguments[1].Trim());
						}
					}
				}
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Unwraps "f(args)" into just "args" when the argument count matches. For example, "f(x) + 1"
	/// becomes "x + 1".
	/// </summary>
	internal static void ReplaceFunctionWithArgument(ref string line, string functionName, int argCount, bool wholeWord) {
		int found = - 1;
		while ((found = Constants.IndexOfVariantFromLeftOperand(line, functionName + "(", found + 1, false, wholeWord)) > - 1) {
			int open = line.IndexOf('(', found);
			int close = Constants.GetPositionCloseSymbol(line, open, BracketType.Round);
			if (close > - 1) {
				string arguments = Constants.GetChildOrParentString(line, open, close).Trim();
				if (arguments.Length == 0 && argCount == 0 || Constants.SplitIgnoringNested(arguments, ',').Length == argCount) Constants.ReplaceAt(ref line, found, 1 + close - found, arguments);
			}
		}
	}
	/// <summary>
	/// Replaces a cast call "functionName(x)" with "(typeName)x", or in C++ source with
	/// "safe_cast&lt;typeName&gt;(x)". Scanning runs right to left, so edits never shift hits that
	/// are still to be visited.
	/// </summary>
	internal static void ReplaceCastFunction(ref string line, string functionName, string typeName) {
		int found = line.Length;
		while (found > 0 && (found = Constants.LastIndexOfVariant(line, functionName + "(", found - 1)) > - 1) {
			int open = line.IndexOf('(', found);
			int close = Constants.GetPositionCloseSymbol(line, open, BracketType.Round);
			// A cast followed by '.' is wrapped whole in parentheses first. "F(x).M()" becomes
			// "(F(x)).M()", and found++ moves to the function name, giving "((T)(x)).M()".
			if (close > - 1 && line.Length > close + 1 && line[close + 1] == '.') {
				line = line.Insert(close, ")");
				line = line.Insert(found, "(");
				found++;
			}
			else if (close > - 1 && SettingsLanguagesAndKeywords.Language != CodeLanguage.CPlusCode) {
				string argument = Constants.GetChildOrParentString(line, open, close).Trim();
				// Outside C++, the argument's own parentheses are removed unless it passes the
				// conditional check.
				if (!Constants.CodeIsValidConditional(argument)) {
					line = line.Remove(close, 1);
					line = line.Remove(open, 1);
				}
			}
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode) Constants.ReplaceAt(ref line, found, functionName.Length, "safe_cast<" + typeName + ">");
			else Constants.ReplaceAt(ref line, found, functionName.Length, "(" + typeName + ")");
		}
	}
	/// <summary>
	/// Turns "left op right" into "(functionName(left, right))", adding extraArgument as a third
	/// argument when it is non-empty. A hit is skipped when the word before the operator equals
	/// excludedKeyword. For example, if the operands found around "^" are "x " and " y", "x ^ y"
	/// becomes "(Math.Pow(x, y))".
	/// </summary>
	internal static void ReplaceOperatorWithFunction(ref string line, string op, string functionName, string extraArgument, bool ignoreCase, string excludedKeyword) {
		int found = - 1;
		while (line.Length > found + 1 && (found = Constants.IndexOfVariant(line, op, found + 1, ignoreCase, false)) > - 1) {
			if (excludedKeyword.Length <= 0 || !Constants.StringEqualIgnoringCase(Constants.GetVariableNameAtEnd(line.Substring(0, found)), excludedKeyword)) {
				string left = Constants.CPPGetNameBeforeBinarySymbol(line, found, false);
				if (left.Trim().Length != 0) {
					// The right operand is read from the operator's last character.
					string right = Constants.CPPGetNameAfterBinarySymbol(line, found + op.Length - 1, false, false);
					if (right.Trim().Length != 0) {
						if (extraArgument.Length > 0) Constants.ReplaceVariant(ref line, left + op + right, "(" + functionName + "(" + left.Trim() + ", " + right.Trim() + ", " + extraArgument + "))", false);
						else Constants.ReplaceVariant(ref line, left + op + right, "(" + functionName + "(" + left.Trim() + ", " + right.Trim() + "))", false);
					}
				}
			}
		}
	}
	/// <summary>
	/// Turns "functionName(args)" with argCount arguments into the text held in _g1739._g1817, a
	/// space, then "typeName(args)" in parentheses followed by ".member".
	/// </summary>
	internal static void ReplaceFunctionWithObjectMember(ref string line, string functionName, string memberName, string typeName, int argCount) {
		int found = - 1;
		while ((found = Constants.IndexOfVariantFromLeftOperand(line, functionName + "(", found + 1, false, true)) > - 1) {
			int open = line.IndexOf('(', found);
			int close = Constants.GetPositionCloseSymbol(line, open, BracketType.Round);
			if (close != - 1) {
				string arguments = Constants.GetChildOrParentString(line, open, close).Trim();
				if (arguments.Length == 0) {
					if (argCount > 0) continue;
				}
				else {
					string[] argumentList = Constants.SplitIgnoringNested(arguments, ',');
					if (argumentList.Length != argCount) continue;
				}
				Constants.ReplaceAt(ref line, found, 1 + close - found, "(" + _g1739._g1817 + " " + typeName + "(" + arguments + "))." + memberName);
			}
		}
	}
	/// <summary>
	/// Turns "new typeName(args).member" or "(new typeName(args)).member" into "functionName(args)"
	/// when argCount matches. In the bracketed form, the span starts at the outer '('.
	/// </summary>
	internal static void ReplaceNewObjectMember(ref string line, string memberName, string functionName, string typeName, int argCount) {
		int found = - 1;
		while ((found = Constants.IndexOfVariantFromLeftOperand(line, "new " + typeName + "(", found + 1, false, false)) > - 1) {
			int open = line.IndexOf('(', found);
			int close = Constants.GetPositionCloseSymbol(line, open, BracketType.Round);
			if (close != - 1 && close + 1 < line.Length) {
				int start, outerOpen;
				if (line.Substring(close + 1).StartsWith("." + memberName, StringComparison.Ordinal)) start = found;
				else {
					if (!line.Substring(close + 1).StartsWith(")." + memberName, StringComparison.Ordinal) || Constants.GetPreviousNonWhitespaceChar(line, found - 1) != '(') continue;
					outerOpen = line.LastIndexOf('(', found);
					start = outerOpen;
				}
				// The end is the first occurrence of memberName after the constructor's ')', which
				// the checks above placed right after the dot.
				int end = line.IndexOf(memberName, close, StringComparison.Ordinal) + memberName.Length;
				string arguments = Constants.GetChildOrParentString(line, open, BracketType.Round).Trim();
				if (arguments.Length == 0) {
					if (argCount > 0) continue;
				}
				else {
					string[] argumentList;
					argumentList = Constants.SplitIgnoringNested(arguments, ',');
					if (argumentList.Length != argCount) continue;
				}
				Constants.ReplaceAt(ref line, start, end - start, functionName + "(" + arguments + ")");
			}
		}
	}
	/// <summary>
	/// Renames both the constructed type and the member in "new T(args).m" or "(new T(args)).m"
	/// when argCount matches. The member is renamed first because it lies after the type, so a type
	/// name of another length does not shift memberPosition.
	/// </summary>
	internal static void ReplaceNewObjectMethod(ref string line, string typeName, string memberName, string newTypeName, string newMemberName, int argCount) {
		int found = - 1;
		while ((found = Constants.IndexOfVariantFromLeftOperand(line, "new " + typeName + "(", found + 1, false, false)) > - 1) {
			int open = line.IndexOf('(', found);
			int close = Constants.GetPositionCloseSymbol(line, open, BracketType.Round);
			if (close != - 1 && close + 1 < line.Length) {
				string arguments = Constants.GetChildOrParentString(line, open, close).Trim();
				if (arguments.Length == 0) {
					if (argCount > 0) continue;
				}
				else {
					string[] argumentList = Constants.SplitIgnoringNested(arguments, ',');
					if (argumentList.Length != argCount) continue;
				}
				int memberPosition;
				if (line.Substring(close + 1).StartsWith("." + memberName, StringComparison.Ordinal)) memberPosition = close + 2;
				else {
					if (!line.Substring(close + 1).StartsWith(")." + memberName, StringComparison.Ordinal)) continue;
					memberPosition = close + 3;
				}
				Constants.ReplaceAt(ref line, memberPosition, memberName.Length, newMemberName);
				// The text from found to '(' is replaced by the string held in _g1739._g1817, a
				// space and newTypeName.
				Constants.ReplaceAt(ref line, found, open - found, _g1739._g1817 + " " + newTypeName);
			}
		}
	}
}
