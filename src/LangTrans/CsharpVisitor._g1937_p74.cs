namespace LangTrans
{
    internal static partial class _g1931
    {
        #region _g1493

        static internal bool _g1493(string name)
        {
            return _g1423._g1493(name, _methodsByNamespace, _methodsByName, _localVariables, _variablesByNamespace, _variablesByName,
                _g340._g347);
        }

        #endregion

        #region _g1479

        static internal bool _g1479(string name,
            out string typeName, out string ownerName, out string qualifiedName)
        {
            return _g1423._g1479(name, out typeName, out ownerName, out qualifiedName, _methodsByNamespace, _methodsByName);
        }

        #endregion

        #region _g1482

        static internal bool _g1482(string name, out string typeName, out string ownerName,
            out string qualifiedName)
        {
            return _g1423._g1482(name, out typeName, out ownerName, out qualifiedName, _localVariables, _variablesByNamespace, _variablesByName);
        }

        #endregion

        #region _g1481

        static internal _g1888 _g1481(string name)
        {
            return _g1423._g1481(name, _localVariables, _variablesByNamespace, _variablesByName);
        }
        #endregion

        #region _g1953

        static internal void _g1953(
            string name, out string typeName, out string ownerName, out string qualifiedName)
        {
            _g1423._g1482(name, out typeName, out ownerName, out qualifiedName, null, _variablesByNamespace, null);
        }

        #endregion

        #region _g1475

        static internal string
            _g1475(string name, int startIndex)
        {
            return _g1423._g1475(name, _localVariables, _variablesByNamespace, _variablesByName, _methodsByNamespace, _methodsByName, startIndex);
        }
        static internal string
            _g1475(string name)
        {
            return _g1423._g1475(name, _localVariables, _variablesByNamespace, _variablesByName, _methodsByNamespace, _methodsByName);
        }

        #endregion

        #region _g1454

        static internal bool _g1454(string text)
        {
            return _g1423._g1454(text, _methodsByNamespace);
        }

        #endregion

        #region _g444

        static internal void _g444(int index)
        {
            LineBlockUtilities.RemoveEntriesFromLine(index, _localVariables);
        }
        #endregion

        #region _g1958

        static internal string _g1958(string name)
        {
            return _g1423._g1485(name, _methodsByNamespace, _methodsByName);
        }

        #endregion

        #region _g1465

        static internal bool _g1465(string name)
        {
            return _g1423._g1465(name, _localVariables, _variablesByNamespace, _variablesByName);
        }

        #endregion

        #region _g1464

        static internal bool _g1464(string name)
        {
            return _g1423._g1464(name, _localVariables, _variablesByNamespace, _variablesByName);
        }

        #endregion

        #region _g1446

        static internal bool _g1446(string text)
        {
            return _g1423._g1446(text, _localVariables);
        }

        #endregion

        #region _g1461

        static internal bool _g1461(string name)
        {
            return _g1423._g1461(name, _localVariables, _variablesByNamespace, _variablesByName);
        }

        #endregion

        #region _g1459

        static internal bool _g1459(string text, string className)
        {
            return _g1423._g1459(text, className, _methodsByNamespace);
        }

        static internal bool _g1459(string text, int startIndex, string className)
        {
            return _g1423._g1459(text, startIndex, className, _methodsByNamespace);
        }
        #endregion

        #region _g1455
        static internal bool _g1455(string text, string className)
        {
            return _g1423._g1455(text, className, _variablesByNamespace);
        }
        #endregion

        #region _g1458

        static internal bool _g1458(string text, string className)
        {
            return _g1423._g1458(text, className, _variablesByNamespace);
        }

        #endregion

        #region _g1452

        static internal bool _g1452(string text)
        {
            return _g1423._g1452(text, _methodsByNamespace);
        }

        #endregion

        #region _g1449

        static internal bool _g1449(string text, out bool isStatic)
        {
            return _g1423._g1449(text, out isStatic, _variablesByNamespace);
        }

        #endregion

        #region _g1969

        static internal string _g1969(string name)
        {
            return _g1423._g1486(name, _localVariables, _variablesByNamespace, _variablesByName);
        }

        #endregion

        #region _g360

        static internal bool _g360(string typeName, string methodName)
        {
            return _g340._g360(typeName, methodName);
        }

        #endregion

        #region _g365

        static internal string _g365(string expression)
        {
            return _g340._g365(expression);
        }
        #endregion

        #region _g350

        static internal bool _g350(string typeName)
        {
            return _g340._g350(typeName);
        }

        static internal bool _g350(string expression, out string typeName, out TypeKind typeInfo)
        {
            return _g340._g350(expression, out typeName, out typeInfo);
        }

        #endregion

        #region _g1495

        static internal bool _g1495(string name)
        {
            return _g1423._g1495(name, _localVariables, _variablesByNamespace, _variablesByName, _g340._g347);
        }

        #endregion

        #region _g1492

        static internal bool _g1492(string name)
        {
            return _g1423._g1492(name, _localVariables, _variablesByNamespace, _variablesByName, _methodsByNamespace, _methodsByName);
        }

        #endregion

        #region _g1976

        static internal bool _g1976(string text)
        {
            return _g340._g370(text, _methodsByNamespace, _methodsByName);
        }

        #endregion
    }
}
