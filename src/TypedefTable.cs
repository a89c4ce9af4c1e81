/*
 * Tracks typedef aliases and rewrites lines so each alias is replaced by the type it names. Array
 * suffixes are moved after the variable, and pointer declarations with several declarators are
 * fixed up. Like the macro table, it keeps a per-name history, whose last entry drives
 * replacement, plus a stack of per-scope dictionaries that are applied first; the constructor
 * pushes a base scope. AddTypedef parses a statement, substitutes already known aliases in it
 * while shielding the new name, and records the result for ReplaceTypedefs to apply to later
 * lines. Static helpers extract the declared name, convert multi-line struct typedef headers and
 * apply a separate name-correction map.
 */
using System;
using System.Collections.Generic;
using System.Linq;


class TypedefTable
{
	/// <summary>
	/// Keys keep any array suffix, such as 'Vec[3]'; each entry carries the aliased text, its scope
	/// and its owning class.
	/// </summary>
	private Dictionary<string, List<TypedefEntry>> typedefs = new Dictionary<string, List<TypedefEntry>>();
	/// <summary>
	/// The innermost scope is on top; entries map a name to its value and are applied with no owner
	/// class.
	/// </summary>
	private Stack<Dictionary<string, string>> scopedTypedefs = new Stack<Dictionary<string, string>>();


	internal TypedefTable()
	{
		PushTypedefScope();
	}


	#region Scope

	internal void PushTypedefScope()
	{
		scopedTypedefs.Push(new Dictionary<string, string>());
	}
	internal void PopTypedefScope()
	{
		scopedTypedefs.Pop();
	}

	#endregion


	#region Macros

	/// <summary>
	/// Marks entries of the given scope inactive without removing them.
	/// </summary>
	internal void DeactivateTypedefs(int scope)
	{
		List<TypedefEntry> entries;
		foreach (string name in typedefs.Keys)
		{
			entries = typedefs[name];
			foreach (TypedefEntry entry in entries)
			{
				if (entry.Scope == scope) entry.IsActive = false;
			}
		}
	}

	/// <summary>
	/// Promotes entries of the given scope to file scope (-1) and reactivates them.
	/// </summary>
	internal void MoveTypedefsToFileScope(int scope)
	{
		List<TypedefEntry> entries;
		foreach (string name in typedefs.Keys)
		{
			entries = typedefs[name];
			foreach (TypedefEntry entry in entries)
			{
				if (entry.Scope == scope)
				{
					entry.IsActive = true;
					entry.Scope = -1; // -1 means the typedef is at the file scope
				}
			}
		}
	}

