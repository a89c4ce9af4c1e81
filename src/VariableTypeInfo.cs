/*
 * Classifies one declared C++ type for the C++ to Java conversion and rewrites the uses of an
 * expression of that type in a source line. The constructor resolves the type name through
 * SymbolTable, fetches member replacements and turns their operator entries into
 * OperatorOverloads, derives the array rank, sets value-kind flags from DataTypeHelper and library
 * flags from the resolved name, then records indexers and builds nested VariableTypeInfo objects
 * for collection and indexer element types. ConvertUsage applies these flags to a span [start,
 * end) of a line, stepping through chained .get( and .getItem( calls into the element types, with
 * PrepareDeclaration and ConvertStringAccess as helpers. A static flag shared by all instances
 * stops element type resolution from recursing into the same type.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CPlusPlusToJavaConverter;
using JavaConverter;
using cpptojavaport;
using Helpers;
using LangTrans;

class VariableTypeInfo
{
    /// <summary>
    /// Replacement entries found for this type's lookup name; may be null, which CollectOperators
    /// and ConvertUsage both check before use.
    /// </summary>
    internal List<DorbevoMemberReplacement> TypeMemberReplacements;
    internal bool IsArrayType; // is array
    internal int ArrayRank;
    internal bool HasArraySuffix; // is jarray
    internal bool IsMultiDimensionalArray; // is multi-dimensional jarray
    /// <summary>
    /// When set, ConvertUsage builds a fresh VariableTypeInfo whose template arguments come from
    /// the expression context instead of TemplateArguments.
    /// </summary>
    internal bool UsesQualifierTemplateArguments = false;
    internal bool HasLogicalNotOperator;
    internal bool HasIndirectionOperator = false; // contains indirection
    internal bool HasDereferenceOperator = false; // contains dereference
    internal string TypeName = ""; // type name
    internal string TemplateArguments = ""; // template
    /// <summary>
    /// Set only when the array shape comes from a declared suffix; it stays empty for isArray types
    /// and non-arrays, which the string test in the constructor relies on.
    /// </summary>
    internal string ArraySuffix = "";
    /// <summary>
    /// -1 means the type is not a template parameter; otherwise ConvertUsage uses this index to
    /// look up the actual argument from the context expression.
    /// </summary>
    internal int TemplateParameterIndex = -1;
    /// <summary>
    /// Filled first by CollectOperators from member replacements, then by the overloads ParseTree
    /// reports; ConvertUsage searches it for indirection and dereference entries and hands it to
    /// UpdateOverLoadedCalls.
    /// </summary>
    internal List<TransferOption> OperatorOverloads = new List<TransferOption>();
    internal bool IsClassicVector; // is ClassicVector
    internal bool MapsToStdVector;
    internal bool IsClassicLinkedList; // is ClassicLinkedList
    internal bool IsClassicQueue; // is ClassicQueue
    internal bool IsClassicStack; // is ClassicStack
    internal bool IsClassicMap; // is ClassicMap
    internal bool MapsToStdMap;
    internal bool IsClassicSet; // is ClassicSet
    internal bool MapsToStdSet;
    internal bool IsClassicIterator; // is iterator type
    internal bool IsTypeParameter;
    internal bool IsClassicMapIterator; // is ClassicMapIterator
    internal bool MapsToStdMapIterator;
    internal bool IsRuntimeException;
    internal bool IsObjectType;
    internal bool IsJavaArrayList; // java.util.ArrayList
    internal bool IsJavaHashMap; // java.util.HashMap
    internal bool IsJavaMapEntry; // java.util.Map.Entry
    internal bool IsJavaTreeMap; // java.util.TreeMap
    internal bool IsJavaCollection; // java.util.Collection
    internal bool IsJavaIterator; // java.util.Iterator
    internal bool IsJavaStack; // java.util.Stack
    internal bool IsJavaTreeSet; // java.util.TreeSet
    internal bool IsJavaLinkedList; // java.util.LinkedList
    internal bool IsJavaHashSet; // java.util.HashSet
    internal bool IsStringBuilder; // StringBuilder
    internal bool IsThread; // Thread jvm
    internal bool IsJavaRandom; // Random jvm
    internal bool IsIteratorOrTypeParameter;
    internal bool IsByteType; // Byte or SByte
    internal bool IsIntegerType; // is integer value type
    /// <summary>
    /// Set from Statements.IsUnsignedType on the raw type name, together with UnsignedTypeKind;
    /// used to cast literals that follow the expression.
    /// </summary>
    internal bool IsUnsigned; // is enum type
    internal UnsignedKind UnsignedTypeKind; // enum
    internal bool IsDoubleType; // is double value type
    internal bool IsFloatType; // is float value type
    internal bool IsStringType; // is string
    internal bool IsBooleanType; // is boolean value type
    internal bool IsCharArrayString;
    internal TypeCategory DeclaredTypeCategory; // type
    internal bool IsValueClass; // is Value2003Type or ValueCLIType
    internal bool IsReferenceType;
    internal bool IsEnumType; // is enum type
    internal bool IsPointer;
    internal bool IsHandle;
    /// <summary>
    /// Each entry carries a file name, a start and a method name; for the built-in indexers the
    /// method name holds the element type, and the constructor reads the first entry's method name
    /// as the indexer's element type.
    /// </summary>
    internal List<CMethodEmbeddedInFileExists> TypeIndexers;
    internal bool HasIndexer;
    /// <summary>
    /// Built by the constructor only when there are no template arguments and TypeIndexers is set;
    /// ConvertUsage steps into it after .getItem( calls.
    /// </summary>
    internal VariableTypeInfo IndexerValueType; // first template argument
    /// <summary>
    /// Set by ResolveCollectionElementType; it also forces HasIndexer true at the end of the
    /// constructor.
    /// </summary>
    internal bool IsIndexedCollection;
    /// <summary>
    /// Element type for indexable collections, stepped into by ConvertUsage after .get( calls; null
    /// when the template arguments give no element name.
    /// </summary>
    internal VariableTypeInfo CollectionElementType;
    /// <summary>
    /// Static, so shared by every instance: true only while the constructor builds an
    /// IndexerValueType whose name matches this type, so the nested construction skips its own
    /// indexer element step and the recursion stops.
    /// </summary>
    private static bool _resolvingElementType = false;

    /// <summary>
    /// Leaves every field at its initializer or default; no lookups are made.
    /// </summary>
    internal VariableTypeInfo()
    {
    }
    internal VariableTypeInfo(string typeName, bool isTypeParameter, bool isPointer, bool isHandle, TypeCategory typeKind, bool isCharArrayString, string templateArguments, string arraySuffix, bool hasArraySuffix, bool isMultiDimensionalArray, bool isArray, int arrayRank, int templateParameterIndex, bool usesQualifierTemplateArguments)
    {
        TypeKind kind;

        string trimmed;
        // When SymbolTable knows the type it supplies a trimmed name and a kind; isTrimmed then
        // steers the lookup name, the DataType and the enum test below.
        bool isTrimmed = SymbolTable.IsKnownType(typeName, out trimmed, out kind);
        if (isTrimmed)
        {
            this.TypeName = trimmed;
        }
        else
        {
            this.TypeName = typeName;
        }
        this.TemplateArguments = templateArguments;
        this.TemplateParameterIndex = templateParameterIndex;
        this.UsesQualifierTemplateArguments = usesQualifierTemplateArguments;
        // Uses the name as passed, not the trimmed one.
        this.IsUnsigned = Statements.IsUnsignedType(typeName, out this.UnsignedTypeKind);
        string lookupName;
        // Known types use their trimmed name for the replacement lookup; other names go through
        // MapClassicTypeToStdType, which is also the only place the four MapsToStd flags are set,
        // so they stay false for known types.
        if (isTrimmed)
        {
            lookupName = this.TypeName;
        }
        else
        {
            lookupName = DorbevoConvertUtil.MapClassicTypeToStdType(this.TypeName, this.TemplateArguments, out this.MapsToStdVector, out this.MapsToStdSet, out this.MapsToStdMap, out this.MapsToStdMapIterator);
        }
        // The second argument tells the lookup whether the type carries template arguments.
        this.TypeMemberReplacements = DorbevoMemberReplacementManager.GetArrayIfExists(lookupName, (this.TemplateArguments.Length > 0));
        // Must follow the lookup it reads, and precedes the pointer check near the end, which
        // clears the HasIndirectionOperator and HasDereferenceOperator flags this may set.
        this.CollectOperators();
        // An explicit array keeps the given rank and leaves HasArraySuffix false; only the suffix
        // branch records ArraySuffix.
        if (isArray)
        {
            this.IsArrayType = true;
            this.ArrayRank = arrayRank;
        }
        else if (arraySuffix.Length > 0)
        {
            this.IsArrayType = true;
            this.HasArraySuffix = true;
            // Rank is one more than the number of "][" pairs in the suffix: "[3][4]" has one and
            // gives rank 2, "[8]" has none and gives rank 1.
            this.ArrayRank = 1 + Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(arraySuffix, "][", false);
            // A comma in the suffix, as in "[,]", marks a multi-dimensional array.
            this.IsMultiDimensionalArray = arraySuffix.Contains(",");
            this.ArraySuffix = arraySuffix;
        }
        else
        {
            this.IsArrayType = false;
        }
        this.DeclaredTypeCategory = typeKind;
        this.IsCharArrayString = isCharArrayString;
        DataType valueType;
        if (isTrimmed)
        {
            // Known types skip the DataType lookup, so the value-kind switch below takes its
            // default branch and the name-based switch later runs for them.
            valueType = DataType.None;
        }
        else
        {
            valueType = DataTypeHelper.GetDataType(typeName);
            // A plain String, or an sbyte declared as a character array string, counts as a string
            // only without an array suffix; an sbyte with a "[10]" suffix stays a non-string and
            // goes on to the integer test.
            this.IsStringType = this.ArraySuffix.Length == 0 && (typeName == "String" || (typeName == "sbyte" && this.IsCharArrayString));
            if (this.IsStringType)
            {
                this.IsReferenceType = true;
            }
            else
            {
                this.IsIntegerType = DataTypeHelper.IsIntegralType(valueType);
                if (this.IsIntegerType)
                {
                    // Byte and SByte are the only integral kinds also flagged as bytes.
                    this.IsByteType = valueType == DataType.Byte || valueType == DataType.SByte;
                }
            }
        }
        // The value-kind switch runs only for types not already classed as string or integer.
        if (!this.IsStringType && !this.IsIntegerType)
        {
            switch (valueType)
            {
            case DataType.Double:
                this.IsDoubleType = true;
                break;
            case DataType.Float:
                this.IsFloatType = true;
                break;
            // Any name GetDataType maps to String is also classed as string and reference here.
            case DataType.String:
                this.IsStringType = true;
                this.IsReferenceType = true;
                break;
            case DataType.Boolean:
                this.IsBooleanType = true;
                break;
            case DataType.Object:
                this.IsObjectType = true;
                break;
            default:
                this.IsValueClass = (this.DeclaredTypeCategory == TypeCategory.Value2003Type || this.DeclaredTypeCategory == TypeCategory.ValueCLIType);
                // Enum detection needs the SymbolTable kind, so only known types can be enums;
                // enums skip the reference and operator checks.
                this.IsEnumType = isTrimmed && kind == TypeKind.EnumType;
                if (!this.IsEnumType)
                {
                    // A type is a reference type unless the language settings say it has value
                    // semantics.
                    this.IsReferenceType = !SettingsLanguagesAndKeywords.HasValueSemantics(typeName);
                    bool has_copy_constructor;
                    bool has_assignment_operator;
                    bool has_destructor;
                    var operators = ParseTree.GetOverloadedOperators(typeName, out has_copy_constructor, out has_assignment_operator, out has_destructor);
                    // Null means ParseTree found no overloads; otherwise they are appended after
                    // those from CollectOperators.
                    if (operators != null)
                    {
                        this.OperatorOverloads.AddRange(operators);
                        if (has_copy_constructor)
                        {
                            this.HasLogicalNotOperator = true;
                        }
                        if (has_assignment_operator)
                        {
                            this.HasIndirectionOperator = true;
                        }
                        if (has_destructor)
                        {
                            this.HasDereferenceOperator = true;
                        }
                    }
                }
                break;
            }
        }
        this.IsPointer = isPointer;
        this.IsHandle = isHandle;
        this.IsTypeParameter = isTypeParameter;
        // Library and container flags come from the type name only when DataType gave None, which
        // includes every known type.
        if (valueType == DataType.None)
        {
            string resolvedName;
            // Names already qualified with java. or System. are matched as written; other names
            // use ParseTree.GetBaseTypeName's result when it is non-empty, else the name itself.
            if (typeName.StartsWith("java.") || typeName.StartsWith("System."))
            {
                resolvedName = typeName;
            }
            else
            {
                string mappedName = ParseTree.GetBaseTypeName(typeName);
                if (mappedName.Length > 0)
                {
                    resolvedName = mappedName;
                }
                else
                {
                    resolvedName = typeName;
                }
            }
            // An unlisted name sets no flag here.
            switch (resolvedName)
            {
            case "ClassicVector":
                this.IsClassicVector = true;
                break;
            case "ClassicLinkedList":
                this.IsClassicLinkedList = true;
                break;
            case "ClassicQueue":
                this.IsClassicQueue = true;
                break;
            case "ClassicStack":
                this.IsClassicStack = true;
                break;
            case "ClassicMap":
                this.IsClassicMap = true;
                break;
            case "ClassicSet":
                this.IsClassicSet = true;
                break;
            case "ClassicVectorIterator":
            case "ClassicQueueIterator":
            case "ClassicLinkedListIterator":
            case "ClassicStackIterator":
            case "ClassicSetIterator":
                // Every container iterator shares one flag; the map iterator also gets its own
                // flag so ConvertIteratorUse can tell it apart.
                this.IsClassicIterator = true;
                break;
            case "ClassicMapIterator":
                this.IsClassicIterator = true;
                this.IsClassicMapIterator = true;
                break;
            case "Thread":
                this.IsThread = true;
                break;
            case "StringBuilder":
                this.IsStringBuilder = true;
                break;
            case "java.util.LinkedList":
                this.IsJavaLinkedList = true;
                break;
            case "java.util.Stack":
                this.IsJavaStack = true;
                break;
            case "java.util.TreeSet":
                this.IsJavaTreeSet = true;
                break;
            case "java.util.HashSet":
                this.IsJavaHashSet = true;
                break;
            case "java.util.ArrayList":
                this.IsJavaArrayList = true;
                break;
            case "java.util.Hashtable":
            // Hashtable and HashMap share one flag and so one conversion.
            case "java.util.HashMap":
                this.IsJavaHashMap = true;
                break;
            case "java.util.Map.Entry":
                this.IsJavaMapEntry = true;
                break;
            case "java.util.TreeMap":
                this.IsJavaTreeMap = true;
                break;
            case "java.util.Collection":
                this.IsJavaCollection = true;
                break;
            case "java.util.Iterator":
                // A raw java.util.Iterator without template arguments gets no flag.
                if (this.TemplateArguments.Length > 0)
                {
                    this.IsJavaIterator = true;
                }
                break;
            case "java.util.Random":
                this.IsJavaRandom = true;
                break;
            case "RuntimeException":
                this.IsRuntimeException = true;
                break;
            }
        }
        // Iterators of either kind and type parameters are grouped under one flag.
        this.IsIteratorOrTypeParameter = this.IsJavaIterator || this.IsClassicIterator || this.IsTypeParameter; // jvm Iterator, or parameter
        // Indexers are chosen in order: StringBuilder with a char element, then ArrayList, HashMap
        // and TreeMap with an element named from the template arguments or Object, then any
        // indexers ParseTree reports for the type.
        if (this.IsStringBuilder) // StringBuilder
        {
            this.HasIndexer = true;
            this.TypeIndexers = new List<CMethodEmbeddedInFileExists>();
            this.TypeIndexers.Add(new CMethodEmbeddedInFileExists("Item", 1, "char"));
        }
        else if (this.IsJavaArrayList || this.IsJavaHashMap || this.IsJavaTreeMap) // jvm ArrayList HashMap TreeMap
        {
            this.HasIndexer = true;
            this.TypeIndexers = new List<CMethodEmbeddedInFileExists>();
            string elementType;
            if (this.TemplateArguments.Length > 0)
            {
                elementType = DorbevoCommonForConvertCPlusToJava.ConvertEnumOrInterfaceNameFromAngleBrackets(this.TemplateArguments);
            }
            else
            {
                elementType = "Object";
            }
            this.TypeIndexers.Add(new CMethodEmbeddedInFileExists("Item", 1, elementType));
        }
        else if (ParseTree.HasIndexers(typeName))
        {
            // HasIndexer is set even when GetIndexers returns null, leaving TypeIndexers null;
            // ConvertUsage checks both before replacing indexers.
            this.HasIndexer = true;
            var members = ParseTree.GetIndexers(typeName);
            if (members != null)
            {
                this.TypeIndexers = new List<CMethodEmbeddedInFileExists>();
                foreach (var member in members)
                {
                    this.TypeIndexers.Add(new CMethodEmbeddedInFileExists(member.FileName, member.MethodStart, member.MethodName));
                }
            }
        }
        // Pointers never use the overloaded unary * or -> rewrites, so both flags are cleared here
        // after CollectOperators and the ParseTree step may have set them; the OperatorOverloads
        // entries remain.
        if (this.IsPointer)
        {
            this.HasIndirectionOperator = false;
            this.HasDereferenceOperator = false;
        }
        // Template arguments lead to the collection element type; otherwise, if indexers exist and
        // no element resolution is under way, the first indexer's method name becomes
        // IndexerValueType. For a StringBuilder that name is "char", so IndexerValueType describes
        // char.
        if (templateArguments.Length > 0)
        {
            this.ResolveCollectionElementType();
        }
        else if (this.TypeIndexers != null && !_resolvingElementType)
        {
            string elementName;
            string elementTemplate;
            string elementDimensions;
            DorbevoCommonForConvertCPlusToJava.StripArrayBrackets(this.TypeIndexers[0].MethodName, out elementName, out elementTemplate, out elementDimensions);
            // The comparison name comes from TypeName through GetNamespaceFromParentChildString;
            // if the element name equals it or ends with a dot and it, the nested constructor sees
            // the flag set and does not build its own IndexerValueType.
            var shortName = Constants.GetNamespaceFromParentChildString(TypeName);
            _resolvingElementType = (elementName == shortName || elementName.EndsWith("." + shortName));
            var elementKind = ParseTree.GetTypeCategory(elementName);
            this.IndexerValueType = new VariableTypeInfo(elementName, false, false, false, elementKind, false, elementTemplate, elementDimensions, false, false, false, 0, -1, false);
            // Reset right after the nested constructor returns so later, unrelated types still
            // resolve their indexers.
            _resolvingElementType = false;
        }
        if (this.IsIndexedCollection)
        {
            this.HasIndexer = true;
        }
    }
    /// <summary>
    /// Sets IsIndexedCollection from the collection type name and, for such types, builds
    /// CollectionElementType from the name ConvertEnumOrInterfaceNameFromAngleBrackets takes from
    /// TemplateArguments, split by StripArrayBrackets into name, template and dimensions. The
    /// nested constructor repeats this for the element's own template part, so the nesting depth
    /// follows the template nesting.
    /// </summary>
    internal void ResolveCollectionElementType()
    {
        this.IsIndexedCollection = DorbevoConvertUtil.IsIndexableCollectionType(this.TypeName);
        if (this.IsIndexedCollection)
        {
            string firstArgument = DorbevoCommonForConvertCPlusToJava.ConvertEnumOrInterfaceNameFromAngleBrackets(this.TemplateArguments);
            if (firstArgument.Length == 0)
            {
                // No element name means the type is not treated as indexable and
                // CollectionElementType stays null.
                this.IsIndexedCollection = false;
                return;
            }
            string argumentName; string argumentTemplate; string argumentDimensions;
            DorbevoCommonForConvertCPlusToJava.StripArrayBrackets(firstArgument, out argumentName, out argumentTemplate, out argumentDimensions);
            var argumentKind = ParseTree.GetTypeCategory(argumentName);
            this.CollectionElementType = new VariableTypeInfo(argumentName, false, false, false, argumentKind, false, argumentTemplate, argumentDimensions, false, false, false, 0, -1, false);
        }
    }
    /// <summary>
    /// Turns each operator entry of the member replacements into a TransferOption carrying the
    /// replacement name. NumberOfArguments picks the form: for operator+ one argument is addition
    /// and none is unary plus; for operator* none is indirection and one is multiply. Any other
    /// arity, and names outside the switch such as operator[] or operator=, add nothing. Only
    /// indirection, dereference and logical not also set flags. Duplicates are all added;
    /// ConvertUsage uses the first indirection or dereference it finds.
    /// </summary>
    private void CollectOperators()
    {
        if (this.TypeMemberReplacements != null)
        {
            string operatorName;
            foreach (DorbevoMemberReplacement method in this.TypeMemberReplacements)
            {
                if (method.IsMethod && (Constants.StringStartsWithIgnoringCase(method.ClassMemberName, "operator", false, true)))
                {
                    // Spaces are removed so "operator +" and "operator+" hit the same case.
                    operatorName = method.ClassMemberName.Replace(" ", "");
                    switch (operatorName)
                    {
                    case "operator+":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpAddition, method.NewClassMemberName, false));
                        }
                        else if (method.NumberOfArguments == 0)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpUnaryPlus, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator-":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpSubtraction, method.NewClassMemberName, false));
                        }
                        else if (method.NumberOfArguments == 0)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpUnaryNegation, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator*":
                        if (method.NumberOfArguments == 0)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpIndirection, method.NewClassMemberName, false));
                            this.HasIndirectionOperator = true;
                        }
                        else if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpMultiply, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator->":
                        if (method.NumberOfArguments == 0)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpDereference, method.NewClassMemberName, false));
                            this.HasDereferenceOperator = true;
                        }
                        break;
                    case "operator/":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpDivision, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator&":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpBitwiseAnd, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator|":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpBitwiseOr, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator^":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpExclusiveOr, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator++":
                        if (method.NumberOfArguments == 0)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpIncrement, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator--":
                        if (method.NumberOfArguments == 0)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpDecrement, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator==":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpEquality, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator!=":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpInequality, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator>":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpGreaterThan, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator>=":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpGreaterThanOrEqual, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator<":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpLessThan, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator<=":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpLessThanOrEqual, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator<<":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpLeftShift, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator>>":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpRightShift, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator&&":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpLogicalAnd, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator||":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpLogicalOr, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator!":
                        if (method.NumberOfArguments == 0)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpLogicalNot, method.NewClassMemberName, false));
                            this.HasLogicalNotOperator = true;
                        }
                        break;
                    case "operator%":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpModulus, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator~":
                        if (method.NumberOfArguments == 0)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpOnesComplement, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator+=":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpAdditionAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator-=":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpSubtractionAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator*=":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpMultiplyAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator/=":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpDivisionAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator^=":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpExclusiveOrAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator%=":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpModulusAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator&=":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpBitwiseAndAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator|=":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpBitWiseOrAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator<<=":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpLeftShiftAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator>>=":
                        if (method.NumberOfArguments == 1)
                        {
                            this.OperatorOverloads.Add(new TransferOption(OperatorMapping.OpRightShiftAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    }
                }
            } 
        }
    }
    /// <summary>
    /// Rewrites the expression occupying line[start, end) according to the type, updating start and
    /// end as the line changes. With operatorsOnly it applies only the overloaded * and -&gt;
    /// rewrites; otherwise it runs the full conversion chain. Several steps end the method after
    /// one rewrite, so the later conversions then do not run for that call.
    /// </summary>
    internal void ConvertUsage(ref string line, string context, bool isDefinition, bool inHeader, List<string> names, ref int position, ref int start, ref int end, StringBuilder output, ref bool changed, ref bool modified, bool operatorsOnly)
    {
        VariableTypeInfo data;
        // For a template parameter the actual type argument is looked up from the context; an
        // empty lookup leaves the line untouched, and without a context the declared type itself
        // is used.
        if (this.TemplateParameterIndex > -1)
        {
            if (context.Length > 0)
            {
                string type_file = SymbolTable.GetExpressionTypeArguments(context, this.TemplateParameterIndex);
                if (type_file.Length > 0)
                {
                    string argumentName, argumentTemplate, argumentDimensions;
                    DorbevoCommonForConvertCPlusToJava.StripArrayBrackets(type_file, out argumentName, out argumentTemplate, out argumentDimensions);
                    var argumentKind = ParseTree.GetTypeCategory(argumentName);
                    data = new VariableTypeInfo(argumentName, false, false, false, argumentKind, false, argumentTemplate, argumentDimensions, false, false, false, 0, -1, false);
                }
                else
                {
                    return;
                }
            }
            else
            {
                data = this;
            }
        }
        else if (this.UsesQualifierTemplateArguments)
        {
            // Rebuilt with template arguments taken from the context; the rebuilt type keeps
            // ArraySuffix but passes isArray false and rank 0.
            var resolvedTemplate = SymbolTable.GetExpressionTypeArguments(context);
            data = new VariableTypeInfo(this.TypeName, this.IsTypeParameter, this.IsPointer, this.IsHandle, this.DeclaredTypeCategory, this.IsCharArrayString, resolvedTemplate, this.ArraySuffix, this.HasArraySuffix, this.IsMultiDimensionalArray, false, 0, -1, false);
        }
        else
        {
            data = this;
        }
        if (!operatorsOnly)
        {
            int innerStart; int innerEnd;
            // A parenthesized assignment is converted on its inner span with no context, and that
            // call replaces this one.
            if (LineBlockUtilities.IsParenthesizedAssignment(line, start, end, out innerStart, out innerEnd))
            {
                int nextEnd = innerEnd + 1;
                this.ConvertUsage(ref line, "", false, false, names, ref position, ref innerStart, ref nextEnd, output, ref changed, ref modified, false);
                return;
            }
        }
        // The expression grows as the loop steps into element accesses, so later steps act on the
        // whole access chain.
        string expression = line.Substring(start, end - start);
        bool first = true;
        // The first pass works on the expression itself; later passes step into
        // CollectionElementType after ".get(...)" or IndexerValueType after a non-empty
        // ".getItem(...)". For "a.get(i).x" with a an indexed collection, the second pass uses the
        // element type with expression "a.get(i)" and end just after its ")". The loop stops when
        // the text after end is not such a call or the current type has no element type.
        while (first || data.IsIndexedCollection || data.IndexerValueType != null)
        {
            int openIndex, closeIndex, openItem, closeItem;
            if (first)
            {
                first = false;
            }
            else if (data.IsIndexedCollection) // jvm Map.entry
            {
                // An indexed collection without an element type ends the whole conversion.
                if (data.CollectionElementType == null)
                {
                    return;
                }
                data = data.CollectionElementType;
                if (end >= line.Length || !line.Substring(end).StartsWith(".get("))
                {
                    break;
                }
                openIndex = line.IndexOf('(', end);
                closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);
                if (closeIndex <= -1)
                {
                    break;
                }
                expression += line.Substring(end, 1 + closeIndex - end);
                end = closeIndex + 1;
            }
            else if (data.IndexerValueType != null)
            {
                data = data.IndexerValueType;
                if (end >= line.Length || !line.Substring(end).StartsWith(".getItem("))
                {
                    break;
                }
                openItem = line.IndexOf('(', end);
                if (Constants.GetNextNonWhitespaceChar(line, openItem + 1) == ')')
                {
                    break;
                }
                closeItem = Constants.GetPositionCloseSymbol(line, openItem, BracketType.Round);
                if (closeItem <= -1)
                {
                    break;
                }
                expression += line.Substring(end, 1 + closeItem - end);
                end = closeItem + 1;
            }
            // The operators-only pass rewrites with the first matching overload and skips
            // everything else, then goes on to any element access.
            if (operatorsOnly)
            {
                if (!data.IsPointer)
                {
                    if (data.HasIndirectionOperator)
                    {
                        foreach (TransferOption indirection in data.OperatorOverloads)
                        {
                            if (indirection.Kind == OperatorMapping.OpIndirection)
                            {
                                DorbevoConvertUtil.ConvertIndirectionOperator(ref line, expression, data.TypeName, indirection.Text, indirection.Enabled, ref start, ref end);
                                break;
                            }
                        }
                    }
                    if (data.HasDereferenceOperator)
                    {
                        foreach (TransferOption dereference in data.OperatorOverloads)
                        {
                            if (dereference.Kind == OperatorMapping.OpDereference)
                            {
                                DorbevoConvertUtil.ConvertArrowOperator(ref line, expression, data.TypeName, dereference.Text, ref start, ref end);
                                break;
                            }
                        }
                    }
                }
                continue;
            }
            // C++/CLI ref types only lose handle dereferences; all other types go through
            // PrepareDeclaration.
            if (data.DeclaredTypeCategory == TypeCategory.RefCLIType) // [C++]CLI
            {
                CppLineConversions.RemoveHandleDereference(ref line, expression, ref start, ref end);
            }
            else
            {
                this.PrepareDeclaration(ref line, data, expression, ref start, ref end);
            }
            // For arrays: stop at the end of the line; a malloc turned into array creation or a
            // Length turned into length ends the method; otherwise a non-empty subscript must
            // follow, and it is appended so "arr" becomes "arr[i]" for the steps below.
            if (data.IsArrayType)
            {
                if (end >= line.Length) 
                {
                    break;
                }
                else if (CppLineConversions.ConvertMallocToArrayCreation(ref line, expression, this.TypeName, start))
                { 
                    return;
                }
                else if (ReplacementHelper.ReplaceMemberAfter(ref line, end, "Length", "length"))
                { 
                    return; 
                }
                else if (Constants.GetNextNonWhitespaceChar(line, end) != '[') 
                {
                    break;
                }
                openIndex = line.IndexOf('[', end);
                if (Constants.GetNextNonWhitespaceChar(line, openIndex + 1) == ']')
                {
                    break;
                }
                closeIndex = DorbevoCommonForConvertCPlusToJava.AdvanceIndexUsingIndexOfAndInterveningBrace(line, openIndex, BracketType.Square, data.ArrayRank);
                if (closeIndex <= -1)
                {
                    break;
                }
                end = closeIndex + 1;
                expression += line.Substring(openIndex, 1 + closeIndex - openIndex);
            }
            if (data.TypeMemberReplacements != null) 
            {
                // A member replacement that applies ends the conversion.
                if (DorbevoMemberReplacementManager.ManageReplacementIfEnvironment(ref line, data.TypeMemberReplacements, expression, ref start, ref end))
                {
                    return;
                }
            }
            // Only the first matching branch makes a truth test explicit: integers have their own
            // conversion, doubles compare with 0, floats with 0F, references and strings with
            // null, and enums are converted by ConvertEnumUsage.
            if (data.IsIntegerType)
            {
                CppLineConversions.ConvertIntegerTruthTest(ref line, expression, ref start, ref end);
            }
            else if (data.IsDoubleType)
            {
                CppLineConversions.MakeTruthTestExplicit(ref line, expression, "0", "", false, ref start, ref end);
            }
            else if (data.IsReferenceType)
            {
                CppLineConversions.MakeTruthTestExplicit(ref line, expression, "null", "", data.HasLogicalNotOperator, ref start, ref end);
            }
            else if (inHeader && data.IsCharArrayString)
            {
                CppLineConversions.MakeTruthTestExplicit(ref line, expression, "null", "", false, ref start, ref end);
            }
            else if (data.IsStringType && !inHeader)
            {
                CppLineConversions.MakeTruthTestExplicit(ref line, expression, "null", "", false, ref start, ref end);
            }
            else if (data.IsEnumType)
            {
                CppLineConversions.ConvertEnumUsage(ref line, expression, ref start, ref end);
            }
            else if (data.IsFloatType)
            {
                CppLineConversions.MakeTruthTestExplicit(ref line, expression, "0F", "", false, ref start, ref end);
                DorbevoCommonForConvertCPlusToJava.SpaceOutAssignment(ref line, expression);
                // After " =", a decimal literal value gets an F suffix: "f = 1.5;" becomes "f =
                // 1.5F;". Hex values are left alone, and the line's trailing semicolon and spaces
                // are replaced by "F;".
                if (line.Substring(end).StartsWith(" ="))
                {
                    string value = line.Substring(end + 3).Trim().TrimEnd(';', ' ');
                    if (ConvertLiteral.IsNumber(value) && !ConvertLiteral.IsHexNumber(value))
                    {
                        line = line.TrimEnd(';', ' ') + "F;";
                    }
                }
            }
            // Outside headers, a whole-line delete of a ref or classic type object becomes a
            // null-guarded dispose call: "delete p;" becomes "if (p != null)", a new line, then
            // the indent, the Tab string and "p.dispose();". start and end then point at the last
            // p and the method ends.
            if (!inHeader && (data.DeclaredTypeCategory == TypeCategory.RefCLIType || data.DeclaredTypeCategory == TypeCategory.ClassicType) && line.Trim() == "delete " + expression + ";")
            {
                string indent = Constants.GetWhitespaceAtStartOfString(line);
                line = indent + "if (" + expression + " != null)" + Constants.NewLineString + indent + DorbevoCommonForConvertCPlusToJava.Tab + expression + ".dispose();";
                start = line.LastIndexOf(expression);
                end = start + expression.Length;
                return;
            }
            // Each known indexer is replaced after the expression, passing its MethodStart and two
            // names built from its FileName.
            if (data.HasIndexer && data.TypeIndexers != null)
            {
                foreach (CMethodEmbeddedInFileExists member in data.TypeIndexers)
                {
                    ReplacementHelper.ReplaceIndexer(ref line, end, member.MethodStart, _g1739._g1769 + member.FileName, _g1739._g1796 + member.FileName);
                }
            }
            // Overloaded operator calls on the expression are rewritten from OperatorOverloads,
            // with the pointer flag and the names list passed along.
            if (data.OperatorOverloads.Count > 0)
            {
                Statements.UpdateOverLoadedCalls(ref line, expression, data.TypeName, data.OperatorOverloads, names, data.IsPointer, ref position, ref start, ref end);
            }
            // String indexing, .Length and terminator assignments are handled before the string
            // member conversions further down.
            if (data.IsStringType)
            {
                this.ConvertStringAccess(ref line, expression, ref changed, start, end);
            }
            if (data.IsUnsigned)
            {
                Statements.CastUnsignedLiteral(ref line, data.UnsignedTypeKind, end);
            }
            // At most one type-specific member conversion runs, chosen by the first matching flag
            // in this order.
            if (data.IsBooleanType)
            {
                CppLineConversions.ConvertBooleanIntegerLiterals(ref line, expression, end);
            }
            else if (data.IsStringType)
            {
                // Whether the line is a control statement is read before the string conversions
                // change it.
                bool flag = LineAnalysis.IsControlStatement(line);
                StdLibraryConversion.ConvertStdStringMember(ref line, expression, ref start, ref end);
                DotNetLibraryConversion.ConvertStringMember(ref line, expression, output, ref start, ref end, ref modified, flag);
                // An .erase( call left after the member conversions goes to the substring
                // translation.
                if (line.Substring(end).StartsWith(".erase("))
                {
                    Statements.TranslateArrayPointerSubstringOperator(ref line, expression, start, end, output, flag);
                }
            }
            else if (data.IsByteType)
            {
                // Byte types cast char literal assignments to the type name.
                CppLineConversions.CastCharLiteralAssignment(ref line, expression, data.TypeName, end);
            }
            else if (data.IsObjectType)
            {
                DotNetLibraryConversion.ConvertObjectMember(ref line, inHeader, ref start, ref end);
            }
            else if (data.IsJavaRandom)
            {
                DotNetLibraryConversion.ConvertRandomMember(ref line, end);
            }
            else if (data.IsJavaArrayList)
            {
                DotNetLibraryConversion.ConvertListMember(ref line, expression, start, end, data.TemplateArguments);
            }
            else if (data.IsJavaHashMap || data.IsJavaTreeMap)
            {
                DotNetLibraryConversion.ConvertDictionaryMember(ref line, expression, false, start, end);
            }
            else if (data.IsJavaCollection)
            {
                DotNetLibraryConversion.ConvertCollectionMember(ref line, expression, start, end);
            }
            else if (data.IsJavaMapEntry)
            {
                DotNetLibraryConversion.ConvertKeyValuePairMember(ref line, expression, start, end);
            }
            else if (data.IsJavaIterator)
            {
                DotNetLibraryConversion.ConvertEnumeratorMember(ref line, end);
            }
            else if (data.IsJavaStack)
            {
                DotNetLibraryConversion.ConvertStackMember(ref line, expression, start, end);
            }
            else if (data.IsJavaTreeSet)
            {
                DotNetLibraryConversion.ConvertSortedSetMember(ref line, expression, start, end);
            }
            else if (data.IsJavaLinkedList)
            {
                DotNetLibraryConversion.ConvertLinkedListMember(ref line, expression, start, end);
            }
            else if (data.IsJavaHashSet)
            {
                DotNetLibraryConversion.ConvertHashSetMember(ref line, expression, start, end);
            }
            else if (data.IsStringBuilder)
            {
                DotNetLibraryConversion.ConvertStringBuilderMember(ref line, expression, start, end);
            }
            else if (data.IsThread)
            {
                DotNetLibraryConversion.ConvertThreadMember(ref line, end);
            }
            else if (data.IsValueClass)
            {
                // Value classes get automatic clone handling on the span, which also depends on
                // whether this is a definition.
                Statements.SetAutomaticObjectClone(ref line, isDefinition, start, end);
            }
            else if (data.IsClassicVector)
            {
                StdLibraryConversion.ConvertStdVectorMember(ref line, expression, data.TemplateArguments, ref start, ref end);
            }
            else if (data.IsClassicLinkedList)
            {
                StdLibraryConversion.ConvertStdListMember(ref line, ref start, ref end);
            }
            else if (data.IsClassicQueue)
            {
                StdLibraryConversion.ConvertStdQueueMember(ref line, ref start, ref end);
            }
            else if (data.IsClassicStack)
            {
                StdLibraryConversion.ConvertStdStackMember(ref line, ref start, ref end);
            }
            else if (data.IsClassicMap)
            {
                StdLibraryConversion.ConvertStdMapMember(ref line, expression, data.TemplateArguments, ref start, ref end);
            }
            else if (data.IsClassicSet)
            {
                StdLibraryConversion.ConvertStdSetMember(ref line, expression, data.TemplateArguments, ref start, ref end);
            }
            else if (data.IsClassicIterator || data.IsTypeParameter)
            {
                StdLibraryConversion.ConvertIteratorUse(ref line, expression, data.IsTypeParameter, data.IsTypeParameter, data.IsClassicMapIterator, ref start, ref end);
            }
            else if (data.IsRuntimeException)
            {
                StdLibraryConversion.ConvertStdExceptionMember(ref line, end);
            }
        }
    }
    /// <summary>
    /// Normalizes the assignment around name before the type-specific rewrites: spacing, "]=" to "]
    /// =" for suffix arrays, removal of address-of and dereference marks for pointers, strings and
    /// suffix arrays, copy conversion for object assignments, and null truth tests for reference
    /// types.
    /// </summary>
    private void PrepareDeclaration(ref string line, VariableTypeInfo data, string name, ref int start, ref int end)
    {
        DorbevoCommonForConvertCPlusToJava.SpaceOutAssignment(ref line, name);
        if (data.HasArraySuffix)
        {
            Constants.ReplaceVariant(ref line, "]=", "] =", true);
        }
        bool is_address = false;
        if (data.IsPointer || data.IsStringType || data.HasArraySuffix)
        {
            if (data.HasArraySuffix)
            {
                DorbevoConvertUtil.RemoveAddressOfAfterIndexedAssignment(ref line, name, start);
                DorbevoConvertUtil.RemoveDereferenceBeforeIndexer(ref line, name, ref start, ref end);
            }
            else if (line.Substring(end).StartsWith(" = &"))
            {
                Constants.ReplaceAt(ref line, end, " = &".Length, " = ");
            }
            // Reports whether a pointer dereference was removed; that result lets a dereferenced
            // pointer take the copy step below.
            is_address = DorbevoConvertUtil.RemovePointerDereference(ref line, name, ref start, ref end);
            if (data.HasArraySuffix)
            {
                DorbevoConvertUtil.RemoveReferenceAmpersand(ref line, name, ref start, ref end);
            }
        }

        if (!data.IsStringType && !data.HasArraySuffix)
        {
            // Copy conversion applies to non-pointers, to pointers whose dereference was removed,
            // and to this and super, and only when the setting is on and the line, without spaces,
            // starts with the name and "="; "a = b;" compacts to "a=b;" and qualifies.
            if (is_address || !data.IsPointer || name == "this" || name == "super")
            {
                if (Settings.DetectAssignmentAndCopyConstruction && !data.IsStringType && Constants.StringStartsWithIgnoringCase(line.TrimStart(new char[0]).Replace(" ", ""), name + "=", false, true))
                {
                    DorbevoConvertUtil.ConvertAssignmentToCopy(ref line, data.DeclaredTypeCategory, data.TypeName, data.TemplateArguments);
                }
            }
        }
        if (data.IsReferenceType)
        {
            // Reference types lose a reference ampersand next to the name and have a bare truth
            // test made explicit against null, with HasLogicalNotOperator passed along.
            DorbevoConvertUtil.RemoveReferenceAmpersand(ref line, name, ref start, ref end);
            CppLineConversions.MakeTruthTestExplicit(ref line, name, "null", "", data.HasLogicalNotOperator, ref start, ref end);
        }
    }
    /// <summary>
    /// Rewrites string access after name: .Length through ReplaceProperty, terminator assignments,
    /// and subscripts into charAt or a character assignment.
    /// </summary>
    private void ConvertStringAccess(ref string line, string name, ref bool changed, int start, int end)
    {
        if (line.Substring(end).StartsWith(".Length"))
        {
            ReplacementHelper.ReplaceProperty(ref line, "Length", "setLength", "length", end + 1);
        }
        string compact = line.Trim().Replace(" ", "");
        // A whole statement of the form name[index]=0; ends the string there: "s[0] = 0;" becomes
        // "s = null;" and "s[n] = 0;" becomes "s = s.substring(0, n);", keeping the indent. Other
        // lines ending in "]=0;" are left as they are.
        if (compact.EndsWith("]=0;"))
        {
            if (compact == name + "[0]=0;")
            {
                line = Constants.GetWhitespaceAtStartOfString(line) + name + " = null;";
            }
            else
            {
                int closeBracket = line.LastIndexOf("]");
                // The opening bracket matching the last ] is found, and the rewrite only applies
                // when the name plus that bracketed part, without spaces, is the whole statement.
                int openBracket = Constants.GetPositionOpenSymbol(line, closeBracket, BracketType.Square);
                if (openBracket > -1 && compact == name + line.Substring(openBracket).Replace(" ", ""))
                {
                    string length = Constants.GetChildOrParentString(line, openBracket, BracketType.Square).Trim();
                    line = Constants.GetWhitespaceAtStartOfString(line) + name + " = " + name + ".substring(0, " + length + ");";
                }
            }
        }
        if (Constants.GetNextNonWhitespaceChar(line, end) == '[')
        {
            // convert to Charat / SetCharAt
            int openIndex = line.IndexOf("[", end);
            int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Square);
            if (closeIndex > -1)
            {
                // A subscript followed by "=" as the next word is an assignment and goes to
                // ConvertCharacterAssignment, which ends the method; a read such as "s[i]" becomes
                // "s.charAt(i)".
                if (closeIndex < line.Length - 1 && Constants.GetFirstWord(line.Substring(closeIndex + 1)) == "=")
                {
                    CppLineConversions.ConvertCharacterAssignment(ref line, name, openIndex, closeIndex, ref changed);
                    return;
                }
                string index = Constants.GetChildOrParentString(line, openIndex, BracketType.Square);
                Constants.ReplaceAt(ref line, openIndex, 1 + closeIndex - openIndex, ".charAt(" + index + ")");
            }
        }
    }
}
