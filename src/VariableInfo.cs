/*
 * Holds what the converter records about one declared variable or parameter: its name, declaring
 * class, access and scope flags, and a VariableTypeInfo built from the type details passed to the
 * constructor. ShallowCopy gives a new VariableInfo with the same field values that shares that
 * VariableTypeInfo object.
 */
using System.Resources;
using System.Windows.Forms;

class VariableInfo
{
    internal string VariableName;
    internal string DeclaringClassName;
    internal string QualifiedDeclaringClassName;
    internal bool IsInTemplateClass;
    internal bool IsPrivate, IsProtected, IsStaticVariable, IsParameter, IsJavaKeywordName;
    /// <summary>
    /// The constructor does not set this, so it stays empty until assigned after construction;
    /// ShallowCopy carries it over.
    /// </summary>
    internal string InheritedFromBaseNames = "";
    internal int ScopeDepth;
    internal bool IsConst;
    /// <summary>
    /// Kept private; within this class only ShallowCopy uses it, and then fills every field itself.
    /// </summary>
    private VariableInfo()
    {
    }
    internal VariableInfo(string name, string declaringClassName, string qualifiedDeclaringClassName, bool isInTemplateClass, bool isPrivate, bool isProtected, string typeName, bool isStatic, bool isPointer, bool isHandle, TypeCategory typeKind, bool isParameter, int scopeDepth, bool isArray, int arrayRank, bool hasArraySuffix, bool isMultiDimensionalArray, bool isCharArrayString, bool isTypeParameter, string templateArguments, string arraySuffix, bool isConst, int templateParameterIndex, bool usesQualifierTemplateArguments)
    {
        this.VariableName = name;
        this.DeclaringClassName = declaringClassName;
        this.QualifiedDeclaringClassName = qualifiedDeclaringClassName;
        this.IsInTemplateClass = isInTemplateClass;
        this.IsPrivate = isPrivate;
        this.IsProtected = isProtected;
        this.IsStaticVariable = isStatic;
        this.IsParameter = isParameter;
        // True when the name is a Java keyword, except that a private variable named this or super
        // is not flagged: with isPrivate true and name "this" the result is false, while a
        // non-private "this" takes the keyword test's answer.
        this.IsJavaKeywordName = GlobalDictionary.IsJavaKeyword(name) && (!isPrivate || ((name != "this") && (name != "super")));
        this.ScopeDepth = scopeDepth;
        this.IsConst = isConst;
        this.TypeInfo = new VariableTypeInfo(typeName, isTypeParameter, isPointer, isHandle, typeKind, isCharArrayString, templateArguments, arraySuffix, hasArraySuffix, isMultiDimensionalArray, isArray, arrayRank, templateParameterIndex, usesQualifierTemplateArguments);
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
            // VariableTypeInfo is a class, so the copy and the original refer to the same type
            // object, and a change to its fields shows through both.
            copy.TypeInfo = this.TypeInfo;
            return copy;
        }
    }
    internal VariableTypeInfo TypeInfo;
}
