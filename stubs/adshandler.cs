// Stand-in for the ad network's handler on the object tagged "admob" (ads are not rebuilt): it
// holds at most one loaded ad, prints when one is shown, and lives across scene loads.
using UnityEngine;

public class adshandler : MonoBehaviour
{
    static adshandler instance;
    bool loaded;

    void Awake()
    {
        if (instance)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void CacheInterstitialNew() => loaded = true;
    public void ShowAdsMainMenu() => Show("interstitial");
    public void ShowVideoAdsAchievement() => Show("video");
    public bool HasVideoAdsAchievement() => loaded;
    public void SendAnalytics(int level) => Debug.Log("Analytics: level " + level);

    void Show(string kind)
    {
        if (!loaded)
            return;
        Debug.Log("Ad shown: " + kind);
        loaded = false;
    }
}
