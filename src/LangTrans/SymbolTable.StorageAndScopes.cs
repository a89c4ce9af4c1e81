/*
 * Holds SymbolTable's shared symbol state and the calls that reset it. Locals live in one flat
 * list. Class-level variables and methods are each indexed both by owner namespace key and by
 * name. Block-scoped class variables sit in a stack with one list per entered class scope.
 */
using System.Collections.Generic;

namespace LangTrans
{
    internal static partial class SymbolTable
    {
        static private List<VariableInfo> _localVariables = new List<VariableInfo>();
        static private Stack<List<VariableInfo>> _scopedVariables = new Stack<List<VariableInfo>>();
        static private Dictionary<string, List<VariableInfo>> _variablesByNamespace = new Dictionary<string, List<VariableInfo>>();
        static private GroupedList<VariableInfo> _variablesByName = new GroupedList<VariableInfo>();
        static private Dictionary<string, List<ConversionJob>> _methodsByNamespace = new Dictionary<string, List<ConversionJob>>();
        static private GroupedList<ConversionJob> _methodsByName = new GroupedList<ConversionJob>();

        static internal void EnterClassScope()
        {
            _scopedVariables.Push(new List<VariableInfo>());
        }

        /// <summary>
        /// Pops the innermost scope list when one exists; with an empty stack the call has no
        /// effect.
        /// </summary>
        static internal void ExitClassScope(string scopeName)
        {
            if (_scopedVariables.Count > 0)
            {
                _scopedVariables.Pop();
            }
        }

        static internal void ClearLocalVariables()
        {
            _localVariables.Clear();
        }

        /// <summary>
        /// Clears every class-level table but not _localVariables, which ClearLocalVariables resets
        /// separately.
        /// </summary>
        static internal void ClearSymbolTables()
        {
            _variablesByName.Clear();
            _variablesByNamespace.Clear();
            _scopedVariables.Clear();
            _methodsByName.Clear();
            _methodsByNamespace.Clear();
        }
    }
}
