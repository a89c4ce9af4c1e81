/*
 * Class wrapping a single int Value, set to zero, that callers can share and update by reference.
 */
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;

internal class IntHolder {

    #pragma warning disable 169
    internal int Value;
    #pragma warning restore 169

    internal IntHolder() {
        this.Value = 0;
    }
}
