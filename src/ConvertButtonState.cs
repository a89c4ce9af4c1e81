/*
 * Two enumerations: which label the convert button shows, and where a piece of code comes from.
 */
#region Using Directives

using System.Windows.Forms;

#endregion

#region enumerated types
public enum ConvertButtonState {
	DisplayConvert, DisplayCancel
}
internal enum CodeOrigin
{
	UserCode, CustomAssemblyCode, SystemAssemblyCode
}
#endregion
