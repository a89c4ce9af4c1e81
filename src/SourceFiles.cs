// The source file that the cleanup pass (DorbevoPointerCleanupUtility.Cleanup) is working on
static class SourceFiles
{
	private static string sourcePath = "";

	// the file name that Cleanup was given ("" for a snippet)
	internal static void SetSourcePath(string path)
	{
		sourcePath = path;
	}
}
