// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ads are fetched; a shown ad
// reports Finished once initialized with a game id, Failed before.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        static string initializedGameId;

        public static void Initialize(string gameId) => initializedGameId = gameId;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Advertisement.Show: " + placementId);
            showOptions.resultCallback?.Invoke(string.IsNullOrEmpty(initializedGameId) ? ShowResult.Failed : ShowResult.Finished);
        }
    }
}
