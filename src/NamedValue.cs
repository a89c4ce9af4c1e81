/// <summary>
/// Pairs a name string with a value; the constructor stores both as given, with no null checks.
/// </summary>
internal class NamedValue
{
    internal string Name;
    internal DataType Value;

    internal NamedValue(string sName, DataType oValue)
    {
        Name = sName;
        Value = oValue;
    }
}
