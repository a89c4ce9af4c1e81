/*
 * Keeps the Java output settings, and the source text of the Java support classes that converted
 * code can rely on. JavaOptions maps each setting to a fixed key string. It reads or writes each
 * setting as text through TorbeLio, turning booleans to and from "true"/"false" and passing a
 * default for every read. JavaTargetHelperClasses builds two things from one package name and a
 * few class and field names: the qualified names that other code can refer to, and the full Java
 * source of two helper classes. Because both come from the same properties, the names in
 * references and in the emitted source stay in step.
 */
using System;
using System.IO;
using System.CodeDom;
using System.Windows.Forms;


/*******************************************************************************************
*                                                                                          *
*                        JAVA OUTPUT OPTIONS DIALOG OPTION CLASS                           *
*                                                                                          *
*******************************************************************************************/
internal static class JavaOptions
{
	/// <summary>
	/// Keys under which each option is stored. Editing one of these texts makes the property read a
	/// different stored entry, so a value saved under the old key would no longer be found.
	/// </summary>
	const string GENERIC_TYPE_INFERENCE = "Generic Type Inference";
	const string AUTO_RESOURCE_MGT = "Auto Resource Mgt";
	const string SWITCH_ON_STRINGS = "Switch on Strings";
	const string FILE_PER_TYPE = "File per Type";
	const string BASE_OUTPUT_FOLDER_STRUCTURE_ON_PACKAGE_STRUCTURE = "Base output folder structure on package structure";
	const string PACKAGES_LOWER_CASE = "Packages Lowercase";
	const string PACKAGES_PREFIX = "Packages Prefix";
	const string PACKAGE_NAME_IF_NO_NAMESPACE = "Package name if no namespace";
	const string FINAL_KEYWORD_ON_METHODS_OFF = "Omit Final Keyword on Methods";

	/// <summary>
	/// Every boolean option follows this pattern. The getter passes the stored text to
	/// Convert.ToBoolean, which accepts "true" or "false" in any letter case, ignoring surrounding
	/// white space, and throws FormatException on any other text. The setter lowers bool.ToString's
	/// "True"/"False", so a written value always reads back as "true" or "false".
	/// </summary>
	internal static bool SwitchOnStrings
	{
		get
		{
			// The "false" default leaves the option off until a value has been set.
			return Convert.ToBoolean(TorbeLio.GetOptionValue(SWITCH_ON_STRINGS, "false"));
		}
		set
		{
			TorbeLio.SetOptionValue(SWITCH_ON_STRINGS, value.ToString().ToLower());
		}
	}

	internal static bool GenericTypeInference
	{
		get
		{
			return Convert.ToBoolean(TorbeLio.GetOptionValue(GENERIC_TYPE_INFERENCE, "false"));
		}
		set
		{
			TorbeLio.SetOptionValue(GENERIC_TYPE_INFERENCE, value.ToString().ToLower());
		}
	}

	internal static bool AutoResourceManagement
	{
		get
		{
			return Convert.ToBoolean(TorbeLio.GetOptionValue(AUTO_RESOURCE_MGT, "false"));
		}
		set
		{
			TorbeLio.SetOptionValue(AUTO_RESOURCE_MGT, value.ToString().ToLower());
		}
	}

	/// <summary>
	/// One of only two boolean options whose default is "true", so it is on before any value is
	/// stored.
	/// </summary>
	internal static bool FilePerType
	{
		get
		{
			// The second argument is the default; here it is "true" rather than the "false" used
			// by most options.
			return Convert.ToBoolean(TorbeLio.GetOptionValue(FILE_PER_TYPE, "true"));
		}
		set
		{
			TorbeLio.SetOptionValue(FILE_PER_TYPE, value.ToString().ToLower());
		}
	}

	/// <summary>
	/// The other option defaulting to on.
	/// </summary>
	internal static bool BaseOutputFolderStructureOnPackageStructure
	{
		get
		{
			return Convert.ToBoolean(TorbeLio.GetOptionValue(BASE_OUTPUT_FOLDER_STRUCTURE_ON_PACKAGE_STRUCTURE, "true"));
		}
		set
		{
			TorbeLio.SetOptionValue(BASE_OUTPUT_FOLDER_STRUCTURE_ON_PACKAGE_STRUCTURE, value.ToString().ToLower());
		}
	}

