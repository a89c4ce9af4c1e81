/*
 * Plain data holder of three boolean flags and two type-name strings, with no behavior.
 */
using System.Resources;
using System.Windows.Forms;

class MethodParameterInfo
{
    internal bool IsPassedByRef;
    internal bool IsReferenceParameter;
    internal string RefObjectTypeName;
    internal bool IsInitializerList;
    internal string InitializerListElementType;
}
