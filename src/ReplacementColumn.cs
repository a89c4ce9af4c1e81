/*
 * Enumerations for the columns of a find-and-replace table and for a file or folder as the source.
 */
#region Using Directives


#endregion

#region enumerated types
internal enum ReplacementColumn
{
	ActiveColumn, RegexColumn, FindTextColumn, ReplacementTextColumn, TimingColumn,
	MatchCaseColumn, MatchWholeWordColumn, MatchInCommentsColumn, MatchInStringLiteralsColumn
}
/// <summary>
/// Declaring int as the underlying type keeps the default, with FileSource as zero.
/// </summary>
public enum SourceType : int {
	FileSource, FolderSource
}
#endregion