	/// <summary>
	/// Replaces each standalone typeName in line with replacement. Qualified references built from
	/// ownerClass are first reduced to the bare name.
	/// </summary>
	private void ReplaceType(ref string line, string typeName, string replacement, string ownerClass)
	{
		int bracketIndex;
		string arraySuffix;

		string[] classNames;
		string text;
		int position, variableIndex;
		string variableName;


		// Calculate the array depth for types that end in [...]
        if (typeName.EndsWith("]", StringComparison.Ordinal))
        {
            // For an array typedef, the name 'Vec[3]' is split into the suffix '[3]' and the base
            // 'Vec', and only 'Vec' is searched.
            bracketIndex = Constants.GetIndexStartSymbol(typeName, typeName.Length - 1, BracketType.Square);
            arraySuffix = typeName.Substring(bracketIndex, typeName.Length - bracketIndex);
            typeName = typeName.Substring(0, bracketIndex).TrimEnd();


            // Replace class-scope references from the innermost to the outermost class
            if (ownerClass.Length > 0)
            {
                classNames = Constants.SplitIgnoringNested(ownerClass, '.');
                text = "";
                for (position = classNames.Length - 1; position >= 0; position--)
                {
                    if (position < classNames.Length - 1) text += "::";
                    text += classNames[position];

                    Constants.ReplaceVariantFromLeftOperand(ref line, text + "::" + typeName, typeName, true, false, true);
                }
            }


            position = -1;
            while ((position = Constants.IndexOfVariantFromLeftOperand(line, typeName, position + 1, false, true)) > -1)
            {
                text = line.Substring(position + typeName.Length);

                // Pointers and references may or may not be separated from the variable by spaces
                variableName = Constants.GetNamespaceAtStart(text.TrimStart(new char[] {' ', '*', '&'}));
                variableIndex = line.IndexOf(variableName, position + typeName.Length, StringComparison.Ordinal);

                // The suffix is inserted after the variable before the type is replaced, so
                // position stays valid. With Vec = int, 'Vec v;' becomes 'Vec v[3];' and then 'int
                // v[3];'.
                line = line.Insert(variableIndex + variableName.Length, arraySuffix);

                Constants.ReplaceAt(ref line, position, typeName.Length, replacement);
            }
        }
        else
        {
			// Replace class-scope references from the innermost to the outermost class

            bool replaced = false;
            // replaced becomes true whenever an owner class is given, even if no qualified form
            // was present.
            if (ownerClass.Length > 0)
            {
                classNames = Constants.SplitIgnoringNested(ownerClass, '.');
                text = "";
                for (position = classNames.Length - 1; position >= 0; position--)
                {
                    if (position < classNames.Length - 1) text += "::";
                    text += classNames[position];

                    Constants.ReplaceVariantFromLeftOperand(ref line, text + "::" + typeName, typeName, true, false, true);
                    replaced = true;
                }
            }

            position = -1;
            while ((position = Constants.IndexOfVariantFromLeftOperand(line, typeName, position + 1, false, true)) > -1)
            {
                Constants.ReplaceAt(ref line, position, typeName.Length, replacement);
                replaced = true;
            }


            // A pointer replacement at the start of a declaration binds only to the first
            // declarator, so a '*' is added to each later one. With Str = char*, 'Str a, b;'
            // becomes 'char* a, b;' and then 'char* a, *b;'. Lines containing '(' are left alone.
            if (replaced && replacement.EndsWith("*", StringComparison.Ordinal) && line.TrimStart(new char[] { }).StartsWith(replacement))
            {
                position = line.IndexOf(replacement, StringComparison.Ordinal);
                text = line.Substring(position + replacement.Length);
                if (text.Contains("(") == false)
                {
                    classNames = Constants.SplitIgnoringNested(text, ',');
                    if (classNames.Length > 1)
                    {
                        // classNames and arraySuffix are reused here for the declarators and the
                        // rebuilt line; the leading indentation survives because only the end is
                        // trimmed.
                        arraySuffix = line.Substring(0, position + replacement.Length).TrimEnd() + " " + classNames[0].Trim();

                        for (int declaratorIndex = 1; declaratorIndex < classNames.Length; declaratorIndex++)
                        {
                            arraySuffix += ", ";
                            arraySuffix += "*" + classNames[declaratorIndex].Trim();
                        }

                        line = arraySuffix;
                    }
                }
            }
        }
	}

	/// <summary>
	/// Scoped typedefs are applied first, only when not checkOnly and without the conditional list.
	/// The latest history entry of each name found in line is applied next, except for names in
	/// conditionalTypedefs, which are skipped with a warning unless checkOnly.
	/// </summary>
	internal void ReplaceTypedefs(ref string line, List<string> conditionalTypedefs, out List<string> addedLines, out bool changed, bool isFinalPass, bool checkOnly)
	{
		// isFinalPass is true if this is run after the other lines throughout the file have been processed

		changed = false;
		addedLines = null;


		if (!checkOnly && scopedTypedefs.Count > 0)
		{
			Dictionary<string, string>[] scopes = scopedTypedefs.ToArray();
			for (int scopeIndex = 0; scopeIndex < scopes.Length; scopeIndex++)
			{
				foreach (string scopedName in scopes[scopeIndex].Keys)
				{
					ReplaceType(ref line, scopedName, scopes[scopeIndex][scopedName], "");
				}
			}
		}


		// Perform all the typedef replacements

		string baseName;
		int bracketIndex, lastIndex;
		TypedefEntry latest;
		foreach (string name in typedefs.Keys)
		{
		    if (name.EndsWith("]", StringComparison.Ordinal))
		    {
		        // Array keys are searched by their base name, so 'Vec[3]' is looked for as 'Vec'.
		        bracketIndex = Constants.GetPositionOpenSymbol(name, name.Length - 1, BracketType.Square);

				// Strip array depth if it's a typedef
		        if (bracketIndex > -1) baseName = name.Substring(0, bracketIndex).TrimEnd();
		        else baseName = name;
		    }
		    else baseName = name;


			if (Constants.IndexOfVariant(line, baseName, 0, false, true) > -1)
			{
			    // The conditional list is checked with the full key, including any array suffix.
			    if (conditionalTypedefs != null && conditionalTypedefs.Contains(name))
			    {
					if (!checkOnly) WarningHelper.AddWarning(CommentKind.ToDo, "The typedef '" + name + "' was defined within a preprocessor conditional and cannot be replaced in-line:");
			        continue;
			    }

				lastIndex = typedefs[name].Count - 1;
				latest = typedefs[name][lastIndex];

				ReplaceType(ref line, name, latest.Value, latest.OwnerClass);
			}
		}
	}

