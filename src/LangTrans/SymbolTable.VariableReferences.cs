/*
 * Rewrites references to known variables on one source line. The four entry points pick
 * candidates: variables of the current or global-members class, private or protected instance
 * variables and static variables of the enclosing namespace, locals, and public fields named after
 * a dot. Each finds occurrences with MemberReferenceFinder.FindFieldReference and hands every hit
 * to ConvertVariableReference, which lets the variable's TypeInfo rewrite the usage and then
 * renames Java keyword names. In preScan only variables whose type has an indirection or
 * dereference operator are processed, and the keyword rename is skipped.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JavaConverter;


namespace LangTrans
{
    internal static partial class SymbolTable
    {
        #region ConvertClassVariableReferences

        /// <summary>
        /// Handles variables filed under the current class. The key choice mirrors
        /// ConvertClassMethodCalls and RegisterVariable: an empty className maps to the
        /// global-members class, and an unqualified class maps to the current member namespace.
        /// </summary>
        static internal void ConvertClassVariableReferences(ref string line,
            string className, bool isQualified, string originalLine,
            List<string> lines, ref int lineIndex, ref bool openingBraceAdded, LineCategory context, bool isSecondPass,
            bool strictScope, StringBuilder output, ref bool statementAdded, bool preScan)
        {
            // Returns at once if nothing is registered or the key has no list.
            if (_variablesByNamespace.Count == 0)
            {
                return;
            }

            string lookupKey;
            string scope;

            if (className.Length == 0)
            {
                lookupKey = DorbevoConvertUtil.GlobalMembersClassName;
                scope = DorbevoConvertUtil.GlobalMembersClassName;
            }
            else
            {
                if (isQualified)
                {
                    lookupKey = className;
                }
                else
                {
                    lookupKey = NspaceObjects.SpceMember;
                }
                scope = className;
            }

            List<VariableInfo> variables;

            if (_variablesByNamespace.ContainsKey(lookupKey))
            {
                variables = _variablesByNamespace[lookupKey];
            }
            else
            {
                return;
            }

            for (int index = 0; index < variables.Count; ++index)
            {
                // The preScan and normal branches differ only in the extra test on the type's
                // operators.
                if (preScan)
                {
                    if (variables[index].TypeInfo.HasIndirectionOperator ||
                        variables[index].TypeInfo.HasDereferenceOperator)
                    {
                        // The name must appear in the current line and also in originalLine,
                        // except for the name super, which needs only the current line.
                        if (Constants.IndexOfVariant(line, variables[index].VariableName, 0, false, true) != -1)
                        {
                            if (variables[index].VariableName == "super" ||
                                Constants.IndexOfVariant(originalLine, variables[index].VariableName, 0, false, true) != -1)
                            {
                                int position = -1;
                                int start, end;
                                string qualifier;

                                // Searched at Scope.ClassLevel with the variable's static flag,
                                // declaring class, template flag and inherited base names.
                                // ConvertVariableReference updates position, so each search
                                // continues from the adjusted point.
                                while ((position = MemberReferenceFinder.FindFieldReference(
                                    line,
                                variables[index].VariableName,
                                        Scope.ClassLevel,
                                position, variables[index].IsStaticVariable,
                                variables[index].QualifiedDeclaringClassName,
                                variables[index].IsInTemplateClass, variables[index].InheritedFromBaseNames,
                                out qualifier, scope, out start, out end,
                                false, strictScope,
                                CodeOrigin.UserCode)) > -1)
                                {
                                    ConvertVariableReference(ref line, variables[index],
                                        qualifier, lines, ref lineIndex, ref position, ref start, ref end,
                                        ref openingBraceAdded, context, isSecondPass, output, ref statementAdded, preScan);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (Constants.IndexOfVariant(line, variables[index].VariableName, 0, false, true) != -1)
                    {
                        if (variables[index].VariableName == "super" ||
                            Constants.IndexOfVariant(originalLine, variables[index].VariableName, 0, false, true) != -1)
                        {
                            int position = -1;
                            int start, end;
                            string qualifier;

                            while ((position = MemberReferenceFinder.FindFieldReference(
                            line,
                          variables[index].VariableName,
                          Scope.ClassLevel,
                          position, variables[index].IsStaticVariable,
                          variables[index].QualifiedDeclaringClassName,
                          variables[index].IsInTemplateClass, variables[index].InheritedFromBaseNames,
                          out qualifier, scope, out start, out end,
                          false, strictScope,
                          CodeOrigin.UserCode)) > -1)
                            {
                                ConvertVariableReference(ref line, variables[index],
                                        qualifier, lines, ref lineIndex, ref position, ref start, ref end,
                                        ref openingBraceAdded, context, isSecondPass, output, ref statementAdded, preScan);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region ConvertOuterClassInstanceVariableReferences

        /// <summary>
        /// Handles private or protected non-static variables of the enclosing namespace. The key is
        /// the member namespace without its last dotted segment; for example, a.Outer.Inner yields
        /// a.Outer.
        /// </summary>
        static internal void ConvertOuterClassInstanceVariableReferences(ref string line,
            string className, string originalLine,
            List<string> lines, ref int lineIndex, ref bool openingBraceAdded, LineCategory context, bool isSecondPass,
            bool strictScope, StringBuilder output, ref bool statementAdded, bool preScan)
        {
            // Returns early with no registered variables or no current class.
            if (_variablesByNamespace.Count == 0)
            {
                return;
            }

            if (className.Length == 0)
            {
                return;
            }

            //Get the parent namespace of the current namespace
            //of this file.
            string parentNamespace = NspaceObjects.SpceMember;

            List<VariableInfo> variables;

            // Both the member namespace and NspaceObjects.Spce must contain a dot; otherwise there
            // is no enclosing level.
            if (parentNamespace.IndexOf('.') > -1 &&
                NspaceObjects.Spce.IndexOf('.') > -1)
            {
                int lastDot = parentNamespace.LastIndexOf('.');
                parentNamespace = parentNamespace.Substring(0, lastDot);

                if (_variablesByNamespace.ContainsKey(parentNamespace))
                {
                    variables = _variablesByNamespace[parentNamespace];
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
            
            for (int index = 0; index < variables.Count; ++index)
            {
                // Public variables and static ones are skipped here; static ones are handled by
                // ConvertOuterClassStaticVariableReferences.
                if ((variables[index].IsPrivate || variables[index].IsProtected) &&
                    !variables[index].IsStaticVariable)
                {
                    if (preScan)
                    {
                        if (variables[index].TypeInfo.HasIndirectionOperator ||
                            variables[index].TypeInfo.HasDereferenceOperator)
                        {
                            if (Constants.IndexOfVariant(line, variables[index].VariableName, 0, false, true) != -1)
                            {
                                if (Constants.IndexOfVariant(originalLine, variables[index].VariableName, 0, false, true) != -1)
                                {
                                    int position = -1;
                                    int start, end;
                                    string qualifier;

                                    // Searched at Scope.Global with className as scope. There is
                                    // no exemption for super here, so the name must appear in
                                    // originalLine too.
                                    while ((position = MemberReferenceFinder.FindFieldReference(line,
                                                variables[index].VariableName, Scope.Global, position,
                                                variables[index].IsStaticVariable, variables[index].QualifiedDeclaringClassName, variables[index].IsInTemplateClass,
                                                variables[index].InheritedFromBaseNames, out qualifier, className,
                                                out start, out end,
                                                false,
                                                strictScope,
                                                CodeOrigin.UserCode)) > -1)
                                    {
                                        ConvertVariableReference(ref line, variables[index],
                                            qualifier, lines, ref lineIndex, ref position, ref start, ref end,
                                            ref openingBraceAdded, context, isSecondPass, output, ref statementAdded, preScan);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (Constants.IndexOfVariant(line, variables[index].VariableName, 0, false, true) != -1)
                        {
                            if (Constants.IndexOfVariant(originalLine, variables[index].VariableName, 0, false, true) != -1)
                            {
                                int position = -1;
                                int start, end;
                                string qualifier;

                                while ((position = MemberReferenceFinder.FindFieldReference(line,
                                            variables[index].VariableName, Scope.Global, position,
                                            variables[index].IsStaticVariable, variables[index].QualifiedDeclaringClassName, variables[index].IsInTemplateClass,
                                            variables[index].InheritedFromBaseNames, out qualifier, className,
                                            out start, out end,
                                            false,
                                            strictScope,
                                            CodeOrigin.UserCode)) > -1)
                                {
                                    ConvertVariableReference(ref line, variables[index],
                                        qualifier, lines, ref lineIndex, ref position, ref start, ref end,
                                        ref openingBraceAdded, context, isSecondPass, output, ref statementAdded, preScan);
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region ConvertOuterClassStaticVariableReferences

        /// <summary>
        /// Handles static variables of the enclosing namespace. The parent key is the member
        /// namespace without its last dotted segment, and the search runs at Scope.ClassLevel with
        /// className as scope.
        /// </summary>
        static internal void ConvertOuterClassStaticVariableReferences(ref string line, string className,
            string originalLine,
            List<string> lines, ref int lineIndex, ref bool openingBraceAdded, LineCategory context, bool isSecondPass,
            bool strictScope, StringBuilder output, ref bool statementAdded, bool preScan)
        {
            //Get the parent namespace of the current namespace
            //of this file.
            if (NspaceObjects.Spce.IndexOf('.') > -1)
            {
                string currentNamespace = NspaceObjects.SpceMember;

                int lastDot = currentNamespace.LastIndexOf('.');
                string parentNamespace = currentNamespace.Substring(0, lastDot);

                if (_variablesByNamespace.ContainsKey(parentNamespace))
                {
                    List<VariableInfo> variables = _variablesByNamespace[parentNamespace];

                    for (int index = 0; index < variables.Count; ++index)
                    {
                        // Only static variables are used; each must appear in both line and
                        // originalLine before the exact search.
                        if (variables[index].IsStaticVariable)
                        {
                            if (preScan)
                            {
                                if (variables[index].TypeInfo.HasIndirectionOperator ||
                                    variables[index].TypeInfo.HasDereferenceOperator)
                                {
                                    if (Constants.IndexOfVariant(line, variables[index].VariableName, 0, false, true) != -1)
                                    {
                                        if (Constants.IndexOfVariant(originalLine, variables[index].VariableName, 0, false, true) != -1)
                                        {
                                            int position = -1;
                                            int start, end;
                                            string qualifier;

                                            while ((position = MemberReferenceFinder.FindFieldReference(line,
                                                                    variables[index].VariableName,
                                                Scope.ClassLevel,
                                                position, variables[index].IsStaticVariable,
                                                variables[index].QualifiedDeclaringClassName,
                                                variables[index].IsInTemplateClass, variables[index].InheritedFromBaseNames,
                                                out qualifier, className,
                                                out start, out end,
                                                false,
                                                strictScope,
                                                CodeOrigin.UserCode)) > -1)
                                            {
                                                ConvertVariableReference(ref line, variables[index],
                                                    qualifier, lines, ref lineIndex, ref position, ref start, ref end,
                                                    ref openingBraceAdded, context, isSecondPass, output, ref statementAdded, preScan);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (Constants.IndexOfVariant(line, variables[index].VariableName, 0, false, true) != -1)
                                {
                                    if (Constants.IndexOfVariant(originalLine, variables[index].VariableName, 0, false, true) != -1)
                                    {
                                        int position = -1;
                                        int start, end;
                                        string qualifier;

                                        while ((position = MemberReferenceFinder.FindFieldReference(line,
                                                    variables[index].VariableName,
                                        Scope.ClassLevel,
                                        position, variables[index].IsStaticVariable,
                                        variables[index].QualifiedDeclaringClassName,
                                        variables[index].IsInTemplateClass, variables[index].InheritedFromBaseNames,
                                        out qualifier, className,
                                        out start, out end,
                                        false,
                                        strictScope,
                                        CodeOrigin.UserCode)) > -1)
                                        {
                                            ConvertVariableReference(ref line, variables[index],
                                                qualifier, lines, ref lineIndex, ref position, ref start, ref end,
                                                ref openingBraceAdded, context, isSecondPass, output, ref statementAdded, preScan);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region ConvertLocalVariableReferences

        /// <summary>
        /// Tries every local variable. Presence is tested with IndexOfVariantFromLeftOperand, and
        /// the finder runs at Scope.Local with empty inherited names and empty scope, so class
        /// information plays no part.
        /// </summary>
        static internal void ConvertLocalVariableReferences(ref string line,
            string originalLine,
            List<string> lines, ref int lineIndex, ref bool openingBraceAdded, LineCategory context, bool isSecondPass,
            bool strictScope, StringBuilder output, ref bool statementAdded, bool preScan)
        {
            for (int index = 0; index < _localVariables.Count; ++index)
            {
                if (preScan)
                {
                    if (_localVariables[index].TypeInfo.HasIndirectionOperator ||
                        _localVariables[index].TypeInfo.HasDereferenceOperator)
                    {
                        string name = _localVariables[index].VariableName;

                        if (Constants.IndexOfVariantFromLeftOperand(line, name, 0, false, true) != -1)
                        {
                            if (Constants.IndexOfVariantFromLeftOperand(originalLine, name, 0, false, true) != -1)
                            {
                                int position = -1;
                                int start, end;
                                string qualifier;

                                while ((position = MemberReferenceFinder.FindFieldReference(line,
                                            _localVariables[index].VariableName,
                                        Scope.Local, position,
                                        _localVariables[index].IsStaticVariable, _localVariables[index].QualifiedDeclaringClassName, _localVariables[index].IsInTemplateClass,
                                        "", out qualifier, "",
                                        out start, out end,
                                        false,
                                        strictScope,
                                        CodeOrigin.UserCode)) > -1)
                                {
                                    ConvertVariableReference(ref line, _localVariables[index],
                                                    qualifier, lines, ref lineIndex, ref position, ref start, ref end,
                                                    ref openingBraceAdded, context, isSecondPass, output, ref statementAdded, preScan);
                                }
                            }
                        }
                    }
                }
                else
                {
                    string name = _localVariables[index].VariableName;

                    if (Constants.IndexOfVariantFromLeftOperand(line, name, 0, false, true) != -1)
                    {
                        if (Constants.IndexOfVariantFromLeftOperand(originalLine, name, 0, false, true) != -1)
                        {
                            int position = -1;
                            int start, end;
                            string qualifier;

                            while ((position = MemberReferenceFinder.FindFieldReference(line,
                                            _localVariables[index].VariableName,
                                        Scope.Local, position,
                                        _localVariables[index].IsStaticVariable, _localVariables[index].QualifiedDeclaringClassName, _localVariables[index].IsInTemplateClass,
                                        "", out qualifier, "",
                                        out start, out end,
                                        false,
                                        strictScope,
                                        CodeOrigin.UserCode)) > -1)
                            {
                                ConvertVariableReference(ref line, _localVariables[index],
                                            qualifier, lines, ref lineIndex, ref position, ref start, ref end,
                                            ref openingBraceAdded, context, isSecondPass, output, ref statementAdded, preScan);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region ConvertDottedVariableReferences

        /// <summary>
        /// Handles members named after a dot, using the name index, which holds only variables that
        /// are neither private nor protected.
        /// </summary>
        static internal void ConvertDottedVariableReferences(ref string line,
            string className,
            string originalLine,
            List<string> lines, ref int lineIndex, ref bool openingBraceAdded, LineCategory context, bool isSecondPass,
            bool strictScope, StringBuilder output, ref bool statementAdded, bool preScan)
        {
            // An empty name index means no dotted member can match.
            if (_variablesByName.Count == 0)
            {
                return;
            }

            string scope;
            if (className.Length == 0)
            {
                scope = DorbevoConvertUtil.GlobalMembersClassName;
            }
            else
            {
                scope = className;
            }

            int dotIndex = -1;
            while ((dotIndex = Constants.IndexOfVariant(line, '.', dotIndex + 1, true)) > -1)
            {
                // A dot in the final position has no member after it and ends the scan.
                if (dotIndex == line.Length - 1)
                {
                    break;
                }

                int memberStart = dotIndex + 1;
                string memberName = Constants.GetVariableNameAtStart(line.Substring(memberStart));

                // A dot not followed by an identifier is skipped.
                if (memberName.Length == 0)
                {
                    continue;
                }

                List<VariableInfo> candidates = _variablesByName.Get(memberName);

                if (candidates != null)
                {
                    foreach (VariableInfo variable in candidates)
                    {
                        // In preScan, candidates whose type has neither operator are skipped.
                        if (preScan)
                        {
                        if (variable.TypeInfo.HasIndirectionOperator ||
                            variable.TypeInfo.HasDereferenceOperator)
                        {
                        }
                        else
                        {
                            continue;
                        }
                    }
                        
                        string qualifier;
                        int position, start, end;

                        // The search starts one character before the member, and only a hit
                        // exactly at memberStart counts. The first such candidate ends the search
                        // for this dot.
                        if ((position = MemberReferenceFinder.FindFieldReference(line,
                                    variable.VariableName,
                                Scope.Global,
                                memberStart - 1, variable.IsStaticVariable,
                                variable.QualifiedDeclaringClassName,
                                variable.IsInTemplateClass, variable.InheritedFromBaseNames,
                                out qualifier,
                                scope,
                                out start, out end,
                                false,
                                strictScope,
                                CodeOrigin.UserCode)) == memberStart)
                        {
                            ConvertVariableReference(ref line, variable,
                                qualifier, lines, ref lineIndex, ref position, ref start, ref end,
                                ref openingBraceAdded, context, isSecondPass, output, ref statementAdded, preScan);
                            break;
                        }
                    }
                }

                // Moves dotIndex to the member name's last character. Example: dot at 3 with
                // member len gives 3 + 3 - 1 = 5, and the next search starts at 6.
                dotIndex += memberName.Length - 1;
            }
        }
        #endregion

        /// <summary>
        /// Applies one located reference. TypeInfo.ConvertUsage receives the variable's static
        /// flag, false for its fourth argument and the caller's preScan flag, and may move start.
        /// position is shifted by the same amount so it keeps pointing at the name.
        /// </summary>
        static private void ConvertVariableReference(ref string line,
            VariableInfo variable,
            string qualifier, List<string> lines, ref int lineIndex,
            ref int position, ref int start, ref int end, ref bool openingBraceAdded, LineCategory context, bool isSecondPass, StringBuilder output,
            ref bool statementAdded, bool preScan)
        {
            int originalStart = start;

            variable.TypeInfo.ConvertUsage(ref line, qualifier, variable.IsStaticVariable, false,
                lines, ref lineIndex,
                ref start, ref end,
                output,
                ref openingBraceAdded,
                ref statementAdded,
                preScan);

            position = position + (start - originalStart);

            // In preScan the TypeInfo rewrite is the only change.
            if (preScan)
            {
                return;
            }


            // A name flagged IsJavaKeywordName is replaced by RenameIfJavaKeyword's result, but
            // only if the name still starts at position after ConvertUsage.
            if (variable.IsJavaKeywordName &&
                position < line.Length &&
                line.Substring(position).StartsWith(variable.VariableName))
            {
                Constants.ReplaceAt(ref line, position, variable.VariableName.Length,
                    ConversionOptions.RenameIfJavaKeyword(variable.VariableName));
            }
        }
    }
}
