using System;
using System.Runtime.InteropServices;


public class GeneralSharingiOSBridge
{
#if UNITY_IOS
    [DllImport("__Internal")]
    public static extern void openShareDialog(String Link, String Text);

    [DllImport("__Internal")]
    public static extern void openShareDialogForImage(String Link, String Text, String imgName);

    [DllImport("__Internal")]
    public static extern void initInstagramShare(String Link, String Text, String imgName);

    // Instagram
    [DllImport("__Internal")]
    public static extern bool CheckInstagramShare();
#endif
}
