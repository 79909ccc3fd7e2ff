/*
 * Gives one placed object its reaction to the character or an explosion, with its role set by the
 * IsPoint, IsFever, IsMon, IsWall and IsGround flags. Update measures how far ahead of the
 * character the object is along the movement axis. It re-arms the object once it is
 * GlobalData.WallSetDist or more ahead, and for walls plays the Set trigger when the character
 * comes closer. A hit from a Player or Explosion tag is graded into steps 6 to 1 by distance to
 * the character and passed to PointGetGo. PointGetGo hides the mesh, shows the pickup effect and
 * reports to ScoreCtrlAddCtrl or FeverCtrl. CollCheck allows one report per arming.
 */
using UnityEngine;

public class PointCollCheck : MonoBehaviour
{
    [Header("Fever/Point/mon 선택")]
    public bool IsFever;
    public bool IsPoint;
    public bool IsMon;
    public bool IsWall;
    public bool IsGround;

    Animator _Animator;

    string CollName;

    public Transform CharPos;

    public GameObject _Mesh;
    public GameObject _FXGet;

    public bool CollCheck;
    public bool IsResetColl;
    public bool IsSetStart;

    /// <summary>
    /// Distance bands in world units: up to 2 gives step 6, up to 4 step 5, and so on down to step
    /// 2 up to 10. Anything farther is step 1.
    /// </summary>
    private float PointLv6 = 2.0f;
    private float PointLv5 = 4.0f;
    private float PointLv4 = 6.0f;
    private float PointLv3 = 8.0f;
    private float PointLv2 = 10.0f;

    float Dist;
    float CollDist;

    bool IsUseFxget;

    private void Awake()
    {
        if (CharPos == null)
        {
            CharPos = GameObject.Find("Character").GetComponent<Transform>();
        }
        if (_Mesh == null)
        {
            _Mesh = this.transform.GetChild(0).gameObject;
        }
        // The child-1 fallback runs only when IsUseFxget is true. Otherwise _FXGet must be
        // assigned, since ResetColl and PointGetGo call SetActive on it.
        if (IsUseFxget)
        {
            if (_FXGet == null)
            {
                _FXGet = this.transform.GetChild(1).gameObject;
            }
        }
    }

    void Start()
    {
        IsResetColl = false;
        IsSetStart = false;
    }

    void Update()
    {
        if (GlobalData.IsHMove)
        {
            CollDist = this.transform.position.x - CharPos.position.x;
        }
        if (GlobalData.IsVMove)
        {
            CollDist = this.transform.position.z - CharPos.position.z;
        }

        // Example with WallSetDist 30: a piece moved to 50 units ahead re-arms here. When the
        // character closes to under 30, a wall plays Set and clears IsResetColl, so its next move
        // re-arms it. For other roles, this class clears IsResetColl only in Start, so later
        // re-arming comes through ItemCtrl calling ResetColl.
        if (!IsResetColl && CollDist >= GlobalData.WallSetDist)
        {
            ResetColl();
            IsResetColl = true;
        }

        if (GlobalData.PlayGameBool && IsWall && !IsSetStart && CollDist < GlobalData.WallSetDist)
        {
            _Animator = this.GetComponent<Animator>();
            _Animator.SetTrigger("Set");
            IsSetStart = true;
            IsResetColl = false;
        }
    }

    public void ResetColl()
    {
        // Clearing CollCheck and IsSetStart lets the object score again and lets a wall play Set
        // again.
        CollCheck = false;
        IsSetStart = false;
        _Mesh.SetActive(true);
        _FXGet.SetActive(false);

        Collider PointColl = this.GetComponent<Collider>();
        PointColl.enabled = true;

        if (IsWall)
        {
            _Animator = this.GetComponent<Animator>();
            _Animator.SetTrigger("Start");
        }

    }
    void OnTriggerEnter(Collider coll)
    {
        CollName = coll.gameObject.tag;
        CollisionCheck(CollName);
    }

    void OnCollisionEnter(Collision collision)
    {
        CollName = collision.gameObject.tag;
        CollisionCheck(CollName);
    }