	internal static bool PackagesLowercase
	{
		get
		{
			return Convert.ToBoolean(TorbeLio.GetOptionValue(PACKAGES_LOWER_CASE, "false"));
		}
		set
		{
			TorbeLio.SetOptionValue(PACKAGES_LOWER_CASE, value.ToString().ToLower());
		}
	}

	/// <summary>
	/// String options are written exactly as given, with no lowering or parsing. The getter yields
	/// an empty string when the default applies.
	/// </summary>
	internal static string PackagesPrefix
	{
		get
		{
			return TorbeLio.GetOptionValue(PACKAGES_PREFIX, "");
		}
		set
		{
			TorbeLio.SetOptionValue(PACKAGES_PREFIX, value);
		}
	}

	/// <summary>
	/// Stored and returned verbatim, like PackagesPrefix, with the same empty default.
	/// </summary>
	internal static string PackageNameIfNoNamespace
	{
		get
		{
			return TorbeLio.GetOptionValue(PACKAGE_NAME_IF_NO_NAMESPACE, "");
		}
		set
		{
			TorbeLio.SetOptionValue(PACKAGE_NAME_IF_NO_NAMESPACE, value);
		}
	}

	/// <summary>
	/// The stored key text is "Omit Final Keyword on Methods", even though the constant's name
	/// reads differently. Only the key text matters for what is read and written.
	/// </summary>
	internal static bool OmitFinalKeywordOnMethods
	{
		get
		{
			return Convert.ToBoolean(TorbeLio.GetOptionValue(FINAL_KEYWORD_ON_METHODS_OFF, "false"));
		}
		set
		{
			TorbeLio.SetOptionValue(FINAL_KEYWORD_ON_METHODS_OFF, value.ToString().ToLower());
		}
	}

}



/*******************************************************************************************
*                                                                                          *
*                            JAVA TARGET HELPER CLASSES CLASS                              *
*                                                                                          *
*******************************************************************************************/
static class JavaTargetHelperClasses
{
	//------------------------------------------------------------------------------------
	internal static string HelperClassPackageName
	{
		// Package name shared by both helper classes. It heads each generated source text and
		// prefixes both qualified names, so one change here moves all of them together.
		get { return "brightfield"; }
	}

	//------------------------------------------------------------------------------------
	internal static string RefObjectClassName
	{
		get { return "RefObject"; }
	}

	//------------------------------------------------------------------------------------
	internal static string RefObjectClassNamePackageQualified
	{
		get
		{
			// With a non-empty package name the result is that name, a dot and the class name. An
			// empty name would yield the bare class name, with no leading dot.
			if (HelperClassPackageName.Length > 0)
				return HelperClassPackageName + "." + RefObjectClassName;
			else
				return RefObjectClassName;
		}
	}

	//------------------------------------------------------------------------------------
	internal static string RefObjectArgValueFieldName
	{
		// The same text names the field in the generated RefObject source. Code that reads this
		// property therefore names the field exactly as it is declared.
		get { return "argvalue"; }
	}

	//------------------------------------------------------------------------------------
	internal static string RefObjectText
	{
		get { return "package " + HelperClassPackageName + ";\r\n\r\n" +
		"//----------------------------------------------------------------------------------------\r\n" +
		"//\tCopyright © " + TorbeLio.CopyrightYearRange + " Brightfield Labs Ltd.\r\n" +
		"//\tThis class can be used by anyone provided that the copyright notice remains intact.\r\n" +
		"//\r\n" +
		"//\tThis class is used to simulate the ability to pass arguments by reference in Java.\r\n" +
		"//----------------------------------------------------------------------------------------\r\n" +
		"public final class " + RefObjectClassName + "<T>\r\n" +
		"{\r\n" +
		"	public T " + RefObjectArgValueFieldName + ";\r\n" +
		"	public " + RefObjectClassName + "(T refarg)\r\n" +
		"	{\r\n" +
		"		" + RefObjectArgValueFieldName + " = refarg;\r\n" +
		"	}\r\n" +
		"}"; }
	}

