using System;
using System.Collections.Generic;

internal static class _g1505
    {
        internal static readonly List<string> _g1506 = new List<string>
        {
            "Capacity", "Count", "Length", "Index", "Width", "Height"
        };

        internal static readonly List<_g1501> _g1507 = new List<_g1501>
        {
            new _g1501("Count", _g1500.Int),
            new _g1501("ToInt16", _g1500.Short),
            new _g1501("ToInt32", _g1500.Int),
            new _g1501("ToInt64", _g1500.Long),
            new _g1501("ToUInt16", _g1500.UnsignedShort),
            new _g1501("ToUInt32", _g1500.UnsignedInt),
            new _g1501("ToUInt64", _g1500.UnsignedLong),
            new _g1501("IndexOf", _g1500.Int),
            new _g1501("IndexOfAny", _g1500.Int),
            new _g1501("LastIndexOf", _g1500.Int),
            new _g1501("LastIndexOfAny", _g1500.Int),
            new _g1501("getLength", _g1500.Int),
            new _g1501("Integer.valueOf", _g1500.Int),
            new _g1501("Short.valueOf", _g1500.Short),
            new _g1501("Long.valueOf", _g1500.Long),
            new _g1501("parseInt", _g1500.Int),
            new _g1501("parseShort", _g1500.Short),
            new _g1501("parseLong", _g1500.Long),
            new _g1501("parseUInt", _g1500.UnsignedInt),
            new _g1501("parseUShort", _g1500.UnsignedShort),
            new _g1501("parseULong", _g1500.UnsignedLong),
            new _g1501("indexOf", _g1500.Int),
            new _g1501("lastIndexOf", _g1500.Int)
        };

        internal static readonly List<string> _g1508 = new List<string>
        {
            "Name", "Text"
        };

        internal static readonly List<string> _g1509 = new List<string>
        {
            "Trim", "TrimEnd", "TrimStart", "ToUpper", "ToLower", "ToString",
            "trim", "toLowerCase", "toUpperCase", "toString"
        };

        internal static readonly List<string> _g1510 = new List<string>
        {
            "Substring", "Trim", "TrimEnd", "TrimStart",
            "substring", "replace", "insert"
        };

        internal static readonly List<string> _g1511 = new List<string>
        {
            "Enabled", "Visible"
        };

        internal static readonly List<string> _g1512 = new List<string>
        {
            "Contains", "Equals", "Exists", "StartsWith", "EndsWith",
            "contains", "equals", "exists", "startsWith", "endsWith"
        };

        internal static bool _g1513(string expression)
        {
            if (expression.Length == 0)
            {
                return false;
            }
            string typeName = _g1444(expression);
            if (typeName.Length > 0 && _g1535(typeName) == _g1500.Char)
            {
                return true;
            }
            return false;
        }

        private static bool IsCharExpression(string expression)
        {
            if (_g1303._g1321(expression))
            {
                return true;
            }
            if (expression.IndexOf('.') > -1 && expression[expression.Length - 1] == ')')
            {
                // properties of chars:
                int openIndex = _g1303._g1368(expression, expression.Length - 1, _g1302.Round);
                if (openIndex > -1)
                {
                    if (_g1689._g1698 == _g0.JavaCode || _g1689._g1697 == _g0.JavaCode)
                    {
                        if (expression.Substring(0, openIndex).EndsWith(".charAt"))
                        {
                            return true;
                        }
                    }

                    if (_g1689._g1698 == _g0.VisualBasicCode || _g1689._g1697 == _g0.VisualBasicCode)
                    {
                        if (expression.Substring(0, openIndex).EndsWith(".Chars"))
                        {
                            return true;
                        }
                    }
                }

                // functions that return characters:
                if (expression[0] == 'S')
                {
                    _g1303._g1349(ref expression, "System.", "", true, true, true);
                }
                if (expression.StartsWith("Char.ToUpper(") || expression.StartsWith("Char.ToLower(") ||
                    expression.StartsWith("char.ToUpper(") || expression.StartsWith("char.ToLower(") ||
                    expression.StartsWith("Character.ToUpper(") || expression.StartsWith("Character.ToLower("))
                {
                    int argumentsStart = expression.IndexOf('(');
                    int argumentsEnd = _g1303._g1367(expression, argumentsStart, _g1302.Round);
                    if (argumentsEnd > -1 && argumentsEnd == expression.Length - 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static void RemoveOuterParentheses(ref string expression)
        {
            if (expression[0] == '(' && expression[expression.Length - 1] == ')')
            {
                int closeIndex = _g1303._g1367(expression, 0, _g1302.Round);
                if (closeIndex == expression.Length - 1)
                {
                    expression = expression.Substring(1, expression.Length - 2).Trim();
                }
            }
        }

        private static bool IsBooleanExpression(string expression)
        {
            if (_g1303._g1323(expression))
            {
                return true;
            }
            if (IsBooleanMember(expression))
            {
                return true;
            }
            return false;
        }

        // Checks for member functions and properties that evaluate to a boolean.
        private static bool IsBooleanMember(string expression)
        {
            if (expression.Length == 0)
            {
                return false;
            }
            if (expression[expression.Length - 1] == ')')
            {
                int openIndex = _g1303._g1368(expression, expression.Length - 1, _g1302.Round);
                if (openIndex > -1)
                {
                    string arguments = _g1303._g1399(expression, openIndex, _g1302.Round).Trim();
                    if (arguments.Length > 0)
                    {
                        string callee = expression.Substring(0, openIndex).TrimEnd();
                        foreach (string functionName in _g1512)
                        {
                            if (callee.EndsWith("." + functionName))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (string propertyName in _g1511)
                {
                    if (expression.EndsWith("." + propertyName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        internal static bool _g1514(string expression)
        {
            if (expression.Length == 0)
            {
                return false;
            }
            RemoveOuterParentheses(ref expression);

            // Concatenation operators are handled.
            char[] operators = new char[] {'+', '&'};
            foreach (char op in operators)
            {
                string[] operands = _g1303._g1356(expression, op);
                if (operands.Length > 1)
                {
                    for (int i = 0; i < operands.Length; i++)
                    {
                        if (!_g1514(operands[i].Trim()))
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }

            string typeName = _g1444(expression);
            if (typeName.Length > 0 && _g1535(typeName) == _g1500.String)
            {
                return true;
            }

            return false;
        }

        private static bool IsStringExpression(string expression)
        {
            // Concatenation operators are handled.
            char[] operators = new char[] {'+', '&'};
            foreach (char op in operators)
            {
                string[] operands = _g1303._g1356(expression, op);
                if (operands.Length > 1)
                {
                    for (int i = 0; i < operands.Length; i++)
                    {
                        if (!IsStringExpression(operands[i].Trim()))
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }

            if (_g1303._g1324(expression))
            {
                return true;
            }
            if (IsStringMember(expression))
            {
                return true;
            }
            return false;
        }

        // Checks for member functions and properties that evaluate to a string.
        private static bool IsStringMember(string expression)
        {
            if (expression.Length == 0)
            {
                return false;
            }

            if (expression[expression.Length - 1] == ')')
            {
                if (expression.EndsWith("()"))
                {
                    foreach (string functionName in _g1509)
                    {
                        if (expression.EndsWith("." + functionName + "()"))
                        {
                            return true;
                        }
                    }
                }

                int openIndex = _g1303._g1368(expression, expression.Length - 1, _g1302.Round);
                if (openIndex > -1)
                {
                    string arguments = _g1303._g1399(expression, openIndex, _g1302.Round).Trim();
                    if (arguments.Length > 0)
                    {
                        string callee = expression.Substring(0, openIndex).TrimEnd();
                        foreach (string functionName in _g1510)
                        {
                            if (callee.EndsWith("." + functionName))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (string propertyName in _g1508)
                {
                    if (expression.EndsWith("." + propertyName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        internal static bool _g1515(string expression)
        {
            _g1500 resultType = _g1500.None;
            _g1500 termType;
            return _g1515(expression, ref resultType, out termType);
        }

        private static bool _g1515(string expression, ref _g1500 resultType, out _g1500 termType)
        {
            termType = _g1500.None;
            if (expression.Length == 0)
            {
                return false;
            }

            RemoveOuterParentheses(ref expression);

            char[] operators = {'-', '+', '*', '/', '&', '|'};
            foreach (char op in operators)
            {
                string[] operands = _g1303._g1356(expression, op);
                if (operands.Length > 1)
                {
                    for (int i = 0; i < operands.Length; i++)
                    {
                        if (_g1515(operands[i].Trim(), ref resultType, out termType))
                        {
                            PromoteIntegralType(termType, ref resultType);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }

            string typeName, templateArguments, arrayDimensions;
            if (_g1445(expression, out typeName, out templateArguments, out arrayDimensions) && _g1517(typeName, out termType))
            {
                if (resultType == _g1500.None)
                {
                    resultType = termType;
                }
                return true;
            }
            return false;
        }

        private static bool GetIntegralType(string expression, ref _g1500 resultType, out _g1500 termType)
        {
            termType = _g1500.None;
            char[] operators = {'-', '+', '*', '/', '&', '|'};
            foreach (char op in operators)
            {
                string[] operands = _g1303._g1356(expression, op);
                if (operands.Length > 1)
                {
                    for (int i = 0; i < operands.Length; i++)
                    {
                        if (GetIntegralType(operands[i].Trim(), ref resultType, out termType))
                        {
                            PromoteIntegralType(termType, ref resultType);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }

            if (_g1158._g1164(expression))
            {
                termType = _g1500.Int;
                if (resultType == _g1500.None)
                {
                    resultType = termType;
                }
                return true;
            }
            else if (_g1158._g1165(expression))
            {
                termType = _g1500.Long;
                if (resultType == _g1500.None)
                {
                    resultType = termType;
                }
                return true;
            }

            if (GetIntegralMemberType(expression, out termType))
            {
                if (resultType == _g1500.None)
                {
                    resultType = termType;
                }
                return true;
            }
            return false;
        }

        // The largest integral type in an arithmetic expression determines the type of the result.
        private static void PromoteIntegralType(_g1500 termType, ref _g1500 resultType)
        {
            if (resultType != _g1500.UnsignedLong)
            {
                if (termType == _g1500.UnsignedLong)
                {
                    resultType = _g1500.UnsignedLong;
                }
                else if (resultType != _g1500.Long)
                {
                    if (termType == _g1500.Long)
                    {
                        resultType = _g1500.Long;
                    }
                    else if (resultType != _g1500.UnsignedInt)
                    {
                        if (termType == _g1500.UnsignedInt)
                        {
                            if (resultType == _g1500.SByte || resultType == _g1500.Short || resultType == _g1500.Int)
                            {
                                resultType = _g1500.Long;
                            }
                            else
                            {
                                resultType = _g1500.UnsignedInt;
                            }
                        }
                        else
                        {
                            resultType = _g1500.Int;
                        }
                    }
                }
            }
        }

        private static bool GetIntegralMemberType(string expression, out _g1500 type)
        {
            type = _g1500.None;
            if (expression.Length == 0)
            {
                return false;
            }

            if (expression[expression.Length - 1] == ')')
            {
                int openIndex = _g1303._g1368(expression, expression.Length - 1, _g1302.Round);
                if (openIndex == -1)
                {
                    return false;
                }

                string callee = expression.Substring(0, openIndex);
                foreach (_g1501 function in _g1507)
                {
                    if (_g1303._g1317(callee, function._g87, false, true))
                    {
                        type = function._g1503;
                        return true;
                    }
                }
            }
            else if (expression.IndexOf('.') > -1)
            {
                foreach (string propertyName in _g1506)
                {
                    if (_g1303._g1317(expression, "." + propertyName, false, true))
                    {
                        type = _g1500.Int;
                        return true;
                    }
                }
            }
            return false;
        }

        internal static bool _g1516(string expression)
        {
            _g1500 type;
            if (GetIntegralMemberType(expression, out type))
            {
                return true;
            }
            if (expression.EndsWith(".Value", StringComparison.Ordinal))
            {
                return true;
            }
            return false;
        }

        internal static bool _g1517(string typeName)
        {
            return _g1517(_g1535(typeName));
        }

        private static bool _g1517(string typeName, out _g1500 type)
        {
            _g1500 parsedType = _g1535(typeName);
            if (_g1517(parsedType))
            {
                type = parsedType;
                return true;
            }
            type = _g1500.None;
            return false;

        }

        internal static bool _g1517(_g1500 type)
        {
            switch (type)
            {
                case _g1500.Int:
                case _g1500.Long:
                case _g1500.Short:
                case _g1500.Byte:
                case _g1500.SByte:
                case _g1500.UnsignedInt:
                case _g1500.UnsignedLong:
                case _g1500.UnsignedShort:
                    return true;
            }
            return false;
        }

        internal static bool _g1519(string typeName)
        {
            return typeName.Length > 0 && (typeName == "Nullable" || typeName == "System.Nullable");
        }

        internal static bool _g1520(string typeName, string templateArgument)
        {
            _g1500 type; return _g1520(typeName, templateArgument, out type);
        }

        private static bool _g1520(string typeName, string templateArgument, out _g1500 type)
        {
            string effectiveTypeName;
            if (templateArgument.Length > 0)
            {
                if (_g1519(typeName))
                {
                    effectiveTypeName = _g1565._g1625(templateArgument);
                }
                else
                {
                    type = _g1500.None;
                    return false;
                }
            }
            else
            {
                effectiveTypeName = typeName;
            }

            return _g1517(effectiveTypeName, out type);
        }

        // the "is float" method
        internal static bool _g1521(string typeName, string templateArgument)
        {
            string effectiveTypeName;
            if (templateArgument.Length > 0)
            {
                if (_g1519(typeName))
                {
                    effectiveTypeName = _g1565._g1625(templateArgument);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                effectiveTypeName = typeName;
            }
            return _g1535(effectiveTypeName) == _g1500.Float;
        }

        // "is bool" method
        internal static bool _g1522(string typeName, string templateArgument)
        {
            string effectiveTypeName;
            if (templateArgument.Length > 0)
            {
                if (_g1519(typeName))
                {
                    effectiveTypeName = _g1565._g1625(templateArgument);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                effectiveTypeName = typeName;
            }
            return _g1535(effectiveTypeName) == _g1500.Boolean;
        }

        // "is char" method
        internal static bool _g1523(string typeName, string templateArgument)
        {
            string effectiveTypeName;
            if (templateArgument.Length > 0)
            {
                if (_g1519(typeName))
                {
                    effectiveTypeName = _g1565._g1625(templateArgument);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                effectiveTypeName = typeName;
            }
            return _g1535(effectiveTypeName) == _g1500.Char;
        }

        private static bool IsIntPtrName(string typeName)
        {
            return typeName == "IntPtr" || typeName == "System.IntPtr";
        }

        private static bool IsUIntPtrName(string typeName)
        {
            return typeName == "UIntPtr" || typeName == "System.UIntPtr";
        }

        // "is void ptr" method
        internal static bool _g1524(string typeName, string templateArgument)
        {
            string effectiveTypeName;
            if (templateArgument.Length > 0)
            {
                if (_g1519(typeName))
                {
                    effectiveTypeName = _g1565._g1625(templateArgument);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                effectiveTypeName = typeName;
            }
            return IsIntPtrName(effectiveTypeName);
        }

        // "is unsigned void ptr" method
        internal static bool _g1525(string typeName, string templateArgument)
        {
            string effectiveTypeName;
            if (templateArgument.Length > 0)
            {
                if (_g1519(typeName))
                {
                    effectiveTypeName = _g1565._g1625(templateArgument);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                effectiveTypeName = typeName;
            }
            return IsUIntPtrName(effectiveTypeName);
        }

        internal static bool _g1526(string typeName)
        {
            return _g1526(_g1535(typeName));
        }

        internal static bool _g1526(_g1500 type)
        {
            switch (type)
            {
                case _g1500.Int:
                case _g1500.Long:
                case _g1500.Short:
                case _g1500.Byte:
                case _g1500.SByte:
                case _g1500.UnsignedInt:
                case _g1500.UnsignedLong:
                case _g1500.UnsignedShort:
                    return true;
                case _g1500.Double:
                    return true;
                case _g1500.Float:
                    return true;
            }
            return false;
        }

        internal static bool _g1528(string typeName)
        {
            switch (_g1535(typeName))
            {
                case _g1500.Byte:
                case _g1500.UnsignedInt:
                case _g1500.UnsignedLong:
                case _g1500.UnsignedShort:
                    return true;
            }
            return false;
        }

        internal static bool _g1529(string typeName)
        {
            return _g1535(typeName) != _g1500.None;
        }

        internal static bool _g1530(string typeName)
        {
            return _g1530(_g1535(typeName));
        }

        internal static bool _g1531(string fullTypeName)
        {
            _g1500 type = _g1536(fullTypeName);
            return _g1530(type);
        }

        private static bool _g1530(_g1500 type)
        {
            if (_g1517(type))
            {
                return true;
            }
            switch (type)
            {
                case _g1500.Double:
                case _g1500.Float:
                case _g1500.Decimal:
                case _g1500.Char:
                case _g1500.Boolean:
                case _g1500.Date:
                case _g1500.IntPtr:
                case _g1500.UIntPtr:
                    return true;
            }
            return false;
        }

        internal static string _g1532(string typeName)
        {
            if (typeName.Length == 0)
            {
                return "";
            }

            if (typeName[0] == 'S' && typeName.StartsWith("System.", StringComparison.Ordinal))
            {
                return typeName;
            }
            switch (_g1535(typeName))
            {
                case _g1500.String:
                    return "System.String";
                case _g1500.Boolean:
                    return "System.Boolean";
                case _g1500.Byte:
                    return "System.Byte";
                case _g1500.Char:
                    return "System.Char";
                case _g1500.Date:
                    return "System.DateTime";
                case _g1500.Decimal:
                    return "System.Decimal";
                case _g1500.Double:
                    return "System.Double";
                case _g1500.Float:
                    return "System.Single";
                case _g1500.Int:
                    return "System.Int32";
                case _g1500.Long:
                    return "System.Int64";
                case _g1500.Object:
                    return "System.Object";
                case _g1500.SByte:
                    return "System.SByte";
                case _g1500.Short:
                    return "System.Int16";
                case _g1500.UnsignedInt:
                    return "System.UInt32";
                case _g1500.UnsignedLong:
                    return "System.UInt64";
                case _g1500.UnsignedShort:
                    return "System.UInt16";
                case _g1500.IntPtr:
                    return "System.IntPtr";
                case _g1500.UIntPtr:
                    return "System.UIntPtr";
            }
            return "";
        }

        internal static _g1500 _g1535(string typeName)
        {
            if (typeName.Length == 0)
            {
                return _g1500.None;
            }
            switch (typeName)
            {
                case "Integer":
                case "int":
                case "Int32":
                case "System.Int32":
                    return _g1500.Int;
                case "Long":
                case "long":
                case "Int64":
                case "System.Int64":
                    return _g1500.Long;
                case "Short":
                case "short":
                case "Int16":
                case "System.Int16":
                    return _g1500.Short;
                case "Byte":
                case "byte":
                case "System.Byte":
                    return _g1500.Byte;
                case "SByte":
                case "sbyte":
                case "System.SByte":
                    return _g1500.SByte;

                case "Double":
                case "double":
                case "System.Double":
                    return _g1500.Double;
                case "Single":
                case "float":
                case "System.Single":
                    return _g1500.Float;
                case "Decimal":
                case "decimal":
                case "System.Decimal":
                case "BigDecimal":
                case "java.math.BigDecimal":
                    return _g1500.Decimal;
                case "Char":
                case "char":
                case "wchar_t":
                case "System.Char":
                    return _g1500.Char;
                case "String":
                case "string":
                case "System.String":
                    return _g1500.String;
                case "Boolean":
                case "boolean":
                case "bool":
                case "System.Boolean":
                    return _g1500.Boolean;
                case "Date":
                case "java.util.Date":
                case "DateTime":
                case "System.DateTime":
                    return _g1500.Date;
                case "object":
                case "Object":
                case "System.Object":
                    return _g1500.Object;
                case "UInteger":
                case "UInt32":
                case "uint":
                case "System.UInt32":
                    return _g1500.UnsignedInt;
                case "ULong":
                case "UInt64":
                case "ulong":
                case "System.UInt64":
                    return _g1500.UnsignedLong;
                case "UShort":
                case "UInt16":
                case "ushort":
                case "System.UInt16":
                    return _g1500.UnsignedShort;
                case "IntPtr":
                case "System.IntPtr":
                    return _g1500.IntPtr;
                case "UIntPtr":
                case "System.UIntPtr":
                    return _g1500.UIntPtr;
            }
            return _g1500.None;
        }

        internal static _g1500 _g1536(string fullTypeName)
        {
            if (fullTypeName.Length == 0)
            {
                return _g1500.None;
            }
            switch (fullTypeName)
            {
                case "System.Int32":
                    return _g1500.Int;
                case "System.Int64":
                    return _g1500.Long;
                case "System.Int16":
                    return _g1500.Short;
                case "System.Byte":
                    return _g1500.Byte;
                case "System.SByte":
                    return _g1500.SByte;
                case "System.Double":
                    return _g1500.Double;
                case "System.Single":
                    return _g1500.Float;
                case "System.Decimal":
                    return _g1500.Decimal;
                case "System.Char":
                    return _g1500.Char;
                case "System.String":
                    return _g1500.String;
                case "System.Boolean":
                    return _g1500.Boolean;
                case "System.DateTime":
                    return _g1500.Date;
                case "System.Object":
                    return _g1500.Object;
                case "System.UInt32":
                    return _g1500.UnsignedInt;
                case "System.UInt64":
                    return _g1500.UnsignedLong;
                case "System.UInt16":
                    return _g1500.UnsignedShort;
                case "System.IntPtr":
                    return _g1500.IntPtr;
                case "System.UIntPtr":
                    return _g1500.UIntPtr;
            }
            return _g1500.None;
        }

        internal static bool _g1537(string typeName)
        {
            switch (typeName)
            {
                case "int":
                    return true;
                case "long":
                    return true;
                case "short":
                    return true;
                case "byte":
                    return true;
                case "sbyte":
                    return true;
                case "double":
                    return true;
                case "float":
                    return true;
                case "char":
                    return true;
                case "boolean":
                    return true;
            }
            return false;
        }

        internal static string _g1538(_g1500 type)
        {
            switch (type)
            {
                case _g1500.Int:
                    if (_g1689._g1697 == _g0.VisualBasicCode)
                    {
                        return "Integer";
                    }
                    return "int";
                case _g1500.Long:
                    if (_g1689._g1697 == _g0.VisualBasicCode)
                    {
                        return "Long";
                    }
                    return "long";
                case _g1500.Short:
                    if (_g1689._g1697 == _g0.VisualBasicCode)
                    {
                        return "Short";
                    }
                    return "short";
                case _g1500.Byte:
                    if (_g1689._g1697 == _g0.VisualBasicCode || _g1689._g1697 == _g0.CPlusCode)
                    {
                        return "Byte";
                    }
                    if (_g1689._g1697 == _g0.JavaCode)
                    {
                        return "byte";
                    }
                    return "byte";
                case _g1500.SByte:
                    if (_g1689._g1697 == _g0.VisualBasicCode || _g1689._g1697 == _g0.CPlusCode)
                    {
                        return "SByte";
                    }
                    if (_g1689._g1697 == _g0.JavaCode)
                    {
                        return "sbyte";
                    }
                    return "sbyte";
                case _g1500.Double:
                    if (_g1689._g1697 == _g0.VisualBasicCode)
                    {
                        return "Double";
                    }
                    return "double";
                case _g1500.Float:
                    if (_g1689._g1697 == _g0.VisualBasicCode)
                    {
                        return "Single";
                    }
                    return "float";
                case _g1500.Decimal:
                    if (_g1689._g1697 == _g0.VisualBasicCode || _g1689._g1697 == _g0.CPlusCode)
                    {
                        return "Decimal";
                    }
                    if (_g1689._g1697 == _g0.JavaCode)
                    {
                        return "java.math.BigDecimal";
                    }
                    return "decimal";
                case _g1500.Char:
                    if (_g1689._g1697 == _g0.VisualBasicCode || _g1689._g1697 == _g0.CPlusCode)
                    {
                        return "Char";
                    }
                    return "char";
                case _g1500.String:
                    if (_g1689._g1697 == _g0.CSharpCode)
                    {
                        return "string";
                    }
                    return "String";
                case _g1500.Boolean:
                    if (_g1689._g1697 == _g0.VisualBasicCode)
                    {
                        return "Boolean";
                    }
                    if (_g1689._g1697 == _g0.JavaCode)
                    {
                        return "boolean";
                    }
                    return "bool";
                case _g1500.Date:
                    if (_g1689._g1697 == _g0.VisualBasicCode)
                    {
                        return "Date";
                    }
                    if (_g1689._g1697 == _g0.JavaCode)
                    {
                        return "java.util.Date";
                    }
                    return "DateTime";
                case _g1500.Object:
                    if (_g1689._g1697 == _g0.CSharpCode)
                    {
                        return "object";
                    }
                    return "Object";
                case _g1500.UnsignedInt:
                    if (_g1689._g1697 == _g0.VisualBasicCode)
                    {
                        return "UInteger";
                    }
                    if (_g1689._g1697 == _g0.JavaCode)
                    {
                        return "uint";
                    }
                    if (_g1689._g1697 == _g0.CPlusCode)
                    {
                        return "UInt32";
                    }
                    return "uint";
                case _g1500.UnsignedLong:
                    if (_g1689._g1697 == _g0.VisualBasicCode)
                    {
                        return "ULong";
                    }
                    if (_g1689._g1697 == _g0.JavaCode)
                    {
                        return "ulong";
                    }
                    if (_g1689._g1697 == _g0.CPlusCode)
                    {
                        return "UInt64";
                    }
                    return "ulong";
                case _g1500.UnsignedShort:
                    if (_g1689._g1697 == _g0.VisualBasicCode)
                    {
                        return "UShort";
                    }
                    if (_g1689._g1697 == _g0.JavaCode)
                    {
                        return "ushort";
                    }
                    if (_g1689._g1697 == _g0.CPlusCode)
                    {
                        return "UInt16";
                    }
                    return "ushort";
            }
            return "";
        }

        internal static string _g1539(string literal)
        {
            if (_g1158._g1163(literal))
            {
                return _g1538(_g1500.Double);
            }
            if (_g1158._g1172(literal) > _g1158._g1170(literal) || literal.IndexOf('.') > -1)
            {
                return _g1538(_g1500.Double);
            }
            return _g1538(_g1500.Int);
        }

        internal static _g1500 _g1540(string expression)
        {
            return _g1535(_g1444(expression));
        }

        private static string GetSimpleExpressionTypeName(string expression)
        {
            if (IsBooleanExpression(expression))
            {
                return _g1538(_g1500.Boolean);
            }
            if (IsStringExpression(expression))
            {
                return _g1538(_g1500.String);
            }
            if (IsCharExpression(expression))
            {
                return _g1538(_g1500.Char);
            }

            _g1500 termType;
            _g1500 resultType = _g1500.None;
            if (GetIntegralType(expression, ref resultType, out termType))
            {
                return _g1538(resultType);
            }

            _g1500 literalType;
            if (_g1158._g1161(expression, out literalType))
            {
                if (literalType != _g1500.None)
                {
                    return _g1538(literalType);
                }
                return _g1539(expression);
            }

            if (expression.IndexOf('.') > 0 && expression.EndsWith(".Zero"))
            {
                if (expression == "IntPtr.Zero" || expression == "System.IntPtr.Zero")
                {
                    return "System.IntPtr";
                }
                else if (expression == "UIntPtr.Zero" || expression == "System.UIntPtr.Zero")
                {
                    return "System.UIntPtr";
                }
            }
            return "";
        }

        internal static string _g1444(string expression)
        {
            if (expression.Length == 0)
            {
                return "";
            }
            RemoveOuterParentheses(ref expression);

            string simpleTypeName = GetSimpleExpressionTypeName(expression);
            if (simpleTypeName.Length > 0)
            {
                return simpleTypeName;
            }

            string typeName, templateArguments, arrayDimensions;
            if (ParseConversionExpression(expression, out typeName, out templateArguments, out arrayDimensions))
            {
                return typeName;
            }
            if (expression.StartsWith("new ", StringComparison.Ordinal) || expression.StartsWith("gcnew ", StringComparison.Ordinal) || expression.StartsWith("New ", StringComparison.Ordinal))
            {
                ParseNewExpression(expression, out typeName, out templateArguments, out arrayDimensions);
                return typeName;
            }
            if (expression.EndsWith(".argvalue", StringComparison.Ordinal))
            {
                expression = _g1303._g1394(expression);
            }

            string operandTypeName = GetOperatorOperandTypeName(expression);
            if (operandTypeName.Length > 0)
            {
                return _g1444(operandTypeName);
            }

            string resolvedTypeName = _g1423._g1444(expression);
            if (resolvedTypeName.Length > 0)
            {
                return resolvedTypeName;
            }

            return "";
        }

        internal static bool _g1445(string expression, out string typeName, out string templateArguments, out string arrayDimensions)
        {
            typeName = "";
            templateArguments = "";
            arrayDimensions = "";
            if (expression.Length == 0)
            {
                return false;
            }

            RemoveOuterParentheses(ref expression);

            string simpleTypeName = GetSimpleExpressionTypeName(expression);
            if (simpleTypeName.Length > 0)
            {
                typeName = simpleTypeName;
                return true;
            }

            if (ParseConversionExpression(expression, out typeName, out templateArguments, out arrayDimensions))
            {
                return true;
            }
            if (expression.StartsWith("new ", StringComparison.Ordinal) || expression.StartsWith("gcnew ", StringComparison.Ordinal) || expression.StartsWith("New ", StringComparison.Ordinal))
            {
                ParseNewExpression(expression, out typeName, out templateArguments, out arrayDimensions);
                return true;
            }
            if (expression.EndsWith(".argvalue", StringComparison.Ordinal))
            {
                expression = _g1303._g1394(expression);
            }

            string operandTypeName = GetOperatorOperandTypeName(expression);
            if (operandTypeName.Length > 0)
            {
                return _g1445(operandTypeName, out typeName, out templateArguments, out arrayDimensions);
            }

            if (_g1423._g1445(expression, out typeName, out templateArguments, out arrayDimensions))
            {
                return true;
            }

            return false;
        }

        private static string GetOperatorOperandTypeName(string expression)
        {
            if (_g1689._g1698 == _g0.VisualBasicCode)
            {
                return "";
            }

            int operatorIndex = expression.IndexOfAny(new char[] {'+', '-', '*', '/'});
            if (operatorIndex > -1 && operatorIndex < expression.Length - 1)
            {
                if (_g1303._g1377(expression, operatorIndex) == false)
                {
                    // skip the member operator:
                    if (expression[operatorIndex] != '-' || expression[operatorIndex + 1] != '>')
                    {
                        int commaIndex = _g1303._g1358(expression, ',', 0, false);
                        if (commaIndex == -1)
                        {
                            string leftOperand = expression.Substring(0, operatorIndex).TrimEnd();
                            if (_g1565._g1604(leftOperand))
                            {
                                return leftOperand;
                            }
                            if (leftOperand.EndsWith(")"))
                            {
                                int openIndex = _g1303._g1368(leftOperand, leftOperand.Length - 1, _g1302.Round);
                                if (openIndex > -1)
                                {
                                    string callee = leftOperand.Substring(0, openIndex).TrimEnd();
                                    if (_g1565._g1604(callee))
                                    {
                                        return leftOperand;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return "";
        }

        private static void ParseNewExpression(string expression, out string typeName, out string templateArguments, out string arrayDimensions)
        {
            templateArguments = "";
            arrayDimensions = "";
            int spaceIndex = expression.IndexOf(' ');
            typeName = _g1303._g1392(expression.Substring(spaceIndex + 1));
            int typeNameIndex = expression.IndexOf(typeName, spaceIndex);
            int afterTypeNameIndex = typeNameIndex + typeName.Length;
            if (afterTypeNameIndex < expression.Length)
            {
                char nextChar = _g1303._g1386(expression, afterTypeNameIndex);
                if (nextChar == '<')
                {
                    int openIndex = expression.IndexOf('<', afterTypeNameIndex);
                    int closeIndex = _g1303._g1404(expression, openIndex);
                    if (closeIndex > -1)
                    {
                        templateArguments = expression.Substring(openIndex, 1 + closeIndex - openIndex);
                        return;
                    }
                }
                else if (expression.Substring(afterTypeNameIndex).StartsWith("(Of "))
                {
                    int openIndex = expression.IndexOf('(', afterTypeNameIndex);
                    int closeIndex = _g1303._g1367(expression, openIndex, _g1302.Round);
                    if (closeIndex > -1)
                    {
                        templateArguments = expression.Substring(openIndex, 1 + closeIndex - openIndex);
                        return;
                    }
                }
                else if (nextChar == '[')
                {
                    int openIndex = expression.IndexOf('[', afterTypeNameIndex);
                    int closeIndex = _g1303._g1407(expression, openIndex, _g1302.Square);
                    if (closeIndex > -1)
                    {
                        string brackets = expression.Substring(openIndex, 1 + closeIndex - openIndex);
                        arrayDimensions = _g1303._g1333(brackets, "[],");
                    }
                }
            }
        }

        private static bool ParseConversionExpression(string expression, out string typeName, out string templateArguments, out string arrayDimensions)
        {
            typeName = "";
            templateArguments = "";
            arrayDimensions = "";
            if (expression.IndexOf('(') == -1)
            {
                return false;
            }

            if (expression.IndexOf('.') > -1 && expression[0] == 'S' && expression.StartsWith("System."))
            {
                expression = expression.Substring("System.".Length);
            }

            if (expression.IndexOf('.') > -1 && expression.IndexOf("Convert.To") > -1 && expression.StartsWith("Convert.To"))
            {
                int dotIndex = expression.IndexOf('.');
                string functionName = _g1303._g1391(expression.Substring(dotIndex + 1));
                switch (functionName)
                {
                    case "ToString":
                        typeName = _g1538(_g1500.String);
                        break;
                    case "ToBoolean":
                        typeName = _g1538(_g1500.Boolean);
                        break;
                    case "ToDouble":
                        typeName = _g1538(_g1500.Double);
                        break;
                    case "ToSingle":
                        typeName = _g1538(_g1500.Float);
                        break;
                    case "ToChar":
                        typeName = _g1538(_g1500.Char);
                        break;
                    case "ToDateTime":
                        typeName = _g1538(_g1500.Date);
                        break;
                    case "ToDecimal":
                        typeName = _g1538(_g1500.Decimal);
                        break;
                    case "ToInt32":
                        typeName = _g1538(_g1500.Int);
                        break;
                    case "ToInt16":
                        typeName = _g1538(_g1500.Short);
                        break;
                    case "ToInt64":
                        typeName = _g1538(_g1500.Long);
                        break;
                    case "ToByte":
                        typeName = _g1538(_g1500.Byte);
                        break;
                    case "ToSByte":
                        typeName = _g1538(_g1500.SByte);
                        break;
                    case "ToUInt32":
                        typeName = _g1538(_g1500.UnsignedInt);
                        break;
                    case "ToUInt16":
                        typeName = _g1538(_g1500.UnsignedShort);
                        break;
                    case "ToUInt64":
                        typeName = _g1538(_g1500.UnsignedLong);
                        break;
                }

                if (typeName.Length > 0)
                {
                    int openIndex = expression.IndexOf('(');
                    if (openIndex == -1)
                    {
                        return false;
                    }
                    int closeIndex = _g1303._g1367(expression, openIndex, _g1302.Round);
                    if (closeIndex != expression.Length - 1)
                    {
                        // the function call is only part of the expression:
                        return false;
                    }
                    return true;
                }
            }

            if (expression.IndexOf('.') > -1 && expression.IndexOf(".parse") > -1)
            {
                if (expression.StartsWith("Boolean.parseBoolean(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.Boolean);
                }
                else if (expression.StartsWith("Double.parseDouble(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.Double);
                }
                else if (expression.StartsWith("Float.parseFloat(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.Float);
                }
                else if (expression.StartsWith("Character.parseChar(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.Char);
                }
                else if (expression.StartsWith("Integer.parseInt(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.Int);
                }
                else if (expression.StartsWith("Short.parseShort(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.Short);
                }
                else if (expression.StartsWith("Long.parseLong(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.Long);
                }
                else if (expression.StartsWith("UInteger.parseUInt(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.UnsignedInt);
                }
                else if (expression.StartsWith("UShort.parseUShort(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.UnsignedShort);
                }
                else if (expression.StartsWith("ULong.parseULong(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.UnsignedLong);
                }
                else if (expression.StartsWith("Byte.parseByte(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.Byte);
                }
                else if (expression.StartsWith("SByte.parseSByte(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.SByte);
                }

                if (typeName.Length > 0)
                {
                    int openIndex = expression.IndexOf('(');
                    if (openIndex == -1)
                    {
                        return false;
                    }
                    int closeIndex = _g1303._g1367(expression, openIndex, _g1302.Round);
                    if (closeIndex != expression.Length - 1)
                    {
                        // the function call is only part of the expression:
                        return false;
                    }
                    return true;
                }
            }

            if (expression.IndexOf('.') > -1 && expression.IndexOf(".Parse") > -1)
            {
                if (expression.StartsWith("bool.Parse(", StringComparison.Ordinal) || expression.StartsWith("Boolean.Parse(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.Boolean);
                }
                else if (expression.StartsWith("double.Parse(", StringComparison.Ordinal) || expression.StartsWith("Double.Parse(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.Double);
                }
                else if (expression.StartsWith("float.Parse(", StringComparison.Ordinal) || expression.StartsWith("Single.Parse(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.Float);
                }
                else if (expression.StartsWith("char.Parse(", StringComparison.Ordinal) || expression.StartsWith("Char.Parse(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.Char);
                }
                else if (expression.StartsWith("Date.Parse(", StringComparison.Ordinal) || expression.StartsWith("DateTime.Parse(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.Date);
                }
                else if (expression.StartsWith("decimal.Parse(", StringComparison.Ordinal) || expression.StartsWith("Decimal.Parse(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.Decimal);
                }
                else if (expression.StartsWith("int.Parse(", StringComparison.Ordinal) || expression.StartsWith("Integer.Parse(", StringComparison.Ordinal) ||
                    expression.StartsWith("Int32.Parse(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.Int);
                }
                else if (expression.StartsWith("short.Parse(", StringComparison.Ordinal) || expression.StartsWith("Short.Parse(", StringComparison.Ordinal) ||
                    expression.StartsWith("Int16.Parse(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.Short);
                }
                else if (expression.StartsWith("long.Parse(", StringComparison.Ordinal) || expression.StartsWith("Long.Parse(", StringComparison.Ordinal) ||
                    expression.StartsWith("Int64.Parse(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.Long);
                }
                else if (expression.StartsWith("byte.Parse(", StringComparison.Ordinal) || expression.StartsWith("Byte.Parse(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.Byte);
                }
                else if (expression.StartsWith("sbyte.Parse(", StringComparison.Ordinal) || expression.StartsWith("SByte.Parse(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.SByte);
                }
                else if (expression.StartsWith("uint.Parse(", StringComparison.Ordinal) || expression.StartsWith("UInteger.Parse(", StringComparison.Ordinal) ||
                    expression.StartsWith("UInt32.Parse(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.UnsignedInt);
                }
                else if (expression.StartsWith("ushort.Parse(", StringComparison.Ordinal) || expression.StartsWith("UShort.Parse(", StringComparison.Ordinal) ||
                    expression.StartsWith("UInt16.Parse(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.UnsignedShort);
                }
                else if (expression.StartsWith("ulong.Parse(", StringComparison.Ordinal) || expression.StartsWith("ULong.Parse(", StringComparison.Ordinal) ||
                    expression.StartsWith("UInt64.Parse(", StringComparison.Ordinal))
                {
                    typeName = _g1538(_g1500.UnsignedLong);
                }

                if (typeName.Length > 0)
                {
                    int openIndex = expression.IndexOf('(');
                    if (openIndex == -1)
                    {
                        return false;
                    }
                    int closeIndex = _g1303._g1367(expression, openIndex, _g1302.Round);
                    if (closeIndex != expression.Length - 1)
                    {
                        // the function call is only part of the expression:
                        return false;
                    }
                    return true;
                }
            }

            // casts:
            if (expression[0] == '(')
            {
                string castType = _g1303._g1399(expression, 0, _g1302.Round).Trim();
                castType = castType.TrimEnd(new char[] {'*', '^', '&', '%'}); // pass over pointer operators, etc.
                string castTypeWithoutArray;
                if (castType.EndsWith("]"))
                {
                    int openBracketIndex = _g1303._g1368(castType, castType.Length - 1, _g1302.Square);
                    castTypeWithoutArray = castType.Substring(0, openBracketIndex).TrimEnd();
                }
                else
                {
                    castTypeWithoutArray = castType;
                }

                // remove the template arguments:
                string castTypeName;
                if (castTypeWithoutArray.EndsWith(">"))
                {
                    int openAngleIndex = _g1303._g1368(castTypeWithoutArray, castTypeWithoutArray.Length - 1, _g1302.Angle);
                    castTypeName = castTypeWithoutArray.Substring(0, openAngleIndex).TrimEnd();
                }
                else
                {
                    castTypeName = castTypeWithoutArray;
                }

                if (_g1565._g1604(castTypeName))
                {
                    _g1565._g1627(castType, out typeName, out templateArguments, out arrayDimensions);
                    return true;
                }
            }
            return false;
        }

        internal static string _g1545(string typeName, bool qualify)
        {
            if (typeName.IndexOf('.') > -1 && typeName.StartsWith("System."))
            {
                return typeName;
            }
            if (typeName.IndexOf('.') > -1 && typeName.StartsWith("java."))
            {
                return typeName;
            }

            string resolvedTypeName;
            _g1422 resolvedType;
            bool resolved = _g1931._g350(typeName, out resolvedTypeName, out resolvedType);
            if (resolved)
            {
                return resolvedTypeName;
            }

            return typeName;
        }
    }
