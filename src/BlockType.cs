/*
 * Lists the kinds of code block that the program tells apart, as one internal enumeration.
 */
#region Using Directives

using System.Windows.Forms;

#endregion

#region enumerated types
/// <summary>
/// UnknownBlock is listed first, so it has the value zero and is what an unassigned BlockType field
/// holds.
/// </summary>
internal enum BlockType
{
	UnknownBlock, ExternBlock, ExceptBlock, LambdaBlock, NamespaceBlock, ClassBlock, EnumBlock, InterfaceBlock,
	MethodBlock, GetBlock, SetBlock,
	IfBlock, ElseIfBlock, ElseBlock, SwitchBlock, DoWhileBlock, WhileBlock, 
	ForBlock, ForEachBlock, TryBlock, CatchBlock, FinallyBlock
}
#endregion
