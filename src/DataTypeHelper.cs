/*
 * Infers the data type of an expression held as source text, and converts type names between the
 * C#, VB, Java and C++ spellings listed in GetDataType and GetTypeKeyword. GetExpressionTypeName
 * and TryGetExpressionType run a fixed chain of steps. They strip one pair of outer parentheses,
 * try syntactic recognizers (boolean, string, char, integral arithmetic, number literals,
 * IntPtr.Zero), then conversion calls and casts, then new-expressions, then the left operand of an
 * arithmetic operator, and finally SymbolLookup. Returned keywords come from GetTypeKeyword, which
 * reads the global SettingsLanguagesAndKeywords.Language, and GetDataType accepts every keyword it
 * returns, so the Is... predicates can compare through DataType. Integral arithmetic is typed by
 * widening operand types in PromoteIntegralType.
 */
using System;
using System.Collections.Generic;
using JavaConverter;
using LangTrans;

/// <summary>
/// Stateless static helpers. The lists below are built once and are only read by the methods here.
/// </summary>
internal static class DataTypeHelper
    {
        /// <summary>
        /// Property suffixes that GetIntegralMemberType types as DataType.Int. They are matched
        /// after a dot, and only when the expression does not end in a call, e.g. "items.Count" or
        /// "img.Width".
        /// </summary>
        internal static readonly List<string> IntegralPropertyNames = new List<string>
        {
            "Capacity", "Count", "Length", "Index", "Width", "Height"
        };

        /// <summary>
        /// Maps method names to the integral type their call yields. GetIntegralMemberType compares
        /// each Name against the text before the call's opening parenthesis and takes the first
        /// entry that matches, so order matters wherever one name ends another. Some entries carry
        /// a class prefix such as "Integer.valueOf", and .NET and Java spellings sit side by side.
        /// </summary>
        internal static readonly List<NamedValue> IntegralFunctionTypes = new List<NamedValue>
        {
            new NamedValue("Count", DataType.Int),
            new NamedValue("ToInt16", DataType.Short),
            new NamedValue("ToInt32", DataType.Int),
            new NamedValue("ToInt64", DataType.Long),
            new NamedValue("ToUInt16", DataType.UnsignedShort),
            new NamedValue("ToUInt32", DataType.UnsignedInt),
            new NamedValue("ToUInt64", DataType.UnsignedLong),
            new NamedValue("IndexOf", DataType.Int),
            new NamedValue("IndexOfAny", DataType.Int),
            new NamedValue("LastIndexOf", DataType.Int),
            new NamedValue("LastIndexOfAny", DataType.Int),
            new NamedValue("getLength", DataType.Int),
            new NamedValue("Integer.valueOf", DataType.Int),
            new NamedValue("Short.valueOf", DataType.Short),
            new NamedValue("Long.valueOf", DataType.Long),
            new NamedValue("parseInt", DataType.Int),
            new NamedValue("parseShort", DataType.Short),
            new NamedValue("parseLong", DataType.Long),
            new NamedValue("parseUInt", DataType.UnsignedInt),
            new NamedValue("parseUShort", DataType.UnsignedShort),
            new NamedValue("parseULong", DataType.UnsignedLong),
            new NamedValue("indexOf", DataType.Int),
            new NamedValue("lastIndexOf", DataType.Int)
        };

        /// <summary>
        /// Property suffixes that IsStringMember treats as strings when the expression has no
        /// trailing call, e.g. "label.Text" or "node.Name".
        /// </summary>
        internal static readonly List<string> StringPropertyNames = new List<string>
        {
            "Name", "Text"
        };

        /// <summary>
        /// Methods that IsStringMember accepts only in the empty-argument form ".Name()", such as
        /// "s.Trim()" or "x.toString()".
        /// </summary>
        internal static readonly List<string> StringParameterlessFunctionNames = new List<string>
        {
            "Trim", "TrimEnd", "TrimStart", "ToUpper", "ToLower", "ToString",
            "trim", "toLowerCase", "toUpperCase", "toString"
        };

        /// <summary>
        /// Methods that IsStringMember accepts only with a non-empty argument list. Trim, TrimEnd
        /// and TrimStart also appear in the parameterless list, so both call forms of those are
        /// covered.
        /// </summary>
        internal static readonly List<string> StringFunctionNames = new List<string>
        {
            "Substring", "Trim", "TrimEnd", "TrimStart",
            "substring", "replace", "insert"
        };

        /// <summary>
        /// Property suffixes that IsBooleanMember treats as booleans, e.g. "button.Enabled".
        /// </summary>
        internal static readonly List<string> BooleanPropertyNames = new List<string>
        {
            "Enabled", "Visible"
        };

        /// <summary>
        /// Method suffixes that IsBooleanMember treats as booleans when they are called with at
        /// least one argument, in both .NET and Java casing.
        /// </summary>
        internal static readonly List<string> BooleanFunctionNames = new List<string>
        {
            "Contains", "Equals", "Exists", "StartsWith", "EndsWith",
            "contains", "equals", "exists", "startsWith", "endsWith"
        };

        /// <summary>
        /// Uses the full inference chain, so a variable that SymbolLookup types as char counts.
        /// Checking GetDataType of the inferred name works for every language setting because each
        /// keyword GetTypeKeyword returns for Char ("Char" or "char") maps back to DataType.Char.
        /// An expression like "c.ToString()" resolves to a string keyword first and so yields
        /// false.
        /// </summary>
        internal static bool ExpressionIsChar(string expression)
        {
            if (expression.Length == 0)
            {
                return false;
            }
            string typeName = GetExpressionTypeName(expression);
            if (typeName.Length > 0 && GetDataType(typeName) == DataType.Char)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Purely syntactic char test used by GetSimpleExpressionTypeName. It accepts a char
        /// literal, indexing through charAt or Chars, and Char/char/Character ToUpper or ToLower
        /// calls. It never consults the symbol table.
        /// </summary>
        private static bool IsCharExpression(string expression)
        {
            if (Constants.StringIsChar(expression))
            {
                return true;
            }
            // Member forms are only considered when the text contains a dot and ends with a
            // closing parenthesis, so "s.charAt(i) + 1" is not matched here.
            if (expression.IndexOf('.') > -1 && expression[expression.Length - 1] == ')')
            {
                // properties of chars:
                int openIndex = Constants.GetPositionOpenSymbol(expression, expression.Length - 1, BracketType.Round);
                if (openIndex > -1)
                {
                    // Either the Language or the TargetLanguage setting being Java enables the
                    // ".charAt" suffix, e.g. "s.charAt(i)" returns true.
                    if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.JavaCode || SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                    {
                        if (expression.Substring(0, openIndex).EndsWith(".charAt"))
                        {
                            return true;
                        }
                    }

                    // Likewise, VB in either setting enables the ".Chars" suffix, so "s.Chars(i)"
                    // returns true.
                    if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode || SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                    {
                        if (expression.Substring(0, openIndex).EndsWith(".Chars"))
                        {
                            return true;
                        }
                    }
                }

                // functions that return characters:
                if (expression[0] == 'S')
                {
                    // Runs the text through ReplaceVariantFromLeftOperand with "System." and an
                    // empty replacement before the prefix tests below, which list only the
                    // unqualified Char, char and Character forms. The local copy changes; the
                    // caller's string does not.
                    Constants.ReplaceVariantFromLeftOperand(ref expression, "System.", "", true, true, true);
                }
                if (expression.StartsWith("Char.ToUpper(") || expression.StartsWith("Char.ToLower(") ||
                    expression.StartsWith("char.ToUpper(") || expression.StartsWith("char.ToLower(") ||
                    expression.StartsWith("Character.ToUpper(") || expression.StartsWith("Character.ToLower("))
                {
                    // The argument list opened after ToUpper or ToLower must close at the very
                    // end. For example, "char.ToLower(s).ToString()" starts with a listed prefix
                    // but is rejected because its first parenthesis closes earlier.
                    int argumentsStart = expression.IndexOf('(');
                    int argumentsEnd = Constants.GetPositionCloseSymbol(expression, argumentsStart, BracketType.Round);
                    if (argumentsEnd > -1 && argumentsEnd == expression.Length - 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes exactly one pair of parentheses that wraps the whole expression. Precondition:
        /// the expression is non-empty, because the first character is read without a check; every
        /// caller tests the length first.
        /// </summary>
        private static void RemoveOuterParentheses(ref string expression)
        {
            if (expression[0] == '(' && expression[expression.Length - 1] == ')')
            {
                // Checks that the first '(' pairs with the final ')'. "(a) + (b)" starts and ends
                // with parentheses, but its first one closes at index 2, so it is left alone. Only
                // one layer is removed, so "((x))" becomes "(x)".
                int closeIndex = Constants.GetPositionCloseSymbol(expression, 0, BracketType.Round);
                if (closeIndex == expression.Length - 1)
                {
                    expression = expression.Substring(1, expression.Length - 2).Trim();
                }
            }
        }

        /// <summary>
        /// Syntactic boolean test: a boolean literal through StringIsBoolean, or a member from the
        /// boolean lists. A plain bool variable is not recognized here; the full chain reaches it
        /// later through SymbolLookup.
        /// </summary>
        private static bool IsBooleanExpression(string expression)
        {
            if (Constants.StringIsBoolean(expression))
            {
                return true;
            }
            if (IsBooleanMember(expression))
            {
                return true;
            }
            return false;
        }

        // Checks for member functions and properties that evaluate to a boolean.
        private static bool IsBooleanMember(string expression)
        {
            if (expression.Length == 0)
            {
                return false;
            }
            // A trailing ')' selects the method check; anything else is tested as a property
            // access.
            if (expression[expression.Length - 1] == ')')
            {
                int openIndex = Constants.GetPositionOpenSymbol(expression, expression.Length - 1, BracketType.Round);
                if (openIndex > -1)
                {
                    string arguments = Constants.GetChildOrParentString(expression, openIndex, BracketType.Round).Trim();
                    // An empty argument list is never treated as boolean, so "s.Equals()" fails
                    // while "s.Equals(t)" passes. The callee must also have a dot before the name,
                    // so a bare "Contains(x)" fails.
                    if (arguments.Length > 0)
                    {
                        string callee = expression.Substring(0, openIndex).TrimEnd();
                        foreach (string functionName in BooleanFunctionNames)
                        {
                            if (callee.EndsWith("." + functionName))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            else
            {
                // The property suffix must follow a dot: "form.Visible" passes, while a lone
                // "Visible" does not.
                foreach (string propertyName in BooleanPropertyNames)
                {
                    if (expression.EndsWith("." + propertyName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Full string test. It handles concatenation recursively, then falls back on
        /// GetExpressionTypeName for single operands, so string variables known to SymbolLookup
        /// count.
        /// </summary>
        internal static bool ExpressionIsString(string expression)
        {
            if (expression.Length == 0)
            {
                return false;
            }
            // The length check above satisfies RemoveOuterParentheses' non-empty precondition, so
            // "(a + b)" is split as "a + b".
            RemoveOuterParentheses(ref expression);

            // Concatenation operators are handled.
            char[] operators = new char[] {'+', '&'};
            // '+' is tried before '&', and the first operator that splits the text decides. Every
            // operand must itself pass this same test: for "name + 1", the operand "1" is not a
            // string, so the result is false and the '&' split is never attempted.
            foreach (char op in operators)
            {
                string[] operands = Constants.SplitIgnoringNested(expression, op);
                if (operands.Length > 1)
                {
                    for (int i = 0; i < operands.Length; i++)
                    {
                        if (!ExpressionIsString(operands[i].Trim()))
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }

            // A single operand is string only if the whole inference chain resolves it to a name
            // that GetDataType maps to String, for example "string" under C# or "String"
            // elsewhere.
            string typeName = GetExpressionTypeName(expression);
            if (typeName.Length > 0 && GetDataType(typeName) == DataType.String)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Syntactic counterpart of ExpressionIsString, with no parenthesis stripping and no call
        /// into GetExpressionTypeName. GetSimpleExpressionTypeName calls this method and is itself
        /// called by GetExpressionTypeName, so routing through ExpressionIsString here would
        /// recurse without end.
        /// </summary>
        private static bool IsStringExpression(string expression)
        {
            // Concatenation operators are handled.
            char[] operators = new char[] {'+', '&'};
            // Same concatenation rule as ExpressionIsString. For "\"a\" + s.Trim()", both the
            // literal and the parameterless Trim call must pass for the whole to count as a
            // string.
            foreach (char op in operators)
            {
                string[] operands = Constants.SplitIgnoringNested(expression, op);
                if (operands.Length > 1)
                {
                    for (int i = 0; i < operands.Length; i++)
                    {
                        if (!IsStringExpression(operands[i].Trim()))
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }

            // Literal operands are decided by StringIsConstantCharOrString before any member
            // suffix is checked.
            if (Constants.StringIsConstantCharOrString(expression))
            {
                return true;
            }
            if (IsStringMember(expression))
            {
                return true;
            }
            return false;
        }

        // Checks for member functions and properties that evaluate to a string.
        private static bool IsStringMember(string expression)
        {
            if (expression.Length == 0)
            {
                return false;
            }

            // A trailing ')' means a call. Parameterless calls are checked against one list, and
            // calls with arguments against the other.
            if (expression[expression.Length - 1] == ')')
            {
                // The parameterless list is only consulted when the text ends with "()":
                // "s.ToUpper()" matches here, while "s.Substring(1)" continues to the argument
                // check below.
                if (expression.EndsWith("()"))
                {
                    foreach (string functionName in StringParameterlessFunctionNames)
                    {
                        if (expression.EndsWith("." + functionName + "()"))
                        {
                            return true;
                        }
                    }
                }

                int openIndex = Constants.GetPositionOpenSymbol(expression, expression.Length - 1, BracketType.Round);
                if (openIndex > -1)
                {
                    string arguments = Constants.GetChildOrParentString(expression, openIndex, BracketType.Round).Trim();
                    // The arguments must be non-empty, so "s.Substring()" does not match
                    // StringFunctionNames, although "s.Trim()" has already matched the
                    // parameterless list above.
                    if (arguments.Length > 0)
                    {
                        string callee = expression.Substring(0, openIndex).TrimEnd();
                        foreach (string functionName in StringFunctionNames)
                        {
                            if (callee.EndsWith("." + functionName))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            else
            {
                // Property access with no call, e.g. "item.Name" or "box.Text".
                foreach (string propertyName in StringPropertyNames)
                {
                    if (expression.EndsWith("." + propertyName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Public entry point that discards the widened type. Only whether every leaf resolves to
        /// an integral type matters to the caller.
        /// </summary>
        internal static bool ExpressionIsIntegral(string expression)
        {
            DataType resultType = DataType.None;
            DataType termType;
            return ExpressionIsIntegral(expression, ref resultType, out termType);
        }

        /// <summary>
        /// resultType is shared across the whole operator tree by ref and only ever widens.
        /// termType reports the type of the last leaf visited, which the caller feeds to
        /// PromoteIntegralType. An empty expression returns false with termType None.
        /// </summary>
        private static bool ExpressionIsIntegral(string expression, ref DataType resultType, out DataType termType)
        {
            termType = DataType.None;
            if (expression.Length == 0)
            {
                return false;
            }

            // Stripping the outer parentheses lets "(a + b)" split into operands. The non-empty
            // precondition is met by the length check above.
            RemoveOuterParentheses(ref expression);

            // Operators are tried in this order, and the first one that splits the text decides
            // the top level. For example, "a - b * c" splits on '-' into "a" and "b * c", and the
            // second operand then recurses and splits on '*'.
            char[] operators = {'-', '+', '*', '/', '&', '|'};
            foreach (char op in operators)
            {
                string[] operands = Constants.SplitIgnoringNested(expression, op);
                if (operands.Length > 1)
                {
                    for (int i = 0; i < operands.Length; i++)
                    {
                        // Each operand writes into the same resultType. Two short leaves: the
                        // first sets resultType to Short, promotion then gives Int, and the second
                        // keeps Int. Any non-integral operand fails the whole expression at once.
                        if (ExpressionIsIntegral(operands[i].Trim(), ref resultType, out termType))
                        {
                            PromoteIntegralType(termType, ref resultType);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }

            string typeName, templateArguments, arrayDimensions;
            // Leaves use the full TryGetExpressionType, so variables, casts and conversion calls
            // count, unlike GetIntegralType. A lone leaf with no operator keeps its own type, e.g.
            // a short variable leaves resultType as Short without promotion.
            if (TryGetExpressionType(expression, out typeName, out templateArguments, out arrayDimensions) && IsIntegralType(typeName, out termType))
            {
                // Only the first leaf seeds resultType; later leaves reach it only through
                // PromoteIntegralType in the caller's loop.
                if (resultType == DataType.None)
                {
                    resultType = termType;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same operator walk and promotion as ExpressionIsIntegral, but leaves are recognized only
        /// syntactically: int or long literals through ConvertLiteral, or members from
        /// IntegralFunctionTypes and IntegralPropertyNames. Outer parentheses are not stripped. It
        /// never calls GetExpressionTypeName, so GetSimpleExpressionTypeName can use it without
        /// recursing.
        /// </summary>
        private static bool GetIntegralType(string expression, ref DataType resultType, out DataType termType)
        {
            termType = DataType.None;
            char[] operators = {'-', '+', '*', '/', '&', '|'};
            foreach (char op in operators)
            {
                string[] operands = Constants.SplitIgnoringNested(expression, op);
                if (operands.Length > 1)
                {
                    for (int i = 0; i < operands.Length; i++)
                    {
                        if (GetIntegralType(operands[i].Trim(), ref resultType, out termType))
                        {
                            PromoteIntegralType(termType, ref resultType);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }

            // IsInt is checked before IsLong, so a literal accepted by both is typed Int.
            if (ConvertLiteral.IsInt(expression))
            {
                termType = DataType.Int;
                if (resultType == DataType.None)
                {
                    resultType = termType;
                }
                return true;
            }
            else if (ConvertLiteral.IsLong(expression))
            {
                termType = DataType.Long;
                if (resultType == DataType.None)
                {
                    resultType = termType;
                }
                return true;
            }

            // Known members come last. For example, "list.Count" yields Int through
            // IntegralPropertyNames.
            if (GetIntegralMemberType(expression, out termType))
            {
                if (resultType == DataType.None)
                {
                    resultType = termType;
                }
                return true;
            }
            return false;
        }

        // The largest integral type in an arithmetic expression determines the type of the result.
        private static void PromoteIntegralType(DataType termType, ref DataType resultType)
        {
            // Widening ladder: UnsignedLong never changes, Long changes only to UnsignedLong, and
            // UnsignedInt stays unless a Long or UnsignedLong term arrives. Traces: resultType Int
            // with term Long gives Long; resultType Long with term UnsignedLong gives
            // UnsignedLong; resultType UnsignedInt with term Int stays UnsignedInt.
            if (resultType != DataType.UnsignedLong)
            {
                if (termType == DataType.UnsignedLong)
                {
                    resultType = DataType.UnsignedLong;
                }
                else if (resultType != DataType.Long)
                {
                    if (termType == DataType.Long)
                    {
                        resultType = DataType.Long;
                    }
                    else if (resultType != DataType.UnsignedInt)
                    {
                        if (termType == DataType.UnsignedInt)
                        {
                            // A signed type narrower than long mixed with uint becomes Long, e.g.
                            // Int with UnsignedInt gives Long. A prior UnsignedShort, Byte or None
                            // becomes UnsignedInt instead.
                            if (resultType == DataType.SByte || resultType == DataType.Short || resultType == DataType.Int)
                            {
                                resultType = DataType.Long;
                            }
                            else
                            {
                                resultType = DataType.UnsignedInt;
                            }
                        }
                        else
                        {
                            // Any other term sets Int whenever resultType is not already
                            // UnsignedInt, Long or UnsignedLong. So short + short gives Int, and a
                            // Byte result so far also becomes Int.
                            resultType = DataType.Int;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Types a member access by name alone: a call is typed through IntegralFunctionTypes, and
        /// a dotted property through IntegralPropertyNames (always Int). When neither matches, it
        /// returns false with type None.
        /// </summary>
        private static bool GetIntegralMemberType(string expression, out DataType type)
        {
            type = DataType.None;
            if (expression.Length == 0)
            {
                return false;
            }

            if (expression[expression.Length - 1] == ')')
            {
                // A trailing ')' whose opening parenthesis cannot be found gives false without
                // trying the property list.
                int openIndex = Constants.GetPositionOpenSymbol(expression, expression.Length - 1, BracketType.Round);
                if (openIndex == -1)
                {
                    return false;
                }

                // The callee keeps its full dotted prefix, which lets prefixed entries such as
                // "Integer.valueOf" and "Short.valueOf" match.
                string callee = expression.Substring(0, openIndex);
                // The first entry that StringEndsWithIgnoringCase accepts wins, so an entry listed
                // earlier takes precedence over a later one that would also match.
                foreach (NamedValue function in IntegralFunctionTypes)
                {
                    if (Constants.StringEndsWithIgnoringCase(callee, function.Name, false, true))
                    {
                        type = function.Value;
                        return true;
                    }
                }
            }
            else if (expression.IndexOf('.') > -1)
            {
                // Requires a dot somewhere in the text: "buffer.Length" gives Int, while a bare
                // "Length" does not match.
                foreach (string propertyName in IntegralPropertyNames)
                {
                    if (Constants.StringEndsWithIgnoringCase(expression, "." + propertyName, false, true))
                    {
                        type = DataType.Int;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts anything GetIntegralMemberType types, plus any text ending in ".Value" under an
        /// ordinal comparison, whatever precedes the suffix.
        /// </summary>
        internal static bool IsIntegralMemberOrValue(string expression)
        {
            DataType type;
            if (GetIntegralMemberType(expression, out type))
            {
                return true;
            }
            if (expression.EndsWith(".Value", StringComparison.Ordinal))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Goes through GetDataType, so spellings from any supported language count, e.g.
        /// "Integer", "UInt64" or "sbyte".
        /// </summary>
        internal static bool IsIntegralType(string typeName)
        {
            return IsIntegralType(GetDataType(typeName));
        }

        /// <summary>
        /// On failure the out type is reset to None, so callers can use it as termType without
        /// further checks.
        /// </summary>
        private static bool IsIntegralType(string typeName, out DataType type)
        {
            DataType parsedType = GetDataType(typeName);
            if (IsIntegralType(parsedType))
            {
                type = parsedType;
                return true;
            }
            type = DataType.None;
            return false;

        }

        /// <summary>
        /// All eight integral kinds count, including Byte and SByte. Char, the floating types,
        /// Decimal and the pointer types do not.
        /// </summary>
        internal static bool IsIntegralType(DataType type)
        {
            switch (type)
            {
                case DataType.Int:
                case DataType.Long:
                case DataType.Short:
                case DataType.Byte:
                case DataType.SByte:
                case DataType.UnsignedInt:
                case DataType.UnsignedLong:
                case DataType.UnsignedShort:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Exact, case-sensitive match on "Nullable" or "System.Nullable" only.
        /// </summary>
        internal static bool IsNullableName(string typeName)
        {
            return typeName.Length > 0 && (typeName == "Nullable" || typeName == "System.Nullable");
        }

        internal static bool IsIntegralTypeOrNullable(string typeName, string templateArgument)
        {
            DataType type; return IsIntegralTypeOrNullable(typeName, templateArgument, out type);
        }

        /// <summary>
        /// A non-empty templateArgument is honored only when typeName is Nullable. In that case the
        /// argument text goes through ConvertEnumOrInterfaceNameFromAngleBrackets and the result is
        /// classified. For example, ("List", "&lt;int&gt;") is false at once, while ("int", "")
        /// classifies "int" directly.
        /// </summary>
        private static bool IsIntegralTypeOrNullable(string typeName, string templateArgument, out DataType type)
        {
            string effectiveTypeName;
            if (templateArgument.Length > 0)
            {
                if (IsNullableName(typeName))
                {
                    effectiveTypeName = DorbevoCommonForConvertCPlusToJava.ConvertEnumOrInterfaceNameFromAngleBrackets(templateArgument);
                }
                else
                {
                    type = DataType.None;
                    return false;
                }
            }
            else
            {
                effectiveTypeName = typeName;
            }

            return IsIntegralType(effectiveTypeName, out type);
        }

        // the "is float" method
        internal static bool IsFloatTypeOrNullable(string typeName, string templateArgument)
        {
            string effectiveTypeName;
            // Same Nullable unwrapping as IsIntegralTypeOrNullable, but true only for
            // DataType.Float: "Single" and "float" pass, while "double" does not.
            if (templateArgument.Length > 0)
            {
                if (IsNullableName(typeName))
                {
                    effectiveTypeName = DorbevoCommonForConvertCPlusToJava.ConvertEnumOrInterfaceNameFromAngleBrackets(templateArgument);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                effectiveTypeName = typeName;
            }
            return GetDataType(effectiveTypeName) == DataType.Float;
        }

        // "is bool" method
        internal static bool IsBooleanTypeOrNullable(string typeName, string templateArgument)
        {
            string effectiveTypeName;
            // Same unwrapping; true for any spelling that GetDataType maps to Boolean, e.g.
            // "bool", "boolean" or "System.Boolean".
            if (templateArgument.Length > 0)
            {
                if (IsNullableName(typeName))
                {
                    effectiveTypeName = DorbevoCommonForConvertCPlusToJava.ConvertEnumOrInterfaceNameFromAngleBrackets(templateArgument);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                effectiveTypeName = typeName;
            }
            return GetDataType(effectiveTypeName) == DataType.Boolean;
        }

        // "is char" method
        internal static bool IsCharTypeOrNullable(string typeName, string templateArgument)
        {
            string effectiveTypeName;
            // Same unwrapping; true for Char spellings, including the C++ "wchar_t".
            if (templateArgument.Length > 0)
            {
                if (IsNullableName(typeName))
                {
                    effectiveTypeName = DorbevoCommonForConvertCPlusToJava.ConvertEnumOrInterfaceNameFromAngleBrackets(templateArgument);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                effectiveTypeName = typeName;
            }
            return GetDataType(effectiveTypeName) == DataType.Char;
        }

        /// <summary>
        /// Exact string match without GetDataType, so only these two spellings count.
        /// </summary>
        private static bool IsIntPtrName(string typeName)
        {
            return typeName == "IntPtr" || typeName == "System.IntPtr";
        }

        private static bool IsUIntPtrName(string typeName)
        {
            return typeName == "UIntPtr" || typeName == "System.UIntPtr";
        }

        // "is void ptr" method
        internal static bool IsIntPtrTypeOrNullable(string typeName, string templateArgument)
        {
            string effectiveTypeName;
            // Same unwrapping as the other ...OrNullable tests, ending in an exact IntPtr name
            // check.
            if (templateArgument.Length > 0)
            {
                if (IsNullableName(typeName))
                {
                    effectiveTypeName = DorbevoCommonForConvertCPlusToJava.ConvertEnumOrInterfaceNameFromAngleBrackets(templateArgument);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                effectiveTypeName = typeName;
            }
            return IsIntPtrName(effectiveTypeName);
        }

        // "is unsigned void ptr" method
        internal static bool IsUIntPtrTypeOrNullable(string typeName, string templateArgument)
        {
            string effectiveTypeName;
            // Same unwrapping, ending in an exact UIntPtr name check.
            if (templateArgument.Length > 0)
            {
                if (IsNullableName(typeName))
                {
                    effectiveTypeName = DorbevoCommonForConvertCPlusToJava.ConvertEnumOrInterfaceNameFromAngleBrackets(templateArgument);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                effectiveTypeName = typeName;
            }
            return IsUIntPtrName(effectiveTypeName);
        }

        internal static bool IsNumericType(string typeName)
        {
            return IsNumericType(GetDataType(typeName));
        }

        /// <summary>
        /// The integral kinds plus Double and Float. Decimal, Char and Boolean return false.
        /// </summary>
        internal static bool IsNumericType(DataType type)
        {
            switch (type)
            {
                case DataType.Int:
                case DataType.Long:
                case DataType.Short:
                case DataType.Byte:
                case DataType.SByte:
                case DataType.UnsignedInt:
                case DataType.UnsignedLong:
                case DataType.UnsignedShort:
                    return true;
                case DataType.Double:
                    return true;
                case DataType.Float:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Byte counts as unsigned, SByte does not, and Char and the pointer types are not listed.
        /// An unknown name maps to None and returns false.
        /// </summary>
        internal static bool IsUnsignedDataType(string typeName)
        {
            switch (GetDataType(typeName))
            {
                case DataType.Byte:
                case DataType.UnsignedInt:
                case DataType.UnsignedLong:
                case DataType.UnsignedShort:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True for any name GetDataType recognizes, which covers String, Object, Date, IntPtr and
        /// UIntPtr as well as the numeric types.
        /// </summary>
        internal static bool IsBasicType(string typeName)
        {
            return GetDataType(typeName) != DataType.None;
        }

        /// <summary>
        /// Classifies a name in any supported spelling, e.g. "Integer" or "double".
        /// </summary>
        internal static bool IsPrimitiveValueType(string typeName)
        {
            return IsPrimitiveValueType(GetDataType(typeName));
        }

        /// <summary>
        /// Accepts only fully qualified System names: "System.Int32" passes, while "int" maps to
        /// None and fails.
        /// </summary>
        internal static bool IsPrimitiveValueSystemType(string fullTypeName)
        {
            DataType type = GetDataTypeFromSystemName(fullTypeName);
            return IsPrimitiveValueType(type);
        }

        /// <summary>
        /// Everything GetDataType knows except String, Object and None.
        /// </summary>
        private static bool IsPrimitiveValueType(DataType type)
        {
            if (IsIntegralType(type))
            {
                return true;
            }
            switch (type)
            {
                case DataType.Double:
                case DataType.Float:
                case DataType.Decimal:
                case DataType.Char:
                case DataType.Boolean:
                case DataType.Date:
                case DataType.IntPtr:
                case DataType.UIntPtr:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the .NET System name for a type in any supported spelling, or "" for an empty or
        /// unknown name.
        /// </summary>
        internal static string GetSystemTypeName(string typeName)
        {
            if (typeName.Length == 0)
            {
                return "";
            }

            // Any name already starting with "System." is returned unchanged, even one GetDataType
            // does not know.
            if (typeName[0] == 'S' && typeName.StartsWith("System.", StringComparison.Ordinal))
            {
                return typeName;
            }
            // For example, "Integer" maps to "System.Int32" and "float" to "System.Single", while
            // "MyClass" maps to None and yields "".
            switch (GetDataType(typeName))
            {
                case DataType.String:
                    return "System.String";
                case DataType.Boolean:
                    return "System.Boolean";
                case DataType.Byte:
                    return "System.Byte";
                case DataType.Char:
                    return "System.Char";
                case DataType.Date:
                    return "System.DateTime";
                case DataType.Decimal:
                    return "System.Decimal";
                case DataType.Double:
                    return "System.Double";
                case DataType.Float:
                    return "System.Single";
                case DataType.Int:
                    return "System.Int32";
                case DataType.Long:
                    return "System.Int64";
                case DataType.Object:
                    return "System.Object";
                case DataType.SByte:
                    return "System.SByte";
                case DataType.Short:
                    return "System.Int16";
                case DataType.UnsignedInt:
                    return "System.UInt32";
                case DataType.UnsignedLong:
                    return "System.UInt64";
                case DataType.UnsignedShort:
                    return "System.UInt16";
                case DataType.IntPtr:
                    return "System.IntPtr";
                case DataType.UIntPtr:
                    return "System.UIntPtr";
            }
            return "";
        }

        /// <summary>
        /// Case-sensitive lookup that accepts C#, VB, Java and C++ spellings: "Long" and "long"
        /// both give Long, "UInteger" gives UnsignedInt, and "BigDecimal" gives Decimal. Every
        /// keyword GetTypeKeyword can return appears here and maps back to the same DataType, and
        /// the type tests in this file rely on that round trip. A spelling added there needs a
        /// matching case here.
        /// </summary>
        internal static DataType GetDataType(string typeName)
        {
            if (typeName.Length == 0)
            {
                return DataType.None;
            }
            switch (typeName)
            {
                case "Integer":
                case "int":
                case "Int32":
                case "System.Int32":
                    return DataType.Int;
                case "Long":
                case "long":
                case "Int64":
                case "System.Int64":
                    return DataType.Long;
                case "Short":
                case "short":
                case "Int16":
                case "System.Int16":
                    return DataType.Short;
                case "Byte":
                case "byte":
                case "System.Byte":
                    return DataType.Byte;
                case "SByte":
                case "sbyte":
                case "System.SByte":
                    return DataType.SByte;

                case "Double":
                case "double":
                case "System.Double":
                    return DataType.Double;
                case "Single":
                case "float":
                case "System.Single":
                    return DataType.Float;
                case "Decimal":
                case "decimal":
                case "System.Decimal":
                case "BigDecimal":
                case "java.math.BigDecimal":
                    return DataType.Decimal;
                case "Char":
                case "char":
                case "wchar_t":
                case "System.Char":
                    return DataType.Char;
                case "String":
                case "string":
                case "System.String":
                    return DataType.String;
                case "Boolean":
                case "boolean":
                case "bool":
                case "System.Boolean":
                    return DataType.Boolean;
                case "Date":
                case "java.util.Date":
                case "DateTime":
                case "System.DateTime":
                    return DataType.Date;
                case "object":
                case "Object":
                case "System.Object":
                    return DataType.Object;
                case "UInteger":
                case "UInt32":
                case "uint":
                case "System.UInt32":
                    return DataType.UnsignedInt;
                case "ULong":
                case "UInt64":
                case "ulong":
                case "System.UInt64":
                    return DataType.UnsignedLong;
                case "UShort":
                case "UInt16":
                case "ushort":
                case "System.UInt16":
                    return DataType.UnsignedShort;
                case "IntPtr":
                case "System.IntPtr":
                    return DataType.IntPtr;
                case "UIntPtr":
                case "System.UIntPtr":
                    return DataType.UIntPtr;
            }
            return DataType.None;
        }

        /// <summary>
        /// Only the fully qualified System names map; short or language keywords such as "int"
        /// return None.
        /// </summary>
        internal static DataType GetDataTypeFromSystemName(string fullTypeName)
        {
            if (fullTypeName.Length == 0)
            {
                return DataType.None;
            }
            switch (fullTypeName)
            {
                case "System.Int32":
                    return DataType.Int;
                case "System.Int64":
                    return DataType.Long;
                case "System.Int16":
                    return DataType.Short;
                case "System.Byte":
                    return DataType.Byte;
                case "System.SByte":
                    return DataType.SByte;
                case "System.Double":
                    return DataType.Double;
                case "System.Single":
                    return DataType.Float;
                case "System.Decimal":
                    return DataType.Decimal;
                case "System.Char":
                    return DataType.Char;
                case "System.String":
                    return DataType.String;
                case "System.Boolean":
                    return DataType.Boolean;
                case "System.DateTime":
                    return DataType.Date;
                case "System.Object":
                    return DataType.Object;
                case "System.UInt32":
                    return DataType.UnsignedInt;
                case "System.UInt64":
                    return DataType.UnsignedLong;
                case "System.UInt16":
                    return DataType.UnsignedShort;
                case "System.IntPtr":
                    return DataType.IntPtr;
                case "System.UIntPtr":
                    return DataType.UIntPtr;
            }
            return DataType.None;
        }

        /// <summary>
        /// Exact lowercase spellings only. For example, "boolean" is listed, but "bool" and
        /// "string" are not.
        /// </summary>
        internal static bool IsPrimitiveTypeKeyword(string typeName)
        {
            switch (typeName)
            {
                case "int":
                    return true;
                case "long":
                    return true;
                case "short":
                    return true;
                case "byte":
                    return true;
                case "sbyte":
                    return true;
                case "double":
                    return true;
                case "float":
                    return true;
                case "char":
                    return true;
                case "boolean":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The keyword depends on the global SettingsLanguagesAndKeywords.Language, so the same
        /// DataType prints differently per language. Decimal gives "Decimal" for VB or C++,
        /// "java.math.BigDecimal" for Java and "decimal" otherwise. Kinds with no case here, such
        /// as None, IntPtr and UIntPtr, give "".
        /// </summary>
        internal static string GetTypeKeyword(DataType type)
        {
            switch (type)
            {
                case DataType.Int:
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                    {
                        return "Integer";
                    }
                    return "int";
                case DataType.Long:
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                    {
                        return "Long";
                    }
                    return "long";
                case DataType.Short:
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                    {
                        return "Short";
                    }
                    return "short";
                case DataType.Byte:
                    // Byte is "Byte" for VB and C++. The Java branch returns the same "byte" as
                    // the fallback.
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode || SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode)
                    {
                        return "Byte";
                    }
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                    {
                        return "byte";
                    }
                    return "byte";
                case DataType.SByte:
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode || SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode)
                    {
                        return "SByte";
                    }
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                    {
                        return "sbyte";
                    }
                    return "sbyte";
                case DataType.Double:
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                    {
                        return "Double";
                    }
                    return "double";
                case DataType.Float:
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                    {
                        return "Single";
                    }
                    return "float";
                case DataType.Decimal:
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode || SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode)
                    {
                        return "Decimal";
                    }
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                    {
                        return "java.math.BigDecimal";
                    }
                    return "decimal";
                case DataType.Char:
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode || SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode)
                    {
                        return "Char";
                    }
                    return "char";
                case DataType.String:
                    // Only C# gets lowercase "string"; every other setting gets "String".
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
                    {
                        return "string";
                    }
                    return "String";
                case DataType.Boolean:
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                    {
                        return "Boolean";
                    }
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                    {
                        return "boolean";
                    }
                    return "bool";
                case DataType.Date:
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                    {
                        return "Date";
                    }
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                    {
                        return "java.util.Date";
                    }
                    return "DateTime";
                case DataType.Object:
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
                    {
                        return "object";
                    }
                    return "Object";
                case DataType.UnsignedInt:
                    // Unsigned kinds use VB names for VB, "UInt32"-style names for C++, and the C#
                    // keywords for Java and the fallback; GetDataType accepts all of these.
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                    {
                        return "UInteger";
                    }
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                    {
                        return "uint";
                    }
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode)
                    {
                        return "UInt32";
                    }
                    return "uint";
                case DataType.UnsignedLong:
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                    {
                        return "ULong";
                    }
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                    {
                        return "ulong";
                    }
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode)
                    {
                        return "UInt64";
                    }
                    return "ulong";
                case DataType.UnsignedShort:
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                    {
                        return "UShort";
                    }
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                    {
                        return "ushort";
                    }
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode)
                    {
                        return "UInt16";
                    }
                    return "ushort";
            }
            return "";
        }

        /// <summary>
        /// Picks only between the double and int keywords, never long or float. A literal is double
        /// if ConvertLiteral.IsDouble accepts it, if ToFloat exceeds ParseInt, or if it contains a
        /// dot, so "2.5" yields the double keyword. "7" yields int when ToFloat and ParseInt agree.
        /// </summary>
        internal static string GetNumberLiteralTypeName(string literal)
        {
            if (ConvertLiteral.IsDouble(literal))
            {
                return GetTypeKeyword(DataType.Double);
            }
            if (ConvertLiteral.ToFloat(literal) > ConvertLiteral.ParseInt(literal) || literal.IndexOf('.') > -1)
            {
                return GetTypeKeyword(DataType.Double);
            }
            return GetTypeKeyword(DataType.Int);
        }

        /// <summary>
        /// Converts the inferred keyword back to a DataType. An unresolved expression gives "" and
        /// therefore None.
        /// </summary>
        internal static DataType GetExpressionDataType(string expression)
        {
            return GetDataType(GetExpressionTypeName(expression));
        }

        /// <summary>
        /// Syntactic stage of inference, tried in a fixed order: boolean, string, char, integral
        /// arithmetic, number literal, IntPtr.Zero. Order decides overlaps, e.g. "s.Trim()" is
        /// typed string before the char test runs. It returns "" when nothing applies, and it calls
        /// none of the symbol-lookup paths.
        /// </summary>
        private static string GetSimpleExpressionTypeName(string expression)
        {
            if (IsBooleanExpression(expression))
            {
                return GetTypeKeyword(DataType.Boolean);
            }
            if (IsStringExpression(expression))
            {
                return GetTypeKeyword(DataType.String);
            }
            if (IsCharExpression(expression))
            {
                return GetTypeKeyword(DataType.Char);
            }

            DataType termType;
            DataType resultType = DataType.None;
            // resultType starts at None and collects the widened type. In "a.Length + 1L",
            // "a.Length" seeds Int, and if ConvertLiteral.IsLong accepts "1L", promotion lifts the
            // result to Long.
            if (GetIntegralType(expression, ref resultType, out termType))
            {
                return GetTypeKeyword(resultType);
            }

            DataType literalType;
            // A literal with a suffix-determined type uses that type. Otherwise the int-or-double
            // rule in GetNumberLiteralTypeName decides.
            if (ConvertLiteral.IsNumberLiteral(expression, out literalType))
            {
                if (literalType != DataType.None)
                {
                    return GetTypeKeyword(literalType);
                }
                return GetNumberLiteralTypeName(expression);
            }

            // The dot must not be the first character. Only the four exact IntPtr and UIntPtr Zero
            // spellings return; they return a System name rather than a keyword, which GetDataType
            // still maps to IntPtr or UIntPtr.
            if (expression.IndexOf('.') > 0 && expression.EndsWith(".Zero"))
            {
                if (expression == "IntPtr.Zero" || expression == "System.IntPtr.Zero")
                {
                    return "System.IntPtr";
                }
                else if (expression == "UIntPtr.Zero" || expression == "System.UIntPtr.Zero")
                {
                    return "System.UIntPtr";
                }
            }
            return "";
        }

        /// <summary>
        /// Main entry for typing expression text. It returns a type name in the current language's
        /// spelling or a resolved name from SymbolLookup, and "" when nothing resolves.
        /// </summary>
        internal static string GetExpressionTypeName(string expression)
        {
            if (expression.Length == 0)
            {
                return "";
            }
            // The length check above guarantees the non-empty input that RemoveOuterParentheses
            // needs; stripping also stops a wrapped expression such as "(x)" from being read as a
            // cast to x.
            RemoveOuterParentheses(ref expression);

            string simpleTypeName = GetSimpleExpressionTypeName(expression);
            if (simpleTypeName.Length > 0)
            {
                return simpleTypeName;
            }

            string typeName, templateArguments, arrayDimensions;
            // Conversion calls and casts, e.g. "Convert.ToInt32(s)" or "(int)v", are recognized
            // before new-expressions; they all require a '('.
            if (ParseConversionExpression(expression, out typeName, out templateArguments, out arrayDimensions))
            {
                return typeName;
            }
            // Case-sensitive prefixes for C#/Java "new", C++ "gcnew" and VB "New". The name
            // ParseNewExpression finds is returned even when it is empty.
            if (expression.StartsWith("new ", StringComparison.Ordinal) || expression.StartsWith("gcnew ", StringComparison.Ordinal) || expression.StartsWith("New ", StringComparison.Ordinal))
            {
                ParseNewExpression(expression, out typeName, out templateArguments, out arrayDimensions);
                return typeName;
            }
            // The ".argvalue" suffix is replaced by the result of CPPGetNamespaceUpOneLevel, so
            // the operand and lookup steps below see that text instead.
            if (expression.EndsWith(".argvalue", StringComparison.Ordinal))
            {
                expression = Constants.CPPGetNamespaceUpOneLevel(expression);
            }

            // Despite its name, the returned string is the left operand expression, not a type.
            // For "total * 2" it returns "total", which the recursive call then types, typically
            // through SymbolLookup. The recursion ends because the left operand is always shorter
            // than the expression.
            string operandTypeName = GetOperatorOperandTypeName(expression);
            if (operandTypeName.Length > 0)
            {
                return GetExpressionTypeName(operandTypeName);
            }

            // Last resort: whatever the symbol table knows about the expression.
            string resolvedTypeName = SymbolLookup.GetExpressionTypeName(expression);
            if (resolvedTypeName.Length > 0)
            {
                return resolvedTypeName;
            }

            return "";
        }

        /// <summary>
        /// Same steps and order as GetExpressionTypeName, but it also reports template arguments
        /// and array dimensions and signals success separately. All three outs start as "" so every
        /// false return leaves them empty.
        /// </summary>
        internal static bool TryGetExpressionType(string expression, out string typeName, out string templateArguments, out string arrayDimensions)
        {
            typeName = "";
            templateArguments = "";
            arrayDimensions = "";
            if (expression.Length == 0)
            {
                return false;
            }

            // The length check above meets RemoveOuterParentheses' non-empty precondition.
            RemoveOuterParentheses(ref expression);

            // Syntactic matches fill only typeName, leaving templateArguments and arrayDimensions
            // empty.
            string simpleTypeName = GetSimpleExpressionTypeName(expression);
            if (simpleTypeName.Length > 0)
            {
                typeName = simpleTypeName;
                return true;
            }

            if (ParseConversionExpression(expression, out typeName, out templateArguments, out arrayDimensions))
            {
                return true;
            }
            // A new-expression always returns true, even when ParseNewExpression leaves typeName
            // empty.
            if (expression.StartsWith("new ", StringComparison.Ordinal) || expression.StartsWith("gcnew ", StringComparison.Ordinal) || expression.StartsWith("New ", StringComparison.Ordinal))
            {
                ParseNewExpression(expression, out typeName, out templateArguments, out arrayDimensions);
                return true;
            }
            if (expression.EndsWith(".argvalue", StringComparison.Ordinal))
            {
                expression = Constants.CPPGetNamespaceUpOneLevel(expression);
            }

            string operandTypeName = GetOperatorOperandTypeName(expression);
            if (operandTypeName.Length > 0)
            {
                // Recurses on the left operand text, as in GetExpressionTypeName, carrying its
                // template and array outs back to the caller.
                return TryGetExpressionType(operandTypeName, out typeName, out templateArguments, out arrayDimensions);
            }

            if (SymbolLookup.TryGetExpressionType(expression, out typeName, out templateArguments, out arrayDimensions))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds the left operand of the first arithmetic operator when that operand is a plain
        /// name or a call on a name. It returns "" in every other case.
        /// </summary>
        private static string GetOperatorOperandTypeName(string expression)
        {
            // When the TargetLanguage setting is VB, no operand is ever extracted.
            if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode)
            {
                return "";
            }

            // Takes the first '+', '-', '*' or '/' anywhere in the text, including one inside
            // parentheses. The operator must not be the last character.
            int operatorIndex = expression.IndexOfAny(new char[] {'+', '-', '*', '/'});
            if (operatorIndex > -1 && operatorIndex < expression.Length - 1)
            {
                // Operators inside character or string literals are ignored, and because only the
                // first operator is examined, the method then returns "" instead of looking
                // further.
                if (Constants.CharIsWithinCharOrQuotes(expression, operatorIndex) == false)
                {
                    // skip the member operator:
                    if (expression[operatorIndex] != '-' || expression[operatorIndex + 1] != '>')
                    {
                        // The '-' of a "->" member access is skipped without searching further, so
                        // "p->q + 1" returns "". Text where IndexOfVariant finds a comma also
                        // returns "", as in an argument list like "a + b, c".
                        int commaIndex = Constants.IndexOfVariant(expression, ',', 0, false);
                        if (commaIndex == -1)
                        {
                            string leftOperand = expression.Substring(0, operatorIndex).TrimEnd();
                            // A name, possibly dotted, is returned as is, e.g. "a.b" from "a.b *
                            // 2".
                            if (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(leftOperand))
                            {
                                return leftOperand;
                            }
                            // A call on a valid name also qualifies, e.g. "obj.Size()" from
                            // "obj.Size() * 2". The whole call text is returned, not the callee,
                            // so the recursive lookup types the call.
                            if (leftOperand.EndsWith(")"))
                            {
                                int openIndex = Constants.GetPositionOpenSymbol(leftOperand, leftOperand.Length - 1, BracketType.Round);
                                if (openIndex > -1)
                                {
                                    string callee = leftOperand.Substring(0, openIndex).TrimEnd();
                                    if (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(callee))
                                    {
                                        return leftOperand;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Splits a new-expression into a type name plus either template arguments or array
        /// dimensions. Outs not set by a branch stay "", and at most one of the two is filled.
        /// </summary>
        private static void ParseNewExpression(string expression, out string typeName, out string templateArguments, out string arrayDimensions)
        {
            templateArguments = "";
            arrayDimensions = "";
            // The first space ends the new, gcnew or New keyword, and the type name is read from
            // just after it.
            int spaceIndex = expression.IndexOf(' ');
            typeName = Constants.GetNamespaceAtStart(expression.Substring(spaceIndex + 1));
            // The type name is located again after the space so that the text following it can be
            // inspected.
            int typeNameIndex = expression.IndexOf(typeName, spaceIndex);
            int afterTypeNameIndex = typeNameIndex + typeName.Length;
            if (afterTypeNameIndex < expression.Length)
            {
                char nextChar = Constants.GetNextNonWhitespaceChar(expression, afterTypeNameIndex);
                // Template arguments keep their angle brackets, e.g. "new List<int>()" gives
                // templateArguments "<int>". The method returns early so no array dimensions are
                // read.
                if (nextChar == '<')
                {
                    int openIndex = expression.IndexOf('<', afterTypeNameIndex);
                    int closeIndex = Constants.GetIndexCloseAngleBracket(expression, openIndex);
                    if (closeIndex > -1)
                    {
                        templateArguments = expression.Substring(openIndex, 1 + closeIndex - openIndex);
                        return;
                    }
                }
                else if (expression.Substring(afterTypeNameIndex).StartsWith("(Of "))
                {
                    // The VB generic form "(Of " must follow the type name directly, with no
                    // whitespace skip, and the stored text keeps the parentheses, e.g. "(Of
                    // Integer)".
                    int openIndex = expression.IndexOf('(', afterTypeNameIndex);
                    int closeIndex = Constants.GetPositionCloseSymbol(expression, openIndex, BracketType.Round);
                    if (closeIndex > -1)
                    {
                        templateArguments = expression.Substring(openIndex, 1 + closeIndex - openIndex);
                        return;
                    }
                }
                else if (nextChar == '[')
                {
                    // Only the first bracket group after the type name is read.
                    int openIndex = expression.IndexOf('[', afterTypeNameIndex);
                    int closeIndex = Constants.GetIndexCloseSymbol(expression, openIndex, BracketType.Square);
                    if (closeIndex > -1)
                    {
                        string brackets = expression.Substring(openIndex, 1 + closeIndex - openIndex);
                        // The dimension text keeps only brackets and commas, so "[3, 4]" becomes
                        // "[,]" and "[n]" becomes "[]".
                        arrayDimensions = Constants.RemoveCharsNotIn(brackets, "[],");
                    }
                }
            }
        }

        /// <summary>
        /// Recognizes four forms whose type follows from the syntax: Convert.To... calls, Java
        /// parse... calls, .NET Parse calls, and casts. For a call to count, it must span the whole
        /// expression.
        /// </summary>
        private static bool ParseConversionExpression(string expression, out string typeName, out string templateArguments, out string arrayDimensions)
        {
            typeName = "";
            templateArguments = "";
            arrayDimensions = "";
            // Every recognized form contains '(', so text without one is rejected at once.
            if (expression.IndexOf('(') == -1)
            {
                return false;
            }

            // A single leading "System." is dropped, so "System.Convert.ToInt32(x)" is handled
            // like "Convert.ToInt32(x)".
            if (expression.IndexOf('.') > -1 && expression[0] == 'S' && expression.StartsWith("System."))
            {
                expression = expression.Substring("System.".Length);
            }

            // The first two tests are cheap filters; only the prefix test decides.
            if (expression.IndexOf('.') > -1 && expression.IndexOf("Convert.To") > -1 && expression.StartsWith("Convert.To"))
            {
                int dotIndex = expression.IndexOf('.');
                // Reads the method name after the dot: "Convert.ToInt32(x)" gives "ToInt32" and so
                // the int keyword. An unlisted method such as ToBase64String leaves typeName empty
                // and falls through to the later checks.
                string functionName = Constants.GetVariableNameAtStart(expression.Substring(dotIndex + 1));
                switch (functionName)
                {
                    case "ToString":
                        typeName = GetTypeKeyword(DataType.String);
                        break;
                    case "ToBoolean":
                        typeName = GetTypeKeyword(DataType.Boolean);
                        break;
                    case "ToDouble":
                        typeName = GetTypeKeyword(DataType.Double);
                        break;
                    case "ToSingle":
                        typeName = GetTypeKeyword(DataType.Float);
                        break;
                    case "ToChar":
                        typeName = GetTypeKeyword(DataType.Char);
                        break;
                    case "ToDateTime":
                        typeName = GetTypeKeyword(DataType.Date);
                        break;
                    case "ToDecimal":
                        typeName = GetTypeKeyword(DataType.Decimal);
                        break;
                    case "ToInt32":
                        typeName = GetTypeKeyword(DataType.Int);
                        break;
                    case "ToInt16":
                        typeName = GetTypeKeyword(DataType.Short);
                        break;
                    case "ToInt64":
                        typeName = GetTypeKeyword(DataType.Long);
                        break;
                    case "ToByte":
                        typeName = GetTypeKeyword(DataType.Byte);
                        break;
                    case "ToSByte":
                        typeName = GetTypeKeyword(DataType.SByte);
                        break;
                    case "ToUInt32":
                        typeName = GetTypeKeyword(DataType.UnsignedInt);
                        break;
                    case "ToUInt16":
                        typeName = GetTypeKeyword(DataType.UnsignedShort);
                        break;
                    case "ToUInt64":
                        typeName = GetTypeKeyword(DataType.UnsignedLong);
                        break;
                }

                if (typeName.Length > 0)
                {
                    int openIndex = expression.IndexOf('(');
                    if (openIndex == -1)
                    {
                        return false;
                    }
                    // "Convert.ToInt32(a) + b" stops here with false, skipping the cast check. The
                    // caller then reaches the operand step, which can type the left-hand call.
                    int closeIndex = Constants.GetPositionCloseSymbol(expression, openIndex, BracketType.Round);
                    if (closeIndex != expression.Length - 1)
                    {
                        // the function call is only part of the expression:
                        return false;
                    }
                    return true;
                }
            }

            // Java parse methods are matched by exact, case-sensitive "Class.method(" prefixes.
            // For example, "Integer.parseInt(s)" gives the int keyword, while "Integer.valueOf(s)"
            // is typed through IntegralFunctionTypes instead.
            if (expression.IndexOf('.') > -1 && expression.IndexOf(".parse") > -1)
            {
                if (expression.StartsWith("Boolean.parseBoolean(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.Boolean);
                }
                else if (expression.StartsWith("Double.parseDouble(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.Double);
                }
                else if (expression.StartsWith("Float.parseFloat(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.Float);
                }
                else if (expression.StartsWith("Character.parseChar(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.Char);
                }
                else if (expression.StartsWith("Integer.parseInt(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.Int);
                }
                else if (expression.StartsWith("Short.parseShort(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.Short);
                }
                else if (expression.StartsWith("Long.parseLong(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.Long);
                }
                else if (expression.StartsWith("UInteger.parseUInt(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.UnsignedInt);
                }
                else if (expression.StartsWith("UShort.parseUShort(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.UnsignedShort);
                }
                else if (expression.StartsWith("ULong.parseULong(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.UnsignedLong);
                }
                else if (expression.StartsWith("Byte.parseByte(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.Byte);
                }
                else if (expression.StartsWith("SByte.parseSByte(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.SByte);
                }

                if (typeName.Length > 0)
                {
                    int openIndex = expression.IndexOf('(');
                    if (openIndex == -1)
                    {
                        return false;
                    }
                    int closeIndex = Constants.GetPositionCloseSymbol(expression, openIndex, BracketType.Round);
                    // Same whole-expression rule as the Convert branch: "Integer.parseInt(s) * 2"
                    // is rejected here.
                    if (closeIndex != expression.Length - 1)
                    {
                        // the function call is only part of the expression:
                        return false;
                    }
                    return true;
                }
            }

            // .NET Parse calls accept both keyword and class spellings, e.g. "int.Parse(s)",
            // "Int32.Parse(s)" or VB's "Integer.Parse(s)". The resulting keyword still follows the
            // Language setting.
            if (expression.IndexOf('.') > -1 && expression.IndexOf(".Parse") > -1)
            {
                if (expression.StartsWith("bool.Parse(", StringComparison.Ordinal) || expression.StartsWith("Boolean.Parse(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.Boolean);
                }
                else if (expression.StartsWith("double.Parse(", StringComparison.Ordinal) || expression.StartsWith("Double.Parse(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.Double);
                }
                else if (expression.StartsWith("float.Parse(", StringComparison.Ordinal) || expression.StartsWith("Single.Parse(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.Float);
                }
                else if (expression.StartsWith("char.Parse(", StringComparison.Ordinal) || expression.StartsWith("Char.Parse(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.Char);
                }
                else if (expression.StartsWith("Date.Parse(", StringComparison.Ordinal) || expression.StartsWith("DateTime.Parse(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.Date);
                }
                else if (expression.StartsWith("decimal.Parse(", StringComparison.Ordinal) || expression.StartsWith("Decimal.Parse(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.Decimal);
                }
                else if (expression.StartsWith("int.Parse(", StringComparison.Ordinal) || expression.StartsWith("Integer.Parse(", StringComparison.Ordinal) ||
                    expression.StartsWith("Int32.Parse(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.Int);
                }
                else if (expression.StartsWith("short.Parse(", StringComparison.Ordinal) || expression.StartsWith("Short.Parse(", StringComparison.Ordinal) ||
                    expression.StartsWith("Int16.Parse(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.Short);
                }
                else if (expression.StartsWith("long.Parse(", StringComparison.Ordinal) || expression.StartsWith("Long.Parse(", StringComparison.Ordinal) ||
                    expression.StartsWith("Int64.Parse(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.Long);
                }
                else if (expression.StartsWith("byte.Parse(", StringComparison.Ordinal) || expression.StartsWith("Byte.Parse(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.Byte);
                }
                else if (expression.StartsWith("sbyte.Parse(", StringComparison.Ordinal) || expression.StartsWith("SByte.Parse(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.SByte);
                }
                else if (expression.StartsWith("uint.Parse(", StringComparison.Ordinal) || expression.StartsWith("UInteger.Parse(", StringComparison.Ordinal) ||
                    expression.StartsWith("UInt32.Parse(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.UnsignedInt);
                }
                else if (expression.StartsWith("ushort.Parse(", StringComparison.Ordinal) || expression.StartsWith("UShort.Parse(", StringComparison.Ordinal) ||
                    expression.StartsWith("UInt16.Parse(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.UnsignedShort);
                }
                else if (expression.StartsWith("ulong.Parse(", StringComparison.Ordinal) || expression.StartsWith("ULong.Parse(", StringComparison.Ordinal) ||
                    expression.StartsWith("UInt64.Parse(", StringComparison.Ordinal))
                {
                    typeName = GetTypeKeyword(DataType.UnsignedLong);
                }

                if (typeName.Length > 0)
                {
                    int openIndex = expression.IndexOf('(');
                    if (openIndex == -1)
                    {
                        return false;
                    }
                    int closeIndex = Constants.GetPositionCloseSymbol(expression, openIndex, BracketType.Round);
                    // Same whole-expression rule: "int.Parse(s).ToString()" is rejected here.
                    if (closeIndex != expression.Length - 1)
                    {
                        // the function call is only part of the expression:
                        return false;
                    }
                    return true;
                }
            }

            // casts:
            if (expression[0] == '(')
            {
                // Cast form: the text inside the leading parentheses is taken as the candidate
                // type, e.g. "(int)value" gives "int".
                string castType = Constants.GetChildOrParentString(expression, 0, BracketType.Round).Trim();
                // Trailing '*', '^', '&' and '%' are dropped, so "(char*)p" is tested as "char".
                castType = castType.TrimEnd(new char[] {'*', '^', '&', '%'}); // pass over pointer operators, etc.
                string castTypeWithoutArray;
                // The array suffix is removed only for the name check below, e.g. "(int[])o" is
                // checked as "int".
                if (castType.EndsWith("]"))
                {
                    int openBracketIndex = Constants.GetPositionOpenSymbol(castType, castType.Length - 1, BracketType.Square);
                    castTypeWithoutArray = castType.Substring(0, openBracketIndex).TrimEnd();
                }
                else
                {
                    castTypeWithoutArray = castType;
                }

                // remove the template arguments:
                string castTypeName;
                // Template arguments are removed for the same check, e.g. "(List<int>)o" is
                // checked as "List".
                if (castTypeWithoutArray.EndsWith(">"))
                {
                    int openAngleIndex = Constants.GetPositionOpenSymbol(castTypeWithoutArray, castTypeWithoutArray.Length - 1, BracketType.Angle);
                    castTypeName = castTypeWithoutArray.Substring(0, openAngleIndex).TrimEnd();
                }
                else
                {
                    castTypeName = castTypeWithoutArray;
                }

                // A parenthesized sub-expression such as "(a + b) * c" gives "a + b", which fails
                // the name check, so the method returns false.
                if (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(castTypeName))
                {
                    // The outs are filled from castType, which still holds any template and array
                    // parts but not the trimmed pointer characters.
                    DorbevoCommonForConvertCPlusToJava.StripArrayBrackets(castType, out typeName, out templateArguments, out arrayDimensions);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Names already prefixed "System." or "java." are returned unchanged. Any other name is
        /// returned as SymbolTable.IsKnownType resolves it, or unchanged when the table does not
        /// know it.
        /// </summary>
        internal static string GetQualifiedTypeName(string typeName, bool qualify)
        {
            if (typeName.IndexOf('.') > -1 && typeName.StartsWith("System."))
            {
                return typeName;
            }
            if (typeName.IndexOf('.') > -1 && typeName.StartsWith("java."))
            {
                return typeName;
            }

            string resolvedTypeName;
            TypeKind resolvedType;
            bool resolved = SymbolTable.IsKnownType(typeName, out resolvedTypeName, out resolvedType);
            if (resolved)
            {
                return resolvedTypeName;
            }

            return typeName;
        }
    }
