/*
 * Runs the player character: an idle bob between two heights, a tap-driven dash of
 * GlobalData.MoveDist along one grid axis, death on monster contact, and the reset used for a new
 * start or a revive. State is shared through GlobalData flags: PlayGameBool gates Update, isJump
 * switches between bobbing and dashing, isFeverOn picks dash speed and effects, and CurCharPos
 * carries the grid position across a revive. Start records the axis position and then calls
 * StartCharReady, which needs the Animator and Rigidbody that Start fetches first. The bob limits
 * and speed come only from CharFeverSet, so it must be called before the bob means anything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CharCtrl : Singleton<CharCtrl> {

    /// <summary>
    /// Vertical bob speed in units per second. It is set only by CharFeverSet, to 12 normally or 8
    /// in fever, and stays 0 until that call.
    /// </summary>
    private float UpDownSpeed;
    /// <summary>
    /// Direction of the idle bob. It flips each time the character crosses HeightUP or HeightDown.
    /// </summary>
    private bool IsUpMove;
    
    /// <summary>
    /// Set on a monster hit and cleared by StartCharReady_Local. While it is set, a dash in
    /// progress never counts as finished.
    /// </summary>
    private bool IsMonDead;

    public GameObject FX_Death;
    public GameObject FX_BounceB;
    public GameObject FX_BounceT;
    public GameObject FX_Dash;
    public GameObject FX_FeverDash;

    [Header("메쉬회전anim값")]
    public bool IsUseMeshRotAnim;
    /// <summary>
    /// Degrees per second turned on the mesh while bobbing. It is negated on the way up, so the
    /// mesh rocks back and forth.
    /// </summary>
    public Vector3 MeshRotAnim;
    public bool IsUseMeshHide;

    public bool IsUseFxChar;

    private float JumpStartTime;
    /// <summary>
    /// Dash progress from 0 to 1, clamped at 1 and used as the lerp factor.
    /// </summary>
    private float JumpCompleteTime;
    private float JumpStartH;

    [Header("위아래 이동거리 제한")]
    public float HeightUP_Normal;
    public float HeightDown_Normal;
    public float HeightUp_Fever;
    public float HeightDown_Fever;
    /// <summary>
    /// Active bob limits, copied from the Normal or Fever fields by CharFeverSet.
    /// </summary>
    private float HeightUP;
    private float HeightDown;

    public Vector3 _MeshRot;
    public Vector3 StartPosSet;

    private Vector3 startPoint;
    private Vector3 endPoint;
    /// <summary>
    /// Rounded grid coordinate on the move axis: x with IsHMove, z with IsVMove. It grows by
    /// _MoveDist for each finished dash and is mirrored to GlobalData.CurCharPos.
    /// </summary>
    private int CharPos;
    private int _MoveDist;

    /// <summary>
    /// Dash steps multiplied by MoveDist to give the position a death must reach to offer a revive;
    /// see DeadSet.
    /// </summary>
    public int ReviveDistCount;
    
    public GameObject Mesh;
    public GameObject RotPivot;
    
    Rigidbody rb;
    Animator Player_Anim;
    AudioSource JumpSound;

    private int VibrateValue;

    /// <summary>
    /// Cleared only in Start, so the start-touch UI is hidden on the first dash of this object's
    /// life and never again after a revive.
    /// </summary>
    private bool IsFirstTouch;

    void Start()
    {
        // If both IsHMove and IsVMove are set, the z block runs last and its value wins.
        if (GlobalData.IsHMove)
        {
            CharPos = (int)Mathf.Round(this.transform.position.x);
            GlobalData.StartGroundPosX = CharPos;
        }

        if (GlobalData.IsVMove)
        {
            CharPos = (int)Mathf.Round(this.transform.position.z);
            GlobalData.StartGroundPosZ = CharPos;
        }

        IsFirstTouch = false;
        _MoveDist = GlobalData.MoveDist;
        GlobalData.CurCharPos = CharPos;


        Player_Anim = this.gameObject.GetComponent<Animator>();
        rb = this.gameObject.GetComponent<Rigidbody>();
        StartCharReady();
    }

    public void ReviveCharSetting()
    {
        StartCharReady();
    }

    public void StartCharReady()
    {

        if (GlobalData.IsHMove)
        {
            // The move-axis coordinate comes from CurCharPos, so a revive resumes at the last
            // finished dash; the other axes come from StartPosSet.
            this.transform.position = new Vector3(GlobalData.CurCharPos, StartPosSet.y, StartPosSet.z);
            CharPos = (int)Mathf.Round(this.transform.position.x);
        }

        if (GlobalData.IsVMove)
        {
            this.transform.position = new Vector3(StartPosSet.x, StartPosSet.y, GlobalData.CurCharPos);
            CharPos = (int)Mathf.Round(this.transform.position.z);
        }

        Mesh.SetActive(true);
        Player_Anim.SetTrigger("Idle");
        // With PlayGameBool false, Update stays idle until another component sets it again.
        GlobalData.PlayGameBool = false;

        Singleton<GroundTxtCtrl>.Instance.LvTextGroundSet();
        Singleton<CharSetCtrl>.Instance.CharDeadSet(false);
        Singleton<FeverCtrl>.Instance.FeverReset();

        Vector3 _CharRot = new Vector3(0, 0, 0);
        this.transform.rotation = Quaternion.Euler(_CharRot);
        RotPivot.transform.rotation = Quaternion.Euler(_CharRot);
        Mesh.transform.rotation = Quaternion.Euler(_MeshRot);
        // A death frees rotation and adds spin. This sequence clears that motion and leaves only
        // rotation frozen again.
        rb.constraints = RigidbodyConstraints.None;
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
        rb.constraints = RigidbodyConstraints.FreezeRotation;

        StartCharReady_Local();
    }


    void StartCharReady_Local()
    {

        IsMonDead = false;

        // Gravity stays off because the bob moves the transform directly; only a death turns
        // gravity on.
        rb.useGravity = false;
        FX_BounceT.SetActive(false);
        FX_BounceB.SetActive(false);
        FX_Dash.SetActive(false);
        FX_FeverDash.SetActive(false);
        FX_Death.SetActive(false);
    }
    
    void Update () {
        if(GlobalData.PlayGameBool)
        {
            if (!GlobalData.IsPause)
            {
                // Taps are ignored mid-dash and while paused, and a tap that lands on any UI
                // element does not dash.
                if (!GlobalData.isJump)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (!IsPointerOverUIObject())
                        {
                            JumpGo();
                        }
                    }
                }
            }
          
            if(!GlobalData.isJump)
            {
                // Both branches can run in one frame: when the up branch reaches HeightUP, it
                // clears IsUpMove and the down branch starts moving down at once.
                if (IsUpMove)
                {
                    this.transform.Translate(new Vector3(0, UpDownSpeed, 0) * Time.deltaTime);
                    if (IsUseMeshRotAnim)
                    {
                        Mesh.transform.Rotate(MeshRotAnim * -1f * Time.deltaTime);
                    }
                    if (this.transform.position.y >= HeightUP)
                    {
                        Singleton<SoundMgr>.Instance.PlaySound("Bounce");
                        Player_Anim.SetTrigger("Landing");
                        FX_BounceT.SetActive(true);
                        FX_BounceB.SetActive(false);
                        IsUpMove = false;
                    }
                }

                if (!IsUpMove)
                {
                    this.transform.Translate(new Vector3(0, -1f * UpDownSpeed, 0) * Time.deltaTime);
                    if (IsUseMeshRotAnim)
                    {
                        Mesh.transform.Rotate(MeshRotAnim * Time.deltaTime);
                    }
                    if (this.transform.position.y <= HeightDown)
                    {
                        Singleton<SoundMgr>.Instance.PlaySound("Bounce");
                        Player_Anim.SetTrigger("Landing");
                        FX_BounceT.SetActive(false);
                        FX_BounceB.SetActive(true);
                        IsUpMove = true;
                    }
                }
            }

            if (GlobalData.isJump)
            {               
                if (!GlobalData.isFeverOn)
                {
                    // A dash lasts 1/6 s normally and 1/8 s in fever. For example, 0.1 s after a
                    // normal tap the factor is 0.6.
                    JumpCompleteTime = (Time.time - JumpStartTime) * 6;
                }
                if (GlobalData.isFeverOn)
                {
                    JumpCompleteTime = (Time.time - JumpStartTime) * 8;
                }

                if (JumpCompleteTime >= 1)
                {
                    JumpCompleteTime = 1;
                    FX_Dash.SetActive(false);
                    FX_FeverDash.SetActive(false);
                }

                // Dashes move along x with z set to 0, or along z with x set to 0 when IsVMove is set.
                this.gameObject.transform.position = Vector3.Lerp(startPoint, endPoint, JumpCompleteTime);

                if (!IsMonDead)
                {
                    // The dash finishes once the rounded position reaches the target, before the
                    // lerp is fully complete.
                    if ((int)Mathf.Round(this.transform.position.x) == (int)Mathf.Round(endPoint.x) && (int)Mathf.Round(this.transform.position.z) == (int)Mathf.Round(endPoint.z))
                    {
                        // Example: CharPos 4 and _MoveDist 2 give a target x of 6. At factor 0.8,
                        // x is 5.6 and rounds to 6, so CharPos becomes 6 and isJump clears.
                        CharPos += _MoveDist;
                        GlobalData.CurCharPos = CharPos;
                        GlobalData.isJump = false;
                        // Called once for each finished dash.
                        Singleton<ScoreCtrl>.Instance.BarCheck(1);
                    }
                }

            }
        }
	}

    private bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        // Any hit from the EventSystem raycast at the pointer blocks the tap, whatever element it
        // is.
        return results.Count > 0;

    }

    public void JumpGo()
    {
        if(!IsFirstTouch)
        {
            Singleton<UICtrl>.Instance.GameStartTouchOff(false);
            IsFirstTouch = true;
        }

        if (JumpSound == null)
        {
            // The AudioSource is looked up once on the mesh's children and then cached.
            JumpSound = Mesh.GetComponentInChildren<AudioSource>();
        }
        JumpSound.Play();


        Player_Anim.SetTrigger("Dash");
        // Both dash effects are switched off first, so only the one for the current fever state is
        // left on.
        FX_Dash.SetActive(false);
        FX_FeverDash.SetActive(false);

        if(!GlobalData.isFeverOn)
        {
            FX_Dash.SetActive(true);
        }

        if (GlobalData.isFeverOn)
        {
            FX_FeverDash.SetActive(true);
        }


        JumpStartTime = Time.time;
        // The dash keeps the height at tap time, so it runs flat at wherever the bob was.
        JumpStartH = this.transform.position.y;
        // Start uses the grid position along the move axis, not the current one, so any drift is
        // snapped back.
        if (GlobalData.IsHMove)
        {
            startPoint = new Vector3(CharPos, JumpStartH, 0);
            endPoint = new Vector3(CharPos + _MoveDist, JumpStartH, 0);
        }
        if (GlobalData.IsVMove)
        {
            startPoint = new Vector3(0, JumpStartH, CharPos);
            endPoint = new Vector3(0, JumpStartH, CharPos + _MoveDist);
        }

        // Setting isJump stops the bob and tap input; Update then drives the dash until the target
        // is reached or a death clears it.
        GlobalData.isJump = true;
    }

    public void CharFeverSet()
    {
        // Fever swaps in its own bob limits and slows the bob from 12 to 8 units per second.
        if (!GlobalData.isFeverOn)
        {
            HeightUP = HeightUP_Normal;
            HeightDown = HeightDown_Normal;
            UpDownSpeed = 12f;
        }
        if (GlobalData.isFeverOn)
        {
            HeightUP = HeightUp_Fever;
            HeightDown = HeightDown_Fever;
            UpDownSpeed = 8f;
        }
    }


    private void OnCollisionEnter(Collision collision)
    {
        // Collisions and triggers both route into CollCheck. After a death PlayGameBool is false,
        // so a second contact during the same fall does nothing.
        CollCheck(collision.gameObject.tag);
    }
    private void OnTriggerEnter(Collider other)
    {
        CollCheck(other.gameObject.tag);
    }

    private void CollCheck(string _CollName)
    {
        if (GlobalData.PlayGameBool)
        {
            // Monster contact is ignored while fever is on.
            if (!GlobalData.isFeverOn)
            {
                if (_CollName == "MONSTER")
                {
                   

                    Singleton<SoundMgr>.Instance.PlaySound("MonDamage");
                    if(IsUseFxChar)
                    {
                        Singleton<CharFxCtrl>.Instance.CharFxSet("IsOops");
                    }

                    if(IsUseMeshHide)
                    {
                        Mesh.SetActive(false);

                    }

                    // Rotation is freed and the character is thrown up and back with gravity and
                    // spin; StartCharReady undoes all of this.
                    rb.constraints = RigidbodyConstraints.None;

                    rb.velocity = new Vector3(-2, 5, -1);
                    rb.useGravity = true;
                    rb.AddTorque(3f, -1f, 2f);
                    IsMonDead = true;
                    DeadSet();
                }
            }
        }
    }

    public void DeadSet()
    {
        VibrateCtrl();


        Player_Anim.SetTrigger("Idle");
        GlobalData.PlayGameBool = false;
        GlobalData.FirstGameOverBool = true;
        GlobalData.isFeverOn = false;
        GlobalData.IsCamMove = false;
        Singleton<FeverCtrl>.Instance.FeverReset();
        Singleton<CharSetCtrl>.Instance.CharDeadSet(true);
        Singleton<UICtrl>.Instance.PauseBtnSet(false);
        Singleton<FeverCtrl>.Instance.TrailSetting(false, false);

        // Example: MoveDist 2 and ReviveDistCount 10 give a threshold of 20. Dying at CurCharPos
        // 24 starts the revive check and leaves the game not final; dying at 18 marks it final.
        // Either way, each call starts the coroutine exactly once.
        if (!GlobalData.FinalGameOverBool)
        {
            if (GlobalData.CurCharPos >= GlobalData.MoveDist * ReviveDistCount)
            {
                StartCoroutine("ReviveCheckGo");
            }

            if (GlobalData.CurCharPos < GlobalData.MoveDist * ReviveDistCount)
            {
                GlobalData.FinalGameOverBool = true;
            }
        }

        // A final game over starts its revive check here, once.
        if(GlobalData.FinalGameOverBool)
        {
            StartCoroutine("ReviveCheckGo");
        }
        // Counts every death, whether or not it is revived.
        GlobalData.dieCount += 1;
        DeadSet_Local();
    }

    void DeadSet_Local()
    {
        // Clears the dash, so the next round does not begin with a dash in progress.
        JumpCompleteTime = 0;
        GlobalData.isJump = false;
        FX_BounceT.SetActive(false);
        FX_BounceB.SetActive(false);
        FX_Death.SetActive(true);
        FX_Dash.SetActive(false);
        FX_FeverDash.SetActive(false);
    }

    IEnumerator ReviveCheckGo()
    {
        // Waits 2 s of scaled time, then lets UICtrl decide what to offer.
        yield return new WaitForSeconds(2f);
        Singleton<UICtrl>.Instance.ReviveCheck();
    }



    void VibrateCtrl()
    {
        // A value of 0, which is also what GetInt returns when the key is missing, vibrates. Any
        // other value skips vibration.
        VibrateValue = PlayerPrefs.GetInt("VIBRATE");

        if (VibrateValue == 0)
        {
            Handheld.Vibrate();
        }

        if (VibrateValue == 1)
        {
            return;
        }
    }

}
