// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad network is reachable, so no ad is ever ready.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady()
        {
            return false;
        }

        public static void Show()
        {
            Debug.Log("Ad asked: Unity ad");
        }
    }
}