	/// <summary>
	/// Parses one typedef statement, outputs its declared name and records the aliased text under
	/// it. alreadyDefined reports whether the name was in the history on entry, and it is cleared
	/// when a scoped redefinition replaces a lone entry.
	/// </summary>
	internal void AddTypedef(string line, string ownerClass, out string typeName, out bool alreadyDefined, List<string> conditionalTypedefs, out List<string> addedLines, out bool changed, bool isConditional, int scope)
	{
		typeName = "";
		alreadyDefined = false;
		changed = false;
		addedLines = null;

		string originalLine;
		int nameIndex;
		string workingLine;
		int keywordIndex, valueStart;
		string typeValue;
		string qualifiedName;
		bool redefinedInScope;


		originalLine = line;
		line = originalLine.TrimEnd(new char[] { ';' }).TrimEnd();


		// We have to trim away array depth to get the exact ID of the type
		typeName = GetTypedefName(line);


		// Replace any already tracked types in the statement, leaving the newly declared name untouched
		if (typeName.Length > 0)
		{
			if (typedefs.ContainsKey(typeName)) alreadyDefined = true;

			// The last occurrence of the new name is swapped for a temporary token, so
			// ReplaceTypedefs (run as a final pass) rewrites only the aliased part. The token is
			// turned back into the name afterwards.
			nameIndex = line.LastIndexOf(typeName);
			workingLine = line;
			Constants.ReplaceAt(ref workingLine, nameIndex, typeName.Length, "DorbevoFooTemp");

			ReplaceTypedefs(ref workingLine, conditionalTypedefs, out addedLines, out changed, true, false);

			line = workingLine.Replace("DorbevoFooTemp", typeName);

			
			// When a change is reported outside a conditional, the token is also turned back into
			// the name in any added lines.
			if (changed && !isConditional && SettingsLanguagesAndKeywords.Language != CodeLanguage.JavaCode)
			{
				for (int lineIndex = 0; lineIndex < addedLines.Count; lineIndex++)
				{
					// Complete a final replacement
					addedLines[lineIndex] = addedLines[lineIndex].Replace("DorbevoFooTemp", typeName);
				}
			}


			// The statement may have changed, so get the name of the new type again
			typeName = GetTypedefName(line);


			// Last allows scoped redefinitions (of both same and different types)
			nameIndex = line.LastIndexOf(typeName);

			// Skip the typedef keyword itself
			keywordIndex = line.IndexOf(_g1739._g1806, StringComparison.Ordinal);
			valueStart = keywordIndex + _g1739._g1806.Length;


			// Get the aliased type and store it for substitution
			typeValue = line.Substring(valueStart, nameIndex - valueStart).Trim();

			
			// Keep track of recursively defined typedef statements like typedef Bar<T> Foo<T>;
			Constants.ReplaceVariantFromLeftOperand(ref typeValue, typeName, typeName + "DorbevoTempFlag_", true, false, true);


			// As in MacroTable, a repeat in the current scope replaces the scoped entry instead of
			// letting Dictionary.Add throw.
			redefinedInScope = false;
			if (scopedTypedefs.Count > 0)
			{
				if (scopedTypedefs.Peek().ContainsKey(typeName))
				{
					scopedTypedefs.Peek().Remove(typeName);
					redefinedInScope = true;
				}

				scopedTypedefs.Peek().Add(typeName, typeValue);
			}


			if (alreadyDefined)
			{
				// A scoped redefinition of a name with one history entry replaces that entry. If
				// the entry belonged to a class, its value is kept under 'Owner::Name' with no
				// owner class.
				if (redefinedInScope && typedefs[typeName].Count == 1)
				{
					if (typedefs[typeName][0].OwnerClass.Length > 0)
					{
						qualifiedName = typedefs[typeName][0].OwnerClass + "::" + typeName;
						if (!typedefs.ContainsKey(qualifiedName)) typedefs.Add(qualifiedName, new List<TypedefEntry>());

						typedefs[qualifiedName].Add(new TypedefEntry(typedefs[typeName][0].Value, typedefs[typeName][0].Scope, ""));
					}

					typedefs[typeName].RemoveAt(0);
					alreadyDefined = false;
				}
			}


			// Conditionally defined types that are redefined or altered can't be replaced reliably
			if (isConditional)
			{
				// Removing the whole history means the name is no longer replaced at all.
				if (alreadyDefined || changed)
				{
					typedefs.Remove(typeName);
					return;
				}
			}


			// Add our type to our list
			if (!typedefs.ContainsKey(typeName)) typedefs.Add(typeName, new List<TypedefEntry>());
			// New entries are appended, so they become the ones ReplaceTypedefs uses.
			typedefs[typeName].Add(new TypedefEntry(typeValue, scope, ownerClass));
		}
	}

