/// <summary>
/// Holds four flags for a run: in quotes, escaped quote, blank and first.
/// </summary>
internal class CoalesceRun
{
	internal bool InQuotes;
	internal bool EscapedQuote;
	internal bool Blank;
	internal bool First;

	public CoalesceRun()
	{
	}
}
