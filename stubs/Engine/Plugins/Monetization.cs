// Stand-in for Unity Ads (namespace UnityEngine.Monetization). Initialize makes placements ready on a later
// frame; ShowAdPlacementContent.Show answers its callback on a later frame with MonetizationStandIn.result
// (Finished unless a test or the start switches it to Skipped or Failed). No ad is shown.
namespace UnityEngine.Monetization
{
    public enum ShowResult { Failed, Skipped, Finished }

    public delegate void ShowAdFinishCallback(ShowResult finishState);

    // the switch: what every shown ad answers
    public static class MonetizationStandIn
    {
        public static ShowResult result = ShowResult.Finished;
    }

    public class PlacementContent
    {
        public string placementId { get; private set; }
        public bool ready { get { return Monetization.IsReady(placementId); } }
        internal PlacementContent(string placementId) { this.placementId = placementId; }
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        internal ShowAdPlacementContent(string placementId) : base(placementId) { }

        public void Show(ShowAdFinishCallback cb)
        {
            ShowResult r = ready ? MonetizationStandIn.result : ShowResult.Failed;
            PluginFrames.Later(() => { if (cb != null) cb(r); });
        }
    }

    public static class Monetization
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            PluginFrames.Later(() => isInitialized = true);
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized && !string.IsNullOrEmpty(placementId);
        }

        public static PlacementContent GetPlacementContent(string placementId)
        {
            return isInitialized ? new ShowAdPlacementContent(placementId) : null;
        }
    }
}
