// Evaluates a preprocessor condition that has been reduced to 0, 1, !, &&, ||, & , | and parentheses
// (DorbevoPointerCleanupUtility.EvaluateCondition replaces each 'defined' test by 1 or 0 first)
static class BooleanExpression
{
	internal static bool Evaluate(string condition)
	{
		string expression = condition.Replace(" ", "");
		int position = 0;
		return ParseOr(expression, ref position);
	}

	/// <summary>
	/// || binds loosest, so "1||0&amp;&amp;0" is read as 1 || (0&amp;&amp;0) and gives true.
	/// </summary>
	private static bool ParseOr(string expression, ref int position)
	{
		bool value = ParseAnd(expression, ref position);
		while (position < expression.Length && expression[position] == '|')
		{
			// A single '|' counts as the same operator as '||'; only the step past it differs.
			position += (position + 1 < expression.Length && expression[position + 1] == '|') ? 2 : 1;
			// The right side is always parsed before combining, so position moves past it even
			// when value is already true.
			bool right = ParseAnd(expression, ref position);
			value = value || right;
		}
		return value;
	}

	private static bool ParseAnd(string expression, ref int position)
	{
		bool value = ParseUnary(expression, ref position);
		while (position < expression.Length && expression[position] == '&')
		{
			position += (position + 1 < expression.Length && expression[position + 1] == '&') ? 2 : 1;
			bool right = ParseUnary(expression, ref position);
			value = value && right;
		}
		return value;
	}

	private static bool ParseUnary(string expression, ref int position)
	{
		// An operand missing at the end, as in "1&&", reads as false.
		if (position >= expression.Length)
		{
			return false;
		}

		if (expression[position] == '!')
		{
			position++;
			return !ParseUnary(expression, ref position);
		}

		if (expression[position] == '(')
		{
			position++;
			bool value = ParseOr(expression, ref position);
			// A missing ')' is accepted and the inner value still returned.
			if (position < expression.Length && expression[position] == ')')
			{
				position++;
			}
			return value;
		}

		// A digit run is true when any digit isn't '0': "00" gives false, "10" true; a non-digit
		// leaves position unchanged and gives false.
		bool nonZero = false;
		while (position < expression.Length && char.IsDigit(expression[position]))
		{
			nonZero = nonZero || expression[position] != '0';
			position++;
		}
		return nonZero;
	}
}
