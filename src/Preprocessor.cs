/// <summary>
/// The C++ preprocessor words that SettingsLanguagesAndKeywords.PreprocessorIfNotDefined looks for at the start of a line.
/// </summary>
internal static class Preprocessor
{
	/// <summary>
	/// "#if" is also a prefix of "#ifdef" and "#ifndef".
	/// </summary>
	internal const string PreprocessorIf = "#if";
	internal const string PreprocessorIfdef = "#ifdef";
	internal const string PreprocessorIfndef = "#ifndef";
	internal const string PreprocessorDefined = "defined";
}
