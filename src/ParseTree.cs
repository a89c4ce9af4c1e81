/*
 * Builds a static symbol table of C++ types, members, overloaded operators, indexers, enums and
 * friend lists from source lines, and answers type questions against it for the rest of the
 * converter. AcquireCodeDetails walks one file's lines per pass, tracking brace depth for classes,
 * interfaces, namespaces and skipped bodies, and feeds the private Add, Mark and Register helpers.
 * classesByQualifiedName (qualified name to SourceFileInfo) and qualifiedNamesByName (simple name
 * to qualified names) are the core tables, and every query reads them through FindClass or
 * SymbolLookup. Most queries memoise their answers in caches keyed by the exact type string, so
 * ClearLookupCaches must follow any table change whose old answers were cached. The Members pass
 * records members only for classes already registered, so the Types pass must run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CPlusPlusToJavaConverter;

using NetStringDictionary = System.Collections.Generic.Dictionary<string, string>;
using StringList = System.Collections.Generic.List<string>;
using cpptojavaport;
using Helpers;
using JavaConverter;
using Cplusplus2Java;
using LangTrans;

/// <summary>
/// All tables are static, so they persist across calls and accumulate over every file walked until
/// ClearSymbolTables empties them.
/// </summary>
static class ParseTree
{

    /// <summary>
    /// Empties the six registries filled while parsing. The lookup caches are separate: without
    /// ClearLookupCaches as well, cached answers such as a known type or a FindClass entry outlive
    /// the tables they came from.
    /// </summary>
    internal static void ClearSymbolTables()
    {
        markedNames.Clear();
        enumNames.Clear();
        namespaceAssociations.Clear();
        classesByQualifiedName.Clear();
        qualifiedNamesByName.Clear();
        indexers.Clear();
    }

    /// <summary>
    /// The caches are keyed by the exact string passed to each query, and several of them store
    /// negative answers (false, 0, TypeCategory.None). A type registered after it was first queried
    /// therefore stays reported as unknown until this runs.
    /// </summary>
    internal static void ClearLookupCaches()
    {
        classLookupCache.Clear();
        typeNameCache.Clear();
        valueTypeCache.Clear();
        baseCountCache.Clear();
        typeKindCache.Clear();
        hasMethodsCache.Clear();
        pureInterfaceCache.Clear();
    }

    /// <summary>
    /// Used for an indexer declared as operator [] or one whose declared name is _g1739._g1751, so
    /// the stored entries carry this name instead.
    /// </summary>
    internal static string DefaultIndexerName { get { return "Item"; } }

    /// <summary>
    /// Records an indexer property declaration for typeName. The parameter list is the text between
    /// the last ']' on the line and its matching '['. Its top-level commas, split by
    /// SplitIgnoringNested, give the count, so '[int row, int col]' counts 2. Nothing is recorded
    /// when the line has no ']', no method name, no matching '[' or empty brackets.
    /// </summary>
    private static void AddIndexerFromDeclaration(string line, string typeName)
    {
        int closingbracketpos = line.LastIndexOf(']');

        if (closingbracketpos > -1)
        {
            string name = LineAnalysis.GetMethodName(line);
            if (name.Length > 0)
            {
                int openingbracketpos = Constants.GetPositionOpenSymbol(line, closingbracketpos, BracketType.Square);
                if (openingbracketpos > -1)
                {
                    string paramlist = Constants.GetChildOrParentString(line, openingbracketpos, closingbracketpos).Trim();
                    if (paramlist.Length > 0)
                    {
                        int numparams = Constants.SplitIgnoringNested(paramlist, ',').Length;
                        if (numparams > 0)
                        {
                            string converted_name;
                            // The name _g1739._g1751 is replaced by DefaultIndexerName; any other
                            // declared name is kept as it is.
                            if (name == _g1739._g1751)
                            {
                                converted_name = DefaultIndexerName;
                            }
                            else
                            {
                                converted_name = name;
                            }

                            // Visibility is whatever LineAnalysis.GetReturnTypeBefore returns for
                            // the position of the name. If the name cannot be found again in the
                            // line, nothing is recorded even though the parameters were counted.
                            int opbrackpos = Constants.IndexOfVariantFromLeftOperand(line, name, 0, false, true);
                            if (opbrackpos > -1)
                            {
                                string visib = LineAnalysis.GetReturnTypeBefore(line, opbrackpos);
                                AddIndexer(typeName, numparams, converted_name, visib);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles method headers containing 'operator []', where operatorPos is the start of that
    /// text. The first ']' after it closes the operator token, and the next non-space character
    /// must be the '(' of the real parameter list. For example, 'T&amp; operator [](int i, int j)'
    /// records an indexer named Item with 2 parameters. An empty '()' records nothing.
    /// </summary>
    private static void AddIndexerFromOperator(string line, string typeName, int operatorPos)
    {
        int end_sq_br = line.IndexOf(']', operatorPos);
        // Guards the read just past ']'. A ']' at the very end of the line means no parameter list
        // follows.
        if (end_sq_br + 1 < line.Length)
        {
            if (Constants.GetNextNonWhitespaceChar(line, end_sq_br + 1) == '(')
            {
                int openingbracketpos = line.IndexOf('(', end_sq_br + 1);
                int closingbracketpos = Constants.GetPositionCloseSymbol(line, openingbracketpos, BracketType.Round);

                if (closingbracketpos > -1)
                {
                    string paramlist = Constants.GetChildOrParentString(line, openingbracketpos, closingbracketpos).Trim();
                    if (paramlist.Length > 0)
                    {
                        int numparams = Constants.SplitIgnoringNested(paramlist, ',').Length;
                        if (numparams > 0)
                        {
                            // Visibility is taken from the text before the operator keyword, not
                            // from the text before the parameter list.
                            string visib = LineAnalysis.GetReturnTypeBefore(line, operatorPos);
                            AddIndexer(typeName, numparams, DefaultIndexerName, visib);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The list for a type is created on first use, and entries are appended without any check, so
    /// a repeated declaration is listed again.
    /// </summary>
    private static void AddIndexer(string tname, int paramCount, string name, string visibility)
    {
        if (!indexers.ContainsKey(tname))
        {
            indexers.Add(tname, new List<CMethodEmbeddedInFileExists>());
        }
        indexers[tname].Add(new CMethodEmbeddedInFileExists(name, paramCount, visibility));
    }

    /// <summary>
    /// Basic types never have indexers. Generic arguments are stripped and the name is reduced with
    /// Constants.GetNamespaceFromParentChildString. The resulting key must match the class name
    /// under which AddIndexer stored the entry, which is NspaceObjects.Current() in
    /// AcquireCodeDetails.
    /// </summary>
    internal static bool HasIndexers(string typeName)
    {
        if (DataTypeHelper.IsBasicType(typeName))
        {
            return false;
        }
        LineBlockUtilities.RemoveAllGenericArguments(ref typeName);
        return indexers.ContainsKey(Constants.GetNamespaceFromParentChildString(typeName));
    }

    /// <summary>
    /// Uses the same key reduction as HasIndexers, without the basic-type check. It returns null
    /// rather than an empty list when nothing was recorded, and otherwise returns the stored list
    /// itself, so changes a caller makes to it change the table.
    /// </summary>
    internal static List<CMethodEmbeddedInFileExists> GetIndexers(string typeName)
    {
        LineBlockUtilities.RemoveAllGenericArguments(ref typeName);
        string basictypename = Constants.GetNamespaceFromParentChildString(typeName);

        if (indexers.ContainsKey(basictypename))
        {
            return indexers[basictypename];
        }

        return null;
    }

    /// <summary>
    /// Called for friend lines in the Types pass. The key is the name
    /// Constants.GetVariableNameAtEnd takes from the line once trailing ';' and spaces are removed,
    /// and the current class name is added to that key's list. Outside any class nothing happens,
    /// and a repeated pair is not added twice.
    /// </summary>
    private static void AddNamespaceAssociation(string line)
    {
        string curns = NspaceObjects.Current();
        if (curns.Length > 0)
        {
            string namespacename = line;

            namespacename = namespacename.TrimEnd(';', ' ');
            namespacename = Constants.GetVariableNameAtEnd(namespacename);
            if (namespacename.Length > 0)
            {
                if (!namespaceAssociations.ContainsKey(namespacename))
                {
                    namespaceAssociations.Add(namespacename, new List<string>());
                }
                if (!namespaceAssociations[namespacename].Contains(curns))
                {
                    namespaceAssociations[namespacename].Add(curns);
                }
            }
        }
    }

    // If any association list contains baseClassName, then add className to that list
    //
    private static void AddFriendAssociation(string className, string baseClassName)
    {
        // Stops at the first list that names baseClassName, so className is added to at most one
        // list. With X -> [Base], registering Derived with Base as its first base gives X ->
        // [Base, Derived]. The return straight after Add also keeps the inner foreach from
        // resuming over the list it has just changed, which would throw.
        foreach(string ns in namespaceAssociations.Keys)
        {
            foreach(string classname in namespaceAssociations[ns])
            {
                if ( classname == baseClassName)
                {
                    if (!namespaceAssociations[ns].Contains(className))
                    {
                        namespaceAssociations[ns].Add(className);
                    }
                    return;
                }
            }
        }
    }

    // Returns the association list if name is listed in the association dictionary
    //
    internal static StringList GetFriendAssociations(string name)
    {
        // Returns the stored list rather than a copy, or null when name never appeared as the
        // target of a friend declaration.
        if (namespaceAssociations.ContainsKey(name))
        {
            return namespaceAssociations[name];
        }

        return null;
    }

    /// <summary>
    /// Exposes the stored list; AddEnumName appends to it without checking for duplicates.
    /// </summary>
    internal static StringList EnumNames { get { return enumNames; } }

    /// <summary>
    /// The first registration of a qualified name creates its SourceFileInfo and appends that name
    /// under its simple name in qualifiedNamesByName, so one simple name can list several qualified
    /// names from different scopes. A repeat registration only fills Includes if it is still null,
    /// and never adds a second index entry.
    /// </summary>
    internal static void RegisterType(string name, string qualifiedName, string baseTypeName, TypeCategory kind, StringList baseTypes, string templateArgs)
    {
        if (classesByQualifiedName.ContainsKey(qualifiedName))
        {
            if (classesByQualifiedName[qualifiedName].Includes == null)
            {
                classesByQualifiedName[qualifiedName].Includes = baseTypes;
            }
        }
        else
        {
            TypeKind typeKind;
            if (kind == TypeCategory.ManagedInterface)
            {
                // Interfaces have to be separated out as they are also classes
                //
                typeKind = TypeKind.InterfaceType;
            }
            else
            if (kind == TypeCategory.EnumClass)
            {
                // Enumerated types have to be separated out as they are also classes
                //
                typeKind = TypeKind.EnumType;
            }
            else
            if (kind == TypeCategory.Value2003Type || kind == TypeCategory.ValueCLIType)
            {
                // Structures have to be separated out as they are also classes
                //
                typeKind = TypeKind.StructType;
            }
            else
            {
                typeKind = TypeKind.ClassType;
            }
            // TypeKind is stored next to the original TypeCategory. IsKnownType reports the
            // former, while GetTypeCategory, IsStructOrEnumType and IsFunctionPointerType read the
            // latter through Classes.
            classesByQualifiedName.Add(qualifiedName, new SourceFileInfo(name, typeKind, kind, baseTypes, NspaceObjects.GetUses));
            if (!qualifiedNamesByName.ContainsKey(name))
            {
                qualifiedNamesByName.Add(name, new StringList());
            }
            qualifiedNamesByName[name].Add(qualifiedName);
        }

        // This runs for new and repeated registrations alike, so the last call with a non-empty
        // base replaces Symbols. With base 'List' and templateArgs '<int>', the template flag
        // passed to GetQualifiedTypeName is true.
        if (baseTypeName.Length > 0)
        {
            string baseTypeName_unqualified = DataTypeHelper.GetQualifiedTypeName(baseTypeName, (templateArgs.Length > 0));
            classesByQualifiedName[qualifiedName].Symbols = new PackageInfo(Constants.GetNamespaceFromParentChildString(baseTypeName), baseTypeName, baseTypeName_unqualified, templateArgs);
        }
    }

    /// <summary>
    /// Returns the table itself. Edits made through it are not reflected in the caches until
    /// ClearLookupCaches runs.
    /// </summary>
    internal static Dictionary<string, SourceFileInfo> TypesByQualifiedName { get { return classesByQualifiedName; } }

    /// <summary>
    /// Only positive answers are cached, so an unknown name is looked up again on every call and
    /// can become known after a later registration. A cached known name stays known, even after
    /// ClearSymbolTables, until ClearLookupCaches runs.
    /// </summary>
    internal static bool IsKnownType(string typeName)
    {
        if (typeNameCache.ContainsKey(typeName))
        {
            // CRITICAL OPTIMISATION
            //
            return typeNameCache[typeName];
        }

        bool ret = SymbolLookup.IsKnownType(typeName, qualifiedNamesByName);
        if (ret)
        {
            typeNameCache.Add(typeName, true);
        }
        return ret;
    }

    /// <summary>
    /// This overload is uncached: it always goes to SymbolLookup and also reports the qualified
    /// name and TypeKind. IsEnumType and IsInterfaceType use it.
    /// </summary>
    internal static bool IsKnownType(string typeName, out string qualifiedName, out TypeKind typeKind)
    {
        return SymbolLookup.IsKnownType(typeName, classesByQualifiedName, qualifiedNamesByName, out qualifiedName, out typeKind);
    }

    /// <summary>
    /// Uncached: it goes to SymbolLookup directly, bypassing FindClass and its cache.
    /// </summary>
    internal static bool IsFunctionPointerType(string typeName)
    {
        SourceFileInfo cls = SymbolLookup.FindType(typeName, classesByQualifiedName, qualifiedNamesByName);
        return cls != null && cls.Classes == TypeCategory.FunctionPointerType;
    }

    /// <summary>
    /// The shared lookup behind most queries. Only found entries are cached, keyed by the exact
    /// string given, so 'Foo' and a qualified spelling of it take separate cache slots that may
    /// point at the same SourceFileInfo.
    /// </summary>
    private static SourceFileInfo FindClass(string typeName)
    {
        if (classLookupCache.ContainsKey(typeName))
        {
            return classLookupCache[typeName];
        }

        SourceFileInfo ret = SymbolLookup.FindType(typeName, classesByQualifiedName, qualifiedNamesByName);
        if (ret != null)
        {
            classLookupCache.Add(typeName, ret);
        }
        return ret;
    }

    /// <summary>
    /// Members-pass handler for AbstractMethodHeader lines. It stores the line under its name in
    /// the current class's ClassDefinitions, and is ignored outside a class or when the current
    /// class was not registered in the Types pass. HasAbstractMembers and IsPureInterface count
    /// these entries, and HasMatchingMember reports a match among them as isMethod = true.
    /// </summary>
    private static void AddMemberVariable(string line)
    {
        string curclass = NspaceObjects.SpceMember;
        if (curclass.Length > 0)
        {
            if (classesByQualifiedName.Count > 0)
            {
                if (classesByQualifiedName.ContainsKey(curclass))
                {
                    string varname = LineAnalysis.GetMethodName(line);
                    classesByQualifiedName[curclass].AddClassDefinitions(varname, line, false);
                }
            }
        }
    }

    // Adds to the destination class the methods and member variables of the source class
    //
    internal static void CopyClassMembers(string sourceClass, string destinationClass)
    {
        // Nothing happens unless both names are registered. Each copy is a new CFilesWithClassDefs
        // built from the key and the source entry's ClassDefinitions, and the source class is left
        // unchanged.
        if (classesByQualifiedName.ContainsKey(sourceClass))
        {
            if (classesByQualifiedName.ContainsKey(destinationClass))
            {
                SourceFileInfo srcclass = classesByQualifiedName[sourceClass];
                SourceFileInfo dstclass = classesByQualifiedName[destinationClass];

                // When the destination already has forward declarations under the same name, a
                // source entry is copied only if none of them has matching parameter types. For
                // example, source f(int) is skipped against a destination forward f(int), while
                // source f(double) is added. With no same-named forward declaration, every entry
                // is appended with no check against the destination's existing ClassDefinitions.
                foreach(string key in srcclass.ClassDefinitions.Keys)
                {
                    if (dstclass.ForwardDeclarations.ContainsKey(key))
                    {
                        foreach(CFilesWithClassDefs srcmethod in srcclass.ClassDefinitions[key])
                        {
                            bool foundmatch = false;
                            foreach(CFilesWithClassDefs dstmethod in dstclass.ForwardDeclarations[key])
                            {
                                if (DorbevoConvertUtil.ParameterTypesMatch(srcmethod.ClassDefinitions, dstmethod.ClassDefinitions))
                                {
                                    foundmatch = true;
                                    break;
                                }
                            }
                            if (!foundmatch)
                            {
                                if (!dstclass.ClassDefinitions.ContainsKey(key))
                                {
                                    dstclass.ClassDefinitions.Add(key, new List<CFilesWithClassDefs>());
                                }
                                dstclass.ClassDefinitions[key].Add(new CFilesWithClassDefs(key, srcmethod.ClassDefinitions));
                            }
                        }
                    }
                    else
                    {
                        if (!dstclass.ClassDefinitions.ContainsKey(key))
                        {
                            dstclass.ClassDefinitions.Add(key, new List<CFilesWithClassDefs>());
                        }
                        foreach(CFilesWithClassDefs srcmethod in srcclass.ClassDefinitions[key])
                        {
                            dstclass.ClassDefinitions[key].Add(new CFilesWithClassDefs(key, srcmethod.ClassDefinitions));
                        }
                    }
                }

                // Forward declarations follow the same rule: an overload whose parameter types
                // already appear among the destination's forward declarations under that name is
                // skipped, and the others are appended.
                foreach(string key in srcclass.ForwardDeclarations.Keys)
                {
                    if (dstclass.ForwardDeclarations.ContainsKey(key))
                    {
                        // Destination class has a member with the same name as source...
                        //
                        foreach(CFilesWithClassDefs srcmember in srcclass.ForwardDeclarations[key])
                        {
                            bool foundmatch = false;
                            foreach(CFilesWithClassDefs dstmember in dstclass.ForwardDeclarations[key])
                            {
                                if (DorbevoConvertUtil.ParameterTypesMatch(srcmember.ClassDefinitions, dstmember.ClassDefinitions))
                                {
                                    foundmatch = true;
                                    break;
                                }
                            }
                            if (!foundmatch)
                            {
                                if (!dstclass.ForwardDeclarations.ContainsKey(key))
                                {
                                    dstclass.ForwardDeclarations.Add(key, new List<CFilesWithClassDefs>());
                                }
                                dstclass.ForwardDeclarations[key].Add(new CFilesWithClassDefs(key, srcmember.ClassDefinitions));
                            }
                        }
                    }
                    else
                    {
                        if (!dstclass.ForwardDeclarations.ContainsKey(key))
                        {
                            dstclass.ForwardDeclarations.Add(key, new List<CFilesWithClassDefs>());
                        }
                        foreach(CFilesWithClassDefs srcmember in srcclass.ForwardDeclarations[key])
                        {
                            dstclass.ForwardDeclarations[key].Add(new CFilesWithClassDefs(key, srcmember.ClassDefinitions));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A name equal to the current class name is treated as a constructor. It sets HasIncludes
    /// instead of being stored, which makes IsPureInterface false for that class. Any other name
    /// goes into ForwardDeclarations, which HasMatchingMember reports with isMethod = false and
    /// which also rules out a pure interface.
    /// </summary>
    private static void AddMethod(string memberName, string line)
    {
        string curclass = NspaceObjects.SpceMember;
        if (curclass.Length > 0)
        {
            if (classesByQualifiedName.Count > 0)
            {
                if (classesByQualifiedName.ContainsKey(curclass))
                {
                    if (memberName == NspaceObjects.Current())
                    {
                        //
                        // This is a constructor: mark the class as having a constructor.
                        //
                        classesByQualifiedName[curclass].HasIncludes = true;
                    }
                    else
                    {
                        classesByQualifiedName[curclass].AddForwardDeclarations(memberName, line, false);
                    }
                }
            }
        }
    }

    // Adds baseName to the list of base types of the current class
    //
    internal static void AddFieldToCurrentClass(string baseName)
    {
        string curclass = NspaceObjects.SpceMember;
        // Each name is added to ReferencedFiles only once; GetFieldCount counts this list.
        if (curclass.Length > 0 && classesByQualifiedName.ContainsKey(curclass))
        {
            if (!classesByQualifiedName[curclass].ReferencedFiles.Contains(baseName))
            {
                classesByQualifiedName[curclass].ReferencedFiles.Add(baseName);
            }
        }
    }

    //
    // Marks the classes which are thrown in 'throw' statements.
    //
    private static void MarkThrownClass(string line)
    {
        // Called only in the Members pass, for lines skipped inside bodies, and only when 'throw'
        // starts the trimmed line. Both 'throw new X(...)' and 'throw X(...)' yield the leading
        // name X. The flag goes on whatever entry FindRootBaseType returns for X, not necessarily
        // on X's own entry.
        string trimmed = line.TrimStart();
        if (trimmed.StartsWith("throw "))
        {
            string thrown;
            if (trimmed.StartsWith("throw new "))
            {
                thrown = Constants.GetNamespaceAtStart(trimmed.Substring("throw new ".Length));
            }
            else
            {
                thrown = Constants.GetNamespaceAtStart(trimmed.Substring("throw ".Length));
            }
            if (thrown.Length > 0)
            {
                if (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(thrown))
                {
                    SourceFileInfo cls = FindRootBaseType(thrown);
                    if (cls != null)
                    {
                        cls.IsConverted = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads IsConverted through the cached FindClass, so a type counts as thrown only if
    /// MarkThrownClass set the flag on its own entry.
    /// </summary>
    internal static bool IsThrownType(string typeName)
    {
        SourceFileInfo cls = FindClass(typeName);
        return cls != null && cls.IsConverted;
    }

    /// <summary>
    /// Set when a property or indexer of the current class has a body that is skipped. The
    /// resulting IsHeaderFile flag makes IsPureInterface false.
    /// </summary>
    private static void MarkCurrentClassWithBodyMember()
    {
        string curclass = NspaceObjects.SpceMember;
        if (curclass.Length > 0)
        {
            if (classesByQualifiedName.Count > 0)
            {
                if (classesByQualifiedName.ContainsKey(curclass))
                {
                    classesByQualifiedName[curclass].IsHeaderFile = true;
                }
            }
        }
    }

    /// <summary>
    /// Set when a Property2005 or ConvertibleIndexer2005 finds _g1739._g1740 in the lines that
    /// follow it. IsParsed alone makes HasAbstractMembers true and meets the first half of the
    /// IsPureInterface test.
    /// </summary>
    private static void MarkCurrentClassWithAbstractMember()
    {
        string curclass = NspaceObjects.SpceMember;
        if (curclass.Length > 0)
        {
            if (classesByQualifiedName.Count > 0)
            {
                if (classesByQualifiedName.ContainsKey(curclass))
                {
                    classesByQualifiedName[curclass].IsParsed = true;
                }
            }
        }
    }

    /// <summary>
    /// Appends without a duplicate check, unlike AddMarkedName.
    /// </summary>
    private static void AddEnumName(string name)
    {
        enumNames.Add(name);
    }

    private static void AddMarkedName(string name)
    {
        if (!markedNames.Contains(name))
        {
            markedNames.Add(name);
        }
    }

    /// <summary>
    /// Reports whether AddMarkedName has stored exactly this string; the comparison is ordinal and
    /// case-sensitive.
    /// </summary>
    internal static bool _g356(string name)
    {
        return markedNames.Contains(name);
    }

    //
    // Checks whether typeName is the name of an enumerated type
    //
    internal static bool IsEnumType(string typeName)
    {
        // Names that fail the identifier check return false before any lookup. The lookup itself
        // is uncached, and an unknown name also yields false.
        if (!DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(typeName))
        {
            return false;
        }

        string qualname;
        TypeKind kind;
        if (IsKnownType(typeName, out qualname, out kind))
        {
            return kind == TypeKind.EnumType;
        }

        return false;
    }

    /// <summary>
    /// Caches both answers. Value2003Type, ValueCLIType and EnumClass count as value types. A name
    /// with no entry is cached as false, so a type registered after the first query keeps that
    /// false answer until ClearLookupCaches runs.
    /// </summary>
    internal static bool IsStructOrEnumType(string typeName)
    {
        if (valueTypeCache.ContainsKey(typeName))
        {
            // CRITICAL OPTIMISATION
            //
            return valueTypeCache[typeName];
        }
        SourceFileInfo cls = FindClass(typeName);
        if (cls != null)
        {
            bool ret;
            if (cls.Classes == TypeCategory.Value2003Type || cls.Classes == TypeCategory.ValueCLIType)
            {
                ret = true;
            }
            else
            if (cls.Classes == TypeCategory.EnumClass)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }
            valueTypeCache.Add(typeName, ret);
            return ret;
        }
        valueTypeCache.Add(typeName, false);
        return false;
    }

    /// <summary>
    /// A class accepted by IsPureInterface counts first. Otherwise only entries registered with
    /// TypeKind.InterfaceType, that is ManagedInterface headers, qualify.
    /// </summary>
    internal static bool IsInterfaceType(string typeName)
    {
        if (IsPureInterface(typeName))
        {
            // A class which we are able to convert to a pure interface is an interface, not a class
            //
            return true;
        }

        string qualname;
        TypeKind kind;
        if (IsKnownType(typeName, out qualname, out kind))
        {
            return kind == TypeKind.InterfaceType;
        }

        return false;
    }

    /// <summary>
    /// Delegates to SymbolLookup with both tables, without caching.
    /// </summary>
    internal static bool InheritsFrom(string typeName, string otherName)
    {
        return SymbolLookup.InheritsFrom(typeName, otherName, classesByQualifiedName, qualifiedNamesByName);
    }

    /// <summary>
    /// Searches depth-first over GetBaseTypes (the Includes list). Each direct base is checked for
    /// memberName before the search recurses into that base's own bases, so a member in the first
    /// base's ancestry wins over one in the second base. WarningHelper.StatementQuote serves as the
    /// declaration whose parameter types must match, and the interface flags describe the base
    /// where the member was found.
    /// </summary>
    internal static bool IsInheritedMember(string memberName, string typeName, out bool isInterface, out bool isMethod, out bool isPureInterface)
    {
        isInterface = false;
        isMethod = false;
        isPureInterface = false;

        SourceFileInfo cls = FindClass(typeName);

        if (cls != null)
        {
            StringList baseclasses = GetBaseTypes(typeName);
            if (baseclasses != null)
            {
                foreach (string baseclassname in baseclasses)
                {
                    if (baseclassname != typeName)   // avoid infinite loops if parse tree corrupt
                    {
                        if (HasMatchingMember(baseclassname, memberName, WarningHelper.StatementQuote, false, out isMethod))
                        {
                            isPureInterface = IsPureInterface(baseclassname);
                            isInterface = IsInterfaceType(baseclassname);
                            return true;
                        }
                        if (IsInheritedMember(memberName, baseclassname, out isInterface, out isMethod, out isPureInterface))
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Parameter types are parsed from declaration, read as a bare parameter list when
    /// isParameterList is true, and compared with each stored overload. ClassDefinitions is
    /// searched first and a match there reports isMethod = true; ForwardDeclarations comes second
    /// and a match there reports false. A name that is present but has no matching overload returns
    /// false.
    /// </summary>
    private static bool HasMatchingMember(string typeName, string memberName, string declaration, bool isParameterList, out bool isMethod)
    {
        isMethod = false;

        SourceFileInfo cls = FindClass(typeName);

        if (cls != null)
        {
            if (cls.ClassDefinitions.Count > 0)
            {
                if (cls.ClassDefinitions.ContainsKey(memberName))
                {
                    string[] paramTypes = new string[0];
                    string[] paramNames = null;

                    LineAnalysis.GetParameterParts(declaration, isParameterList, ref paramTypes, ref paramNames);

                    foreach(CFilesWithClassDefs here in cls.ClassDefinitions[memberName])
                    {
                        if (DorbevoConvertUtil.ParameterTypesMatch(paramTypes, here.ClassDefinitions))
                        {
                            isMethod = true;
                            return true;
                        }
                    }
                }
            }

            if (cls.ForwardDeclarations.Count > 0)
            {
                if (cls.ForwardDeclarations.ContainsKey(memberName))
                {
                    string[] paramTypes = new string[0];
                    string[] paramNames = null;

                    LineAnalysis.GetParameterParts(declaration, isParameterList, ref paramTypes, ref paramNames);

                    foreach(CFilesWithClassDefs here in cls.ForwardDeclarations[memberName])
                    {
                        if (DorbevoConvertUtil.ParameterTypesMatch(paramTypes, here.ClassDefinitions))
                        {
                            isMethod = false;
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True when the class has any ClassDefinitions entry (from AddMemberVariable or
    /// CopyClassMembers) or the IsParsed mark. Negative answers are cached as well, including those
    /// for unregistered names.
    /// </summary>
    internal static bool HasAbstractMembers(string typeName)
    {
        if (hasMethodsCache.ContainsKey(typeName))
        {
            // CRITICAL OPTIMISATION
            //
            return hasMethodsCache[typeName];
        }
        SourceFileInfo cls = FindClass(typeName);
        if (cls != null)
        {
            bool ret = cls.ClassDefinitions.Count > 0 || cls.IsParsed;
            hasMethodsCache.Add(typeName, ret);
            return ret;
        }
        hasMethodsCache.Add(typeName, false);
        return false;
    }

    /// <summary>
    /// Requires at least one ClassDefinitions entry or IsParsed, and none of the following: a
    /// constructor (HasIncludes), any ForwardDeclarations entry, or a bodied property
    /// (IsHeaderFile). A class whose only members are AbstractMethodHeader lines qualifies; adding
    /// one constructor disqualifies it. Both answers are cached.
    /// </summary>
    internal static bool IsPureInterface(string typeName)
    {
        if (pureInterfaceCache.ContainsKey(typeName))
        {
            return pureInterfaceCache[typeName];
        }
        SourceFileInfo cls = FindClass(typeName);
        if (cls != null)
        {
            bool ret = ((cls.ClassDefinitions.Count > 0 || cls.IsParsed) && (!cls.HasIncludes && cls.ForwardDeclarations.Count <= 0 && !cls.IsHeaderFile));
            pureInterfaceCache.Add(typeName, ret);
            return ret;
        }
        pureInterfaceCache.Add(typeName, false);
        return false;
    }

    /// <summary>
    /// Returns the stored Includes list. It is null for an unknown name, and for unions, interfaces
    /// and enums, which are registered here with a null base list unless a later registration
    /// filled it.
    /// </summary>
    internal static StringList GetBaseTypes(string typeName)
    {
        SourceFileInfo cls = FindClass(typeName);
        if (cls != null)
        {
            return cls.Includes;
        }
        return null;
    }

    /// <summary>
    /// An uncached delegation to SymbolLookup over both tables, as is FindRootBaseType below.
    /// </summary>
    internal static string GetBaseTypeName(string typeName)
    {
        return SymbolLookup.GetBaseTypeName(typeName, classesByQualifiedName, qualifiedNamesByName);
    }

    internal static SourceFileInfo FindRootBaseType(string typeName)
    {
        return SymbolLookup.FindRootBaseType(typeName, classesByQualifiedName, qualifiedNamesByName);
    }

    //
    // Inserts the instantiation keyword before calls to constructors of reference classes which lack it.
    //
    internal static void InsertInstantiationKeyword(ref string line, bool always)
    {
        // Without '(' or '<', no constructor call or template instantiation can follow a class
        // name, so the whole scan is skipped.
        if (line.IndexOf('(') == -1 && line.IndexOf('<') == -1)
        {
            return;
        }

        // Only ClassicType, Ref2003Type and RefCLIType entries are candidates; value types, enums
        // and interfaces are left alone. Each candidate costs a full scan of the line for the name
        // part of its qualified key.
        foreach(string key in classesByQualifiedName.Keys)
        {
            if (classesByQualifiedName[key].Classes == TypeCategory.ClassicType || classesByQualifiedName[key].Classes == TypeCategory.Ref2003Type || classesByQualifiedName[key].Classes == TypeCategory.RefCLIType)
            {
                string classn = Constants.GetNamespaceFromParentChildString(key);

                int ndx = -1;
                // Each further occurrence is searched for after the previous one. After an
                // insertion ndx is moved forward so that the search continues past the inserted
                // text instead of finding the same name again.
                while ((ndx = Constants.IndexOfVariant(line, classn, ndx + 1, false, true)) > -1)
                {
                    int start;
                    int bracket;
                    // When the name follows an access operator, the insertion point moves back to
                    // the start of the identifier before that operator. The keyword then precedes
                    // the whole qualified expression instead of landing between the operator and
                    // the name.
                    if (Constants.FollowsAccessOperator(line, ndx, out bracket))
                    {
                        string var = Constants.GetNamespaceAtEnd(line.Substring(0, bracket));

                        start = line.LastIndexOf(var, bracket);
                    }
                    else
                    {
                        start = ndx;
                    }

                    int end = ndx + classn.Length;
                    // A name that ends the line cannot be followed by '(' or '<', and no later
                    // occurrence can exist, so the scan for this class stops.
                    if (end == line.Length)
                    {
                        // This is not the name of the class, hence no fix is applicable
                        //
                        break;
                    }

                    char c = Constants.GetNextNonWhitespaceChar(line, end);
                    if (c == '(' || c == '<')
                    {
                        // For '<', the matching '>' must be followed by '(', as in 'Foo<int>(3)'.
                        // A comparison such as 'Foo < limit', or a '<' that is never closed, is
                        // passed over and the search moves to the next occurrence.
                        if (c == '<')
                        {
                            // We need to ensure this is not mistaking a less-than operator for a template parameter list
                            //
                            int closetemplate = line.IndexOf('<', end);
                            int closebracket = Constants.GetIndexCloseAngleBracket(line, closetemplate);

                            if (closebracket == -1 || closebracket + 1 == line.Length || Constants.GetNextNonWhitespaceChar(line, closebracket + 1) != '(')
                            {
                                // This was a less-than operator or not valid...
                                //
                                continue;
                            }
                        }

                        // Unless always is set, the keyword is added only when the expression does
                        // not begin the line's code: start must lie past the leading whitespace.
                        // An indented line that starts with 'Foo(' is therefore left unchanged.
                        if (always || start > line.Length - line.TrimStart().Length)
                        {
                            // In VB output the preceding word is compared with _g1739._g1782
                            // ignoring case, and a preceding 'As' in any case also prevents
                            // insertion. Otherwise 'New ' is inserted at start.
                            if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                            {
                                string id = Constants.GetNamespaceAtEnd(line.Substring(0, start));
                                if (id.ToUpper() != _g1739._g1782.ToUpper())
                                {
                                    if (id.ToUpper() != "AS")
                                    {
                                        line = line.Insert(start, "New ");
                                        ndx += _g1739._g1782.Length + 1;
                                    }
                                }
                            }
                            else
                            {
                                // Other languages compare the preceding word with _g1739._g1782
                                // exactly. If it differs, _g1739._g1782 and a space are inserted
                                // at start, so a line already carrying the keyword is not prefixed
                                // twice.
                                if (Constants.GetNamespaceAtEnd(line.Substring(0, start)) != _g1739._g1782)
                                {
                                    line = line.Insert(start, _g1739._g1782 + " ");
                                    ndx += _g1739._g1782.Length + 1;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts ReferencedFiles, leaving out _g1739._g1816 and, only when _g1739._g1816 is present,
    /// _g1739._g1815 as well. Five entries including both give 3; five entries with only
    /// _g1739._g1815 give 5. Results are cached, including 0 for unknown names.
    /// </summary>
    internal static int GetFieldCount(string typeName)
    {
        if (baseCountCache.ContainsKey(typeName))
        {
            return baseCountCache[typeName];
        }
        SourceFileInfo cls = FindClass(typeName);
        if (cls != null)
        {
            int ret;
            if (cls.ReferencedFiles.Contains(_g1739._g1816))
            {
                if (cls.ReferencedFiles.Contains(_g1739._g1815))
                {
                    ret = cls.ReferencedFiles.Count - 2;
                }
                else
                {
                    ret = cls.ReferencedFiles.Count - 1;
                }
            }
            else
            {
                ret = cls.ReferencedFiles.Count;
            }
            baseCountCache.Add(typeName, ret);
            return ret;
        }
        baseCountCache.Add(typeName, 0);
        return 0;
    }

    /// <summary>
    /// Names that DataTypeHelper recognises as a data type are cached as None before any table
    /// lookup. The Classic collection names and any 'java.util.' name return ClassicType without
    /// being cached, so they never depend on registration. Other names get their registered
    /// category, and unknown names are cached as None.
    /// </summary>
    internal static TypeCategory GetTypeCategory(string typeName)
    {
        if (typeKindCache.ContainsKey(typeName))
        {
            // CRITICAL OPTIMISATION
            //
            return typeKindCache[typeName];
        }

        if (DataTypeHelper.GetDataType(typeName) != DataType.None)
        {
            typeKindCache.Add(typeName, TypeCategory.None);
            return TypeCategory.None;
        }

        switch(typeName)
        {
        case "ClassicVector":
        case "ClassicMap":
        case "ClassicStack":
        case "ClassicQueue":
        case "ClassicSet":
        case "ClassicLinkedList":
        case "ClassicVectorIterator":
        case "ClassicMapIterator":
        case "ClassicStackIterator":
        case "ClassicQueueIterator":
        case "ClassicLinkedListIterator":
        case "ClassicSetIterator":
            return TypeCategory.ClassicType;
        default:
            if (typeName.StartsWith("java.util."))
            {
                return TypeCategory.ClassicType;
            }
            break;
        }

        SourceFileInfo cls = FindClass(typeName);
        if (cls != null)
        {
            TypeCategory ret = cls.Classes;
            typeKindCache.Add(typeName, ret);
            return ret;
        }
        typeKindCache.Add(typeName, TypeCategory.None);
        return TypeCategory.None;
    }

    /// <summary>
    /// Looks for a builtin ConversionJob with exactly one entry that is an initializer list. The
    /// first search covers the jobs of the current class, or of the global-members class when
    /// outside a class, whose SourcePath equals name. The second covers builtins.Get(name), where
    /// the grouping already implies the name. Invalid identifiers return false at once.
    /// </summary>
    internal static bool HasInitializerListOverload(string name, Dictionary<string, List<ConversionJob>> builtinsByClass, GroupedList<ConversionJob> builtins)
    {
        if (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(name))
        {
            string currentClass = NspaceObjects.SpceMember;
            if (currentClass.Length == 0)
            {
                currentClass = DorbevoConvertUtil.GlobalMembersClassName;
            }
            if (builtinsByClass.ContainsKey(currentClass))
            {
                List<ConversionJob> classBuiltins = builtinsByClass[currentClass];
                for (int ndx = 0; ndx < classBuiltins.Count; ndx++)
                {
                    if (classBuiltins[ndx].Entries != null && classBuiltins[ndx].Entries.Length == 1 && classBuiltins[ndx].Entries[0].IsInitializerList && classBuiltins[ndx].SourcePath == name)
                    {
                        return true;
                    }
                }
            }
            List<ConversionJob> builtins2 = builtins.Get(name);
            if (builtins2 != null)
            {
                foreach(ConversionJob builtin in builtins2)
                {
                    if (builtin.Entries != null && builtin.Entries.Length == 1 && builtin.Entries[0].IsInitializerList)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Does nothing unless the current class is registered, so it depends on RegisterType having
    /// run for the class header earlier in the same Types pass. Each converted operator appends a
    /// TransferOption named by Statements.ConvertOverloadedOp, and a repeated operator is appended
    /// again.
    /// </summary>
    internal static void AddOverloadedOperator(string line, StringList lines, int lineIndex)
    {
        if (classesByQualifiedName.ContainsKey(NspaceObjects.SpceMember))
        {
            OperatorMapping opname = Statements.NeedsOverloading(line);
            if (opname != OperatorMapping.OpNotConverted)
            {
                //
                // Add the operator to the current class and make note of whether
                // we are handling operator !, operator & or operator *
                //
                if (opname == OperatorMapping.OpLogicalNot)
                {
                    // The three special operators are recorded as class flags that
                    // GetOverloadedOperators reports back: IsEmbedded as hasLogicalNot, HasErrors
                    // as hasIndirection and IsTemplate as hasDereference.
                    classesByQualifiedName[NspaceObjects.SpceMember].IsEmbedded = true;
                }
                else
                if (opname == OperatorMapping.OpIndirection)
                {
                    classesByQualifiedName[NspaceObjects.SpceMember].HasErrors = true;
                }
                else
                if (opname == OperatorMapping.OpDereference)
                {
                    classesByQualifiedName[NspaceObjects.SpceMember].IsTemplate = true;
                }

                if (classesByQualifiedName[NspaceObjects.SpceMember].IncludeDirectives == null)
                {
                    classesByQualifiedName[NspaceObjects.SpceMember].IncludeDirectives = new List<TransferOption>();
                }
                string visib = Statements.ConvertOverloadedOp(opname);
                TransferOption newop = new TransferOption(opname, visib, false);
                classesByQualifiedName[NspaceObjects.SpceMember].IncludeDirectives.Add(newop);

                // OpLessThan sets IsSkipped, which HasLessThanOperator reads.
                if (opname == OperatorMapping.OpLessThan)
                {
                    classesByQualifiedName[NspaceObjects.SpceMember].IsSkipped = true;
                }
            }
        }
    }

    internal static bool HasLessThanOperator(string typeName)
    {
        SourceFileInfo cls = FindClass(typeName);
        return cls != null && cls.IsSkipped;
    }

    /// <summary>
    /// When the class is unknown or no operator was added, all three flags come back false and the
    /// result is null, so a flag only carries meaning alongside a non-null list. A non-null result
    /// is the class's own stored list.
    /// </summary>
    internal static List<TransferOption> GetOverloadedOperators(string typeName, out bool hasLogicalNot, out bool hasIndirection, out bool hasDereference)
    {
        SourceFileInfo cls = FindClass(typeName);
        if (cls != null && cls.IncludeDirectives != null)
        {
            hasLogicalNot = cls.IsEmbedded;
            hasIndirection = cls.HasErrors;
            hasDereference = cls.IsTemplate;
            return cls.IncludeDirectives;
        }

        hasLogicalNot = false;
        hasIndirection = false;
        hasDereference = false;
        return null;
    }

    /// <summary>
    /// Holds the value from the most recent class or struct header in the current or last walk. It
    /// is not restored when a nested class closes.
    /// </summary>
    internal static InheritanceAccess CurrentInheritanceAccess { get { return inheritanceKind; } }

    /// <summary>
    /// Walks the lines once for one pass. The Types pass registers types, indexers, operators, enum
    /// names and friend lists. The Members pass records methods, fields, enum members, 'this' and
    /// 'super' variables and global declarations. The BaseClassMembers pass hands each class and
    /// its primary base to SymbolTable.InheritBaseMembers. Bodies are skipped by brace counting,
    /// which only counts a '{' standing on a line of its own. An exception from any one line is
    /// swallowed so the rest of the file is still processed.
    /// </summary>
    internal static void AcquireCodeDetails(StringList lines, LookupCategory pass, bool startSkipping, List<ContextEntry> declarations, bool collectGlobals, NetStringDictionary defines, string fileName)
    {
        // In diagnostics mode, fname names a file beside the executable, one per pass. Each line
        // is passed with it to Utilities.RetainExpressions, and the file is deleted when the loop
        // ends.
        string fname = "";
        if (ConversionOptions.DiagnosticsMode)
        {
            fname = Application.ExecutablePath + " AcquireCodeDetailsPass (" + pass.ToString() + ").txt";
        }

        DorbevoConvertUtil.SetGlobalMembersClassName(fileName);
        // skipDepth counts the braces open inside a body being skipped. Starting in skipping mode
        // counts as one brace already open, so the first unmatched '}' ends skipping.
        bool skipping = startSkipping;
        int skipDepth = startSkipping ? 1 : 0;
        // These counters name unnamed types: the first of each kind gets the bare name, such as
        // AnonymousStruct, and later ones a number suffix, such as AnonymousStruct2 and
        // AnonymousStruct3. They are local, so numbering restarts on every call and each pass over
        // a file produces the same names.
        int anonymousStructs = 0, anonymousClasses = 0;
        int anonymousInterfaces = 0;
        int anonymousEnums = 0;
        string currentNamespace = "";
        // namespaceScopes and classScopes hold one brace counter per open namespace or class. A
        // scope ends when its counter returns to zero.
        Stack<IndexHolder> namespaceScopes = new Stack<IndexHolder>();
        bool inEnumBody = false, plainEnum = false;
        string enumName = "";
        bool inInterface = false;
        int interfaceDepth = 0;
        int lastLine = -1;
        NspaceObjects.NewComplete();
        NspaceObjects.FromIsCpp = true;
        Stack<IntHolder> classScopes = new Stack<IntHolder>();
        string closedClassName = "";
        // Template parameter names from a template specifier line wait here until the next class
        // or interface header takes them.
        StringList templateParams = null;
        // Reset on every call so that CurrentInheritanceAccess does not report a class from a
        // previous call.
        inheritanceKind = InheritanceAccess.NotApplicable;
        //
        // This stack stores the access control attribute for every nested class scope
        //
        Stack<string> accessStack = new Stack<string>();
        string currentAccess = "";

        // Collection iterator members are registered once per Types pass, before any line is read.
        if (pass == LookupCategory.Types)
        {
            DorbevoConvertUtil.RegisterCollectionIteratorMembers();
        }

        Globals.ClearUsings();

        string line = "";

        for (int lineIndex = 0; lineIndex < lines.Count; lineIndex++)
        {
            try
            {
                line = lines[lineIndex];
                lastLine = lineIndex;

                // 'ignore' must be the whole line; such lines are dropped before any trimming.
                if (line == "ignore")
                {
                    continue;
                }

                line = line.TrimEnd('\r');

                if (ConversionOptions.DiagnosticsMode)
                {
                    Utilities.RetainExpressions(fname, line);
                }

                //
                // Ignore empty lines
                //
                if (line.Trim().Length == 0)
                {
                    continue;
                }

                //
                // Ignore using statements
                //
                if (line.TrimStart().StartsWith("using "))
                {
                    continue;
                }

                //
                // Ignore comments
                //
                if (line.TrimStart().StartsWith("//"))
                {
                    continue;
                }

                //
                // Handle preprocessor directives...
                //
                TypedefTable.ApplyTypeReplacements(ref line, defines);
                // Typedef and define replacements are applied before the '#' test, so every later
                // step sees the line with them already applied.
                if (line.TrimStart().StartsWith("#"))
                {
                    continue;
                }

                //
                // Handle access control specifiers...
                //
                string accessSpecifier;
                // ExtractComment edits the line before the using-line, forward-declaration and
                // friend tests look at it.
                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref line, out accessSpecifier);
                if (CppLineConversions.IsUsingLine(line))
                {
                    continue;
                }

                //
                // Skip forward declarations...
                //
                if (line.TrimStart().StartsWith(_g1739._g1806 + " ") && line.IndexOf('(') == -1 && line.EndsWith(";"))
                {
                    continue;
                }

                //
                // Handle friend declarations...
                //
                if (line.EndsWith(";"))
                {
                    // A friend line qualifies when it starts with 'friend class', or when it
                    // starts with 'friend ' and has exactly one space after trimming, such as
                    // 'friend Helper;'. 'friend void f(int x);' has more spaces and falls through
                    // to normal classification. Only the Types pass records the association, but
                    // every pass drops the line.
                    if (line.TrimStart().StartsWith("friend class") || (line.TrimStart().StartsWith("friend ") && Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(line.Trim(), ' ', false) == 1))
                    {
                        if (pass == LookupCategory.Types)
                        {
                            AddNamespaceAssociation(line);
                        }
                        continue;
                    }
                }

                // A template specifier line leaves its parameter names pending for the next class
                // or interface header and is otherwise dropped.
                if (LineAnalysis.IsTemplateOrGenericSpecifier(line))
                {
                    templateParams = LineAnalysis.GetTemplateParameterNames(line);
                    continue;
                }

                // Type forward declarations are registered only in the Types pass and never reach
                // the brace or header logic.
                if (LineAnalysis.IsTypeForwardDeclaration(line))
                {
                    if (pass == LookupCategory.Types)
                    {
                        DorbevoConvertUtil.RegisterForwardDeclaredType(line);
                    }
                    continue;
                }

                string trimmed = line.Trim();
                string attributes = "";
                // Attribute text in square brackets is cut off and kept in attributes for
                // GetLineType and ProcessMethodHeader. A line that held only an attribute is
                // dropped.
                if (trimmed.StartsWith("["))
                {
                    bool dummyfirstelement;
                    BlockHelper.ConvertAttribute(ref line, out attributes, out dummyfirstelement);
                    trimmed = line.Trim();
                    if (trimmed.Length == 0)
                    {
                        continue;
                    }
                }

                // A line that is exactly '{' opens one level in every tracked scope at once: the
                // innermost class, the skipped body, the interface and the innermost namespace.
                // Braces that share a line with other text are not counted here.
                if (trimmed == "{")
                {
                    if (classScopes.Count > 0)
                    {
                        classScopes.Peek().Value++;
                    }
                    if (skipping)
                    {
                        skipDepth++;
                    }
                    if (inInterface)
                    {
                        interfaceDepth++;
                    }
                    if (namespaceScopes.Count > 0)
                    {
                        namespaceScopes.Peek().Index++;
                    }
                    continue;
                }

                // Any closing-brace line first ends an open enum body, so enum members are taken
                // to end at the first such line.
                if (LineBlockUtilities.StartsWithClosingBrace(trimmed))
                {
                    if (inEnumBody)
                    {
                        inEnumBody = false;
                        plainEnum = false;
                        enumName = "";
                    }
                    if (classScopes.Count > 0)
                    {
                        classScopes.Peek().Value--;
                        // A class counter back at zero means this brace closes that class's body,
                        // so its name level and access entry are popped.
                        if (classScopes.Peek().Value == 0)
                        {
                            //
                            // If this line is only the closing brace for a class, with no declaration involved,
                            // then 'forget' it
                            //
                            if (line.TrimEnd().EndsWith("};"))
                            {
                                closedClassName = "";
                            }
                            else
                            {
                                // A class closed with text after the brace other than '};' keeps
                                // its name, so GetLineType and ConvertFieldDeclaration can attach
                                // the next file-level declaration to it. Any other classified line
                                // kind clears it.
                                closedClassName = NspaceObjects.Current();
                            }
                            classScopes.Pop();
                            NspaceObjects.Old();

                            // Leaving a class discards its access level and restores the enclosing
                            // class's, or none at top level.
                            if (accessStack.Count > 0)
                            {
                                accessStack.Pop();
                                if (accessStack.Count > 0)
                                {
                                    currentAccess = accessStack.Peek();
                                }
                                else
                                {
                                    currentAccess = "";
                                }
                            }
                        }
                    }
                    // Body skipping ends at the brace that balances the first counted '{'.
                    if (skipping)
                    {
                        skipDepth--;
                        if (skipDepth == 0)
                        {
                            skipping = false;
                        }
                    }
                    if (inInterface)
                    {
                        interfaceDepth--;
                        if (interfaceDepth == 0)
                        {
                            inInterface = false;
                            NspaceObjects.Old();
                        }
                    }
                    // Namespace counters are only adjusted while NspaceObjects reports an open
                    // namespace type. When the innermost namespace closes, currentNamespace
                    // reverts to NspaceObjects.TopLevelClass().
                    if (NspaceObjects.NTypes > 0)
                    {
                        namespaceScopes.Peek().Index--;
                        if (namespaceScopes.Peek().Index == 0)
                        {
                            namespaceScopes.Pop();
                            NspaceObjects.OldType();
                            currentNamespace = NspaceObjects.TopLevelClass();
                        }
                    }
                    continue;
                }

                //
                // Handle the members of an enumeration body
                //
                if (inEnumBody && pass == LookupCategory.Members)
                {
                    // In the Members pass every enum body line goes to RegisterEnumMembers; in the
                    // other passes it falls through to classification.
                    DorbevoConvertUtil.RegisterEnumMembers(ref line, enumName, plainEnum);
                    continue;
                }

                string accessName;
                // An access specifier replaces the entry at the top of the stack rather than
                // nesting, so each class scope keeps a single entry however many specifiers it
                // contains.
                if (DorbevoConvertUtil.IsAccessSpecifierLine(line, out accessName))
                {
                    currentAccess = accessName;
                    if (accessStack.Count > 0)
                    {
                        accessStack.Pop();
                    }
                    accessStack.Push(currentAccess);
                    continue;
                }

                // friend_operator is true when a block follows this line, and such a line is never
                // treated as a function pointer declaration.
                bool friend_operator = LineBlockUtilities.IsFollowedByBlock(line, lines, lineIndex);
                bool iseventdecl;
                if (friend_operator)
                {
                    iseventdecl = false;
                }
                else
                {
                    iseventdecl = LineAnalysis.IsFunctionPointerDeclaration(line);
                }

                // While a body is being skipped, only function pointer declarations go on to
                // classification. In the Members pass the other lines are scanned for throw
                // statements only.
                if (skipping && !iseventdecl)
                {
                    if (pass == LookupCategory.Members)
                    {
                        MarkThrownClass(line);
                    }
                    continue;
                }

                string className = NspaceObjects.Current();
                LineCategory lineKind;
                if (iseventdecl)
                {
                    lineKind = LineCategory.FunctionPointer;
                }
                else
                {
                    lineKind = LineAnalysis.GetLineType(line, friend_operator, className, lines, lineIndex, inInterface, closedClassName.Length > 0, attributes);
                }

                // closedClassName survives only until the next classified line that is not a
                // FileLevelDeclaration.
                if (lineKind != LineCategory.FileLevelDeclaration)
                {
                    closedClassName = "";
                }

                // An unrecognised line that opens a block starts skipping it. Unlike MethodHeader,
                // skipDepth is not reset here.
                if (lineKind == LineCategory.Other)
                {
                    if (!skipping && LineBlockUtilities.IsFollowedByBlock(line, lines, lineIndex))
                    {
                        skipping = true;
                    }
                    continue;
                }

                bool skipMember = false;
                // Members pass only: member-like lines first go through ProcessMethodHeader and
                // ConvertMethodHeader, unless the line contains _g1739._g1811 followed by a space
                // and _g1739._g1796.
                if (pass == LookupCategory.Members)
                {
                    switch (lineKind)
                    {
                    case LineCategory.APIDeclaration:
                    case LineCategory.Property2003:
                    case LineCategory.ConvertibleIndexer2005:
                    case LineCategory.NonConvertibleIndexer2005:
                    case LineCategory.AbstractMethodHeader:
                    case LineCategory.MethodHeader:
                    case LineCategory.MethodHeaderDeclaration:
                    case LineCategory.CPlusCLIMethod:
                    case LineCategory.Property2005:
                        if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1811 + " " + _g1739._g1796, 0, false, true) <= -1)
                        {
                            switch (lineKind)
                            {
                            case LineCategory.Property2003:
                            case LineCategory.ConvertibleIndexer2005:
                            case LineCategory.NonConvertibleIndexer2005:
                            case LineCategory.MethodHeader:
                            case LineCategory.Property2005:
                                // Qualified out-of-class definitions of these kinds are flagged
                                // using the current class nesting depth. The switch below then
                                // uses skipMember to leave them out of member records.
                                skipMember = LineAnalysis.IsQualifiedMemberDefinition(line, classScopes != null ? classScopes.Count : 0);
                                break;
                            }
                            if (!skipMember)
                            {
                                string leadingText = "";
                                string trailingText = "";
                                // Any exception here is swallowed locally, so the line still
                                // reaches the main switch with whatever edits were already made.
                                try
                                {
                                    // The _g1739._g1795 and _g1739._g1786 tokens are removed from
                                    // line itself, so the switch below also sees the line without
                                    // them.
                                    Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1795, "", false, false, true);
                                    Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1786, "", false, false, true);
                                    CppLineConversions.MergeOldStyleParameterDeclarations(ref line, ref lineKind, lines, lineIndex);

                                    bool skipLine;
                                    bool stopProcessing;
                                    string memberText;
                                    bool memberFlag1;
                                    bool memberFlag2;
                                    bool memberFlag3;
                                    bool memberFlag4;
                                    bool memberFlag5;
                                    bool memberFlag6;
                                    bool memberFlag7;

                                    // ProcessMethodHeader can rewrite line, lineKind and lineIndex
                                    // and change skipping. skipLine drops the line, and
                                    // stopProcessing ends the whole walk.
                                    DorbevoConvertUtil.ProcessMethodHeader(ref line, ref lineKind, false, lines, ref lineIndex, null, ref lastLine, friend_operator, className, inInterface, closedClassName, attributes, null, classScopes.Count, ref skipping,
                                        iseventdecl, defines, currentAccess, currentNamespace, ref leadingText, ref trailingText, out skipLine, out stopProcessing, out memberText, out memberFlag1, out memberFlag2, out memberFlag3, out memberFlag4, out memberFlag5, out memberFlag6, null, null, out memberFlag7, null);

                                    if (skipLine)
                                    {
                                        continue;
                                    }
                                    else if (stopProcessing)
                                    {
                                        break;
                                    }

                                    StringList calls = new StringList();
                                    bool containsKeyword = Constants.IndexOfVariant(line, _g1739._g1797, 0) > -1;
                                    // ConvertMethodHeader works on a copy, so its edits to
                                    // methodLine never reach line. lineIndex is passed by
                                    // reference and can move.
                                    string methodLine = line;
                                    bool methodFlag1, methodFlag2, methodFlag3;
                                    DeclarationConverter.ConvertMethodHeader(ref methodLine, lines, ref lineIndex, ref lastLine, null, memberText, memberFlag1, out methodFlag1, calls, className, null, memberFlag2, containsKeyword, "", out methodFlag2, out methodFlag3, memberFlag4, null, true, lineKind, currentAccess);
                                }
                                catch
                                {
                                }
                            }
                        }
                        break;
                    }
                }

                switch (lineKind)
                {
                case LineCategory.AbstractMethodHeader:
                    // Abstract method headers are stored in ClassDefinitions in the Members pass
                    // and have no effect in the other passes.
                    if (pass == LookupCategory.Members)
                    {
                        AddMemberVariable(line);
                    }
                    break;
                case LineCategory.Property2003:
                case LineCategory.ConvertibleIndexer2005:
                case LineCategory.NonConvertibleIndexer2005:
                case LineCategory.Property2005:
                    // Inside an interface, properties and indexers have no body to skip, so
                    // skipping is cleared.
                    if (inInterface)
                    {
                        skipping = false;
                    }
                    else
                    {
                        if (lineKind == LineCategory.Property2005 || lineKind == LineCategory.ConvertibleIndexer2005)
                        {
                            int foundLine;
                            // Property2005 and ConvertibleIndexer2005 search the following lines
                            // for _g1739._g1740. When it is found, the body is not skipped and the
                            // class gets IsParsed. When it is absent, the body is skipped and the
                            // class gets IsHeaderFile, which rules out a pure interface.
                            if (LineBlockUtilities.FindLineInBlock(lines, _g1739._g1740, lineIndex + 1, false, false, out foundLine, "", false))
                            {
                                skipping = false;
                                if (pass == LookupCategory.Members && !skipMember)
                                {
                                    MarkCurrentClassWithAbstractMember();
                                }
                            }
                            else
                            {
                                skipping = true;
                                if (pass == LookupCategory.Members && !skipMember)
                                {
                                    MarkCurrentClassWithBodyMember();
                                }
                            }
                        }
                        else
                        {
                            // Property2003 and NonConvertibleIndexer2005 always skip their body
                            // and mark the class as having a bodied member.
                            skipping = true;
                            if (pass == LookupCategory.Members && !skipMember)
                            {
                                MarkCurrentClassWithBodyMember();
                            }
                        }
                    }

                    // Indexers are recorded only in the Types pass and only inside a class, under
                    // NspaceObjects.Current().
                    if (pass == LookupCategory.Types)
                    {
                        bool isIndexer = lineKind == LineCategory.ConvertibleIndexer2005 || lineKind == LineCategory.NonConvertibleIndexer2005;
                        if (isIndexer && className.Length > 0)
                        {
                            AddIndexerFromDeclaration(line, className);
                        }
                    }
                    break;
                case LineCategory.MethodHeader:
                    // Outside an interface a method header always skips its body; inside one it
                    // does so only when _g1739._g1797 appears on the line.
                    if (!inInterface)
                    {
                        skipping = true;
                    }
                    else
                    {
                        if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1797, 0, false, true) > -1)
                        {
                            skipping = true;
                        }
                    }

                    // Resetting skipDepth makes the body's own '{' the first skipped level,
                    // dropping any count left over from earlier.
                    skipDepth = 0;
                    if (pass == LookupCategory.Types)
                    {
                        // Only the literal 'operator []', with one space, is matched. It goes to
                        // the indexer table instead of the operator list.
                        int opbrackpos = line.IndexOf("operator []");
                        if (opbrackpos > -1)
                        {
                            AddIndexerFromOperator(line, className, opbrackpos);
                        }
                        else
                        {
                            // Other operator overloads are methods whose name starts with
                            // _g1739._g1785, ignoring case, on lines that lack _g1739._g1797.
                            if (!skipMember && Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1797, 0, false, true) == -1)
                            {
                                string opname = LineAnalysis.GetMethodName(line);
                                if (Constants.StringStartsWithIgnoringCase(opname, _g1739._g1785, false, true))
                                {
                                    AddOverloadedOperator(line, lines, lineIndex);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (pass == LookupCategory.Members && !skipMember)
                        {
                            string methodName = LineAnalysis.GetMethodName(line);
                            // Methods named _g1739._g1780 are not recorded.
                            if (methodName != _g1739._g1780)
                            {
                                string removedText;
                                // Generic arguments are removed from the line before the
                                // qualification test and before AddMethod stores it.
                                LineBlockUtilities.RemoveGenericArguments(ref line, out removedText);

                                //
                                // Skip member definitions qualified with the scope resolution operator, i.e.
                                //
                                // class1::memberfunction(param1, param2...
                                //
                                bool isQualified = false;
                                int bracketPos = line.IndexOf('(');
                                if (bracketPos > -1)
                                {
                                    // Only the name just before the first '(' is tested, so
                                    // 'Shape::Area(' counts as qualified and is skipped.
                                    if (Constants.GetNamespaceAtEnd(line.Substring(0, bracketPos)).Contains("::"))
                                    {
                                        isQualified = true;
                                    }
                                }

                                if (!isQualified)
                                {
                                    bool addDeclaration;
                                    // Global functions, found outside any class or interface while
                                    // collectGlobals is set, are also listed in declarations with
                                    // the current namespace. AddMethod runs for every unqualified
                                    // method either way.
                                    if (collectGlobals && classScopes.Count == 0 && !inInterface)
                                    {
                                        addDeclaration = true;
                                    }
                                    else
                                    {
                                        addDeclaration = false;
                                    }
                                    if (addDeclaration)
                                    {
                                        if (methodName.Length > 0)
                                        {
                                            declarations.Add(new ContextEntry(methodName, currentNamespace));
                                        }
                                    }
                                    AddMethod(methodName, line);
                                }
                            }
                        }
                    }
                    break;
                case LineCategory.MethodHeaderDeclaration:
                    if (pass == LookupCategory.Types)
                    {
                        // A prototype registers operator overloads in the Types pass using the
                        // same test as MethodHeader. In the Members pass every prototype,
                        // qualified or not, is stored through AddMethod, and skipping is left
                        // unchanged.
                        if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1797, 0, false, true) == -1)
                        {
                            string declOpName = LineAnalysis.GetMethodName(line);
                            if (Constants.StringStartsWithIgnoringCase(declOpName, _g1739._g1785, false, true))
                            {
                                AddOverloadedOperator(line, lines, lineIndex);
                            }
                        }
                    }
                    else
                    {
                        if (pass == LookupCategory.Members)
                        {
                            AddMethod(LineAnalysis.GetMethodName(line), line);
                        }
                    }
                    break;
                //
                // All header types are handled here...
                //
                case LineCategory.ClassHeader:
                case LineCategory.StructureHeader:
                case LineCategory.UnionHeader:
                    // Classes start with _g1739._g1787 access, and structs and unions with
                    // _g1739._g1790. The pushed entry is popped when the class's braces close.
                    if (lineKind == LineCategory.ClassHeader)
                    {
                        currentAccess = _g1739._g1787;
                    }
                    else
                    {
                        currentAccess = _g1739._g1790;
                    }
                    accessStack.Push(currentAccess);

                    bool headerFlag1 = false, headerFlag2 = false;
                    string classKeyword, typeName;
                    bool kindFlag1, kindFlag2;
                    LineAnalysis.AnalyzeTypeHeader(ref line, lines, lineIndex, lineKind, defines, ref headerFlag1, ref headerFlag2, out classKeyword, out typeName, out kindFlag1, out kindFlag2);

                    bool isStruct;
                    // A header counts as a struct if it contains _g1739._g1809, a space and the
                    // class keyword found by AnalyzeTypeHeader, or if it is a union. This decides
                    // both the anonymous name prefix and the category from GetTypeKind.
                    if (Constants.IndexOfVariant(line, _g1739._g1809 + " " + classKeyword, 0) > -1 || lineKind == LineCategory.UnionHeader)
                    {
                        isStruct = true;
                        if (typeName.Length == 0)
                        {
                            typeName = "AnonymousStruct";
                            anonymousStructs++;
                            if (anonymousStructs > 1)
                            {
                                typeName += anonymousStructs.ToString();
                            }
                        }
                    }
                    else
                    {
                        isStruct = false;
                        if (typeName.Length == 0)
                        {
                            typeName = "AnonymousClass";
                            anonymousClasses++;
                            if (anonymousClasses > 1)
                            {
                                typeName += anonymousClasses.ToString();
                            }
                        }
                    }

                    // A new class scope and name level open here and take any pending template
                    // parameters; the closing-brace logic above closes both.
                    classScopes.Push(new IntHolder());
                    NspaceObjects.New(typeName, templateParams);
                    templateParams = null;

                    string baseClass = "";
                    StringList baseClasses = new StringList();
                    string templateArgs = "";
                    if (lineKind == LineCategory.ClassHeader || lineKind == LineCategory.StructureHeader)
                    {
                        // Base types come from the header, and the first one is the primary base.
                        // Friend lists are extended only in the Types pass and not for private
                        // inheritance.
                        DorbevoConvertUtil.ExtractBaseTypes(ref line, lineKind == LineCategory.StructureHeader, baseClasses, out inheritanceKind);
                        if (baseClasses.Count > 0)
                        {
                            baseClass = baseClasses[0];

                            //
                            // Only add the association if this class is NOT privately inherited from another
                            //
                            if (pass == LookupCategory.Types && inheritanceKind != InheritanceAccess.PrivateInheritance)
                            {
                                AddFriendAssociation(typeName, baseClass);
                            }

                            // A primary base ending in '>' is split at its matching '<', so
                            // 'Base<int, T>' gives baseClass 'Base' and templateArgs '<int, T>'.
                            // baseClasses keeps the unsplit text.
                            if (baseClass.EndsWith(">", StringComparison.Ordinal))
                            {
                                int index = Constants.GetPositionOpenSymbol(baseClass, baseClass.Length - 1, BracketType.Angle);
                                if (index > -1)
                                {
                                    templateArgs = baseClass.Substring(index);
                                    baseClass = baseClass.Substring(0, index);
                                }
                            }
                        }
                        else
                        {
                            baseClass = "";
                        }
                        // CurrentUses is set to the primary base, or to empty for a header without
                        // bases, for classes and structs only; a union leaves it unchanged.
                        NspaceObjects.CurrentUses = baseClass;
                    }

                    if (pass == LookupCategory.Types)
                    {
                        // Unions are registered without bases or template arguments. Every header
                        // in the Types pass, anonymous ones included, also goes to
                        // Globals.AddType.
                        TypeCategory classKind = LineAnalysis.GetTypeKind(kindFlag1, kindFlag2, isStruct, false, false);

                        if (lineKind == LineCategory.ClassHeader || lineKind == LineCategory.StructureHeader)
                        {
                            RegisterType(typeName, NspaceObjects.SpceMember, baseClass, classKind, baseClasses, templateArgs);
                        }
                        else
                        {
                            RegisterType(typeName, NspaceObjects.SpceMember, "", classKind, null, "");
                        }

                        Globals.AddType(NspaceObjects.WholeTypeNames, typeName);
                    }
                    else if (pass == LookupCategory.Members)
                    {
                        // In the Members pass, 'this' is declared with the class's own type and
                        // 'super' with the primary base, both carrying the category from
                        // GetTypeKind; unions get neither.
                        if (lineKind != LineCategory.UnionHeader)
                        {
                            TypeCategory memberKind = LineAnalysis.GetTypeKind(kindFlag1, kindFlag2, isStruct, false, false);

                            SymbolTable.RegisterVariable("this", false, true, false, false, typeName, NspaceObjects.ExistUses, typeName, false, 0, false, true, false, memberKind, false, 0, false, false, false, false, "", "", false,
                                -1, false, false);
                            if (baseClass.Length > 0)
                            {
                                SymbolTable.RegisterVariable("super", false, true, false, false, typeName, NspaceObjects.ExistUses, baseClass, false, 0, false, true, false, memberKind, false, 0, false, false, false, false,
                                    "", "", false, -1, false, false);
                            }
                        }
                    }
                    else if (pass == LookupCategory.BaseClassMembers)
                    {
                        if (lineKind == LineCategory.ClassHeader || lineKind == LineCategory.StructureHeader)
                        {
                            if (baseClass.Length > 0)
                            {
                                string baseName = Constants.GetNamespaceFromParentChildString(baseClass);
                                try
                                {
                                    // In the BaseClassMembers pass, a class whose base reduces to
                                    // its own name is not copied into itself. Errors from the copy
                                    // are swallowed so the walk continues.
                                    if (typeName != baseName)
                                    {
                                        SymbolTable.InheritBaseMembers(typeName, baseClass, baseName, templateArgs);
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    break;
                case LineCategory.InterfaceHeader:
                    // The interface's braces are counted by interfaceDepth. When it returns to
                    // zero, inInterface ends and NspaceObjects.Old closes the name level pushed
                    // here.
                    inInterface = true;
                    TypedefTable.ConvertTypedefTypeHeader(ref line, lines, lineIndex, _g1739._g1776, defines);
                    string interfaceName = LineAnalysis.GetInterfaceName(line);
                    if (interfaceName.Length == 0)
                    {
                        interfaceName = "AnonymousInterface";
                        anonymousInterfaces++;
                        if (anonymousInterfaces > 1)
                        {
                            interfaceName += anonymousInterfaces.ToString();
                        }
                    }
                    else
                    {
                        // Only named interfaces go to Globals.AddType, but every interface, named
                        // or anonymous, is registered as ManagedInterface in the Types pass.
                        if (pass == LookupCategory.Types)
                        {
                            Globals.AddType(NspaceObjects.WholeTypeNames, interfaceName);
                        }
                    }
                    NspaceObjects.New(interfaceName, templateParams);
                    templateParams = null;

                    if (pass == LookupCategory.Types)
                    {
                        RegisterType(interfaceName, NspaceObjects.SpceMember, "", TypeCategory.ManagedInterface, null, "");
                    }

                    // Interfaces start with _g1739._g1790 access, the same as structs.
                    currentAccess = _g1739._g1790;
                    accessStack.Push(currentAccess);
                    break;
                case LineCategory.EnumHeader:
                    // inEnumBody stays set until the next closing-brace line. Enum headers push no
                    // class scope and no name level.
                    inEnumBody = true;
                    TypedefTable.ConvertTypedefTypeHeader(ref line, lines, lineIndex, _g1739._g1757, defines);
                    enumName = LineAnalysis.GetEnumName(line);
                    if (enumName.Length == 0)
                    {
                        enumName = "AnonymousEnum";
                        anonymousEnums++;
                        if (anonymousEnums > 1)
                        {
                            enumName += anonymousEnums.ToString();
                        }
                    }

                    if (pass == LookupCategory.Types)
                    {
                        AddEnumName(enumName);
                        Globals.AddType(NspaceObjects.WholeTypeNames, enumName);
                        // The enum is registered under the current scope name joined with '.', so
                        // scope 'Outer' and enum 'Color' give 'Outer.Color', or just 'Color' at
                        // top level. enumNames receives the simple name.
                        string curns = NspaceObjects.SpceMember;
                        string qual;
                        if (curns.Length > 0)
                        {
                            qual = curns + "." + enumName;
                        }
                        else
                        {
                            qual = enumName;
                        }
                        RegisterType(enumName, qual, "", TypeCategory.EnumClass, null, "");
                    }

                    // plainEnum is set when the header contains neither _g1739._g1757 followed by
                    // _g1739._g1748 nor _g1739._g1757 followed by _g1739._g1798.
                    // RegisterEnumMembers receives it for each body line.
                    if (Constants.IndexOfVariant(line, _g1739._g1757 + " " + _g1739._g1748, 0) == -1 &&
                        Constants.IndexOfVariant(line, _g1739._g1757 + " " + _g1739._g1798, 0) == -1)
                    {
                        plainEnum = true;
                    }
                    break;
                case LineCategory.EventDeclaration:
                    // An event declaration that is followed by a block has that block skipped.
                    if (friend_operator)
                    {
                        skipping = true;
                    }
                    break;
                case LineCategory.NamespaceStatement:
                    // Each namespace statement opens a counter that its '{' raises and its '}'
                    // lowers.
                    currentNamespace = LineAnalysis.GetNamespaceName(line);
                    NspaceObjects.NewType(currentNamespace);
                    namespaceScopes.Push(new IndexHolder());
                    break;
                case LineCategory.FileLevelDeclaration:
                    // Members pass only, and not for lines containing _g1739._g1761. A declaration
                    // goes into declarations when it is global (collectGlobals set, no class, no
                    // interface) or when ConvertFieldDeclaration reports a namespace for it. A
                    // reported namespace takes precedence over currentNamespace.
                    if (pass == LookupCategory.Members && Constants.IndexOfVariant(line, _g1739._g1761, 0) <= -1)
                    {
                        bool addFileDeclaration;
                        if (collectGlobals && classScopes.Count == 0 && !inInterface)
                        {
                            addFileDeclaration = true;
                        }
                        else
                        {
                            addFileDeclaration = false;
                        }
                        string declName, declNamespace;
                        DeclarationConverter.ConvertFieldDeclaration(ref line, lines, lineIndex, ref lastLine,
                            className, closedClassName, out declName, currentAccess, true, false, out declNamespace);
                        // This declaration uses up closedClassName, so a further declaration does
                        // not attach to the same class.
                        closedClassName = "";

                        if (!addFileDeclaration && declNamespace.Length > 0)
                        {
                            addFileDeclaration = true;
                        }

                        if (addFileDeclaration && declName.Length > 0)
                        {
                            if (declNamespace.Length > 0)
                            {
                                declarations.Add(new ContextEntry(declName, declNamespace));
                            }
                            else
                            {
                                declarations.Add(new ContextEntry(declName, currentNamespace));
                            }
                        }
                    }
                    break;
                case LineCategory.DelegateDeclaration:
                    break;
                }
            }
            catch
            {
            }
        }



        // The diagnostics file is removed once the loop ends, whether it ran to the last line or
        // broke off through stopProcessing.
        if (ConversionOptions.DiagnosticsMode)
        {
            File.Delete(fname);
        }

        NspaceObjects.FromIsCpp = false;
    }

    /// <summary>
    /// Names stored by AddMarkedName and queried by _g356; each name appears at most once.
    /// </summary>
    private static StringList markedNames = new StringList();

    // Names of all enumerated types
    //
    private static StringList enumNames = new StringList();

    // This dictionary maps names to associations (i.e. friend classes)...
    //
    private static Dictionary<string, StringList> namespaceAssociations = new Dictionary<string, StringList>();

    /// <summary>
    /// Indexers per class, keyed by the class name in force when AddIndexer ran. HasIndexers and
    /// GetIndexers reduce their argument to that form before looking it up.
    /// </summary>
    private static Dictionary<string, List<CMethodEmbeddedInFileExists>> indexers = new Dictionary<string, List<CMethodEmbeddedInFileExists>>();

    //
    // This dictionary maps qualified names to class entries...
    //
    private static Dictionary<string, SourceFileInfo> classesByQualifiedName = new Dictionary<string, SourceFileInfo>();

    //
    // This dictionary maps unqualified names to the qualified names sharing that unqualified name...
    //
    private static Dictionary<string, StringList> qualifiedNamesByName = new Dictionary<string, StringList>();

    /// <summary>
    /// Holds only true results of IsKnownType.
    /// </summary>
    private static Dictionary<string, bool> typeNameCache = new Dictionary<string, bool>();

    /// <summary>
    /// Holds only successful FindClass results.
    /// </summary>
    private static Dictionary<string, SourceFileInfo> classLookupCache = new Dictionary<string, SourceFileInfo>();

    /// <summary>
    /// This cache and the four below store negative answers too (false, 0 or None), each keyed by
    /// the exact argument string.
    /// </summary>
    private static Dictionary<string, bool> valueTypeCache = new Dictionary<string, bool>();

    private static Dictionary<string, bool> hasMethodsCache = new Dictionary<string, bool>();

    private static Dictionary<string, bool> pureInterfaceCache = new Dictionary<string, bool>();

    private static Dictionary<string, int> baseCountCache = new Dictionary<string, int>();

    /// <summary>
    /// GetTypeCategory's cache. The Classic collection names and 'java.util.' names never enter it.
    /// </summary>
    private static Dictionary<string, TypeCategory> typeKindCache = new Dictionary<string, TypeCategory>();

    //
    // Set to whether the current type is a class with private inheritance, in which
    // case it is not added to the association dictionary
    //
    private static InheritanceAccess inheritanceKind = InheritanceAccess.NotApplicable;
}
