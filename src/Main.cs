using System.Collections.Generic;
using System.Windows.Forms;
internal static class Counters
{
	internal static int Counter1 = 0;
	internal static int Counter2 = 0;
	internal static int Counter3 = 0;
	internal static int Counter4 = 0;
	/// <summary>
	/// Resets all four static counters to zero at once; because they are static, the reset is seen
	/// by every caller in the process.
	/// </summary>
	internal static void Reset()
	{
		Counter1 = 0;
		Counter2 = 0;
		Counter3 = 0;
		Counter4 = 0;
	}
}
internal class ContextEntry
{ 
	internal string Name;
	internal string Context;
	internal string Value;
	internal ContextEntry(string name, string value)
	{
		this.Name = name;
		// Context comes from DorbevoConvertUtil.GlobalMembersClassName as it is at construction,
		// not from a parameter.
		this.Context = DorbevoConvertUtil.GlobalMembersClassName;
		this.Value = value;
	}
}
internal class StringPair
{
	internal string First;
	internal string Second;
	public StringPair() { }
}	
internal class NamedStringList
{
	internal string Name;
	internal List<string> Items = new List<string>();
	internal NamedStringList(string name,List<string> items)
	{
		this.Name = name;
		// Replaces the initializer's empty list with the caller's own list object, without copying
		// it; a null argument leaves Items null.
		this.Items = items;
	}
}
