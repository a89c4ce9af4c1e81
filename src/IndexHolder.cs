/*
 * Mutable class wrapping one int Index, so callers can share and update a position by reference.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;

internal class IndexHolder {

    #pragma warning disable 169
    internal int Index;
    #pragma warning restore 169

    public IndexHolder() {
    }
}
