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

class _g1820
{
    internal List<DorbevoMemberReplacement> _g1823;
    internal bool _g1824; // is array
    internal int _g1825;
    internal bool _g1827; // is jarray
    internal bool _g1828; // is multi-dimensional jarray
    internal bool _g1830 = false;
    internal bool _g332;
    internal bool _g333 = false; // contains indirection
    internal bool _g334 = false; // contains dereference
    internal string _g1821 = ""; // type name
    internal string _g1822 = ""; // template
    internal string _g1826 = "";
    internal int _g1829 = -1;
    internal List<TransferOption> _g1831 = new List<TransferOption>();
    internal bool _g1835; // is ClassicVector
    internal bool _g1836;
    internal bool _g1837; // is ClassicLinkedList
    internal bool _g1838; // is ClassicQueue
    internal bool _g1839; // is ClassicStack
    internal bool _g1840; // is ClassicMap
    internal bool _g1841;
    internal bool _g1842; // is ClassicSet
    internal bool _g1843;
    internal bool _g1844; // is iterator type
    internal bool _g1845;
    internal bool _g1846; // is ClassicMapIterator
    internal bool _g1847;
    internal bool _g1848;
    internal bool _g1849;
    internal bool _g1850; // java.util.ArrayList
    internal bool _g1851; // java.util.HashMap
    internal bool _g1852; // java.util.Map.Entry
    internal bool _g1853; // java.util.TreeMap
    internal bool _g1854; // java.util.Collection
    internal bool _g1855; // java.util.Iterator
    internal bool _g1856; // java.util.Stack
    internal bool _g1857; // java.util.TreeSet
    internal bool _g1858; // java.util.LinkedList
    internal bool _g1859; // java.util.HashSet
    internal bool _g1860; // StringBuilder
    internal bool _g1861; // Thread jvm
    internal bool _g1862; // Random jvm
    internal bool _g1863;
    internal bool _g1864; // Byte or SByte
    internal bool _g1865; // is integer value type
    internal bool _g1866; // is enum type
    internal UnsignedKind _g1867; // enum
    internal bool _g1868; // is double value type
    internal bool _g1869; // is float value type
    internal bool _g1870; // is string
    internal bool _g1871; // is boolean value type
    internal bool _g1872;
    internal TypeCategory _g1873; // type
    internal bool _g1874; // is Value2003Type or ValueCLIType
    internal bool _g1875;
    internal bool _g1876; // is enum type
    internal bool _g1877;
    internal bool _g1878;
    internal List<CMethodEmbeddedInFileExists> _g1727;
    internal bool _g1880;
    internal _g1820 _g1881; // first template argument
    internal bool _g1882;
    internal _g1820 _g1883;
    private static bool _resolvingElementType = false;

