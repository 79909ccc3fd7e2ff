using Pritavel.SocialUtility;
using UnityEngine;

/// <summary>
/// Reports the achievements of the stage levels reached and the best score to the leaderboard.
/// </summary>
public class GPGSCtrl : Singleton<GPGSCtrl>
{
    public string LeaderboardID;
    [Header("업적 ID와 달성 StageLv")]
    public string[] AchievementIDs;
    public int[] AchievementStageLvs;

    public void AchievmentCheck()
    {
        int _StageLv = PlayerPrefs.GetInt("StageLv");
        for (int i = 0; i < AchievementIDs.Length; i++)
        {
            if (_StageLv >= AchievementStageLvs[i])
            {
                MultiPlatformSocial.Instance.ReportAchievementProgress(AchievementIDs[i], 100f);
            }
        }
    }

    public void SetLeaderboardScore()
    {
        MultiPlatformSocial.Instance.ReportLeaderboardScore(LeaderboardID, PlayerPrefs.GetInt("BestScore"));
    }
}
