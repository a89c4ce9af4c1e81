using System.Collections.Generic;

namespace LangTrans
{
    internal static partial class _g1931
    {
        static private List<_g1888> _localVariables = new List<_g1888>();
        static private Stack<List<_g1888>> _scopedVariables = new Stack<List<_g1888>>();
        static private Dictionary<string, List<_g1888>> _variablesByNamespace = new Dictionary<string, List<_g1888>>();
        static private GroupedList<_g1888> _variablesByName = new GroupedList<_g1888>();
        static private Dictionary<string, List<ConversionJob>> _methodsByNamespace = new Dictionary<string, List<ConversionJob>>();
        static private GroupedList<ConversionJob> _methodsByName = new GroupedList<ConversionJob>();

        static internal void _g1940()
        {
            _scopedVariables.Push(new List<_g1888>());
        }

        static internal void _g1941(string scopeName)
        {
            if (_scopedVariables.Count > 0)
            {
                _scopedVariables.Pop();
            }
        }

        static internal void _g1942()
        {
            _localVariables.Clear();
        }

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
