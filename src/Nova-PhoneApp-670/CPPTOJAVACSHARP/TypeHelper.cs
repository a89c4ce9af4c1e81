using System;

// Used by LineAnalysis.IsArrayVariable (ClassHeaderConverter.cs) on the initializer of a pointer declaration
static class TypeHelper
{
	// True if the initializer creates an array: a C++/CLI managed array (gcnew array<T>(n)) or a C allocation
	// (malloc, calloc or realloc, possibly cast), which the conversion turns into an array allocation
	internal static bool IsArrayType(string initializer)
	{
		string expression = initializer.Trim();
		if (expression.StartsWith("(", StringComparison.Ordinal))
		{
			int closeParen = Constants.GetPositionCloseSymbol(expression, 0, BracketType.Round);
			if (closeParen > -1)
			{
				expression = expression.Substring(closeParen + 1).TrimStart();
			}
		}

		string firstName = Constants.GetNamespaceAtStart(expression);
		if (firstName == "gcnew")
		{
			firstName = Constants.GetNamespaceAtStart(expression.Substring("gcnew".Length));
		}

		switch (firstName)
		{
			case "array":
			case "cli::array":
			case "malloc":
			case "calloc":
			case "realloc":
				return true;
		}
		return false;
	}
}
