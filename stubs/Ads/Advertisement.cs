// Stands in for Unity Ads (UnityEngine.Advertisements) as AdsModel calls it. An ad service: a plain stand-in. It
// is ready once initialised, and a shown ad ends Finished (resultCallback) at the next UnityHost.FrameTick.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private static Action m_pending;

        public static bool debugMode { get; set; }
        public static bool isInitialized { get; private set; }
        public static bool isSupported { get { return true; } }
        public static bool isShowing { get { return m_pending != null; } }

        // a new start (AdsModel.Init) drops an ad still showing from a world that is gone
        public static void Initialize(string gameId, bool testMode = false)
        {
            UnityHost.FrameTick -= m_pending;
            m_pending = null;
            isInitialized = true;
        }

        public static bool IsReady(string placementId = null)
        {
            return isInitialized && !isShowing;
        }

        public static void Show(ShowOptions options)
        {
            Show(null, options);
        }

        public static void Show(string placementId = null, ShowOptions options = null)
        {
            UnityHost.FrameTick -= m_pending;
            m_pending = () =>
            {
                UnityHost.FrameTick -= m_pending;
                m_pending = null;
                try
                {
                    // Always Finished here, even without Initialize; Unity Ads may also report
                    // Skipped or Failed.
                    if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            };
            UnityHost.FrameTick += m_pending;
        }
    }
}
