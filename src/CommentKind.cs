/*
 * Declares four internal enumerations used as labels: comment kinds, snippet tree node kinds, type
 * categories and line categories.
 */
#region Using Directives


#endregion

#region enumerated types
internal enum CommentKind
{
	Note, Warning, ToDo
}
internal enum SnippetNodeType
{
	Folder, Snippet
}
/// <summary>
/// None is listed first, so it is the zero value that an unassigned TypeCategory holds.
/// </summary>
internal enum TypeCategory
{
	None, ClassicType, FunctionPointerType, Ref2003Type, RefCLIType, Value2003Type, ValueCLIType,
	ManagedInterface, EnumClass
}
/// <summary>
/// Other comes first, which makes it the zero default for any LineCategory that has not been set.
/// </summary>
internal enum LineCategory
{
	Other, APIDeclaration, DelegateDeclaration, EventDeclaration, FunctionPointer, Property2003,
    ConvertibleIndexer2005, NonConvertibleIndexer2005,
	NamespaceAlias, NamespaceStatement, AbstractMethodHeader, MethodHeader,
	MethodHeaderDeclaration, CPlusCLIMethod, Property2005, ShorthandProperty, ClassHeader,
	StructureHeader, InterfaceHeader, EnumHeader, FileLevelDeclaration, AccessRedeclaration,
	UnionHeader, ExternHeader, FracturedBraceInitializer
}
#endregion
