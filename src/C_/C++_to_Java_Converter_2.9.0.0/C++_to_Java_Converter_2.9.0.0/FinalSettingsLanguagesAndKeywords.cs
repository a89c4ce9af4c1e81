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
			return SettingsMethods.LineStartsWithTargetAccessModifier;
		}
	}
	internal static ConvertGenericListMethod ConvertGenericListOnTokenDelegate
	{
		get
		{
			return null;
		}
	}
	internal static LineProcessingMethod OptionalLineProcessingMethod
	{
		get
		{
			return SourceLines.DefaultLineProcessingMethod;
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
			return LanguageKeywords.IsLanguageKeywordFunction;
		}
	}
	internal static string PreprocessorIfNotDefined(string s)
	{
		string trim = s.Trim();
		if (StringExtensions.HasSubstring(trim, Preprocessor.PreprocessorIfndef, false, true))
		{
			return Preprocessor.PreprocessorIfndef;
		}
		if (StringExtensions.HasSubstring(trim, Preprocessor.PreprocessorIfdef, false, true))
		{
			return Preprocessor.PreprocessorIfdef;
		}
		if (StringExtensions.HasSubstring(trim, Preprocessor.PreprocessorIf + " " + Preprocessor.PreprocessorDefined, false, true))
		{
			return Preprocessor.PreprocessorIf + " " + Preprocessor.PreprocessorDefined;
		}
		if (StringExtensions.HasSubstring(trim, Preprocessor.PreprocessorDefined, false, true))
		{
			return Preprocessor.PreprocessorDefined;
		}
		if (StringExtensions.HasSubstring(trim, Preprocessor.PreprocessorIf, false, true))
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
		token = token.Replace("::", ".");
		if (VariableSemantics.IsClassOrStructTypeString(token))
		{
			return true;
		}
		if (VariableSemantics.IsReferenceVariableOrParam(token))
		{
			return true;
		}
		if (Keywords.HasMemorySemantics(token))
		{
			return true;
		}
		return false;
	}
	internal static bool HasValueSemantics(string value)
	{
		if (Keywords.HasValueSemantics(value))
		{
			return true;
		}
		return false;
	}
	internal static bool HasConstantSemantics(string value)
	{
		if (ConstantsList.HasConstantSemantics(value))
		{
			return true;
		}
		return false;
	}
	internal static bool UseComputedVariableAssignmentType(string value)
	{
		return false;
	}
	internal static readonly string LanguageCommentStart = LanguageCommentPrefix;
}
