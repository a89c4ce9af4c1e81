/*
 * Declares delegate types for callbacks used during conversion and by the interface. Several pass
 * text by ref or out, so the target, not the caller, decides the final value.
 */
#region Using Directives

using System.Collections.Generic;
using System.Text;

#endregion

internal delegate void ConvertClickDelegate(ConvertButtonState state);
/// <summary>
/// line, returnType and endIndex are passed by ref, so the target can rewrite the line, set the
/// type and move the end index for the caller.
/// </summary>
internal delegate void ConvertFunctionPointerReturnTypeMethod(ref string line, ref string returnType, List<string> lines, int lineIndex, ref int endIndex, StringBuilder output, string context);
internal delegate void ConvertGenericListMethod(ref string line);
internal delegate void ExtractBlockMethod(ref string line, List<string> lines, int startIndex, List<string> block);
/// <summary>
/// The returnType out parameter must be assigned by every target, even one that returns false.
/// </summary>
internal delegate bool ExtractFunctionPointerReturnTypeMethod(string line, out string returnType);
internal delegate bool IsDefinedConstantOrEnumValue(string identifier);
internal delegate bool IsLanguageKeywordFunction(string word);
internal delegate int LastLineOfIfElseSequenceDelegate(List<string> lines, int startIndex);
internal delegate void MenuAndToolbarEvent();
internal delegate void SearchMethodDelegate(string text, bool matchCase, bool matchWholeWord);
internal delegate void SnippetConverterEvent();
/// <summary>
/// Every target must assign changed, start and length before returning, as C# requires for out
/// parameters. line may be rewritten in place.
/// </summary>
internal delegate void StabilizeLineMethod(ref string line, string previousLine, Stack<string> pending, bool option, out bool changed, out int start, out int length);
internal delegate bool TargetLineStartsWithAccessModifier(string line);
internal delegate bool TypeIsAnIntegerType(string typeName);
