/*
 * Three enumerations: source languages, product editions and parser states, each with its first
 * member as the zero default.
 */
#region Using Directives


#endregion

#region enumerated types
internal enum CodeLanguage
{
	VBCode, CPlusCode, JavaCode, CSharpCode
}
internal enum ProductEdition
{
	Demo, Standard
}
internal enum ParseState
{
	HeaderState, WaitingForClosingBrace, WaitingForStatement
}
#endregion
