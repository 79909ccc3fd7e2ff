/*
 * Forwards funnel and gameplay events to Tapjoy and Facebook tracking, each gated by its own
 * Inspector flag. Level helpers convert the zero-based level into a one-based stage number and
 * build event names from it. Clearing stage 5, 10, 15 or 20 also shows the matching Tapjoy
 * placement. The instance is found lazily in the scene and kept across scene loads.
 */
using Pritavel.TapjoyEvent;
using System.Text;
using UnityEngine;

public class TrackController : MonoBehaviour
{
    public enum CATEGORY
    {
        Funnel,
        Gameplay
    }

    [Header("페이스북 트래킹과 탭조이 트래킹을 한번에 관리하는 스크립트.")]
    public bool UseFacebookTracking; //default가 false 다
    public bool UseTapjoyTracking;

    static TrackController instance = null;

    /// <summary>
    /// Returns null if no TrackController exists in the loaded scenes. The first successful lookup
    /// marks the found one to survive scene loads.
    /// </summary>
    public static TrackController Instance
    {
        get
        {
            if (instance == null)
            {
                // If there is no instance already
                instance = FindObjectOfType<TrackController>();

                if (instance != null)
                {
                    // don't destroy when loading a new scene.
                    DontDestroyOnLoad(instance);
                }
            }

            return instance;
        }
    }

    void Start()
    {
        Init();
    }

    /// <summary>
    /// When Tapjoy tracking is on, TapjoyEvent.Instance must already exist, because it is used here
    /// without a null check.
    /// </summary>
    public void Init()
    {
        if (UseTapjoyTracking)
        {
            TapjoyEvent.Instance.Init(); //실질적인 함수의 내용은 여기에
        }

        if (UseFacebookTracking)
        {
            FacebookController.Init(); //실질적인 함수의 내용은 여기에2
        }
    }

      /// <summary>
      /// The category is sent by its enum name, so Funnel becomes "Funnel". TapjoyEvent then sends
      /// each such event only once while its PlayerPrefs flag stays saved.
      /// </summary>
      public void TrackEvent(CATEGORY ca, string eventName, string paramOne = "", string paramTwo = "", string valueOneName = "", long valueOne = 0, string valueTwoName = "", long valueTwo = 0, string valueThreeName = "", long valueThree = 0)
    {
        if (UseTapjoyTracking) //탭조이 이벤트 함수인 TrackEvent를 위한 정의
        {
            TapjoyEvent.Instance.TrackingEvent(ca.ToString(), eventName, paramOne, paramTwo, valueOneName, valueOne, valueTwoName, valueTwo, valueThreeName, valueThree); //실질적인 함수의 내용은 여기에3
        }

        if (UseFacebookTracking)
        {
            FacebookController.TrackingEvents(ca.ToString(), eventName, paramOne, paramTwo, valueOneName, valueOne, valueTwoName, valueTwo, valueThreeName, valueThree);
        }
    }

    public void TapToStart() //메인의 tap to start시
    {
        Debug.Log("TrackController::TapToStart()");

        TrackEvent(CATEGORY.Funnel, "TapToStart");
    }

    /// <summary>
    /// For level 0, stage is 1. This sends funnel "Stage1Start" and gameplay "StageAnyStart" with
    /// "1", then sets the Tapjoy user level to 1.
    /// </summary>
    public void StageStart(int level) //게임씬에서 스테이지가 시작될때마다
    {
        Debug.Log("TrackController::StageStart() - level: " + level);

        int stage = level + 1;
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("Stage{0}Start", stage);
        TrackEvent(CATEGORY.Funnel, sb.ToString());
        TrackEvent(CATEGORY.Gameplay, "StageAnyStart", stage.ToString());

        if (UseTapjoyTracking)
        {
            TapjoyEvent.Instance.CohortUserLevel(stage);
        }
    }

    public void StageClear(int level) //게임씬에서 스테이지 클리어의 여부에 따른
    {
        Debug.Log("TrackController::StageClear() - level: " + level);

        int stage = level + 1;
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("Stage{0}Clear", stage);
        TrackEvent(CATEGORY.Funnel, sb.ToString());
        TrackEvent(CATEGORY.Gameplay, "StageAnyClear", stage.ToString());

        //여하튼, 탭조이 이벤트로 PlacementName에서 설정한 이름 옆에 숫자 조건이 만족할때 키면 되는것
        if (UseTapjoyTracking) //탭조이트래킹이 켜져있다면
        {
            // Because stage is one-based, clear005 shows when level 4 is cleared, and other stages
            // show nothing. ShowPlacement shows nothing if Tapjoy is disconnected or the content
            // is not ready.
            switch (stage) //바로 밑 show 를 보지말고 플레이스먼트 네임 보면 됨
            {
                case 5:
                    TapjoyEvent.Instance.ShowPlacement(TapjoyEvent.PlacementName.clear005);
                    break;
                case 10:
                    TapjoyEvent.Instance.ShowPlacement(TapjoyEvent.PlacementName.clear010);
                    break;
                case 15:
                    TapjoyEvent.Instance.ShowPlacement(TapjoyEvent.PlacementName.clear015);
                    break;
                case 20:
                    TapjoyEvent.Instance.ShowPlacement(TapjoyEvent.PlacementName.clear020);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Die, DieAdAvailable and DieAdClick report gameplay events with the stage as the first
    /// parameter. They repeat on every call, since only funnel events are deduplicated.
    /// </summary>
    public void Die(int level)
    {
        Debug.Log("TrackController::Die() - level: " + level);

        int stage = level + 1;
        TrackEvent(CATEGORY.Gameplay, "Die", stage.ToString());
    }

    public void DieAdAvailable(int level)
    {
        Debug.Log("TrackController::DieAdAvailable() - level: " + level);

        int stage = level + 1;
        TrackEvent(CATEGORY.Gameplay, "DieAdAvailable", stage.ToString());
    }

    public void DieAdClick(int level)
    {
        Debug.Log("TrackController::DieAdClick() - level: " + level);

        int stage = level + 1;
        TrackEvent(CATEGORY.Gameplay, "DieAdClick", stage.ToString());
    }
}
