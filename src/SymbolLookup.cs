using JavaConverter;
using LangTrans;
internal static class SymbolLookup {

   /// <summary>
   /// Memoises FindMember results keyed by the expression plus "|1" or "|0" for the checkUsage
   /// flag; each entry also holds the two access flags so a hit can restore FindMember's out
   /// parameters.
   /// </summary>
   private static System.Collections.Generic.Dictionary<string, MemberLookupResult> _memberLookupCache =
       new System.Collections.Generic.Dictionary<string, MemberLookupResult>();

   /// <summary>
   /// Memoises FindVariable results for non-local lookups, keyed by the raw expression text; locals
   /// are searched before this cache is consulted and are never stored in it.
   /// </summary>
   private static System.Collections.Generic.Dictionary<string, VariableLookupResult> _variableLookupCache =
       new System.Collections.Generic.Dictionary<string, VariableLookupResult>();

   /// <summary>
   /// FindClassVariable results by name, including null for misses; the key does not include the
   /// current class, so an entry stays correct only while NspaceObjects.SpceMember is unchanged.
   /// </summary>
   private static System.Collections.Generic.Dictionary<string, VariableInfo> _classVariableCache =
       new System.Collections.Generic.Dictionary<string, VariableInfo>();

   /// <summary>
   /// FindClassMember results by name, null for misses, with the same dependence on the current
   /// class as the variable cache above.
   /// </summary>
   private static System.Collections.Generic.Dictionary<string, ConversionJob> _classMemberCache =
       new System.Collections.Generic.Dictionary<string, ConversionJob>();

   /// <summary>
   /// FindTypeVariable results keyed as name + "-" + typeName, for example "size-Buffer", with null
   /// stored for misses.
   /// </summary>
   private static System.Collections.Generic.Dictionary<string, VariableInfo> _typeVariableCache =
       new System.Collections.Generic.Dictionary<string, VariableInfo>();

   /// <summary>
   /// FindTypeMembers results under the same name-typeName key; a hit returns the very List
   /// instance stored, so every caller with that key shares one list.
   /// </summary>
   private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ConversionJob>> _typeMembersCache =
       new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ConversionJob>>();

   /// <summary>
   /// Empties all six memo tables. Nothing else invalidates them, so stale answers persist across
   /// classes, or after the symbol dictionaries are edited, until this runs.
   /// </summary>
   internal static void ClearLookupCaches() {
      _memberLookupCache.Clear();
      _variableLookupCache.Clear();
      _classVariableCache.Clear();
      _classMemberCache.Clear();
      _typeVariableCache.Clear();
      _typeMembersCache.Clear();
   }

   /// <summary>
   /// Reports whether the line holds any of the VB declaration words Namespace, Class, Structure,
   /// Enum or Interface, as found by IndexOfVariantFromLeftOperand; the last argument passes along
   /// whether the source language is VB.
   /// </summary>
   private static bool ContainsVbTypeDeclaration(string line) {
      bool isVbSource = SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode;
      return Constants.IndexOfVariantFromLeftOperand(line, "Namespace", 0, false, isVbSource) > -1 ||
             Constants.IndexOfVariantFromLeftOperand(line, "Class", 0, false, isVbSource) > -1 ||
             Constants.IndexOfVariantFromLeftOperand(line, "Structure", 0, false, isVbSource) > -1 ||
             Constants.IndexOfVariantFromLeftOperand(line, "Enum", 0, false, isVbSource) > -1 ||
             Constants.IndexOfVariantFromLeftOperand(line, "Interface", 0, false, isVbSource) > -1;
   }

