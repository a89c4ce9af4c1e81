/*
 * Records one declared variable in SymbolTable's shared state. Locals go to the flat local list. A
 * class-level variable goes to the innermost block scope when it is block-scoped. Otherwise it
 * goes to the namespace-keyed index and, when neither private nor protected, also to the name
 * index. Every class-level variable is reported to ParseTree.AddFieldToCurrentClass as well.
 */
using System.Collections.Generic;
using JavaConverter;

namespace LangTrans
{
    internal static partial class SymbolTable
    {
        static internal void RegisterVariable(string name, bool isLocal,
            bool isPrivate, bool isProtected, bool isBlockScoped, string className, bool isInTemplateClass, string typeName, bool isParameter, int scopeDepth,
            bool isStatic, bool isPointer, bool isHandle,
            TypeCategory typeKind, bool isArray, int arrayRank, bool hasArraySuffix, bool isMultiDimensionalArray, bool isCharArrayString,
            bool isTypeParameter, string templateArguments, string arraySuffix, bool isConst,
            int templateParameterIndex, bool usesQualifierTemplateArguments, bool isExplicitClass)
        {
            string
                namespaceKey,
                ownerNamespace;

            // Locals carry empty namespace keys.
            if (isLocal)
            {
                namespaceKey = "";
                ownerNamespace = "";
            }
            else
            {
                // An explicit class supplies both keys, and the variable is kept out of the
                // namespace-keyed index below.
                if (isExplicitClass)
                {
                    namespaceKey = className;
                    ownerNamespace = namespaceKey;
                }
                else
                {
                    // With no class, the variable belongs to the global-members class and is
                    // forced static.
                    if (className.Length == 0)
                    {
                        namespaceKey = DorbevoConvertUtil.GlobalMembersClassName;
                        ownerNamespace = namespaceKey;
                        isStatic = true;
                    }
                    else
                    {
                        // Otherwise the variable is filed under the current member namespace, the
                        // key ConvertClassVariableReferences uses for unqualified classes.
                        namespaceKey = className;
                        ownerNamespace = NspaceObjects.SpceMember;
                    }
                }
            }

            VariableInfo variable = new VariableInfo(name, namespaceKey, ownerNamespace,
                isInTemplateClass, isPrivate, isProtected, typeName, isStatic, isPointer, isHandle, typeKind,
                isParameter, scopeDepth, isArray, arrayRank, hasArraySuffix, isMultiDimensionalArray, isCharArrayString,
                isTypeParameter, templateArguments, arraySuffix, isConst,
                templateParameterIndex, usesQualifierTemplateArguments);

            if (!isLocal)
            {
                {
                    if (isBlockScoped)
                    {
                        // A block-scoped variable is added only while a scope is open; with an
                        // empty scope stack it is not stored anywhere in the tables.
                        if (_scopedVariables.Count > 0)
                        {
                            _scopedVariables.Peek().Add(variable);
                        }
                    }
                    else
                    {
                        if (!isExplicitClass)
                        {
                            if (!_variablesByNamespace.ContainsKey(ownerNamespace))
                            {
                                _variablesByNamespace.Add(ownerNamespace, new List<VariableInfo>());
                            }
                            _variablesByNamespace[ownerNamespace].Add(variable);
                        }

                        // Only variables that are neither private nor protected enter the name
                        // index, which ConvertDottedVariableReferences searches.
                        if (!isPrivate && !isProtected)
                        {
                            _variablesByName.Add(variable, name);
                        }
                    }
                }
                
                // Every class-level variable, block-scoped or not, is reported as a field of the
                // current class.
                ParseTree.AddFieldToCurrentClass(name);
            }
            else
            {
                _localVariables.Add(variable);
            }
        }
    }
}
