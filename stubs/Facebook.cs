// Stand-in for the Facebook SDK's app events: it initializes and prints each event it gets.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Action onInitComplete = null)
        {
            IsInitialized = true;
            Engine.Print("[facebook] init");
            onInitComplete?.Invoke();
        }

        internal static void Reset() => IsInitialized = false;

        public static void ActivateApp() => Engine.Print("[facebook] app activated");

        /// <summary>
        /// valueToSum is ignored; only the event name and the parameters are printed.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) =>
            Engine.Print($"[facebook] event {logEvent} {string.Join(" ", (parameters ?? new Dictionary<string, object>()).Select(p => p.Key + "=" + p.Value))}".TrimEnd());
    }
}
