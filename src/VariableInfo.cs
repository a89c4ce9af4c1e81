using System.Resources;
using System.Windows.Forms;

class VariableInfo
{
    internal string VariableName;
    internal string DeclaringClassName;
    internal string QualifiedDeclaringClassName;
    internal bool IsInTemplateClass;
    internal bool IsPrivate, IsProtected, IsStaticVariable, IsParameter, IsJavaKeywordName;
    internal string InheritedFromBaseNames = "";
    internal int ScopeDepth;
    internal bool IsConst;
    private VariableInfo()
    {
    }
    internal VariableInfo(string name, string typeText, string ownerName, bool isField, bool isMember, bool isLocal, string typeName, bool isArrayParameter, bool isConstant, bool keepOrder, TypeCategory typeKind, bool isReadOnly, int index, bool isArray, int arrayRank, bool isJaggedArray, bool isMultiDimensional, bool isStructInHeader, bool isTypeParameter, string templateArguments, string arrayDimensions, bool isShared, int templateIndex, bool resolveTemplate)
    {
        this.VariableName = name;
        this.DeclaringClassName = typeText;
        this.QualifiedDeclaringClassName = ownerName;
        this.IsInTemplateClass = isField;
        this.IsPrivate = isMember;
        this.IsProtected = isLocal;
        this.IsStaticVariable = isArrayParameter;
        this.IsParameter = isReadOnly;
        this.IsJavaKeywordName = GlobalDictionary.IsJavaKeyword(name) && (!isMember || ((name != "this") && (name != "super")));
        this.ScopeDepth = index;
        this.IsConst = isShared;
        this.TypeInfo = new VariableTypeInfo(typeName, isTypeParameter, isConstant, keepOrder, typeKind, isStructInHeader, templateArguments, arrayDimensions, isJaggedArray, isMultiDimensional, isArray, arrayRank, templateIndex, resolveTemplate);
    }
    internal VariableInfo ShallowCopy
    {
        get
        {
            VariableInfo copy = new VariableInfo();
            copy.VariableName = this.VariableName;
            copy.DeclaringClassName = this.DeclaringClassName;
            copy.QualifiedDeclaringClassName = this.QualifiedDeclaringClassName;
            copy.IsInTemplateClass = this.IsInTemplateClass;
            copy.IsPrivate = this.IsPrivate;
            copy.IsProtected = this.IsProtected;
            copy.InheritedFromBaseNames = this.InheritedFromBaseNames;
            copy.IsStaticVariable = this.IsStaticVariable;
            copy.IsParameter = this.IsParameter;
            copy.IsJavaKeywordName = this.IsJavaKeywordName;
            copy.ScopeDepth = this.ScopeDepth;
            copy.IsConst = this.IsConst;
            copy.TypeInfo = this.TypeInfo;
            return copy;
        }
    }
    internal VariableTypeInfo TypeInfo;
}
