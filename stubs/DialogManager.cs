/*
 * Stands in for DialogManager, the phone's native dialog plug-in. The dialog is written out as
 * "dialog: MESSAGE [YES/NO]" and its callback is kept until the host answers with a label.
 */
using System;

public class DialogManager
{
    static DialogManager instance;
    string yes, no;
    Action<bool> pending;

    public static DialogManager Instance
    {
        get
        {
            if (instance == null) instance = new DialogManager();
            return instance;
        }
    }

    public void SetLabel(string yes, string no, string close)
    {
        this.yes = yes;
        this.no = no;
    }

    public void ShowSelectDialog(string message, Action<bool> callback)
    {
        pending = callback;
        Console.WriteLine("dialog: " + message + " [" + yes + "/" + no + "]");
    }

    /// <summary>The player taps one of the open dialog's labels; anything else is ignored.</summary>
    public void Answer(string label)
    {
        Action<bool> callback = pending;
        if (callback == null || (label != yes && label != no)) return;
        pending = null;
        callback(label == yes);
    }
}
