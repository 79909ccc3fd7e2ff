using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;

#if UNITY_ANDROID || UNITY_IOS

namespace Pritavel.SocialUtility
{
public class MultiPlatformSocial : MonoBehaviour
{
    static MultiPlatformSocial instance = null;

    [SerializeField]
    bool isEnableSave = false;
    [SerializeField]
    bool isAutoSignIn = true;

    public static MultiPlatformSocial Instance
    {
        get;
        private set;
    }

    public bool IsAuthenticated
    {
        get
        {
            return Social.localUser.authenticated;
        }
    }

    void Awake()
    {
        int useLogIn = PlayerPrefs.GetInt("UseLogIn");
        if(useLogIn ==0)
        {
            isAutoSignIn = true;
        }

        if(useLogIn ==1)
        {
            isAutoSignIn = false;
        }

        if (instance == null)
        {
            instance = this;
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
#if UNITY_ANDROID
        GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = null;
        if (this.isEnableSave)
        {
            config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
        }
        else
        {
            config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build();
        }

        GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
        // recommended for debugging:
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        GooglePlayGames.PlayGamesPlatform.Activate();

        if (this.isAutoSignIn)
        {
            this.SignIn();
        }
#else
        if (this.isAutoSignIn)
        {
            this.SignIn();
        }
#endif
    }

    public void SignIn(Action<bool> callback = null)
    {
        Debug.Log("MultiPlatformSocial::SignIn()");

        Social.localUser.Authenticate((bool success) =>
        {
            Debug.Log("MultiPlatformSocial::SignIn() success: " + success);

            // 현재는 locaUser의 authenticated 상태 정보를 이용할 뿐이지만
            // IsAuthenticated 플래그를 활용한다면
            // 플랫폼별로 authenticate 처리의 자체적인 상태 처리가 가능합니다.
            // (로그인 했거나 안했거나, 로그인중이거나 등...)
            if (callback != null)
            {
                callback(success);
            }
        });
    }

    public void SignOut()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
    }

    public void LoadAchievements(Action<string, IAchievement[]> callback)
    {
        if (!this.IsAuthenticated)
        {
            this.SignIn((bool success) =>
            {
                if (success == true)
                {
                    Social.LoadAchievements((IAchievement[] achievements) =>
                    {
                        callback(string.Empty, achievements);
                    });
                }
                else
                {
                    callback("Authenticate fail", null);
                }
            });
        }
        else
        {
            Social.LoadAchievements((IAchievement[] achievements) =>
            {
                callback(string.Empty, achievements);
            });
        }
    }

    public void ReportAchievementProgress(string achievementID, float progressPercent, Action<bool> callback = null)
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(achievementID, progressPercent, callback);
    }

    public void ShowAchievementUI(Action<string> callback = null)
    {
        if (!this.IsAuthenticated)
        {
            this.SignIn((bool success) =>
            {
                if (success == true)
                {
                    Social.ShowAchievementsUI();
                    if (callback != null)
                    {
                        callback(string.Empty);
                    }
                }
                else
                {
                    if (callback != null)
                    {
                        callback("Authenticate fail");
                    }
                }
            });
        }
        else
        {
            Social.ShowAchievementsUI();
            if (callback != null)
            {
                callback(string.Empty);
            }
        }
    }

    public void ReportLeaderboardScore(string leaderboardID, int score, Action<bool> callback = null)
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(score, leaderboardID, (bool success) =>
        {
            if (callback != null)
            {
                callback(success);
            }
        });
    }   

    public void ShowLeaderboardUI(Action<string> callback = null)
    {
        if (this.IsAuthenticated == false)
        {
            this.SignIn((bool success) =>
            {
                if (success == true)
                {
                    Social.ShowLeaderboardUI();
                    if (callback != null)
                    {
                        callback(string.Empty);
                    }
                }
                else
                {
                    if (callback != null)
                    {
                        callback("Authenticate fail");
                    }
                }
            });
        }
        else
        {
            Social.ShowLeaderboardUI();
            if (callback != null)
            {
                callback(string.Empty);
            }
        }
    }

    public void ShowLeaderboardUI(string leaderboardID, Action<string> callback = null)
    {
        if (this.IsAuthenticated == false)
        {
            this.SignIn((bool success) =>
            {
                if (success == true)
                {
                    this.ShowLeaderboardUIEachPlatform(leaderboardID);
                    if (callback != null)
                    {
                        callback(string.Empty);
                    }
                }
                else
                {
                    if (callback != null)
                    {
                        callback("Authenticate fail");
                    }
                }
            });
        }
        else
        {
            this.ShowLeaderboardUIEachPlatform(leaderboardID);
            if (callback != null)
            {
                callback(string.Empty);
            }
        }
    }

    private void ShowLeaderboardUIEachPlatform(string leaderboardID)
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
    }
}
} // end of namespace Pritavel.SocialUtility

#endif //UNITY_ANDROID || UNITY_IOS
