// Used by BlockHelper.ConvertAttribute (_o12b.cs) on the text of a C++/CLI attribute that is kept in brackets
internal static class SyntaxConverter
{
	// the C++/CLI scope and typeid notations inside the attribute become the dotted notations: X::typeid -> X.class, A::B -> A.B
	internal static void ConvertAttributeText(ref string attribute)
	{
		// This must run before the general :: rule, which would otherwise turn X::typeid into
		// X.typeid.
		Constants.ReplaceVariant(ref attribute, "::typeid", ".class", true, false, true);
		Constants.ReplaceVariant(ref attribute, "::", ".", true, true, true);
	}
}
