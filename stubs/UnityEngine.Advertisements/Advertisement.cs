// Stand-in for the ad service (Unity Ads): no ads are fetched; Show prints "Ad plays" and reports Finished on a later frame.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public bool pause { get; set; }
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        public static bool isSupported { get { return true; } }
        public static bool allowPrecache { get; set; }

        public static void Initialize(string appId, bool testMode = false) { initialized = true; }

        /// <summary>An ad is ready once the service is initialised.</summary>
        public static bool isReady(string zoneId = null) { return initialized; }

        /// <summary>Never calls back inside Show: a hidden object does it in its first Update.</summary>
        public static void Show(string zoneId = null, ShowOptions options = null)
        {
            Simulation.Print("Ad plays");
            if (options == null || options.resultCallback == null) return;
            var go = new GameObject("(ad service)");
            Object.DontDestroyOnLoad(go);
            go.AddComponent<AdFinisher>().callback = options.resultCallback;
        }

        // Updated from the frame after it was added on (Start comes first), then gone.
        class AdFinisher : MonoBehaviour
        {
            internal Action<ShowResult> callback;

            void Update()
            {
                Action<ShowResult> call = callback;
                callback = null;
                Destroy(gameObject);
                if (call != null) call(ShowResult.Finished);
            }
        }
    }
}
