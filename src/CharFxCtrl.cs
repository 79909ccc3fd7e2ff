using UnityEngine;

/// <summary>
/// Plays the character's effects by their animator trigger, e.g. "IsOops" on a death.
/// </summary>
public class CharFxCtrl : Singleton<CharFxCtrl>
{
    public Animator CharFxAnim;

    public void CharFxSet(string _FxTrigger)
    {
        CharFxAnim.SetTrigger(_FxTrigger);
    }
}
