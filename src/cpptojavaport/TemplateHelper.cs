namespace cpptojavaport
{
	internal static class TemplateHelper
	{
		// true if the type name is followed by a template (generic) argument list, as in "Owner<T>"
		internal static bool HasTemplateArguments(string typeName)
		{
			int openIndex = typeName.IndexOf('<');
			// Returns false when no closing bracket is found after the first '<', so an unclosed
			// "Owner<T" does not count.
			return openIndex > -1 && Constants.GetIndexCloseAngleBracket(typeName, openIndex) > -1;
		}
	}
}
