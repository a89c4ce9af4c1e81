using System.Resources;
using System.Windows.Forms;

class _g1904
{
    internal bool _g1905;
    internal bool _g1906;
    internal string _g1907;
    internal bool _g1908;
    internal string _g1909;
}
