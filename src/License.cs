/// <summary>
/// The Demo edition's line limits: a snippet or file, and a folder in all.
/// </summary>
internal static class License
{
	internal const int MaxLines = 200;
	internal const int FreeEditionLineLimit = 2000;

	/// <summary>
	/// True when the edition allows converting this many lines; in the Demo edition more than the limit is refused
	/// with the demo notice.
	/// </summary>
	internal static bool AllowsLines(int lines, int limit = MaxLines)
	{
		if (_g19._g21 == ProductEdition.Demo && lines > limit)
		{
			new frmDemoNag(WarningHelper.DemoEditionMessage);
			return false;
		}
		return true;
	}
}
