// Stand-in for the Tapjoy ad and analytics SDK: Connect succeeds, requested content becomes
// ready, and what is tracked or shown is printed as a line.
using System;
using UnityEngine;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        public static event Action OnConnectSuccess;
        public static event Action OnConnectFailure;
        public static bool IsConnected { get; private set; }

        /// <summary>What the SDK does once the app is up.</summary>
        public static void Connect()
        {
            // Connect always succeeds within the call, so OnConnectFailure is never raised here;
            // the real SDK connects over the network and reports later.
            IsConnected = true;
            OnConnectSuccess?.Invoke();
        }

        /// <summary>Drops the handlers and the connection, as a new start of the app does.</summary>
        internal static void Reset()
        {
            IsConnected = false;
            OnConnectSuccess = null;
            OnConnectFailure = null;
            TJPlacement.Reset();
        }

        public static void TrackEvent(string category, string name, string parameter1, string parameter2,
            string value1name, long value1, string value2name, long value2, string value3name, long value3) =>
            Engine.Print($"[tapjoy] event {category}/{name} {parameter1} {parameter2}{Value(value1name, value1)}{Value(value2name, value2)}{Value(value3name, value3)}".TrimEnd());

        static string Value(string name, long value) => string.IsNullOrEmpty(name) ? "" : $" {name}={value}";

        public static void SetUserLevel(int userLevel) => Engine.Print("[tapjoy] user level " + userLevel);
    }

    public class TJPlacement
    {
        public static event Action<TJPlacement> OnRequestSuccess;
        public static event Action<TJPlacement, string> OnRequestFailure;
        public static event Action<TJPlacement> OnContentReady;
        public static event Action<TJPlacement> OnContentShow;
        public static event Action<TJPlacement> OnContentDismiss;

        readonly string name;
        bool ready;

        TJPlacement(string name) { this.name = name; }

        internal static void Reset()
        {
            OnRequestSuccess = null;
            OnRequestFailure = null;
            OnContentReady = null;
            OnContentShow = null;
            OnContentDismiss = null;
        }

        public static TJPlacement CreatePlacement(string placementName) => new TJPlacement(placementName);
        public string GetName() => name;
        public bool IsContentAvailable() => ready;
        public bool IsContentReady() => ready;

        public void RequestContent()
        {
            if (!Tapjoy.IsConnected)
            {
                OnRequestFailure?.Invoke(this, "not connected");
                return;
            }
            // Request success and content ready both fire inside this call rather than later, as
            // they would after the SDK's network request.
            OnRequestSuccess?.Invoke(this);
            ready = true;
            OnContentReady?.Invoke(this);
        }

        /// <summary>Shows the content, which the user then closes.</summary>
        public void ShowContent()
        {
            ready = false;
            Engine.Print("[tapjoy] placement shown " + name);
            OnContentShow?.Invoke(this);
            // Dismiss fires straight after show within the same call, so dismiss handlers run
            // before ShowContent returns.
            OnContentDismiss?.Invoke(this);
        }
    }
}
