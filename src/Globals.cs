/*
 * Keeps static conversion state for the whole process: a map from namespace name to the CreateFile
 * holding its type names, a separate set of global types, and an ordered list of using names.
 * AddType and AddUsing fill it. IsNamespace, the TryGet methods, IsQualifiedType and
 * GetNamespacesContaining query it. QualifyNamespaces rewrites namespace references in a line
 * according to JavaOptions. When the target language is C++, AddType and AddUsing store names with
 * "::" turned into ".". The state persists until ResetNamespaces or ClearUsings clears it.
 */
using System;
using System.Collections.Generic;
using JavaConverter;

internal static class Globals
{
    internal static void ClearUsings()
    {
        _usings.Clear();
    }

    static Dictionary<string, CreateFile> _namespaces = new Dictionary<string, CreateFile>();
    static CreateFile _globalTypes = new CreateFile();
    static List<string> _usings = new List<string>();

    internal static void ResetNamespaces()
    {
        // The global type set is replaced on every reset, whatever the target language.
        _globalTypes = new CreateFile();

        // For Java or C++ targets, every namespace is dropped.
        if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.JavaCode || SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode)
        {
            _namespaces.Clear();
            return;
        }

        // Otherwise only names starting with System, Microsoft.Win32, Microsoft.VisualBasic or
        // Microsoft.SqlServer survive. Keys are collected first because removing from a Dictionary
        // while enumerating its Keys throws InvalidOperationException.
        List<string> toRemove = new List<string>();
        foreach (var nameSpace in _namespaces.Keys)
        {
            if (!nameSpace.StartsWith("System", StringComparison.Ordinal) &&
                !nameSpace.StartsWith("Microsoft.Win32", StringComparison.Ordinal) &&
                !nameSpace.StartsWith("Microsoft.VisualBasic", StringComparison.Ordinal) &&
                !nameSpace.StartsWith("Microsoft.SqlServer", StringComparison.Ordinal))
            {
                toRemove.Add(nameSpace);
            }
        }
        for (int i = 0; i < toRemove.Count; i++)
        {
            _namespaces.Remove(toRemove[i]); //removes all non-system namespaces
        }
    }

    /// <summary>
    /// For a C++ source with a non-C++ target, "IO::File" also matches a stored "System.IO.File"
    /// form, unless the target is Java. Other cases need an exact key.
    /// </summary>
    internal static bool IsNamespace(string name)
    {
        if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode)
        {
            return _namespaces.ContainsKey(name.Replace("::", "."));
        }
        else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode)
        {
            return _namespaces.ContainsKey(name.Replace("::", ".")) ||
                (SettingsLanguagesAndKeywords.TargetLanguage != CodeLanguage.JavaCode && _namespaces.ContainsKey("System." + name.Replace("::", ".")));
        }

        return _namespaces.ContainsKey(name);
    }

    internal static void AddType(string nameSpace, string typeName)
    {
        // Types with a null or empty namespace are not recorded.
        if (nameSpace == null || nameSpace.Length == 0)
        {
            return;
        }
        
        if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode)
        {
            nameSpace = nameSpace.Replace("::", ".");
            typeName = typeName.Replace("::", ".");
        }

        if (!_namespaces.ContainsKey(nameSpace))
        {
            _namespaces.Add(nameSpace, new CreateFile());
        }

        // The namespace's CreateFile is created on first use, so repeated calls for one namespace
        // share one entry.
        _namespaces[nameSpace].AddAngel(typeName);
    }

    /// <summary>
    /// Looks up the exact namespace key without "::" conversion. On a miss, result is set to "".
    /// </summary>
    internal static bool TryGetNamespaceType(string typeName, string nameSpace, out string result)
    {
        if (_namespaces.ContainsKey(nameSpace) && _namespaces[nameSpace].HasAngel(typeName))
        {
            result = _namespaces[nameSpace].PackageAngel(typeName);
            return true;
        }
        result = "";
        return false;
    }

    internal static bool TryGetGlobalType(string typeName, out string result)
    {
        if (_globalTypes.HasAngel(typeName))
        {
            result = _globalTypes.PackageAngel(typeName);
            return true;
        }
        result = "";
        return false;
    }

    internal static List<string> GetNamespacesContaining(string typeName)
    {
        List<string> found = new List<string>();
        foreach (var nameSpace in _namespaces.Keys)
        {
            if (_namespaces[nameSpace].HasAngel(typeName))
            {
                found.Add(nameSpace);
            }
        }
        return found;
    }

    /// <summary>
    /// Splits at the last dot. For example, "System.Text.StringBuilder" checks for type
    /// "StringBuilder" in namespace "System.Text". A name that is itself a registered namespace
    /// returns false.
    /// </summary>
    internal static bool IsQualifiedType(string name)
    {
        if (!_namespaces.ContainsKey(name))
        {
            int dotIndex = name.LastIndexOf('.');
            if (dotIndex > -1)
            {
                string nameSpace = name.Substring(0, dotIndex);
                if (_namespaces.ContainsKey(nameSpace))
                {
                    string typeName = name.Substring(dotIndex + 1);
                    if (_namespaces[nameSpace].HasAngel(typeName))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Duplicates are kept. HasUsing compares exactly, so a "::" name must be queried in its
    /// converted "." form.
    /// </summary>
    internal static void AddUsing(string name)
    {
        if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode)
        {
            _usings.Add(name.Replace("::", "."));
            return;
        }


        _usings.Add(name);
    }

    /// <summary>
    /// Removes only the last matching entry. After AddUsing twice with one name, one RemoveUsing
    /// leaves one copy.
    /// </summary>
    internal static void RemoveUsing(string name)
    {
        for (int i = _usings.Count - 1; i >= 0; i--)
        {
            if (_usings[i] == name)
            {
                _usings.RemoveAt(i);
                return;
            }
        }
    }

    internal static bool HasUsing(string name)
    {
        return _usings.Contains(name);
    }

    internal static bool HasUsings
    {
        get { return _usings.Count > 0; }
    }

    /// <summary>
    /// Returns a new list, so callers cannot change the stored usings through it.
    /// </summary>
    internal static List<string> Usings
    {
        get
        {
            List<string> list = new List<string>();
            list.AddRange(_usings);
            return list;
        }
    }

    /// <summary>
    /// The single inner list is the live _usings list itself, so changes made through it change
    /// Globals. UsingScopesCopy returns a copied list instead.
    /// </summary>
    internal static List<List<string>> UsingScopes
    {
        get
        {
            List<List<string>> list = new List<List<string>>();
            list.Add(_usings);
            return list;
        }
    }

    internal static List<List<string>> UsingScopesCopy
    {
        get
        {
            List<string> copy = (_usings == null ? null : new List<string>(_usings));
            List<List<string>> list = new List<List<string>>();
            list.Add(copy);
            return list;
        }
    }

    /// <summary>
    /// Rewrites namespace references in line. First, when PackagesPrefix is set, it adds that
    /// prefix in front of each namespace's first segment. Then, when PackagesLowercase is set, it
    /// lowercases names built from each registered namespace.
    /// </summary>
    internal static void QualifyNamespaces(ref string line)
    {
        string rootName;
        int dotIndex;

        if (JavaOptions.PackagesPrefix.Length > 0)
        {
            foreach (string nameSpace in _namespaces.Keys)
            {
                dotIndex = nameSpace.IndexOf('.');
                if (dotIndex > -1)
                {
                    rootName = nameSpace.Substring(0, dotIndex);
                }
                else
                {
                    rootName = nameSpace;
                }

                // For example, with PackagesPrefix "com" and namespace "Foo.Bar", occurrences of
                // "Foo" become "com.Foo".
                Constants.ReplaceVariantFromLeftOperand(
                    ref line,
                        rootName,
                        JavaOptions.PackagesPrefix + "." + rootName,
                        true,
                false,
                true);
            }
        }

        if (JavaOptions.PackagesLowercase)
        {
            string fullName, target;
            int index;

            foreach (string nameSpace in _namespaces.Keys)
            {
                fullName = nameSpace;
                if (JavaOptions.PackagesPrefix.Length > 0)
                {
                    // The full name is built with the prefix, so it matches text already rewritten
                    // by the first loop. For example, "Foo.Bar" with prefix "com" gives
                    // "com.Foo.Bar".
                    fullName = JavaOptions.PackagesPrefix + "." + nameSpace;
                }
                else
                {
                    fullName = nameSpace;
                }

                //replace fully resolved namespaces with lower case
                Constants.ReplaceVariantFromLeftOperand(ref line, fullName, fullName.ToLower(), true, false, true);

                //also convert trailing parts of the namespace that appear on their own
                target = fullName;
                // Drops leading segments one at a time: "com.Foo.Bar" gives "Foo.Bar", then "Bar".
                // Each is lowercased only if it occurs in the line and TypeNameMatcher.IsMatch
                // accepts it for this namespace.
                while ((index = target.IndexOf('.')) > -1)
                {
                    target = target.Substring(index + 1);
                    if (
                        Constants.IndexOfVariantFromLeftOperand(line, target, 0, false, true) > -1 &&
                        TypeNameMatcher.IsMatch(target, nameSpace))
                    {
                        Constants.ReplaceVariantFromLeftOperand(ref line, target, target.ToLower(), true, false, true);
                    }
                }
                target = fullName;
                // Drops trailing segments: "com.Foo.Bar" gives "com.Foo", then "com". These are
                // lowercased without the TypeNameMatcher check.
                while ((index = target.LastIndexOf('.')) > -1)
                {
                    target = target.Substring(0, index);
                    Constants.ReplaceVariantFromLeftOperand(ref line, target, target.ToLower(), true, false, true);
                }
            }
        }
    }
}
