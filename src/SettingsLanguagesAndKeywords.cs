/*
 * Fixes the conversion's language pair as Java source and C++ target, and gives callers the
 * matching names, file extension, comment prefix and helper delegates. The predicates classify a
 * token by asking the parse tree, the data type helper or the symbol table. The preprocessor
 * helper reduces a directive line to the keyword it starts with.
 */
using Helpers;

/// <summary>
/// This class encapsulates all the language specific settings and file-type stuff. As such,
/// it is extremely important to check in all places that may require modifications for a
/// new language conversion.
/// </summary>
internal static class SettingsLanguagesAndKeywords
{
	internal const string LanguageCommentPrefix = "//";
	internal const string JavaCommentPrefix = "//";
	internal const string NetBeansCommentPrefix = "//";
	internal static TargetLineStartsWithAccessModifier LineStartsWithAccessModifier
	{
		get
		{
			return Statements.StartsWithAccessModifier;
		}
	}
	internal static ConvertGenericListMethod ConvertGenericListOnTokenDelegate
	{
		get
		{
			return null;
		}
	}
	internal static LineModifier OptionalLineProcessingMethod
	{
		get
		{
			return LineBlockUtilities.RemoveAllGenericArguments;
		}
	}
	internal static CodeLanguage Language
	{
		get
		{
			return CodeLanguage.JavaCode;
		}
	}
	internal static CodeLanguage TargetLanguage
	{
		get
		{
			return CodeLanguage.CPlusCode;
		}
	}
	internal static IsLanguageKeywordFunction LanguageKeywordFunction
	{
		get
		{
			return GlobalDictionary.IsJavaKeyword;
		}
	}
	/// <summary>
	/// Trims the line, then tries the directive prefixes in a fixed order and returns the first
	/// that matches, or an empty string when none does. The combined if-plus-defined form is tested
	/// before the bare if, so a line that opens with both yields the longer keyword and not just
	/// the if.
	/// </summary>
	internal static string PreprocessorIfNotDefined(string s)
	{
		string trim = s.Trim();
		if (Constants.StringStartsWithIgnoringCase(trim, Preprocessor.PreprocessorIfndef, false, true))
		{
			return Preprocessor.PreprocessorIfndef;
		}
		if (Constants.StringStartsWithIgnoringCase(trim, Preprocessor.PreprocessorIfdef, false, true))
		{
			return Preprocessor.PreprocessorIfdef;
		}
		if (Constants.StringStartsWithIgnoringCase(trim, Preprocessor.PreprocessorIf + " " + Preprocessor.PreprocessorDefined, false, true))
		{
			return Preprocessor.PreprocessorIf + " " + Preprocessor.PreprocessorDefined;
		}
		if (Constants.StringStartsWithIgnoringCase(trim, Preprocessor.PreprocessorDefined, false, true))
		{
			return Preprocessor.PreprocessorDefined;
		}
		if (Constants.StringStartsWithIgnoringCase(trim, Preprocessor.PreprocessorIf, false, true))
		{
			return Preprocessor.PreprocessorIf;
		}
		return "";
	}
	internal static string LanguageName
	{
		get
		{
			return "Java";
		}
	}
	internal static string LanguageSourceExtension
	{
		get
		{
			return ".java";
		}
	}
	internal static string TargetLanguageName
	{
		get
		{
			return "C++";
		}
	}
	internal static LastLineOfIfElseSequenceDelegate IsLastLineOfIfElseSequenceForLanguage
	{
		get
		{
			return LineBlockUtilities.FindLastLineOfIfElseSequence;
		}
	}
	internal static bool HasMemorySemantics(string token)
	{
		// Qualified names such as a::b are rewritten to a.b before the lookups, so they can be
		// matched in dot form.
		token = token.Replace("::", ".");
		if (ParseTree.IsKnownType(token))
		{
			return true;
		}
		if (DataTypeHelper.IsBasicType(token))
		{
			return true;
		}
		if (ParseTree.IsEnumType(token))
		{
			return true;
		}
		return false;
	}
	internal static bool HasValueSemantics(string value)
	{
		if (DataTypeHelper.IsPrimitiveValueType(value))
		{
			return true;
		}
		return false;
	}
	internal static bool HasConstantSemantics(string value)
	{
		if (LangTrans.SymbolTable.IsConstantOrEnumValue(value))
		{
			return true;
		}
		return false;
	}
	internal static bool UseComputedVariableAssignmentType(string value)
	{
		return false;
	}
	internal static bool ShowMessages;
	internal static string ProjectName
	{
		get
		{
			// Built from TargetLanguageName, so the result is "C++ project".
			return TargetLanguageName + " project";
		}
	}
	/// <summary>
	/// Holds the same text as LanguageCommentPrefix, but as a static field set when the type is
	/// initialized, not a compile-time constant.
	/// </summary>
	internal static readonly string LanguageCommentStart = LanguageCommentPrefix;
}
