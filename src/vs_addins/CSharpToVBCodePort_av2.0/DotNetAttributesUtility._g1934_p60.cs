using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LangTrans
{
    internal static partial class _g1931
    {
        static internal void _g1498(string className, string oldName, string newName, string namespaceName)
        {
            _g1423._g1498(className, oldName, newName, namespaceName, _g340._g349,
                _variablesByNamespace, _variablesByName, _methodsByNamespace, _methodsByName);
        }

        static internal List<_g1888> _g1933
        {
            get
            {
                if (_scopedVariables.Count > 0 && _scopedVariables.Peek().Count > 0)
                {
                    return _scopedVariables.Peek();
                }
                return null;
            }
        }

        static internal void _g1934(string name,
            string namespaceName, bool isPublic, bool isPrivate,
            bool isProtected, bool isStatic, int requiredParameterCount, int parameterCount, _g1904[] parameters,
            bool isVariadic, string returnType, string className, string templateParameters, bool isVirtual, bool canBeReferenced, bool isAbstract, bool isOverride,
            TypeCategory returnKind, bool returnsPointer, int pointerLevel, bool isOperator,
            int lineNumber, bool isGenerated, bool isExplicitNamespace)
        {
            string namespaceKey;
            string ownerNamespace;

            if (isExplicitNamespace)
            {
                namespaceKey = namespaceName;
                ownerNamespace = namespaceKey;
            }
            else
            {
                if (namespaceName.Length == 0)
                {
                    namespaceKey = _g1055._g1132;
                    ownerNamespace = namespaceKey;
                    isStatic = true;
                }
                else
                {
                    namespaceKey = namespaceName;
                    ownerNamespace = _g1182._g1213;
                }
            }

            _g1910 method = new _g1910(name, namespaceKey, ownerNamespace,
                isPublic, isPrivate, isProtected, isStatic, requiredParameterCount, parameterCount, parameters,
                isVariadic, returnType, className, templateParameters, isVirtual, canBeReferenced, isAbstract, isOverride, returnKind, returnsPointer, pointerLevel, isOperator,
                lineNumber, isGenerated);

            if (!isExplicitNamespace)
            {
                if (!_methodsByNamespace.ContainsKey(ownerNamespace))
                {
                    _methodsByNamespace.Add(ownerNamespace, new List<_g1910>());
                }
                _methodsByNamespace[ownerNamespace].Add(method);
            }

            if (!isPrivate && !isProtected)
            {
                _methodsByName._g1415(method, name);
            }
        }

        #region _g1935

        static internal void _g1935(ref string line, string className, string baseClassName, bool isQualified,
            Dictionary<string, int> tempNameCounters, bool needsOpeningBrace, string indent, StringBuilder output,
            List<string> lines, ref int lineIndex, ref bool openingBraceAdded, bool strictScope,
            Dictionary<string, List<int>> excludedArguments, bool preScan)
        {
            if (_methodsByNamespace.Count == 0)
            {
                return;
            }

            string lookupKey;
            string scope;

            if (className.Length == 0)
            {
                lookupKey = _g1055._g1132;
                scope = _g1055._g1132;
            }
            else
            {
                if (isQualified)
                {
                    lookupKey = className;
                }
                else
                {
                    lookupKey = _g1182._g1213;
                }
                scope = className;
            }

            List<_g1910> methods;

            if (_methodsByNamespace.ContainsKey(lookupKey))
            {
                methods = _methodsByNamespace[lookupKey];
            }
            else
            {
                return;
            }

            for (int index = 0; index < methods.Count; ++index)
            {
                if (!preScan ||
                    (methods[index]._g1928 != null &&
                    (methods[index]._g1928._g333 || methods[index]._g1928._g334)))
                {
                    if (_g1303._g1358(line, methods[index]._g87, 0, false, true) != -1)
                    {
                        _g1910 method = methods[index];
                        bool isBaseConstructorCall;

                        if (method._g87 == baseClassName &&
                            line.TrimStart().StartsWith(_g1739._g1799 + "("))
                        {
                            isBaseConstructorCall = true;
                        }
                        else
                        {
                            isBaseConstructorCall = false;
                            if (_g1303._g1358(line, method._g87, 0) == -1)
                            {
                                continue;
                            }
                        }

                        string callName;
                        if (isBaseConstructorCall)
                        {
                            callName = _g1739._g1799;
                        }
                        else
                        {
                            callName = method._g87;
                        }

                        int position = -1;
                        int start, end;
                        string qualifier;

                        while ((position = _g903._g904(line,
                            callName,
                            Scope.ClassLevel,
                            position, method._g1896,
                            method._g1559,
                            method._g1892, method._g1895,
                            method._g897,
                            out qualifier, scope, out start, out end,
                            method._g1927,
                            false, strictScope,
                            CodeOrigin.UserCode)) > -1)
                        {
                            ConvertMethodCall(ref line, method, qualifier, callName,
                                ref position, ref start, ref end,
                                tempNameCounters, needsOpeningBrace, ref openingBraceAdded, indent, output,
                                lines, ref lineIndex, excludedArguments, preScan);
                        }
                    }
                }
            }
        }

        #endregion

        #region _g1936

        static internal void _g1936(ref string line, string className, string baseClassName,
            Dictionary<string, int> tempNameCounters, bool needsOpeningBrace, string indent, StringBuilder output,
            List<string> lines, ref int lineIndex, ref bool openingBraceAdded, bool strictScope,
            Dictionary<string, List<int>> excludedArguments, bool preScan)
        {
            if (_methodsByNamespace.Count == 0)
            {
                return;
            }

            if (className.Length == 0)
            {
                return;
            }

            //Get the parent namespace of the current namespace
            //of this file.
            string parentNamespace = _g1182._g1213;

            List<_g1910> methods;

            if (parentNamespace.IndexOf('.') > -1 &&
                _g1182._g1208.IndexOf('.') > -1)
            {
                int lastDot = parentNamespace.LastIndexOf('.');
                parentNamespace = parentNamespace.Substring(0, lastDot);

                if (_methodsByNamespace.ContainsKey(parentNamespace))
                {
                    methods = _methodsByNamespace[parentNamespace];
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }

            for (int index = 0; index < methods.Count; ++index)
            {
                if ((methods[index]._g1893 || methods[index]._g1894) &&
                    !methods[index]._g1896 && !methods[index]._g896)
                {
                    if (!preScan ||
                        (methods[index]._g1928 != null &&
                        (methods[index]._g1928._g333 || methods[index]._g1928._g334)))
                    {
                        if (_g1303._g1358(line, methods[index]._g87, 0, false, true) != -1)
                        {
                            _g1910 method = methods[index];
                            int position = -1;
                            int start, end;
                            string qualifier;

                            while ((position = _g903._g904(line,
                                        method._g87, Scope.Global, position,
                                        method._g1896, method._g1559, method._g1892,
                                        method._g1895, false, out qualifier, className,
                                        out start, out end,
                                        method._g1927,
                                        false,
                                        strictScope,
                                        CodeOrigin.UserCode)) > -1)
                            {
                                ConvertMethodCall(ref line, method, qualifier, method._g87,
                                    ref position, ref start, ref end,
                                    tempNameCounters, needsOpeningBrace, ref openingBraceAdded, indent, output,
                                    lines, ref lineIndex, excludedArguments, preScan);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region _g1937

        static internal void _g1937(ref string line, string className, string baseClassName,
            Dictionary<string, int> tempNameCounters, bool needsOpeningBrace, string indent, StringBuilder output,
            List<string> lines, ref int lineIndex, ref bool openingBraceAdded, bool strictScope,
            Dictionary<string, List<int>> excludedArguments, bool preScan)
        {
            //Get the parent namespace of the current namespace
            //of this file.
            if (_g1182._g1208.IndexOf('.') > -1)
            {
                string currentNamespace = _g1182._g1213;

                int lastDot = currentNamespace.LastIndexOf('.');
                string parentNamespace = currentNamespace.Substring(0, lastDot);

                if (_methodsByNamespace.ContainsKey(parentNamespace))
                {
                    List<_g1910> methods = _methodsByNamespace[parentNamespace];

                    for (int index = 0; index < methods.Count; ++index)
                    {
                        if (methods[index]._g1896 && !methods[index]._g896)
                        {
                            if (!preScan ||
                                (methods[index]._g1928 != null &&
                                (methods[index]._g1928._g333 || methods[index]._g1928._g334)))
                            {
                                if (_g1303._g1358(line, methods[index]._g87, 0, false, true) != -1)
                                {
                                    _g1910 method = methods[index];
                                    int position = -1;
                                    int start, end;
                                    string qualifier;

                                    while ((position = _g903._g904(line,
                                        method._g87,
                                        Scope.ClassLevel,
                                        position, method._g1896,
                                        method._g1559,
                                        method._g1892, method._g1895,
                                        false,
                                        out qualifier, className,
                                        out start, out end,
                                        method._g1927,
                                        false,
                                        strictScope,
                                        CodeOrigin.UserCode)) > -1)
                                    {
                                        ConvertMethodCall(ref line, method, qualifier, method._g87,
                                            ref position, ref start, ref end,
                                            tempNameCounters, needsOpeningBrace, ref openingBraceAdded, indent, output,
                                            lines, ref lineIndex, excludedArguments, preScan);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region _g1938

        static internal void _g1938(ref string line, string className, string parentClassName, string baseClassName,
            Dictionary<string, int> tempNameCounters, bool needsOpeningBrace, string indent, StringBuilder output,
            List<string> lines, ref int lineIndex, ref bool openingBraceAdded, bool strictScope,
            Dictionary<string, List<int>> excludedArguments, bool preScan)
        {
            if (_methodsByName._g1413 == 0)
            {
                return;
            }

            string scope;
            if (className.Length == 0)
            {
                scope = _g1055._g1132;
            }
            else
            {
                scope = className;
            }

            if (className.Length > 0 && !preScan &&
                _g1303._g1360(line, _g1739._g1801 + "(", 0, false, true) > -1 &&
                _g1303._g1358(line, className, 0, false, true) == -1)
            {
                List<_g1910> constructors = _methodsByName._g1416(className);

                if (constructors != null)
                {
                    foreach (_g1910 constructor in constructors)
                    {
                        if (constructor._g319 == className)
                        {
                            int position = -1;
                            int start, end;
                            string qualifier;

                            while ((position = _g903._g904(line,
                                _g1739._g1801,
                                Scope.ClassLevel,
                                position, constructor._g1896,
                                constructor._g1559,
                                constructor._g1892, constructor._g1895,
                                false,
                                out qualifier, scope,
                                out start, out end,
                                constructor._g1927,
                                false,
                                strictScope,
                                CodeOrigin.UserCode)) > -1)
                            {
                                ConvertMethodCall(ref line, constructor, qualifier, _g1739._g1801,
                                    ref position, ref start, ref end,
                                    tempNameCounters, needsOpeningBrace, ref openingBraceAdded, indent, output,
                                    lines, ref lineIndex, excludedArguments, false);
                            }
                        }
                    }
                }
            }

            if (parentClassName.Length > 0 && !preScan &&
                _g1303._g1360(line, _g1739._g1799 + "(", 0, false, true) > -1 &&
                _g1303._g1358(line, parentClassName, 0, false, true) == -1)
            {
                List<_g1910> constructors = _methodsByName._g1416(parentClassName);

                if (constructors != null)
                {
                    foreach (_g1910 constructor in constructors)
                    {
                        if (constructor._g319 == parentClassName)
                        {
                            int position = -1;
                            int start, end;
                            string qualifier;

                            while ((position = _g903._g904(line,
                                _g1739._g1799,
                                Scope.ClassLevel,
                                position, constructor._g1896,
                                constructor._g1559,
                                constructor._g1892, constructor._g1895,
                                false,
                                out qualifier, scope,
                                out start, out end,
                                constructor._g1927,
                                false,
                                strictScope,
                                CodeOrigin.UserCode)) > -1)
                            {
                                ConvertMethodCall(ref line, constructor, qualifier, _g1739._g1799,
                                    ref position, ref start, ref end,
                                    tempNameCounters, needsOpeningBrace, ref openingBraceAdded, indent, output,
                                    lines, ref lineIndex, excludedArguments, false);
                            }
                        }
                    }
                }
            }

            if (!preScan)
            {
                HashSet<string> visitedTypes = null;
                int newIndex = -1;

                while ((newIndex = _g1303._g1360(line, _g1739._g1782, newIndex + 1, false, true)) > -1)
                {
                    int typeStart = newIndex + _g1739._g1782.Length;
                    string typeName = _g1303._g1392(line.Substring(typeStart));

                    if (typeName.Length > 0)
                    {
                        if (visitedTypes == null)
                        {
                            visitedTypes = new HashSet<string>();
                            visitedTypes.Add(typeName);
                        }
                        else
                        {
                            if (visitedTypes.Contains(typeName))
                            {
                                continue;
                            }
                            visitedTypes.Add(typeName);
                        }

                        string constructorName = _g1303._g1395(typeName);
                        List<_g1910> constructors = _methodsByName._g1416(constructorName);

                        if (constructors != null)
                        {
                            foreach (_g1910 constructor in constructors)
                            {
                                if (constructor._g896 && _g1267._g1269(typeName, constructor._g1559))
                                {
                                    int position = -1;
                                    int start, end;
                                    string qualifier;

                                    while ((position = _g903._g904(line,
                                        constructor._g87,
                                        Scope.ClassLevel,
                                        position, constructor._g1896,
                                        constructor._g1559,
                                        constructor._g1892, constructor._g1895,
                                        false,
                                        out qualifier, scope,
                                        out start, out end,
                                        constructor._g1927,
                                        false,
                                        strictScope,
                                        CodeOrigin.UserCode)) > -1)
                                    {
                                        ConvertMethodCall(ref line, constructor, qualifier, constructor._g87,
                                            ref position, ref start, ref end,
                                            tempNameCounters, needsOpeningBrace, ref openingBraceAdded, indent, output,
                                            lines, ref lineIndex, excludedArguments, false);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            int dotIndex = -1;
            while ((dotIndex = _g1303._g1358(line, '.', dotIndex + 1, true)) > -1)
            {
                if (dotIndex == line.Length - 1)
                {
                    return;
                }

                int memberStart = dotIndex + 1;
                string memberName = _g1303._g1391(line.Substring(memberStart));

                if (memberName.Length == 0)
                {
                    continue;
                }

                List<_g1910> candidates = _methodsByName._g1416(memberName);

                if (candidates != null)
                {
                    foreach (_g1910 candidate in candidates)
                    {
                        if (candidate._g896)
                        {
                            continue;
                        }

                        if (preScan &&
                            !(candidate._g1928 != null &&
                            (candidate._g1928._g333 || candidate._g1928._g334)))
                        {
                            continue;
                        }

                        string qualifier;
                        int position, start, end;

                        if ((position = _g903._g904(line,
                            candidate._g87,
                            Scope.Global,
                            memberStart - 1, candidate._g1896,
                            candidate._g1559,
                            candidate._g1892, candidate._g1895,
                            candidate._g897,
                            out qualifier,
                            scope,
                            out start, out end,
                            candidate._g1927,
                            false,
                            strictScope,
                            CodeOrigin.UserCode)) == memberStart)
                        {
                            ConvertMethodCall(ref line, candidate, qualifier, candidate._g87,
                                ref position, ref start, ref end,
                                tempNameCounters, needsOpeningBrace, ref openingBraceAdded, indent, output,
                                lines, ref lineIndex, excludedArguments, preScan);
                            break;
                        }
                    }
                }

                dotIndex += memberName.Length - 1;
            }
        }

        #endregion

        static private void ConvertMethodCall(ref string line,
            _g1910 method,
            string qualifier, string callName,
            ref int position, ref int start, ref int end,
            Dictionary<string, int> tempNameCounters, bool needsOpeningBrace, ref bool openingBraceAdded,
            string indent, StringBuilder output, List<string> lines, ref int lineIndex,
            Dictionary<string, List<int>> excludedArguments, bool preScan)
        {
            if (preScan)
            {
                if (method._g1928 != null)
                {
                    int originalStart = start;
                    bool braceAdded = false;
                    bool statementAdded = false;

                    method._g1928._g1887(ref line, qualifier, method._g1896, true,
                        lines, ref lineIndex,
                        ref start, ref end,
                        output,
                        ref braceAdded,
                        ref statementAdded,
                        true);

                    position = position + (start - originalStart);
                }
                return;
            }

            if (_g1303._g1386(line, position + callName.Length) != '(')
            {
                if (method._g897)
                {
                    _g1004._g1013(ref line, callName, _g1739._g1796 + callName, _g1739._g1769 + callName, position);
                }
                return;
            }

            int openIndex = _g1303._g1358(line, "(", position);
            int closeIndex = _g1303._g1367(line, openIndex, BracketType.Round);

            if (closeIndex == -1)
            {
                return;
            }

            string arguments = _g1303._g1399(line, openIndex, BracketType.Round).Trim();

            if (arguments.Length > 0 && method._g1924 != null)
            {
                string[] argumentList = _g1303._g1356(arguments, ',');
                string newArguments = "";

                for (int index = 0; index < argumentList.Length; index++)
                {
                    if (index > 0)
                    {
                        newArguments += ", ";
                    }

                    argumentList[index] = argumentList[index].Trim();

                    if (method._g1924[index]._g1908 && argumentList[index].StartsWith("{"))
                    {
                        newArguments += _g1739._g1782 + " java.util.ArrayList<" + method._g1924[index]._g1909 +
                            ">(java.util.Arrays.asList(new " + method._g1924[index]._g1909 + "[] " +
                            argumentList[index] + "))";
                    }
                    else if (method._g1924[index]._g1905)
                    {
                        if (argumentList[index].StartsWith("tempRef_"))
                        {
                            newArguments += argumentList[index];
                        }
                        else
                        {
                            argumentList[index] = argumentList[index].TrimStart(' ', '&');

                            if (argumentList[index].EndsWith("." + JavaTargetHelperClasses.RefObjectArgValueFieldName))
                            {
                                newArguments += argumentList[index].Substring(0, argumentList[index].Length -
                                    (".".Length + JavaTargetHelperClasses.RefObjectArgValueFieldName.Length));
                            }
                            else
                            {
                                if (argumentList[index].EndsWith(".clone()"))
                                {
                                    argumentList[index] = argumentList[index].Substring(0, argumentList[index].Length - ".clone()".Length);
                                }

                                if (_g1565._g1604(argumentList[index]))
                                {
                                    bool inIfCondition = LineBlockUtilities.IsIfStatement(line);
                                    bool inElseIfCondition = !inIfCondition && LineBlockUtilities.IsElseIfStatement(line);
                                    bool inLoopCondition = !inIfCondition && !inElseIfCondition && LineBlockUtilities.IsWhileStatement(line);

                                    if (!inIfCondition && !inElseIfCondition && !inLoopCondition && _g181._g196(line))
                                    {
                                        newArguments += argumentList[index];
                                    }
                                    else
                                    {
                                        if (needsOpeningBrace && !openingBraceAdded)
                                        {
                                            output.Append(_g1303._g1308 + _g1565._g1595(indent + "{"));
                                            openingBraceAdded = true;
                                        }

                                        string lineIndent = _g1303._g1319(line);
                                        string tempName = _g807._g860(argumentList[index], true, tempNameCounters);

                                        string declaration = lineIndent + (inElseIfCondition ? _g1565._g1593 : "") +
                                            JavaTargetHelperClasses.RefObjectClassNamePackageQualified + "<" + method._g1924[index]._g1907 + "> " +
                                            tempName + " = new " +
                                            JavaTargetHelperClasses.RefObjectClassNamePackageQualified + "<" + method._g1924[index]._g1907 + ">(" +
                                            argumentList[index] + ");";
                                        declaration = _g1565._g1595(declaration);
                                        _g807._g838(ref declaration);

                                        if (inElseIfCondition)
                                        {
                                            LineBlockUtilities.AppendElseBlock(output, lines, lineIndex, lineIndent, new LastLineOfIfElseSequenceDelegate(LineBlockUtilities.FindLastLineOfIfElseSequence));
                                        }

                                        output.Append(_g1303._g1308 + declaration);
                                        newArguments += tempName;

                                        bool isConstant = _g1565._g1617(argumentList[index], new IsDefinedConstantOrEnumValue(_g1495)) ||
                                            _g1565._g1573(argumentList[index]);
                                        string assignBack = "";

                                        if (!isConstant)
                                        {
                                            assignBack = lineIndent + argumentList[index] + " = " + tempName + "." +
                                                JavaTargetHelperClasses.RefObjectArgValueFieldName + ";";
                                        }

                                        if (!inIfCondition && !inElseIfCondition && !inLoopCondition)
                                        {
                                            if (!isConstant)
                                            {
                                                bool inserted = false;
                                                int lastBreak = line.LastIndexOf(_g1303._g1308);

                                                if (lastBreak > -1)
                                                {
                                                    string lastStatement = line.Substring(lastBreak + _g1303._g1308.Length).TrimStart();

                                                    if (LineBlockUtilities.IsIfStatement(lastStatement) || LineBlockUtilities.IsElseIfStatement(lastStatement) || LineBlockUtilities.IsWhileStatement(lastStatement))
                                                    {
                                                        if (!assignBack.EndsWith(";"))
                                                        {
                                                            assignBack += ";";
                                                        }
                                                        line = line.Insert(lastBreak, _g1303._g1308 + assignBack);
                                                        inserted = true;
                                                    }
                                                }

                                                if (!inserted)
                                                {
                                                    lineIndex = lineIndex + 1;
                                                    lines.Insert(lineIndex, assignBack);
                                                }
                                            }
                                        }

                                        if (inIfCondition || inElseIfCondition || inLoopCondition)
                                        {
                                            int conditionOpen = line.IndexOf('(');
                                            string condition = _g1303._g1399(line, conditionOpen, BracketType.Round).Trim();
                                            int conditionIndex = line.IndexOf(condition, conditionOpen);
                                            string conditionName = _g1565._g1631;
                                            string conditionAssignment = conditionName + " = " + condition + ";";

                                            if (inLoopCondition)
                                            {
                                                line = lineIndent + "boolean " + conditionAssignment +
                                                    (isConstant ? "" : _g1303._g1308 + assignBack) +
                                                    _g1303._g1308 + lineIndent + _g1739._g1813 + " (" + conditionName + ")";

                                                bool needsBraces;
                                                int lastLoopLine = LineBlockUtilities.FindEndOfStatementBody(lines, lineIndex, out needsBraces);

                                                if (lastLoopLine > -1)
                                                {
                                                    if (needsBraces)
                                                    {
                                                        lines.Insert(lastLoopLine + 1, lineIndent + "}");
                                                        lines.Insert(lastLoopLine + 1, lineIndent + _g1565._g1593 + conditionAssignment);
                                                        lines.Insert(lastLoopLine, lineIndent + "{");
                                                    }
                                                    else
                                                    {
                                                        lines.Insert(lastLoopLine, lineIndent + _g1565._g1593 + conditionAssignment);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                string prefix = inElseIfCondition ? _g1565._g1593 : "";

                                                line = lineIndent + prefix + "boolean " + conditionAssignment +
                                                    (isConstant ? "" : _g1303._g1308 + prefix + assignBack) +
                                                    _g1303._g1308 + prefix + lineIndent + _g1739._g1772 + " (" + conditionName + ")";
                                            }

                                            int newConditionIndex = line.IndexOf(condition);

                                            if (newConditionIndex != conditionIndex)
                                            {
                                                int shift = newConditionIndex - conditionIndex;
                                                position = position + shift;
                                                start = start + shift;
                                                end = end + shift;
                                                openIndex += shift;
                                                closeIndex += shift;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    newArguments += argumentList[index];
                                }
                            }
                        }
                    }
                    else
                    {
                        string argument = argumentList[index];
                        _g1888 variable;

                        if (Settings.DetectAssignmentAndCopyConstruction && !method._g1924[index]._g1906 &&
                            _g1423._g1466(argument, out variable, _localVariables, _variablesByNamespace, _variablesByName) &&
                            variable._g1901._g1821 != method._g87 &&
                            method._g87 != _g1055._g1072 &&
                            !method._g87.EndsWith("DorbevoNameManglePostfix"))
                        {
                            if (excludedArguments == null ||
                                !excludedArguments.ContainsKey(method._g87) ||
                                !excludedArguments[method._g87].Contains(index))
                            {
                                WarningHelper.AddWarning(CommentKind.Warning, _g1055._g1073);
                                WarningHelper.AddStatementQuote();
                                newArguments += _g1739._g1782 + " " + variable._g1901._g1821 + "(" + argument + ")";
                                continue;
                            }
                        }

                        newArguments += argument;
                    }
                }

                _g1303._g1346(ref line, openIndex + 1, closeIndex - openIndex - 1, newArguments);

                int oldCloseIndex = closeIndex;
                closeIndex = _g1303._g1367(line, openIndex, BracketType.Round);

                if (closeIndex < oldCloseIndex)
                {
                    end = end - (oldCloseIndex - closeIndex);
                }
                else if (closeIndex > oldCloseIndex)
                {
                    end = end + (closeIndex - oldCloseIndex);
                }
            }

            string call = line.Substring(start, end - start);
            string compactLine = line.Replace(" ", "");

            if (compactLine == _g1739._g1772 + "((" + call.Replace(" ", "") + "))")
            {
                line = _g1303._g1319(line) + _g1739._g1772 + " (" + call + ")";
            }
            else if (compactLine == _g1739._g1756.Replace(" ", "") + "((" + call.Replace(" ", "") + "))")
            {
                line = _g1303._g1319(line) + _g1739._g1756 + " (" + call + ")";
            }
            else if (compactLine == _g1739._g1813 + "((" + call.Replace(" ", "") + "))")
            {
                line = _g1303._g1319(line) + _g1739._g1813 + " (" + call + ")";
            }

            if (method._g1928 != null)
            {
                int originalStart = start;
                bool braceAdded = false;
                bool statementAdded = false;

                method._g1928._g1887(ref line, qualifier, method._g1896, true,
                    lines, ref lineIndex,
                    ref start, ref end,
                    output,
                    ref braceAdded,
                    ref statementAdded,
                    false);

                position = position + (start - originalStart);
            }

            if (method._g1898 &&
                position < line.Length &&
                line.Substring(position).StartsWith(method._g87))
            {
                _g1303._g1346(ref line, position, method._g87.Length,
                    _g64._g72(method._g87));
            }

            try
            {
                openIndex = _g1303._g1358(line, "(", position + callName.Length);
                if (openIndex == -1)
                {
                    return;
                }

                closeIndex = _g1303._g1367(line, openIndex, BracketType.Round);
                if (closeIndex == -1)
                {
                    return;
                }

                position = closeIndex;
            }
            catch
            {
            }
        }
    }
}
