/*
 * Exposes conversion options stored through TorbeLio under fixed keys, each with a default used
 * when nothing is stored. Booleans are written as lowercase "true" or "false" and parsed with
 * Convert.ToBoolean, which throws FormatException on any other stored text. Lists are kept as one
 * semicolon-separated string.
 */
using System;
using System.IO;
using System.Windows.Forms;

static class Settings
{
private const string ExpandMacrosKey = "Expand Macros";
private const string FileExtensionsKey = "File Extensions";
private const string AdditionalIncludeFoldersKey = "Additional Include Folders";
private const string PromptForHeaderFilesKey = "Prompt for Header Files";
private const string EmbedAllHeaderFilesKey = "Embed all Header Files";
private const string EmbedAllNonAngleBracketHeaderFilesKey = "Embed all non-angle bracket header files";
private const string DetectCopyAssignmentOrConstructionKey = "Detect copy assignment or construction";

private const string DefaultFileExtensionsString = ".cpp;.c;.cc;.cxx;.hpp;.h;.hh;.inc;.inl";

public static bool DetectAssignmentAndCopyConstruction
{
	get
	{
		return Convert.ToBoolean(TorbeLio.GetOptionValue(Settings.DetectCopyAssignmentOrConstructionKey, "true"));
	}

	set
	{
		TorbeLio.SetOptionValue(Settings.DetectCopyAssignmentOrConstructionKey, value.ToString().ToLower());
	}
}

public static bool ExpandMacros
{
	get
	{
		return Convert.ToBoolean(TorbeLio.GetOptionValue(Settings.ExpandMacrosKey, "true"));
	}

	set
	{
		TorbeLio.SetOptionValue(Settings.ExpandMacrosKey, value.ToString().ToLower());
	}
}

public static bool PromptForHeaderFiles
{
	get
	{
		return Convert.ToBoolean(TorbeLio.GetOptionValue(Settings.PromptForHeaderFilesKey, "true"));
	}

	set
	{
		TorbeLio.SetOptionValue(Settings.PromptForHeaderFilesKey, value.ToString().ToLower());
	}
}

/// <summary>
/// An empty stored value returns an empty array rather than one empty entry. The setter joins with
/// semicolons and trims the last one, so ["a", "b"] is stored as "a;b" and an empty array as an
/// empty string.
/// </summary>
public static string[] AdditionalIncludeFolders
{
	get
	{
		string val = TorbeLio.GetOptionValue(Settings.AdditionalIncludeFoldersKey, "");
		if (val.Length > 0) {
			return val.Split(new char[] {';'});
		}
		else {
			return new string[0];
		}
	}

	set
	{
		string val = "";
		for (int i = 0; i < value.Length; i++) {
			val = val + value[i] + ";";
		}
		val = val.TrimEnd(new char[] {';'});
		TorbeLio.SetOptionValue(Settings.AdditionalIncludeFoldersKey, val);
	}
}

public static bool EmbedAllHeaderFiles
{
	get
	{
		return Convert.ToBoolean(TorbeLio.GetOptionValue(Settings.EmbedAllHeaderFilesKey, "false"));
	}

	set
	{
		TorbeLio.SetOptionValue(Settings.EmbedAllHeaderFilesKey, value.ToString().ToLower());
	}
}

public static bool EmbedAllNonAngleBracketHeaderFiles
{
	get
	{
		return Convert.ToBoolean(TorbeLio.GetOptionValue(Settings.EmbedAllNonAngleBracketHeaderFilesKey, "true"));
	}

	set
	{
		TorbeLio.SetOptionValue(Settings.EmbedAllNonAngleBracketHeaderFilesKey, value.ToString().ToLower());
	}
}

public static string FileExtensions
{
	get
	{
		string ret = TorbeLio.GetOptionValue(Settings.FileExtensionsKey, Settings.DefaultFileExtensionsString);
		// Appends ";.h" or ";.hpp" when the stored text lacks that substring, so both appear in
		// the returned list.
		if (! ret.Contains(".h")) {
			ret = ret + ";.h";
		}
		if (! ret.Contains(".hpp")) {
			ret = ret + ";.hpp";
		}
		return ret;
	}
	set
	{
		// Strips spaces, turns "*." into ".", adds any missing leading dot and drops empty or bare
		// "." entries, then prepends whichever of .cpp, .c, .hpp and .h is absent; blank input
		// stores the default list. For " cpp; *.hh ;" the loop gives ".cpp;.hh" and the prepends
		// give ".c;.hpp;.h;.cpp;.hh". Duplicates are kept.
		string val = value;

		val = val.Trim().Replace(" ", "");
		if (val.Length == 0) {
			val = Settings.DefaultFileExtensionsString;
		}
		else {
			val = val.Replace("*.", ".");

			string[] extensions = val.Split(new char[] {';'});
			val = "";
			bool containsC = false;
			bool containsCPP = false;
			bool containsHPP = false;
			bool containsH = false;
			for (int i = 0; i < extensions.Length; i++) {
				extensions[i] = extensions[i].Trim();
				if (extensions[i].Length > 0 && extensions[i] != ".") {
					if (! extensions[i].StartsWith(".")) {
						extensions[i] = "." + extensions[i];
					}
					if (extensions[i] == ".c") {
						containsC = true;
					}
					else if (extensions[i] == ".cpp") {
						containsCPP = true;
					}
					else if (extensions[i] == ".h") {
						containsH = true;
					}
					else if (extensions[i] == ".hpp") {
						containsHPP = true;
					}
					val = val + extensions[i];
					if (i < extensions.Length - 1) {
						val = val + ";";
					}
				}

			}
			val = val.TrimEnd(new char[] {';'});
			if (! containsH) {
				val = ".h;" + val;
			}
			if (! containsHPP) {
				val = ".hpp;" + val;
			}
			if (! containsC) {
				val = ".c;" + val;
			}
			if (! containsCPP) {
				val = ".cpp;" + val;
			}

		}

		TorbeLio.SetOptionValue(Settings.FileExtensionsKey, val);
	}
}

/// <summary>
/// Splits the getter's result on semicolons; ConvertSolution and AddFilesToBackup build their "*"
/// patterns from these entries.
/// </summary>
public static string[] FileExtensionsList
{
	get
	{
		string val = Settings.FileExtensions;
		return val.Split(new char[] {';'});
	}
}

}