	#endregion


	#region Types

	/// <summary>
	/// Replaces each key of typeCorrections found in line with its value. A key starting with '*'
	/// is searched without its '*' and spaces, and its value gets '* ' appended, so '*PFoo' mapped
	/// to 'Foo' turns PFoo into 'Foo* '. Keys mapped to themselves are skipped.
	/// </summary>
	internal static void ApplyTypeReplacements(ref string line, Dictionary<string, string> typeCorrections)
	{
		bool isPointer;
		string searchName;

		foreach (string name in typeCorrections.Keys) 
		{
			isPointer = name.StartsWith("*");
			if (isPointer) searchName = name.TrimStart(new char[] { '*', ' '});
			else searchName = name;

			if (Constants.IndexOfVariant(line, searchName, 0, false, true) > -1 && name != typeCorrections[name])
			{
				Constants.ReplaceVariantFromLeftOperand(ref line, searchName, typeCorrections[name] + (isPointer ? "* " : ""), true, false, true);
			}
		}
	}

	/// <summary>
	/// Returns the declared name at the end of the statement, keeping a trailing array suffix: 'int
	/// Vec[3];' gives 'Vec[3]'. If no matching '[' is found, it falls back to the name at the end
	/// of the whole line.
	/// </summary>
	internal static string GetTypedefName(string line)
	{
		int bracketIndex;
		string arraySuffix, baseType;

		string originalLine;

		originalLine = line;
		line = originalLine.TrimEnd(new char[] { ';' }).TrimEnd();


		if (line.EndsWith("]", StringComparison.Ordinal))
		{
			bracketIndex = Constants.GetIndexStartSymbol(line, line.Length - 1, BracketType.Square);
			if (bracketIndex > -1)
			{
				arraySuffix = line.Substring(bracketIndex, line.Length - bracketIndex);
				baseType = line.Substring(0, bracketIndex).TrimEnd();

				return Constants.GetVariableNameAtEnd(baseType) + arraySuffix;
			}
			else return Constants.GetVariableNameAtEnd(line);
		}
		else return Constants.GetVariableNameAtEnd(line);
	}


	/// <summary>
	/// Rewrites a typedef whose type block spans several lines. For 'typedef struct {', then '}',
	/// then 'Foo, Bar;', the header becomes 'struct Foo {', the brace line becomes '};', the names
	/// line becomes 'ignore', and Bar is mapped to Foo in typeCorrections.
	/// </summary>
	internal static void ConvertTypedefTypeHeader(ref string line, List<string> lines, int lineIndex, string typeKeyword, Dictionary<string, string> typeCorrections)
	{
		if (Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1806, false, true)) Constants.ReplaceVariant(ref line, _g1739._g1806 + " ", "", false);
		else return; // Only typedef lines are handled