	//------------------------------------------------------------------------------------
	internal static string DotNetToJavaStringHelperClassName
	{
		get { return "DotNetToJavaStringHelper"; }
	}

	//------------------------------------------------------------------------------------
	internal static string DotNetToJavaStringHelperClassNamePackageQualified
	{
		get
		{
			// Same pattern as the RefObject qualified name, so both helpers share one package
			// prefix.
			if (HelperClassPackageName.Length > 0)
				return HelperClassPackageName + "." + DotNetToJavaStringHelperClassName;
			else
				return DotNetToJavaStringHelperClassName;
		}
	}

	//------------------------------------------------------------------------------------
	internal static string DotNetToJavaStringHelperText
	{
		// Java string helpers. With a null array, join returns null. Otherwise it stops at the
		// array's end or after count items, so an oversized count is clipped. It puts a separator
		// only before items after the first, and null items add nothing, so join(",", {"a", null,
		// "c"}) gives "a,,c". With no characters given, trimStart and trimEnd strip white space;
		// with characters given, they strip those characters, stopping at the first one that
		// stays. For example, trimEnd("ab..", '.') keeps length 3, then 2, then stops at 'b' and
		// returns "ab". A null string or array is returned unchanged. trim runs trimStart first,
		// then trimEnd.
		get { return "package " + HelperClassPackageName + ";\r\n\r\n" +
		"//----------------------------------------------------------------------------------------\r\n" +
		"//\tCopyright © " + TorbeLio.CopyrightYearRange + " Brightfield Labs Ltd.\r\n" +
		"//\tThis class can be used by anyone provided that the copyright notice remains intact.\r\n" +
		"//\r\n" +
		"//\tThis class is used to simulate some .NET string functions in Java.\r\n" +
		"//----------------------------------------------------------------------------------------\r\n" +
		"public final class " + DotNetToJavaStringHelperClassName + "\r\n" +
		"{\r\n" +
		"	//------------------------------------------------------------------------------------\r\n" +
		"	//	This method replaces the .NET static string method 'IsNullOrEmpty'.\r\n" +
		"	//------------------------------------------------------------------------------------\r\n" +
		"	public static boolean isNullOrEmpty(String string)\r\n" +
		"	{\r\n" +
		"		return string == null || string.equals(\"\");\r\n" +
		"	}\r\n" +
		"\r\n" +
		"	//------------------------------------------------------------------------------------\r\n" +
		"	//	This method replaces the .NET static string method 'Join' (2 parameter version).\r\n" +
		"	//------------------------------------------------------------------------------------\r\n" +
		"	public static String join(String separator, String[] stringarray)\r\n" +
		"	{\r\n" +
		"		if (stringarray == null)\r\n" +
		"			return null;\r\n" +
		"		else\r\n" +
		"			return join(separator, stringarray, 0, stringarray.length);\r\n" +
		"	}\r\n" +
		"\r\n" +
		"	//------------------------------------------------------------------------------------\r\n" +
		"	//	This method replaces the .NET static string method 'Join' (4 parameter version).\r\n" +
		"	//------------------------------------------------------------------------------------\r\n" +
		"	public static String join(String separator, String[] stringarray, int startindex, int count)\r\n" +
		"	{\r\n" +
		"		String result = \"\";\r\n" +
		"\r\n" +
		"		if (stringarray == null)\r\n" +
		"			return null;\r\n" +
		"\r\n" +
		"		for (int index = startindex; index < stringarray.length && index - startindex < count; index++)\r\n" +
		"		{\r\n" +
		"			if (separator != null && index > startindex)\r\n" +
		"				result += separator;\r\n" +
		"\r\n" +
		"			if (stringarray[index] != null)\r\n" +
		"				result += stringarray[index];\r\n" +
		"		}\r\n" +
		"\r\n" +
		"		return result;\r\n" +
		"	}\r\n" +
		"\r\n" +
		"	//------------------------------------------------------------------------------------\r\n" +
		"	//	This method replaces the .NET static string method 'TrimEnd'.\r\n" +
		"	//------------------------------------------------------------------------------------\r\n" +
		"	public static String trimEnd(String string, Character... charsToTrim)\r\n" +
		"	{\r\n" +
		"		if (string == null || charsToTrim == null)\r\n" +
		"			return string;\r\n" +
		"\r\n" +
		"		int lengthToKeep = string.length();\r\n" +
		"		for (int index = string.length() - 1; index >= 0; index--)\r\n" +
		"		{\r\n" +
		"			boolean removeChar = false;\r\n" +
		"			if (charsToTrim.length == 0)\r\n" +
		"			{\r\n" +
		"				if (Character.isWhitespace(string.charAt(index)))\r\n" +
		"				{\r\n" +
		"					lengthToKeep = index;\r\n" +
		"					removeChar = true;\r\n" +
		"				}\r\n" +
		"			}\r\n" +
		"			else\r\n" +
		"			{\r\n" +
		"				for (int trimCharIndex = 0; trimCharIndex < charsToTrim.length; trimCharIndex++)\r\n" +
		"				{\r\n" +
		"					if (string.charAt(index) == charsToTrim[trimCharIndex])\r\n" +
		"					{\r\n" +
		"						lengthToKeep = index;\r\n" +
		"						removeChar = true;\r\n" +
		"						break;\r\n" +
		"					}\r\n" +
		"				}\r\n" +
		"			}\r\n" +
		"			if ( ! removeChar)\r\n" +
		"				break;\r\n" +
		"		}\r\n" +
		"		return string.substring(0, lengthToKeep);\r\n" +
		"	}\r\n" +
		"\r\n" +
		"	//------------------------------------------------------------------------------------\r\n" +
		"	//	This method replaces the .NET static string method 'TrimStart'.\r\n" +
		"	//------------------------------------------------------------------------------------\r\n" +
		"	public static String trimStart(String string, Character... charsToTrim)\r\n" +
		"	{\r\n" +
		"		if (string == null || charsToTrim == null)\r\n" +
		"			return string;\r\n" +
		"\r\n" +
		"		int startingIndex = 0;\r\n" +
		"		for (int index = 0; index < string.length(); index++)\r\n" +
		"		{\r\n" +
		"			boolean removeChar = false;\r\n" +
		"			if (charsToTrim.length == 0)\r\n" +
		"			{\r\n" +
		"				if (Character.isWhitespace(string.charAt(index)))\r\n" +
		"				{\r\n" +
		"					startingIndex = index + 1;\r\n" +
		"					removeChar = true;\r\n" +
		"				}\r\n" +
		"			}\r\n" +
		"			else\r\n" +
		"			{\r\n" +
		"				for (int trimCharIndex = 0; trimCharIndex < charsToTrim.length; trimCharIndex++)\r\n" +
		"				{\r\n" +
		"					if (string.charAt(index) == charsToTrim[trimCharIndex])\r\n" +
		"					{\r\n" +
		"						startingIndex = index + 1;\r\n" +
		"						removeChar = true;\r\n" +
		"						break;\r\n" +
		"					}\r\n" +
		"				}\r\n" +
		"			}\r\n" +
		"			if ( ! removeChar)\r\n" +
		"				break;\r\n" +
		"		}\r\n" +
		"		return string.substring(startingIndex);\r\n" +
		"	}\r\n" +
		"\r\n" +
		"	//------------------------------------------------------------------------------------\r\n" +
		"	//	This method replaces the .NET static string method 'Trim' when arguments are used.\r\n" +
		"	//------------------------------------------------------------------------------------\r\n" +
		"	public static String trim(String string, Character... charsToTrim)\r\n" +
		"	{\r\n" +
		"		return trimEnd(trimStart(string, charsToTrim), charsToTrim);\r\n" +
		"	}\r\n" +
		"\r\n" +
		"}"; }
	}
}
