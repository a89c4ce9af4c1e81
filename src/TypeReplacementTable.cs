/*
 * Keeps a table that maps type names to replacement text and rewrites source lines with it. The
 * static constructor and LoadFromSettings fill the table from TorbeLio.TypeReplacementsList.
 * ApplyReplacements maps each key through DorbevoConvertUtil.MapStdTypeToClassicType, then looks
 * for its full, "::" and short forms in the line. For keys with a "<?>" or "(Of ?)" marker, it
 * carries the type arguments found in the line into the replacement through ReadTypeArguments and
 * ApplyTypeArguments. FindOriginalTypeName and GetMatchingReplacement search the same table, in
 * reverse and by TypeNameMatcher. SaveReplacements installs a new table and writes it back to the
 * settings list.
 */
using System.Collections.Generic;
using System;

internal static class TypeReplacementTable
{
    /// <summary>
    /// Keys are type names as the conversion source writes them, and values are their replacements.
    /// An empty value disables a key for ApplyReplacements and FindOriginalTypeName.
    /// </summary>
    private static Dictionary<string, string> _replacements;

    static TypeReplacementTable()
    {
        _replacements = new Dictionary<string, string>();

        // The table is filled once, on first use of the class. Later reloads need an explicit
        // LoadFromSettings call.
        LoadFromSettings();
    }

    internal static void LoadFromSettings()
    {
        // Clearing first means entries removed from the settings also disappear from the table.
        _replacements.Clear();

        var settings = TorbeLio.TypeReplacementsList;

        foreach (string key in settings.Keys)
        {
            if (_replacements.ContainsKey(key))
                return;

            _replacements.Add(key, settings[key]);
        }
    }

    /// <summary>
    /// Exact, case-sensitive key lookup using the dictionary's default comparer. A missing type
    /// yields "" rather than null.
    /// </summary>
    internal static string GetReplacement(string typeName)
    {
        if (_replacements.ContainsKey(typeName))
            return _replacements[typeName];

        return "";
    }

    /// <summary>
    /// Reverse lookup: returns the first key, in enumeration order, whose replacement matches type
    /// (with genericPart), or "" if none does. Replacements with a generic marker match by base
    /// name. Generic ones without a marker must equal type + genericPart. Plain ones must equal
    /// type.
    /// </summary>
    internal static string FindOriginalTypeName(string type, string genericPart)
    {
        foreach (string key in _replacements.Keys)
        {
            string replacement = _replacements[key];

            if (replacement.Length > 0)
            {
                if ((SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && replacement.Contains("(Of ")) || (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode && replacement.IndexOf('<') > -1))
                {
                    int markerIndex;

                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                        markerIndex = replacement.IndexOf("(Of ?)");
                    else
                        markerIndex = replacement.IndexOf("<?>");

                    if (markerIndex > -1)
                    {
                        string baseName = replacement.Substring(0, markerIndex);

                        if (genericPart.Length == 0)
                        {
                            // Without separate generic text, the type must contain a nested name
                            // after its generic arguments. Example: replacement "Map<?>.Entry"
                            // gives baseName "Map" and suffix ".Entry", so "Map<K,V>.Entry"
                            // returns its key.
                            if ((SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && type.IndexOf(").") > -1) || (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode && type.IndexOf(">.") > -1))
                            {
                                int markerEnd;

                                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                                    markerEnd = Constants.GetPositionCloseSymbol(replacement, markerIndex, BracketType.Round);
                                else
                                    markerEnd = Constants.GetIndexCloseAngleBracket(replacement, markerIndex);

                                // When the marker closes the replacement, there is no suffix to
                                // compare in this path, so the key is passed over.
                                if (markerEnd >= replacement.Length - 1)
                                    continue;

                                string suffix = replacement.Substring(markerEnd + 1);

                                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                                {
                                    if (type.StartsWith(baseName + "(Of ") && type.EndsWith(")" + suffix))
                                    {
                                        return key;
                                    }
                                }
                                else
                                {
                                    if (type.StartsWith(baseName + "<") && type.EndsWith(">" + suffix))
                                        return key;
                                }
                            }
                        }
                        else
                        {
                            // With separate generic text, only the base name before the marker
                            // needs to equal the type.
                            if (baseName == type && genericPart.Length > 0)
                                return key;
                        }
                    }
                    else
                    {
                        if (replacement == type + genericPart)
                            return key;
                    }
                }
                else if (replacement == type)
                {
                    return key;
                }
            }
        }

        return "";
    }

