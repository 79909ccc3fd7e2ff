using UnityEngine;

/// <summary>
/// Switches the character between its normal and its dead look.
/// </summary>
public class CharSetCtrl : Singleton<CharSetCtrl>
{
    public GameObject CharNormalLook;
    public GameObject CharDeadLook;

    public void CharDeadSet(bool _IsDead)
    {
        CharDeadLook.SetActive(_IsDead);
        CharNormalLook.SetActive(!_IsDead);
    }
}
