/*
 * Scrolls this renderer's main texture horizontally, either continuously with time or by
 * OffSetDist for each character dash. In dash mode it watches GlobalData.isJump and eases each
 * step over 1/6 s, the same rate as a normal dash in CharCtrl.
 */
using UnityEngine;

public class UVAnimCtrl : MonoBehaviour {
    Renderer ThisR;

    public bool IsAutoOffSet;
    


    private bool IsOffSetGo;

    public float ScrollSpeed;
    public float OffSetDist;

    private float OffSet;
    private float OffSetCompleteTime;
    private float OffSetGoTime;
    private float OffSetStart;
    private float OffSetEnd;


    void Start () {
        ThisR = GetComponent<Renderer>();
        OffSetStart = 0;
        IsOffSetGo = false;

    }

    void Update() {
        if (IsAutoOffSet)
        {
            // The offset is taken from Time.time, so the scroll position depends on time since
            // start, not on frame count.
            OffSet = Time.time * ScrollSpeed;
            ThisR.material.SetTextureOffset("_MainTex", new Vector2(OffSet, 0));
        }

        if (!IsAutoOffSet)
        {
            // A new step starts only after the previous one has finished. Steps add up: with
            // OffSetDist 0.5, the offset goes 0.5, 1.0 and so on.
            if (GlobalData.isJump && !IsOffSetGo)
            {
                OffSetGoTime = Time.time;
                OffSetEnd = OffSet + OffSetDist;
                IsOffSetGo = true;
            }
        }

        if (IsOffSetGo)
        {
            OffSetCompleteTime = (Time.time - OffSetGoTime) * 6;
            // Mathf.Lerp clamps its factor, so a frame that overshoots lands exactly on OffSetEnd.
            OffSet = Mathf.Lerp(OffSetStart, OffSetEnd, OffSetCompleteTime);
            ThisR.material.SetTextureOffset("_MainTex", new Vector2(OffSet, 0));
            if (OffSetCompleteTime >= 1)
            {
                OffSetCompleteTime = 1;
                OffSetStart = OffSetEnd;
                IsOffSetGo = false;
            }
        }
    }

}