		int closeIndex = LineBlockUtilities.FindBlockEnd(lines, lineIndex + 1);
		if (closeIndex > -1)
		{
			// Get any comment for the line, strip it and move it to the line with the closing brace
			string closingLine = lines[closeIndex].Trim();
			string closingComment;
			DorbevoCommonForConvertCPlusToJava.ExtractComment(ref closingLine, out closingComment);

			// Only handles typedef struct FooBar { ... } Foo, Bar;
			if (closingLine.Trim() == "}" && closeIndex + 1 < lines.Count)
			{
				Constants.ReplaceVariant(ref closingLine, "}", "};", false);
				if (closingComment.Length > 0) closingLine += " //" + closingComment;

				// Keep the original indentation
				lines[closeIndex] = Constants.GetWhitespaceAtStartOfString(lines[closeIndex]) + closingLine;


				// Account for the inline use of Foo, Bar
				string nextLine = lines[closeIndex + 1].Trim();
				string nextComment; 
				DorbevoCommonForConvertCPlusToJava.ExtractComment(ref nextLine, out nextComment);

				nextLine = nextLine.TrimEnd(new char[] { ';' });

				if (nextLine.Length > 0)
				{
					// The names line is overwritten rather than removed, so the list keeps its
					// length and the indexes held by callers.
					lines[closeIndex + 1] = "ignore";

					string[] names = Constants.SplitIgnoringNested(nextLine, ',');

	                // Get the struct name
	                int keywordIndex = Constants.IndexOfVariantFromLeftOperand(line, typeKeyword, 0);
	                bool insertedName = false;

					// If the struct has no name of its own, use the first typedef name
	                char nextChar = Constants.GetNextNonWhitespaceChar(line, keywordIndex + typeKeyword.Length);
	                // The struct counts as unnamed when the header ends with the keyword, or when
	                // the next non-space character cannot start a name, such as '{'.
	                if (Constants.StringEndsWithIgnoringCase(line.TrimEnd(new char[] { }), typeKeyword) || Constants.IsValidNameLetter(nextChar) == false)
	                {
	                    insertedName = true;
	                    closingLine = names[0].Trim();
	                    line = line.Insert(keywordIndex + typeKeyword.Length, " " + closingLine);
	                }
	                else 
					{
						// closingLine is reused here to hold the struct's own name.
						closingLine = Constants.GetNamespaceAtStart(line.Substring(keywordIndex + typeKeyword.Length));
	                }


					// Track the new type corrections
					if (typeCorrections != null)
					{
						// Every listed name other than the struct's own becomes an alias of it. An
						// inserted first name is skipped, and keys already present are kept.
						if (insertedName == false || (insertedName && names.Length > 1))
						{
							for (int nameIndex = 0; nameIndex < names.Length; nameIndex++)
							{
								if (insertedName == false || nameIndex != 0)
								{
									if (names[nameIndex].Trim() != closingLine && !typeCorrections.ContainsKey(names[nameIndex].Trim()))
									{
										typeCorrections.Add(names[nameIndex].Trim(), closingLine);
									}
								}
							}
						}
	            	}
				}
			}
		}
	}

    /// <summary>
    /// Returns true for a keyword line that has no '(' and ends in ';', or that starts with
    /// 'typedef decltype(', even when no name can be taken from it. Inside a conditional, a name
    /// that IsKnownTypedef recognises also adds a warning and the commented-out line to
    /// conditionalLines.
    /// </summary>
    internal static bool IsSimpleTypedefStatement(string line, Dictionary<string, int> knownTypes, List<string> conditionalLines, bool inConditional)
    {
        if (line.TrimStart(new char[] {}).StartsWith(_g1739._g1806 + " "))
    	{
            if ((line.IndexOf('(') == -1 && line.EndsWith(";", StringComparison.Ordinal)) || line.TrimStart(new char[] { }).StartsWith("typedef decltype("))
            {
                string typeName = GetTypedefName(line);
                if (typeName.Length > 0)
                {
                    if (inConditional && DorbevoPointerCleanupUtility.IsKnownTypedef(typeName))
                    {
                        WarningHelper.AddWarning(CommentKind.ToDo, "Typedefs defined in preprocessor conditionals can only be replaced within the scope of the preprocessor conditional:");
                        WarningHelper.CopyPendingWarnings(conditionalLines);

                        conditionalLines.Add(DorbevoCommonForConvertCPlusToJava.CommentOut(line));
                    }
                }
                return true;
            }
        }


        return false;
    }


	/// <summary>
	/// OwnerClass is the class the typedef was declared in, or empty; a Scope above zero sets
	/// IsConditional.
	/// </summary>
	private sealed class TypedefEntry {
		internal string Value;
		internal int Scope;
		internal bool IsActive;
		internal string OwnerClass;
		internal bool IsConditional;
		internal TypedefEntry(string value, int scope, string ownerClass)
		{
			Value = value;
			Scope = scope;
			if (Scope > 0) IsConditional = true;
			IsActive = true;
			OwnerClass = ownerClass;
		}
	}
	#endregion
}
