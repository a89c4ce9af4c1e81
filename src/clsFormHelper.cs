using System.Windows.Forms;

//The helpers the options dialog calls when it opens and closes
internal static class clsFormHelper
{
    //Gives the form the program's icon (the main form's)
    internal static void SetFormIcon(Form form)
    {
        form.Icon = _g19._g37.Icon;
    }

    //Saves the form's size to user settings
    internal static void SaveFormSettings(Form form)
    {
        // Stored under the form's Name plus " Size" as "width,height", for example "640,480".
        TorbeLio.SetUserValue(form.Name + " Size", form.Width + "," + form.Height);
    }
}
