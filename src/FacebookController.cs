using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Sends TrackController's events to Facebook as app events.
/// </summary>
public static class FacebookController
{
    public static void Init()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(FB.ActivateApp);
        }
    }

    /// <summary>
    /// One app event named eventName; the category, the non-empty parameters and the named values
    /// go with it.
    /// </summary>
    public static void TrackingEvents(string category, string eventName, string paramOne, string paramTwo, string valueOneName, long valueOne, string valueTwoName, long valueTwo, string valueThreeName, long valueThree)
    {
        Dictionary<string, object> _Params = new Dictionary<string, object>();
        _Params["category"] = category;
        AddParam(_Params, "paramOne", paramOne);
        AddParam(_Params, "paramTwo", paramTwo);
        AddParam(_Params, valueOneName, valueOne);
        AddParam(_Params, valueTwoName, valueTwo);
        AddParam(_Params, valueThreeName, valueThree);
        FB.LogAppEvent(eventName, null, _Params);
    }

    static void AddParam(Dictionary<string, object> _Params, string _Name, object _Value)
    {
        if (!string.IsNullOrEmpty(_Name) && !string.IsNullOrEmpty(_Value.ToString()))
        {
            _Params[_Name] = _Value;
        }
    }
}
