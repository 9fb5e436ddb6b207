// Stand-in for Stan's Android Native dialogs (AndroidMessage, AndroidDialog): a dialog is printed, not shown.
using System;
using System.Collections.Generic;

// Stand-in only: the dialogs shown ("title: message"), which the host prints and clears.
public static class NativeDialogs
{
    public static readonly List<string> Shown = new List<string>();
}

public class AndroidMessage
{
    public static AndroidMessage Create(string title, string message)
    {
        NativeDialogs.Shown.Add(title + ": " + message);
        return new AndroidMessage();
    }
}

public enum AndroidDialogResult
{
    YES,
    NO
}

public class AndroidDialog
{
    // Stand-in only: the yes/no dialog waiting for an answer, or null.
    public static AndroidDialog Current;

    public event Action<AndroidDialogResult> ActionComplete;

    public static AndroidDialog Create(string title, string message)
    {
        NativeDialogs.Shown.Add(title + ": " + message + " (YES/NO)");
        Current = new AndroidDialog();
        return Current;
    }

    // Stand-in only: the host answers the dialog from typed input.
    public void Answer(AndroidDialogResult result)
    {
        if (Current == this)
        {
            Current = null;
        }
        ActionComplete?.Invoke(result);
    }
}
