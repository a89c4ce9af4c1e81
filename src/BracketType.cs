/*
 * Two small enumerations: bracket kinds, with None as the last entry, and a choice between the
 * original and the converted text of a line.
 */
#region Using Directives


#endregion

#region BracketType enumerated type
internal enum BracketType
{
	Round, Square, Curly, Angle, None
}
#endregion

#region LineToRestore enumerated type
internal enum LineToRestore
{
	OriginalCode, ConvertedCode
}
#endregion
