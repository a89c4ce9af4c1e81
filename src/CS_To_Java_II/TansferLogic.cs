namespace CPlusPlusToJavaConverter
{
    internal class TransferOption
    {
        internal _g800 Kind;
        internal string Text;
        internal bool Enabled;
        internal TransferOption(_g800 kind)
        {
            Kind = kind;
            Text = Kind.ToString();
            Enabled = true;
        }
        internal TransferOption(_g800 kind, string text, bool enabled)
        {
            Kind = kind;
            Text = text;
            Enabled = enabled;
        }
    }
}
