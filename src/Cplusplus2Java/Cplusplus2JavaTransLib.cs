/*
 * Reports unhandled UI-thread exceptions in a message box that lists the call sequence, outermost
 * caller first and without Windows Forms frames, followed by the exception message. It also holds
 * per-file package data whose public class name and method list start from shared defaults.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Console = System.Console; //To avoid ambiguity with System.Windows.Forms.

namespace Cplusplus2Java {
class ApplicationErrorHandler {
    internal ApplicationErrorHandler() {
    }
    [System.Diagnostics.DebuggerHidden]
    internal void _OnThreadException(object ignore, System.Threading.ThreadExceptionEventArgs t) {
        CPlusPlusToJavaConverter.WaitCursor.Reset();
        // A null exception shows nothing.
        if (t.Exception != null) _HandleException(t.Exception);
    }
    internal static void _HandleException(Exception e) {
        System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(e);

        string message = "Sequence:";
        // The highest frame index is the outermost caller and index 0 is where the exception was
        // thrown, so counting down lists calls in the order they were made.
        for (int i = stackTrace.FrameCount - 1; i >= 0; i--) {
            System.Diagnostics.StackFrame frame = stackTrace.GetFrame(i);
            System.Reflection.MethodBase method = frame.GetMethod();
            // Frames with no method or declaring type are dropped.
            if (method != null && method.DeclaringType != null && !method.DeclaringType.FullName.StartsWith("System.Windows.Forms"))
                message += '\n' + "\t" + method.DeclaringType.Name + "." + method.Name;
        }
        message += "\n\n" + "Exception:" + '\n' + "\t" + e.Message;
        MessageBox.Show(message, Application.ProductName + " Application Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
}//class

/////////////////////////////

class PackageInfo {
    internal string               publicClassName      = null;
    internal string               filePath             = null;
    internal string               packageName          = null;
    internal string               packName             = null;
    internal bool                 _hasPackage          = false;
    internal string               fileName             = null;
    internal List<List<String>>   publicClassMethods   = null;

    internal PackageInfo(string filePath, string packageName, string fileName, string packName) {
        this.filePath = filePath;
        this.packageName = packageName;
        this.fileName = fileName;
        // An empty packName sets _hasPackage to false, and a null packName throws here.
        _hasPackage = packName.Length > 0;
        this.packName = packName;
        this.publicClassName = JavaConverter.NspaceObjects.DfltMember;
        this.publicClassMethods = Globals.UsingScopesCopy;
    }
}

}//namespace
