/*
 * Records object-like and function-like preprocessor macros and rewrites source lines by expanding
 * them. Each kind is stored twice: in a per-name history list, whose last entry is the one used
 * for expansion, and in a stack of per-scope dictionaries that hold only the latest definition
 * made in each open scope. Callers pair each Push*Scope with a Pop*Scope, and the constructor
 * pushes one scope of each kind. The Add* methods update both stores and decide whether a name
 * must join the caller's conditionalMacros list. ReplaceMacros consults that list and leaves such
 * names unexpanded with a warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;


class MacroTable
{
	/// <summary>
	/// Maps each name to every definition recorded for it; ReplaceMacros uses only the last element
	/// of each list.
	/// </summary>
	private Dictionary<string, List<FunctionMacro>> functionMacros = new Dictionary<string, List<FunctionMacro>>();
	/// <summary>
	/// The innermost scope is on top. Entries here are expanded before the history and are passed
	/// no conditional list, so they expand even for names marked conditional.
	/// </summary>
	private Stack<Dictionary<string, FunctionMacro>> scopedFunctionMacros = new Stack<Dictionary<string, FunctionMacro>>();
	private Dictionary<string, List<ValueMacro>> valueMacros = new Dictionary<string, List<ValueMacro>>();
	private Stack<Dictionary<string, string>> scopedValueMacros = new Stack<Dictionary<string, string>>();


	internal MacroTable()
	{
		// Both stacks start with a base scope, so Add* calls made before any explicit push still
		// record into a scope dictionary.
		PushFunctionMacroScope();
		PushValueMacroScope();
	}


	#region Scope

	internal void PushFunctionMacroScope()
	{
		scopedFunctionMacros.Push(new Dictionary<string, FunctionMacro>());
	}
	/// <summary>
	/// Popping discards every scoped definition made since the matching push; the history lists
	/// keep their entries.
	/// </summary>
	internal void PopFunctionMacroScope()
	{
		scopedFunctionMacros.Pop();
	}

	internal void PushValueMacroScope()
	{
		scopedValueMacros.Push(new Dictionary<string, string>());
	}
	internal void PopValueMacroScope()
	{
		scopedValueMacros.Pop();
	}

	#endregion


	#region Macros

	/// <summary>
	/// Scope -1 is file scope, and any value above zero marks a definition made inside a
	/// conditional block. A name whose definitions disagree is added to conditionalMacros, which
	/// stops in-line replacement of it.
	/// </summary>
	internal void AddValueMacro(string name, string value, bool isConditional, List<string> conditionalMacros, int scope, bool flagSelfReferences)
	{
		// Redefining a name that is already in the current scope replaces the scoped entry instead
		// of letting Dictionary.Add throw on a duplicate key.
		bool redefinedInScope = false;
		if (scopedValueMacros.Count > 0)
		{
			if (scopedValueMacros.Peek().ContainsKey(name))
			{
				scopedValueMacros.Peek().Remove(name);
				redefinedInScope = true;
			}

			scopedValueMacros.Peek().Add(name, value);
		}

        if (valueMacros.ContainsKey(name))
        {
			// A scoped redefinition of a name with a single history entry drops that entry, and
			// the new one is appended at the end, so the net effect is a replacement.
			if (redefinedInScope && valueMacros[name].Count == 1) valueMacros[name].RemoveAt(0);
            else
            {
                // An identical value already recorded at file scope or at the same scope makes
                // this call a no-op for the history. The scoped dictionary above has already been
                // updated by then.
                foreach (ValueMacro existing in valueMacros[name]) 
				{
					if (existing.Scope == -1 || existing.Scope == scope) 
					{
						if (existing.Value == value) return; 
					}
				}

				// For a differing definition, a conditional one removes the name from the history
				// entirely, so it is never expanded from there. Otherwise the name is marked
				// conditional, so its uses are left alone with a warning.
				if (!conditionalMacros.Contains(name))
				{
	                if (isConditional)
	                {
	                    valueMacros.Remove(name);
	                    return;
	                }

	                conditionalMacros.Add(name);
				}
            }
        }
        else
        {
            valueMacros.Add(name, new List<ValueMacro>());

			// A first definition inside a conditional block (scope > 0) is marked at once, because
			// which branch applies is unknown.
			if (scope > 0 && !conditionalMacros.Contains(name)) conditionalMacros.Add(name);
        }

		// Appending the suffix to each occurrence of the name in its own value keeps the stored
		// text free of the bare name, so an expansion cannot produce a fresh match on a later
		// pass.
		if (flagSelfReferences) Constants.ReplaceVariantFromLeftOperand(ref value, name, name + "DorbevoTempFlag_", true, false, true);
        valueMacros[name].Add(new ValueMacro(value, scope));
	}

	/// <summary>
	/// Mirrors AddValueMacro. Two definitions count as equal when their parameter arrays are both
	/// null or hold the same names in order, and their bodies match.
	/// </summary>
	internal void AddFunctionMacro(string name, string[] parameters, string body, bool isVariadic, bool isConditional, List<string> conditionalMacros, int scope)
	{
		FunctionMacro macro = new FunctionMacro(parameters, body, isVariadic, scope);

		bool redefinedInScope = false;
		if (scopedFunctionMacros.Count > 0)
		{
			if (scopedFunctionMacros.Peek().ContainsKey(name))
			{
				scopedFunctionMacros.Peek().Remove(name);
				redefinedInScope = true;
			}

			scopedFunctionMacros.Peek().Add(name, macro);
		}

		if (functionMacros.ContainsKey(name))
		{
			if (redefinedInScope && functionMacros[name].Count == 1) functionMacros[name].RemoveAt(0);
			else
			{
				foreach (FunctionMacro existing in functionMacros[name]) 
				{
					if (existing.Scope == -1 || existing.Scope == macro.Scope) 
					{
						if ((existing.Parameters == macro.Parameters || (existing.Parameters != null && macro.Parameters != null && existing.Parameters.SequenceEqual(macro.Parameters))) && existing.Body == macro.Body) return; 
					}
				}

				if (!conditionalMacros.Contains(name))
				{
					if (isConditional)
					{
						functionMacros.Remove(name);
						return;
					}

					conditionalMacros.Add(name);
				}
			}
		}
		else
		{
			functionMacros.Add(name, new List<FunctionMacro>());

			if (scope > 0 && !conditionalMacros.Contains(name)) conditionalMacros.Add(name);
		}

		functionMacros[name].Add(macro);
	}


	/// <summary>
	/// Marks every value definition recorded at the given scope inactive; the entries stay in the
	/// history.
	/// </summary>
	internal void DeactivateValueMacros(int scope)
	{
		List<ValueMacro> macros;
		foreach (string name in valueMacros.Keys)
		{
			macros = valueMacros[name];
			foreach (ValueMacro macro in macros) 
			{
				if (macro.Scope == scope) macro.IsActive = false;
			}
		}
	}

	/// <summary>
	/// Promotes definitions of the given scope to file scope (-1) and reactivates them, so later
	/// duplicate checks in AddValueMacro compare against them at any scope.
	/// </summary>
	internal void MoveValueMacrosToFileScope(int scope)
	{
		List<ValueMacro> macros;
		foreach (string name in valueMacros.Keys)
		{
			macros = valueMacros[name];
			foreach (ValueMacro macro in macros) 
			{
				if (macro.Scope == scope)
				{
					macro.IsActive = true;
					macro.Scope = -1; // -1 means the macro is at the file-scope
				}
			}
		}
	}


	/// <summary>
	/// Function-macro counterpart of DeactivateValueMacros.
	/// </summary>
	internal void DeactivateFunctionMacros(int scope)
	{
		List<FunctionMacro> macros;
		foreach (string name in functionMacros.Keys)
		{
			macros = functionMacros[name];
			foreach (FunctionMacro macro in macros) 
			{
				if (macro.Scope == scope) macro.IsActive = false;
			}
		}
	}

	/// <summary>
	/// Function-macro counterpart of MoveValueMacrosToFileScope.
	/// </summary>
	internal void MoveFunctionMacrosToFileScope(int scope)
	{
		List<FunctionMacro> macros;
		foreach (string name in functionMacros.Keys)
		{
			macros = functionMacros[name];
			foreach (FunctionMacro macro in macros) 
			{
				if (macro.Scope == scope)
				{
					macro.IsActive = true;
					macro.Scope = -1; // -1 means the macro is at the file-scope
				}
			}
		}
	}


	/// <summary>
	/// Expansion runs in a fixed order: scoped value macros, then the latest history value macros,
	/// then scoped and historical function macros. Function macros run only when this is not the
	/// final pass and Settings.ExpandMacros is set. Only function-macro expansion sets changed;
	/// addedLines and removeLine always come back as null and false.
	/// </summary>
	internal void ReplaceMacros(ref string line, bool isFinalPass, out bool changed, out List<string> addedLines, out bool removeLine, List<string> conditionalMacros, bool checkOnly)
	{
		// isFinalPass is true if this is run after the other lines throughout the file have been processed
		// checkOnly is true if we're just checking whether anything changes

		changed = false;
		removeLine = false;
		addedLines = null;
        bool isDefine;
        int defineIndex;


		// If this is a #define line, keep track of its index, so we don't alter the macro's own directive
		isDefine = line.TrimStart(new char[] {}).StartsWith("#define ", StringComparison.Ordinal);
		// defineIndex stays -1 for ordinary lines; ReplaceFunctionMacro uses it to skip the name
		// that follows the directive.
		if (isDefine) defineIndex = line.IndexOf("#define ", StringComparison.Ordinal);
		else defineIndex = -1;


		bool scopedReplaced;
		if (!checkOnly && scopedValueMacros.Count > 0)
		{
			// Stack.ToArray returns the top scope first, so the innermost definition replaces a
			// name before any outer one can.
			Dictionary<string, string>[] scopes = scopedValueMacros.ToArray();
			for (int scopeIndex = 0; scopeIndex < scopes.Length; scopeIndex++)
			{
				foreach (string macroName in scopes[scopeIndex].Keys)
				{
					ReplaceValueMacro(ref line, macroName, scopes[scopeIndex][macroName], isDefine, out scopedReplaced, null, checkOnly);
				}
			}
		}


		// Perform all the macro replacements

		bool replaced;
		int lastIndex;
		ValueMacro latest;
		foreach (string macroName in valueMacros.Keys)
		{
			// This cheap presence test avoids the replacement work for names that do not occur in
			// the line.
			if (Constants.IndexOfVariant(line, macroName, 0, false, true) > -1)
			{
				// Only the most recent definition is used; earlier ones matter only to the
				// duplicate checks in AddValueMacro.
				lastIndex = valueMacros[macroName].Count - 1;
				latest = valueMacros[macroName][lastIndex];

				ReplaceValueMacro(ref line, macroName, latest.Value, isDefine, out replaced, conditionalMacros, checkOnly);
			}
		}


		// Macros with arguments are not expanded on the final pass
		if (isFinalPass) return;


		{{
			if (Settings.ExpandMacros)
			{
				// Argument replacement macros are checked last

				if (!checkOnly && scopedFunctionMacros.Count > 0)
				{
					Dictionary<string, FunctionMacro>[] functionScopes = scopedFunctionMacros.ToArray();
					for (int functionScopeIndex = 0; functionScopeIndex < functionScopes.Length; functionScopeIndex++)
					{
						foreach (string functionName in functionScopes[functionScopeIndex].Keys)
						{
							ReplaceFunctionMacro(ref line, functionName, functionScopes[functionScopeIndex][functionName], defineIndex, ref changed, null, checkOnly);
						}
					}
				}
					

				// Perform all the macro replacements

				int lastFunctionIndex;
				FunctionMacro latestFunction;
				foreach (string functionName in functionMacros.Keys)
				{
					if (Constants.IndexOfVariant(line, functionName, 0, false, true) > -1)
					{
						lastFunctionIndex = functionMacros[functionName].Count - 1;
						latestFunction = functionMacros[functionName][lastFunctionIndex];

						ReplaceFunctionMacro(ref line, functionName, latestFunction, defineIndex, ref changed, conditionalMacros, checkOnly);
					}
				}
			}
		}}
	}


	/// <summary>
	/// A name in conditionalMacros leaves the line untouched and adds a warning unless checkOnly.
	/// On a #define line only the text after the defined name is rewritten, and the line is rebuilt
	/// from its leading whitespace. With A = 2, '  #define B A+1' becomes '  #define B 2+1'.
	/// </summary>
	private void ReplaceValueMacro(ref string line, string name, string value, bool isDefine, out bool replaced, List<string> conditionalMacros, bool checkOnly)
	{
		replaced = false;

		if (Constants.IndexOfVariant(line, name, 0, false, true) > -1)
		{
		    if (conditionalMacros != null && conditionalMacros.Contains(name))
		    {
                if (!checkOnly) WarningHelper.AddWarning(CommentKind.ToDo, "The #define macro '" + name + "' was defined within a preprocessor conditional and cannot be replaced in-line:");
		        return;
		    }

			if (isDefine)
			{
				// Avoid replacing the name in its own #define
				int defineIndex = line.IndexOf("#define ", StringComparison.Ordinal);
				string definition = line.Substring(defineIndex + "#define ".Length).Trim();
				string definedName = Constants.GetVariableNameAtStart(definition);
				string expansion = definition.Substring(definedName.Length).Trim();

				if (Constants.IndexOfVariant(expansion, name, 0, false, true) > -1)
				{
					Constants.ReplaceVariant(ref expansion, name, value, true, false, true);
					line = Constants.GetWhitespaceAtStartOfString(line) + "#define " + definedName + " " + expansion;
					replaced = true;
				}
			}
			else if (!line.TrimStart(new char[] {}).StartsWith(_g1739._g1806 + " " + value, StringComparison.Ordinal)) // Skip typedef statements of the replacement value
			{
				Constants.ReplaceVariant(ref line, name, value, true, false, true);
				replaced = true;
			}
		}
	}


	/// <summary>
	/// Finds each call of name followed by '(' and replaces it, through its matching ')', with the
	/// macro body after argument substitution. A call with a missing ')' or an argument count that
	/// does not fit is left unchanged.
	/// </summary>
	private void ReplaceFunctionMacro(ref string line, string name, FunctionMacro macro, int defineIndex, ref bool changed, List<string> conditionalMacros, bool checkOnly)
	{
		if (line.IndexOf('(') > -1)
		{
			// Closing the gap between the name and '(' lets the search below also match calls
			// written with a space.
			Constants.ReplaceVariant(ref line, name + " (", name + "(", true, false, true);
		}


		// Java doesn't support the # operator to turn an argument into a string, so it is done manually when encountered


		int position = -1;
		while ((position = Constants.IndexOfVariantFromLeftOperand(line, name + "(", position + 1, false, true)) > -1)
		{
			// Matches starting fewer than ten characters past the directive offset are skipped.
			// For '#define F(x) ...' at offset 0, F sits at 8 and is skipped; the while condition
			// still advances position.
			if (defineIndex > -1 && position < defineIndex + "#define ".Length + 2) continue; // Don't replace the macro's #define directive
			
			// If this is a conditionally defined macro we can't reliably replace it here, because we don't know which version gets used
		    if (conditionalMacros != null && conditionalMacros.Contains(name))
		    {
				// In checkOnly mode the loop simply stops, with no warning and no change to the
				// line.
				if (checkOnly) break;
                else
				{
		        	WarningHelper.AddWarning(CommentKind.ToDo, "The #define macro '" + name + "' was defined within a preprocessor conditional and cannot be replaced in-line:");
		        	return;
				}
		    }
			
			// argumentsStart points at the '(' that follows the name.
			int argumentsStart = position + name.Length;
			int closeIndex = Constants.GetPositionCloseSymbol(line, argumentsStart, BracketType.Round);
			if (closeIndex > -1)
			{
				string argumentList = Constants.GetChildOrParentString(line, argumentsStart, BracketType.Round); // The arguments list

				// An empty argument list matches only a macro whose Parameters is null, meaning it
				// was defined without a parameter list.
				if (argumentList.Trim().Length == 0 && macro.Parameters == null) // Replacing a #define macro with no arguments
				{
					string expansion = macro.Body;
					Constants.ReplaceVariant(ref expansion, "##", "", true, true, true);

					// The replaced span runs from the name through ')' inclusive. For 'F()' at
					// position 4 with ')' at 6, it is 1 + 6 - 4 = 3 characters.
					Constants.ReplaceAt(ref line, position, 1 + closeIndex - position, expansion);
					changed = true;
				}
				else
				{
					// Commas inside nested brackets do not split, so F(g(a,b),c) yields two
					// arguments.
					string[] arguments = Constants.SplitIgnoringNested(argumentList, ',');

					// Missing __VA_ARGS__ fails an exact match but is allowed for a variadic macro
					if (arguments.Length == macro.Parameters.Length || (macro.IsVariadic && arguments.Length >= macro.Parameters.Length))
					{
						string expansion = macro.Body;
						bool concatenates; // If this macro uses token concatenation, parameters are replaced even inside words

						// Removing ## joins its neighbours, so a body 'pre##x' becomes 'prex', and
						// the parameter x is then matched inside that word.
						if (expansion.Contains("##"))
						{
							Constants.ReplaceVariant(ref expansion, "##", "", true, true, true);
							concatenates = true;
						}
						else concatenates = false;


						List<string> substitutions = new List<string>();
						for (int argIndex = 0; argIndex < arguments.Length; argIndex++)
						{
							string variableArguments;
							int index;


							// Deal with #define v(...) v(__VA_ARGS__) macros
							if (macro.IsVariadic && macro.Parameters[argIndex] == "...")
							{
								variableArguments = "";
								for (index = argIndex; index < arguments.Length; index++)
								{
									if (index > argIndex) variableArguments += ", ";
									variableArguments += arguments[index].Trim();
								}

								Constants.ReplaceVariantFromLeftOperand(ref expansion, "__VA_ARGS__", variableArguments, false);
								break;
							}


							// Dropping the space after # or #@ lets the checks below find the
							// operator directly before the parameter.
							Constants.ReplaceVariant(ref expansion, "# " + macro.Parameters[argIndex], "#" + macro.Parameters[argIndex], true, true, true);
							Constants.ReplaceVariant(ref expansion, "#@ " + macro.Parameters[argIndex], "#@" + macro.Parameters[argIndex], true, true, true);

							index = -1;
							while ((index = Constants.IndexOfVariantFromLeftOperand(expansion, macro.Parameters[argIndex], index + 1, true, true)) > -1)
							{
								// A single '#' before the parameter stringizes the argument by
								// replacing both characters with the double-quoted text. Any '##'
								// was already removed above when present.
								if (index > 0 && expansion[index - 1] == '#')
								{
									if (index < 2 || expansion[index - 2] != '#')
									{
										Constants.ReplaceAt(ref expansion, index - 1, 1 + macro.Parameters[argIndex].Length, Placeholder(substitutions, "\"" + arguments[argIndex].Trim() + "\""));
										continue;
									}
								}

								// A "#@ keyword" is wrapped in single quotes instead of double quotes to make a character
								if (index > 1 && expansion[index - 1] == '@' && expansion[index - 2] == '#')
									Constants.ReplaceAt(ref expansion, index - 2, 2 + macro.Parameters[argIndex].Length, Placeholder(substitutions, "'" + arguments[argIndex].Trim() + "'"));

								// Ensure this is the parameter itself before replacing it
								else if (concatenates || Constants.CharAtEndOfNameFound(expansion, macro.Parameters[argIndex], index))
								{
									// A placeholder is inserted instead of the argument so that
									// argument text cannot be matched by a later parameter. For
									// parameters (a, b) called with (b, 1), direct substitution
									// would turn a into b and then into 1. Advancing index past
									// the placeholder avoids rescanning it.
									string placeholder = Placeholder(substitutions, arguments[argIndex].Trim());
									Constants.ReplaceAt(ref expansion, index, macro.Parameters[argIndex].Length, placeholder);
									index += placeholder.Length;
								}
							}
						}

						for (int substitutionIndex = 0; substitutionIndex < substitutions.Count; substitutionIndex++)
							expansion = expansion.Replace("\u0001" + substitutionIndex + "\u0002", substitutions[substitutionIndex]);

						Constants.ReplaceAt(ref line, position, 1 + closeIndex - position, expansion);
						changed = true;
					}
				}
			}
		}
	}


	private static string Placeholder(List<string> substitutions, string text)
	{
		substitutions.Add(text);
		return "\u0001" + (substitutions.Count - 1) + "\u0002";
	}


	/// <summary>
	/// Parameters is null when the macro had no parameter list; a Scope above zero sets
	/// IsConditional.
	/// </summary>
	private sealed class FunctionMacro {
		internal string[] Parameters;
		internal string Body;
		internal bool IsVariadic;
		internal int Scope;
		internal bool IsConditional;
		internal bool IsActive;
		internal FunctionMacro(string[] parameters, string body, bool isVariadic, int scope)
		{
			Parameters = parameters;
			Body = body;
			IsVariadic = isVariadic;
			Scope = scope;

			if (Scope > 0) IsConditional = true;
			IsActive = true;
		}
	}
	/// <summary>
	/// Holds one recorded replacement value together with the scope it was defined in; a Scope
	/// above zero sets IsConditional.
	/// </summary>
	private sealed class ValueMacro {
		internal string Value;
		internal int Scope;
		internal bool IsActive;
		internal bool IsConditional;
		internal ValueMacro(string value, int scope)
		{
			Value = value;
			Scope = scope;

			if (Scope > 0) IsConditional = true;
			IsActive = true;
		}
	}
	#endregion
}
