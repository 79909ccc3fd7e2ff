using UnityEngine;

/// <summary>
/// Switches the sky between normal and fever, and the stage-clear camera on or off.
/// </summary>
public class EnvSetCtrl : Singleton<EnvSetCtrl>
{
    public GameObject SkyNormal;
    public GameObject SkyFever;
    public GameObject ClearLvCamera;

    public void SkYSet(bool _IsFever)
    {
        SkyFever.SetActive(_IsFever);
        SkyNormal.SetActive(!_IsFever);
    }

    public void ClearLvCam(bool _IsOn)
    {
        ClearLvCamera.SetActive(_IsOn);
    }
}