    void CollisionCheck(string _CollName)
    {
        if (GlobalData.PlayGameBool)
        {
            // Ground pieces bounce on any contact and never score.
            if (IsGround)
            {
                _Animator = this.GetComponent<Animator>();
                _Animator.SetTrigger("Bouncing");
            }
            if (!IsGround)
            {
                if (_CollName == "Player" || _CollName == "Explosion")
                {
                    // CollCheck blocks a second score until ResetColl. The distance is always
                    // measured to the character, even for an explosion hit; for example, 5 units
                    // gives step 4.
                    if (!CollCheck)
                    {
                        Dist = Vector3.Distance(CharPos.position, this.transform.position);

                        if (Dist <= PointLv6)
                        {
                            PointGetGo(6, _CollName);
                        }
                        if (PointLv6 < Dist && Dist <= PointLv5)
                        {
                            PointGetGo(5, _CollName);
                        }
                        if (PointLv5 < Dist && Dist <= PointLv4)
                        {
                            PointGetGo(4, _CollName);
                        }
                        if (PointLv4 < Dist && Dist <= PointLv3)
                        {
                            PointGetGo(3, _CollName);
                        }
                        if (PointLv3 < Dist && Dist <= PointLv2)
                        {
                            PointGetGo(2, _CollName);
                        }
                        if (PointLv2 < Dist)
                        {
                            PointGetGo(1, _CollName);
                        }
                        CollCheck = true;
                    }
                }
            }
        }
    }

    void PointGetGo(int _DistStep, string _CollName)
    {
        if (GlobalData.PlayGameBool)
        {
            if (IsPoint)
            {
                _Mesh.SetActive(false);
                _FXGet.SetActive(true);
                // In fever a point ring only plays a sound, and not for explosions. Score steps
                // are added only outside fever.
                if (GlobalData.isFeverOn && _CollName != "Explosion")
                {
                    Singleton<SoundMgr>.Instance.PlaySoundSFX("PointGet", 0.8f, 1.4f);
                }
                if (!GlobalData.isFeverOn)
                {
                    Singleton<ScoreCtrlAddCtrl>.Instance.StepTimeGet(_DistStep, "Point", this.transform.position);
                }
            }

            if (IsFever)
            {
                _Mesh.SetActive(false);
                _FXGet.SetActive(true);
                if (!GlobalData.isFeverOn)
                {
                    // FeverCheck clamps the 10000 points to FeverMax, so one such pickup starts
                    // fever.
                    if (GlobalData.IsUseMaxFeverItem)
                    {
                        Singleton<FeverCtrl>.Instance.FeverCheck(10000);
                    }
                    if (!GlobalData.IsUseMaxFeverItem)
                    {
                        Singleton<ScoreCtrlAddCtrl>.Instance.StepTimeGet(_DistStep, "Fever", this.transform.position);
                    }
                }
                if (GlobalData.isFeverOn)
                {
                    Singleton<ScoreCtrlAddCtrl>.Instance.StepTimeGet(_DistStep, "FeverEx", this.transform.position);
                }
            }

            if (IsMon)
            {
                // An explosion removes a monster in either mode. Outside fever, a player touch
                // does nothing more here.
                if (_CollName == "Explosion")
                {
                    _Mesh.SetActive(false);
                    _FXGet.SetActive(true);
                    Collider PointColl = this.GetComponent<Collider>();
                    PointColl.enabled = false;
                }
                if (!GlobalData.isFeverOn)
                {
                    return;
                }
                // In fever the monster is destroyed and scored. The sound plays only for a Player
                // hit, read from the CollName field that the collision handlers set.
                if (GlobalData.isFeverOn)
                {
                    if (CollName == "Player")
                    {
                        Singleton<SoundMgr>.Instance.PlaySound("Destroy");
                    }
                    _Mesh.SetActive(false);
                    _FXGet.SetActive(true);
                    Collider PointColl = this.GetComponent<Collider>();
                    PointColl.enabled = false;
                    Singleton<ScoreCtrlAddCtrl>.Instance.StepTimeGet(_DistStep, "IsMon", this.transform.position);
                }
            }
        }

        // Walls use the Animator cached by ResetColl or by Update's Set branch. Player contact
        // bounces off outside fever and smashes the wall for score in fever; an explosion always
        // smashes it.
        if (IsWall)
        {
            if (_CollName == "Player")
            {
                if (!GlobalData.isFeverOn)
                {
                    _Animator.SetTrigger("Bouncing");
                }
                if (GlobalData.isFeverOn)
                {
                    Singleton<SoundMgr>.Instance.PlaySound("Destroy");
                    _Animator.SetTrigger("Destroy");
                    Singleton<ScoreCtrlAddCtrl>.Instance.StepTimeGet(_DistStep, "IsWallEx", this.transform.position);
                }
            }
            if (_CollName == "Explosion")
            {
                _Animator.SetTrigger("Destroy");
                Singleton<ScoreCtrlAddCtrl>.Instance.StepTimeGet(_DistStep, "IsWallEx", this.transform.position);
            }
        }
    }
}
