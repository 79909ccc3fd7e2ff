using UnityEngine;

/// <summary>
/// Follows the character along x while GlobalData.IsCamMove is set, and plays the zoom triggers
/// "In" and "Out".
/// </summary>
public class MoveCamera : Singleton<MoveCamera>
{
    public Transform CharPos;
    Animator ZoomAnimator;
    float OffsetX;

    void Awake()
    {
        if (CharPos == null)
        {
            CharPos = GameObject.Find("Character").GetComponent<Transform>();
        }
        ZoomAnimator = GetComponent<Animator>();
        OffsetX = transform.position.x - CharPos.position.x;
    }

    void Update()
    {
        if (GlobalData.IsCamMove)
        {
            transform.position = new Vector3(CharPos.position.x + OffsetX, transform.position.y, transform.position.z);
        }
    }

    public void ZoomAnim(string _Anim)
    {
        ZoomAnimator.SetTrigger(_Anim);
    }
}
