/// <summary>
/// Holds one replacement rule and rewrites source text with it: which member is matched (name,
/// instance or static, method or field, argument count) and what it becomes (new name, new class,
/// new kind, which argument turns into the instance, an argument template). ManageMember and
/// MakeReplacement handle references reached through the class name and act only for static rules.
/// ManageMemberIfEnvironment handles an access written right after an instance expression and acts
/// only for instance rules. Both build argument lists through CreateNewArguments, and each new
/// member name ends with DorbevoMemberReplacementManager.NameManglePostfix.
/// </summary>
internal class DorbevoMemberReplacement
{
	internal string ClassMemberName;
	internal bool IsInstance;
	internal bool IsMethod;
	internal int NumberOfArguments;
	/// <summary>
	/// Created in the constructor only for method rules and passed to FindMethodReference; null for
	/// field rules. Copy builds a fresh one.
	/// </summary>
	internal CommentState DorbevoStringTraverser;
	internal string NewClassMemberName;
	internal bool NewIsInstance;
	internal bool NewIsMethod;
	internal string NewClassName;
	/// <summary>
	/// One-based position of the original argument that becomes the instance when a static method
	/// turns into an instance member; values below 1 make MakeReplacement leave the call unchanged.
	/// </summary>
	internal int NewInstanceArgumentNumber;
	internal bool NewAddDorbevoMethods;
	/// <summary>
	/// Comma-separated template: "A" plus a number picks an original argument by one-based
	/// position, "instance" inserts the instance text, anything else is copied as written.
	/// </summary>
	internal string NewArguments;
	internal DorbevoMemberReplacement(string CurrentClassMemberName, bool CurrentIsInstance, bool CurrentIsMethod, int CurrentNumberOfArguments, string NewClassMemberName, bool NewIsInstance, bool NewIsMethod, string NewClassName, int NewInstanceArgumentNumber, bool NewAddDorbevoMethods, string NewArguments)
	{
		this.ClassMemberName = CurrentClassMemberName;
		this.IsInstance = CurrentIsInstance;
		this.IsMethod = CurrentIsMethod;
		this.NumberOfArguments = CurrentNumberOfArguments;
		this.NewClassMemberName = NewClassMemberName;
		this.NewIsInstance = NewIsInstance;
		this.NewIsMethod = NewIsMethod;
		this.NewClassName = NewClassName;
		this.NewInstanceArgumentNumber = NewInstanceArgumentNumber;
		this.NewAddDorbevoMethods = NewAddDorbevoMethods;
		this.NewArguments = NewArguments;
		if (IsMethod)
		{
			// Uses NumberOfArguments both as a flag (more than zero) and as two counts.
			DorbevoStringTraverser = new CommentState(true, false, false, NumberOfArguments > 0, NumberOfArguments, NumberOfArguments);
		}
		else
		{
			DorbevoStringTraverser = null;
		}
	}
	internal DorbevoMemberReplacement Copy
	{
		get
		{
			// Each read builds a new object, so a copy never shares its CommentState with the
			// original.
			return new DorbevoMemberReplacement(ClassMemberName, IsInstance, IsMethod, NumberOfArguments, NewClassMemberName, NewIsInstance, NewIsMethod, NewClassName, NewInstanceArgumentNumber, NewAddDorbevoMethods, NewArguments);
		}
	}
	internal void ManageMember(ref string TheString, string ClassName)
	{
		int StartIndex = -1;
		int StartOfMember, EndOfMember;
		string strQualifier;
		string strMatch;
		int OriginalStartOfMember;
		if (IsMethod)
		{
			// Loops until the finder returns -1, each search starting from the last position
			// found; the class name restricts matches to references through that class.
			while ((StartIndex = MemberReferenceFinder.FindMethodReference(TheString, ClassMemberName, Scope.Global, StartIndex, true, ClassName, false, "", false, out strQualifier, JavaConverter.NspaceObjects.SpceMember, out StartOfMember, out EndOfMember, DorbevoStringTraverser, false, false, CodeOrigin.SystemAssemblyCode)) > -1)
			{
				strMatch = TheString.Substring(StartOfMember, EndOfMember - StartOfMember);
				OriginalStartOfMember = StartOfMember;
				MakeReplacement(ref TheString, strMatch, ref StartOfMember, ref EndOfMember);
				// Moves the search position by however far the start of the match shifted during
				// the replacement.
				StartIndex += StartOfMember - OriginalStartOfMember;
			}
		}
		else
		{
			while ((StartIndex = MemberReferenceFinder.FindFieldReference(TheString, ClassMemberName, Scope.Global, StartIndex, true, ClassName, false, "", out strQualifier, JavaConverter.NspaceObjects.SpceMember, out StartOfMember, out EndOfMember, false, false, CodeOrigin.SystemAssemblyCode)) > -1)
			{
				strMatch = TheString.Substring(StartOfMember, EndOfMember - StartOfMember);
				OriginalStartOfMember = StartOfMember;
				MakeReplacement(ref TheString, strMatch, ref StartOfMember, ref EndOfMember);
				StartIndex += StartOfMember - OriginalStartOfMember;
			}
		}
	}
	internal void MakeReplacement(ref string TheString, string MatchedText, ref int StartIndex, ref int EndIndex)
	{
		// Instance rules are applied by ManageMemberIfEnvironment instead.
		if (IsInstance)
		{
			return;
		}
		// A method reference is rewritten only when the match includes its closing parenthesis.
		if (IsMethod && !MatchedText.EndsWith(")", System.StringComparison.Ordinal))
		{
			return;
		}
		if (NewAddDorbevoMethods)
		{
			WarningHelper.AddStatementQuote();
		}
		string MemberOperator = ".";
		string strReplacement;
		int OpeningParens;
		// Static method to instance member. Example: "Util.Len(s)" with instance argument 1 and
		// new field "Length" becomes "s.Length" plus the postfix; calls with no arguments, or
		// fewer than the instance position, stay unchanged.
		if (NewIsInstance)
		{
			if (IsMethod)
			{
				if (NewInstanceArgumentNumber < 1)
				{
					return;
				}
				OpeningParens = Constants.GetPositionOpenSymbol(TheString, EndIndex - 1, BracketType.Round);
				if (OpeningParens == -1)
				{
					return;
				}
				string strCurrentArguments = Constants.GetChildOrParentString(TheString, OpeningParens, BracketType.Round).Trim();
				if (strCurrentArguments.Length > 0)
				{
					string[] arrArguments = Constants.SplitIgnoringNested(strCurrentArguments, ',');
					if (arrArguments.Length < NewInstanceArgumentNumber)
					{
						return;
					}
					string strInstance = arrArguments[NewInstanceArgumentNumber - 1].Trim();
					if (NewIsMethod)
					{
						string strNewArguments = CreateNewArguments(TheString, OpeningParens, "");
						strReplacement = strInstance + MemberOperator + NewClassMemberName + DorbevoMemberReplacementManager.NameManglePostfix + strNewArguments;
					}
					else
					{
						strReplacement = strInstance + MemberOperator + NewClassMemberName + DorbevoMemberReplacementManager.NameManglePostfix;
					}
					Constants.ReplaceAt(ref TheString, StartIndex, EndIndex - StartIndex, strReplacement);
					EndIndex = StartIndex + MatchedText.Length;
					return;
				}
			}
		}
		else
		{
			if (IsMethod)
			{
				if (NewIsMethod)
				{
					OpeningParens = Constants.GetPositionOpenSymbol(TheString, EndIndex - 1, BracketType.Round);
					if (OpeningParens == -1)
					{
						return;
					}
					string strNewArguments = CreateNewArguments(TheString, OpeningParens, "");
					strReplacement = NewClassName + MemberOperator + NewClassMemberName + DorbevoMemberReplacementManager.NameManglePostfix + strNewArguments;
				}
				else
				{
					strReplacement = NewClassName + MemberOperator + NewClassMemberName + DorbevoMemberReplacementManager.NameManglePostfix;
				}
			}
			else if (NewIsMethod)
			{
				// Field to method: the template goes in parentheses as written, since there are no
				// original arguments for "A" tokens to pick.
				string strNewArguments = "(" + NewArguments + ")";
				strReplacement = NewClassName + MemberOperator + NewClassMemberName + DorbevoMemberReplacementManager.NameManglePostfix + strNewArguments;
			}
			else
			{
				strReplacement = NewClassName + MemberOperator + NewClassMemberName + DorbevoMemberReplacementManager.NameManglePostfix;
			}
			// Replaces the whole matched span, parentheses included. Example: static field
			// "Old.Count" with new class "New" and name "Size" becomes
			// "New.SizeDorbevoNameManglePostfix".
			Constants.ReplaceAt(ref TheString, StartIndex, EndIndex - StartIndex, strReplacement);
			EndIndex = StartIndex + strReplacement.Length;
		}
	}
	/// <summary>
	/// StartIndex marks the start of the instance expression and EndIndex the position just after
	/// it, where the '.' must be. Returns true only when the text was rewritten.
	/// </summary>
	internal bool ManageMemberIfEnvironment(ref string TheString, string InstanceText, ref int StartIndex, ref int EndIndex)
	{
		if (!IsInstance)
		{
			return false;
		}
		if (EndIndex >= TheString.Length)
		{
			return false;
		}
		string MemberOperator = ".";
		int ArgumentsStart = -1;
		if (IsMethod)
		{
			// Generic call ".Name<T>(": the arguments start at the first '(' after the matching
			// '>', which may follow whitespace.
			if (TheString.Substring(EndIndex).StartsWith("." + ClassMemberName + "<"))
			{
				int wherefirstparens = TheString.IndexOf('<', EndIndex);
				int lastparens = Constants.GetIndexCloseAngleBracket(TheString, wherefirstparens);
				if (lastparens == -1)
				{
					return false;
				}
				if (((lastparens + 1) >= TheString.Length) || (Constants.GetNextNonWhitespaceChar(TheString, lastparens + 1) != '('))
				{
					return false;
				}
				ArgumentsStart = TheString.IndexOf('(', lastparens + 1);
			}
			else if (!TheString.Substring(EndIndex).StartsWith("." + ClassMemberName + "("))
			{
				return false;
			}
			if (ArgumentsStart == -1)
			{
				// Non-generic call: the '(' comes right after the '.' and the name.
				ArgumentsStart = EndIndex + 1 + ClassMemberName.Length;
			}
			string strNumArgs = Constants.GetChildOrParentString(TheString, ArgumentsStart, BracketType.Round).Trim();
			// Argument count must equal NumberOfArguments; empty parentheses match only a rule
			// with zero arguments, and "(a, f(b, c))" counts as two.
			if (strNumArgs.Length == 0)
			{
				if (NumberOfArguments > 0)
				{
					return false;
				}
			}
			else
			{
				string[] arrArguments = Constants.SplitIgnoringNested(strNumArgs, ',');
				if (arrArguments.Length != NumberOfArguments)
				{
					return false;
				}
			}
		}
		else if (!Constants.StringStartsWithIgnoringCase(TheString.Substring(EndIndex), "." + ClassMemberName, false, true) || TheString.Substring(EndIndex).StartsWith("." + ClassMemberName + "(") || TheString.Substring(EndIndex).StartsWith("." + ClassMemberName + "<"))
		{
			return false;
		}
		if (NewAddDorbevoMethods)
		{
			WarningHelper.AddStatementQuote();
		}
		// Arguments are edited before the name because they lie after it, so the name replacement
		// doesn't move ArgumentsStart.
		if (NewIsInstance)
		{
			if (IsMethod)
			{
				if (NewIsMethod)
				{
					ReplaceArguments(ref TheString, ArgumentsStart, InstanceText);
				}
				else
				{
					RemoveArgument(ref TheString, ArgumentsStart);
				}
			}
			else if (NewIsMethod)
			{
				// Inserted before renaming because the position uses the old name's length.
				int InsertPosition = EndIndex + ".".Length + ClassMemberName.Length;
				if (InsertPosition == TheString.Length)
				{
					TheString = TheString + "(" + NewArguments + ")";
				}
				else
				{
					TheString = TheString.Insert(InsertPosition, "(" + NewArguments + ")");
				}
			}
			string strClassMemberReplacement = NewClassMemberName + DorbevoMemberReplacementManager.NameManglePostfix;
			// EndIndex + 1 skips the '.', so the instance expression stays in front of the new
			// name.
			Constants.ReplaceAt(ref TheString, EndIndex + 1, ClassMemberName.Length, strClassMemberReplacement);
		}
		else
		{
			if (IsMethod)
			{
				if (NewIsMethod)
				{
					ReplaceArguments(ref TheString, ArgumentsStart, InstanceText);
				}
				else
				{
					RemoveArgument(ref TheString, ArgumentsStart);
				}
				string strClassMemberReplacement = NewClassName + MemberOperator + NewClassMemberName + DorbevoMemberReplacementManager.NameManglePostfix;
				// Replaces instance and member up to the rewritten arguments. Example:
				// "obj.Foo(1)" with class "Bar", name "Baz" and template "instance, A1" gives
				// "Bar.BazDorbevoNameManglePostfix(obj, 1)".
				Constants.ReplaceAt(ref TheString, StartIndex, ArgumentsStart - StartIndex, strClassMemberReplacement);
			}
			else
			{
				string strClassMemberReplacement = NewClassName + MemberOperator + NewClassMemberName + DorbevoMemberReplacementManager.NameManglePostfix;
				int EndOfMember = EndIndex + ".".Length + ClassMemberName.Length;
				if (NewIsMethod)
				{
					if (EndOfMember == TheString.Length)
					{
						TheString = TheString + "(" + NewArguments + ")";
					}
					else
					{
						TheString = TheString.Insert(EndOfMember, "(" + NewArguments + ")");
					}
				}
				Constants.ReplaceAt(ref TheString, StartIndex, EndOfMember - StartIndex, strClassMemberReplacement);
			}
			// EndIndex now points just after the new class name.
			EndIndex = StartIndex + NewClassName.Length;
		}
		return true;
	}
	private void RemoveArgument(ref string TheString, int StartIndex)
	{
		int EndOfMethodCall = Constants.GetPositionCloseSymbol(TheString, StartIndex, BracketType.Round);
		if (EndOfMethodCall > -1)
		{
			// Deletes from '(' through its matching ')'; if no match is found the text is left
			// unchanged.
			TheString = TheString.Remove(StartIndex, 1 + EndOfMethodCall - StartIndex);
		}
	}
	private void ReplaceArguments(ref string TheString, int StartIndex, string InstanceText)
	{
		int EndOfMethodCall = Constants.GetPositionCloseSymbol(TheString, StartIndex, BracketType.Round);
		if (EndOfMethodCall > -1)
		{
			string strReplace = CreateNewArguments(TheString, StartIndex, InstanceText);
			Constants.ReplaceAt(ref TheString, StartIndex, 1 + EndOfMethodCall - StartIndex, strReplace);
		}
	}
	private string CreateNewArguments(string TheString, int StartIndex, string InstanceText)
	{
		// With no parenthesis position the template is returned bare, without parentheses.
		if (StartIndex == -1)
		{
			return NewArguments;
		}
		string sb = "(";
		// An empty template yields "()", dropping all original arguments.
		if (NewArguments.Length > 0)
		{
			string strCurrentArguments = Constants.GetChildOrParentString(TheString, StartIndex, BracketType.Round).Trim();
			string[] arrArguments;
			if (strCurrentArguments.Length > 0)
			{
				arrArguments = Constants.SplitIgnoringNested(strCurrentArguments, ',');
			}
			else
			{
				arrArguments = null;
			}
			// Example: original "(x, y)", template "A2, instance, 0" and instance text "obj" give
			// "(y, obj, 0)".
			string[] arrPostArguments = Constants.SplitIgnoringNested(NewArguments, ',');
			for (int I = 0; I < arrPostArguments.Length; ++I)
			{
				if (I > 0)
				{
					sb += ", ";
				}
				arrPostArguments[I] = arrPostArguments[I].Trim();
				// The 'A' is matched in either case; a position outside the original arguments
				// leaves that slot empty after its comma.
				if (arrPostArguments[I].ToUpper().StartsWith("A") && JavaConverter.ConvertLiteral.IsInt(arrPostArguments[I].Substring(1)))
				{
					int Temp0 = JavaConverter.ConvertLiteral.ToInt(arrPostArguments[I].Substring(1)) - 1;
					if (arrArguments != null && Temp0 >= 0 && Temp0 < arrArguments.Length)
					{
						sb += arrArguments[Temp0].Trim();
					}
				}
				else if (arrPostArguments[I] == DorbevoMemberReplacementManager.InstanceKeyword)
				{
					sb += InstanceText;
				}
				else
				{
					sb += arrPostArguments[I];
				}
			}
		}
		return sb + ")";
	}
}
