/*
 * Exposes SymbolTable's symbol queries as thin static wrappers. Each method forwards its
 * arguments, together with some of the shared collections (locals, namespace-keyed and
 * name-indexed variables, namespace-keyed and name-indexed methods), to SymbolLookup, ParseTree or
 * LineBlockUtilities, and returns that result unchanged. No lookup logic lives here. Which
 * collections a wrapper passes decides which kinds of symbol its query can see, so editing an
 * argument list changes what the query can find.
 */
namespace LangTrans
{
    internal static partial class SymbolTable
    {
        #region _g1493

        static internal bool _g1493(string name)
        {
            // Enum names from ParseTree are passed along with every method and variable
            // collection, so this check sees all of them at once.
            return SymbolLookup._g1493(name, _methodsByNamespace, _methodsByName, _localVariables, _variablesByNamespace, _variablesByName,
                ParseTree.EnumNames);
        }

        #endregion

        #region TryGetMemberType

        /// <summary>
        /// Only the two method collections are handed over, so any match and the three out values
        /// must come from registered methods.
        /// </summary>
        static internal bool TryGetMemberType(string name,
            out string typeName, out string ownerName, out string qualifiedName)
        {
            return SymbolLookup.TryGetMemberType(name, out typeName, out ownerName, out qualifiedName, _methodsByNamespace, _methodsByName);
        }

        #endregion

        #region TryGetVariableType

        /// <summary>
        /// Locals, namespace-keyed variables and the name index are passed, but no method
        /// collection, so only variables can match.
        /// </summary>
        static internal bool TryGetVariableType(string name, out string typeName, out string ownerName,
            out string qualifiedName)
        {
            return SymbolLookup.TryGetVariableType(name, out typeName, out ownerName, out qualifiedName, _localVariables, _variablesByNamespace, _variablesByName);
        }

        #endregion

        #region GetPlainVariable

        /// <summary>
        /// Searches the same three variable collections as TryGetVariableType.
        /// </summary>
        static internal VariableInfo GetPlainVariable(string name)
        {
            return SymbolLookup.GetPlainVariable(name, _localVariables, _variablesByNamespace, _variablesByName);
        }
        #endregion

        #region GetClassVariableType

        /// <summary>
        /// Passes null for the local list and the name index, so only namespace-keyed class-level
        /// variables can match. The bool that TryGetVariableType returns is not kept, so callers
        /// read the outcome from the out values alone.
        /// </summary>
        static internal void GetClassVariableType(
            string name, out string typeName, out string ownerName, out string qualifiedName)
        {
            SymbolLookup.TryGetVariableType(name, out typeName, out ownerName, out qualifiedName, null, _variablesByNamespace, null);
        }

        #endregion

        #region GetExpressionTypeArguments

        /// <summary>
        /// This overload lets the caller say where in name the search begins; the overload below
        /// leaves the start to SymbolLookup.
        /// </summary>
        static internal string
            GetExpressionTypeArguments(string name, int startIndex)
        {
            return SymbolLookup.GetExpressionTypeArguments(name, _localVariables, _variablesByNamespace, _variablesByName, _methodsByNamespace, _methodsByName, startIndex);
        }
        static internal string
            GetExpressionTypeArguments(string name)
        {
            return SymbolLookup.GetExpressionTypeArguments(name, _localVariables, _variablesByNamespace, _variablesByName, _methodsByNamespace, _methodsByName);
        }

        #endregion

        #region IsClassProperty

        /// <summary>
        /// Only namespace-keyed methods are consulted; the name index and all variables are left
        /// out.
        /// </summary>
        static internal bool IsClassProperty(string text)
        {
            return SymbolLookup.IsClassProperty(text, _methodsByNamespace);
        }

        #endregion

        #region RemoveLocalVariablesFromDepth

        /// <summary>
        /// Only the local variable list is handed to RemoveEntriesFromLine, so the class-level
        /// tables stay untouched.
        /// </summary>
        static internal void RemoveLocalVariablesFromDepth(int index)
        {
            LineBlockUtilities.RemoveEntriesFromLine(index, _localVariables);
        }
        #endregion

        #region GetMethodReturnTypeName

        /// <summary>
        /// Resolved from the method collections only; returns whatever type name SymbolLookup
        /// finds.
        /// </summary>
        static internal string GetMethodReturnTypeName(string name)
        {
            return SymbolLookup.FindMemberTypeName(name, _methodsByNamespace, _methodsByName);
        }

        #endregion

        #region IsPointerOrHandleVariable

        static internal bool IsPointerOrHandleVariable(string name)
        {
            return SymbolLookup.IsPointerOrHandleVariable(name, _localVariables, _variablesByNamespace, _variablesByName);
        }

