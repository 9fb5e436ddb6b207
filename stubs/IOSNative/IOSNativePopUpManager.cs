// Stand-in for Stan's iOS Native pop-ups: the message is printed (through NativeDialogs), not shown.
public static class IOSNativePopUpManager
{
    public static void showMessage(string title, string message)
    {
        NativeDialogs.Shown.Add(title + ": " + message);
    }
}
