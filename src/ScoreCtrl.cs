/*
 * Tracks the current run's score and stage progress, and keeps best score, stage level and
 * lifetime total score in PlayerPrefs. When IsDistProgressive is set, Update measures how far the
 * character has moved along the active axis since StartPos. For every _MoveDist units it calls
 * BarCheck(1) and ScoreCheck with a bonus that grows with the level. BarCheck turns ProgressScore
 * into a percentage of GlobalData.CurStageLvCount, and reaching 100 runs the stage-clear sequence:
 * it stops play, saves the total, raises the saved level and starts delayed coroutines for the
 * zoom, the clear window and the clear bonus. NextStageGo then undoes the clear state and restarts
 * play after a delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class ScoreCtrl : Singleton<ScoreCtrl>
{
    private bool ChangeColorBool;

    [Header("거리로 Progressive Bar 처리")]
    public bool IsDistProgressive = false;
    /// <summary>
    /// StartPos is the rounded axis coordinate where the current distance segment starts, so Dist
    /// is measured per segment rather than from the stage start. AddScore is the part of CurScore
    /// that TotalScoreCheck has already added to the saved total.
    /// </summary>
    private int StartPos, CurScore, AddScore, TotalScore, BestScore;

    /// <summary>
    /// Counts completed progress units in the current stage and is reset to 0 when the stage is
    /// cleared.
    /// </summary>
    public int ProgressScore;

    public Transform CharPos;
    public GameObject FX_ClearLv_Char;
    public GameObject FX_NewRecord, ClearWin;
    public GameObject PlayWinAnim;
    private Animator _PlayWinAnim;

    public GameObject AnimScore;
    private Animator _AnimScore;

    private int Dist, _MoveDist, StageLv;
    private Image _StageProgressBarFill;
    private float BarValue;

    [Header("BonusScore Double")]
    public int BonusMinmum;
    public float BonusDouble;

    [Header("UI&Text")]
    public Slider StageProgressBar;
    public GameObject StageProgressBarFill;
    public Text ScoreTxt, BestScoreTxt, LvUpTxt, StageLvTxt, GoTxt, StageProgressPerTxt, ClearBonusTxt, ReadyTxt;


    //언어관련
    private int SelectedLanguageNum;

    [Header("Test Text")]
    public Text Test_BestScore;
    public Text Test_StageLv, Test_TotalScore, Test_PlayDayTime, Test_Count;
    
    [Header("레벨별 이동 보너스 점수")]
    public int StageScoreAddMin;
    public int StageProgressBonus;

    void Awake()
    {
        _AnimScore = AnimScore.GetComponent<Animator>();

        //안전장치
        if (CharPos == null)
        {
            // GameObject.Find only returns active objects, so these fallbacks need the named
            // objects to be active at Awake; Start deactivates the effects afterwards.
            CharPos = GameObject.Find("Character").GetComponent<Transform>();
        }
        if (FX_NewRecord == null)
        {
            FX_NewRecord = GameObject.Find("FX_NewRecord");
        }
        if (FX_ClearLv_Char == null)
        {
            FX_ClearLv_Char = GameObject.Find("FX_ClearLv_Char");
        }
    }
    void Start()
    {
        //언어 구분
        SelectedLanguageNum = PlayerPrefs.GetInt("LanguageNum");

        // The new-record effect shows its label through the TextMesh on its first child. The
        // language index defaults to 0 when the LanguageNum key was never saved.
        GameObject _NewRecord = FX_NewRecord.transform.GetChild(0).gameObject;
        TextMesh _NewRecordTxt = _NewRecord.GetComponent<TextMesh>();
        _NewRecordTxt.text = LocalizeData.NewRecordLocal[SelectedLanguageNum];
        GoTxt.text = LocalizeData.GoLocal[SelectedLanguageNum];
        ReadyTxt.text = LocalizeData.ReadyLocal[SelectedLanguageNum];

        _PlayWinAnim = PlayWinAnim.GetComponent<Animator>();
        _PlayWinAnim.SetTrigger("Ready");

        _MoveDist = GlobalData.MoveDist;
        // If both move flags are true, the z branch runs last and wins; if neither is true,
        // StartPos stays 0.
        if(GlobalData.IsHMove)
        {
            StartPos = (int)Mathf.Round(CharPos.position.x);
        }
        if(GlobalData.IsVMove)
        {
            StartPos = (int)Mathf.Round(CharPos.position.z); 
        }
        FX_NewRecord.SetActive(false);
        FX_ClearLv_Char.SetActive(false);
        Singleton<EnvSetCtrl>.Instance.ClearLvCam(false);
        Singleton<GameControlCenter>.Instance.CurStageLvCountCheck();

        //시작 세팅부
        GlobalData.GimmickMoveCount = 0;
        GlobalData.IsOnStart = true;
        _StageProgressBarFill = StageProgressBarFill.GetComponent<Image>();
        // With _Isbool false, ClearWinSetting only hides ClearWin and skips the clear-only side
        // effects.
        StartCoroutine(ClearWinSetting(0f, false));
        CurScore = 0; 
        AddScore = 0;

        // Both calls add nothing and only refresh the bar, the percentage, the score and the level
        // labels from saved values; FxStepPoint spawns nothing for 0.
        BarCheck(0);
        ScoreCheck(0, CharPos.position);
    }
    void Update()
    {
        if (IsDistProgressive)
        {
            BarSetting();
        }
    }
    void BarSetting()
    {
        if (GlobalData.IsHMove)
        {
            // The same axis choice as in Start, so Dist is compared along the axis StartPos was
            // taken from.
            Dist = (int)Mathf.Round(CharPos.transform.position.x - StartPos);
        }
        if (GlobalData.IsVMove)
        {
            Dist = (int)Mathf.Round(CharPos.transform.position.z - StartPos);
        }
        // Only one segment is credited per frame. Example: with _MoveDist 5, StartPos 0 and the
        // character at x 5.4, Dist is 5, one unit is added and StartPos becomes 5. A larger jump
        // is therefore credited over the following frames.
        if (Dist >= _MoveDist)
        {
            BarCheck(1);
            //점수 셋팅
            int _Score = StageScoreAddMin + StageLv * StageProgressBonus;
            ScoreCheck(_Score, CharPos.position);
            StartPos += _MoveDist;
        }
    }
    public void ScoreCheck(int _AddBonusScore, Vector3 _ScorePos)
    {
        _AnimScore.SetTrigger("GetScore");
        // Re-reading on every call picks up changes made by AddBestScore or AddStageLv.
        BestScore = PlayerPrefs.GetInt("BestScore");
        StageLv = PlayerPrefs.GetInt("StageLv");

        Singleton<ScoreFxCtrl>.Instance.FxStepPoint(_AddBonusScore, _ScorePos);

        CurScore += _AddBonusScore;

        // A new record is saved and shown only from the second level on, because StageLv is
        // 0-based and the label adds 1.
        if (BestScore < CurScore && StageLv >= 1)
        {
            BestScore = CurScore;
            PlayerPrefs.SetInt("BestScore", BestScore);
            PlayerPrefs.Save();

            FX_NewRecord.SetActive(true);
        }
        ScoreTxt.text = CurScore.ToString();
        BestScoreTxt.text = LocalizeData.BestScoreLocal[SelectedLanguageNum] + ": " + BestScore.ToString();
        StageLvTxt.text = LocalizeData.LevelLocal[SelectedLanguageNum] + "  " + (StageLv + 1).ToString();
    }
    public void TotalScoreCheck()
    {
        int _TotalScore = PlayerPrefs.GetInt("TotalScore");
        // Adds the score gained since the last call of this run to the saved lifetime total;
        // AddScore holds what this run has already added.
        _TotalScore = _TotalScore + CurScore - AddScore;
        AddScore = CurScore;
        PlayerPrefs.SetInt("TotalScore", _TotalScore);
        PlayerPrefs.Save();
    }
    public void BarCheck(int ProgressV)
    {
        ProgressScore += ProgressV;
        StageLv = PlayerPrefs.GetInt("StageLv");

        // The division is integer division, done before the result is stored as a float: 2 × 100 /
        // 3 gives 66, not 66.67. CurStageLvCount must be nonzero, or the division throws
        // DivideByZeroException.
        BarValue = ProgressScore * 100 / GlobalData.CurStageLvCount;

        // Setting BarValue to 0 makes the bar and the text below show 0 and keeps the 60 percent
        // colour step from running in the same call.
        if (BarValue >= 100)
        {
            //SE
            SoundMgr.Instance.PlaySound("ClearLv");
            BarValue = 0;
            ProgressScore = 0;

            // Clearing the flag lets the colour change fire once more in the next stage.
            ChangeColorBool = false;
            _StageProgressBarFill.color = Color.white;

            FX_ClearLv_Char.SetActive(true);

            //게임 셋팅
            GlobalData.IsCamMove = false;
            GlobalData.PlayGameBool = false;
            GlobalData.IsLobby = true;

            Singleton<UICtrl>.Instance.ReviveClose();
            Singleton<UICtrl>.Instance.PauseBtnSet(false);
            Singleton<FeverCtrl>.Instance.FeverReset();
            Singleton<EnvSetCtrl>.Instance.ClearLvCam(true);
            Singleton<GameControlCenter>.Instance.CurStageLvCountCheck();
            Singleton<ScoreCtrlAddCtrl>.Instance.FXStepReset();
            Singleton<ScoreCtrlAddCtrl>.Instance.StepTimeReset();
            
            // This runs before the clear bonus is added one second later, so the bonus stays in
            // CurScore for a later TotalScoreCheck to pick up.
            TotalScoreCheck();
            if(TrackController.Instance != null)
            {
                // StageLv is still the level just cleared here, so the next track is built for
                // StageLv + 1.
                TrackController.Instance.StageClear(StageLv);
                //다시 시작하지 않아도 트랙은 원래대로 만들자
                TrackController.Instance.StageStart(StageLv + 1);
            }
            Singleton<GPGSCtrl>.Instance.AchievmentCheck();
            Singleton<GPGSCtrl>.Instance.SetLeaderboardScore();
            LvUpTxt.text = LocalizeData.LevelLocal[SelectedLanguageNum] + "  " + (StageLv + 1).ToString() + "  " + LocalizeData.ClearLocal[SelectedLanguageNum];
            ClearBonusTxt.text = LocalizeData.BonusLocal[SelectedLanguageNum];
            // Mathf.Round rounds halves to even. Example: BonusMinmum 100, BonusDouble 1.5 and
            // StageLv 2 give 100 + Round(4.5) = 104.
            int _ClearBonus = BonusMinmum + (int)Mathf.Round((StageLv+1) * BonusDouble);
            // Measured from this frame, the bonus arrives at 1 s, the camera zooms in at 2 s and
            // the clear window appears at 3 s.
            StartCoroutine(CamAnimGo(2f, "In"));
            StartCoroutine(ClearWinSetting(3f, true));
            StartCoroutine(ClearBonusScoreGet(1f, _ClearBonus));

            // The texts and the track above used the old level, so the new level is saved only
            // now. The field keeps the old value, and the bonus coroutine's ScoreCheck re-reads
            // the new one.
            PlayerPrefs.SetInt("StageLv", StageLv + 1);
            PlayerPrefs.Save();

            Singleton<CharCtrl>.Instance.StartCharReady();
        }

        // ChangeColorBool limits the colour and ground-text change to one time per stage, the
        // first time the bar is at or above 60.
        if (BarValue != 100 && BarValue >= 60)
        {
            if (!ChangeColorBool)
            {
                Singleton<StageColorCtrl>.Instance.ColorSet();
                Singleton<GroundTxtCtrl>.Instance.LvTextGroundSet();
                GlobalData.IsChangeColor = true;
                ChangeColorBool = true;
            }
        }
        //진행도바 FillV
        StageProgressBar.value = BarValue;
        // BarValue holds a whole number from the integer division, so the text shows no decimals.
        StageProgressPerTxt.text = BarValue.ToString() + " % " + LocalizeData.CompleteLocal[SelectedLanguageNum];

        Test_Count.text = ProgressScore.ToString() + "/" + GlobalData.CurStageLvCount.ToString();
    }
    IEnumerator CamAnimGo(float _Time, string _Anim)
    {
        yield return new WaitForSeconds(_Time);

        Singleton<MoveCamera>.Instance.ZoomAnim(_Anim);
    }
    /// <summary>
    /// An argument of 0 triggers Play and 1 triggers Ready; any other value does nothing.
    /// </summary>
    public void StageProgressBarAnimSet(int _Anim)
    {
        if(_Anim == 0)
        {
            _PlayWinAnim = PlayWinAnim.GetComponent<Animator>();
            _PlayWinAnim.SetTrigger("Play");
        }
        if (_Anim == 1)
        {
            _PlayWinAnim = PlayWinAnim.GetComponent<Animator>();
            _PlayWinAnim.SetTrigger("Ready");
        }
    }
    IEnumerator ClearBonusScoreGet(float _Time, int _BonusScore)
    {
        yield return new WaitForSeconds(_Time);

        ClearBonusTxt.text = _BonusScore.ToString() + " " + LocalizeData.ClearLocal[SelectedLanguageNum] + " " + LocalizeData.BonusLocal[SelectedLanguageNum];
        // The bonus goes through ScoreCheck, so it raises CurScore, spawns a floating number and
        // can set a new record.
        ScoreCheck(_BonusScore, CharPos.position);

        //글씨 튀기기
        Singleton<GroundTxtCtrl>.Instance.LvTextGroundAnimSet(2);
    }
    /// <summary>
    /// With _Isbool true, it shows ClearWin, plays the clear animation, stops the stopwatch,
    /// disables pause and increments GlobalData.dieCount.
    /// </summary>
    IEnumerator ClearWinSetting(float _Time, bool _Isbool)
    {
        yield return new WaitForSeconds(_Time);

        ClearWin.SetActive(_Isbool);
        if(_Isbool)
        {
            _PlayWinAnim.SetTrigger("ClearLv");
            GlobalData.IsStopWatchGo = false;
            GlobalData.IsLobby = true;
            Singleton<UICtrl>.Instance.PauseBtnSet(false);

            GlobalData.dieCount += 1;
        }
    }
    IEnumerator PlayGameBoolSet(float _Time, bool IsPlayGameBool)
    {
        yield return new WaitForSeconds(_Time);

        GlobalData.PlayGameBool = IsPlayGameBool;
        GlobalData.IsStopWatchGo = IsPlayGameBool;
    }
    public void NextStageGo()
    {
        // A zero-point ScoreCheck refreshes the level label to the level that BarCheck saved.
        ScoreCheck(0, CharPos.position);

        Singleton<EnvSetCtrl>.Instance.ClearLvCam(false);
        FX_ClearLv_Char.SetActive(false);
        StartCoroutine(ClearWinSetting(0f, false));
        _PlayWinAnim.SetTrigger("Go");
        GlobalData.FirstGameOverBool = false;
        GlobalData.FinalGameOverBool = false;
        GlobalData.IsCamMove = true;

        Singleton<GameControlCenter>.Instance.CurStageLvCountCheck();
        Singleton<UICtrl>.Instance.NextStageGo();
        // Play and the stopwatch resume after 1.2 s, the same delay as the zoom-out.
        StartCoroutine(PlayGameBoolSet(1.2f, true));
        StartCoroutine(CamAnimGo(1.2f, "Out"));
    }
    /// <summary>
    /// The Add methods below each read a PlayerPrefs value, add the argument, which may be
    /// negative, save it, and refresh the test labels. AddBestScore changes the saved best score
    /// directly, without the StageLv check that ScoreCheck applies.
    /// </summary>
    public void AddStageLv(int _AddStageLv)
    {
        StageLv = PlayerPrefs.GetInt("StageLv");
        StageLv += _AddStageLv;

        PlayerPrefs.SetInt("StageLv", StageLv);
        PlayerPrefs.Save();

        TestLog();
    }
    public void AddTotalScore(int _AddTotalScore)
    {
        TotalScore = PlayerPrefs.GetInt("TotalScore");
        TotalScore += _AddTotalScore;

        PlayerPrefs.SetInt("TotalScore", TotalScore);
        PlayerPrefs.Save();

        TestLog();
    }
    public void AddBestScore(int _AddBestScore)
    {
        int _BestScore = PlayerPrefs.GetInt("BestScore");
        _BestScore += _AddBestScore;

        PlayerPrefs.SetInt("BestScore", _BestScore);
        PlayerPrefs.Save();

        TestLog();
    }
    public void AddPlayDays(int _AddDays)
    {
        int _PlayDayTime = PlayerPrefs.GetInt("PlayDayTime");
        _PlayDayTime += _AddDays;

        PlayerPrefs.SetInt("PlayDayTime", _PlayDayTime);
        PlayerPrefs.Save();

        TestLog();
    }
    /// <summary>
    /// Shows the saved values on the test labels, then runs PuchaseCheck on the saved selected
    /// character.
    /// </summary>
    public void TestLog()
    {
        int _BestScore = PlayerPrefs.GetInt("BestScore");
        int _StageLv = PlayerPrefs.GetInt("StageLv");
        int _StageTotal = PlayerPrefs.GetInt("TotalScore");
        int _PlayDayTime = PlayerPrefs.GetInt("PlayDayTime");

        Test_BestScore.text = "BestScore: " + _BestScore.ToString();
        Test_StageLv.text = "StageLv: " + _StageLv.ToString();
        Test_TotalScore.text = "TotalScore: " + _StageTotal.ToString();
        Test_PlayDayTime.text = "PlayDayTime: " + _PlayDayTime.ToString();

        int _SelectChar = PlayerPrefs.GetInt("SelectCharacter");
        Singleton<SelectCharCtrl>.Instance.PuchaseCheck(_SelectChar);
    }
}
