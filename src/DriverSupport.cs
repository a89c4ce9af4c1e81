internal static class CppToJavaAttributes
{
	internal const string HelperClassWarning = "This helper class was added by the converter, for the converted code to call:";
}

/// <summary>The source and target folders of the folder conversion under way.</summary>
internal static class ConversionFolders
{
	/// <summary>
	/// These stay empty until a folder conversion sets them.
	/// </summary>
	internal static string SourceFolder = "";
	internal static string TargetFolder = "";
}

internal static class OutputSettings
{
	/// <summary>The files written are listed for the compare window and post-processed.</summary>
	internal const bool TrackOutputFiles = true;
	internal const bool RemoveEmptyFolders = true;
}

/// <summary>The folder of the last snippet saved.</summary>
internal static class FilePaths
{
	private const string LastFilePathKey = "Last File Path";

	internal static string LastFilePath
	{
		// Returns an empty string when no path has been stored under the key.
		get { return TorbeLio.GetUserValue(LastFilePathKey, ""); }
		set { TorbeLio.SetUserValue(LastFilePathKey, value); }
	}
}
