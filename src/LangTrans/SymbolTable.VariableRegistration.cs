using System.Collections.Generic;
using JavaConverter;

namespace LangTrans
{
    internal static partial class SymbolTable
    {
        static internal void RegisterVariable(string name, bool isLocal,
            bool isPrivate, bool isProtected, bool isBlockScoped, string namespaceName, bool isPublic, string typeName, bool isArray, int arrayRank,
            bool isStatic, bool isConst, bool isFinal,
            TypeCategory typeKind, bool isPointer, int pointerLevel, bool isReference, bool isConstReference, bool isUnsigned,
            bool isTemplate, string declaredTypeName, string initializer, bool isInitialized,
            int lineNumber, bool isGenerated, bool isExplicitNamespace)
        {
            string
                namespaceKey,
                ownerNamespace;

            if (isLocal)
            {
                namespaceKey = "";
                ownerNamespace = "";
            }
            else
            {
                if (isExplicitNamespace)
                {
                    namespaceKey = namespaceName;
                    ownerNamespace = namespaceKey;
                }
                else
                {
                    if (namespaceName.Length == 0)
                    {
                        namespaceKey = DorbevoConvertUtil.GlobalMembersClassName;
                        ownerNamespace = namespaceKey;
                        isStatic = true;
                    }
                    else
                    {
                        namespaceKey = namespaceName;
                        ownerNamespace = NspaceObjects.SpceMember;
                    }
                }
            }

            VariableInfo variable = new VariableInfo(name, namespaceKey, ownerNamespace,
                isPublic, isPrivate, isProtected, typeName, isStatic, isConst, isFinal, typeKind,
                isArray, arrayRank, isPointer, pointerLevel, isReference, isConstReference, isUnsigned,
                isTemplate, declaredTypeName, initializer, isInitialized,
                lineNumber, isGenerated);

            if (!isLocal)
            {
                {
                    if (isBlockScoped)
                    {
                        if (_scopedVariables.Count > 0)
                        {
                            _scopedVariables.Peek().Add(variable);
                        }
                    }
                    else
                    {
                        if (!isExplicitNamespace)
                        {
                            if (!_variablesByNamespace.ContainsKey(ownerNamespace))
                            {
                                _variablesByNamespace.Add(ownerNamespace, new List<VariableInfo>());
                            }
                            _variablesByNamespace[ownerNamespace].Add(variable);
                        }

                        if (!isPrivate && !isProtected)
                        {
                            _variablesByName.Add(variable, name);
                        }
                    }
                }
                
                ParseTree.AddFieldToCurrentClass(name);
            }
            else
            {
                _localVariables.Add(variable);
            }
        }
    }
}