   /// <summary>
   /// Applies each key-to-value pair of replacements to a line of output text while leaving
   /// declarations alone. Namespace and enum lines, and any VB type declaration line, come back
   /// unchanged. For class, interface or C# struct lines only the text after the declared type name
   /// is rewritten, so the type's own name survives. Every other line has each pair applied across
   /// the whole line in the dictionary's enumeration order, so a later key can match text produced
   /// by an earlier replacement.
   /// </summary>
   internal static void ApplyNameReplacements(ref string line,
                               System.Collections.Generic.Dictionary<string, string> replacements) {
      // With no pairs the keyword scans below are skipped entirely.
      if (replacements.Count == 0) {
         return;
      }
      // Branching on TargetLanguage: the VB path looks for the capitalised VB keywords, the other
      // path for lower-case C-family keywords.
      if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode) {
         if (ContainsVbTypeDeclaration(line)) {
            return;
         }
      } else {
         // A C# namespace line is left untouched; for other non-VB targets the namespace check is
         // skipped and such a line continues to the enum and class checks.
         if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CSharpCode &&
             Constants.IndexOfVariantFromLeftOperand(line, "namespace", 0, false, true) > -1) {
            return;
         }
         // Enum declarations never receive replacements on non-VB targets.
         if (Constants.IndexOfVariantFromLeftOperand(line, "enum", 0, false, true) > -1) {
            return;
         }
         // Keyword records which declaration word was found so its length gives where the type
         // name starts; class is tried first, then interface, and struct only for C#.
         string keyword = "";
         int keywordIndex = Constants.IndexOfVariantFromLeftOperand(line, "class", 0, false, true);
         if (keywordIndex > -1) {
            keyword = "class";
         } else {
            keywordIndex = Constants.IndexOfVariantFromLeftOperand(line, "interface", 0, false, true);
            if (keywordIndex > -1) {
               keyword = "interface";
            } else if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CSharpCode) {
               keywordIndex = Constants.IndexOfVariantFromLeftOperand(line, "struct", 0, false, true);
               if (keywordIndex > -1) {
                  keyword = "struct";
               }
            }
         }
         // Declaration line: replace only after the type name. Example: "class Foo : Bar" with Bar
         // mapped to Baz splits into head "class Foo" and tail " : Bar", and only the tail becomes
         // " : Baz".
         if (keywordIndex > -1) {
            int nameStart = keywordIndex + keyword.Length;
            // A keyword at the very end of the line has nothing after it, so the line is left as
            // is.
            if (nameStart < line.Length) {
               string typeName = Constants.GetNamespaceAtStart(line.Substring(nameStart));
               if (typeName.Length > 0) {
                  // GetNamespaceAtStart returns the name text but not its offset, so the name is
                  // found again in the full line, searching from the keyword's end.
                  int nameIndex = line.IndexOf(typeName, nameStart);
                  int nameEnd = nameIndex + typeName.Length;
                  // When the type name ends the line there is no tail to rewrite; the line stays
                  // unchanged and the method still returns below.
                  if (nameEnd < line.Length) {
                     string head = line.Substring(0, nameEnd);
                     string tail = line.Substring(nameEnd);
                     foreach (string key in replacements.Keys) {
                        Constants.ReplaceVariantFromLeftOperand(ref tail, key, replacements[key], true, false, true);
                     }
                     line = head + tail;
                  }
               }
            }
            // Every declaration line returns here, whether or not a replacement was made, so it
            // never reaches the whole-line pass.
            return;
         }
      }
      // Plain lines: each pair is applied in turn to the entire line, using the same flags as for
      // declaration tails.
      foreach (string key in replacements.Keys) {
         Constants.ReplaceVariantFromLeftOperand(ref line, key, replacements[key], true, false, true);
      }
   }

   /// <summary>
   /// Undoes ApplyNameReplacements by mapping each value back to its key, so Baz returns to Bar in
   /// the example there. The same declarations are exempt, but the keyword checks follow the source
   /// Language rather than TargetLanguage.
   /// </summary>
   internal static void RevertNameReplacements(ref string line,
                               System.Collections.Generic.Dictionary<string, string> replacements) {
      if (replacements.Count == 0) {
         return;
      }
      if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode) {
         if (ContainsVbTypeDeclaration(line)) {
            return;
         }
      } else {
         if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode &&
             Constants.IndexOfVariantFromLeftOperand(line, "namespace", 0, false, true) > -1) {
            return;
         }
         if (Constants.IndexOfVariantFromLeftOperand(line, "enum", 0, false, true) > -1) {
            return;
         }
         string keyword = "";
         int keywordIndex = Constants.IndexOfVariantFromLeftOperand(line, "class", 0, false, true);
         if (keywordIndex > -1) {
            keyword = "class";
         } else {
            keywordIndex = Constants.IndexOfVariantFromLeftOperand(line, "interface", 0, false, true);
            if (keywordIndex > -1) {
               keyword = "interface";
            } else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode) {
               keywordIndex = Constants.IndexOfVariantFromLeftOperand(line, "struct", 0, false, true);
               if (keywordIndex > -1) {
                  keyword = "struct";
               }
            }
         }
         if (keywordIndex > -1) {
            int nameStart = keywordIndex + keyword.Length;
            if (nameStart < line.Length) {
               string typeName = Constants.GetNamespaceAtStart(line.Substring(nameStart));
               if (typeName.Length > 0) {
                  int nameIndex = line.IndexOf(typeName, nameStart);
                  int nameEnd = nameIndex + typeName.Length;
                  if (nameEnd < line.Length) {
                     string head = line.Substring(0, nameEnd);
                     string tail = line.Substring(nameEnd);
                     foreach (string key in replacements.Keys) {
                        // The argument order is swapped relative to ApplyNameReplacements: the
                        // replacement value is searched for and the key is written back.
                        Constants.ReplaceVariantFromLeftOperand(ref tail, replacements[key], key, true, false, true);
                     }
                     line = head + tail;
                  }
               }
            }
            return;
         }
      }
      foreach (string key in replacements.Keys) {
         // Whole-line reversal for non-declaration lines, again value to key for every pair in
         // enumeration order.
         Constants.ReplaceVariantFromLeftOperand(ref line, replacements[key], key, true, false, true);
      }
   }

   /// <summary>
   /// Finds the recorded type for a name that may be partial or qualified differently. An exact key
   /// in types wins. Otherwise the short name from GetNamespaceFromParentChildString selects
   /// candidate full names in typesByShortName, and the first one TypeNameMatcher accepts is
   /// returned. Each candidate is read back as types[candidate], so it must also be a key of types.
   /// Returns null when nothing matches.
   /// </summary>
   internal static SourceFileInfo FindType(
       string typeName,
       System.Collections.Generic.Dictionary<string, SourceFileInfo> types,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>
           typesByShortName) {
      if (types.ContainsKey(typeName)) {
         return types[typeName];
      }
      // Fallback: match by short name, trying each full name registered under it in list order.
      string shortName = Constants.GetNamespaceFromParentChildString(typeName);
      if (typesByShortName.ContainsKey(shortName)) {
         foreach (string candidate in typesByShortName[shortName]) {
            if (TypeNameMatcher.IsMatch(typeName, candidate)) {
               return types[candidate];
            }
         }
      }
      return null;
   }

   /// <summary>
   /// Same short-name matching as FindType but without the exact-key shortcut: a name counts as
   /// known only if typesByShortName lists a candidate for its short name that TypeNameMatcher
   /// accepts.
   /// </summary>
   internal static bool IsKnownType(
       string typeName,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>
           typesByShortName) {
      string shortName = Constants.GetNamespaceFromParentChildString(typeName);
      if (typesByShortName.ContainsKey(shortName)) {
         foreach (string candidate in typesByShortName[shortName]) {
            if (TypeNameMatcher.IsMatch(typeName, candidate)) {
               return true;
            }
         }
      }
      return false;
   }

   /// <summary>
   /// Variant that also reports the first matching full name; matchedName is "" on failure.
   /// </summary>
   internal static bool IsKnownType(
       string typeName,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>
           typesByShortName,
       out string matchedName) {
      matchedName = "";
      string shortName = Constants.GetNamespaceFromParentChildString(typeName);
      if (typesByShortName.ContainsKey(shortName)) {
         foreach (string candidate in typesByShortName[shortName]) {
            if (TypeNameMatcher.IsMatch(typeName, candidate)) {
               matchedName = candidate;
               return true;
            }
         }
      }
      return false;
   }

   /// <summary>
   /// FindType-style lookup that returns both the matched key and the TypeKind stored in that
   /// type's Document field; on failure matchedName is "" and kind is TypeKind.None.
   /// </summary>
   internal static bool IsKnownType(
       string typeName,
       System.Collections.Generic.Dictionary<string, SourceFileInfo> types,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>
           typesByShortName,
       out string matchedName,
       out TypeKind kind) {
      if (types.ContainsKey(typeName)) {
         matchedName = typeName;
         kind = types[typeName].Document;
         return true;
      }
      string shortName = Constants.GetNamespaceFromParentChildString(typeName);
      if (typesByShortName.ContainsKey(shortName)) {
         foreach (string candidate in typesByShortName[shortName]) {
            if (TypeNameMatcher.IsMatch(typeName, candidate)) {
               matchedName = candidate;
               kind = types[candidate].Document;
               return true;
            }
         }
      }
      matchedName = "";
      kind = TypeKind.None;
      return false;
   }

   /// <summary>
   /// Decides whether baseName appears anywhere above typeName in the base chain. The direct base
   /// comes from the type's Symbols: fileName and packageName are compared with baseName, and these
   /// are the fields EnumerateTypeHierarchy advances through as the next short and full names. The
   /// search then recurses on packageName. Recursion stops when a type is not found, has no
   /// Symbols, or names itself as its base.
   /// </summary>
   internal static bool InheritsFrom(
       string typeName,
       string baseName,
       System.Collections.Generic.Dictionary<string, SourceFileInfo> types,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>
           typesByShortName) {
      // Identity is not inheritance: the same name gives false.
      if (typeName == baseName) {
         return false;
      }
      SourceFileInfo type = FindType(typeName, types, typesByShortName);
      if (type != null && type.Symbols != null) {
         if (type.Symbols.fileName == baseName || type.Symbols.packageName == baseName) {
            return true;
         }
         // Guard against a type listing itself as base, which would otherwise recurse without end.
         if (type.Symbols.packageName != typeName) {
            return InheritsFrom(type.Symbols.packageName, baseName, types, typesByShortName);
         }
      }
      return false;
   }

   /// <summary>
   /// Follows the base chain from typeName until a type without Symbols is reached and returns that
   /// type. Returns null if typeName is unknown or if FindType cannot find some base in the chain.
   /// </summary>
   internal static SourceFileInfo FindRootBaseType(
       string typeName,
       System.Collections.Generic.Dictionary<string, SourceFileInfo> types,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>
           typesByShortName) {
      SourceFileInfo type = FindType(typeName, types, typesByShortName);
      if (type != null) {
         while (type != null && type.Symbols != null) {
            type = FindType(type.Symbols.packageName, types, typesByShortName);
         }
         return type;
      }
      return null;
   }

   /// <summary>
   /// Direct base name, the packageName recorded in the type's Symbols, or "" when the type is
   /// unknown or has no Symbols.
   /// </summary>
   internal static string GetBaseTypeName(
       string typeName,
       System.Collections.Generic.Dictionary<string, SourceFileInfo> types,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>
           typesByShortName) {
      SourceFileInfo type = FindType(typeName, types, typesByShortName);
      if (type != null && type.Symbols != null) {
         return type.Symbols.packageName;
      }
      return "";
   }

   /// <summary>
   /// Gives the type of an expression from SymbolTable. Unless the expression looks like a call,
   /// its variable type is tried first; then the method return type is tried. Returns "" when
   /// neither is known.
   /// </summary>
   internal static string GetExpressionTypeName(string expression) {
      if (!IsFunctionCall(expression)) {
         string callType = SymbolTable.GetVariableTypeName(expression);
         if (callType.Length > 0) {
            return callType;
         }
      }
      string expressionType = SymbolTable.GetMethodReturnTypeName(expression);
      if (expressionType.Length > 0) {
         return expressionType;
      }
      return "";
   }

   /// <summary>
   /// Out-parameter form of GetExpressionTypeName that returns name, generic part and suffix
   /// separately. It tries the variable route first for non-calls, then the member route; all three
   /// outputs are "" on failure.
   /// </summary>
   internal static bool TryGetExpressionType(string expression, out string typeName, out string genericPart,
                               out string typeSuffix) {
      if (!IsFunctionCall(expression)) {
         if (SymbolTable.TryGetVariableType(expression, out typeName, out genericPart, out typeSuffix)) {
            return true;
         }
      }
      // The member route is tried for calls and for non-calls that no variable matched.
      if (SymbolTable.TryGetMemberType(expression, out typeName, out genericPart, out typeSuffix)) {
         return true;
      }
      typeName = "";
      genericPart = "";
      typeSuffix = "";
      return false;
   }

   /// <summary>
   /// Treats an expression as a call when it ends in ')' whose matching '(' is found and the text
   /// before that '(' does not end with ".get". So "obj.Size()" is a call, but "list.get(0)" is not
   /// and is tried as a variable first. The expression must be non-empty because its last character
   /// is read unconditionally.
   /// </summary>
   private static bool IsFunctionCall(string expression) {
      if (expression[expression.Length - 1] == ')') {
         int openIndex = Constants.GetPositionOpenSymbol(expression, expression.Length - 1, BracketType.Round);
         if (openIndex > -1) {
            // If so, this expression is a function call.
            if (!expression.Substring(0, openIndex).EndsWith(".get")) {
               return true;
            }
         }
      }
      return false;
   }

   /// <summary>
   /// Linear scan of locals returning the first entry with an identical VariableName. Names failing
   /// IsPotentiallyManyIdentifiersValidName never match. Unlike FindVariable, this does no
   /// Java-keyword renaming and checks no access flags.
   /// </summary>
   private static VariableInfo FindLocalVariable(string name,
                                           System.Collections.Generic.List<VariableInfo> locals) {
      if (locals.Count > 0 && DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(name)) {
         for (int index = 0; index < locals.Count; index++) {
            if (locals[index].VariableName == name) {
               return locals[index];
            }
         }
      }
      return null;
   }

   /// <summary>
   /// True when FindLocalVariable finds the exact name among locals.
   /// </summary>
   internal static bool IsLocalVariable(string name, System.Collections.Generic.List<VariableInfo> locals) {
      VariableInfo variable = FindLocalVariable(name, locals);
      if (variable != null) {
         return true;
      }
      return false;
   }

   /// <summary>
   /// Looks up name among the variables of the current class, which is NspaceObjects.SpceMember or
   /// GlobalMembersClassName when that is empty. Both hits and misses are memoised under the
   /// original name, so a repeated name returns the first answer without consulting classVariables
   /// again.
   /// </summary>
   private static VariableInfo FindClassVariable(
       string name, System.Collections.Generic.Dictionary<string,
                                                          System.Collections.Generic.List<
                                                              VariableInfo>> classVariables) {
      // A cached answer, including null, is returned before any validity check on the name.
      if (_classVariableCache.ContainsKey(name)) {
         return _classVariableCache[name];
      }
      if (classVariables.Count > 0 && DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(name)) {
         string className = NspaceObjects.SpceMember;
         if (className.Length == 0) {
            className = DorbevoConvertUtil.GlobalMembersClassName;
         }
         if (classVariables.ContainsKey(className)) {
            string memberName;
            // The _g1739._g1816 prefix plus its dot is cut off so only the member part is compared
            // with VariableName; the cache still uses the full name.
            if (name.StartsWith(_g1739._g1816 + ".")) {
               memberName = name.Substring(_g1739._g1816.Length + 1);
            } else {
               memberName = name;
            }
            System.Collections.Generic.List<VariableInfo> variables = classVariables[className];
            for (int index = 0; index < variables.Count; index++) {
               if (variables[index].VariableName == memberName) {
                  _classVariableCache.Add(name, variables[index]);
                  return variables[index];
               }
            }
         }
      }
      // Misses are cached too, including names rejected as invalid and lookups made while the
      // class had no entry.
      _classVariableCache.Add(name, null);
      return null;
   }

   /// <summary>
   /// Also returns whether the found variable is static; isStatic is false when nothing is found.
   /// </summary>
   internal static bool IsClassVariable(
       string name, out bool isStatic,
       System.Collections.Generic.Dictionary<string,
                                             System.Collections.Generic.List<VariableInfo>> classVariables) {
      VariableInfo variable = FindClassVariable(name, classVariables);
      if (variable != null) {
         isStatic = variable.IsStaticVariable;
         return true;
      }
      isStatic = false;
      return false;
   }

   internal static bool IsClassVariable(
       string name, System.Collections.Generic.Dictionary<string,
                                                          System.Collections.Generic.List<VariableInfo>>
                        classVariables) {
      // Any current-class variable counts, static or not.
      VariableInfo variable = FindClassVariable(name, classVariables);
      if (variable != null) {
         return true;
      }
      return false;
   }

   /// <summary>
   /// Returns the current-class variable for name, or null when there is none.
   /// </summary>
   internal static VariableInfo GetClassVariable(
       string name,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<VariableInfo>>
           classVariables) {
      VariableInfo variable = FindClassVariable(name, classVariables);
      if (variable != null) {
         return variable;
      }
      return null;
   }

   /// <summary>
   /// Current-class member lookup mirroring FindClassVariable, with the same prefix stripping and
   /// memoisation of hits and misses. A member matches only when its SourcePath equals the stripped
   /// name and differs from its TargetPath, so entries whose two paths are equal are never returned
   /// here.
   /// </summary>
   private static ConversionJob FindClassMember(
       string name, System.Collections.Generic.Dictionary<string,
                                                          System.Collections.Generic.List<ConversionJob>>
                        classMembers) {
      if (_classMemberCache.ContainsKey(name)) {
         return _classMemberCache[name];
      }
      if (classMembers.Count > 0 && DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(name)) {
         string className = NspaceObjects.SpceMember;
         if (className.Length == 0) {
            className = DorbevoConvertUtil.GlobalMembersClassName;
         }
         if (classMembers.ContainsKey(className)) {
            string memberName;
            if (name.StartsWith(_g1739._g1816 + ".")) {
               memberName = name.Substring(_g1739._g1816.Length + 1);
            } else {
               memberName = name;
            }
            System.Collections.Generic.List<ConversionJob> members = classMembers[className];
            for (int index = 0; index < members.Count; index++) {
               if (members[index].SourcePath != members[index].TargetPath && members[index].SourcePath == memberName) {
                  _classMemberCache.Add(name, members[index]);
                  return members[index];
               }
            }
         }
      }
      _classMemberCache.Add(name, null);
      return null;
   }

   internal static bool IsClassMember(
       string name, System.Collections.Generic.Dictionary<string,
                                                          System.Collections.Generic.List<ConversionJob>>
                        classMembers) {
      ConversionJob member = FindClassMember(name, classMembers);
      if (member != null) {
         return true;
      }
      return false;
   }

   /// <summary>
   /// A member with no Converter counts as void; Converter holds the type information that
   /// TryGetMemberType reads for a member's type.
   /// </summary>
   internal static bool IsVoidClassMethod(
       string name, System.Collections.Generic.Dictionary<string,
                                                          System.Collections.Generic.List<ConversionJob>>
                        classMembers) {
      ConversionJob member = FindClassMember(name, classMembers);
      return member != null && member.Converter == null;
   }

   /// <summary>
   /// SecondaryMode is the flag FindMember also uses to choose MemberCategory.Properties over
   /// Fields.
   /// </summary>
   internal static bool IsClassProperty(
       string name, System.Collections.Generic.Dictionary<string,
                                                          System.Collections.Generic.List<ConversionJob>>
                        classMembers) {
      ConversionJob member = FindClassMember(name, classMembers);
      return member != null && member.SecondaryMode;
   }

   /// <summary>
   /// Looks for a variable named name in the entries for typeName, using the exact key first and
   /// otherwise the first key TypeNameMatcher accepts. The first variable with that exact
   /// VariableName is returned; the result, hit or miss, is memoised under name-typeName.
   /// </summary>
   private static VariableInfo FindTypeVariable(
       string name, string typeName,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<VariableInfo>>
           classVariables) {
      string cacheKey = name + "-" + typeName;
      if (_typeVariableCache.ContainsKey(cacheKey)) {
         return _typeVariableCache[cacheKey];
      }
      // An invalid name or an empty dictionary still stores null under the key below.
      if (classVariables.Count > 0 && DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(name)) {
         System.Collections.Generic.List<VariableInfo> variables = null;
         if (classVariables.ContainsKey(typeName)) {
            variables = classVariables[typeName];
         } else {
            foreach (string key in classVariables.Keys) {
               if (TypeNameMatcher.IsMatch(typeName, key)) {
                  variables = classVariables[key];
                  break;
               }
            }
         }
         if (variables != null) {
            for (int index = 0; index < variables.Count; index++) {
               if (variables[index].VariableName == name) {
                  _typeVariableCache.Add(cacheKey, variables[index]);
                  return variables[index];
               }
            }
         }
      }
      _typeVariableCache.Add(cacheKey, null);
      return null;
   }

   /// <summary>
   /// True only for a found variable that is neither static nor const.
   /// </summary>
   internal static bool IsInstanceVariableOfType(
       string name, string typeName,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<VariableInfo>>
           classVariables) {
      VariableInfo variable = FindTypeVariable(name, typeName, classVariables);
      return variable != null && !variable.IsStaticVariable && !variable.IsConst;
   }

   internal static bool IsVariableOfType(
       string name, string typeName,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<VariableInfo>>
           classVariables) {
      // Any found variable counts, including static and const ones.
      VariableInfo variable = FindTypeVariable(name, typeName, classVariables);
      if (variable != null) {
         return true;
      }
      return false;
   }

   /// <summary>
   /// Collects every member of typeName whose SourcePath equals name, so overloads come back
   /// together. The type's list is found as in FindTypeVariable. The result is null only when
   /// classMembers is empty; otherwise it is a list, possibly empty, that is memoised and handed by
   /// reference to later callers.
   /// </summary>
   private static System.Collections.Generic.List<ConversionJob> FindTypeMembers(
       string name, string typeName,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ConversionJob>>
           classMembers) {
      string cacheKey = name + "-" + typeName;
      if (_typeMembersCache.ContainsKey(cacheKey)) {
         return _typeMembersCache[cacheKey];
      }
      // The null result is cached as well, so the same key keeps returning null even if
      // classMembers is filled later, until ClearLookupCaches runs.
      if (classMembers.Count == 0) {
         _typeMembersCache.Add(cacheKey, null);
         return null;
      }
      System.Collections.Generic.List<ConversionJob> matches =
          new System.Collections.Generic.List<ConversionJob>();
      // Invalid names skip the search and cache an empty list.
      if (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(name)) {
         System.Collections.Generic.List<ConversionJob> members = null;
         if (classMembers.ContainsKey(typeName)) {
            members = classMembers[typeName];
         } else {
            foreach (string key in classMembers.Keys) {
               if (TypeNameMatcher.IsMatch(typeName, key)) {
                  members = classMembers[key];
                  break;
               }
            }
         }
         if (members != null) {
            for (int index = 0; index < members.Count; index++) {
               if (members[index].SourcePath == name) {
                  matches.Add(members[index]);
               }
            }
         }
      }
      _typeMembersCache.Add(cacheKey, matches);
      return matches;
   }

   /// <summary>
   /// True when any member with that name in typeName has FourthOption false, the flag that
   /// FindMember checks at the point where FindVariable checks for static or const variables.
   /// </summary>
   internal static bool IsInstanceMemberOfType(
       string name, string typeName,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ConversionJob>>
           classMembers) {
      System.Collections.Generic.List<ConversionJob> members = FindTypeMembers(name, typeName, classMembers);
      if (members != null) {
         foreach (ConversionJob member in members) {
            if (!member.FourthOption) {
               return true;
            }
         }
      }
      return false;
   }

   /// <summary>
   /// Like the overload above but also requires position to lie in the member's inclusive range
   /// from SecondCount to FirstCount. Example: with SecondCount 10 and FirstCount 40, positions 10,
   /// 25 and 40 qualify, while 41 does not.
   /// </summary>
   internal static bool IsInstanceMemberOfType(
       string name, int position, string typeName,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ConversionJob>>
           classMembers) {
      System.Collections.Generic.List<ConversionJob> members = FindTypeMembers(name, typeName, classMembers);
      if (members != null) {
         foreach (ConversionJob member in members) {
            if (!member.FourthOption && position >= member.SecondCount && position <= member.FirstCount) {
               return true;
            }
         }
      }
      return false;
   }

   /// <summary>
   /// True only for a direct reference to a known variable; indexing or element access, as reported
   /// by FindVariable, gives false even when the variable exists.
   /// </summary>
   internal static bool IsPlainVariable(
       string expression, System.Collections.Generic.List<VariableInfo> locals,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<VariableInfo>>
           classVariables,
       GroupedList<VariableInfo> variableIndex) {
      bool elementAccess, indexedAccess;
      VariableInfo variable = FindVariable(expression, locals, classVariables, variableIndex, out elementAccess, out indexedAccess);
      if (elementAccess || indexedAccess) {
         return false;
      }
      if (variable != null) {
         return true;
      }
      return false;
   }

   /// <summary>
   /// Integer check on the type actually produced: for element access to a variable whose TypeInfo
   /// has a CollectionElementType, that element type is tested instead of the container.
   /// </summary>
   internal static bool IsIntegerVariable(
       string expression, System.Collections.Generic.List<VariableInfo> locals,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<VariableInfo>>
           classVariables,
       GroupedList<VariableInfo> variableIndex) {
      bool elementAccess, indexedAccess;
      VariableInfo variable = FindVariable(expression, locals, classVariables, variableIndex, out elementAccess, out indexedAccess);
      if (variable != null) {
         if (elementAccess && variable.TypeInfo.CollectionElementType != null) {
            return variable.TypeInfo.CollectionElementType.IsIntegerType;
         }
         return variable.TypeInfo.IsIntegerType;
      }
      return false;
   }

   /// <summary>
   /// Same container-versus-element choice as IsIntegerVariable, testing IsPointer or IsHandle.
   /// </summary>
   internal static bool IsPointerOrHandleVariable(
       string expression, System.Collections.Generic.List<VariableInfo> locals,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<VariableInfo>>
           classVariables,
       GroupedList<VariableInfo> variableIndex) {
      bool elementAccess, indexedAccess;
      VariableInfo variable = FindVariable(expression, locals, classVariables, variableIndex, out elementAccess, out indexedAccess);
      if (variable != null) {
         if (elementAccess && variable.TypeInfo.CollectionElementType != null) {
            return variable.TypeInfo.CollectionElementType.IsPointer || variable.TypeInfo.CollectionElementType.IsHandle;
         }
         return variable.TypeInfo.IsPointer || variable.TypeInfo.IsHandle;
      }
      return false;
   }

   /// <summary>
   /// Finds a variable that is not a pointer and whose declared category is ClassicType. Element
   /// access rejects it, but indexed access alone does not, unlike IsPlainVariable. variable is
   /// null whenever false is returned.
   /// </summary>
   internal static bool TryGetNonPointerClassicVariable(string expression, out VariableInfo variable,
                               System.Collections.Generic.List<VariableInfo> locals,
                               System.Collections.Generic.Dictionary<
                                   string,
                                   System.Collections.Generic.List<VariableInfo>> classVariables,
                               GroupedList<VariableInfo> variableIndex) {
      variable = null;
      bool elementAccess, indexedAccess;
      VariableInfo found = FindVariable(expression, locals, classVariables, variableIndex, out elementAccess, out indexedAccess);
      if (elementAccess) {
         return false;
      }
      if (found != null && !found.TypeInfo.IsPointer &&
          found.TypeInfo.DeclaredTypeCategory == TypeCategory.ClassicType) {
         variable = found;
         return true;
      }
      return false;
   }

   /// <summary>
   /// Reports whether the expression names a member with SecondaryMode set, found with usage
   /// checking on; any indexing or element access gives false.
   /// </summary>
   internal static bool IsPropertyExpression(string expression, System.Collections.Generic.Dictionary<
                                                    string, System.Collections.Generic.List<
                                                                ConversionJob>> classMembers,
                              GroupedList<ConversionJob> memberIndex) {
      bool elementAccess, indexedAccess;
      ConversionJob member = FindMember(expression, classMembers, memberIndex, true, out elementAccess, out indexedAccess);
      if (elementAccess || indexedAccess) {
         return false;
      }
      if (member != null && member.SecondaryMode) {
         return true;
      }
      return false;
   }

   /// <summary>
   /// Same test as IsPropertyExpression but on PrimaryMode.
   /// </summary>
   internal static bool IsMethodWithReturnValue(string expression, System.Collections.Generic.Dictionary<
                                                     string, System.Collections.Generic.List<
                                                                 ConversionJob>> classMembers,
                              GroupedList<ConversionJob> memberIndex) {
      bool elementAccess, indexedAccess;
      ConversionJob member = FindMember(expression, classMembers, memberIndex, true, out elementAccess, out indexedAccess);
      if (elementAccess || indexedAccess) {
         return false;
      }
      if (member != null && member.PrimaryMode) {
         return true;
      }
      return false;
   }

   /// <summary>
   /// Returns the type argument at zero-based argumentIndex from the generic part of the
   /// expression's declared type, trying variables before members. Example: "&lt;int, Map&lt;K,
   /// V&gt;&gt;" yields the list "int, Map&lt;K, V&gt;", which splits at top-level commas into
   /// "int" and "Map&lt;K, V&gt;", so index 1 gives "Map&lt;K, V&gt;". Returns "" for an empty or
   /// unknown expression, a missing generic part, or an index past the last argument.
   /// </summary>
   internal static string GetExpressionTypeArguments(
       string expression, System.Collections.Generic.List<VariableInfo> locals,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<VariableInfo>>
           classVariables,
       GroupedList<VariableInfo> variableIndex,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ConversionJob>>
           classMembers,
       GroupedList<ConversionJob> memberIndex, int argumentIndex) {
      // Empty text cannot name a variable or member, so return at once.
      if (expression.Length == 0) {
         return "";
      }
      string typeName, genericPart, typeSuffix;
      if (TryGetVariableType(expression, out typeName, out genericPart, out typeSuffix, locals, classVariables, variableIndex) ||
          TryGetMemberType(expression, out typeName, out genericPart, out typeSuffix, classMembers, memberIndex)) {
         string argumentList = "";
         if (genericPart.Length > 0) {
            // Angle-bracket form: drop the outer '<' and '>' and trim.
            if (genericPart[0] == '<' && genericPart[genericPart.Length - 1] == '>') {
               argumentList = genericPart.Substring(1, genericPart.Length - 2).Trim();
            } else if (genericPart.StartsWith("(Of ", System.StringComparison.Ordinal) &&
                       genericPart[genericPart.Length - 1] == ')') {
               // VB form "(Of Integer, String)": skip the four characters of "(Of " and the
               // closing parenthesis, leaving "Integer, String".
               argumentList = genericPart.Substring("(Of ".Length, genericPart.Length - "(Of ".Length - 1);
            }
         } else {
            return "";
         }
         // SplitIgnoringNested keeps commas inside nested brackets within one argument.
         string[] arguments = Constants.SplitIgnoringNested(argumentList, ',');
         if (argumentIndex < arguments.Length) {
            // With C++ source, trailing '*' and '^' marks and spaces are trimmed, so "Widget *"
            // becomes "Widget".
            if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode) {
               string argument = arguments[argumentIndex].Trim();
               return argument.TrimEnd('^', '*', ' ');
            } else {
               return arguments[argumentIndex].Trim();
            }
         } else {
            return "";
         }
      }
      return "";
   }

   /// <summary>
   /// Returns the whole generic part of the expression's type, variable first then member, or "";
   /// unlike the indexed overload it neither splits nor unwraps it.
   /// </summary>
   internal static string GetExpressionTypeArguments(
       string expression, System.Collections.Generic.List<VariableInfo> locals,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<VariableInfo>>
           classVariables,
       GroupedList<VariableInfo> variableIndex,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ConversionJob>>
           classMembers,
       GroupedList<ConversionJob> memberIndex) {
      if (expression.Length == 0) {
         return "";
      }
      string typeName, genericPart, typeSuffix;
      if (TryGetVariableType(expression, out typeName, out genericPart, out typeSuffix, locals, classVariables, variableIndex) ||
          TryGetMemberType(expression, out typeName, out genericPart, out typeSuffix, classMembers, memberIndex)) {
         return genericPart;
      }
      return "";
   }

   /// <summary>
   /// Gives the type of a member expression from its Converter, taking the declared name, generic
   /// part and suffix first and then refining them. Element or indexed access yields the element
   /// type. A member typed by a class type parameter yields the argument supplied by the
   /// qualifier's type. With UsesQualifierTemplateArguments, the qualifier's generic part is used.
   /// A failed refinement keeps the declared type and still returns true; false means no member
   /// with a Converter was found.
   /// </summary>
   internal static bool TryGetMemberType(string expression, out string typeName, out string genericPart,
                               out string typeSuffix,
                               System.Collections.Generic.Dictionary<
                                   string, System.Collections.Generic.List<
                                               ConversionJob>> classMembers,
                               GroupedList<ConversionJob> memberIndex) {
      typeName = "";
      genericPart = "";
      typeSuffix = "";
      bool elementAccess, indexedAccess;
      ConversionJob member = FindMember(expression, classMembers, memberIndex, true, out elementAccess, out indexedAccess);
      // A member without a Converter has no type information and is reported as not found.
      if (member != null && member.Converter != null) {
         typeName = member.Converter.TypeName;
         genericPart = member.Converter.TemplateArguments;
         typeSuffix = member.Converter.ArraySuffix;
         if (elementAccess || indexedAccess) {
            string resolvedName;
            string resolvedGenerics;
            string resolvedSuffix;
            if (TryResolveElementType(member.Converter, expression, indexedAccess, out resolvedName, out resolvedGenerics, out resolvedSuffix)) {
               typeName = resolvedName;
               genericPart = resolvedGenerics;
               typeSuffix = resolvedSuffix;
            }
         } else if (member.Converter.TemplateParameterIndex > -1) {
            string resolvedName;
            string resolvedGenerics;
            string resolvedSuffix;
            if (TryResolveGenericArgumentType(expression, member.Converter, out resolvedName, out resolvedGenerics, out resolvedSuffix)) {
               typeName = resolvedName;
               genericPart = resolvedGenerics;
               typeSuffix = resolvedSuffix;
            }
         } else if (member.Converter.UsesQualifierTemplateArguments) {
            ResolveGenericArguments(expression, ref typeName, ref genericPart, ref typeSuffix);
         }
         return true;
      }
      return false;
   }

   /// <summary>
   /// Works out the type of one element of type. Arrays give their own TypeName and
   /// TemplateArguments with an empty suffix. Indexed collections with template arguments take the
   /// element type from those arguments, then peel one layer per subscript. If parsing throws, the
   /// unparsed element type text is returned and success is still reported. Any other type gives
   /// false with empty outputs.
   /// </summary>
   private static bool
   TryResolveElementType(VariableTypeInfo type, string expression, bool indexedAccess, out string elementTypeName,
                         out string elementGenericPart, out string elementTypeSuffix) {
      // For an array the element type is the array's own TypeName, with the suffix cleared.
      if (type.IsArrayType) {
         elementTypeName = type.TypeName;
         elementGenericPart = type.TemplateArguments;
         elementTypeSuffix = "";
         return true;
      }
      // Collections qualify only when they have template arguments to read an element type from.
      if (type.IsIndexedCollection && type.TemplateArguments.Length > 0) {
         string elementType = DorbevoCommonForConvertCPlusToJava.ConvertEnumOrInterfaceNameFromAngleBrackets(type.TemplateArguments);
         if (elementType.Length > 0) {
            try {
               int rank = 1;
               if (expression.EndsWith("]")) {
                  // Rank counts chained subscripts: for subscript text "[i][j]" the single "]["
                  // makes rank 2.
                  int bracketIndex = Constants.GetIndexStartSymbol(expression, expression.Length - 1, BracketType.Square);
                  if (bracketIndex > -1) {
                     string subscripts = expression.Substring(bracketIndex);
                     rank = 1 + Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(subscripts, "][", false);
                  }
               }
               // One subscript: parse the element type once, with StripCasts for VB source and
               // StripArrayBrackets otherwise.
               if (rank == 1) {
                  if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode) {
                     DorbevoCommonForConvertCPlusToJava.StripCasts(elementType, out elementTypeName, out elementGenericPart, out elementTypeSuffix);
                  } else {
                     DorbevoCommonForConvertCPlusToJava.StripArrayBrackets(elementType, out elementTypeName, out elementGenericPart, out elementTypeSuffix);
                  }
               } else {
                  elementTypeName = "";
                  elementGenericPart = "";
                  elementTypeSuffix = "";
                  // Several subscripts: each level parses the current text. Between levels, the
                  // next text is the parsed name plus generic part when a suffix remained, or
                  // otherwise the element type extracted again from the generic part. Only the
                  // last level's outputs are returned.
                  string current = elementType;
                  for (int level = 1; level <= rank; level++) {
                     if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode) {
                        DorbevoCommonForConvertCPlusToJava.StripCasts(current, out elementTypeName, out elementGenericPart, out elementTypeSuffix);
                     } else {
                        DorbevoCommonForConvertCPlusToJava.StripArrayBrackets(current, out elementTypeName, out elementGenericPart, out elementTypeSuffix);
                     }
                     if (level < rank) {
                        if (elementTypeSuffix.Length > 0) {
                           current = elementTypeName + elementGenericPart;
                        } else {
                           current = DorbevoCommonForConvertCPlusToJava.ConvertEnumOrInterfaceNameFromAngleBrackets(elementGenericPart);
                        }
                     }
                  }
               }
               return true;
            } catch {
               elementTypeName = elementType;
               elementGenericPart = "";
               elementTypeSuffix = "";
               return true;
            }
         }
      }
      elementTypeName = "";
      elementGenericPart = "";
      elementTypeSuffix = "";
      return false;
   }

   /// <summary>
   /// Resolves a member or variable whose type is the TemplateParameterIndex-th type parameter of
   /// its owner. The qualifier of the dotted expression, as returned by CPPGetNamespaceUpOneLevel,
   /// goes to SymbolTable.GetExpressionTypeArguments with that index, and the argument text is
   /// parsed. Undotted expressions have no qualifier and give false; a parse exception gives the
   /// raw argument text with true.
   /// </summary>
   private static bool
   TryResolveGenericArgumentType(string expression, VariableTypeInfo type, out string typeName, out string genericPart, out string typeSuffix) {
      if (type.TemplateParameterIndex > -1 && expression.IndexOf('.') > -1) {
         string qualifier = Constants.CPPGetNamespaceUpOneLevel(expression);
         string argumentType = SymbolTable.GetExpressionTypeArguments(qualifier, type.TemplateParameterIndex);
         if (argumentType.Length > 0) {
            try {
               string parsedName;
               string parsedGenerics;
               string parsedSuffix;
               if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode) {
                  DorbevoCommonForConvertCPlusToJava.StripCasts(argumentType, out parsedName, out parsedGenerics, out parsedSuffix);
               } else {
                  DorbevoCommonForConvertCPlusToJava.StripArrayBrackets(argumentType, out parsedName, out parsedGenerics, out parsedSuffix);
               }
               typeName = parsedName;
               genericPart = parsedGenerics;
               typeSuffix = parsedSuffix;
               return true;
            } catch {
               typeName = argumentType;
               genericPart = "";
               typeSuffix = "";
               return true;
            }
         }
      }
      typeName = "";
      genericPart = "";
      typeSuffix = "";
      return false;
   }

   /// <summary>
   /// Replaces only genericPart with the generic part of the qualifier's type, keeping typeName and
   /// typeSuffix as declared; nothing changes when the expression has no dot or the qualifier has
   /// no generic part.
   /// </summary>
   private static void ResolveGenericArguments(string expression, ref string typeName, ref string genericPart,
                                               ref string typeSuffix) {
      if (expression.IndexOf('.') > -1) {
         string qualifier = Constants.CPPGetNamespaceUpOneLevel(expression);
         string qualifierGenerics = SymbolTable.GetExpressionTypeArguments(qualifier);
         if (qualifierGenerics.Length > 0) {
            genericPart = qualifierGenerics;
         }
      }
   }

   /// <summary>
   /// Returns the variable only for a direct reference; null for element or indexed access or when
   /// nothing is found.
   /// </summary>
   internal static VariableInfo GetPlainVariable(
       string expression, System.Collections.Generic.List<VariableInfo> locals,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<VariableInfo>>
           classVariables,
       GroupedList<VariableInfo> variableIndex) {
      bool elementAccess, indexedAccess;
      VariableInfo variable = FindVariable(expression, locals, classVariables, variableIndex, out elementAccess, out indexedAccess);
      if (elementAccess || indexedAccess) {
         return null;
      }
      if (variable != null) {
         return variable;
      }
      return null;
   }

   /// <summary>
   /// Variable counterpart of TryGetMemberType, refining the variable's TypeInfo in the same order:
   /// element or indexed access first, then a type-parameter type, then qualifier generic
   /// arguments. True whenever a variable is found, even if refinement failed.
   /// </summary>
   internal static bool TryGetVariableType(string expression, out string typeName, out string genericPart,
                               out string typeSuffix,
                               System.Collections.Generic.List<VariableInfo> locals,
                               System.Collections.Generic.Dictionary<
                                   string,
                                   System.Collections.Generic.List<VariableInfo>> classVariables,
                               GroupedList<VariableInfo> variableIndex) {
      typeName = "";
      genericPart = "";
      typeSuffix = "";
      bool elementAccess, indexedAccess;
      VariableInfo variable = FindVariable(expression, locals, classVariables, variableIndex, out elementAccess, out indexedAccess);
      if (variable != null) {
         typeName = variable.TypeInfo.TypeName;
         genericPart = variable.TypeInfo.TemplateArguments;
         typeSuffix = variable.TypeInfo.ArraySuffix;
         if (elementAccess || indexedAccess) {
            string resolvedName;
            string resolvedGenerics;
            string resolvedSuffix;
            if (TryResolveElementType(variable.TypeInfo, expression, indexedAccess, out resolvedName, out resolvedGenerics, out resolvedSuffix)) {
               typeName = resolvedName;
               genericPart = resolvedGenerics;
               typeSuffix = resolvedSuffix;
            }
         } else if (variable.TypeInfo.TemplateParameterIndex > -1) {
            string resolvedName;
            string resolvedGenerics;
            string resolvedSuffix;
            if (TryResolveGenericArgumentType(expression, variable.TypeInfo, out resolvedName, out resolvedGenerics, out resolvedSuffix)) {
               typeName = resolvedName;
               genericPart = resolvedGenerics;
               typeSuffix = resolvedSuffix;
            }
         } else if (variable.TypeInfo.UsesQualifierTemplateArguments) {
            ResolveGenericArguments(expression, ref typeName, ref genericPart, ref typeSuffix);
         }
         return true;
      }
      return false;
   }

   /// <summary>
   /// Looks the member up with checkUsage false, so the ExpressionMatchesMemberKind filter in
   /// FindMember is skipped; true for a found member with FourthOption false.
   /// </summary>
   internal static bool IsInstanceMember(string expression,
                               System.Collections.Generic.Dictionary<string,
                                                                     System.Collections.Generic.
                                                                         List<ConversionJob>> classMembers,
                               GroupedList<ConversionJob> memberIndex) {
      bool elementAccess, indexedAccess;
      ConversionJob member = FindMember(expression, classMembers, memberIndex, false, out elementAccess, out indexedAccess);
      if (member != null && !member.FourthOption) {
         return true;
      }
      return false;
   }

   /// <summary>
   /// Returns only the refined type name from TryGetMemberType, dropping generic part and suffix;
   /// "" if no member with a Converter is found.
   /// </summary>
   internal static string FindMemberTypeName(
       string expression,
       System.Collections.Generic.Dictionary<
           string, System.Collections.Generic.List<ConversionJob>> classMembers,
       GroupedList<ConversionJob> memberIndex) {
      string typeName, genericPart, typeSuffix;
      if (TryGetMemberType(expression, out typeName, out genericPart, out typeSuffix, classMembers, memberIndex)) {
         return typeName;
      }
      return "";
   }

   /// <summary>
   /// Returns only the refined type name from TryGetVariableType; "" when no variable matches.
   /// </summary>
   internal static string FindVariableTypeName(
       string expression, System.Collections.Generic.List<VariableInfo> locals,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<VariableInfo>>
           classVariables,
       GroupedList<VariableInfo> variableIndex) {
      string typeName, genericPart, typeSuffix;
      if (TryGetVariableType(expression, out typeName, out genericPart, out typeSuffix, locals, classVariables, variableIndex)) {
         return typeName;
      }
      return "";
   }

   /// <summary>
   /// Array check that tries variables first and falls back to members only when no variable
   /// matches. For element access, the IsArrayType of the CollectionElementType is used when one is
   /// present, so indexing a container whose elements are arrays reports true.
   /// </summary>
   internal static bool HasArrayType(
       string expression, System.Collections.Generic.List<VariableInfo> locals,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<VariableInfo>>
           classVariables,
       GroupedList<VariableInfo> variableIndex,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ConversionJob>>
           classMembers,
       GroupedList<ConversionJob> memberIndex) {
      bool elementAccess, indexedAccess;
      VariableInfo variable = FindVariable(expression, locals, classVariables, variableIndex, out elementAccess, out indexedAccess);
      if (variable != null) {
         if (elementAccess && variable.TypeInfo.CollectionElementType != null) {
            return variable.TypeInfo.CollectionElementType.IsArrayType;
         }
         return variable.TypeInfo.IsArrayType;
      } else {
         // FindMember overwrites elementAccess and indexedAccess, so the member branch tests the
         // flags from its own parse.
         ConversionJob member = FindMember(expression, classMembers, memberIndex, true, out elementAccess, out indexedAccess);
         if (member != null && member.Converter != null) {
            if (elementAccess && member.Converter.CollectionElementType != null) {
               return member.Converter.CollectionElementType.IsArrayType;
            }
            return member.Converter.IsArrayType;
         }
      }
      return false;
   }

   /// <summary>
   /// Looks at the operand that CPPGetNameAfterBinarySymbol extracts from the expression and
   /// reports whether it is enum-typed. Anything after the operand must start with '|', otherwise
   /// false. A parenthesised cast to a valid name with memory semantics gives true. Otherwise a
   /// variable, then a member, is tested for IsEnumType, on the collection element type for element
   /// access. Last, a name qualified directly by one of prefixes gives true.
   /// </summary>
   internal static bool _g1493(
       string expression,
       System.Collections.Generic.Dictionary<
           string, System.Collections.Generic.List<ConversionJob>> classMembers,
       GroupedList<ConversionJob> memberIndex, System.Collections.Generic.List<VariableInfo> locals,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<VariableInfo>>
           classVariables,
       GroupedList<VariableInfo> variableIndex, System.Collections.Generic.List<string> prefixes) {
      string operand = Constants.CPPGetNameAfterBinarySymbol(expression, -1, false, false).Trim();
      if (operand.Length == 0) {
         return false;
      }
      // The operand is taken to start the expression, so the first non-whitespace character at the
      // operand's length must be '|'. For "mode | FLAG" with operand "mode" that character is '|';
      // for "mode + 1" it is '+', giving false.
      if (operand.Length < expression.Length) {
         int operandLength = operand.Length;
         char nextChar = Constants.GetNextNonWhitespaceChar(expression, operandLength);
         if (nextChar != '|') {
            return false;
         }
      }
      // For an operand "(Kind)x" the closing parenthesis is not the last character, so "Kind" is
      // read as a cast type; a fully parenthesised operand such as "(x)" is not treated as a cast.
      if (operand.StartsWith("(")) {
         int closeIndex = Constants.GetPositionCloseSymbol(operand, 0, BracketType.Round);
         if (closeIndex > -1 && closeIndex != operand.Length - 1) {
            string castType = Constants.GetChildOrParentString(operand, 0, closeIndex).Trim();
            if (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(castType) && SettingsLanguagesAndKeywords.HasMemorySemantics(castType)) {
               // This is a cast operation.
               return true;
            }
         }
      }
      // Variables take precedence over members: a variable that is found decides the answer even
      // when it is not an enum.
      bool elementAccess, indexedAccess;
      VariableInfo variable = FindVariable(operand, locals, classVariables, variableIndex, out elementAccess, out indexedAccess);
      if (variable != null) {
         if (elementAccess && variable.TypeInfo.CollectionElementType != null) {
            return variable.TypeInfo.CollectionElementType.IsEnumType;
         }
         return variable.TypeInfo.IsEnumType;
      }
      ConversionJob member = FindMember(operand, classMembers, memberIndex, true, out elementAccess, out indexedAccess);
      if (member != null && member.Converter != null) {
         if (elementAccess && member.Converter.CollectionElementType != null) {
            return member.Converter.CollectionElementType.IsEnumType;
         }
         return member.Converter.IsEnumType;
      }
      // A name directly qualified by one of prefixes counts as enum even when it is neither a
      // known variable nor a member.
      if (IsQualifiedByKnownPrefix(operand, prefixes)) {
         return true;
      }
      return false;
   }

   /// <summary>
   /// Decides whether name is a constant or enum value. Anything under DefineConstantsClassName is
   /// one. A directly referenced variable is one when it IsConst. An unknown name is one when one
   /// of prefixes qualifies it directly. Indexed or element access always gives false.
   /// </summary>
   internal static bool IsConstantOrEnumValue(
       string name, System.Collections.Generic.List<VariableInfo> locals,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<VariableInfo>>
           classVariables,
       GroupedList<VariableInfo> variableIndex, System.Collections.Generic.List<string> prefixes) {
      // Anything qualified by DefineConstantsClassName counts as a constant without a lookup; the
      // ordinal comparison makes this case-sensitive.
      if (name.StartsWith(DorbevoConvertUtil.DefineConstantsClassName + ".", System.StringComparison.Ordinal)) {
         return true;
      }
      bool elementAccess, indexedAccess;
      VariableInfo variable = FindVariable(name, locals, classVariables, variableIndex, out elementAccess, out indexedAccess);
      if (elementAccess || indexedAccess) {
         return false;
      }
      if (variable != null) {
         return variable.IsConst;
      }
      if (IsQualifiedByKnownPrefix(name, prefixes)) {
         return true;
      }
      return false;
   }

   /// <summary>
   /// True when some prefix followed by a dot occurs in name and that dot is the last dot, so the
   /// prefix directly qualifies the final segment; C++ "::" counts as a dot. Example: prefix
   /// "Color" and "ns::Color::Red" give "ns.Color.Red", where "Color." starts at 3 and the last dot
   /// is at 8 = 3 + 5, so true. "Color.Red.Dark" fails because its last dot is at 9, not 5.
   /// </summary>
   private static bool IsQualifiedByKnownPrefix(string name, System.Collections.Generic.List<string> prefixes) {
      name = name.Replace("::", ".");
      foreach (string prefix in prefixes) {
         int prefixIndex = Constants.IndexOfVariant(name, prefix + ".", 0, false, true);
         if (prefixIndex > -1 && name.LastIndexOf('.') == prefixIndex + prefix.Length) {
            return true;
         }
      }
      return false;
   }

   /// <summary>
   /// Decides whether a lookup should search the current class's entries, and only ever returns
   /// true when hasEntries is set. An unqualified name qualifies, as does a qualifier equal to
   /// _g1739._g1816, to the current class, or to its last dotted segment. Otherwise the qualifier's
   /// expression type is computed into qualifierType. It qualifies when it equals the current class
   /// or one of ParseTree.GetFriendAssociations(currentClass); in the latter case that name comes
   /// back in baseClassName so the caller searches that class instead.
   /// </summary>
   private static bool
   IsInCurrentScope(bool isQualified, string qualifier, string currentClass, bool hasEntries, ref string qualifierType, out string baseClassName) {
      baseClassName = "";
      if (hasEntries) {
         if (!isQualified) {
            return true;
         }
         if (qualifier == _g1739._g1816) {
            return true;
         }
         if (qualifier == currentClass) {
            return true;
         }
         // Example: current class "Outer.Inner" and qualifier "Inner" match through the segment
         // after the last dot.
         int dotIndex = currentClass.LastIndexOf('.');
         if (dotIndex > -1 && qualifier == currentClass.Substring(dotIndex + 1)) {
            return true;
         }
         if (qualifier == currentClass) {
            return true;
         }
         // Written through ref so the caller need not compute it again. An empty result ends the
         // check, and the caller's qualified branch then sees "" rather than null and skips
         // recomputing it.
         qualifierType = DataTypeHelper.GetExpressionTypeName(qualifier);
         if (qualifierType.Length == 0) {
            return false;
         }
         if (qualifierType == currentClass) {
            return true;
         }
         System.Collections.Generic.List<string> baseClasses = ParseTree.GetFriendAssociations(currentClass);
         if (baseClasses != null) {
            foreach (string baseClass in baseClasses) {
               if (baseClass == qualifierType) {
                  baseClassName = baseClass;
                  return true;
               }
            }
         }
      }
      return false;
   }

   /// <summary>
   /// Resolves a member expression to its ConversionJob. The expression is parsed into name,
   /// qualifier and element-access flag. If IsInCurrentScope accepts it, the member list of the
   /// current class or a friend association is scanned; otherwise a qualified name is looked up in
   /// memberIndex and checked against the qualifier. Candidates must fit the access form and match
   /// by name, by Java-keyword renaming when SourceCheck is set, or, for SecondaryMode members,
   /// with _g1739._g1769 before the name.
   /// </summary>
   private static ConversionJob FindMember(string expression,
                                    System.Collections.Generic.Dictionary<string,
                                                                          System.Collections.Generic.
                                                                              List<ConversionJob>> classMembers,
                                    GroupedList<ConversionJob> memberIndex, bool checkUsage, out bool elementAccess,
                                    out bool indexedAccess) {
      indexedAccess = false;
      // checkUsage changes which members can match, so it is part of the key: "a.b|1" and "a.b|0"
      // are cached separately.
      string cacheKey = expression + (checkUsage ? "|1" : "|0");
      if (_memberLookupCache.ContainsKey(cacheKey)) {
         elementAccess = _memberLookupCache[cacheKey].ElementAccess;
         indexedAccess = _memberLookupCache[cacheKey].IndexedAccess;
         return _memberLookupCache[cacheKey].Member;
      }
      string name;
      bool isQualified;
      string qualifier;
      MemberReferenceFinder.ParseMemberExpression(ref expression, out name, out qualifier, out isQualified, out elementAccess);
      // An expression that yields no name returns before anything is cached.
      if (name.Length == 0) {
         return null;
      }
      // allowPrefix is never cleared here, so the _g1739._g1769 forms below are always tried.
      bool allowPrefix = true;
      string currentClass = NspaceObjects.Spce;
      string qualifierType = null;
      string baseClassName;
      if (IsInCurrentScope(isQualified, qualifier, currentClass, classMembers != null && classMembers.Count > 0, ref qualifierType, out baseClassName)) {
         string lookupClass;
         // A qualifier whose type is a friend association of the current class redirects the
         // search to that class's members.
         if (baseClassName.Length > 0) {
            lookupClass = baseClassName;
         } else {
            lookupClass = NspaceObjects.SpceMember;
            if (lookupClass.Length == 0) {
               lookupClass = DorbevoConvertUtil.GlobalMembersClassName;
            }
         }
         if (classMembers.ContainsKey(lookupClass)) {
            System.Collections.Generic.List<ConversionJob> members = classMembers[lookupClass];
            for (int index = 0; index < members.Count; index++) {
               // With checkUsage, ExpressionMatchesMemberKind must accept the expression for this
               // member's kind and counts, Properties for SecondaryMode and Fields otherwise; it
               // also rewrites indexedAccess for each member tried.
               if (checkUsage) {
                  if (!MemberReferenceFinder.ExpressionMatchesMemberKind(expression, members[index].SecondaryMode ? MemberCategory.Properties : MemberCategory.Fields,
                                   name, members[index].FirstCount, members[index].SecondCount, false,
                                   out indexedAccess)) {
                     continue;
                  }
               }
               // Element access needs a member with no Converter or one with an indexer; indexed
               // access also accepts array types.
               if (!elementAccess || members[index].Converter == null ||
                   members[index].Converter.HasIndexer) {
                  if (!indexedAccess || members[index].Converter == null ||
                      members[index].Converter.IsArrayType || members[index].Converter.HasIndexer) {
                     bool matches = members[index].SourcePath == name;
                     if (!matches) {
                        matches = members[index].SourceCheck &&
                                  ConversionOptions.RenameIfJavaKeyword(members[index].SourcePath) == name;
                     }
                     if (!matches) {
                        // Example: a SecondaryMode member with SourcePath "Name" also matches the
                        // name formed by putting _g1739._g1769 in front of "Name".
                        if (allowPrefix && members[index].SecondaryMode) {
                           matches = _g1739._g1769 + members[index].SourcePath == name;
                        }
                     }
                     if (matches) {
                        // A FourthOption member in this branch is accepted when unqualified or
                        // when the qualifier equals the current class; any other qualifier moves
                        // the scan on to the next member.
                        if (members[index].FourthOption) {
                           if (qualifier.Length > 0) {
                              if (qualifier == currentClass) {
                                 _memberLookupCache.Add(
                                     cacheKey,
                                     new MemberLookupResult(members[index], elementAccess, indexedAccess));
                                 return members[index];
                              }
                           } else {
                              _memberLookupCache.Add(cacheKey, new MemberLookupResult(members[index], elementAccess,
                                                                                      indexedAccess));
                              return members[index];
                           }
                        } else {
                           _memberLookupCache.Add(cacheKey,
                                                  new MemberLookupResult(members[index], elementAccess, indexedAccess));
                           return members[index];
                        }
                     }
                  }
               }
            }
         }
      } else if (isQualified && memberIndex != null && memberIndex.Count > 0) {
         // Qualified lookup outside the current scope: candidates come from memberIndex by name,
         // falling back to the name with a leading _g1739._g1769 removed when the exact name has
         // no entry.
         System.Collections.Generic.List<ConversionJob> candidates = memberIndex.Get(name);
         if (allowPrefix && candidates == null && name.StartsWith(_g1739._g1769)) {
            candidates = memberIndex.Get(name.Substring(_g1739._g1769.Length));
         }
         if (candidates != null) {
            foreach (ConversionJob candidate in candidates) {
               if (checkUsage) {
                  if (!MemberReferenceFinder.ExpressionMatchesMemberKind(expression, candidate.SecondaryMode ? MemberCategory.Properties : MemberCategory.Fields,
                                   name, candidate.FirstCount, candidate.SecondCount, false, out indexedAccess)) {
                     continue;
                  }
               }
               if (!elementAccess || candidate.Converter == null || candidate.Converter.HasIndexer) {
                  if (!indexedAccess || candidate.Converter == null || candidate.Converter.IsArrayType ||
                      candidate.Converter.HasIndexer) {
                     bool matches = candidate.SourcePath == name;
                     if (!matches) {
                        matches = candidate.SourceCheck && ConversionOptions.RenameIfJavaKeyword(candidate.SourcePath) == name;
                     }
                     if (!matches) {
                        if (allowPrefix && candidate.SecondaryMode) {
                           matches = _g1739._g1769 + candidate.SourcePath == name;
                        }
                     }
                     if (matches) {
                        // FourthOption candidates are matched by the qualifier text itself against
                        // ReferencePath, others by the qualifier's expression type, which is
                        // computed once and reused for later candidates.
                        if (candidate.FourthOption) {
                           if (!TypeNameMatcher.IsMatch(qualifier, candidate.ReferencePath)) {
                              continue;
                           }
                           _memberLookupCache.Add(cacheKey, new MemberLookupResult(candidate, elementAccess, indexedAccess));
                           return candidate;
                        }
                        if (qualifierType == null) {
                           qualifierType = DataTypeHelper.GetExpressionTypeName(qualifier);
                        }
                        if (qualifierType.Length > 0 &&
                            TypeNameMatcher.IsMatch(qualifierType, candidate.ReferencePath)) {
                           _memberLookupCache.Add(cacheKey, new MemberLookupResult(candidate, elementAccess, indexedAccess));
                           return candidate;
                        }
                     }
                  }
               }
            }
         }
      }
      // A miss is cached together with the last access flags, so repeated failing lookups return
      // at once.
      _memberLookupCache.Add(cacheKey, new MemberLookupResult(null, elementAccess, indexedAccess));
      return null;
   }

   /// <summary>
   /// Resolves a variable expression. After parsing, the expression must pass
   /// ExpressionMatchesMemberKind as a field reference. Then locals are searched for unqualified
   /// names, and only after that come the memo table, the current-class scope and the qualified
   /// index, in that order. Matching mirrors FindMember, with IsJavaKeywordName for the renaming
   /// case and static or const variables where FindMember has FourthOption members.
   /// </summary>
   private static VariableInfo FindVariable(string expression,
                                      System.Collections.Generic.List<VariableInfo> locals,
                                      System.Collections.Generic.Dictionary<
                                          string, System.Collections.Generic.List<VariableInfo>> classVariables,
                                      GroupedList<VariableInfo> variableIndex, out bool elementAccess, out bool indexedAccess) {
      indexedAccess = false;
      string cacheKey = expression;
      string name;
      bool isQualified;
      string qualifier;
      MemberReferenceFinder.ParseMemberExpression(ref expression, out name, out qualifier, out isQualified, out elementAccess);
      if (name.Length == 0) {
         return null;
      }
      // Special case: "x.argvalue" with exactly one dot becomes the unqualified name "x.argvalue",
      // so it is looked up among locals and class variables under that full text rather than as
      // member argvalue of x.
      if (name == "argvalue" && Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(expression, '.', false) == 1) {
         name = qualifier + ".argvalue";
         qualifier = "";
         isQualified = false;
      }
      // A rejection here returns null without caching.
      if (!MemberReferenceFinder.ExpressionMatchesMemberKind(expression, MemberCategory.Fields, name, -1, -1, true, out indexedAccess)) {
         return null;
      }

      // Locals are checked before the cache and never cached, since the cache key does not include
      // the locals list.
      if (!isQualified) {
         if (locals != null) {
            for (int index = 0; index < locals.Count; index++) {
               if (!elementAccess || locals[index].TypeInfo.HasIndexer) {
                  if (!indexedAccess || locals[index].TypeInfo.IsArrayType || locals[index].TypeInfo.HasIndexer) {
                     // A local matches by exact name or, when marked IsJavaKeywordName, by its
                     // renamed form.
                     if (locals[index].VariableName == name) {
                        return locals[index];
                     } else if (locals[index].IsJavaKeywordName &&
                                ConversionOptions.RenameIfJavaKeyword(locals[index].VariableName) == name) {
                        return locals[index];
                     }
                  }
               }
            }
         }
      }

      // A hit restores the access flags saved with the entry, replacing the ones just computed.
      if (_variableLookupCache.ContainsKey(cacheKey)) {
         elementAccess = _variableLookupCache[cacheKey].ElementAccess;
         indexedAccess = _variableLookupCache[cacheKey].IndexedAccess;
         return _variableLookupCache[cacheKey].Variable;
      }

      string currentClass = NspaceObjects.Spce;
      string qualifierType = null;
      string baseClassName;
      // With an empty classVariables even unqualified names miss here, and only qualified names go
      // on to variableIndex.
      if (IsInCurrentScope(isQualified, qualifier, currentClass, classVariables != null && classVariables.Count > 0, ref qualifierType, out baseClassName)) {
         string lookupClass;
         if (baseClassName.Length > 0) {
            lookupClass = baseClassName;
         } else {
            lookupClass = NspaceObjects.SpceMember;
            if (lookupClass.Length == 0) {
               lookupClass = DorbevoConvertUtil.GlobalMembersClassName;
            }
         }
         if (classVariables.ContainsKey(lookupClass)) {
            System.Collections.Generic.List<VariableInfo> variables = classVariables[lookupClass];
            for (int index = 0; index < variables.Count; index++) {
               if (!elementAccess || variables[index].TypeInfo.HasIndexer) {
                  if (!indexedAccess || variables[index].TypeInfo.IsArrayType ||
                      variables[index].TypeInfo.HasIndexer) {
                     bool matches = variables[index].VariableName == name;
                     if (!matches) {
                        matches = variables[index].IsJavaKeywordName &&
                                  ConversionOptions.RenameIfJavaKeyword(variables[index].VariableName) == name;
                     }
                     if (matches) {
                        // Static or const variables in scope are accepted only unqualified or
                        // qualified by the current class name; a mismatching qualifier moves on to
                        // the next variable.
                        if (variables[index].IsStaticVariable || variables[index].IsConst) {
                           if (qualifier.Length > 0) {
                              if (qualifier == currentClass) {
                                 _variableLookupCache.Add(
                                     cacheKey,
                                     new VariableLookupResult(variables[index], elementAccess, indexedAccess));
                                 return variables[index];
                              }
                           } else {
                              _variableLookupCache.Add(cacheKey, new VariableLookupResult(variables[index], elementAccess,
                                                                                          indexedAccess));
                              return variables[index];
                           }
                        } else {
                           _variableLookupCache.Add(cacheKey,
                                                    new VariableLookupResult(variables[index], elementAccess, indexedAccess));
                           return variables[index];
                        }
                     }
                  }
               }
            }
         }
      } else if (isQualified && variableIndex != null && variableIndex.Count > 0) {
         // Unlike FindMember there is no _g1739._g1769 fallback when the index has no entry for
         // the name.
         System.Collections.Generic.List<VariableInfo> candidates = variableIndex.Get(name);
         if (candidates != null) {
            foreach (VariableInfo candidate in candidates) {
               if (!elementAccess || candidate.TypeInfo.HasIndexer) {
                  if (!indexedAccess || candidate.TypeInfo.IsArrayType || candidate.TypeInfo.HasIndexer) {
                     bool matches = candidate.VariableName == name;
                     if (!matches) {
                        matches = candidate.IsJavaKeywordName && ConversionOptions.RenameIfJavaKeyword(candidate.VariableName) == name;
                     }
                     if (matches) {
                        if (candidate.IsStaticVariable || candidate.IsConst) {
                           // Static or const candidates need a QualifiedDeclaringClassName that
                           // TypeNameMatcher accepts for the qualifier text; instance candidates
                           // are matched on the qualifier's expression type instead.
                           if (!TypeNameMatcher.IsMatch(qualifier, candidate.QualifiedDeclaringClassName)) {
                              continue;
                           }
                           _variableLookupCache.Add(cacheKey, new VariableLookupResult(candidate, elementAccess, indexedAccess));
                           return candidate;
                        }
                        if (qualifierType == null) {
                           qualifierType = DataTypeHelper.GetExpressionTypeName(qualifier);
                        }
                        if (qualifierType.Length > 0 &&
                            TypeNameMatcher.IsMatch(qualifierType, candidate.QualifiedDeclaringClassName)) {
                           _variableLookupCache.Add(cacheKey, new VariableLookupResult(candidate, elementAccess, indexedAccess));
                           return candidate;
                        }
                     }
                  }
               }
            }
         }
      }
      // Misses are memoised with the parsed access flags, as in FindMember.
      _variableLookupCache.Add(cacheKey, new VariableLookupResult(null, elementAccess, indexedAccess));
      return null;
   }

   /// <summary>
   /// Lazily yields each type from typeName up through its bases, as an ElementEntry holding the
   /// found type and the two names used to find it. The iterator body, including the reads of
   /// NspaceObjects.DfltMember and Globals.UsingScopes, runs only once enumeration starts. Each
   /// level is found by exact key, or by a type whose SourcePath equals the short name and which
   /// TypeNameMatcher accepts under the current scope and imports. The walk then moves to
   /// Symbols.fileName and packageName, with Symbols.filePath and publicClassMethods as the next
   /// scope and imports.
   /// </summary>
   internal static
       System.Collections.Generic.IEnumerable<ElementEntry> EnumerateTypeHierarchy(string typeName,
                                                             System.Collections.Generic.
                                                                 Dictionary<string, SourceFileInfo> types) {
      string shortName = Constants.GetNamespaceFromParentChildString(typeName);
      string currentShortName = shortName;
      string currentName = typeName;
      string scope = NspaceObjects.DfltMember;
      System.Collections.Generic.List<System.Collections.Generic.List<string>> imports =
          Globals.UsingScopes;
      bool continueChain = true;
      // The walk stops when a level is not found, has no Symbols, or names a base whose short name
      // equals its own, which keeps a self-referencing type from looping.
      while (continueChain) {
         continueChain = false;
         SourceFileInfo current = null;
         // Exact key first; otherwise every type is scanned, so this step is linear in the number
         // of types.
         if (types.ContainsKey(currentName)) {
            current = types[currentName];
         } else {
            foreach (string key in types.Keys) {
               if (types[key].SourcePath == currentShortName &&
                   TypeNameMatcher.IsMatch(currentName, key, scope, imports)) {
                  current = types[key];
                  break;
               }
            }
         }
         if (current != null) {
            yield return new ElementEntry(current, currentName, currentShortName);
            if (current.Symbols != null && current.Symbols.fileName != currentShortName) {
               continueChain = true;
               currentShortName = current.Symbols.fileName;
               currentName = current.Symbols.packageName;
               scope = current.Symbols.filePath;
               imports = current.Symbols.publicClassMethods;
            }
         }
      }
   }

   /// <summary>
   /// Copies inherited variables and members into the current class's entries for every level of
   /// the base chain, starting at baseTypeName. Namespace, outer class and class flag are captured
   /// once from NspaceObjects. Type arguments from baseTypeArguments apply only to the first level.
   /// Every call receives the first base's Defines as type parameters, and typeArguments is nulled
   /// after the first call, so SubstituteTypeParameter does nothing for deeper levels.
   /// </summary>
   internal static void InheritBaseMembers(
       string className, string baseTypeName, string baseName, string baseTypeArguments,
       System.Collections.Generic.Dictionary<string, SourceFileInfo> types,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<VariableInfo>>
           classVariables,
       GroupedList<VariableInfo> variableIndex,
       System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ConversionJob>>
           classMembers,
       GroupedList<ConversionJob> memberIndex) {
      // A class named as its own base inherits nothing.
      if (className == baseName) {
         return;
      }
      SourceFileInfo firstBase = null;
      string namespaceName = NspaceObjects.WholeTypeNames;
      string outerClassName = NspaceObjects.Dflt;
      bool classFlag = NspaceObjects.ExistUses;
      System.Collections.Generic.List<string> typeArguments;
      if (baseTypeArguments.Length > 0) {
         typeArguments = LineBlockUtilities.GetGenericArguments(baseTypeArguments);
      } else {
         typeArguments = null;
      }
      foreach (ElementEntry step in EnumerateTypeHierarchy(baseTypeName, types)) {
         if (firstBase == null) {
            firstBase = step.Element;
         }
         // step.FirstText and step.SecondText become InheritMembers' baseName and baseShortName.
         InheritMembers(step.FirstText, step.SecondText, firstBase.Defines, typeArguments, className, classFlag, outerClassName, namespaceName,
                        classVariables, variableIndex, classMembers, memberIndex);
         typeArguments = null;
      }
   }

   /// <summary>
   /// Replaces a type that is exactly one of the type parameters with the matching argument, but
   /// only when both lists exist and have equal counts. Parameters ["K", "V"] with arguments ["A",
   /// "B"] turn a type named "V" into a new VariableTypeInfo built from "B" through
   /// StripArrayBrackets. The new type has category None and every flag false, so no property of
   /// the old type carries over. Other types are left unchanged.
   /// </summary>
   private static void SubstituteTypeParameter(ref VariableTypeInfo type,
                                               System.Collections.Generic.List<string> typeParameters,
                                               System.Collections.Generic.List<string> typeArguments) {
      if (typeParameters != null && typeArguments != null && typeParameters.Count == typeArguments.Count) {
         for (int index = 0; index < typeParameters.Count; index++) {
            if (type.TypeName == typeParameters[index]) {
               string parsedName;
               string parsedGenerics;
               string parsedSuffix;
               DorbevoCommonForConvertCPlusToJava.StripArrayBrackets(typeArguments[index], out parsedName, out parsedGenerics, out parsedSuffix);
               string newName = parsedName;
               string newGenerics = parsedGenerics;
               string newSuffix = parsedSuffix;
               type = new VariableTypeInfo(newName, false, false, false, TypeCategory.None, false, newGenerics,
                                 newSuffix, false, false, false, 0, -1, false);
               return;
            }
         }
      }
   }

   /// <summary>
   /// Adds one base class's visible variables and members to the entries of
   /// NspaceObjects.SpceMember, but only when SymbolTable knows baseName. Private entries are
   /// skipped. Protected ones stay protected, or become private under private inheritance. Public
   /// ones become private or protected under private or protected inheritance. Each copy is
   /// re-owned by className, gets a qualified owner name, the class flag, the base short name
   /// appended after ';', and type-parameter substitution.
   /// </summary>
   private static void
   InheritMembers(string baseName, string baseShortName, System.Collections.Generic.List<string> typeParameters,
                  System.Collections.Generic.List<string> typeArguments, string className, bool classFlag, string outerClassName,
                  string namespaceName,
                  System.Collections.Generic.Dictionary<
                      string, System.Collections.Generic.List<VariableInfo>> classVariables,
                  GroupedList<VariableInfo> variableIndex,
                  System.Collections.Generic.Dictionary<string,
                                                        System.Collections.Generic.List<ConversionJob>> classMembers,
                  GroupedList<ConversionJob> memberIndex) {
      if (!SymbolTable.IsKnownType(baseName)) {
         return;
      }
      // Public inheritance leaves both flags false, so copies keep their original visibility.
      bool privateInheritance = false;
      bool protectedInheritance = false;
      switch (ParseTree.CurrentInheritanceAccess) {
      case InheritanceAccess.PrivateInheritance:
         privateInheritance = true;
         break;
      case InheritanceAccess.ProtectedInheritance:
         protectedInheritance = true;
         break;
      }
      // The target key is the current SpceMember, not className; className only becomes the
      // copies' declaring name.
      string targetClass = NspaceObjects.SpceMember;
      System.Collections.Generic.List<VariableInfo> publicVariables = null;
      System.Collections.Generic.List<VariableInfo> protectedVariables = null;
      System.Collections.Generic.List<VariableInfo> baseVariables = null;
      // The base's variables are found by exact key or by the first key TypeNameMatcher accepts,
      // the same rule as FindTypeVariable.
      if (classVariables.ContainsKey(baseName)) {
         baseVariables = classVariables[baseName];
      } else {
         foreach (string key in classVariables.Keys) {
            if (TypeNameMatcher.IsMatch(baseName, key)) {
               baseVariables = classVariables[key];
               break;
            }
         }
      }
      if (baseVariables != null) {
         foreach (VariableInfo variable in baseVariables) {
            if (variable.IsProtected) {
               if (protectedVariables == null) {
                  protectedVariables = new System.Collections.Generic.List<VariableInfo>();
               }
               protectedVariables.Add(variable);
            } else if (!variable.IsPrivate) {
               if (publicVariables == null) {
                  publicVariables = new System.Collections.Generic.List<VariableInfo>();
               }
               publicVariables.Add(variable);
            }
         }
      }
      if (protectedVariables != null) {
         foreach (VariableInfo variable in protectedVariables) {
            VariableInfo copy = variable.ShallowCopy;
            copy.DeclaringClassName = className;
            if (privateInheritance) {
               copy.IsPrivate = true;
            }
            // Built from whichever parts are non-empty: namespace "N", outer class "O" and class
            // "C" give "N.O.C"; with no namespace or outer class it is just "C".
            copy.QualifiedDeclaringClassName =
                (namespaceName.Length > 0 ? namespaceName + "." : "") +
                (outerClassName.Length > 0 ? outerClassName + "." : "") + className;
            copy.IsInTemplateClass = classFlag;
            // The base short name is appended after a ';' to whatever the original entry already
            // carried.
            copy.InheritedFromBaseNames = copy.InheritedFromBaseNames + ";" + baseShortName;
            SubstituteTypeParameter(ref copy.TypeInfo, typeParameters, typeArguments);
            if (!classVariables.ContainsKey(targetClass)) {
               classVariables.Add(targetClass, new System.Collections.Generic.List<VariableInfo>());
            }
            if (!classVariables[targetClass].Contains(copy)) {
               classVariables[targetClass].Add(copy);
            }
         }
      }
      if (publicVariables != null) {
         foreach (VariableInfo variable in publicVariables) {
            VariableInfo copy = variable.ShallowCopy;
            copy.DeclaringClassName = className;
            if (privateInheritance) {
               copy.IsPrivate = true;
            } else if (protectedInheritance) {
               copy.IsProtected = true;
            }
            copy.QualifiedDeclaringClassName =
                (namespaceName.Length > 0 ? namespaceName + "." : "") +
                (outerClassName.Length > 0 ? outerClassName + "." : "") + className;
            copy.IsInTemplateClass = classFlag;
            copy.InheritedFromBaseNames = copy.InheritedFromBaseNames + ";" + baseShortName;
            SubstituteTypeParameter(ref copy.TypeInfo, typeParameters, typeArguments);
            if (!classVariables.ContainsKey(targetClass)) {
               classVariables.Add(targetClass, new System.Collections.Generic.List<VariableInfo>());
            }
            if (!classVariables[targetClass].Contains(copy)) {
               classVariables[targetClass].Add(copy);
            }
            // Public copies are registered in variableIndex under their name, so qualified lookups
            // in FindVariable can reach them; protected copies are not.
            variableIndex.Add(copy, copy.VariableName);
         }
      }
      System.Collections.Generic.List<ConversionJob> publicMembers = null;
      System.Collections.Generic.List<ConversionJob> protectedMembers = null;
      System.Collections.Generic.List<ConversionJob> baseMembers = null;
      string baseKey = "";
      if (classMembers.ContainsKey(baseName)) {
         baseMembers = classMembers[baseName];
         baseKey = baseName;
      } else {
         foreach (string key in classMembers.Keys) {
            if (TypeNameMatcher.IsMatch(baseName, key)) {
               baseMembers = classMembers[key];
               baseKey = key;
               break;
            }
         }
      }
      if (baseMembers != null) {
         // ParseTree receives the same base-to-target copy request before the member list is
         // processed.
         ParseTree.CopyClassMembers(baseKey, targetClass);
         foreach (ConversionJob member in baseMembers) {
            // Members with SameSourceAndTarget are never inherited, and a member already in the
            // target with the same FirstCount, FourthOption and SourcePath is skipped, so repeated
            // inheritance does not duplicate it.
            if (!member.SameSourceAndTarget) {
               if (classMembers.ContainsKey(targetClass)) {
                  bool alreadyPresent = false;
                  foreach (ConversionJob existing in classMembers[targetClass]) {
                     if (existing.FirstCount == member.FirstCount && existing.FourthOption == member.FourthOption &&
                         existing.SourcePath == member.SourcePath) {
                        alreadyPresent = true;
                        break;
                     }
                  }
                  if (alreadyPresent) {
                     continue;
                  }
               }
               // ThirdOption members go to the protected group and SecondOption members are
               // dropped, at the points where the variable code above tests IsProtected and
               // IsPrivate.
               if (member.ThirdOption) {
                  if (protectedMembers == null) {
                     protectedMembers = new System.Collections.Generic.List<ConversionJob>();
                  }
                  protectedMembers.Add(member);
               } else if (!member.SecondOption) {
                  if (publicMembers == null) {
                     publicMembers = new System.Collections.Generic.List<ConversionJob>();
                  }
                  publicMembers.Add(member);
               }
            }
         }
      }
      if (protectedMembers != null) {
         foreach (ConversionJob member in protectedMembers) {
            ConversionJob copy = member.Clone;
            copy.TargetPath = className;
            if (privateInheritance) {
               // Private inheritance sets SecondOption, where the variable code sets IsPrivate.
               copy.SecondOption = true;
            }
            copy.ReferencePath =
                (namespaceName.Length > 0 ? namespaceName + "." : "") +
                (outerClassName.Length > 0 ? outerClassName + "." : "") + className;
            copy.FirstOption = classFlag;
            copy.Note = copy.Note + ";" + baseShortName;
            // Members without a Converter have no type to substitute.
            if (copy.Converter != null) {
               SubstituteTypeParameter(ref copy.Converter, typeParameters, typeArguments);
            }
            if (!classMembers.ContainsKey(targetClass)) {
               classMembers.Add(targetClass, new System.Collections.Generic.List<ConversionJob>());
            }
            if (!classMembers[targetClass].Contains(copy)) {
               classMembers[targetClass].Add(copy);
            }
         }
      }
      if (publicMembers != null) {
         foreach (ConversionJob member in publicMembers) {
            ConversionJob copy = member.Clone;
            copy.TargetPath = className;
            if (privateInheritance) {
               copy.SecondOption = true;
            } else if (protectedInheritance) {
               // Protected inheritance sets ThirdOption on public members, where the variable code
               // sets IsProtected.
               copy.ThirdOption = true;
            }
            copy.ReferencePath =
                (namespaceName.Length > 0 ? namespaceName + "." : "") +
                (outerClassName.Length > 0 ? outerClassName + "." : "") + className;
            copy.FirstOption = classFlag;
            copy.Note = copy.Note + ";" + baseShortName;
            if (copy.Converter != null) {
               SubstituteTypeParameter(ref copy.Converter, typeParameters, typeArguments);
            }
            if (!classMembers.ContainsKey(targetClass)) {
               classMembers.Add(targetClass, new System.Collections.Generic.List<ConversionJob>());
            }
            if (!classMembers[targetClass].Contains(copy)) {
               classMembers[targetClass].Add(copy);
            }
            // As with variables, only public member copies are indexed, here under SourcePath.
            memberIndex.Add(copy, copy.SourcePath);
         }
      }
   }

   /// <summary>
   /// Cache entry for FindMember: the member found, or null for a miss, with the element and
   /// indexed access flags so a cache hit can return them through the out parameters.
   /// </summary>
   private class MemberLookupResult {

      internal ConversionJob Member;
      internal bool ElementAccess;
      internal bool IndexedAccess;

      internal MemberLookupResult(ConversionJob member, bool elementAccess, bool indexedAccess) {
         Member = member;
         ElementAccess = elementAccess;
         IndexedAccess = indexedAccess;
      }
   }

   /// <summary>
   /// Same shape for FindVariable's cache: the variable found or null, plus the two access flags
   /// restored on a hit.
   /// </summary>
   private class VariableLookupResult {

      internal VariableInfo Variable;
      internal bool ElementAccess;
      internal bool IndexedAccess;

      internal VariableLookupResult(VariableInfo variable, bool elementAccess, bool indexedAccess) {
         Variable = variable;
         ElementAccess = elementAccess;
         IndexedAccess = indexedAccess;
      }
   }
}
