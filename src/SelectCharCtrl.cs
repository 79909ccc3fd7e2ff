using UnityEngine;

/// <summary>
/// Whether a character is unlocked: each has a best score, stage level, total score and play-day
/// count to reach. No payment is involved.
/// </summary>
public class SelectCharCtrl : Singleton<SelectCharCtrl>
{
    [Header("캐릭터별 해금 조건")]
    public int[] NeedBestScore;
    public int[] NeedStageLv;
    public int[] NeedTotalScore;
    public int[] NeedPlayDays;

    public GameObject CharLocked;
    public GameObject CharOpen;

    public bool PuchaseCheck(int _CharNum)
    {
        bool _IsOpen = PlayerPrefs.GetInt("BestScore") >= NeedBestScore[_CharNum]
            && PlayerPrefs.GetInt("StageLv") >= NeedStageLv[_CharNum]
            && PlayerPrefs.GetInt("TotalScore") >= NeedTotalScore[_CharNum]
            && PlayerPrefs.GetInt("PlayDayTime") >= NeedPlayDays[_CharNum];
        CharOpen.SetActive(_IsOpen);
        CharLocked.SetActive(!_IsOpen);
        return _IsOpen;
    }
}
