/*
 * Decides whether a type name written in source refers to a given fully qualified name, allowing
 * for the current namespace, import scopes, the type being processed and a base class. IsMatch
 * tries its checks in order and returns on the first success: a direct or in-scope match through
 * MatchesInScope, a class lookup, equal data-type kinds, the name qualified by the current type,
 * the name qualified by NspaceObjects.Spce, and finally common System namespaces. MatchesInScope
 * tries the current namespace and then each import through MatchesImport. IsDifferentType builds
 * on IsMatch to tell whether a candidate type differs from a target. Much of the context comes
 * from static state in NspaceObjects and Globals.
 */
using System;
using System.Collections.Generic;
using JavaConverter;
using LangTrans;

internal static class TypeNameMatcher
{
    /// <summary>
    /// Joins the stack bottom to top with dots; Stack.CopyTo writes the top first, so the loop runs
    /// backwards. For example, pushing 'A' then 'B' gives parts ['B','A'] and the result 'A.B'.
    /// Empty entries are skipped, and a null or empty stack gives ''.
    /// </summary>
    internal static string JoinNamespaceStack(Stack<string> namespaces)
    {
        if (namespaces != null && namespaces.Count > 0)
        {
            var parts = new string[namespaces.Count];
            namespaces.CopyTo(parts, 0);
            var result = "";
            for (var i = parts.Length - 1; i > -1; i--)
            {
                if (result.Length == 0)
                {
                    result = parts[i];
                    continue;
                }

                if (parts[i].Length <= 0)
                {
                    continue;
                }

                result = result + "." + parts[i];
            }

            return result;
        }

        return "";
    }

    /// <summary>
    /// Uses NspaceObjects.DfltMember as the current namespace and Globals.UsingScopes as the import
    /// groups.
    /// </summary>
    internal static bool IsMatch(string typeName, string fullName)
    {
        return IsMatch(typeName, fullName, NspaceObjects.DfltMember, Globals.UsingScopes);
    }

