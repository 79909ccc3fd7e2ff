/*
 * Tracks a fever gauge that fills from pickups and drains over time, and switches the scene
 * between normal and fever mode. Other components add points through FeverCheck. Once FeverCount
 * reaches FeverMax, FeverOn changes the collider radius, mesh and gauge scale, trails, colours,
 * sky, UI and music, and sets GlobalData.isFeverOn. Update then drains the count at the fever
 * rate, shows Explosion near the end and calls FeverOff at zero. FeverOff restores normal mode and
 * clears the fever-item and score-step state. The isFeverOff flag ties the two together: FeverOn
 * acts only after FeverOff has set it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FeverCtrl : Singleton<FeverCtrl>
{
    public bool IsUseBGM;

    public Transform CharPos;
    private string CollName;
    float FeverGetStartTime;

    public Material DamageLine;

    public GameObject FXFeverON;

    public GameObject Trail_Normal;
    public GameObject Trail_Fever;

    public GameObject PlayerMesh;
    public GameObject Explosion;

    float FeverCount;

    public GameObject FeverGageBarObje;
    public Image FeverGageBar;
    public float FeverGageBarMax;

    float TimeScaleChangeStartTime;
    public int FeverMax;
    [Header("피버 상태일 때 줄어드는 정도")]
    public float FeverTime;
    [Header("피버 상태 전에 줄어드는 정도")]
    public float FeverReduceTime;

    [Header("피버에 따른 스케일")]
    public float FeverOn_Coll_Scale;
    public float FeverOff_Coll_Scale;

    public float FeverOnScale;
    public float FeverOffScale;

    [Header("피버에 따른 게이지 스케일")]
    public float FeverGageBarObjeScaleOff;
    public float FeverGageBarObjeScaleOn;

    SphereCollider _PlayerColl;
    AudioSource AmbientSound;

    public Color FeverOnGageColor;
    public Color FeverOffGageColor;
    public Color DamageLineFeverOnColor;
    public Color DamageLineFeverOffColor;

    float FeverBarValue;

    /// <summary>
    /// Gate for FeverOn. FeverOff and the late-fever explosion step in Update set it; FeverOn
    /// clears it.
    /// </summary>
    bool isFeverOff;

    public Text Fevercounttxt;

    void Awake()
    {
        if (CharPos == null)
        {
            CharPos = GameObject.Find("Character").GetComponent<Transform>();
        }
        _PlayerColl = CharPos.GetComponent<SphereCollider>();
        if (IsUseBGM)
        {
            AmbientSound = CharPos.GetComponent<AudioSource>();
            BGMSet(0.3f);
        }
    }

    void Start()
    {
        // FeverReset runs FeverOff first, which sets isFeverOff. Without it, the first full gauge
        // could not start fever.
        FeverReset();
        FeverProgressBarCheck();

    }

    public void FeverReset()
    {
        StartCoroutine(FeverExplosionSet(0, false));
        FeverOff();
        FeverCheck(0);
    }

    void Update()
    {
        this.transform.position = CharPos.position;

        if (!GlobalData.isFeverOn)
        {
            // Outside fever the gauge leaks at FeverReduceTime points per second and is floored at
            // zero just below.
            FeverCount -= Time.deltaTime * FeverReduceTime;
        }
        if (FeverCount <= 0)
        {
            FeverCount = 0;
        }

        // In fever the drain uses FeverTime instead. The count is not floored on this path;
        // FeverOff sets it back to 0.
        if (GlobalData.isFeverOn)
        {
            FeverCount -= Time.deltaTime * FeverTime;

            // One-shot warning near the end of fever. With FeverMax 100 it fires once the count is
            // 10 or less but still above 1. Setting isFeverOff stops it from repeating each frame.
            if (FeverCount > 1f && FeverCount <= FeverMax * 0.1f && !isFeverOff)
            {
                Singleton<SoundMgr>.Instance.PlaySound("Destroy");
                StartCoroutine(FeverExplosionSet(0, true));
                isFeverOff = true;
            }

            if (FeverCount <= 0f)
            {
                Singleton<SoundMgr>.Instance.PlaySound("FeverOn");
                FeverOff();
                StartCoroutine(FeverExplosionSet(2, false));
            }
        }

        if (GlobalData.IsUseFeverGage)
        {
            FeverProgressBarCheck();
        }

    }

    /// <summary>
    /// Adds points only outside fever. Reaching FeverMax clamps the count, so an oversized amount
    /// such as 10000 just fills the gauge, and then FeverOn is tried.
    /// </summary>
    public void FeverCheck(int _AddFever)
    {
        if (!GlobalData.isFeverOn)
        {
            FeverCount += _AddFever;
            if (FeverCount >= FeverMax)
            {
                FeverCount = FeverMax;
                FeverOn();
            }
        }
    }

    IEnumerator FeverExplosionSet(float _Time, bool _isActive)
    {
        yield return new WaitForSeconds(_Time);
        Explosion.SetActive(_isActive);
    }

    void FeverProgressBarCheck()
    {
        if (GlobalData.IsUseFeverGage)
        {
            // The ratio is clamped to 0..1 and then scaled by FeverGageBarMax. For example, count
            // 37 with FeverMax 100 and FeverGageBarMax 0.8 gives a fill of 0.296.
            FeverBarValue = FeverCount / FeverMax;
            if (FeverBarValue >= 1)
            {
                FeverBarValue = 1;
            }
            if (FeverBarValue <= 0)
            {
                FeverBarValue = 0;
            }

            if (GlobalData.isFeverOn)
            {
                FeverGageBar.color = FeverOnGageColor;
            }
            if (!GlobalData.isFeverOn)
            {
                FeverGageBar.color = FeverOffGageColor;
            }

            FeverGageBar.fillAmount = FeverBarValue * FeverGageBarMax;
            // The rounded count over FeverMax, e.g. "37/100".
            Fevercounttxt.text = ((int)Mathf.Round(FeverCount)).ToString() + "/" + FeverMax.ToString();
        }

        if (!GlobalData.IsUseFeverGage)
        {
            FeverGageBar.color = new Color(1, 1, 1, 0);
        }
    }

    public void FeverOn()
    {
        // Needs both fever off and isFeverOff set, so calls made during fever, or before any
        // FeverOff, do nothing.
        if (!GlobalData.isFeverOn && isFeverOff)
        {
            Singleton<SoundMgr>.Instance.PlaySound("FeverOn");
            BGMSet(0);

            // The flag is written before the EnvSetCtrl, UICtrl and CharCtrl calls, so any of them
            // that reads GlobalData.isFeverOn sees fever as on.
            GlobalData.isFeverOn = true;

            Singleton<EnvSetCtrl>.Instance.SkYSet(true);
            Singleton<UICtrl>.Instance.Fever(true);
            Singleton<CharCtrl>.Instance.CharFeverSet();
            DamageLine.color = DamageLineFeverOnColor;

            _PlayerColl.radius = FeverOn_Coll_Scale;
            PlayerMesh.transform.localScale = new Vector3(FeverOnScale, FeverOnScale, FeverOnScale);

            FeverGageBarObje.transform.localScale = new Vector3(FeverGageBarObjeScaleOn, FeverGageBarObjeScaleOn, FeverGageBarObjeScaleOn);

            Trail_Normal.SetActive(false);
            Trail_Fever.SetActive(true);
            Explosion.SetActive(false);

            FXFeverON.SetActive(true);
            isFeverOff = false;
        }
    }

    /// <summary>
    /// Unlike FeverOn it has no guard, so it reapplies normal mode even when fever is already off,
    /// as Start does through FeverReset.
    /// </summary>
    public void FeverOff()
    {
            BGMSet(0.3f);
            GlobalData.isFeverOn = false;

            Singleton<EnvSetCtrl>.Instance.SkYSet(false);
            Singleton<UICtrl>.Instance.Fever(false);
            Singleton<CharCtrl>.Instance.CharFeverSet();
            DamageLine.color = DamageLineFeverOffColor;

            _PlayerColl.radius = FeverOff_Coll_Scale;
            PlayerMesh.transform.localScale = new Vector3(FeverOffScale, FeverOffScale, FeverOffScale);

            FeverGageBarObje.transform.localScale = new Vector3(FeverGageBarObjeScaleOff, FeverGageBarObjeScaleOff, FeverGageBarObjeScaleOff);

            Trail_Fever.SetActive(false);
            Trail_Normal.SetActive(true);

            FeverCount = 0;

            // Clearing these lets ItemCtrl place a fever item again and restarts its count of
            // slots since the last one.
            GlobalData.IsFeverItemSet = false;
            GlobalData.MoveWithFever = 0;

            // Ends the pickup chain, so the first pickup after fever starts again at step 1.
            Singleton<ScoreCtrlAddCtrl>.Instance.StepTimeReset();
            Singleton<ScoreCtrlAddCtrl>.Instance.FXStepReset();

            FXFeverON.SetActive(false);
            StartCoroutine(FeverExplosionSet(2, false));
            isFeverOff = true;
    }

    public void TrailSetting(bool _NormalTrail, bool _FeverTrail)
    {
        Trail_Normal.SetActive(_NormalTrail);
        Trail_Fever.SetActive(_FeverTrail);
    }

    /// <summary>
    /// Any volume of 0.1 or less stops the ambient sound instead of setting it; a higher volume
    /// plays it again if it was stopped.
    /// </summary>
    public void BGMSet(float _Volume)
    {
        // AmbientSound is fetched in Awake only when IsUseBGM is set, so the same flag guards
        // every use here.
        if (IsUseBGM)
        {
            if (_Volume <= 0.1f)
            {
                AmbientSound.Stop();
            }
            if (_Volume > 0.1f)
            {
                AmbientSound.volume = _Volume;
                if (!AmbientSound.isPlaying)
                {
                    AmbientSound.Play();
                }
            }
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        CollName = coll.gameObject.tag;
        FeverCollCheck(CollName);
    }

    void OnCollisionEnter(Collision collision)
    {        
        CollName = collision.gameObject.tag;
        FeverCollCheck(CollName);
    }

    public void FeverCollCheck(string _CollName)
    {
        // Only a jump onto a MONSTER outside fever, with IsUseMinnaNoStress on, counts. It reports
        // an "IsWall" hit at distance step 1, and ScoreCtrlAddCtrl turns that into fever points
        // from its current step count.
        if (GlobalData.PlayGameBool)
        {
            if (GlobalData.isJump)
            {
                if (CollName == "MONSTER")
                {
                    if (!GlobalData.isFeverOn)
                    {
                        if (GlobalData.IsUseMinnaNoStress)
                        {
                            Singleton<ScoreCtrlAddCtrl>.Instance.StepTimeGet(1, "IsWall", this.transform.position);
                        }
                    }
                }
            }
        }
    }
}