        #endregion

        #region IsIntegerVariable

        static internal bool IsIntegerVariable(string name)
        {
            return SymbolLookup.IsIntegerVariable(name, _localVariables, _variablesByNamespace, _variablesByName);
        }

        #endregion

        #region IsLocalVariable

        /// <summary>
        /// Only the local list is searched, so a field with the same name does not count as local
        /// here.
        /// </summary>
        static internal bool IsLocalVariable(string text)
        {
            return SymbolLookup.IsLocalVariable(text, _localVariables);
        }

        #endregion

        #region IsPlainVariable

        static internal bool IsPlainVariable(string name)
        {
            return SymbolLookup.IsPlainVariable(name, _localVariables, _variablesByNamespace, _variablesByName);
        }

        #endregion

        #region IsInstanceMemberOfType

        /// <summary>
        /// Checked against namespace-keyed methods only; the second overload also passes a start
        /// offset into text.
        /// </summary>
        static internal bool IsInstanceMemberOfType(string text, string className)
        {
            return SymbolLookup.IsInstanceMemberOfType(text, className, _methodsByNamespace);
        }

        static internal bool IsInstanceMemberOfType(string text, int startIndex, string className)
        {
            return SymbolLookup.IsInstanceMemberOfType(text, startIndex, className, _methodsByNamespace);
        }
        #endregion

        #region IsInstanceVariableOfType
        /// <summary>
        /// Only namespace-keyed variables are searched; locals and the name index are not passed.
        /// </summary>
        static internal bool IsInstanceVariableOfType(string text, string className)
        {
            return SymbolLookup.IsInstanceVariableOfType(text, className, _variablesByNamespace);
        }
        #endregion

        #region IsVariableOfType

        static internal bool IsVariableOfType(string text, string className)
        {
            return SymbolLookup.IsVariableOfType(text, className, _variablesByNamespace);
        }

        #endregion

        #region IsClassMember

        static internal bool IsClassMember(string text)
        {
            return SymbolLookup.IsClassMember(text, _methodsByNamespace);
        }

        #endregion

        #region IsClassVariable

        /// <summary>
        /// isStatic is filled in by SymbolLookup from the namespace-keyed variables.
        /// </summary>
        static internal bool IsClassVariable(string text, out bool isStatic)
        {
            return SymbolLookup.IsClassVariable(text, out isStatic, _variablesByNamespace);
        }

        #endregion

        #region GetVariableTypeName

        static internal string GetVariableTypeName(string name)
        {
            return SymbolLookup.FindVariableTypeName(name, _localVariables, _variablesByNamespace, _variablesByName);
        }

        #endregion

        #region InheritsFrom

        /// <summary>
        /// Type-hierarchy questions go straight to ParseTree and use none of this table's
        /// collections.
        /// </summary>
        static internal bool InheritsFrom(string typeName, string methodName)
        {
            return ParseTree.InheritsFrom(typeName, methodName);
        }

        #endregion

        #region GetBaseTypeName

        static internal string GetBaseTypeName(string expression)
        {
            return ParseTree.GetBaseTypeName(expression);
        }
        #endregion

        #region IsKnownType

        static internal bool IsKnownType(string typeName)
        {
            return ParseTree.IsKnownType(typeName);
        }

        /// <summary>
        /// The overload with out parameters also reports the resolved type name and its TypeKind.
        /// </summary>
        static internal bool IsKnownType(string expression, out string typeName, out TypeKind typeInfo)
        {
            return ParseTree.IsKnownType(expression, out typeName, out typeInfo);
        }

        #endregion

        #region IsConstantOrEnumValue

        static internal bool IsConstantOrEnumValue(string name)
        {
            // Enum names from ParseTree are included, so enum members are tested alongside the
            // variable collections.
            return SymbolLookup.IsConstantOrEnumValue(name, _localVariables, _variablesByNamespace, _variablesByName, ParseTree.EnumNames);
        }

        #endregion

        #region HasArrayType

        static internal bool HasArrayType(string name)
        {
            // Both variable and method collections are passed, so the answer can come from either
            // kind of symbol.
            return SymbolLookup.HasArrayType(name, _localVariables, _variablesByNamespace, _variablesByName, _methodsByNamespace, _methodsByName);
        }

        #endregion

        #region HasInitializerListConstructor

        static internal bool HasInitializerListConstructor(string text)
        {
            // Answered by ParseTree, but with this table's method collections supplied.
            return ParseTree.HasInitializerListOverload(text, _methodsByNamespace, _methodsByName);
        }

        #endregion
    }
}
