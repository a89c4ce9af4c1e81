/// <summary>
/// Holds one find-and-replace rule: the find term and its replacement, plus the flags
/// StringReplacements reads to decide whether the rule is on, whether it runs before or after
/// conversion, how text is matched, and whether comments, string literals or regex apply.
/// </summary>
internal class StringReplacement
{
    internal string FindTerm;

    internal string ReplacementTerm;

    internal bool Active;

    internal bool PostConversion;

    internal bool MatchCase;

    internal bool MatchWholeWord;

    internal bool IncludeComments;

    internal bool IncludeStringLiterals;

    internal bool IsRegex;

    internal StringReplacement(string findTerm, string replacementTerm, bool active, bool postConversion, bool matchCase, bool matchWholeWord, bool includeComments, bool includeStringLiterals, bool isRegex)
    {
        FindTerm = findTerm;
        ReplacementTerm = replacementTerm;
        Active = active;
        PostConversion = postConversion;
        MatchCase = matchCase;
        MatchWholeWord = matchWholeWord;
        IncludeComments = includeComments;
        IncludeStringLiterals = includeStringLiterals;
        IsRegex = isRegex;
    }
}
