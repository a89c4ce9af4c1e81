/*
 * Finds references to a named method or field within one source line and decides whether each
 * whole-word occurrence counts as a real reference. FindMethodReference and FindFieldReference
 * scan occurrences left to right and pass each one to IsSkippedReference, which rejects modifiers,
 * casts, generic type arguments, type-test operands and other contexts that are not member
 * references. For a surviving match, they resolve the owner expression before an access operator
 * and check it against the expected owner type. They then report the match index, plus the owner
 * text, the owner's start and the reference end through out parameters. ParseMemberExpression and
 * ExpressionMatchesMemberKind split a standalone expression into owner and member and check its
 * shape against fields, properties or methods. Most decisions read shared global state: the source
 * and target language in SettingsLanguagesAndKeywords, and the variable lookups in SymbolTable.
 */
using System;
using LangTrans;

internal static class MemberReferenceFinder
{
    /// <summary>
    /// Returns the index of the first accepted occurrence of name after start, or -1. Searching
    /// begins at start + 1, so passing -1 includes position 0. referenceEnd is set only when
    /// nameOnly is true or a parenthesized argument list follows the name; otherwise it stays -1.
    /// </summary>
    internal static int FindMethodReference(string line, string name, Scope scope, int start, bool lookupFlag, string ownerType, bool lookupOption, string lookupText, bool nameOnly, out string owner, string containerName, out int ownerStart, out int referenceEnd, CommentState filter, bool allowCall, bool afterAssignmentOnly, CodeOrigin systemMode)
    {
        // Assigned up front so that the -1 return path also has defined out values.
        owner = "";
        ownerStart = -1;
        referenceEnd = -1;
        
        bool wholeWord = true;
        int index = start;
        // IndexOfVariant is re-run from one past the previous hit, so each candidate is tried
        // once. For example, with line "a.Foo(x)", name "Foo" and start -1, the first candidate is
        // index 2.
        while ((index = Constants.IndexOfVariant(line, name, (index + 1), false, wholeWord)) > -1)
        {
            // Reset for every candidate so that an accepted match reports only its own owner and
            // positions, not values computed for a rejected earlier one.
            owner = "";
            ownerStart = -1;
            referenceEnd = -1;

            // Methods pass isField false together with the caller's CommentState. The
            // filter-driven rules in IsSkippedReference apply only when that state is non-null.
            if (!(IsSkippedReference(line, index, name, false, allowCall, afterAssignmentOnly, containerName, systemMode, scope, filter)))
            {
                if (nameOnly)
                {
                    // With nameOnly the reference ends right after the name, and any argument list
                    // is ignored.
                    referenceEnd = (index + name.Length);
                }
                else if (Constants.GetNextNonWhitespaceChar(line, (index + name.Length)) == '(')
                {
                    // Worked example: "x = Foo(a, b);" gives index 4, openParen 7 and a closing
                    // ')' at 12, so referenceEnd is 13, one past the ')'.
                    int openParen = line.IndexOf('(', (index + name.Length));
                    referenceEnd = (1 + Constants.GetPositionCloseSymbol(line, openParen, BracketType.Round));
                }

                // A qualified occurrence gets its owner resolved and, at class or global scope,
                // type-checked. In Local scope the owner text is not computed at all.
                if (Constants.FollowsAccessOperator(line, index))
                {
                    // Inside documentation comments the owner is not resolved or checked, so the
                    // match is accepted with owner still empty.
                    if ((filter == null) || !(filter.IsDocComment))
                    {
                        if ((scope == Scope.ClassLevel) || (scope == Scope.Global))
                        {
                            owner = Constants.GetMethodNameFromUncastDeclarationStatement(line, index);

                            // An access operator with no readable owner text in front of it means
                            // this occurrence cannot be attributed, so the search moves on.
                            if (owner.Length == 0)
                                continue;

                            // Without an expected owner type, only IsExcludedOwner can reject the
                            // occurrence. With one, TypeNameMatcher must not report the owner as a
                            // different type.
                            if (ownerType.Length == 0)
                            {
                                if (IsExcludedOwner(line, owner, name, index))
                                    continue;
                            }
                            else if (TypeNameMatcher.IsDifferentType(scope, ownerType, lookupOption, lookupText, lookupFlag, owner, containerName, systemMode))
                                continue;
                        }
                    }

                    // ownerStart is the last place the owner text appears before the name. Callers
                    // can use it to replace the owner and member together.
                    ownerStart = line.LastIndexOf(owner, index);
                }
                else
                {
                    // At global scope a bare, unqualified name is never accepted, because global
                    // lookups need an owner in front of the member.
                    if (scope == Scope.Global)
                        continue;

                    // For an unqualified reference, the reference starts at the name itself.
                    ownerStart = index;
                }

                return index;
            }
        }

        return -1;
    }