    /// <summary>
    /// Returns the replacement for the first key that TypeNameMatcher.IsMatch accepts for type, or
    /// "" when none matches.
    /// </summary>
    internal static string GetMatchingReplacement(string type)
    {
        foreach (string key in _replacements.Keys)
        {
            if (TypeNameMatcher.IsMatch(type, key))
                return _replacements[key];
        }

        return "";
    }

    /// <summary>
    /// An existing key keeps its value. The settings list is not updated here.
    /// </summary>
    internal static void AddTypeReplacement(string key, string value)
    {
        if (!(_replacements.ContainsKey(key)))
            _replacements.Add(key, value);
    }

    /// <summary>
    /// Each read builds a new dictionary, so callers can edit the result without changing the live
    /// table.
    /// </summary>
    internal static Dictionary<string, string> ReplacementsCopy
    {
        get
        {
            var copy = new Dictionary<string, string>();

            foreach (string key in _replacements.Keys)
            {
                copy.Add(key, _replacements[key]);
            }

            return copy;
        }
    }

    /// <summary>
    /// The passed dictionary itself becomes the table, so later edits to it by the caller change
    /// the table too. The settings list is cleared and refilled to match.
    /// </summary>
    internal static void SaveReplacements(Dictionary<string, string> replacements)
    {
        _replacements = replacements;

        var settings = TorbeLio.TypeReplacementsList;
        settings.Clear();

        foreach (string key in _replacements.Keys)
        {
            settings.Add(key, _replacements[key]);
        }
    }

    internal static void ApplyReplacements(ref string line)
    {
        // Empty lines and lines holding only a brace cannot contain type names.
        if (line.Length == 0 || line.Trim() == "{" || line.Trim() == "}")
            return;

        // Collects the replacement texts already written into this line; only the keys are used. A
        // later non-generic key is abandoned when an earlier replacement starts with that key plus
        // a separator, so its name inside inserted text is not rewritten again.
        Dictionary<string, string> replaced = new Dictionary<string, string>();

        foreach (string key in _replacements.Keys)
        {
            if (_replacements[key].Length > 0)
            {
                string replacement;

                // For C++ source, dotted replacement names are written with "::".
                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode)
                    replacement = _replacements[key].Replace(".", "::");
                else
                    replacement = _replacements[key];

                // The search uses the key as mapped by DorbevoConvertUtil.MapStdTypeToClassicType,
                // not the stored key itself.
                string source = DorbevoConvertUtil.MapStdTypeToClassicType(key);

                int markerIndex;

                // The marker form here follows TargetLanguage, while ApplyTypeArguments picks the
                // marker by Language.
                if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode)
                    markerIndex = source.IndexOf("(Of ?)");
                else
                    markerIndex = source.IndexOf("<?>");

                if (markerIndex > -1)
                {
                    string baseName = source.Substring(0, markerIndex);

                    int markerEnd;

                    if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode)
                        markerEnd = Constants.GetPositionCloseSymbol(source, markerIndex, BracketType.Round);      // Of (?)
                    else
                        markerEnd = Constants.GetIndexCloseAngleBracket(source, markerIndex);                    // <?>

                    string suffix;

                    if (markerEnd == source.Length - 1)
                        suffix = "";
                    else
                        suffix = source.Substring(markerEnd + 1).TrimEnd();

                    int index = -1;

                    // Each search resumes one past the previous hit. ReplaceTypeName edits line in
                    // place between hits.
                    while ((index = Constants.IndexOfVariantFromLeftOperand(line, baseName, index + 1, false, true)) > -1)
                    {
                        // Example: key "List<?>" with replacement "ArrayList<?>" on line
                        // "List<int> a" gives typeArguments "<int>" and argumentsEnd 8.
                        // "List<int>" is then replaced by "ArrayList<int>".
                        string typeArguments = ReadTypeArguments(line, baseName, index, suffix, out int argumentsEnd);

                        // An occurrence of the base name without type arguments is left unchanged.
                        if (argumentsEnd == -1)
                            continue;

                        // A suffix, when present, must start right after the closing bracket,
                        // compared ignoring case.
                        if (suffix.Length > 0 && !Constants.StringStartsWithIgnoringCase(line.Substring(argumentsEnd + 1), suffix, false, true))
                            continue;

                        string found = baseName + typeArguments + suffix;
                        string newText = ApplyTypeArguments(replacement, typeArguments);

                        ReplacementHelper.ReplaceTypeName(ref line, index, found, newText);
                    }

                    // With C++ as source or target, the base name is also searched in its "::"
                    // form.
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode || SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode)
                    {
                        string cppBaseName = baseName.Replace(".", "::");
                        index = -1;

                        while ((index = Constants.IndexOfVariantFromLeftOperand(line, cppBaseName, index + 1, false, true)) > -1)
                        {
                            string typeArguments = ReadTypeArguments(line, cppBaseName, index, suffix, out int argumentsEnd);

                            if (argumentsEnd == -1)
                                continue;

                            if (suffix.Length > 0 && !Constants.StringStartsWithIgnoringCase(line.Substring(argumentsEnd + 1), suffix, false, true))
                                continue;

                            string found = cppBaseName + typeArguments + suffix;
                            string newText = ApplyTypeArguments(replacement, typeArguments);

                            ReplacementHelper.ReplaceTypeName(ref line, index, found, newText);
                        }
                    }

