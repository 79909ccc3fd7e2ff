using UnityEngine;

/// <summary>
/// Opens and closes the game's UI windows: the touch-to-start hint, the pause button and window,
/// the fever UI, and the revive and game-over windows after a death.
/// </summary>
public class UICtrl : Singleton<UICtrl>
{
    [Header("UI Window")]
    public GameObject TouchStartWin;
    public GameObject PauseBtn;
    public GameObject PauseWin;
    public GameObject FeverUI;
    public GameObject ReviveWin;
    public GameObject GameOverWin;

    public void GameStartTouchOff(bool _IsOn)
    {
        TouchStartWin.SetActive(_IsOn);
        if (!_IsOn && TrackController.Instance != null)
        {
            TrackController.Instance.TapToStart();
            TrackController.Instance.StageStart(PlayerPrefs.GetInt("StageLv"));
        }
    }

    public void PauseBtnSet(bool _IsOn)
    {
        PauseBtn.SetActive(_IsOn);
    }

    /// <summary>
    /// The pause button's handler: taps do not dash while paused.
    /// </summary>
    public void PauseSet(bool _IsPause)
    {
        Singleton<SoundMgr>.Instance.PlaySound("BtnA");
        GlobalData.IsPause = _IsPause;
        PauseWin.SetActive(_IsPause);
    }

    public void Fever(bool _IsFeverOn)
    {
        FeverUI.SetActive(_IsFeverOn);
    }

    /// <summary>
    /// The play UI of a starting stage, from the Go and Next buttons and after a revive.
    /// </summary>
    public void NextStageGo()
    {
        PauseBtn.SetActive(true);
        GlobalData.IsLobby = false;
    }

    public void ReviveCheck()
    {
        int _StageLv = PlayerPrefs.GetInt("StageLv");
        if (!GlobalData.FinalGameOverBool)
        {
            ReviveWin.SetActive(true);
            if (TrackController.Instance != null)
            {
                TrackController.Instance.DieAdAvailable(_StageLv);
            }
        }
        if (GlobalData.FinalGameOverBool)
        {
            GameOverWin.SetActive(true);
            Singleton<StopWatch>.Instance.EndTime();
            if (TrackController.Instance != null)
            {
                TrackController.Instance.Die(_StageLv);
            }
        }
    }

    public void ReviveClose()
    {
        ReviveWin.SetActive(false);
    }

    /// <summary>
    /// The revive button's handler: the character is put back over the revive ground and play
    /// resumes as a stage start does.
    /// </summary>
    public void ReviveGo()
    {
        if (TrackController.Instance != null)
        {
            TrackController.Instance.DieAdClick(PlayerPrefs.GetInt("StageLv"));
        }
        ReviveClose();
        Singleton<GroundCtrl>.Instance.ReviveGroundSetting();
        Singleton<CharCtrl>.Instance.ReviveCharSetting();
        Singleton<ScoreCtrl>.Instance.NextStageGo();
    }
}
