using System.Collections.Generic;

// The source file that the cleanup pass (DorbevoPointerCleanupUtility.Cleanup) is working on, and its disabled code
static class SourceFiles
{
	private static string sourcePath = "";

	// the file name that Cleanup was given ("" for a snippet)
	internal static void SetSourcePath(string path)
	{
		sourcePath = path;
	}

	// the lines of a '#if 0' or '#elif 0' section (up to its #else, #elif or #endif) can never be compiled: they are commented out
	internal static void CommentOutDisabledBlock(List<string> lines, int index)
	{
		int end = LineBlockUtilities.FindMatchingEndif(lines, index);
		int elseIndex;
		int elifIndex;
		if (DorbevoCommonForConvertCPlusToJava.HasElseDirective(lines, index + 1, out elseIndex, out elifIndex))
		{
			end = (elseIndex > -1) ? elseIndex : elifIndex;
		}

		for (int i = index + 1; i < end; i++)
		{
			if (lines[i] != "ignore" && lines[i].Trim().Length > 0)
			{
				lines[i] = DorbevoCommonForConvertCPlusToJava.CommentOut(lines[i]);
			}
		}
	}
}
