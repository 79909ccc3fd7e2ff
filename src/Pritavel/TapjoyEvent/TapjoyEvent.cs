using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using TapjoyUnity;

#if UNITY_ANDROID || UNITY_IOS

namespace Pritavel.TapjoyEvent
{
public class TapjoyEvent : MonoBehaviour
{
    const long DEFAULT_VALUE = 0;

    static TapjoyEvent instance = null;
    public enum PlacementName
    {
        None = 0,

        BtnMoreGames = 1,
        clear005 = 2,
        clear010 = 3,
        clear015 = 4,
        clear020 = 5,
        //order가 바뀌면 안된다.
    }

    [Serializable]
    public class PlacementInfo
    {
        public PlacementName name = PlacementName.None;
        public bool isReload = false; //show하고 자동으로 재요청 할 것인지 여부
    }

    [SerializeField]
    bool autoInit = false;
    [Header("Placement")]
    [SerializeField]
    List<PlacementInfo> listPlacementInfo;

    // tapjoy
    bool _isInitTapjoy = false;
    public Dictionary<string, TJPlacement> _dicPlacement = new Dictionary<string, TJPlacement>();

    public static TapjoyEvent Instance
    {
        get;
        private set;
    }

    void Awake()
    {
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

        if (this.autoInit == true)
        {
            Init();
        }
    }

    // Initialize
    public void Init()
    {
        Debug.Log("TapjoyEvent::Init()");

        if (this._isInitTapjoy == false)
        {
            // add event handler (Connect)
            Tapjoy.OnConnectSuccess += HandleConnectSuccess;
            Tapjoy.OnConnectFailure += HandleConnectFailure;

            // add event handler (Placement)
            TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
            TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
            TJPlacement.OnContentReady += HandlePlacementContentReady;
            TJPlacement.OnContentShow += HandlePlacementContentShow;
            TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
            this._isInitTapjoy = true;
        }
    }
    // Connect
    public void HandleConnectSuccess() //여기서 앱런치 트래킹까지 한꺼번에 해준다.
    {
        Debug.Log("Tapjoy Connect Success");
        this.LoadPlacements();  //tabjoy placement operations
        this.AppLaunch();
    }

    public void HandleConnectFailure()
    {
        Debug.Log("Tapjoy Connect Fail");
    }

    public bool IsConnected(string callFunctionName)
    {
        // check connect state
        if (Tapjoy.IsConnected == false)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("TapjoyEvent::{0} - Not connected to Tapjoy", callFunctionName);
            Debug.Log(sb.ToString());

            return false;
        }

        return true;
    }

    public void AppLaunch()
    {
        Debug.Log("TrackController::AppLaunch()");

        TrackingEvent("Funnel", "AppLaunch", string.Empty);
    }

    public void TrackingEvent(string category,
                            string eventName,
                            string paramOne,
                            string paramTwo = "",
                            string valueOneName = "",
                            long valueOne = DEFAULT_VALUE,
                            string valueTwoName = "",
                            long valueTwo = DEFAULT_VALUE,
                            string valueThreeName = "",
                            long valueThree = DEFAULT_VALUE
                            )
    {
        if (this.IsConnected(eventName) == false)
        {
            return;
        }

        if (category == "Funnel")
        {
            var key = "Tapjoy" + category + eventName;
            var value = PlayerPrefs.GetString(key);
            if (string.IsNullOrEmpty(value) == true || value == "0")
            {
                PlayerPrefs.SetString(key, "Saved");
            }
            else
            {
                // 이미 했으면 return 합니다.
                return; // preventing from sending duplicated funnel event
            }
        }

        Tapjoy.TrackEvent(category, eventName, paramOne, paramTwo, valueOneName, valueOne, valueTwoName, valueTwo, valueThreeName, valueThree);
    }

    public void CohortUserLevel(int level)
    {
        Tapjoy.SetUserLevel(level);
    }

    // Placement
    public void HandlePlacementRequestSuccess(TJPlacement placement)
    {
        Debug.Log("TapjoyEvent::HandlePlacementRequestSuccess() - placement: " + placement.GetName());
    }

    public void HandlePlacementRequestFailure(TJPlacement placement, string error)
    {
        Debug.Log("TapjoyEvent::HandlePlacementRequestFailure() - error: " + error);
    }

    public void HandlePlacementContentReady(TJPlacement placement)
    {
        Debug.Log("TapjoyEvent::HandlePlacementContentReady() - placement: " + placement.GetName());
    }

    public void HandlePlacementContentShow(TJPlacement placement)
    {
        Debug.Log("TapjoyEvent::HandlePlacementContentShow() - placement: " + placement.GetName());
    }

    public void HandlePlacementContentDismiss(TJPlacement placement)
    {
        Debug.Log("TapjoyEvent::HandlePlacementContentDismiss() - placement: " + placement.GetName());

        string name = placement.GetName();

        if (this._dicPlacement.ContainsKey(name) == false)
        {
            return;
        }

        PlacementInfo info = this.GetPlacementInfo(name);

        if (info.isReload == true)
        {
            placement.RequestContent(); //새로 content요청함
        }
    }

    private void LoadPlacements()
    {
        if (IsConnected("LoadPlacements()") == false)
        {
            return;
        }

        ////////////////////////////////////////////////////////
        // create list of placements
        for (int i = 0; i < this.listPlacementInfo.Count; ++i)
        {
            string name = this.listPlacementInfo[i].name.ToString();
            Debug.Log("TapjoyEvent::LoadPlacements() - Create placement: " + name);

            this._dicPlacement.Add(name, TJPlacement.CreatePlacement(name));
        }

        ////////////////////////////////////////////////////////
        // request placement contents
        foreach (KeyValuePair<string, TJPlacement> kvp in this._dicPlacement)
        {
            kvp.Value.RequestContent();
        }
    }

    private PlacementInfo GetPlacementInfo(string name)
    {
        for (int i = 0; i < this.listPlacementInfo.Count; ++i)
        {
            if (this.listPlacementInfo[i].name.ToString() == name)
            {
                return this.listPlacementInfo[i];
            }
        }

        return null;
    }

    public bool ShowPlacement(PlacementName eName)
    {
        string name = eName.ToString();

        //check connect state
        if (IsConnected("ShowPlacement() - name: " + name) == false)
        {
            return false;
        }

        if (this._dicPlacement.ContainsKey(name) == false)
        {
            return false;
        }

        TJPlacement placement = this._dicPlacement[name];

        //check contents
        if (placement.IsContentAvailable() == true && placement.IsContentReady() == true)
        {
            placement.ShowContent();
            return true;
        }
        else
        {
            return false;
        }
    }
}
} // end of namespace Pritavel.TapjoyEvent

#endif // UNITY_ANDROID || UNITY_IOS
