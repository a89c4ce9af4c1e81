// C++ syntax that the cleanup passes (DorbevoPointerCleanupUtility) rewrite into the forms the main pass converts
static class SpecialSyntax
{
	private static readonly string[] FunctionalCastTypes = new string[] { "bool", "char", "wchar_t", "short", "int", "long", "float", "double", "signed", "unsigned" };
	private const string CastPrecedingChars = "=(,+-*/%!&|^?:[{";

	// a cast to a built-in type in function notation becomes the cast notation: int(x) -> (int)(x)
	internal static void ConvertCasts(ref string line)
	{
		if (line.IndexOf('(') == -1)
		{
			return;
		}

		foreach (string typeName in FunctionalCastTypes)
		{
			int typeIndex = -1;
			while ((typeIndex = Constants.IndexOfVariantFromLeftOperand(line, typeName, typeIndex + 1, false, true)) > -1)
			{
				int afterType = typeIndex + typeName.Length;
				if (Constants.GetNextNonWhitespaceChar(line, afterType) != '(')
				{
					continue;
				}

				char previous = Constants.GetPreviousNonWhitespaceChar(line, typeIndex - 1);
				if (CastPrecedingChars.IndexOf(previous) == -1 && Constants.GetLastWord(line.Substring(0, typeIndex)) != "return")
				{
					continue;
				}

				int openIndex = line.IndexOf('(', afterType);
				int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);
				if (closeIndex == -1)
				{
					continue;
				}

				string operand = Constants.GetChildOrParentString(line, openIndex, closeIndex).Trim();
				if (operand.Length == 0 || operand[0] == '*' || operand[0] == '&' || Constants.SplitIgnoringNested(operand, ',').Length > 1)
				{
					continue;
				}

				Constants.ReplaceAt(ref line, typeIndex, openIndex - typeIndex, "(" + typeName + ")");
			}
		}
	}

	// the operand of sizeof is put in parentheses when it has none: sizeof x -> sizeof(x)
	internal static void ConvertSizeof(ref string line)
	{
		int sizeofIndex = -1;
		while ((sizeofIndex = Constants.IndexOfVariantFromLeftOperand(line, "sizeof", sizeofIndex + 1, false, true)) > -1)
		{
			int afterKeyword = sizeofIndex + "sizeof".Length;
			if (afterKeyword >= line.Length || Constants.GetNextNonWhitespaceChar(line, afterKeyword) == '(')
			{
				continue;
			}

			string operand = Constants.CPPGetNameAfterBinarySymbol(line, afterKeyword, false, false);
			if (operand.Length == 0)
			{
				continue;
			}

			int operandIndex = Constants.IndexOfVariant(line, operand, afterKeyword, false, true);
			if (operandIndex > -1)
			{
				Constants.ReplaceAt(ref line, operandIndex, operand.Length, "(" + operand + ")");
			}
		}
	}

	// the MC++ __typeof(T), left as typeof(T) by the first pass, becomes the C++/CLI T::typeid that the main pass converts
	internal static void ConvertTypeid(ref string line)
	{
		int typeofIndex = -1;
		while ((typeofIndex = Constants.IndexOfVariantFromLeftOperand(line, "typeof", typeofIndex + 1, false, true)) > -1)
		{
			int afterKeyword = typeofIndex + "typeof".Length;
			if (Constants.GetNextNonWhitespaceChar(line, afterKeyword) != '(')
			{
				continue;
			}

			int openIndex = line.IndexOf('(', afterKeyword);
			int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);
			if (closeIndex == -1)
			{
				continue;
			}

			string typeName = Constants.GetChildOrParentString(line, openIndex, closeIndex).Trim().TrimEnd('*', '^', ' ');
			if (typeName.Length > 0)
			{
				Constants.ReplaceAt(ref line, typeofIndex, 1 + closeIndex - typeofIndex, typeName + "::typeid");
			}
		}
	}

	// there is no const in the target languages, so a const_cast only passes its operand on: const_cast<T*>(x) -> (x)
	internal static void ConvertConstCasts(ref string line)
	{
		int castIndex = -1;
		while ((castIndex = Constants.IndexOfVariantFromLeftOperand(line, "const_cast", castIndex + 1, false, true)) > -1)
		{
			int afterKeyword = castIndex + "const_cast".Length;
			if (Constants.GetNextNonWhitespaceChar(line, afterKeyword) != '<')
			{
				continue;
			}

			int angleClose = Constants.GetIndexCloseAngleBracket(line, line.IndexOf('<', afterKeyword));
			if (angleClose == -1 || Constants.GetNextNonWhitespaceChar(line, angleClose + 1) != '(')
			{
				continue;
			}

			line = line.Remove(castIndex, line.IndexOf('(', angleClose) - castIndex);
		}
	}
}
