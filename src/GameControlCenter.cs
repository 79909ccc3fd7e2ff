using UnityEngine;

/// <summary>
/// Sets the length of the stage for the saved StageLv: the dashes it takes to clear.
/// </summary>
public class GameControlCenter : Singleton<GameControlCenter>
{
    [Header("스테이지 길이 (대시 수)")]
    public int StageLvCountMin;
    public int StageLvCountAdd;

    public void CurStageLvCountCheck()
    {
        int _StageLv = PlayerPrefs.GetInt("StageLv");
        GlobalData.CurStageLvCount = StageLvCountMin + _StageLv * StageLvCountAdd;
        // ScoreCtrl.BarCheck divides by this count.
        if (GlobalData.CurStageLvCount < 1)
        {
            GlobalData.CurStageLvCount = 1;
        }
    }
}
