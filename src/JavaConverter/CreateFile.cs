/*
 * Supports a source-code converter with shared helpers for literals, namespaces and aliases.
 * CreateFile records keywords and, for each keyword, the package prefix taken from NspaceObjects
 * at the moment it is first added. ConvertLiteral classifies and parses numeric literal text with
 * C-, Java- and VB-style prefixes and suffixes, and rewrites those suffixes in place inside a
 * line. NspaceObjects is static, process-wide state: a stack of package frames and a stack of type
 * names, with joined names cached and recomputed after each push or pop, so New/Old and
 * NewType/OldType calls must stay balanced and NewComplete resets both stacks. AliasAdmin stores
 * Replacement objects under a name and qualifies those names in a line with a constants class
 * prefix.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace JavaConverter
{
    /// <summary>
    /// Each instance keeps its own keyword list and keyword-to-package map, so keywords added to
    /// one instance are not visible through another.
    /// </summary>
    internal class CreateFile
    {
        /// <summary>
        /// Keywords in the order first added, without duplicates; HasAngel reads only this list.
        /// </summary>
        private List<string> lImportsNew = new List<string>();

        /// <summary>
        /// Maps a keyword to the package prefix captured on its first AddAngel call; later calls
        /// never overwrite an entry.
        /// </summary>
        private Dictionary<string, string> dAngelsHere = new Dictionary<string, string>();

        ///////////////////////////////////////////////////////////////////
        internal void AddAngel(string s_Keyword)
        {
            // The keyword is recorded here even when the package is empty or equal to the keyword,
            // so HasAngel can be true while PackageAngel returns "".
            if (!lImportsNew.Contains(s_Keyword))
                lImportsNew.Add(s_Keyword);

            // Spce is the dot-joined chain of package names that NspaceObjects.classes() built
            // from the frame stack.
            var s_PackageName = NspaceObjects.Spce;
            if (s_PackageName.Length > 0)
            {
                // A keyword equal to the whole package gets no map entry.
                if (s_PackageName == s_Keyword) return;

                // Strips the keyword as the last segment: package "a.b.Foo" with keyword "Foo"
                // stores "a.b"; package "a.b" with keyword "Foo" stores "a.b" unchanged.
                if (s_PackageName.EndsWith("." + s_Keyword))
                    s_PackageName = s_PackageName.Substring(0, s_PackageName.LastIndexOf('.'));

                // The first package seen for a keyword wins.
                if (!dAngelsHere.ContainsKey(s_Keyword))
                    dAngelsHere.Add(s_Keyword, s_PackageName);
            }
        }

        ///////////////////////////////////////////////////////////////////
        internal bool HasAngel(string s_Keyword)
        {
            return lImportsNew.Contains(s_Keyword);
        }

        ///////////////////////////////////////////////////////////////////
        internal string PackageAngel(string s_Keyword)
        {
            // Returns "" for unknown keywords and for keywords added while the package was empty
            // or equal to the keyword.
            if (dAngelsHere.ContainsKey(s_Keyword))
                return dAngelsHere[s_Keyword];
            return "";
        }

    }


    ///////////////////////////////////////////////////////////////////
    internal class ConvertLiteral
    {
        ///////////////////////////////////////////////////////////////////
        internal static bool IsNotNull(object objThing)
        {
            // Any exception from ToString or parsing is turned into false.
            try
            {
                if (objThing == null || Convert.IsDBNull(objThing))
                    return false;

                // Here "not null" means the trimmed text passes IsNumeric; an object whose text is
                // "abc" yields false.
                return IsNumeric(objThing.ToString().Trim());
            }
            catch { return false; }
        }

        ///////////////////////////////////////////////////////////////////
        internal static bool IsNumber(string sNumber)
        {
            // The ToFloat test misses zero values, because it returns 0 for them. The last clause
            // covers zero spellings made only of the characters in "0.xXeE" that IsNumeric still
            // accepts: "0x0" is caught there through its hex branch. For null, ToFloat gives 0 and
            // the null check returns false.
            return (sNumber == "0" || sNumber == "0.0" || ToFloat(sNumber) != 0 || (sNumber != null && !sNumber.ContainsCharNotIn("0.xXeE") && IsNumeric(sNumber)));
        }

        ///////////////////////////////////////////////////////////////////
        internal static bool IsNumberLiteral(string sNumber)
        {
            // Unsuffixed text is tried first. Otherwise one recognised suffix is stripped and the
            // remainder must be a number.
            if (IsNumber(sNumber))
                return true;

            // Strips two characters for LL and one for L or F: "10f" is checked as "10".
            if (HasSufix_L(sNumber) || HasSufix_LL(sNumber) || HasSufix_F(sNumber))
                return IsNumber(sNumber.Substring(0, sNumber.Length - (HasSufix_LL(sNumber) ? 2 : 1)));

            int iSufix;
            // iSufix is 1 for U and 2 for UL or LU, so "7UL" is checked as "7".
            if (HasSufix_U(sNumber, out iSufix))
                return IsNumber(sNumber.Substring(0, sNumber.Length - iSufix));

            // ULL strips three characters: "7ULL" is checked as "7".
            return HasSufix_ULL(sNumber, out iSufix) && IsNumber(sNumber.Substring(0, sNumber.Length - iSufix));
        }

        ///////////////////////////////////////////////////////////////////
        internal static bool IsNumberLiteral(string sNumber, out DataType iKindOfNumber)
        {
            // Kind stays None for unsuffixed numbers and for text with no recognised suffix. When
            // a suffix is found, the kind is set even if the stripped remainder is not a number
            // and false is returned.
            iKindOfNumber = DataType.None;

            if (IsNumber(sNumber))
                return true;

            if (HasSufix_L(sNumber))
            {
                // A single L is reported as Int, while LL is reported as Long below.
                iKindOfNumber = DataType.Int;
                return IsNumber(sNumber.Substring(0, sNumber.Length - 1));
            }

            if (HasSufix_LL(sNumber))
            {
                iKindOfNumber = DataType.Long;
                return IsNumber(sNumber.Substring(0, sNumber.Length - 2));
            }

            if (HasSufix_F(sNumber))
            {
                iKindOfNumber = DataType.Float;
                return IsNumber(sNumber.Substring(0, sNumber.Length - 1));
            }

            int iSufix;
            if (HasSufix_U(sNumber, out iSufix))
            {
                // U, UL and LU all report UnsignedInt; only ULL reports UnsignedLong.
                iKindOfNumber = DataType.UnsignedInt;
                return IsNumber(sNumber.Substring(0, sNumber.Length - iSufix));
            }

            if (HasSufix_ULL(sNumber, out iSufix))
            {
                iKindOfNumber = DataType.UnsignedLong;
                return IsNumber(sNumber.Substring(0, sNumber.Length - iSufix));
            }

            return false;
        }

        ///////////////////////////////////////////////////////////////////
        internal static bool IsDouble(String s)
        {
            // An exponent marker must be found first, so "1.5" is false and "1e5" is true,
            // provided IsNumeric accepts the whole text.
            var iPos = s.IndexOfVariant('e', 0, true);

            if (iPos == -1)
            {
                iPos = s.IndexOfVariant('E', 0, true);
                if (iPos == -1) return false;
            }

            return IsNumeric(s);
        }

        ///////////////////////////////////////////////////////////////////
        private static bool IsPlainInt(string s)
        {
            if (s == "0") return true;

            int i;
            // Decimal integer parse in the current culture with default integer styles.
            if (int.TryParse(s, out i)) return true;

            // Hex form with a 0x or &H prefix. HexNumber parsing into int accepts eight digits
            // with the top bit set as a negative value, so "0xFFFFFFFF" counts as an int.
            if (s.Length > 2)
                if (s.StartsWith("0x") || s.StartsWith("0X") || s.StartsWith("&H") || s.StartsWith("&h"))
                    if (int.TryParse(s.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out i)) return true;

            return false;
        }

        ///////////////////////////////////////////////////////////////////
        internal static bool IsInt(string s)
        {
            // Accepts, in order, a plain int, a decimal with a single L suffix, or a 0x hex
            // literal after ClearSuffix removes one suffix.
            if (IsPlainInt(s))
                return true;

            // "12L" is checked as "12"; a hex value like "0x1FL" fails here and is handled by the
            // hex branch below.
            if (HasSufix_L(s))
                return IsPlainInt(s.Substring(0, s.Length - 1));

            if (IsHexNumber_JavaClean(s))
            {
                var s_Clean = s;
                // Hex digits never include L, U or I, so clearing a suffix cannot eat a digit:
                // "0x1FUL" becomes "0x1F".
                ClearSuffix(ref s_Clean);
                return IsPlainInt(s_Clean);
            }

            return false;
        }

        ///////////////////////////////////////////////////////////////////
        private static bool IsPlainLong(string s)
        {
            if (s == "0") return true;

            long i;
            // Same rules as IsPlainInt but with the 64-bit range, so "0x" followed by up to
            // sixteen digits fits.
            if (long.TryParse(s, out i)) return true;

            if (s.Length > 2)
                if (s.StartsWith("0x") || s.StartsWith("0X") || s.StartsWith("&H") || s.StartsWith("&h"))
                    if (long.TryParse(s.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out i)) return true;

            return false;
        }

        ///////////////////////////////////////////////////////////////////
        internal static bool IsLong(string s)
        {
            // Only the LL suffix is stripped here; "5L" fails IsLong and is accepted by IsInt
            // instead.
            if (IsPlainLong(s))
                return true;

            return HasSufix_LL(s) && IsPlainLong(s.Substring(0, s.Length - 2));
        }

        ///////////////////////////////////////////////////////////////////
        private static bool IsPlainFloat(string s)
        {
            // IsFloat does not strip an f suffix, so "1.5f" is false because IsNumeric rejects the
            // trailing letter.
            if (s == "0" || s == "0.0") return true;
            return IsNumeric(s);
        }

        ///////////////////////////////////////////////////////////////////
        internal static bool IsFloat(string s)
        {
            if (IsPlainFloat(s))
                return true;

            return false;
        }

        ///////////////////////////////////////////////////////////////////
        private static bool IsNumeric(string s)
        {
            double d;
            // NumberStyles.Any admits signs, exponents, thousands separators and currency symbols
            // in the current culture.
            if (double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out d)) return true;

            // Retries with dots turned into commas for text the first parse rejects, for example
            // in a culture whose decimal separator is a comma.
            if (s.IndexOf('.') > -1)
                if (double.TryParse(s.Replace('.', ','), NumberStyles.Any, CultureInfo.CurrentCulture, out d)) return true;

            // Hex text is tested as a long, so up to sixteen hex digits after the prefix are
            // accepted.
            if (s.Length > 2)
                if (s.StartsWith("0x") || s.StartsWith("0X") || s.StartsWith("&H") || s.StartsWith("&h"))
                {
                    long l;
                    if (long.TryParse(s.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out l)) return true;
                }

            return false;
        }

        ///////////////////////////////////////////////////////////////////
        internal static int ToInt(string s)
        {
            // Returns 0 for null, unparsable text or any exception, so callers cannot tell a
            // failure from a literal zero.
            try
            {
                if (s == null)
                    return 0;

                // Hex literals lose one suffix before parsing: "0x1FL" becomes "0x1F", which
                // ParseInt turns into 31.
                if (IsHexNumber_JavaClean(s))
                {
                    ClearSuffix(ref s);
                    return ParseInt(s);
                }

                // A decimal with a single L suffix: "12L" parses as 12.
                if (HasSufix_L(s))
                    return ParseInt(s.Substring(0, s.Length - 1));

                return ParseInt(s);
            }
            catch { return 0; }
        }

        ///////////////////////////////////////////////////////////////////
        internal static long ToLong(string s)
        {
            try
            {
                if (s == null)
                    return 0;

                // Only LL is stripped, so "12L" reaches ParseLong unchanged and yields 0.
                if (HasSufix_LL(s))
                    return ParseLong(s.Substring(0, s.Length - 2));

                return ParseLong(s);
            }
            catch { return 0; }
        }

        ///////////////////////////////////////////////////////////////////
        private static bool HasSufix_F(string s)
        {
            // A trailing F or f counts only when the character before it fails IsValidNameLetter,
            // so a name ending in f is not taken for a suffixed literal.
            if (s.Length > 1)
                if (s.EndsWith("F") || s.EndsWith("f"))
                    if (!s[s.Length - 2].IsValidNameLetter())
                        return true;

            return false;
        }

        ///////////////////////////////////////////////////////////////////
        private static bool HasSufix_LL(string s)
        {
            // Needs at least one character before "LL", and that character must fail
            // IsValidNameLetter; "Ll" and "lL" are not matched.
            if (s.Length > 2)
                if (s.EndsWith("LL") || s.EndsWith("ll"))
                    if (!s[s.Length - 3].IsValidNameLetter())
                        return true;

            return false;
        }

        ///////////////////////////////////////////////////////////////////
        private static bool HasSufix_L(string s)
        {
            // Single L or l, with the same check on the preceding character as HasSufix_F.
            if (s.Length > 1)
                if (s.EndsWith("L") || s.EndsWith("l"))
                    if (!s[s.Length - 2].IsValidNameLetter())
                        return true;

            return false;
        }

        ///////////////////////////////////////////////////////////////////
        private static bool HasSufix_U(string s, out int iSufix)
        {
            iSufix = 0;

            // A lone U or u is tried first and reports length 1.
            if (s.Length > 1)
                if (s.EndsWith("U") || s.EndsWith("u"))
                    if (!s[s.Length - 2].IsValidNameLetter())
                    {
                        iSufix = 1;
                        return true;
                    }

            // Two-character forms report length 2; only same-case pairs UL, ul, LU and lu match.
            if (s.Length > 2)
                if (s.EndsWith("UL") || s.EndsWith("ul") || s.EndsWith("LU") || s.EndsWith("lu"))
                    if (!s[s.Length - 3].IsValidNameLetter())
                    {
                        iSufix = 2;
                        return true;
                    }

            return false;
        }

        ///////////////////////////////////////////////////////////////////
        private static bool HasSufix_ULL(string s, out int iSufix)
        {
            iSufix = 0;

            // Needs at least one character before ULL or ull, and that character must fail
            // IsValidNameLetter; reports length 3.
            if (s.Length > 3)
                if (s.EndsWith("ULL") || s.EndsWith("ull"))
                    if (!s[s.Length - 4].IsValidNameLetter())
                    {
                        iSufix = 3;
                        return true;
                    }

            return false;
        }

        ///////////////////////////////////////////////////////////////////
        [DebuggerHidden]
        internal static int ParseInt(string s_Number)
        {
            // DebuggerHidden keeps the debugger from stepping into this method. Null, unparsable
            // text or an exception all give 0.
            try
            {
                if (s_Number == null) return 0;
                var _s_Number = s_Number.Trim();

                int i;
                // Any styles in the current culture, so in an English culture "1,000" parses as
                // 1000 and " 42 " is trimmed first.
                if (int.TryParse(_s_Number, NumberStyles.Any, CultureInfo.CurrentCulture, out i)) return i;

                if (_s_Number.Length > 2)
                    if (_s_Number.StartsWith("0x") || _s_Number.StartsWith("0X") || _s_Number.StartsWith("&H") || _s_Number.StartsWith("&h"))
                        if (int.TryParse(_s_Number.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out i)) return i;

                return 0;
            }
            catch { return 0; }
        }

        ///////////////////////////////////////////////////////////////////
        [DebuggerHidden]
        internal static long ParseLong(string s_Number)
        {
            try
            {
                if (s_Number == null) return 0;
                var _s_Number = s_Number.Trim();

                long i;
                // Same steps as ParseInt over the 64-bit range.
                if (long.TryParse(_s_Number, NumberStyles.Any, CultureInfo.CurrentCulture, out i)) return i;

                if (_s_Number.Length > 2)
                    if (_s_Number.StartsWith("0x") || _s_Number.StartsWith("0X") || _s_Number.StartsWith("&H") || _s_Number.StartsWith("&h"))
                        if (long.TryParse(_s_Number.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out i)) return i;

                return 0;
            }
            catch { return 0; }
        }

        ///////////////////////////////////////////////////////////////////
        internal static double ToFloat(string s_Number)
        {
            try
            {
                if (s_Number == null) return 0;
                var _s_Number = s_Number.Trim();

                double i;
                // Unlike IsNumeric, the first attempt uses the invariant culture, so "1.5" gives
                // 1.5 whatever the current culture.
                if (double.TryParse(_s_Number, NumberStyles.Any, CultureInfo.InvariantCulture, out i)) return i;

                // Fallback for comma-decimal cultures: the dots are replaced by commas and the
                // text is parsed in the current culture.
                if (_s_Number.IndexOf('.') > -1)
                    if (double.TryParse(_s_Number.Replace('.', ','), NumberStyles.Any, CultureInfo.CurrentCulture, out i)) return i;

                // Hex text is parsed as a long and widened to double: "0x10" returns 16.0.
                long t;
                if (_s_Number.Length > 2)
                    if (_s_Number.StartsWith("0x") || _s_Number.StartsWith("0X") || _s_Number.StartsWith("&H") || _s_Number.StartsWith("&h"))
                        if (long.TryParse(_s_Number.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out t)) return t;

                return 0;
            }
            catch { return 0; }
        }

        ///////////////////////////////////////////////////////////////////
        internal static void ToJavaNumbers(ref string s_Words, string s_ToReplace, string s_ReplaceWith)
        {
            // Scans, for each digit character, every place where that digit is directly followed
            // by the suffix text. From each match it walks back over the number that ends at the
            // digit, then deletes or replaces the suffix.
            foreach (var cH in sHexChars)
            {
                if (s_Words.IndexOf(cH) != -1)
                {
                    var s_ReplaceMe = cH + s_ToReplace;

                    var i = -1;
                    // After each match the search resumes one character past the digit in the
                    // rewritten string, so a rewrite never moves i backwards.
                    while ((i = s_Words.IndexOfVariant(s_ReplaceMe, i + 1, true, false)) > -1)
                    {
                        // forward is the number text ending at index i as found by GetNumberAtEnd;
                        // pos is where that number starts.
                        var forward = Constants.GetNumberAtEnd(s_Words.Substring(0, i + 1));
                        var pos = i + 1 - forward.Length;
                        // A number starting at index 0, or one preceded by an underscore, is left
                        // alone.
                        if (pos > 0 && s_Words[pos - 1] != '_')
                        {
                            var bIdentifierBefore = s_Words[pos - 1].IsValidNameLetter();
                            var bWasHex = forward.StartsWith("0x") || forward.StartsWith("0X");

                            // s_OctChars holds the 22 hex digit characters. For a 0x number, a
                            // suffix whose first character is one of them is treated as a digit:
                            // in "0x1F" with suffix "F", the F is left in place.
                            if (!bWasHex || s_OctChars.IndexOf(s_ToReplace[0]) <= -1)
                            {
                                // Decimal numbers need a non-name character before them or a sign
                                // at their start, so digits trailing an identifier are not treated
                                // as a literal.
                                if (bWasHex || !bIdentifierBefore || s_Words[pos] == '-' || s_Words[pos] == '+')
                                {
                                    // An empty replacement means the suffix is deleted, except in
                                    // the BigDecimal case below.
                                    if (s_ReplaceWith.Length == 0)
                                    {
                                        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                                        {
                                            // && binds tighter than ||, so this reads (target C#
                                            // and suffix M) or (target VB and suffix D), and
                                            // applies only when the source language is Java.
                                            if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CSharpCode && s_ToReplace == "M" || SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode && s_ToReplace == "D")
                                            {
                                                // ss is the number without its suffix: for "x =
                                                // 10M", pos is at '1' and i at '0', so ss is "10".
                                                var ss = s_Words.Substring(pos, 1 + i - pos);
                                                if (ss == "0")
                                                {
                                                    // The length 2 + i - pos covers the number plus one
                                                    // suffix character, so "0M" becomes the whole
                                                    // constant name.
                                                    Constants.ReplaceAt(ref s_Words, pos, 2 + i - pos, "java.math.BigDecimal.ZERO");
                                                    continue;
                                                }
                                                if (ss == "1" || ss == "1.0")
                                                {
                                                    Constants.ReplaceAt(ref s_Words, pos, 2 + i - pos, "java.math.BigDecimal.ONE");
                                                    continue;
                                                }
                                                if (ss == "10" || ss == "10.0")
                                                {
                                                    Constants.ReplaceAt(ref s_Words, pos, 2 + i - pos, "java.math.BigDecimal.TEN");
                                                    continue;
                                                }

                                                // Values other than 0, 1 and 10 just lose the
                                                // suffix: "2.5M" becomes "2.5".
                                                s_Words = s_Words.Remove(i + 1, s_ToReplace.Length);
                                                continue;
                                            }
                                        }

                                        s_Words = s_Words.Remove(i + 1, s_ToReplace.Length);
                                    }
                                    else
                                    {
                                        // Non-empty replacement overwrites the suffix characters
                                        // only, keeping the number itself.
                                        Constants.ReplaceAt(ref s_Words, i + 1, s_ToReplace.Length, s_ReplaceWith);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        ///////////////////////////////////////////////////////////////////
        internal static void ToJavaNumbers2(ref string s_Words, string s_ToReplace, string s_ReplaceWith)
        {
            // Same scan as ToJavaNumbers, but hex numbers are recognised by the &H prefix and the
            // suffix is always replaced, never deleted.
            foreach (var cH in sHexChars)
            {
                if (s_Words.IndexOf(cH) != -1)
                {
                    var s_ReplaceMe = cH + s_ToReplace;

                    var i = -1;
                    while ((i = s_Words.IndexOfVariant(s_ReplaceMe, i + 1, true, false)) > -1)
                    {
                        // For suffix "U", a match followed by L or l is skipped, so "5UL" is left
                        // for a separate call with the two-character suffix.
                        if (s_ToReplace == "U") if (i + 2 < s_Words.Length) if (char.ToUpper(s_Words[i + 2]) == 'L') continue;

                        var forward = Constants.GetNumberAtEnd(s_Words.Substring(0, i + 1));
                        var pos = i + 1 - forward.Length;
                        if (pos > 0 && s_Words[pos - 1] != '_')
                        {
                            var bIdentifierBefore = s_Words[pos - 1].IsValidNameLetter();
                            var isHex = forward.StartsWith("&H");

                            if (!isHex || s_OctChars.IndexOf(s_ToReplace[0]) <= -1)
                            {
                                if (isHex || !bIdentifierBefore || s_Words[pos] == '-' || s_Words[pos] == '+')
                                {
                                    // Same digit-or-sign guards as ToJavaNumbers decide whether
                                    // the suffix is replaced.
                                    Constants.ReplaceAt(ref s_Words, i + 1, s_ToReplace.Length, s_ReplaceWith);
                                    // Index i + 2 is the character right after a one-character
                                    // replacement: "2F-1" with F replaced by D becomes "2D-1" and
                                    // then "2D -1".
                                    if (s_ReplaceWith == "D")
                                        if (i + 2 < s_Words.Length)
                                            if (s_Words[i + 2] == '-' || s_Words[i + 2] == '+')
                                                s_Words = s_Words.Insert(i + 2, " ");
                                }
                            }
                        }
                    }
                }
            }
        }

        ///////////////////////////////////////////////////////////////////
        private static char[] sHexChars = new char[]
        { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f', 'A', 'B', 'C', 'D', 'E', 'F' };

        ///////////////////////////////////////////////////////////////////
        internal static string s_OctChars
        { get { return "0123456789abcdefABCDEF"; } }

        ///////////////////////////////////////////////////////////////////
        internal static string NumberNMinus1(string s)
        {
            // Integer text is computed numerically and returned in decimal: "5" gives "4", "0x10"
            // gives "15", and "5L" gives "4", dropping the suffix.
            s = s.Trim();
            if (IsInt(s)) return (ToInt(s) - 1).ToString();
            if (IsLong(s)) return (ToLong(s) - 1).ToString();
            // Other text gets " - 1" appended, and a trailing +1/-1 pair is folded: "n + 1" gives
            // "n + 1 - 1", which becomes "n " and then "n"; "n - 1" becomes "n - 2".
            s = s + " - 1";
            Constants.ReplaceVariant(ref s, "+ 1 - 1", "", false);
            Constants.ReplaceVariant(ref s, "+1 - 1", "", false);
            Constants.ReplaceVariant(ref s, "- 1 - 1", "- 2", false);
            Constants.ReplaceVariant(ref s, "-1 - 1", "-2", false);
            return s.TrimEnd();
        }

        ///////////////////////////////////////////////////////////////////
        internal static string NumberNPlus1(string s)
        {
            // Mirror of NumberNMinus1: "5" gives "6", "n - 1" folds back to "n", and "n + 1"
            // becomes "n + 2".
            s = s.Trim();
            if (IsInt(s)) return (ToInt(s) + 1).ToString();
            if (IsLong(s)) return (ToLong(s) + 1).ToString();
            s = s + " + 1";
            Constants.ReplaceVariant(ref s, "- 1 + 1", "", false);
            Constants.ReplaceVariant(ref s, "-1 + 1", "", false);
            Constants.ReplaceVariant(ref s, "+ 1 + 1", "+ 2", false);
            Constants.ReplaceVariant(ref s, "+1 + 1", "+2", false);
            return s.TrimEnd();
        }

        ///////////////////////////////////////////////////////////////////
        internal static bool IsHexNumber(string s_Value)
        {
            // VB source uses the &H form; every other source language uses the 0x form.
            if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode) return IsHexNumber_WithLetterExtensionLikeLf(s_Value);

            return IsHexNumber_JavaClean(s_Value);
        }

        /////////////////////////////////////////////////////////////////////////////
        private static void ClearSuffix(ref string s_Value)
        {
            // Two-character suffixes are tested before single letters, and LL before L, so "UL" or
            // "LL" is removed whole. Only one suffix is removed per call.
            if (s_Value.StringEndsWithIgnoringCase("LU", true, false)) { s_Value = s_Value.Remove(s_Value.Length - 2); return; }
            if (s_Value.StringEndsWithIgnoringCase("UL", true, false)) { s_Value = s_Value.Remove(s_Value.Length - 2); return; }
            if (s_Value.StringEndsWithIgnoringCase("UI", true, false)) { s_Value = s_Value.Remove(s_Value.Length - 2); return; }
            if (s_Value.StringEndsWithIgnoringCase("US", true, false)) { s_Value = s_Value.Remove(s_Value.Length - 2); return; }

            if (s_Value.StringEndsWithIgnoringCase("LL", true, false)) { s_Value = s_Value.Remove(s_Value.Length - 2); return; }

            if (s_Value.StringEndsWithIgnoringCase("L", true, false)) { s_Value = s_Value.Remove(s_Value.Length - 1); return; }
            if (s_Value.StringEndsWithIgnoringCase("U", true, false)) { s_Value = s_Value.Remove(s_Value.Length - 1); return; }
            if (s_Value.StringEndsWithIgnoringCase("I", true, false)) { s_Value = s_Value.Remove(s_Value.Length - 1); return; }
        }

        /////////////////////////////////////////////////////////////////////////////
        internal static bool IsHexNumber_WithLetterExtensionLikeLf(string s_Value)
        {
            // Ordinal &h or &H prefix. After one suffix is cleared, the remaining text after the
            // prefix must contain only hex digit characters: "&HFFUS" becomes "&HFF", which is
            // accepted.
            if (s_Value.Length > 2)
                if (s_Value.StartsWith("&h", StringComparison.Ordinal) || s_Value.StartsWith("&H", StringComparison.Ordinal))
                {
                    ClearSuffix(ref s_Value);
                    if (s_Value.Substring(2).ContainsCharNotIn(s_OctChars)) return false;
                    return true;
                }

            return false;
        }

        /////////////////////////////////////////////////////////////////////////////
        internal static bool IsHexNumber_JavaClean(string s_Value)
        {
            // Same test for the 0x or 0X prefix: "0x1FUL" becomes "0x1F", which is accepted;
            // "0x1G" is rejected.
            if (s_Value.Length > 2)
                if (s_Value.StartsWith("0x", StringComparison.Ordinal) || s_Value.StartsWith("0X", StringComparison.Ordinal))
                {
                    ClearSuffix(ref s_Value);
                    if (s_Value.Substring(2).ContainsCharNotIn(s_OctChars)) return false;
                    return true;
                }

            return false;
        }

        /////////////////////////////////////////////////////////////////////////////
        internal static bool IsOctalNumber(string s_Value)
        {
            // True only for 0x-form strings of at least ten characters whose first digit after the
            // prefix lies outside 0 to 7: "0x80000000" gives true, "0x7FFFFFFF" gives false.
            if (IsHexNumber_JavaClean(s_Value))
                if (s_Value.Length >= 10)
                    if (s_Value[2].ToString().ContainsCharNotIn("01234567")) return true;

            return false;
        }
    }


    ///////////////////////////////////////////////////////////////////
    internal static class NspaceObjects
    {
        /// <summary>
        /// Set and read only through FromIsCpp; NewComplete does not reset it.
        /// </summary>
        private static bool from_is_cpp;

        /// <summary>
        /// Set and read only through FromIsCs; NewComplete does not reset it.
        /// </summary>
        private static bool from_is_cs;

        internal static bool FromIsCs
        { get { return from_is_cs; } set { from_is_cs = value; } }

        /////////////////////////////////////////////////////////////////////////////
        internal static string CurrentUses
        {
            // Reads and writes the Uses string of the innermost frame. With no frame the getter
            // returns "" and the setter does nothing.
            get
            {
                if (Spaces != null && Spaces.Count > 0) return Spaces.Peek().Uses;
                return "";
            }
            set { if (Spaces != null && Spaces.Count > 0) Spaces.Peek().Uses = value; }
        }

        /////////////////////////////////////////////////////////////////////////////
        internal static List<string> ArrLs { set { if (Spaces != null && Spaces.Count > 0) Spaces.Peek().Uses_ls = value; } }

        /////////////////////////////////////////////////////////////////////////////
        internal static string Arr(int iPos)
        {
            // Indexes the innermost frame's Uses_ls; returns "" when there is no frame, no list,
            // or iPos is past the end.
            if (Spaces != null && Spaces.Count > 0)
            {
                var u_Ls = Spaces.Peek().Uses_ls;
                if (u_Ls != null && u_Ls.Count > iPos) return u_Ls[iPos];
            }
            return "";
        }

        /////////////////////////////////////////////////////////////////////////////
        internal static bool FromIsCpp { get { return from_is_cpp; } set { from_is_cpp = value; } }

        /// <summary>
        /// Clears both stacks and every cached name, giving a fresh state for the next conversion.
        /// </summary>
        internal static void NewComplete()
        {
            sKnownUsesClasses_Java = "";
            sDefaultUse_Java = "";
            sClassMembersName = "";
            sKnownUsesClasses_with_Java = "";
            sKnownUsesClasses_with_Cs = "";
            Types.Clear();
            Spaces.Clear();
        }

        /////////////////////////////////////////////////////////////////////////////
        internal static bool HaveU(string s_Type)
        {
            // Only the innermost frame's Usings list is searched; outer frames are ignored.
            if (Spaces != null && Spaces.Count > 0 && Spaces.Peek().Usings != null)
                if (Spaces.Peek().Usings.Contains(s_Type)) return true;
            return false;
        }

        /////////////////////////////////////////////////////////////////////////////
        internal static int HaveUidx(string s_Type)
        {
            // Index of the first exact match in the innermost frame's Usings, or -1.
            if (Spaces != null && Spaces.Count > 0 && Spaces.Peek().Usings != null)
            {
                var scan = Spaces.Peek().Usings;
                for (int i = 0; i < scan.Count; i++)
                    if (s_Type == scan[i])
                        return i;
            }
            return -1;
        }

        /////////////////////////////////////////////////////////////////////////////
        internal static bool ExistUses
        { get { return (Spaces != null && Spaces.Count > 0 && Spaces.Peek().Usings != null && Spaces.Peek().Usings.Count > 0); } }

        /////////////////////////////////////////////////////////////////////////////
        internal static List<string> GetUses
        {
            get
            {
                // Returns the frame's own list, so changes made by callers land in that frame. The
                // empty fallback is a new list each time, and changes to it are lost.
                if (Spaces != null && Spaces.Count > 0 && Spaces.Peek().Usings != null) return Spaces.Peek().Usings;
                return new List<string>();
            }
        }

        /////////////////////////////////////////////////////////////////////////////
        internal static int Narrant { get { return Spaces.Count; } }

        /////////////////////////////////////////////////////////////////////////////
        internal static void New(string Nspace, List<string> u_ls)
        {
            // Entering a package with the same name as the current one pushes nothing, yet a later
            // Old still pops the existing frame.
            if (Spaces.Count > 0 && Spaces.Peek().sName == Nspace) return;

            // The frame keeps the caller's u_ls list itself as its Usings.
            Spaces.Push(new NspaceObjectsPackageName(Nspace, u_ls));

            // classes must run before recalcSpaceNAndKLs, which reads the two strings it produces.
            classes();

            recalcSpaceNAndKLs();
        }

        /////////////////////////////////////////////////////////////////////////////
        internal static bool ContainsClass(string Nspace, string Class)
        {
            bool b = false;

            // Looks only in the innermost frame. A class matches when it equals an entry or when
            // an entry ends with it.
            if (Spaces.Count > 0 && Spaces.Peek().Contains != null && Spaces.Peek().Contains.ContainsKey(Nspace))
                foreach (var s in Spaces.Peek().Contains[Nspace])
                {
                    if (s == Class) { b = true; break; };
                    if (s.StringEndsWithIgnoringCase(Class)) { b = true; break; };
                }

            return b;
        }

        /////////////////////////////////////////////////////////////////////////////
        internal static void Old()
        {
            // Popping an empty stack is ignored, but the caches are still recomputed.
            if (Spaces.Count > 0) Spaces.Pop();

            classes();

            recalcSpaceNAndKLs();
        }

        /////////////////////////////////////////////////////////////////////////////
        internal static int NTypes { get { return Types.Count; } }

        /////////////////////////////////////////////////////////////////////////////
        internal static void NewType(string sType)
        {
            // Re-entering the type already on top is ignored. A Java target keeps only one type,
            // while other targets nest types on the stack.
            if (Types.Count > 0)
            {
                if (Types.Peek() == sType) return;

                if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.JavaCode)
                {
                    Types.Clear();
                    Types.Push(sType);
                }
                else
                {
                    Types.Push(sType);
                }
            }
            else
            {
                Types.Push(sType);
            }

            // Type names are joined first, because recalcSpaceNAndKLs reads WholeTypeNames.
            classesMembers();

            recalcSpaceNAndKLs();
        }

        /////////////////////////////////////////////////////////////////////////////
        internal static string OldType()
        {
            if (Types.Count > 0)
            {
                // Returns the popped name, or "" when no type is open.
                var sType = Types.Pop();

                classesMembers();

                recalcSpaceNAndKLs();

                return sType;
            }
            return "";
        }

        /////////////////////////////////////////////////////////////////////////////
        internal static string Current()
        {
            // Name of the innermost package frame, or "" outside any frame.
            if (Spaces == null || Spaces.Count == 0) return "";
            return Spaces.Peek().sName;
        }

        /////////////////////////////////////////////////////////////////////////////
        internal static string Spce { get { return sKnownUsesClasses_Java; } }

        /////////////////////////////////////////////////////////////////////////////
        internal static string Dflt { get { return sDefaultUse_Java; } }

        /// <summary>
        /// Package frames; the top is the innermost, most recently entered package.
        /// </summary>
        private static Stack<NspaceObjectsPackageName> Spaces = new Stack<NspaceObjectsPackageName>();

        /// <summary>
        /// Open type names; the top is the most recently entered type.
        /// </summary>
        private static Stack<string> Types = new Stack<string>();

        /// <summary>
        /// Cached by recalcSpaceNAndKLs: the joined type names followed by Spce.
        /// </summary>
        private static string sKnownUsesClasses_with_Java = "";

        /// <summary>
        /// Cached by recalcSpaceNAndKLs: the joined type names followed by Dflt.
        /// </summary>
        private static string sKnownUsesClasses_with_Cs = "";

        /// <summary>
        /// Cached by classesMembers from the Types stack.
        /// </summary>
        private static string sClassMembersName = "";

        /// <summary>
        /// Cached by classes: all non-empty frame names joined with dots, outermost first.
        /// </summary>
        private static string sKnownUsesClasses_Java = "";

        /// <summary>
        /// Cached by classes: the same chain without the innermost frame.
        /// </summary>
        private static string sDefaultUse_Java = "";

        /////////////////////////////////////////////////////////////////////////////
        private static void classes()
        {
            // Stack CopyTo copies in pop order, top first, so the loop runs from the end of the
            // array to visit frames outermost first.
            if (Spaces == null || Spaces.Count == 0) { sKnownUsesClasses_Java = ""; sDefaultUse_Java = ""; return; }

            var ls = new NspaceObjectsPackageName[Spaces.Count];
            Spaces.CopyTo(ls, 0);

            sKnownUsesClasses_Java = "";
            sDefaultUse_Java = "";

            for (int i = ls.Length - 1; i > -1; i--)
            {
                // Frames with empty names are skipped in the chain.
                if (ls[i].sName.Length > 0)
                {
                    if (sKnownUsesClasses_Java.Length == 0)
                        sKnownUsesClasses_Java = ls[i].sName;
                    else
                        sKnownUsesClasses_Java = sKnownUsesClasses_Java + "." + ls[i].sName;
                }

                // i == 1 is the frame just below the top. Pushing "a" then "b" gives Spce "a.b"
                // and Dflt "a"; with a single frame, Dflt stays "".
                if (i == 1)
                    sDefaultUse_Java = sKnownUsesClasses_Java;
            }

        }

        /////////////////////////////////////////////////////////////////////////////
        internal static string TopLevelClass()
        {
            // The most recently entered type, or "".
            if (Types.Count > 0) return Types.Peek();
            return "";
        }

        /////////////////////////////////////////////////////////////////////////////
        internal static string LastType
        {
            get
            {
                // ToArray is top first, so the last element is the first type pushed: after
                // NewType("A") and NewType("B"), this returns "A".
                if (Types.Count > 0) return Types.ToArray()[Types.Count - 1];
                return "";
            }
        }

        /////////////////////////////////////////////////////////////////////////////
        internal static string WholeTypeNames
        {
            get { return sClassMembersName; }
        }

        /////////////////////////////////////////////////////////////////////////////
        private static void classesMembers()
        {
            if (Types == null || Types.Count == 0) { sClassMembersName = ""; return; }
            // With no open type the cache is emptied instead of being joined.
            sClassMembersName = TypeNameMatcher.JoinNamespaceStack(Types);
        }

        /////////////////////////////////////////////////////////////////////////////
        internal static string SpceMember { get { return sKnownUsesClasses_with_Java; } }

        /////////////////////////////////////////////////////////////////////////////
        internal static string DfltMember { get { return sKnownUsesClasses_with_Cs; } }

        /////////////////////////////////////////////////////////////////////////////
        private static void recalcSpaceNAndKLs()
        {
            // Type names come first and the package chain follows: with WholeTypeNames W and Spce
            // "a.b", SpceMember becomes W + ".a.b". With no package it is W alone.
            var s_FullNameTypes = WholeTypeNames;
            var s_KnownLongName = sKnownUsesClasses_Java;
            if (s_KnownLongName.Length > 0)
                sKnownUsesClasses_with_Java = (s_FullNameTypes.Length > 0 ? s_FullNameTypes + "." : "") + s_KnownLongName;
            else
                sKnownUsesClasses_with_Java = s_FullNameTypes;

            // Builds DfltMember the same way from Dflt.
            var s_8LongName = sDefaultUse_Java;

            if (s_8LongName.Length > 0)
                sKnownUsesClasses_with_Cs = (s_FullNameTypes.Length > 0 ? s_FullNameTypes + "." : "") + s_8LongName;
            else
                sKnownUsesClasses_with_Cs = s_FullNameTypes;
        }

        /////////////////////////////////////////////////////////////////////////////
        private class NspaceObjectsPackageName
        {
            /// <summary>
            /// Frame name used in the Spce and Dflt chains and compared by New.
            /// </summary>
            internal string sName;
            internal List<string> Usings;
            /// <summary>
            /// Set only through ArrLs and read by Arr; null until assigned.
            /// </summary>
            internal List<string> Uses_ls;
            /// <summary>
            /// Read by ContainsClass; null until assigned.
            /// </summary>
            internal Dictionary<string, List<string>> Contains;
            /// <summary>
            /// Starts empty, so CurrentUses on a new frame returns "".
            /// </summary>
            internal string Uses = "";

            /// <summary>
            /// Uses_ls and Contains stay null here, which is why every reader checks for null
            /// first.
            /// </summary>
            internal NspaceObjectsPackageName(string Nspace, List<string> u_ls)
            {
                sName = Nspace;
                Usings = u_ls;
            }
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////////////
    internal sealed class Replacement
    {
        internal string sToReplace;
        internal string sReplacement;
        internal bool bWordBorder;

        internal Replacement(string ToReplace, string Replacement, bool WordBorder)
        {
            sToReplace = ToReplace;
            sReplacement = Replacement;
            bWordBorder = WordBorder;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////////////
    internal class AliasAdmin
    {
        /// <summary>
        /// Maps an alias name to the replacements registered for it, in insertion order.
        /// </summary>
        private Dictionary<string, List<Replacement>> dAliases = new Dictionary<string, List<Replacement>>();

        internal void Add(string sName, Replacement repl)
        {
            // A duplicate is judged by sReplacement alone, so a second entry with the same
            // replacement text but a different sToReplace or bWordBorder is dropped.
            if (dAliases.ContainsKey(sName))
            {
                foreach (var iE in dAliases[sName])
                    if (iE.sReplacement == repl.sReplacement)
                        return;
            }
            else
            {
                dAliases.Add(sName, new List<Replacement>());
            }

            dAliases[sName].Add(repl);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        internal Dictionary<string, List<Replacement>> Dict { get { return dAliases; } }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        internal void ReplaceStandaloneStrings(ref string s)
        {
            // Lines whose first non-blank text is "#define " are never rewritten.
            if (s.TrimStart().StartsWith("#define ", StringComparison.Ordinal)) return;

            // Only the keys are used here. Each key found in the line is rewritten as the
            // constants class name followed by "." and the key.
            foreach (string k in dAliases.Keys)
                if (s.IndexOfVariant(k, 0, false, true) > -1)
                    Constants.ReplaceVariantFromLeftOperand(ref s, k, DorbevoConvertUtil.DefineConstantsClassName + "." + k, true, false, true);
        }
    }
}
