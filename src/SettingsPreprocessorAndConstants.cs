/*
 * Exposes four preprocessing options as typed properties backed by TorbeLio's named option store.
 * Each getter passes a default of false or an empty string.
 */
using System;

internal static class SettingsPreprocessorAndConstants
{
	private const string NB_Target = "Target NetBeans Preprocessor";
	private const string PreprocessOption = "Preprocess code";
	private const string OmitInactiveCodeOption = "Omit preprocessed inactive code";
	private const string NB_GlobalDefinesFile = "Global defines file";

	internal static bool NetBeansExplicitPreprocessor
	{
		get
		{
			// The setter writes lower-case true or false, which Convert.ToBoolean reads back. Any
			// other stored text makes the getter throw a FormatException.
			return Convert.ToBoolean(TorbeLio.GetOptionValue(NB_Target, "false"));
		}
		set
		{
			TorbeLio.SetOptionValue(NB_Target, value.ToString().ToLower());
		}
	}
	internal static bool PreprocessPrecode
	{
		get
		{
			return Convert.ToBoolean(TorbeLio.GetOptionValue(PreprocessOption, "false"));
		}
		set
		{
			TorbeLio.SetOptionValue(PreprocessOption, value.ToString().ToLower());
		}
	}
	internal static bool OmitPreprocessedInactiveCode
	{
		get
		{
			return Convert.ToBoolean(TorbeLio.GetOptionValue(OmitInactiveCodeOption, "false"));
		}
		set
		{
			TorbeLio.SetOptionValue(OmitInactiveCodeOption, value.ToString().ToLower());
		}
	}
	internal static string NetBeansGlobalDefinesFile
	{
		get
		{
			return TorbeLio.GetOptionValue(NB_GlobalDefinesFile, "");
		}
		set
		{
			TorbeLio.SetOptionValue(NB_GlobalDefinesFile, value);
		}
	}
}