                    // For a qualified source name, the name from GetNamespaceFromParentChildString
                    // is also searched. It is replaced only where TypeNameMatcher.IsMatch pairs it
                    // with the full base name.
                    if (source.Contains(".") || (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode && source.Contains("::")))
                    {
                        string shortName = Constants.GetNamespaceFromParentChildString(baseName);
                        index = -1;

                        while ((index = Constants.IndexOfVariantFromLeftOperand(line, shortName, index + 1, false, true)) > -1)
                        {
                            if (TypeNameMatcher.IsMatch(shortName, baseName))
                            {
                                string typeArguments = ReadTypeArguments(line, shortName, index, suffix, out int argumentsEnd);

                                if (argumentsEnd == -1)
                                    continue;

                                if (suffix.Length > 0 && !Constants.StringStartsWithIgnoringCase(line.Substring(argumentsEnd + 1), suffix, false, true))
                                    continue;

                                string found = shortName + typeArguments + suffix;
                                string newText = ApplyTypeArguments(replacement, typeArguments);

                                ReplacementHelper.ReplaceTypeName(ref line, index, found, newText);
                            }
                        }
                    }
                }
                else
                {
                    // Non-generic key: skip is set when the source name is found after an earlier
                    // replacement beginning with it plus a separator. Once set, the rest of this
                    // key's passes are abandoned.
                    bool skip = false;
                    int position = -1;

                    while ((position = Constants.IndexOfVariantFromLeftOperand(line, source, position + 1, false, true)) > -1)
                    {
                        foreach (string done in replaced.Keys)
                        {
                            if (done.StartsWith(source + "."))
                            {
                                skip = true;
                                break;
                            }
                        }

                        if (skip)
                            break;

                        ReplacementHelper.ReplaceTypeName(ref line, position, source, replacement);

                        // Recorded so that later keys can detect text that this replacement
                        // inserted.
                        if (!(replaced.ContainsKey(replacement)))
                            replaced.Add(replacement, null);
                    }

                    if (!skip)
                    {
                        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode || SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode)
                        {
                            string cppSource = source.Replace(".", "::");
                            position = -1;

                            while ((position = Constants.IndexOfVariantFromLeftOperand(line, cppSource, position + 1, false, true)) > -1)
                            {
                                foreach (string done in replaced.Keys)
                                {
                                    if (done.StartsWith(cppSource + "::"))
                                    {
                                        skip = true;
                                        break;
                                    }
                                }

                                if (skip)
                                    break;

                                ReplacementHelper.ReplaceTypeName(ref line, position, cppSource, replacement);

                                if (!(replaced.ContainsKey(replacement)))
                                    replaced.Add(replacement, null);
                            }

                            // Moves on to the next key, so the short-name pass is skipped as well.
                            if (skip)
                                continue;
                        }

                        // Same short-name pass as for generic keys, without type arguments.
                        if (source.Contains(".") || (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode && source.Contains("::")))
                        {
                            string shortSource = Constants.GetNamespaceFromParentChildString(source);
                            position = -1;

                            while ((position = Constants.IndexOfVariantFromLeftOperand(line, shortSource, position + 1, false, true)) > -1)
                            {
                                if (TypeNameMatcher.IsMatch(shortSource, source))
                                {
                                    ReplacementHelper.ReplaceTypeName(ref line, position, shortSource, replacement);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the bracketed type-argument text that follows the name, either "&lt;...&gt;" or "(Of
    /// ...)", and sets argumentsEnd to the index of its closing bracket. Returns "" with -1 when
    /// neither follows.
    /// </summary>
    private static string ReadTypeArguments(string line, string name, int index, string suffix, out int argumentsEnd)
    {
        if (Constants.GetNextNonWhitespaceChar(line, (index + name.Length)) == '<')
        {
            int openIndex = line.IndexOf('<', (index + name.Length));

            // When something separates the name from the opening bracket, one character before the
            // bracket is removed from this method's own copy of line, and the returned text is
            // read from that copy.
            if (openIndex != index + name.Length)
            {
                line = line.Remove(openIndex - 1, 1);
                openIndex--;
            }

            argumentsEnd = Constants.GetIndexCloseAngleBracket(line, openIndex);

            return line.Substring(openIndex, (1 + argumentsEnd) - openIndex);
        }
        else if (line.Substring(index + name.Length).TrimStart().StartsWith("(Of "))
        {
            int openIndex = line.IndexOf("(Of ", (index + name.Length));

            if (openIndex != index + name.Length)
            {
                line = line.Remove(openIndex - 1, 1);
                openIndex--;
            }

            argumentsEnd = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);

            return line.Substring(openIndex, (1 + argumentsEnd) - openIndex);
        }
        else
        {
            argumentsEnd = -1;
            return "";
        }
    }

    /// <summary>
    /// Puts typeArguments in place of the replacement's marker and keeps any text after the marker.
    /// "ArrayList&lt;?&gt;" with "&lt;int&gt;" gives "ArrayList&lt;int&gt;". A replacement with no
    /// marker is returned unchanged.
    /// </summary>
    private static string ApplyTypeArguments(string replacement, string typeArguments)
    {
        int markerIndex;

        // The marker form follows the source Language here, unlike the TargetLanguage-based lookup
        // in ApplyReplacements.
        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
            markerIndex = replacement.IndexOf("(Of ?)");
        else
            markerIndex = replacement.IndexOf("<?>");

        if (markerIndex > -1)
        {
            string baseName = replacement.Substring(0, markerIndex);

            int markerEnd;

            if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                markerEnd = Constants.GetPositionCloseSymbol(replacement, markerIndex, BracketType.Round);
            else
                markerEnd = Constants.GetIndexCloseAngleBracket(replacement, markerIndex);

            string suffix;

            if (markerEnd == replacement.Length - 1)
                suffix = "";
            else
                suffix = replacement.Substring(markerEnd + 1).TrimEnd();

            return (baseName + typeArguments + suffix);
        }

        return replacement;
    }
}
