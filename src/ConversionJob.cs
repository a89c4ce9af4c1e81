/*
 * Holds the settings for one conversion run: paths, option flags, counts and parameter entries.
 * The constructor stores its arguments and derives further state: whether source and target paths
 * match, a keyword check on the source path, rewritten type names in the entries, a converter
 * built only in either mode, and a comment tracker. Clone copies every field directly, without
 * repeating that derivation.
 */
using Helpers;
class ConversionJob
{
	internal string SourcePath;
	internal string TargetPath;
	internal string ReferencePath;
	internal bool FirstOption;
	internal bool SecondOption;
	internal bool ThirdOption;
	internal bool SameSourceAndTarget;
	internal bool PrimaryMode;
	internal bool SecondaryMode;
	internal bool FourthOption;
	internal string Note = "";
	internal int FirstCount;
	internal int SecondCount;
	internal MethodParameterInfo[] Entries;
	internal bool SourceCheck;
	internal bool FifthOption;
	internal CommentState Tracker;
	internal VariableTypeInfo Converter;
	/// <summary>
	/// Used only by Clone, which sets every field itself, so none of the constructor's derivation
	/// runs.
	/// </summary>
	private ConversionJob()
	{
	}
	internal ConversionJob(string sourcePath, string targetPath, string referencePath, bool firstOption, bool secondOption, bool thirdOption, bool fourthOption, int firstCount, int secondCount, MethodParameterInfo[] entries, bool converterFlag, string converterText1, string converterText2, string converterText3, bool primaryMode, bool secondaryMode, bool converterOption1, bool converterOption2, TypeCategory converterSettings, bool converterOption3, int converterNumber, bool fifthOption, int converterNumber2, bool converterOption4)
	{
		SourcePath= sourcePath;
		TargetPath= targetPath;
		ReferencePath = referencePath;
		FirstOption = firstOption;
		SecondOption = secondOption;
		ThirdOption = thirdOption;
		// String == is an ordinal comparison, so two different spellings of one path count as
		// different.
		SameSourceAndTarget = sourcePath == targetPath;
		PrimaryMode = primaryMode;
		SecondaryMode = secondaryMode;
		FourthOption = fourthOption;
		SourceCheck = GlobalDictionary.IsJavaKeyword(sourcePath);
		FifthOption = fifthOption;
		FirstCount = firstCount;
		SecondCount = secondCount;
		Entries = entries;
		// Entries may be null. Entries are changed in place, so the caller's array sees the new
		// names; an empty result from GetWrapperType keeps the existing name.
		if(Entries != null)
		for(int i = 0; i < Entries.Length; ++i)
		if(Entries[i].RefObjectTypeName != null)
		{
			string normalized = Statements.GetWrapperType(Entries[i].RefObjectTypeName);
			if(normalized.Length > 0)
			{
				Entries[i].RefObjectTypeName = normalized;
			}
		}
		// When converterOption3 is true, an empty string is passed instead of converterText3.
		if((primaryMode || SecondaryMode))
			Converter = new VariableTypeInfo(converterText1, false, converterOption1, converterOption2, converterSettings, converterFlag, converterText2, ((converterOption3)?"":converterText3), false, false, converterOption3, converterNumber, converterNumber2, converterOption4);
		else Converter = null;
		// The fourth argument is true only for a positive FirstCount, for example 0 gives false
		// and 3 gives true.
		Tracker = new CommentState(primaryMode, SameSourceAndTarget, SecondaryMode, FirstCount > 0, FirstCount, SecondCount);
	}
	/// <summary>
	/// The copy shares the same Entries array, so changing an entry through either object affects
	/// both; Tracker and Converter are assigned as they are, not rebuilt.
	/// </summary>
	internal ConversionJob Clone
	{
		get
		{
			ConversionJob copy = new ConversionJob();
			copy.SourcePath= SourcePath;
			copy.TargetPath= TargetPath;
			copy.ReferencePath = ReferencePath;
			copy.FirstOption = FirstOption;
			copy.SecondOption = SecondOption;
			copy.ThirdOption = ThirdOption;
			copy.Note = Note;
			copy.SameSourceAndTarget = SameSourceAndTarget;
			copy.PrimaryMode = PrimaryMode;
			copy.SecondaryMode = SecondaryMode;
			copy.FourthOption = FourthOption;
			copy.FirstCount = FirstCount;
			copy.SecondCount = SecondCount;
			copy.Entries = Entries;
			copy.SourceCheck = SourceCheck;
			copy.FifthOption = FifthOption;
			copy.Tracker = Tracker;
			copy.Converter = Converter;
			return copy;
		}
	}
}
