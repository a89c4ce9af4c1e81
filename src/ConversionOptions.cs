using System;

/// <summary>
/// The code-writing options: indentation, the unconverted and omitted preprocessor tokens, the notes and warnings,
/// the diagnostics switch and the renaming of identifiers that are Java keywords.
/// </summary>
internal static class ConversionOptions
{
	private const string CodeInCommentsTagKey = "Code In Comments Tag";
	private const string CodeInactiveTokensKey = "Code Inactive Tokens";
	private const string IndentSizeKey = "Indent Size";
	private const string UseTabsKey = "Use Tabs";
	private const string SuppressNotesAndWarningsKey = "Suppress Notes and Warnings";
	private const string OmitInactiveTokensKey = "Omit Inactive Tokens";

	internal static string CodeInCommentsTag
	{
		get { return TorbeLio.GetOptionValue(CodeInCommentsTagKey, ""); }
		set { TorbeLio.SetOptionValue(CodeInCommentsTagKey, value); }
	}

	/// <summary>The ';'-separated symbols whose #ifdef sections are copied without conversion.</summary>
	internal static string CodeInactiveTokens
	{
		get { return TorbeLio.GetOptionValue(CodeInactiveTokensKey, ""); }
		set { TorbeLio.SetOptionValue(CodeInactiveTokensKey, value); }
	}

	/// <summary>The indent size.</summary>
	internal static int IndentSize
	{
		// Convert.ToInt32 throws on a stored value that is not a whole number. A missing value
		// reads as the default, 4.
		get { return Convert.ToInt32(TorbeLio.GetOptionValue(IndentSizeKey, "4")); }
		set { TorbeLio.SetOptionValue(IndentSizeKey, value.ToString()); }
	}

	/// <summary>True to indent with tabs.</summary>
	internal static bool UseTabs
	{
		get { return Convert.ToBoolean(TorbeLio.GetOptionValue(UseTabsKey, "false")); }
		// The value is stored lowercased, as "true" or "false". Convert.ToBoolean accepts either
		// case on the way back.
		set { TorbeLio.SetOptionValue(UseTabsKey, value.ToString().ToLower()); }
	}

	/// <summary>True to leave the notes and warnings out of the converted code.</summary>
	internal static bool SuppressNotesAndWarnings
	{
		get { return Convert.ToBoolean(TorbeLio.GetOptionValue(SuppressNotesAndWarningsKey, "false")); }
		set { TorbeLio.SetOptionValue(SuppressNotesAndWarningsKey, value.ToString().ToLower()); }
	}

	/// <summary>The diagnostics switch (for this session only): the engine writes its pass files.</summary>
	internal static bool DiagnosticsMode;

	internal static string OmitInactiveTokens
	{
		get { return TorbeLio.GetOptionValue(OmitInactiveTokensKey, ""); }
		set { TorbeLio.SetOptionValue(OmitInactiveTokensKey, value); }
	}

	/// <summary>Renames an identifier that is a Java keyword with the renaming token.</summary>
	internal static string RenameIfJavaKeyword(string identifier)
	{
		if (!GlobalDictionary.IsJavaKeyword(identifier))
		{
			return identifier;
		}
		if (_g19.RenamingToken_Suffix)
		{
			return identifier + _g19.RenamingToken_Token;
		}
		return _g19.RenamingToken_Token + identifier;
	}
}
