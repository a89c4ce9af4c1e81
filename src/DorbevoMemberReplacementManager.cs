/// <summary>
/// Keeps the member-replacement rules in memory, grouped under a class-name key, and moves them to
/// and from the settings dictionary TorbeLio.MemberReplacementsList, where each rule is one string
/// of eleven '@'-separated fields. The static constructor loads the rules on first use. Editors
/// work on DictionaryCopy and pass the result to SaveToSettings, which both swaps the live
/// dictionary and rewrites the settings strings. During conversion, GetArrayIfExists finds the rule
/// list for a type name, HandleMembers applies the static rules to a whole text, and
/// ManageReplacementIfEnvironment applies instance rules at one position; every new member name
/// carries NameManglePostfix until UnMangleMemberPostFix strips it.
/// </summary>
internal static class DorbevoMemberReplacementManager
{
	/// <summary>
	/// Written in place of '@' inside the text fields of a stored rule, because '@' separates the
	/// fields; HandleAtSign turns it back on load.
	/// </summary>
	private const string AtSignSubstitute = "DorbevoTempAmpersand";
	/// <summary>
	/// Token in a rule's NewArguments template that CreateNewArguments replaces with the instance
	/// expression text.
	/// </summary>
	internal const string InstanceKeyword = "instance";
	/// <summary>
	/// Replace removes every occurrence, including any that was already in the text before the
	/// rules ran.
	/// </summary>
	internal const string NameManglePostfix = "DorbevoNameManglePostfix";
	internal const bool DefaultFlag = false;
	/// <summary>
	/// Rule lists keep insertion order, and ManageReplacementIfEnvironment stops at the first rule
	/// that matches, so order decides which rule wins.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DorbevoMemberReplacement>> ClassMemberReplacements;
	static DorbevoMemberReplacementManager()
	{
		ClassMemberReplacements = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DorbevoMemberReplacement>>();
		LoadReplacementsFromSettings();
	}
	/// <summary>
	/// Strips the postfix everywhere in the text, so it belongs after all replacements on that text
	/// are finished.
	/// </summary>
	internal static void UnMangleMemberPostFix(ref string TheString)
	{
		TheString = TheString.Replace(NameManglePostfix, "");
	}
	/// <summary>
	/// Builds a new list on each read, so callers get a snapshot that later changes to the
	/// dictionary don't alter.
	/// </summary>
	internal static System.Collections.Generic.List<string> Keys
	{
		get
		{
			System.Collections.Generic.List<string> arrKeys = new System.Collections.Generic.List<string>();
			foreach (string X in ClassMemberReplacements.Keys)
			{
				arrKeys.Add(X);
			}
			return arrKeys;
		}
	}
	internal static void LoadReplacementsFromSettings()
	{
		// Clearing first lets the method be called again without doubling the rules.
		ClassMemberReplacements.Clear();
		System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> MemberReplacements = TorbeLio.MemberReplacementsList;
		foreach (string Key in MemberReplacements.Keys)
		{
			// A key with no valid entries still gets an empty list, so the class appears in Keys.
			if (ClassMemberReplacements.ContainsKey(Key) == false)
			{
				ClassMemberReplacements.Add(Key, new System.Collections.Generic.List<DorbevoMemberReplacement>());
			}
			foreach (string Value in MemberReplacements[Key])
			{
				string[] arrValues = Value.Split('@');
				// Entries that don't split into exactly eleven parts are skipped silently; a
				// malformed number or Boolean in an entry with eleven parts makes Convert throw a
				// FormatException and stops the load partway.
				if (arrValues.Length == 11)
				{
					// Field order is name, is-instance, is-method, argument count, new name, new
					// is-instance, new is-method, new class, instance argument number, add-methods
					// flag, new arguments, the same order SaveToSettings writes.
					AddReplacement(Key, new DorbevoMemberReplacement(HandleAtSign(arrValues[0]), System.Convert.ToBoolean(arrValues[1]), System.Convert.ToBoolean(arrValues[2]), System.Convert.ToInt32(arrValues[3]), HandleAtSign(arrValues[4]), System.Convert.ToBoolean(arrValues[5]), System.Convert.ToBoolean(arrValues[6]), HandleAtSign(arrValues[7]), System.Convert.ToInt32(arrValues[8]), System.Convert.ToBoolean(arrValues[9]), HandleAtSign(arrValues[10])));
				}
			}
		}
	}
	private static string HandleAtSign(string Check)
	{
		return Check.Replace(AtSignSubstitute, "@");
	}
	internal static void AddReplacement(string nameReplacement, DorbevoMemberReplacement objNew)
	{
		// Duplicate rules are not checked; the same rule can be added twice.
		if (ClassMemberReplacements.ContainsKey(nameReplacement) == false)
		{
			ClassMemberReplacements.Add(nameReplacement, new System.Collections.Generic.List<DorbevoMemberReplacement>());
		}
		ClassMemberReplacements[nameReplacement].Add(objNew);
	}
	internal static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DorbevoMemberReplacement>> DictionaryCopy
	{
		get
		{
			// Deep copy through Copy: new dictionary, new lists and new rule objects, so edits to
			// it don't touch the live rules until SaveToSettings.
			System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DorbevoMemberReplacement>> result = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DorbevoMemberReplacement>>();
			foreach (string X in ClassMemberReplacements.Keys)
			{
				result.Add(X, new System.Collections.Generic.List<DorbevoMemberReplacement>());
				foreach (DorbevoMemberReplacement Y in ClassMemberReplacements[X])
				{
					result[X].Add(Y.Copy);
				}
			}
			return result;
		}
	}
	internal static bool ExistsReplacement(string nameReplacement, string strMemberName, bool blnIsInstance, bool blnIsMethod, int intNumArgs)
	{
		if (ClassMemberReplacements.ContainsKey(nameReplacement))
		{
			foreach (DorbevoMemberReplacement theRep in ClassMemberReplacements[nameReplacement])
			{
				// All four values must match exactly, with an ordinal, case-sensitive name
				// comparison; an unknown key gives false.
				if (theRep.ClassMemberName == strMemberName && theRep.IsInstance == blnIsInstance && theRep.IsMethod == blnIsMethod && theRep.NumberOfArguments == intNumArgs)
				{
					return true;
				}
			}
		}
		return false;
	}
	internal static void SaveToSettings(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DorbevoMemberReplacement>> objNewClassMemberReplacements)
	{
		// Stores the passed dictionary itself, not a copy, so later changes the caller makes to it
		// also change the live rules.
		ClassMemberReplacements = objNewClassMemberReplacements;
		System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> MemberReplacements = TorbeLio.MemberReplacementsList;
		// The settings dictionary is emptied and refilled in place rather than replaced.
		MemberReplacements.Clear();
		foreach (string Key in ClassMemberReplacements.Keys)
		{
			MemberReplacements.Add(Key, new System.Collections.Generic.List<string>());
			foreach (DorbevoMemberReplacement SubValue in ClassMemberReplacements[Key])
			{
				// Separators alternate with the fields; only the text fields get '@' swapped for
				// AtSignSubstitute. Convert.ToBoolean accepts both "True" and "true", so the mixed
				// casing loads back the same.
				string[] arrItems = new string[] {SubValue.ClassMemberName.Replace("@", AtSignSubstitute), "@", SubValue.IsInstance.ToString(), "@", SubValue.IsMethod.ToString(), "@", SubValue.NumberOfArguments.ToString(), "@", SubValue.NewClassMemberName.Replace("@", AtSignSubstitute), "@", SubValue.NewIsInstance.ToString().ToLower(), "@", SubValue.NewIsMethod.ToString().ToLower(), "@", SubValue.NewClassName.Replace("@", AtSignSubstitute), "@", SubValue.NewInstanceArgumentNumber.ToString(), "@", SubValue.NewAddDorbevoMethods.ToString(), "@", SubValue.NewArguments.Replace("@", AtSignSubstitute)};
				string strValue = string.Concat(arrItems);
				MemberReplacements[Key].Add(strValue);
			}
		}
	}
	internal static System.Collections.Generic.List<DorbevoMemberReplacement> GetArrayIfExists(string strClassMember, bool IsEnvironmentList)
	{
		// Returns the live list, not a copy. Lookup order is exact key, then the generic wildcard
		// key, then pattern matches, then matches without special characters, then the "std::"
		// retry.
		if (ClassMemberReplacements.ContainsKey(strClassMember))
		{
			return ClassMemberReplacements[strClassMember];
		}
		string strInstanceOfTry;
		// For "List" in C# mode, a key "List<?>" is tried here; in VB mode the key would be
		// "List(Of ?)".
		if (IsEnvironmentList)
		{
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
			{
				strInstanceOfTry = strClassMember + "(Of ?)";
			}
			else
			{
				strInstanceOfTry = strClassMember + "<?>";
			}
			if (ClassMemberReplacements.ContainsKey(strInstanceOfTry))
			{
				return ClassMemberReplacements[strInstanceOfTry];
			}
		}
		foreach (string X in ClassMemberReplacements.Keys)
		{
			bool lngIsTrimmedKey = false;
			int lngIsTrimmedKeyLength;
			if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
			{
				lngIsTrimmedKeyLength = X.IndexOf("(Of ?)");
				if ((lngIsTrimmedKeyLength + "(Of ?)".Length) < X.Length)
				{
					lngIsTrimmedKey = true;
				}
			}
			else
			{
				lngIsTrimmedKeyLength = X.IndexOf("<?>");
				if ((lngIsTrimmedKeyLength + "<?>".Length) < X.Length)
				{
					lngIsTrimmedKey = true;
				}
			}
			// Only keys containing the generic marker take this path.
			if (lngIsTrimmedKeyLength > -1)
			{
				// For environment lookups a marker key is tested once, either whole or with the
				// marker trimmed, and never reaches the plain Like test below. Example: key
				// "Foo<?>" has the marker at 3, 3 + 3 is not below 6, so "Foo" is matched.
				if (IsEnvironmentList)
				{
					if (lngIsTrimmedKey)
					{
						if (PatternFunctions.Like(strClassMember, X))
						{
							return ClassMemberReplacements[X];
						}
					}
					else
					{
						string strTrimmedKey = X.Substring(0, lngIsTrimmedKeyLength);
						if (PatternFunctions.Like(strClassMember, strTrimmedKey))
						{
							return ClassMemberReplacements[X];
						}
					}
					continue;
				}
			}
			if (PatternFunctions.Like(strClassMember, X))
			{
				return ClassMemberReplacements[X];
			}
		}
		// A second pass over all keys using Like_NoSpecialChars, only when the name is not empty
		// once its VB generic parts are removed.
		if (TypeNameFunctions.RemoveVBGenericTypes(strClassMember).Length > 0)
		{
			foreach (string X in ClassMemberReplacements.Keys)
			{
				bool lngIsTrimmedKey = false;
				int lngIsTrimmedKeyLength;
				if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
				{
					lngIsTrimmedKeyLength = X.IndexOf("(Of ?)");
					if ((lngIsTrimmedKeyLength + "(Of ?)".Length) < X.Length)
					{
						lngIsTrimmedKey = true;
					}
				}
				else
				{
					lngIsTrimmedKeyLength = X.IndexOf("<?>");
					if ((lngIsTrimmedKeyLength + "<?>".Length) < X.Length)
					{
						lngIsTrimmedKey = true;
					}
				}
				if (lngIsTrimmedKeyLength > -1)
				{
					if (IsEnvironmentList)
					{
						if (lngIsTrimmedKey)
						{
							if (PatternFunctions.Like(strClassMember, X))
							{
								return ClassMemberReplacements[X];
							}
						}
						else
						{
							string strTrimmedKey = X.Substring(0, lngIsTrimmedKeyLength);
							if (TypeNameFunctions.Like_NoSpecialChars(strClassMember, strTrimmedKey))
							{
								return ClassMemberReplacements[X];
							}
						}
						continue;
					}
				}
				if (TypeNameFunctions.Like_NoSpecialChars(strClassMember, X))
				{
					return ClassMemberReplacements[X];
				}
			}
		}
		// Retry for bare C++ library names with a "std::" prefix, so "vector" finds a
		// "std::vector" key; "string" is retried only for non-environment lookups. The prefixed
		// names are not in the switch, so the recursion ends after one step.
		switch (strClassMember)
		{
			case "string":
			{
				if (IsEnvironmentList == false)
				{
					return GetArrayIfExists("std::" + strClassMember, false);
				}
				break;
			}
			case "vector":
			case "map":
			case "list":
			case "stack":
			case "queue":
			case "set":
			{
				return GetArrayIfExists("std::" + strClassMember, IsEnvironmentList);
			}
		}
		return null;
	}
	internal static void HandleMembers(ref string TheString)
	{
		foreach (string X in ClassMemberReplacements.Keys)
		{
			// Only static rules are applied here, each searching the text for references through
			// its key X.
			foreach (DorbevoMemberReplacement Y in ClassMemberReplacements[X])
			{
				if (Y.IsInstance == false)
				{
					Y.ManageMember(ref TheString, X);
				}
			}
		}
	}
	internal static bool ManageReplacementIfEnvironment(ref string TheString, System.Collections.Generic.List<DorbevoMemberReplacement> objReplace, string InstanceText, ref int StartIndex, ref int EndIndex)
	{
		foreach (DorbevoMemberReplacement X in objReplace)
		{
			// The first instance rule that rewrites the text wins, and that rule updates
			// StartIndex and EndIndex.
			if (X.IsInstance && X.ManageMemberIfEnvironment(ref TheString, InstanceText, ref StartIndex, ref EndIndex))
			{
				return true;
			}
		}
		return false;
	}
}