    internal _g1820()
    {
    }
    internal _g1820(string typeName, bool isTypeParameter, bool isConstant, bool keepOrder, TypeCategory typeKind, bool isStructInHeader, string templateArguments, string arrayDimensions, bool isJaggedArray, bool isMultiDimensional, bool isArray, int arrayRank, int templateIndex, bool resolveTemplate)
    {
        TypeKind kind;

        string trimmed;
        bool isTrimmed = _g1931.IsKnownType(typeName, out trimmed, out kind);
        if (isTrimmed)
        {
            this._g1821 = trimmed;
        }
        else
        {
            this._g1821 = typeName;
        }
        this._g1822 = templateArguments;
        this._g1829 = templateIndex;
        this._g1830 = resolveTemplate;
        this._g1866 = Statements.IsUnsignedType(typeName, out this._g1867);
        string lookupName;
        if (isTrimmed)
        {
            lookupName = this._g1821;
        }
        else
        {
            lookupName = DorbevoConvertUtil.MapClassicTypeToStdType(this._g1821, this._g1822, out this._g1836, out this._g1843, out this._g1841, out this._g1847);
        }
        this._g1823 = DorbevoMemberReplacementManager.GetArrayIfExists(lookupName, (this._g1822.Length > 0));
        this.CollectOperators();
        if (isArray)
        {
            this._g1824 = true;
            this._g1825 = arrayRank;
        }
        else if (arrayDimensions.Length > 0)
        {
            this._g1824 = true;
            this._g1827 = true;
            this._g1825 = 1 + Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(arrayDimensions, "][", false);
            this._g1828 = arrayDimensions.Contains(",");
            this._g1826 = arrayDimensions;
        }
        else
        {
            this._g1824 = false;
        }
        this._g1873 = typeKind;
        this._g1872 = isStructInHeader;
        DataType valueType;
        if (isTrimmed)
        {
            valueType = DataType.None;
        }
        else
        {
            valueType = _g1505._g1535(typeName);
            this._g1870 = this._g1826.Length == 0 && (typeName == "String" || (typeName == "sbyte" && this._g1872));
            if (this._g1870)
            {
                this._g1875 = true;
            }
            else
            {
                this._g1865 = _g1505._g1517(valueType);
                if (this._g1865)
                {
                    this._g1864 = valueType == DataType.Byte || valueType == DataType.SByte;
                }
            }
        }
        if (!this._g1870 && !this._g1865)
        {
            switch (valueType)
            {
            case DataType.Double:
                this._g1868 = true;
                break;
            case DataType.Float:
                this._g1869 = true;
                break;
            case DataType.String:
                this._g1870 = true;
                this._g1875 = true;
                break;
            case DataType.Boolean:
                this._g1871 = true;
                break;
            case DataType.Object:
                this._g1849 = true;
                break;
            default:
                this._g1874 = (this._g1873 == TypeCategory.Value2003Type || this._g1873 == TypeCategory.ValueCLIType);
                this._g1876 = isTrimmed && kind == TypeKind.EnumType;
                if (!this._g1876)
                {
                    this._g1875 = !SettingsLanguagesAndKeywords.HasValueSemantics(typeName);
                    bool has_copy_constructor;
                    bool has_assignment_operator;
                    bool has_destructor;
                    var operators = ParseTree.GetOverloadedOperators(typeName, out has_copy_constructor, out has_assignment_operator, out has_destructor);
                    if (operators != null)
                    {
                        this._g1831.AddRange(operators);
                        if (has_copy_constructor)
                        {
                            this._g332 = true;
                        }
                        if (has_assignment_operator)
                        {
                            this._g333 = true;
                        }
                        if (has_destructor)
                        {
                            this._g334 = true;
                        }
                    }
                }
                break;
            }
        }
        this._g1877 = isConstant;
        this._g1878 = keepOrder;
        this._g1845 = isTypeParameter;
        if (valueType == DataType.None)
        {
            string resolvedName;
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
            switch (resolvedName)
            {
            case "ClassicVector":
                this._g1835 = true;
                break;
            case "ClassicLinkedList":
                this._g1837 = true;
                break;
            case "ClassicQueue":
                this._g1838 = true;
                break;
            case "ClassicStack":
                this._g1839 = true;
                break;
            case "ClassicMap":
                this._g1840 = true;
                break;
            case "ClassicSet":
                this._g1842 = true;
                break;
            case "ClassicVectorIterator":
            case "ClassicQueueIterator":
            case "ClassicLinkedListIterator":
            case "ClassicStackIterator":
            case "ClassicSetIterator":
                this._g1844 = true;
                break;
            case "ClassicMapIterator":
                this._g1844 = true;
                this._g1846 = true;
                break;
            case "Thread":
                this._g1861 = true;
                break;
            case "StringBuilder":
                this._g1860 = true;
                break;
            case "java.util.LinkedList":
                this._g1858 = true;
                break;
            case "java.util.Stack":
                this._g1856 = true;
                break;
            case "java.util.TreeSet":
                this._g1857 = true;
                break;
            case "java.util.HashSet":
                this._g1859 = true;
                break;
            case "java.util.ArrayList":
                this._g1850 = true;
                break;
            case "java.util.Hashtable":
            case "java.util.HashMap":
                this._g1851 = true;
                break;
            case "java.util.Map.Entry":
                this._g1852 = true;
                break;
            case "java.util.TreeMap":
                this._g1853 = true;
                break;
            case "java.util.Collection":
                this._g1854 = true;
                break;
            case "java.util.Iterator":
                if (this._g1822.Length > 0)
                {
                    this._g1855 = true;
                }
                break;
            case "java.util.Random":
                this._g1862 = true;
                break;
            case "RuntimeException":
                this._g1848 = true;
                break;
            }
        }
        this._g1863 = this._g1855 || this._g1844 || this._g1845; // jvm Iterator, or parameter
        if (this._g1860) // StringBuilder
        {
            this._g1880 = true;
            this._g1727 = new List<CMethodEmbeddedInFileExists>();
            this._g1727.Add(new CMethodEmbeddedInFileExists("Item", 1, "char"));
        }
        else if (this._g1850 || this._g1851 || this._g1853) // jvm ArrayList HashMap TreeMap
        {
            this._g1880 = true;
            this._g1727 = new List<CMethodEmbeddedInFileExists>();
            string elementType;
            if (this._g1822.Length > 0)
            {
                elementType = DorbevoCommonForConvertCPlusToJava.ConvertEnumOrInterfaceNameFromAngleBrackets(this._g1822);
            }
            else
            {
                elementType = "Object";
            }
            this._g1727.Add(new CMethodEmbeddedInFileExists("Item", 1, elementType));
        }
        else if (ParseTree.HasIndexers(typeName))
        {
            this._g1880 = true;
            var members = ParseTree.GetIndexers(typeName);
            if (members != null)
            {
                this._g1727 = new List<CMethodEmbeddedInFileExists>();
                foreach (var member in members)
                {
                    this._g1727.Add(new CMethodEmbeddedInFileExists(member.FileName, member.MethodStart, member.MethodName));
                }
            }
        }
        if (this._g1877)
        {
            this._g333 = false;
            this._g334 = false;
        }
        if (templateArguments.Length > 0)
        {
            this._g1886();
        }
        else if (this._g1727 != null && !_resolvingElementType)
        {
            string elementName;
            string elementTemplate;
            string elementDimensions;
            DorbevoCommonForConvertCPlusToJava.StripArrayBrackets(this._g1727[0].MethodName, out elementName, out elementTemplate, out elementDimensions);
            var shortName = Constants.GetNamespaceFromParentChildString(_g1821);
            _resolvingElementType = (elementName == shortName || elementName.EndsWith("." + shortName));
            var elementKind = ParseTree.GetTypeCategory(elementName);
            this._g1881 = new _g1820(elementName, false, false, false, elementKind, false, elementTemplate, elementDimensions, false, false, false, 0, -1, false);
            _resolvingElementType = false;
        }
        if (this._g1882)
        {
            this._g1880 = true;
        }
    }
    internal void _g1886()
    {
        this._g1882 = DorbevoConvertUtil.IsIndexableCollectionType(this._g1821);
        if (this._g1882)
        {
            string firstArgument = DorbevoCommonForConvertCPlusToJava.ConvertEnumOrInterfaceNameFromAngleBrackets(this._g1822);
            if (firstArgument.Length == 0)
            {
                this._g1882 = false;
                return;
            }
            string argumentName; string argumentTemplate; string argumentDimensions;
            DorbevoCommonForConvertCPlusToJava.StripArrayBrackets(firstArgument, out argumentName, out argumentTemplate, out argumentDimensions);
            var argumentKind = ParseTree.GetTypeCategory(argumentName);
            this._g1883 = new _g1820(argumentName, false, false, false, argumentKind, false, argumentTemplate, argumentDimensions, false, false, false, 0, -1, false);
        }
    }
    private void CollectOperators()
    {
        if (this._g1823 != null)
        {
            string operatorName;
            foreach (DorbevoMemberReplacement method in this._g1823)
            {
                if (method.IsMethod && (Constants.StringStartsWithIgnoringCase(method.ClassMemberName, "operator", false, true)))
                {
                    operatorName = method.ClassMemberName.Replace(" ", "");
                    switch (operatorName)
                    {
                    case "operator+":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpAddition, method.NewClassMemberName, false));
                        }
                        else if (method.NumberOfArguments == 0)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpUnaryPlus, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator-":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpSubtraction, method.NewClassMemberName, false));
                        }
                        else if (method.NumberOfArguments == 0)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpUnaryNegation, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator*":
                        if (method.NumberOfArguments == 0)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpIndirection, method.NewClassMemberName, false));
                            this._g333 = true;
                        }
                        else if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpMultiply, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator->":
                        if (method.NumberOfArguments == 0)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpDereference, method.NewClassMemberName, false));
                            this._g334 = true;
                        }
                        break;
                    case "operator/":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpDivision, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator&":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpBitwiseAnd, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator|":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpBitwiseOr, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator^":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpExclusiveOr, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator++":
                        if (method.NumberOfArguments == 0)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpIncrement, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator--":
                        if (method.NumberOfArguments == 0)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpDecrement, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator==":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpEquality, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator!=":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpInequality, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator>":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpGreaterThan, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator>=":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpGreaterThanOrEqual, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator<":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpLessThan, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator<=":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpLessThanOrEqual, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator<<":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpLeftShift, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator>>":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpRightShift, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator&&":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpLogicalAnd, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator||":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpLogicalOr, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator!":
                        if (method.NumberOfArguments == 0)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpLogicalNot, method.NewClassMemberName, false));
                            this._g332 = true;
                        }
                        break;
                    case "operator%":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpModulus, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator~":
                        if (method.NumberOfArguments == 0)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpOnesComplement, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator+=":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpAdditionAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator-=":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpSubtractionAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator*=":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpMultiplyAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator/=":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpDivisionAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator^=":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpExclusiveOrAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator%=":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpModulusAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator&=":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpBitwiseAndAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator|=":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpBitWiseOrAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator<<=":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpLeftShiftAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    case "operator>>=":
                        if (method.NumberOfArguments == 1)
                        {
                            this._g1831.Add(new TransferOption(OperatorMapping.OpRightShiftAssignment, method.NewClassMemberName, false));
                        }
                        break;
                    }
                }
            } 
        }
    }
    internal void _g1887(ref string line, string context, bool isDefinition, bool inHeader, List<string> names, ref int position, ref int start, ref int end, StringBuilder output, ref bool changed, ref bool modified, bool operatorsOnly)
    {
        _g1820 data;
        if (this._g1829 > -1)
        {
            if (context.Length > 0)
            {
                string type_file = _g1931.GetExpressionTypeArguments(context, this._g1829);
                if (type_file.Length > 0)
                {
                    string argumentName, argumentTemplate, argumentDimensions;
                    DorbevoCommonForConvertCPlusToJava.StripArrayBrackets(type_file, out argumentName, out argumentTemplate, out argumentDimensions);
                    var argumentKind = ParseTree.GetTypeCategory(argumentName);
                    data = new _g1820(argumentName, false, false, false, argumentKind, false, argumentTemplate, argumentDimensions, false, false, false, 0, -1, false);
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
        else if (this._g1830)
        {
            var resolvedTemplate = _g1931.GetExpressionTypeArguments(context);
            data = new _g1820(this._g1821, this._g1845, this._g1877, this._g1878, this._g1873, this._g1872, resolvedTemplate, this._g1826, this._g1827, this._g1828, false, 0, -1, false);
        }
        else
        {
            data = this;
        }
        if (!operatorsOnly)
        {
            int innerStart; int innerEnd;
            if (LineBlockUtilities.IsParenthesizedAssignment(line, start, end, out innerStart, out innerEnd))
            {
                int nextEnd = innerEnd + 1;
                this._g1887(ref line, "", false, false, names, ref position, ref innerStart, ref nextEnd, output, ref changed, ref modified, false);
                return;
            }
        }
        string expression = line.Substring(start, end - start);
        bool first = true;
        while (first || data._g1882 || data._g1881 != null)
        {
            int openIndex, closeIndex, openItem, closeItem;
            if (first)
            {
                first = false;
            }
            else if (data._g1882) // jvm Map.entry
            {
                if (data._g1883 == null)
                {
                    return;
                }
                data = data._g1883;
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
            else if (data._g1881 != null)
            {
                data = data._g1881;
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
            if (operatorsOnly)
            {
                if (!data._g1877)
                {
                    if (data._g333)
                    {
                        foreach (TransferOption indirection in data._g1831)
                        {
                            if (indirection.Kind == OperatorMapping.OpIndirection)
                            {
                                DorbevoConvertUtil.ConvertIndirectionOperator(ref line, expression, data._g1821, indirection.Text, indirection.Enabled, ref start, ref end);
                                break;
                            }
                        }
                    }
                    if (data._g334)
                    {
                        foreach (TransferOption dereference in data._g1831)
                        {
                            if (dereference.Kind == OperatorMapping.OpDereference)
                            {
                                DorbevoConvertUtil.ConvertArrowOperator(ref line, expression, data._g1821, dereference.Text, ref start, ref end);
                                break;
                            }
                        }
                    }
                }
                continue;
            }
            if (data._g1873 == TypeCategory.RefCLIType) // [C++]CLI
            {
                CppLineConversions.RemoveHandleDereference(ref line, expression, ref start, ref end);
            }
            else
            {
                this.PrepareDeclaration(ref line, data, expression, ref start, ref end);
            }
            if (data._g1824)
            {
                if (end >= line.Length) 
                {
                    break;
                }
                else if (CppLineConversions.ConvertMallocToArrayCreation(ref line, expression, this._g1821, start))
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
                closeIndex = DorbevoCommonForConvertCPlusToJava.AdvanceIndexUsingIndexOfAndInterveningBrace(line, openIndex, BracketType.Square, data._g1825);
                if (closeIndex <= -1)
                {
                    break;
                }
                end = closeIndex + 1;
                expression += line.Substring(openIndex, 1 + closeIndex - openIndex);
            }
            if (data._g1823 != null) 
            {
                if (DorbevoMemberReplacementManager.ManageReplacementIfEnvironment(ref line, data._g1823, expression, ref start, ref end))
                {
                    return;
                }
            }
            if (data._g1865)
            {
                CppLineConversions.ConvertIntegerTruthTest(ref line, expression, ref start, ref end);
            }
            else if (data._g1868)
            {
                CppLineConversions.MakeTruthTestExplicit(ref line, expression, "0", "", false, ref start, ref end);
            }
            else if (data._g1875)
            {
                CppLineConversions.MakeTruthTestExplicit(ref line, expression, "null", "", data._g332, ref start, ref end);
            }
            else if (inHeader && data._g1872)
            {
                CppLineConversions.MakeTruthTestExplicit(ref line, expression, "null", "", false, ref start, ref end);
            }
            else if (data._g1870 && !inHeader)
            {
                CppLineConversions.MakeTruthTestExplicit(ref line, expression, "null", "", false, ref start, ref end);
            }
            else if (data._g1876)
            {
                CppLineConversions.ConvertEnumUsage(ref line, expression, ref start, ref end);
            }
            else if (data._g1869)
            {
                CppLineConversions.MakeTruthTestExplicit(ref line, expression, "0F", "", false, ref start, ref end);
                DorbevoCommonForConvertCPlusToJava.SpaceOutAssignment(ref line, expression);
                if (line.Substring(end).StartsWith(" ="))
                {
                    string value = line.Substring(end + 3).Trim().TrimEnd(';', ' ');
                    if (ConvertLiteral.IsNumber(value) && !ConvertLiteral.IsHexNumber(value))
                    {
                        line = line.TrimEnd(';', ' ') + "F;";
                    }
                }
            }
            if (!inHeader && (data._g1873 == TypeCategory.RefCLIType || data._g1873 == TypeCategory.ClassicType) && line.Trim() == "delete " + expression + ";")
            {
                string indent = Constants.GetWhitespaceAtStartOfString(line);
                line = indent + "if (" + expression + " != null)" + Constants.NewLineString + indent + DorbevoCommonForConvertCPlusToJava.Tab + expression + ".dispose();";
                start = line.LastIndexOf(expression);
                end = start + expression.Length;
                return;
            }
            if (data._g1880 && data._g1727 != null)
            {
                foreach (CMethodEmbeddedInFileExists member in data._g1727)
                {
                    ReplacementHelper.ReplaceIndexer(ref line, end, member.MethodStart, _g1739._g1769 + member.FileName, _g1739._g1796 + member.FileName);
                }
            }
            if (data._g1831.Count > 0)
            {
                Statements.UpdateOverLoadedCalls(ref line, expression, data._g1821, data._g1831, names, data._g1877, ref position, ref start, ref end);
            }
            if (data._g1870)
            {
                this.ConvertStringAccess(ref line, expression, ref changed, start, end);
            }
            if (data._g1866)
            {
                Statements.CastUnsignedLiteral(ref line, data._g1867, end);
            }
            if (data._g1871)
            {
                CppLineConversions.ConvertBooleanIntegerLiterals(ref line, expression, end);
            }
            else if (data._g1870)
            {
                bool flag = LineAnalysis.IsControlStatement(line);
                _g252._g268(ref line, expression, ref start, ref end);
                _g650._g691(ref line, expression, output, ref start, ref end, ref modified, flag);
                if (line.Substring(end).StartsWith(".erase("))
                {
                    Statements.TranslateArrayPointerSubstringOperator(ref line, expression, start, end, output, flag);
                }
            }
            else if (data._g1864)
            {
                CppLineConversions.CastCharLiteralAssignment(ref line, expression, data._g1821, end);
            }
            else if (data._g1849)
            {
                _g650._g665(ref line, inHeader, ref start, ref end);
            }
            else if (data._g1862)
            {
                _g650._g666(ref line, end);
            }
            else if (data._g1850)
            {
                _g650._g674(ref line, expression, start, end, data._g1822);
            }
            else if (data._g1851 || data._g1853)
            {
                _g650._g664(ref line, expression, false, start, end);
            }
            else if (data._g1854)
            {
                _g650._g695(ref line, expression, start, end);
            }
            else if (data._g1852)
            {
                _g650._g663(ref line, expression, start, end);
            }
            else if (data._g1855)
            {
                _g650._g662(ref line, end);
            }
            else if (data._g1856)
            {
                _g650._g661(ref line, expression, start, end);
            }
            else if (data._g1857)
            {
                _g650._g660(ref line, expression, start, end);
            }
            else if (data._g1858)
            {
                _g650._g659(ref line, expression, start, end);
            }
            else if (data._g1859)
            {
                _g650._g657(ref line, expression, start, end);
            }
            else if (data._g1860)
            {
                _g650._g656(ref line, expression, start, end);
            }
            else if (data._g1861)
            {
                _g650._g654(ref line, end);
            }
            else if (data._g1874)
            {
                Statements.SetAutomaticObjectClone(ref line, isDefinition, start, end);
            }
            else if (data._g1835)
            {
                _g252._g276(ref line, expression, data._g1822, ref start, ref end);
            }
            else if (data._g1837)
            {
                _g252._g273(ref line, ref start, ref end);
            }
            else if (data._g1838)
            {
                _g252._g270(ref line, ref start, ref end);
            }
            else if (data._g1839)
            {
                _g252._g271(ref line, ref start, ref end);
            }
            else if (data._g1840)
            {
                _g252._g275(ref line, expression, data._g1822, ref start, ref end);
            }
            else if (data._g1842)
            {
                _g252._g274(ref line, expression, data._g1822, ref start, ref end);
            }
            else if (data._g1844 || data._g1845)
            {
                _g252._g277(ref line, expression, data._g1845, data._g1845, data._g1846, ref start, ref end);
            }
            else if (data._g1848)
            {
                _g252._g272(ref line, end);
            }
        }
    }
    private void PrepareDeclaration(ref string line, _g1820 data, string name, ref int start, ref int end)
    {
        DorbevoCommonForConvertCPlusToJava.SpaceOutAssignment(ref line, name);
        if (data._g1827)
        {
            Constants.ReplaceVariant(ref line, "]=", "] =", true);
        }
        bool is_address = false;
        if (data._g1877 || data._g1870 || data._g1827)
        {
            if (data._g1827)
            {
                DorbevoConvertUtil.RemoveAddressOfAfterIndexedAssignment(ref line, name, start);
                DorbevoConvertUtil.RemoveDereferenceBeforeIndexer(ref line, name, ref start, ref end);
            }
            else if (line.Substring(end).StartsWith(" = &"))
            {
                Constants.ReplaceAt(ref line, end, " = &".Length, " = ");
            }
            is_address = DorbevoConvertUtil.RemovePointerDereference(ref line, name, ref start, ref end);
            if (data._g1827)
            {
                DorbevoConvertUtil.RemoveReferenceAmpersand(ref line, name, ref start, ref end);
            }
        }

        if (!data._g1870 && !data._g1827)
        {
            if (is_address || !data._g1877 || name == "this" || name == "super")
            {
                if (Settings.DetectAssignmentAndCopyConstruction && !data._g1870 && Constants.StringStartsWithIgnoringCase(line.TrimStart(new char[0]).Replace(" ", ""), name + "=", false, true))
                {
                    DorbevoConvertUtil.ConvertAssignmentToCopy(ref line, data._g1873, data._g1821, data._g1822);
                }
            }
        }
        if (data._g1875)
        {
            DorbevoConvertUtil.RemoveReferenceAmpersand(ref line, name, ref start, ref end);
            CppLineConversions.MakeTruthTestExplicit(ref line, name, "null", "", data._g332, ref start, ref end);
        }
    }
    private void ConvertStringAccess(ref string line, string name, ref bool changed, int start, int end)
    {
        if (line.Substring(end).StartsWith(".Length"))
        {
            ReplacementHelper.ReplaceProperty(ref line, "Length", "setLength", "length", end + 1);
        }
        string compact = line.Trim().Replace(" ", "");
        if (compact.EndsWith("]=0;"))
        {
            if (compact == name + "[0]=0;")
            {
                line = Constants.GetWhitespaceAtStartOfString(line) + name + " = null;";
            }
            else
            {
                int closeBracket = line.LastIndexOf("]");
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
