/*
 * Holds one OperatorMapping choice with its display text and on/off flag; the one-argument
 * constructor uses the enum name as the text and enables it.
 */
namespace CPlusPlusToJavaConverter
{
    internal class TransferOption
    {
        internal OperatorMapping Kind;
        internal string Text;
        internal bool Enabled;
        internal TransferOption(OperatorMapping kind)
        {
            Kind = kind;
            Text = Kind.ToString();
            Enabled = true;
        }
        internal TransferOption(OperatorMapping kind, string text, bool enabled)
        {
            Kind = kind;
            Text = text;
            Enabled = enabled;
        }
    }
}
