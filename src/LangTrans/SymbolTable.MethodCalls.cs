/*
 * Registers method signatures in two shared indexes and rewrites method and constructor calls on a
 * single source line into target form. RegisterMethod files each ConversionJob in
 * _methodsByNamespace under an owner key and, when the method is neither private nor protected, in
 * _methodsByName. The Convert entry points each pick a candidate set: methods of the current
 * class, instance or FourthOption methods of the enclosing namespace, constructors, or names that
 * follow a dot. They locate every occurrence with MemberReferenceFinder.FindMethodReference and
 * pass each hit to ConvertMethodCall, which edits line in place and may also write to output and
 * insert into lines. In preScan mode only jobs whose Converter reports an indirection or
 * dereference operator are handled, and only the Converter's usage rewrite runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using cpptojavaport;
using Helpers;
using JavaConverter;

namespace LangTrans
{
    internal static partial class SymbolTable
    {
        /// <summary>
        /// Passes the qualified type map from ParseTree together with all four variable and method
        /// indexes, so SymbolLookup works on the same shared state that the rest of SymbolTable
        /// reads.
        /// </summary>
        static internal void InheritBaseMembers(string className, string oldName, string newName, string namespaceName)
        {
            SymbolLookup.InheritBaseMembers(className, oldName, newName, namespaceName, ParseTree.TypesByQualifiedName,
                _variablesByNamespace, _variablesByName, _methodsByNamespace, _methodsByName);
        }

        /// <summary>
        /// Returns the innermost block-scope list. It returns null both when no scope is open and
        /// when the top scope is still empty, so callers never receive an empty list.
        /// </summary>
        static internal List<VariableInfo> CurrentClassVariables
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

        static internal void RegisterMethod(string name,
            string namespaceName, bool isPublic, bool isPrivate,
            bool isProtected, bool isStatic, int requiredParameterCount, int parameterCount, MethodParameterInfo[] parameters,
            bool isVariadic, string returnType, string className, string templateParameters, bool isVirtual, bool canBeReferenced, bool isAbstract, bool isOverride,
            TypeCategory returnKind, bool returnsPointer, int pointerLevel, bool isOperator,
            int lineNumber, bool isGenerated, bool isExplicitNamespace)
        {
            // namespaceKey is stored on the job, while ownerNamespace is the key the job is filed
            // under in _methodsByNamespace.
            string namespaceKey;
            string ownerNamespace;

            // An explicit namespace supplies both keys, and such jobs are not filed in
            // _methodsByNamespace below, so only the name index can reach them.
            if (isExplicitNamespace)
            {
                namespaceKey = namespaceName;
                ownerNamespace = namespaceKey;
            }
            else
            {
                // A method with no namespace belongs to the global-members class and is forced
                // static. For example, name f with namespaceName "" gets the global-members class
                // name as both keys and isStatic true.
                if (namespaceName.Length == 0)
                {
                    namespaceKey = DorbevoConvertUtil.GlobalMembersClassName;
                    ownerNamespace = namespaceKey;
                    isStatic = true;
                }
                else
                {
                    // Otherwise the job records its declared namespace but is filed under the
                    // current NspaceObjects.SpceMember. ConvertClassMethodCalls uses this same key
                    // for unqualified classes.
                    namespaceKey = namespaceName;
                    ownerNamespace = NspaceObjects.SpceMember;
                }
            }

            ConversionJob method = new ConversionJob(name, namespaceKey, ownerNamespace,
                isPublic, isPrivate, isProtected, isStatic, requiredParameterCount, parameterCount, parameters,
                isVariadic, returnType, className, templateParameters, isVirtual, canBeReferenced, isAbstract, isOverride, returnKind, returnsPointer, pointerLevel, isOperator,
                lineNumber, isGenerated);

            // Creates one list per owner key on first use; a second method with the same name is
            // appended next to the first, not replaced.
            if (!isExplicitNamespace)
            {
                if (!_methodsByNamespace.ContainsKey(ownerNamespace))
                {
                    _methodsByNamespace.Add(ownerNamespace, new List<ConversionJob>());
                }
                _methodsByNamespace[ownerNamespace].Add(method);
            }

            // Only methods that are neither private nor protected enter the name index, which is
            // what ConvertConstructorAndDottedMethodCalls searches.
            if (!isPrivate && !isProtected)
            {
                _methodsByName.Add(method, name);
            }
        }

        #region ConvertClassMethodCalls

        /// <summary>
        /// Rewrites calls on line to methods filed for the current class, or for the global-members
        /// class when className is empty.
        /// </summary>
        static internal void ConvertClassMethodCalls(ref string line, string className, string baseClassName, bool isQualified,
            Dictionary<string, int> tempNameCounters, bool needsOpeningBrace, string indent, StringBuilder output,
            List<string> lines, ref int lineIndex, ref bool openingBraceAdded, bool strictScope,
            Dictionary<string, List<int>> excludedArguments, bool preScan)
        {
            // With no methods registered there is nothing to match.
            if (_methodsByNamespace.Count == 0)
            {
                return;
            }

            string lookupKey;
            string scope;

            // lookupKey selects the method list and scope is what FindMethodReference receives. A
            // qualified class is looked up by its own name; an unqualified one by the current
            // member namespace, which mirrors how RegisterMethod files it.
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

            List<ConversionJob> methods;

            // A class with no registered methods leaves line unchanged.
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
                // Outside preScan every method qualifies. In preScan only methods whose Converter
                // has an indirection or dereference operator qualify.
                if (!preScan ||
                    (methods[index].Converter != null &&
                    (methods[index].Converter.HasIndirectionOperator || methods[index].Converter.HasDereferenceOperator)))
                {
                    // A quick presence test with extra flags before the exact search. A match
                    // still needs the plain IndexOfVariant test below, unless the call is the base
                    // constructor form.
                    if (Constants.IndexOfVariant(line, methods[index].SourcePath, 0, false, true) != -1)
                    {
                        ConversionJob method = methods[index];
                        bool isBaseConstructorCall;

                        // When the method's SourcePath equals baseClassName and the trimmed line
                        // starts with _g1739._g1799 followed by '(', the call is treated as a base
                        // constructor call and searched for under _g1739._g1799 instead of the
                        // method's own name.
                        if (method.SourcePath == baseClassName &&
                            line.TrimStart().StartsWith(_g1739._g1799 + "("))
                        {
                            isBaseConstructorCall = true;
                        }
                        else
                        {
                            isBaseConstructorCall = false;
                            if (Constants.IndexOfVariant(line, method.SourcePath, 0) == -1)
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
                            callName = method.SourcePath;
                        }

                        // position starts at -1 so the first search covers the whole line.
                        // ConvertMethodCall then moves position, normally onto the closing
                        // parenthesis of the call it rewrote, so each later search starts after
                        // that call.
                        int position = -1;
                        int start, end;
                        string qualifier;

                        // The search runs at Scope.ClassLevel and passes the job's own
                        // SecondaryMode. The loop continues until no further occurrence of
                        // callName is found.
                        while ((position = MemberReferenceFinder.FindMethodReference(line,
                            callName,
                            Scope.ClassLevel,
                            position, method.FourthOption,
                            method.ReferencePath,
                            method.FirstOption, method.Note,
                            method.SecondaryMode,
                            out qualifier, scope, out start, out end,
                            method.Tracker,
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

        #region ConvertOuterClassInstanceMethodCalls

        /// <summary>
        /// Rewrites calls from a nested class to instance methods of its enclosing class. Those
        /// methods are filed under the member namespace with its last dotted segment removed.
        /// </summary>
        static internal void ConvertOuterClassInstanceMethodCalls(ref string line, string className, string baseClassName,
            Dictionary<string, int> tempNameCounters, bool needsOpeningBrace, string indent, StringBuilder output,
            List<string> lines, ref int lineIndex, ref bool openingBraceAdded, bool strictScope,
            Dictionary<string, List<int>> excludedArguments, bool preScan)
        {
            // Returns early when no methods are registered or there is no current class.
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
            string parentNamespace = NspaceObjects.SpceMember;

            List<ConversionJob> methods;

            // Both the member namespace and NspaceObjects.Spce must contain a dot, otherwise there
            // is no enclosing level. Example: a member namespace of a.Outer.Inner gives the parent
            // key a.Outer.
            if (parentNamespace.IndexOf('.') > -1 &&
                NspaceObjects.Spce.IndexOf('.') > -1)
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

            // All qualifying methods in the enclosing list are tried, each against the whole line.
            for (int index = 0; index < methods.Count; ++index)
            {
                // Only jobs with SecondOption or ThirdOption set, FourthOption clear and
                // SameSourceAndTarget false are used here; FourthOption jobs go through
                // ConvertOuterClassStaticMethodCalls instead.
                if ((methods[index].SecondOption || methods[index].ThirdOption) &&
                    !methods[index].FourthOption && !methods[index].SameSourceAndTarget)
                {
                    if (!preScan ||
                        (methods[index].Converter != null &&
                        (methods[index].Converter.HasIndirectionOperator || methods[index].Converter.HasDereferenceOperator)))
                    {
                        if (Constants.IndexOfVariant(line, methods[index].SourcePath, 0, false, true) != -1)
                        {
                            ConversionJob method = methods[index];
                            int position = -1;
                            int start, end;
                            string qualifier;

                            // Unlike the class's own methods, these are searched at Scope.Global
                            // with className as scope, and SecondaryMode is passed as false.
                            while ((position = MemberReferenceFinder.FindMethodReference(line,
                                        method.SourcePath, Scope.Global, position,
                                        method.FourthOption, method.ReferencePath, method.FirstOption,
                                        method.Note, false, out qualifier, className,
                                        out start, out end,
                                        method.Tracker,
                                        false,
                                        strictScope,
                                        CodeOrigin.UserCode)) > -1)
                            {
                                ConvertMethodCall(ref line, method, qualifier, method.SourcePath,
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

        #region ConvertOuterClassStaticMethodCalls

        /// <summary>
        /// The enclosing-scope pass for jobs with FourthOption set and SameSourceAndTarget false.
        /// Unlike the instance variant it has no early return on an empty index or empty className,
        /// and it searches at Scope.ClassLevel.
        /// </summary>
        static internal void ConvertOuterClassStaticMethodCalls(ref string line, string className, string baseClassName,
            Dictionary<string, int> tempNameCounters, bool needsOpeningBrace, string indent, StringBuilder output,
            List<string> lines, ref int lineIndex, ref bool openingBraceAdded, bool strictScope,
            Dictionary<string, List<int>> excludedArguments, bool preScan)
        {
            //Get the parent namespace of the current namespace
            //of this file.
            if (NspaceObjects.Spce.IndexOf('.') > -1 &&
                NspaceObjects.SpceMember.IndexOf('.') > -1)
            {
                // The parent key is the member namespace without its last dotted segment, as in
                // the instance variant.
                string currentNamespace = NspaceObjects.SpceMember;

                int lastDot = currentNamespace.LastIndexOf('.');
                string parentNamespace = currentNamespace.Substring(0, lastDot);

                if (_methodsByNamespace.ContainsKey(parentNamespace))
                {
                    List<ConversionJob> methods = _methodsByNamespace[parentNamespace];

                    for (int index = 0; index < methods.Count; ++index)
                    {
                        if (methods[index].FourthOption && !methods[index].SameSourceAndTarget)
                        {
                            if (!preScan ||
                                (methods[index].Converter != null &&
                                (methods[index].Converter.HasIndirectionOperator || methods[index].Converter.HasDereferenceOperator)))
                            {
                                if (Constants.IndexOfVariant(line, methods[index].SourcePath, 0, false, true) != -1)
                                {
                                    ConversionJob method = methods[index];
                                    int position = -1;
                                    int start, end;
                                    string qualifier;

                                    // SecondaryMode is passed as false here too. Every occurrence
                                    // of SourcePath is handed to ConvertMethodCall.
                                    while ((position = MemberReferenceFinder.FindMethodReference(line,
                                        method.SourcePath,
                                        Scope.ClassLevel,
                                        position, method.FourthOption,
                                        method.ReferencePath,
                                        method.FirstOption, method.Note,
                                        false,
                                        out qualifier, className,
                                        out start, out end,
                                        method.Tracker,
                                        false,
                                        strictScope,
                                        CodeOrigin.UserCode)) > -1)
                                    {
                                        ConvertMethodCall(ref line, method, qualifier, method.SourcePath,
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

        #region ConvertConstructorAndDottedMethodCalls

        /// <summary>
        /// Uses the name index for up to four passes over line. The first two handle constructor
        /// calls written as _g1739._g1801( and _g1739._g1799(. The third handles type names that
        /// follow _g1739._g1782. The fourth handles members named after each dot. Only the last
        /// pass runs in preScan.
        /// </summary>
        static internal void ConvertConstructorAndDottedMethodCalls(ref string line, string className, string parentClassName, string baseClassName,
            Dictionary<string, int> tempNameCounters, bool needsOpeningBrace, string indent, StringBuilder output,
            List<string> lines, ref int lineIndex, ref bool openingBraceAdded, bool strictScope,
            Dictionary<string, List<int>> excludedArguments, bool preScan)
        {
            // The name index holds only non-private, non-protected methods, so an empty index
            // means no pass can match.
            if (_methodsByName.Count == 0)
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

            // Runs only when the line contains _g1739._g1801 followed by '(' and does not name
            // className itself. The jobs used are those registered under className whose
            // TargetPath is also className.
            if (className.Length > 0 && !preScan &&
                Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1801 + "(", 0, false, true) > -1 &&
                Constants.IndexOfVariant(line, className, 0, false, true) == -1)
            {
                List<ConversionJob> constructors = _methodsByName.Get(className);

                if (constructors != null)
                {
                    foreach (ConversionJob constructor in constructors)
                    {
                        if (constructor.TargetPath == className)
                        {
                            int position = -1;
                            int start, end;
                            string qualifier;

                            while ((position = MemberReferenceFinder.FindMethodReference(line,
                                _g1739._g1801,
                                Scope.ClassLevel,
                                position, constructor.FourthOption,
                                constructor.ReferencePath,
                                constructor.FirstOption, constructor.Note,
                                false,
                                out qualifier, scope,
                                out start, out end,
                                constructor.Tracker,
                                false,
                                strictScope,
                                CodeOrigin.UserCode)) > -1)
                            {
                                // Passes preScan as false, since this block already runs only
                                // outside preScan.
                                ConvertMethodCall(ref line, constructor, qualifier, _g1739._g1801,
                                    ref position, ref start, ref end,
                                    tempNameCounters, needsOpeningBrace, ref openingBraceAdded, indent, output,
                                    lines, ref lineIndex, excludedArguments, false);
                            }
                        }
                    }
                }
            }

            // Same as the pass above, but for parentClassName and the _g1739._g1799( form.
            if (parentClassName.Length > 0 && !preScan &&
                Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1799 + "(", 0, false, true) > -1 &&
                Constants.IndexOfVariant(line, parentClassName, 0, false, true) == -1)
            {
                List<ConversionJob> constructors = _methodsByName.Get(parentClassName);

                if (constructors != null)
                {
                    foreach (ConversionJob constructor in constructors)
                    {
                        if (constructor.TargetPath == parentClassName)
                        {
                            int position = -1;
                            int start, end;
                            string qualifier;

                            while ((position = MemberReferenceFinder.FindMethodReference(line,
                                _g1739._g1799,
                                Scope.ClassLevel,
                                position, constructor.FourthOption,
                                constructor.ReferencePath,
                                constructor.FirstOption, constructor.Note,
                                false,
                                out qualifier, scope,
                                out start, out end,
                                constructor.Tracker,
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

            // Walks every occurrence of _g1739._g1782 and reads the namespace-style type name that
            // starts right after it.
            if (!preScan)
            {
                HashSet<string> visitedTypes = null;
                int newIndex = -1;

                while ((newIndex = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1782, newIndex + 1, false, true)) > -1)
                {
                    int typeStart = newIndex + _g1739._g1782.Length;
                    string typeName = Constants.GetNamespaceAtStart(line.Substring(typeStart));

                    // visitedTypes makes each distinct type name run once per line. The inner
                    // search already converts every occurrence for that type, so a repeat would
                    // only scan the line again.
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

                        // Constructors are fetched by the name GetNamespaceFromParentChildString
                        // derives from the type. Only jobs with SameSourceAndTarget whose
                        // ReferencePath matches the full type name per TypeNameMatcher are
                        // converted.
                        string constructorName = Constants.GetNamespaceFromParentChildString(typeName);
                        List<ConversionJob> constructors = _methodsByName.Get(constructorName);

                        if (constructors != null)
                        {
                            foreach (ConversionJob constructor in constructors)
                            {
                                if (constructor.SameSourceAndTarget && TypeNameMatcher.IsMatch(typeName, constructor.ReferencePath))
                                {
                                    int position = -1;
                                    int start, end;
                                    string qualifier;

                                    while ((position = MemberReferenceFinder.FindMethodReference(line,
                                        constructor.SourcePath,
                                        Scope.ClassLevel,
                                        position, constructor.FourthOption,
                                        constructor.ReferencePath,
                                        constructor.FirstOption, constructor.Note,
                                        false,
                                        out qualifier, scope,
                                        out start, out end,
                                        constructor.Tracker,
                                        false,
                                        strictScope,
                                        CodeOrigin.UserCode)) > -1)
                                    {
                                        ConvertMethodCall(ref line, constructor, qualifier, constructor.SourcePath,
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

            // Member calls: for each dot that IndexOfVariant reports, the identifier immediately
            // after it is looked up by name.
            int dotIndex = -1;
            while ((dotIndex = Constants.IndexOfVariant(line, '.', dotIndex + 1, true)) > -1)
            {
                // A dot in the final position has no member after it, so the whole method returns
                // there.
                if (dotIndex == line.Length - 1)
                {
                    return;
                }

                int memberStart = dotIndex + 1;
                string memberName = Constants.GetVariableNameAtStart(line.Substring(memberStart));

                // A dot not followed by an identifier, such as before a digit or a space, is
                // skipped.
                if (memberName.Length == 0)
                {
                    continue;
                }

                List<ConversionJob> candidates = _methodsByName.Get(memberName);

                if (candidates != null)
                {
                    foreach (ConversionJob candidate in candidates)
                    {
                        // Jobs with SameSourceAndTarget are skipped in this pass, and in preScan
                        // so are jobs whose Converter has neither operator.
                        if (candidate.SameSourceAndTarget)
                        {
                            continue;
                        }

                        if (preScan &&
                            !(candidate.Converter != null &&
                            (candidate.Converter.HasIndirectionOperator || candidate.Converter.HasDereferenceOperator)))
                        {
                            continue;
                        }

                        string qualifier;
                        int position, start, end;

                        // The search starts one character before the member. Only a hit exactly at
                        // memberStart counts, so an occurrence of the same name elsewhere on the
                        // line is not rewritten from this dot.
                        if ((position = MemberReferenceFinder.FindMethodReference(line,
                            candidate.SourcePath,
                            Scope.Global,
                            memberStart - 1, candidate.FourthOption,
                            candidate.ReferencePath,
                            candidate.FirstOption, candidate.Note,
                            candidate.SecondaryMode,
                            out qualifier,
                            scope,
                            out start, out end,
                            candidate.Tracker,
                            false,
                            strictScope,
                            CodeOrigin.UserCode)) == memberStart)
                        {
                            ConvertMethodCall(ref line, candidate, qualifier, candidate.SourcePath,
                                ref position, ref start, ref end,
                                tempNameCounters, needsOpeningBrace, ref openingBraceAdded, indent, output,
                                lines, ref lineIndex, excludedArguments, preScan);
                            // The first candidate that matches at this dot wins; the remaining
                            // overloads are not tried.
                            break;
                        }
                    }
                }

                // Moves dotIndex to the member's last character, so the next search starts just
                // after the name. Example: dot at 4 and member size give 4 + 4 - 1 = 7, and the
                // next search starts at 8. The name length is the one measured before any rewrite.
                dotIndex += memberName.Length - 1;
            }
        }

        #endregion

        /// <summary>
        /// Rewrites one located call. position marks where callName begins, and start and end bound
        /// the call text; each is shifted whenever text before it changes length. On the normal
        /// path position ends on the call's closing parenthesis, which is where the caller's search
        /// loop resumes.
        /// </summary>
        static private void ConvertMethodCall(ref string line,
            ConversionJob method,
            string qualifier, string callName,
            ref int position, ref int start, ref int end,
            Dictionary<string, int> tempNameCounters, bool needsOpeningBrace, ref bool openingBraceAdded,
            string indent, StringBuilder output, List<string> lines, ref int lineIndex,
            Dictionary<string, List<int>> excludedArguments, bool preScan)
        {
            // In preScan only the Converter's usage rewrite runs, with its last flag true.
            // position then follows any movement of start, and nothing else on the line is
            // touched.
            if (preScan)
            {
                if (method.Converter != null)
                {
                    int originalStart = start;
                    bool braceAdded = false;
                    bool statementAdded = false;

                    method.Converter.ConvertUsage(ref line, qualifier, method.FourthOption, true,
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

            // A name not followed by '(' is a property-style use. In SecondaryMode it is rewritten
            // through ReplaceProperty with the _g1739._g1796 and _g1739._g1769 prefixes; otherwise
            // it is left as is.
            if (Constants.GetNextNonWhitespaceChar(line, position + callName.Length) != '(')
            {
                if (method.SecondaryMode)
                {
                    ReplacementHelper.ReplaceProperty(ref line, callName, _g1739._g1796 + callName, _g1739._g1769 + callName, position);
                }
                return;
            }

            // If the parentheses are unbalanced and no closing one is found, the line is left
            // untouched.
            int openIndex = Constants.IndexOfVariant(line, "(", position);
            int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);

            if (closeIndex == -1)
            {
                return;
            }

            // The argument text between the parentheses, trimmed; an empty call skips the whole
            // argument rewrite.
            string arguments = Constants.GetChildOrParentString(line, openIndex, BracketType.Round).Trim();

            // Arguments are rewritten only when the job carries parameter Entries, and argument i
            // is matched with Entries element i.
            if (arguments.Length > 0 && method.Entries != null)
            {
                // Splits on top-level commas only, so commas inside nested brackets stay with
                // their argument.
                string[] argumentList = Constants.SplitIgnoringNested(arguments, ',');
                string newArguments = "";

                for (int index = 0; index < argumentList.Length; index++)
                {
                    if (index > 0)
                    {
                        newArguments += ", ";
                    }

                    argumentList[index] = argumentList[index].Trim();

                    // A brace-initialised argument for an initializer-list parameter becomes a
                    // java.util.ArrayList built from Arrays.asList over an array of the element
                    // type. Example: element type Integer with {1, 2} gives the _g1739._g1782 text
                    // followed by java.util.ArrayList<Integer>(java.util.Arrays.asList(new
                    // Integer[] {1, 2})).
                    if (method.Entries[index].IsInitializerList && argumentList[index].StartsWith("{"))
                    {
                        newArguments += _g1739._g1782 + " java.util.ArrayList<" + method.Entries[index].InitializerListElementType +
                            ">(java.util.Arrays.asList(new " + method.Entries[index].InitializerListElementType + "[] " +
                            argumentList[index] + "))";
                    }
                    else if (method.Entries[index].IsPassedByRef)
                    {
                        // By-reference arguments that already start with tempRef_ are passed
                        // unchanged.
                        if (argumentList[index].StartsWith("tempRef_"))
                        {
                            newArguments += argumentList[index];
                        }
                        else
                        {
                            // Leading spaces and address-of ampersands are removed. An argument
                            // ending in '.' plus the holder's value field name is already a holder
                            // access, so only the part before that suffix is passed.
                            argumentList[index] = argumentList[index].TrimStart(' ', '&');

                            if (argumentList[index].EndsWith("." + JavaTargetHelperClasses.RefObjectArgValueFieldName))
                            {
                                newArguments += argumentList[index].Substring(0, argumentList[index].Length -
                                    (".".Length + JavaTargetHelperClasses.RefObjectArgValueFieldName.Length));
                            }
                            else
                            {
                                // A trailing .clone() is dropped, so the holder is built from the
                                // bare expression.
                                if (argumentList[index].EndsWith(".clone()"))
                                {
                                    argumentList[index] = argumentList[index].Substring(0, argumentList[index].Length - ".clone()".Length);
                                }

                                // Only arguments that IsPotentiallyManyIdentifiersValidName
                                // accepts get a temporary holder; any other argument is passed as
                                // written.
                                if (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(argumentList[index]))
                                {
                                    // The three flags are exclusive: an if header wins over
                                    // else-if, and else-if wins over while.
                                    bool inIfCondition = LineBlockUtilities.IsIfStatement(line);
                                    bool inElseIfCondition = !inIfCondition && LineBlockUtilities.IsElseIfStatement(line);
                                    bool inLoopCondition = !inIfCondition && !inElseIfCondition && LineBlockUtilities.IsWhileStatement(line);

                                    // Inside any other control statement the argument is passed
                                    // unchanged and no holder is created.
                                    if (!inIfCondition && !inElseIfCondition && !inLoopCondition && LineAnalysis.IsControlStatement(line))
                                    {
                                        newArguments += argumentList[index];
                                    }
                                    else
                                    {
                                        // The holder declaration is written to output ahead of the
                                        // current line. If the caller needs an opening brace, it
                                        // is emitted first, and only once per openingBraceAdded
                                        // flag.
                                        if (needsOpeningBrace && !openingBraceAdded)
                                        {
                                            output.Append(Constants.NewLineString + DorbevoCommonForConvertCPlusToJava.ConvertIndentationToTabs(indent + "{"));
                                            openingBraceAdded = true;
                                        }

                                        string lineIndent = Constants.GetWhitespaceAtStartOfString(line);
                                        // tempNameCounters keeps generated holder names distinct.
                                        string tempName = Statements.GetTempVariableName(argumentList[index], true, tempNameCounters);

                                        // Declares a holder of the package-qualified ref class,
                                        // parameterised by the entry's RefObjectTypeName and
                                        // constructed from the argument. An else-if gets one extra
                                        // tab to line up with the else block opened below.
                                        string declaration = lineIndent + (inElseIfCondition ? DorbevoCommonForConvertCPlusToJava.Tab : "") +
                                            JavaTargetHelperClasses.RefObjectClassNamePackageQualified + "<" + method.Entries[index].RefObjectTypeName + "> " +
                                            tempName + " = new " +
                                            JavaTargetHelperClasses.RefObjectClassNamePackageQualified + "<" + method.Entries[index].RefObjectTypeName + ">(" +
                                            argumentList[index] + ");";
                                        // Indentation becomes tabs, and any array dimensions in an
                                        // initializer are removed from the declaration.
                                        declaration = DorbevoCommonForConvertCPlusToJava.ConvertIndentationToTabs(declaration);
                                        Statements.RemoveArrayInitializerDimensions(ref declaration);

                                        // For an else-if, AppendElseBlock runs with
                                        // FindLastLineOfIfElseSequence before the declaration is
                                        // appended.
                                        if (inElseIfCondition)
                                        {
                                            LineBlockUtilities.AppendElseBlock(output, lines, lineIndex, lineIndent, new LastLineOfIfElseSequenceDelegate(LineBlockUtilities.FindLastLineOfIfElseSequence));
                                        }

                                        output.Append(Constants.NewLineString + declaration);
                                        newArguments += tempName;

                                        // Constants, enum values and arguments containing an
                                        // operator character cannot be assigned to in Java, so no
                                        // write-back is built for them.
                                        bool isConstant = DorbevoCommonForConvertCPlusToJava.IsConstantValue(argumentList[index], new IsDefinedConstantOrEnumValue(IsConstantOrEnumValue)) ||
                                            DorbevoCommonForConvertCPlusToJava.ContainsOperatorCharacter(argumentList[index]);
                                        string assignBack = "";

                                        if (!isConstant)
                                        {
                                            assignBack = lineIndent + argumentList[index] + " = " + tempName + "." +
                                                JavaTargetHelperClasses.RefObjectArgValueFieldName + ";";
                                        }

                                        // In a plain statement the write-back must come after the
                                        // call. If line already spans several statements and its
                                        // last one is an if, else-if or while header, the
                                        // write-back goes just before that header. Otherwise it
                                        // becomes a new entry in lines right after the current
                                        // one.
                                        if (!inIfCondition && !inElseIfCondition && !inLoopCondition)
                                        {
                                            if (!isConstant)
                                            {
                                                bool inserted = false;
                                                int lastBreak = line.LastIndexOf(Constants.NewLineString);

                                                if (lastBreak > -1)
                                                {
                                                    string lastStatement = line.Substring(lastBreak + Constants.NewLineString.Length).TrimStart();

                                                    if (LineBlockUtilities.IsIfStatement(lastStatement) || LineBlockUtilities.IsElseIfStatement(lastStatement) || LineBlockUtilities.IsWhileStatement(lastStatement))
                                                    {
                                                        if (!assignBack.EndsWith(";"))
                                                        {
                                                            assignBack += ";";
                                                        }
                                                        line = line.Insert(lastBreak, Constants.NewLineString + assignBack);
                                                        inserted = true;
                                                    }
                                                }

                                                if (!inserted)
                                                {
                                                    // lineIndex now points at the inserted write-back
                                                    // entry.
                                                    lineIndex = lineIndex + 1;
                                                    lines.Insert(lineIndex, assignBack);
                                                }
                                            }
                                        }

                                        // The call sits inside a condition, where no statement can
                                        // follow it, so the condition is hoisted. A boolean named
                                        // by NextVariableName takes the condition's value, the
                                        // write-back follows, and the rebuilt header tests that
                                        // boolean.
                                        if (inIfCondition || inElseIfCondition || inLoopCondition)
                                        {
                                            // Uses the first '(' on the line, meaning the header's
                                            // parenthesis, not the call's.
                                            int conditionOpen = line.IndexOf('(');
                                            string condition = Constants.GetChildOrParentString(line, conditionOpen, BracketType.Round).Trim();
                                            int conditionIndex = line.IndexOf(condition, conditionOpen);
                                            string conditionName = DorbevoCommonForConvertCPlusToJava.NextVariableName;
                                            string conditionAssignment = conditionName + " = " + condition + ";";

                                            if (inLoopCondition)
                                            {
                                                // A loop header is rebuilt with _g1739._g1813. The
                                                // same boolean assignment must also run at the end
                                                // of the body, or the loop would keep testing a
                                                // stale value.
                                                line = lineIndent + "boolean " + conditionAssignment +
                                                    (isConstant ? "" : Constants.NewLineString + assignBack) +
                                                    Constants.NewLineString + lineIndent + _g1739._g1813 + " (" + conditionName + ")";

                                                bool needsBraces;
                                                int lastLoopLine = LineBlockUtilities.FindEndOfStatementBody(lines, lineIndex, out needsBraces);

                                                if (lastLoopLine > -1)
                                                {
                                                    // A body without braces gets them. The closing brace
                                                    // and the repeated assignment go after the last body
                                                    // line and the opening brace before it. The later
                                                    // positions are inserted first, so lastLoopLine
                                                    // stays valid.
                                                    if (needsBraces)
                                                    {
                                                        lines.Insert(lastLoopLine + 1, lineIndent + "}");
                                                        lines.Insert(lastLoopLine + 1, lineIndent + DorbevoCommonForConvertCPlusToJava.Tab + conditionAssignment);
                                                        lines.Insert(lastLoopLine, lineIndent + "{");
                                                    }
                                                    else
                                                    {
                                                        // If the body needs no braces, the repeated
                                                        // assignment is inserted before lastLoopLine.
                                                        lines.Insert(lastLoopLine, lineIndent + DorbevoCommonForConvertCPlusToJava.Tab + conditionAssignment);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                string prefix = inElseIfCondition ? DorbevoCommonForConvertCPlusToJava.Tab : "";

                                                // if and else-if headers are rebuilt with
                                                // _g1739._g1772. The else-if form puts the extra tab
                                                // in front of each of the three pieces.
                                                line = lineIndent + prefix + "boolean " + conditionAssignment +
                                                    (isConstant ? "" : Constants.NewLineString + prefix + assignBack) +
                                                    Constants.NewLineString + prefix + lineIndent + _g1739._g1772 + " (" + conditionName + ")";
                                            }

                                            // Rebuilding moved the condition text. Every saved
                                            // index is shifted by that distance so the argument
                                            // replacement below still hits the call's own
                                            // parentheses. Example: a condition at 4 that now
                                            // starts at 20 moves all five indexes by 16.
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
                        // When copy-construction detection is on, the argument is a non-pointer
                        // class variable, and the parameter is not a reference, the argument is
                        // wrapped as _g1739._g1782 + type + (argument) and a warning is recorded.
                        // The variable's type must differ from SourcePath, and the method must be
                        // neither the copy method nor a name-mangled one.
                        string argument = argumentList[index];
                        VariableInfo variable;

                        if (Settings.DetectAssignmentAndCopyConstruction && !method.Entries[index].IsReferenceParameter &&
                            SymbolLookup.TryGetNonPointerClassicVariable(argument, out variable, _localVariables, _variablesByNamespace, _variablesByName) &&
                            variable.TypeInfo.TypeName != method.SourcePath &&
                            method.SourcePath != DorbevoConvertUtil.CopyMethodName &&
                            !method.SourcePath.EndsWith("DorbevoNameManglePostfix"))
                        {
                            // excludedArguments maps a method SourcePath to argument indexes that
                            // must keep their plain form.
                            if (excludedArguments == null ||
                                !excludedArguments.ContainsKey(method.SourcePath) ||
                                !excludedArguments[method.SourcePath].Contains(index))
                            {
                                WarningHelper.AddWarning(CommentKind.Warning, DorbevoConvertUtil.CopyConstructorCallWarning);
                                WarningHelper.AddStatementQuote();
                                newArguments += _g1739._g1782 + " " + variable.TypeInfo.TypeName + "(" + argument + ")";
                                continue;
                            }
                        }

                        newArguments += argument;
                    }
                }

                // Replaces everything between the call's parentheses, then corrects end by how far
                // the closing parenthesis moved. Example: (x) with x at 11 and ')' at 12 becomes
                // (tempRef_x) with ')' at 20, so end grows by 8.
                Constants.ReplaceAt(ref line, openIndex + 1, closeIndex - openIndex - 1, newArguments);

                int oldCloseIndex = closeIndex;
                closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);

                if (closeIndex < oldCloseIndex)
                {
                    end = end - (oldCloseIndex - closeIndex);
                }
                else if (closeIndex > oldCloseIndex)
                {
                    end = end + (closeIndex - oldCloseIndex);
                }
            }

            // If the whole line, spaces ignored, is an _g1739._g1772, _g1739._g1756 or
            // _g1739._g1813 header around the call in doubled parentheses, it is rewritten with a
            // single pair and the original indent.
            string call = line.Substring(start, end - start);
            string compactLine = line.Replace(" ", "");

            if (compactLine == _g1739._g1772 + "((" + call.Replace(" ", "") + "))")
            {
                line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1772 + " (" + call + ")";
            }
            else if (compactLine == _g1739._g1756.Replace(" ", "") + "((" + call.Replace(" ", "") + "))")
            {
                line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1756 + " (" + call + ")";
            }
            else if (compactLine == _g1739._g1813 + "((" + call.Replace(" ", "") + "))")
            {
                line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1813 + " (" + call + ")";
            }

            // The job's Converter then rewrites the usage itself, with its last flag false, and
            // position follows any movement of start.
            if (method.Converter != null)
            {
                int originalStart = start;
                bool braceAdded = false;
                bool statementAdded = false;

                method.Converter.ConvertUsage(ref line, qualifier, method.FourthOption, true,
                    lines, ref lineIndex,
                    ref start, ref end,
                    output,
                    ref braceAdded,
                    ref statementAdded,
                    false);

                position = position + (start - originalStart);
            }

            // With SourceCheck set, the name is passed through RenameIfJavaKeyword, but only if it
            // still sits at position after the rewrites above.
            if (method.SourceCheck &&
                position < line.Length &&
                line.Substring(position).StartsWith(method.SourcePath))
            {
                Constants.ReplaceAt(ref line, position, method.SourcePath.Length,
                    ConversionOptions.RenameIfJavaKeyword(method.SourcePath));
            }

            // Moves position onto the closing parenthesis of the first '(' after the name. Without
            // a parenthesis, or when an exception occurs here, position keeps its last value.
            try
            {
                openIndex = Constants.IndexOfVariant(line, "(", position + callName.Length);
                if (openIndex == -1)
                {
                    return;
                }

                closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);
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
