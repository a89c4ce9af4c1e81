internal class NamedValue
{
    internal string Name;
    internal ValueEntry Value;

    internal NamedValue(string sName, ValueEntry oValue)
    {
        Name = sName;
        Value = oValue;
    }
}
