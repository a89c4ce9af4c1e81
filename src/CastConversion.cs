/*
 * Rewrites C++/CLI cast expressions in one line of source text. The first pass wraps each
 * static_cast, safe_cast or dynamic_cast call that is followed by member access in parentheses.
 * The second pass walks every parenthesised cast, turns a following "->" into ".", parses the
 * target type and passes it to VariableTypeInfo.ConvertUsage. Because line is edited in place
 * through ref, every index is looked up again in the current text.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

internal static class CastConversion {
    internal static void ConvertCasts(ref string line, StringBuilder output, ref bool primaryFlag, ref bool secondaryFlag) {
        // A cast needs both a '(' and a '<', so a line missing either is left untouched.
        if (line.IndexOf('(') == -1) {
            return;
        }
        if (line.IndexOf('<') == -1) {
            return;
        }
        int castIndex = -1;
        int staticIndex = -1, safeIndex = -1, dynamicIndex = -1;
        // The non-short-circuit | runs all three searches on every loop, so each index is current;
        // the branches below then take the earliest match after castIndex.
        while (((staticIndex = Constants.IndexOfVariant(line, "static_cast<", (castIndex + 1), false, true)) > -1) | ((safeIndex = Constants.IndexOfVariant(line, "safe_cast<", (castIndex + 1), false, true)) > -1) | ((dynamicIndex = Constants.IndexOfVariant(line, "dynamic_cast<", (castIndex + 1), false, true)) > -1)) {
            if ((staticIndex > -1) && ((safeIndex == -1) || (staticIndex < safeIndex)) && ((dynamicIndex == -1) || (staticIndex < dynamicIndex))) {
                castIndex = staticIndex;
            } else {
                if ((safeIndex > -1) && ((dynamicIndex == -1) || (safeIndex < dynamicIndex))) {
                    castIndex = safeIndex;
                } else {
                    if (dynamicIndex > -1) {
                        castIndex = dynamicIndex;
                    } else {
                        break;
                    }
                }
            }
            // Casts already preceded by '(' are skipped, so "(static_cast<A*>(p))->f()" is not
            // wrapped twice; the castIndex == 0 test keeps castIndex - 1 in range.
            if ((castIndex == 0) || (Constants.GetPreviousNonWhitespaceChar(line, (castIndex - 1)) != '(')) {
                int openAngle = line.IndexOf('<', castIndex);
                int closeAngle = Constants.GetIndexCloseAngleBracket(line, openAngle);
                // It only counts as a cast call if the angle brackets close and the next
                // non-whitespace character opens an argument list.
                if ((closeAngle > -1) && (Constants.GetNextNonWhitespaceChar(line, (closeAngle + 1)) == '(')) {
                    int openParen = line.IndexOf('(', (closeAngle + 1));
                    int closeParen = Constants.GetPositionCloseSymbol(line, openParen, BracketType.Round);
                    if (closeParen > -1) {
                        int afterParen = (closeParen + 1);
                        if (afterParen < line.Length) {
                            if (((Constants.GetNextNonWhitespaceChar(line, afterParen) == '.') || line.Substring(afterParen).StartsWith("->"))) {
                                // The ")" must go in first, because inserting "(" first would
                                // shift afterParen by one. For example, "static_cast<A*>(p)->f()"
                                // becomes "(static_cast<A*>(p))->f()", and castIndex++ follows the
                                // keyword to its new position.
                                line = line.Insert(afterParen, ")");
                                line = line.Insert(castIndex, "(");
                                castIndex++;
                            }
                        }
                    }
                }
            }
        }
        castIndex = -1;
        while (((staticIndex = Constants.IndexOfVariant(line, "(static_cast<", (castIndex + 1), false, true)) > -1) | ((safeIndex = Constants.IndexOfVariant(line, "(safe_cast<", (castIndex + 1), false, true)) > -1) | ((dynamicIndex = Constants.IndexOfVariant(line, "(dynamic_cast<", (castIndex + 1), false, true)) > -1)) {
            if ((staticIndex > -1) && ((safeIndex == -1) || (staticIndex < safeIndex)) && ((dynamicIndex == -1) || (staticIndex < dynamicIndex))) {
                castIndex = staticIndex;
            } else {
                if ((safeIndex > -1) && ((dynamicIndex == -1) || (safeIndex < dynamicIndex))) {
                    castIndex = safeIndex;
                } else {
                    if (dynamicIndex > -1) {
                        castIndex = dynamicIndex;
                    } else {
                        break;
                    }
                }
            }
            // castIndex points at the wrapping '(', so this finds its partner; if there is none,
            // the whole method ends and later casts stay unconverted.
            int closeParen = Constants.GetPositionCloseSymbol(line, castIndex, BracketType.Round);
            if (closeParen == -1) {
                return;
            }
            int afterParen = (closeParen + 1);
            bool followedByDot = (Constants.GetNextNonWhitespaceChar(line, afterParen) == '.');
            // "(static_cast<A*>(p))->f()" becomes "(static_cast<A*>(p)).f()", and the flag is set
            // as if a '.' had been found.
            if ((!(followedByDot) && line.Substring(afterParen).StartsWith("->"))) {
                Constants.ReplaceAt(ref line, afterParen, "->".Length, ".");
                followedByDot = true;
            }
            int openAngle = line.IndexOf('<', castIndex);
            string typeText = Constants.GetChildOrParentString(line, openAngle, BracketType.Angle).Trim();
            // The pointer and handle markers are recorded before trimming, so "A *" gives
            // isPointer true and base type "A"; a trailing '&' is dropped without a flag.
            bool isPointer = typeText.EndsWith("*");
            bool isHandle = typeText.EndsWith("^");
            typeText = typeText.TrimEnd('^', '*', '&', ' ');
            if (typeText.Length == 0) {
                return;
            }
            string baseType, qualifier, suffix;
            DorbevoCommonForConvertCPlusToJava.StripArrayBrackets(typeText, out baseType, out qualifier, out suffix);
            VariableTypeInfo castType = new VariableTypeInfo(baseType, false, isPointer, isHandle, TypeCategory.ClassicType, false, qualifier, suffix, (suffix.Length > 0), false, false, 0, -1, false);
            int position = 0;
            // Types with an indirection or dereference operator get an extra ConvertUsage call,
            // with the last argument true, before the normal call.
            if ((castType.HasIndirectionOperator || castType.HasDereferenceOperator)) {
                castType.ConvertUsage(ref line, "", false, false, null, ref position, ref castIndex, ref afterParen, output, ref primaryFlag, ref secondaryFlag, true);
            }
            castType.ConvertUsage(ref line, "", false, false, null, ref position, ref castIndex, ref afterParen, output, ref primaryFlag, ref secondaryFlag, false);
        }
    }
}