    /// <summary>
    /// Works like FindMethodReference, with three differences. IsSkippedReference gets isField true
    /// and no CommentState. A qualified reference in Local scope is rejected. referenceEnd is
    /// always the end of the field name.
    /// </summary>
    internal static int FindFieldReference(string line, string fieldName, Scope scope, int start, bool lookupFlag, string ownerType, bool lookupOption, string lookupText, out string owner, string containerName, out int ownerStart, out int referenceEnd, bool allowCall, bool afterAssignmentOnly, CodeOrigin systemMode)
    {
        owner = "";
        ownerStart = -1;
        referenceEnd = -1;
        
        bool wholeWord = true;
        int index = start;
        while ((index = Constants.IndexOfVariant(line, fieldName, (index + 1), false, wholeWord)) > -1)
        {
            owner = "";
            ownerStart = -1;
            referenceEnd = -1;

            if (!(IsSkippedReference(line, index, fieldName, true, allowCall, afterAssignmentOnly, containerName, systemMode, scope, null)))
            {
                if (Constants.FollowsAccessOperator(line, index))
                {
                    // A local variable cannot be reached through an access operator, so any
                    // qualified occurrence at Local scope is skipped.
                    if (scope == Scope.Local)
                        continue;

                    if (scope == Scope.ClassLevel || scope == Scope.Global)
                    {
                        owner = Constants.GetMethodNameFromUncastDeclarationStatement(line, index);

                        if (owner.Length == 0)
                            continue;

                        if (ownerType.Length == 0)
                        {
                            if (IsExcludedOwner(line, owner, fieldName, index))
                                continue;
                        }
                        else if (TypeNameMatcher.IsDifferentType(scope, ownerType, lookupOption, lookupText, lookupFlag, owner, containerName, systemMode))
                            continue;
                    }

                    ownerStart = line.LastIndexOf(owner, index);
                }
                else
                {
                    if (scope == Scope.Global)
                        continue;

                    ownerStart = index;
                }
                
                // Example: in "obj.count = 1", the name "count" is found at 4, so referenceEnd is
                // 9 and ownerStart points at "obj".
                referenceEnd = (index + fieldName.Length);
                return index;
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns true when the occurrence at index must not be treated as a reference, and false only
    /// when no rule below rejects it. The order is: the assignment-side test, then gathering the
    /// context (next character, qualifier, preceding word), then the doc-comment rules, the generic
    /// and cast rules, the keyword rules, and finally the CommentState rules.
    /// </summary>
    internal static bool IsSkippedReference(string line, int index, string name, bool isField, bool allowCall, bool afterAssignmentOnly, string containerName, CodeOrigin systemMode, Scope scope, CommentState filter)
    {
        // For methods with afterAssignmentOnly set, the name must lie right of the first '='. In
        // "x = Foo()", Foo at 4 follows '=' at 2 and is kept. A line without '=' rejects every
        // occurrence.
        if (afterAssignmentOnly && !(isField))
        {
            int equalsIndex = Constants.IndexOfVariant(line, '=', 0, false);

            if (equalsIndex == -1 || index < equalsIndex)
                return true;
        }

        // '\0' stands for "nothing follows" when the name ends the line. Comparisons with '(' or
        // '<' below then simply fail.
        char nextChar;

        if ((index + name.Length) < line.Length)
            nextChar = Constants.GetNextNonWhitespaceChar(line, (index + name.Length));
        else
            nextChar = '\0';

        string qualifier;
        bool isQualified;
        string qualifiedName, lastSegment, precedingWord;

        int qualifierStart, dotIndex, lastDot, prefixEnd;

        // Context is gathered only for index 2 or beyond. At 0 or 1 the occurrence counts as
        // unqualified with no preceding word.
        if (index > 1)
        {
            // Only a dot directly before the name marks it as qualified. Other access forms or
            // spacing fall to the unqualified branch.
            if (line[index - 1] == '.')
                dotIndex = (index - 1);
            else
                dotIndex = -1;

            if (dotIndex > -1)
            {
                // The qualifier is the operand before the dot. precedingWord is then taken from
                // the text in front of the qualifier, not from the qualifier itself.
                qualifier = Constants.CPPGetNameBeforeBinarySymbol(line, dotIndex, false).TrimEnd();

                if (qualifier.Length > 0)
                {
                    isQualified = true;

                    qualifierStart = line.LastIndexOf(qualifier, (index - 1));
                    precedingWord = Constants.GetNamespaceAtEnd(line.Substring(0, qualifierStart));

                    // For code marked as coming from an assembly, members reached through System
                    // or a "System."-prefixed namespace are skipped. The 'S' test only avoids the
                    // string compares for other qualifiers.
                    if (systemMode == CodeOrigin.SystemAssemblyCode || systemMode == CodeOrigin.CustomAssemblyCode)
                    {
                        if (qualifier[0] == 'S')
                        {
                            if (qualifier == "System")
                                return true;

                            if (qualifier.IndexOf('.') > -1 && qualifier.StartsWith("System.", StringComparison.Ordinal))
                                return true;
                        }
                    }

                    // The qualifier is cleaned by ExtractOneOffConversionInstruction before it is
                    // split, so qualifiedName is built from the cleaned text.
                    qualifier = DorbevoCommonForConvertCPlusToJava.ExtractOneOffConversionInstruction(qualifier);

                    // qualifiedName keeps everything up to the last dot and re-appends the leading
                    // name of the last segment. For "a.b.c", lastDot is 3 and the result is
                    // "a.b.c". It is later looked up as qualifiedName + "." + name.
                    lastDot = Constants.LastIndexOfVariant(qualifier, '.', (qualifier.Length - 1), false);
                    prefixEnd = lastDot;

                    if (lastDot > -1)
                    {
                        lastSegment = Constants.GetVariableNameAtStart(qualifier.Substring(lastDot + 1));
                        qualifiedName = (qualifier.Substring(0, prefixEnd) + "." + lastSegment);
                    }
                    else
                    {
                        lastSegment = Constants.GetVariableNameAtStart(qualifier);
                        qualifiedName = lastSegment;
                    }
                }
                else
                {
                    // A dot with nothing readable before it is treated as unqualified. The
                    // qualifier start then falls back to the name's own index.
                    isQualified = false;
                    qualifiedName = "";
                    lastSegment = "";
                    precedingWord = "";
                    qualifierStart = index;
                }
            }
            else
            {
                // With no dot, the text before the name is read and precedingWord is taken from it
                // directly, for example a keyword in front of the name.
                qualifier = Constants.CPPGetNameBeforeBinarySymbol(line, index, false).TrimEnd();

                qualifier = DorbevoCommonForConvertCPlusToJava.ExtractOneOffConversionInstruction(qualifier);

                isQualified = false;
                qualifiedName = "";
                lastSegment = "";
                precedingWord = Constants.GetNamespaceAtEnd(qualifier);
                qualifierStart = index;
            }
        }
        else
        {
            qualifier = "";
            isQualified = false;
            qualifiedName = "";
            lastSegment = "";
            precedingWord = "";
            qualifierStart = index;
        }

        // In documentation comments, a name with no preceding word survives only when it is this,
        // super or base and starts the line. Any other name with no preceding word is rejected.
        // With a preceding word, anything other than _g1739._g1782 is rejected.
        if (filter != null && filter.IsDocComment)
        {
            if (precedingWord.Length == 0)
            {
                switch (name)
                {
                    case "this":
                    case "super":
                    case "base":
                        if (line.TrimStart().StartsWith(name, StringComparison.Ordinal))
                            break;
                        return true;
                    default:
                        return true;
                }
            }
            else if (precedingWord != _g1739._g1782)
                return true;
        }
        else if (precedingWord.Length > 0 && precedingWord == _g1739._g1782)
        {
            return true;
        }

        // For methods checked under a normal code-line filter, any text before the qualifier
        // rejects the match, with one exception. When that text, stripped of spaces, is exactly
        // "for(", the occurrence is kept, as in "for (Foo(); ...".
        if (qualifierStart > 0 && !(isField) && filter != null && !(filter.IsBeingCreated) && !(filter.IsLineComment) && !(filter.IsDocComment))
        {
            string prefix = line.Substring(0, qualifierStart).Trim();

            if (prefix.Length > 0)
                if (prefix.IndexOf('(') == -1 || prefix.Replace(" ", "") != "for(")
                    return true;
        }

        if (precedingWord.Length > 0)
        {
            // Any of these four preceding words rejects the occurrence, for fields and methods
            // alike.
            if (precedingWord == _g1739._g1787 || precedingWord == _g1739._g1790 || precedingWord == _g1739._g1777 || precedingWord == _g1739._g1789)
            {
                return true;
            }
        }

        // The following checks run for fields, and for methods when the filter marks an object
        // being created.
        if (isField || (filter != null && filter.IsBeingCreated))
        {
            if (index > 1)
            {
                if (LineBlockUtilities.IsParenthesizedCast(line, name, index))
                    return true;
            }

            if ((index + name.Length) < line.Length)
            {
                // A name inside angle brackets, preceded by '<' or ',' and followed by '>', ',' or
                // '<', is a type argument. In "List<Foo> x", Foo has '<' before it and '>' after
                // it, so it is skipped.
                if (nextChar == '>' || nextChar == ',' || nextChar == '<')
                {
                    if (line.IndexOf('<') > -1 && Constants.CharIsWithinParenthesesType(line, index, BracketType.Angle))
                    {
                        char previousChar = Constants.GetPreviousNonWhitespaceChar(line, (index - 1));

                        if (previousChar == '<' || previousChar == ',')
                            return true;
                    }
                }

                // With afterAssignmentOnly, a name followed by a space and then a known plain
                // variable name matches the "type variable" pattern, so it is rejected.
                if (afterAssignmentOnly && line[index + name.Length] == ' ')
                {
                    string followingWord = Constants.CPPGetNameAfterBinarySymbol(line, (index + name.Length - 1), false, false).Trim();

                    if (followingWord.Length > 0 && DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(followingWord))
                    {
                        if (SymbolTable.IsPlainVariable(followingWord))
                            return true;
                    }
                }
            }

            // An unqualified name used as the operand of typeof(...) in C#, GetType(...) in VB,
            // ::typeid in C++ or .class in Java is a type, not a member. Member calls such as
            // ".typeof(" are excluded from the rule.
            if (!isQualified && index > 1)
            {
                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
                {
                    if ((Constants.GetPreviousNonWhitespaceChar(line, (index - 1)) == '(') && line.Substring(0, index).TrimEnd().EndsWith("typeof(", StringComparison.Ordinal) && !line.Substring(0, index).TrimEnd().EndsWith(".typeof(", StringComparison.Ordinal))
                        return true;
                }
                else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                {
                    if ((Constants.GetPreviousNonWhitespaceChar(line, (index - 1)) == '(') && line.Substring(0, index).TrimEnd().EndsWith("GetType(", StringComparison.Ordinal) && !line.Substring(0, index).TrimEnd().EndsWith(".GetType(", StringComparison.Ordinal))
                        return true;
                }
                else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode)
                {
                    if ((index + name.Length) < line.Length && line[index + name.Length] == ':' && line.Substring(index + name.Length).StartsWith("::typeid", StringComparison.Ordinal))
                        return true;
                }
                else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                {
                    if ((index + name.Length) < line.Length && line[index + name.Length] == '.' && line.Substring(index + name.Length).StartsWith(".class", StringComparison.Ordinal))
                        return true;
                }

                // With no preceding word, a name followed by another word is rejected unless that
                // word is a type-test or logical operator of the source language. VB Is/IsNot are
                // also accepted when VB is the target.
                if (precedingWord.Length == 0)
                {
                    if (Constants.IsValidNameStartLetter(nextChar))
                    {
                        string nextWord = Constants.GetNamespaceAtStart(line.Substring(index + name.Length));

                        // The next character starts a name, but no word could be read, so the
                        // occurrence is rejected.
                        if (nextWord.Length == 0)
                            return true;

                        bool isOperator = false;

                        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
                        {
                            switch (nextWord)
                            {
                                case "is":
                                case "as":
                                case "in":
                                    isOperator = true;
                                    break;
                            }
                        }
                        else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                        {
                            switch (nextWord)
                            {
                                case "Is":
                                case "IsNot":
                                case "Or":
                                case "OrElse":
                                case "And":
                                case "AndAlso":
                                case "Then":
                                case "In":
                                case "As":
                                    isOperator = true;
                                    break;
                            }
                        }
                        else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                        {
                            if (nextWord == "instanceof" || nextWord == "is")
                                isOperator = true;
                        }
                        else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode)
                        {
                            if (nextWord == "in")
                                isOperator = true;
                        }

                        if (!(isOperator) && SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode)
                        {
                            switch (nextWord)
                            {
                                case "Is":
                                case "IsNot":
                                    isOperator = true;
                                    break;
                            }
                        }

                        if (!(isOperator))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // With VB as the target, a preceding "Of" (in any case) means the name sits in
                    // a generic argument list.
                    if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode)
                    {
                        if (Constants.StringEqualIgnoringCase(precedingWord, "Of"))
                        {
                            return true;
                        }
                    }

                    // The remaining checks apply only when the preceding word is a keyword of the
                    // current language. They reject declaration modifiers and VB "As". They also
                    // reject "new"/"New" only when a non-null, non-doc-comment filter is present,
                    // so field lookups, which pass no filter, keep "new Foo".
                    if (SettingsLanguagesAndKeywords.LanguageKeywordFunction.Invoke(precedingWord))
                    {
                        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                        {
                            switch (precedingWord)
                            {
                                case "As":
                                    return true;
                                case "New":
                                    if (filter != null && !(filter.IsDocComment))
                                        return true;
                                    break;
                            }
                        }
                        else
                        {
                            switch (precedingWord)
                            {
                                case "public":
                                case "private":
                                case "protected":
                                case "static":
                                case "const":
                                case "abstract":
                                    return true;
                                case "new":
                                    if (filter != null && !(filter.IsDocComment))
                                        return true;
                                    break;
                            }

                            if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
                            {
                                switch (precedingWord)
                                {
                                    case "internal":
                                    case "readonly":
                                    case "is":
                                    case "as":
                                    case "sealed":
                                    case "override":
                                        return true;
                                }
                            }
                            else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode)
                            {
                                switch (precedingWord)
                                {
                                    case "internal":
                                    case "initonly":
                                    case "literal":
                                        return true;
                                }
                            }
                            else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                            {
                                switch (precedingWord)
                                {
                                    case "instanceof":
                                    case "is":
                                    case "final":
                                        return true;
                                }

                                // Java only: a prefix equal to _g1739._g1767 followed by "("
                                // (ignoring spaces) also rejects the occurrence.
                                string lineStart = line.Substring(0, index).Trim();

                                if (lineStart.IndexOf('(') > -1 && lineStart.Replace(" ", "") == _g1739._g1767 + "(")
                                    return true;
                            }
                        }
                    }
                }
            }
        }

        // A field followed by '(' counts only when allowCall is set. A field followed by '<' must,
        // under afterAssignmentOnly, lie right of the first '='.
        if (isField)
        {
            if (nextChar == '(')
            {
                if (!(allowCall))
                    return true;
            }
            else if (nextChar == '<')
            {
                if (afterAssignmentOnly)
                {
                    int equalsPos = Constants.IndexOfVariant(line, '=', 0, false);

                    if (equalsPos == -1 || index < equalsPos)
                        return true;
                }
            }

            // At class-level scope, an unqualified name that SymbolTable knows as a local variable
            // refers to that local, so the class member is not matched.
            if (!(isQualified) && scope == Scope.ClassLevel && SymbolTable.IsLocalVariable(name))
            {
                return true;
            }
        }

        // Only FindMethodReference supplies a filter, so fields never reach these rules.
        if (filter != null)
        {
            // Without Simplify, a call (when calls are not allowed) is rejected in creation mode
            // or when it has any arguments. Anything else must be in creation mode, and its name
            // must not be a known plain, local or class variable.
            if (!(filter.Simplify))
            {
                if (nextChar == '(' && !allowCall)
                {
                    if (filter.IsBeingCreated)
                        return true;

                    int parenIndex = line.IndexOf('(', index);

                    if (Constants.GetChildOrParentString(line, parenIndex, BracketType.Round).Trim().Length > 0)
                        return true;
                }
                else
                {
                    if (!(filter.IsBeingCreated))
                        return true;

                    if (isQualified)
                    {
                        if (SymbolTable.IsPlainVariable(qualifiedName + "." + name))
                            return true;
                    }
                    else
                    {
                        if (SymbolTable.IsLocalVariable(name))
                        {
                            return true;
                        }
                        else if (SymbolTable.IsClassVariable(name, out bool ignored))
                        {
                            return true;
                        }
                    }
                }
            }

            // Outside creation mode, the name must be followed by '('. A bare name, or one at the
            // end of the line, is rejected.
            if (!(filter.IsBeingCreated))
            {
                if (line.Length > (index + name.Length))
                {
                    string rest = line.Substring(index + name.Length).Trim();

                    if (rest.Length > 0 && rest[0] == '(')
                    {
                        // A positive IndentSpaces bounds the argument count from above, and
                        // CurrentLineSpaces bounds it from below. With 2 and 1, "Foo()" (0
                        // arguments) and "Foo(a, b, c)" (3 arguments) are both rejected.
                        if (filter.IndentSpaces > 0)
                        {
                            int openParen = line.IndexOf('(', index);
                            int closeParen = Constants.GetPositionCloseSymbol(line, openParen, BracketType.Round);
                            string arguments = Constants.GetChildOrParentString(line, openParen, closeParen).Trim();
                            int argumentCount;

                            // Empty argument text counts as zero arguments. Otherwise the count is
                            // the number of parts SplitIgnoringNested produces on ','.
                            if (arguments.Length == 0)
                                argumentCount = 0;
                            else
                                argumentCount = Constants.SplitIgnoringNested(arguments, ',').Length;

                            if (argumentCount > filter.IndentSpaces || argumentCount < filter.CurrentLineSpaces)
                                return true;
                        }

                        if (!(filter.IsLineComment))
                        {
                            int openIndex = line.IndexOf('(', index);
                            int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);

                            // Outside line comments, a call whose closing ')' is immediately
                            // followed by '.' is the start of a chain, and it is rejected.
                            if (closeIndex > -1 && (closeIndex + 1) < line.Length && line[closeIndex + 1] == '.')
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Trims expression and writes the trimmed text back through ref. Any trailing ".get(...)" or
    /// ".at(...)" is also removed from it. The expression is then split at its last dot into owner
    /// and memberName. Example: "obj-&gt;items.at(2)" becomes "obj-&gt;items" with isAccessorCall
    /// true, and yields member "items", owner "obj" and hasOwner true.
    /// </summary>
    internal static void ParseMemberExpression(ref string expression, out string memberName, out string owner, out bool hasOwner, out bool isAccessorCall)
    {
        memberName = "";
        owner = "";
        hasOwner = false;

        expression = expression.Trim();

        isAccessorCall = false;

        if (expression.Length == 0)
            return;

        // ".at" is tried only when ".get" did not match, so at most one accessor suffix is
        // removed.
        isAccessorCall = StripGetCall(ref expression);  // if it is a property

        if (!(isAccessorCall))
        {
            isAccessorCall = StripAtCall(ref expression);
        }

        char firstChar = expression[0];

        // Only expressions starting with a name character or '(' are parsed. Anything else leaves
        // all outputs empty or false.
        if (!(Constants.IsValidNameLetter(firstChar)) && firstChar != '(')
            return;

        // A parenthesized start followed directly by a name, as in "(T)x", is a cast, so it is not
        // parsed.
        if (firstChar == '(')
        {
            int closeIndex = Constants.GetPositionCloseSymbol(expression, 0, BracketType.Round);

            if (closeIndex > -1 && closeIndex < expression.Length - 1)
            {
                char afterChar = Constants.GetNextNonWhitespaceChar(expression, closeIndex + 1);

                if (Constants.IsValidNameLetter(afterChar))
                    return;
            }
        }

        string text = expression;

        // Only the local copy is normalized to dots. The expression written back keeps its
        // original "::" and "->".
        text = text.Replace("::", ".").Replace("->", ".");

        // A trailing index is dropped, along with a call directly before it: "a.f(x)[i]" becomes
        // "a.f". An opening bracket or parenthesis at position 0 stops parsing.
        if (text[text.Length - 1] == ']')
        {
            int bracketStart = Constants.GetIndexStartSymbol(text, (text.Length - 1), BracketType.Square);

            if (bracketStart > 0)
            {
                text = text.Substring(0, bracketStart).TrimEnd();

                if (text[text.Length - 1] == ')')
                {
                    int parenStart = Constants.GetPositionOpenSymbol(text, (text.Length - 1), BracketType.Round);

                    if (parenStart > 0)
                    {
                        text = text.Substring(0, parenStart).TrimEnd();
                    }
                    else
                    {
                        return;
                    }
                }
            }
            else
            {
                return;
            }
        }
        else if (text[text.Length - 1] == ')')
        {
            // A trailing call is dropped so the member name ends the text. "a.f(x)" becomes "a.f".
            int callStart = Constants.GetPositionOpenSymbol(text, (text.Length - 1), BracketType.Round);

            if (callStart > 0)
                text = text.Substring(0, callStart).TrimEnd();
            else
                return;
        }

        int lastDot = Constants.LastIndexOfVariant(text, '.', (text.Length - 1), true);

        if (lastDot > -1)
        {
            // Splitting happens only when everything after the last dot is exactly one name as
            // read by CPPGetNameAfterBinarySymbol.
            if (Constants.CPPGetNameAfterBinarySymbol(text, lastDot, false, false) == text.Substring(lastDot + 1))
            {
                memberName = Constants.GetVariableNameAtStart(text.Substring(lastDot + 1));
                owner = Constants.CPPGetNameBeforeBinarySymbol(text, lastDot, false);

                if (owner.Length > 0)
                {
                    // When the owner operand does not cover all the text before the dot, the
                    // method returns with memberName and owner filled in but hasOwner still false.
                    if (owner.Length < text.Substring(0, lastDot).Length)
                    {
                        return;
                    }

                    hasOwner = true;

                    // An owner that starts with a parenthesized group followed by more text keeps
                    // only the text after the ')'. For example, "(Foo)bar" becomes "bar".
                    if (owner[0] == '(')
                    {
                        int closeParen = Constants.GetPositionCloseSymbol(owner, 0, BracketType.Round);

                        if (closeParen > -1 && closeParen != (owner.Length - 1) && (closeParen + 1) < owner.Length)
                        {
                            owner = owner.Substring(closeParen + 1).Trim();
                        }
                    }
                }
            }
        }
        else if ((Constants.CPPGetNameAfterBinarySymbol("." + text, 0, false, false)) == text)
        {
            // With no dot, a leading "." is prepended so the same after-operator reader confirms
            // that the whole text is one name.
            memberName = Constants.GetVariableNameAtStart(text);
        }
    }

    /// <summary>
    /// Removes a trailing ".at(...)" call and returns true. "v.at(3)" becomes "v". The ".at" must
    /// sit directly before the '(' that matches the final ')'.
    /// </summary>
    private static bool StripAtCall(ref string expression)
    {
        if (expression.Length > 0 && expression[expression.Length - 1] == ')')
        {
            int openParen = Constants.GetPositionOpenSymbol(expression, (expression.Length - 1), BracketType.Round);

            if (openParen > -1 && expression.Substring(0, openParen).EndsWith(".at", StringComparison.Ordinal))
            {
                int suffixIndex = expression.LastIndexOf(".at", openParen);

                expression = expression.Substring(0, suffixIndex);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same as StripAtCall for a trailing ".get(...)". "p.get()" becomes "p".
    /// </summary>
    private static bool StripGetCall(ref string expression)
    {
        if (expression.Length > 0 && expression[expression.Length - 1] == ')')
        {
            int openParen = Constants.GetPositionOpenSymbol(expression, (expression.Length - 1), BracketType.Round);

            if (openParen > -1 && expression.Substring(0, openParen).EndsWith(".get", StringComparison.Ordinal))
            {
                int suffixIndex = expression.LastIndexOf(".get", openParen);

                expression = expression.Substring(0, suffixIndex);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Checks the shape of an expression against a member category. Fields must not end in a call.
    /// Methods must end in one. Properties may end in one only when allowCall is set or the name
    /// starts with "get". Argument counts are then checked against minArguments and maxArguments.
    /// </summary>
    internal static bool ExpressionMatchesMemberKind(string expression, MemberCategory memberKind, string memberName, int maxArguments, int minArguments, bool allowCall, out bool isIndexed)
    {
        isIndexed = false;

        if (expression.Length == 0)
            return false;

        // isIndexed is set whenever the expression ends with ']'. The index part is stripped only
        // when its opening bracket is past position 0.
        if (expression[expression.Length - 1] == ']')
        {
            int bracketStart = Constants.GetIndexStartSymbol(expression, (expression.Length - 1), BracketType.Square);

            if (bracketStart > 0)
            {
                expression = expression.Substring(0, bracketStart).TrimEnd();
            }

            isIndexed = true;
        }

        bool endsWithCall = (expression[expression.Length - 1] == ')');

        if (endsWithCall)
        {
            if (memberKind == MemberCategory.Fields)
                return false;

            if (memberKind == MemberCategory.Properties && !allowCall && !(memberName.StartsWith("get", StringComparison.Ordinal)))
                return false;
        }
        else if (memberKind == MemberCategory.Methods)
            return false;

        if (memberKind == MemberCategory.Methods || memberKind == MemberCategory.Properties)
        {
            if (endsWithCall)
            {
                int openParen = Constants.GetPositionOpenSymbol(expression, (expression.Length - 1), BracketType.Round);

                if (openParen == -1)
                    return false;

                // Worked example: with minArguments 1 and maxArguments 2, "f(a, b, c)" splits into
                // 3 parts and fails. "f()" fails because minArguments is above 0.
                string arguments = Constants.GetChildOrParentString(expression, openParen, BracketType.Round).Trim();

                if (arguments.Length == 0)
                {
                    if (minArguments > 0)
                        return false;
                }
                else if (maxArguments == 0)        // property
                {
                    // Arguments given to a member allowing none are accepted only for an indexed
                    // property.
                    if (!(isIndexed) || memberKind != MemberCategory.Properties)
                        return false;
                }
                else
                {
                    string[] parts = Constants.SplitIgnoringNested(arguments, ',');

                    if (parts.Length < minArguments || parts.Length > maxArguments)
                        return false;
                }
            }
            else if (memberKind == MemberCategory.Methods)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Returns true only when all four conditions hold. The member is not followed by '(' or '='.
    /// The character before the dot is not ')'. The member is not ToString or GetEnumerator.
    /// SettingsLanguagesAndKeywords.HasMemorySemantics accepts the owner.
    /// </summary>
    private static bool IsExcludedOwner(string line, string owner, string name, int index)
    {
        char nextChar;

        if ((index + name.Length) < line.Length)
            nextChar = Constants.GetNextNonWhitespaceChar(line, (index + name.Length));
        else
            nextChar = '\0';

        switch (nextChar)
        {
            case '(':
            case '=':
                break;
            default:
                // index - 2 is the character before the access dot. Requiring index > 1 keeps that
                // read inside the string.
                if (index > 1 && line[index - 2] != ')'
                    && name != "ToString" && name != "GetEnumerator")
                {
                    if (SettingsLanguagesAndKeywords.HasMemorySemantics(owner))
                    {
                        return true;
                    }
                }

                break;
        }

        return false;
    }
}
