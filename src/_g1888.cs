using System.Resources;
using System.Windows.Forms;

class _g1888
{
    internal string _g87;
    internal string _g319;
    internal string _g1559;
    internal bool _g1892;
    internal bool _g1893, _g1894, _g1896, _g1897, _g1898;
    internal string _g1895 = "";
    internal int _g1899;
    internal bool _g1900;
    private _g1888()
    {
    }
    internal _g1888(string name, string typeText, string ownerName, bool isField, bool isMember, bool isLocal, string typeName, bool isArrayParameter, bool isConstant, bool keepOrder, TypeCategory typeKind, bool isReadOnly, int index, bool isArray, int arrayRank, bool isJaggedArray, bool isMultiDimensional, bool isStructInHeader, bool isTypeParameter, string templateArguments, string arrayDimensions, bool isShared, int templateIndex, bool resolveTemplate)
    {
        this._g87 = name;
        this._g319 = typeText;
        this._g1559 = ownerName;
        this._g1892 = isField;
        this._g1893 = isMember;
        this._g1894 = isLocal;
        this._g1896 = isArrayParameter;
        this._g1897 = isReadOnly;
        this._g1898 = GlobalDictionary.IsJavaKeyword(name) && (!isMember || ((name != "this") && (name != "super")));
        this._g1899 = index;
        this._g1900 = isShared;
        this._g1901 = new _g1820(typeName, isTypeParameter, isConstant, keepOrder, typeKind, isStructInHeader, templateArguments, arrayDimensions, isJaggedArray, isMultiDimensional, isArray, arrayRank, templateIndex, resolveTemplate);
    }
    internal _g1888 _g171
    {
        get
        {
            _g1888 copy = new _g1888();
            copy._g87 = this._g87;
            copy._g319 = this._g319;
            copy._g1559 = this._g1559;
            copy._g1892 = this._g1892;
            copy._g1893 = this._g1893;
            copy._g1894 = this._g1894;
            copy._g1895 = this._g1895;
            copy._g1896 = this._g1896;
            copy._g1897 = this._g1897;
            copy._g1898 = this._g1898;
            copy._g1899 = this._g1899;
            copy._g1900 = this._g1900;
            copy._g1901 = this._g1901;
            return copy;
        }
    }
    internal _g1820 _g1901;
}
