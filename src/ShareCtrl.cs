using UnityEngine;

/// <summary>
/// Each button handler plays the BtnA sound before acting.
/// </summary>
public class ShareCtrl : Singleton<ShareCtrl>
{
    [Header("링크=주소")]
    public string AdressAndroid;
    [Header("IOS 링크=주소")]
    public string AdressIOS;

    [Header("(FaceBook Page URL")]
    public string FaceBookPage;

    string SelectedLanguage;

    public void ShareText()
    {
        Singleton<SoundMgr>.Instance.PlaySound("BtnA");
#if UNITY_IOS
        Singleton<GeneralShare>.Instance.shareText(AdressIOS);
#else
        Singleton<GeneralShare>.Instance.shareText(AdressAndroid);
#endif
    }

    public void OpenFaceBookPageURL()
    {
        Singleton<SoundMgr>.Instance.PlaySound("BtnA");
        Application.OpenURL(FaceBookPage);
    }
}