    internal static bool IsMatch(string typeName, string fullName, string currentNamespace, List<List<string>> importGroups)
    {
        // The C++ separators '::' and '->' become '.', so 'std::vector' and 'std.vector' compare
        // equal.
        typeName = typeName.Replace("::", ".").Replace("->", ".");
        fullName = fullName.Replace("::", ".").Replace("->", ".");
        if (fullName.Length >= typeName.Length)
        {
            if (MatchesInScope(typeName, fullName, currentNamespace, importGroups))
            {
                return true;
            }

            if (NspaceObjects.ContainsClass(typeName, fullName))
            {
                return true;
            }
        }

        // This check runs even when fullName is shorter, so two names mapped to the same DataType
        // kind match whatever their spelling; DataType.None never matches this way.
        var kind = DataTypeHelper.GetDataType(typeName);
        if (kind != DataType.None && DataTypeHelper.GetDataType(fullName) == kind)
        {
            return true;
        }

        if (fullName.Length < typeName.Length)
        {
            return false;
        }

        // Generic arguments are stripped from the current type before qualifying: 'Map<K, V>'
        // becomes 'Map' and 'List(Of T)' becomes 'List'. A ')' suffix without '(Of ' leaves the
        // name whole.
        var currentType = NspaceObjects.CurrentUses;
        if (currentType.Length > 0)
        {
            if (currentType[currentType.Length - 1] == '>')
            {
                var openIndex = Constants.GetPositionOpenSymbol(currentType, currentType.Length - 1, BracketType.Angle);
                if (openIndex > -1)
                {
                    currentType = currentType.Substring(0, openIndex).TrimEnd();
                }
            }
            else if (currentType[currentType.Length - 1] == ')')
            {
                var openParenIndex = Constants.GetPositionOpenSymbol(currentType, currentType.Length - 1, BracketType.Round);
                if (openParenIndex > -1 && currentType.Substring(openParenIndex).StartsWith("(Of "))
                {
                    currentType = currentType.Substring(0, openParenIndex).TrimEnd();
                }
            }

            // The prefix is skipped when the name already contains the current type followed by a
            // dot; an empty name tests the current type itself.
            if (typeName.Length == 0 || typeName.IndexOf(currentType + ".", StringComparison.Ordinal) == -1)
            {
                var qualifiedName = typeName.Length == 0 ? currentType : currentType + "." + typeName;
                if (MatchesInScope(qualifiedName, fullName, currentNamespace, importGroups))
                {
                    return true;
                }
            }
        }

        if (NspaceObjects.Narrant > 0)
        {
            var caseTypeBaseClass = NspaceObjects.Spce;
            if (caseTypeBaseClass.Length > 0 && (typeName.Length == 0 || typeName.IndexOf(caseTypeBaseClass + ".", StringComparison.Ordinal) == -1))
            {
                // When Spce is dotted and already ends with '.' plus the name, it is used as is:
                // Spce 'Ns.Outer' with the name 'Outer' gives 'Ns.Outer', not 'Ns.Outer.Outer'.
                var baseQualifiedName = typeName.Length == 0 ? caseTypeBaseClass : (caseTypeBaseClass.IndexOf('.') > -1 && caseTypeBaseClass.EndsWith("." + typeName, StringComparison.Ordinal) ? caseTypeBaseClass : caseTypeBaseClass + "." + typeName);
                if (MatchesInScope(baseQualifiedName, fullName, currentNamespace, importGroups))
                {
                    return true;
                }
            }
        }

        // When NspaceObjects.FromIsCs is set, the name also matches System, System.Data,
        // System.Text, System.Collections or System.Collections.Generic plus the name. The
        // comparison ignores case for a C++ target and is ordinal for a C# target; other targets
        // skip this check.
        if (fullName.IndexOf('.') > -1 && NspaceObjects.FromIsCs && typeName.Length > 0)
        {
            if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode)
            {
                if (Constants.StringStartsWithIgnoringCase(fullName, "System.") && (Constants.StringEqualIgnoringCase(fullName, "System." + typeName) || Constants.StringEqualIgnoringCase(fullName, "System.Data." + typeName) || Constants.StringEqualIgnoringCase(fullName, "System.Text." + typeName) || Constants.StringEqualIgnoringCase(fullName, "System.Collections." + typeName) || Constants.StringEqualIgnoringCase(fullName, "System.Collections.Generic." + typeName)))
                {
                    return true;
                }
            }
            else if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CSharpCode && fullName.StartsWith("System.", StringComparison.Ordinal) && (fullName == "System." + typeName || fullName == "System.Data." + typeName || fullName == "System.Text." + typeName || fullName == "System.Collections." + typeName || fullName == "System.Collections.Generic." + typeName))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A non-empty name must equal fullName or be its trailing dotted segments: 'C' or 'B.C' can
    /// match 'A.B.C', but 'X.C' cannot. It then matches when the current namespace equals or sits
    /// inside the qualifier: 'A.B.C' with 'C' gives the prefix 'A.B', matched by 'A.B' or 'A.B.D'.
    /// Otherwise the current namespace, and then each import in each group, goes through
    /// MatchesImport.
    /// </summary>
    private static bool MatchesInScope(string typeName, string fullName, string currentNamespace, List<List<string>> importGroups)
    {
        if (typeName.Length > 0)
        {
            if (fullName.Length < typeName.Length)
            {
                return false;
            }

            if (typeName == fullName)
            {
                return true;
            }

            if (fullName.IndexOf('.') <= -1 || !fullName.EndsWith("." + typeName, StringComparison.Ordinal))
            {
                return false;
            }
        }

        if (currentNamespace.Length > 0)
        {
            if (fullName.IndexOf('.') > -1 && fullName.EndsWith("." + typeName))
            {
                string prefix;
                var inNamespace = currentNamespace == (prefix = fullName.Substring(0, fullName.Length - typeName.Length - 1)) || currentNamespace.StartsWith(prefix + ".");

                if (inNamespace)
                {
                    return true;
                }
            }

            if (MatchesImport(typeName, fullName, currentNamespace))
            {
                return true;
            }
        }

        if (importGroups != null)
        {
            foreach (var group in importGroups)
            {
                foreach (var import in group)
                {
                    var matches = MatchesImport(typeName, fullName, import);

                    if (matches)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Matches when the import equals, or sits inside, the name one level up from fullName as
    /// CPPGetNamespaceUpOneLevel returns it, or fullName itself when that result is empty. A
    /// non-empty name also requires fullName to end with '.' plus the name and the import to be
    /// non-empty.
    /// </summary>
    private static bool MatchesImport(string typeName, string fullName, string import)
    {
        if (typeName.Length == 0)
        {
            var containingName = Constants.CPPGetNamespaceUpOneLevel(fullName);
            if (containingName.Length == 0)
            {
                if (import == fullName || import.StartsWith(fullName + ".", StringComparison.Ordinal))
                {
                    return true;
                }
            }
            else if (import == containingName || import.StartsWith(containingName + ".", StringComparison.Ordinal))
            {
                return true;
            }
        }
        else if (import.Length > 0 && fullName.EndsWith("." + typeName, StringComparison.Ordinal))
        {
            var containingName = Constants.CPPGetNamespaceUpOneLevel(fullName);
            if (containingName.Length == 0)
            {
                if (import == fullName || import.StartsWith(fullName + ".", StringComparison.Ordinal))
                {
                    return true;
                }
            }
            else if (import == containingName || import.StartsWith(containingName + ".", StringComparison.Ordinal))
            {
                return true;
            }

            // Also matches when the import and the written name together account for every
            // character of fullName except dots: import 'A.B', name 'C' and fullName 'A.B.C' give
            // 2 + 1 >= 3, while fullName 'A.B.X.C' gives 3 < 4.
            if (fullName.StartsWith(import + ".", StringComparison.Ordinal) && import.Replace(".", "").Length + typeName.Replace(".", "").Length >= fullName.Replace(".", "").Length)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false when the candidate is the same as, or derives from, the target type, and true
    /// otherwise; an empty candidate always counts as different. At class level, a resolved
    /// candidate is compared with fullName and each ';'-separated alternate name. An unresolved
    /// candidate is first mapped through GetExpressionTypeName and then compared with typeName,
    /// optionally qualified by NspaceObjects.WholeTypeNames, or with its base types.
    /// </summary>
    internal static bool IsDifferentType(Scope scope, string fullName, bool hasTypeArguments, string alternateNames, bool isResolved, string candidate, string typeName, CodeOrigin context)
    {
        if (candidate.Length == 0)
        {
            return true;
        }

        if (scope == Scope.ClassLevel)
        {
            if (isResolved)
            {
                if (IsMatch(candidate, fullName))
                {
                    return false;
                }

                if (alternateNames.Length > 0)
                {
                    var names = Constants.SplitIgnoringNested(alternateNames.Trim(new char[]
                        {
                            ';'
                        }), ';');
                    for (var i = 0; i < names.Length; i++)
                    {
                        if (IsMatch(candidate, names[i]))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }

            if (candidate == _g1739._g1816 || candidate == _g1739._g1815)
            {
                return false;
            }

            var resolvedName = DataTypeHelper.GetExpressionTypeName(candidate);
            if (resolvedName.Length > 0)
            {
                var caseTypeNameSpace = NspaceObjects.WholeTypeNames;
                string qualifiedTypeName;
                if (caseTypeNameSpace.Length > 0)
                {
                    qualifiedTypeName = caseTypeNameSpace + "." + typeName;
                }
                else
                {
                    qualifiedTypeName = typeName;
                }

                if (resolvedName == typeName || (caseTypeNameSpace.Length > 0 && resolvedName == qualifiedTypeName))
                {
                    return false;
                }

                if (SymbolTable.InheritsFrom(resolvedName, typeName))
                {
                    return false;
                }

                return true;
            }

            return true;
        }
        else
        {
            // Outside class level, a resolved candidate matches fullName either directly or
            // through SymbolTable.InheritsFrom.
            if (isResolved)
            {
                if (IsMatch(candidate, fullName))
                {
                    return false;
                }

                if (SymbolTable.InheritsFrom(candidate, fullName))
                {
                    return false;
                }

                return true;
            }

            if (!isResolved || SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode)
            {
                // An unresolved candidate is split into a base name, type arguments and a member
                // name. A member access counts as different, and a match also requires type
                // arguments to be present exactly when hasTypeArguments is set.
                DataTypeHelper.TryGetExpressionType(candidate, out var baseName, out var typeArguments, out var memberName);
                if (baseName.Length > 0)
                {
                    if (memberName.Length > 0)
                    {
                        return true;
                    }

                    if (hasTypeArguments == (typeArguments.Length > 0) && IsMatch(baseName, fullName))
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        return false;
    }
}
