/*
 * A MonoBehaviour holding a public static instance field, a public flag that starts false, and
 * public parameterless methods such as showRewards, hideBanner and showInters, whose bodies are
 * all empty.
 */
using UnityEngine;

public class callAds : MonoBehaviour {
    public static callAds instance;

    public bool requestBannerDiAwal = false;

    public void showRewards()
    {
    }

    void Start() {

    }
    public void DelBanner()
    {

    }
    public void hideBanner() {
    }

    public void requestBanner()
  {
    }
    public void ShowBanner()
  {
    }
    public void reqInters()
  {
    }
    public void showInters()
  {}

        public void ShowUnityAds()
     {        
    }
    public void ShowUnityNormalAds() {
    }
    public void RewardedByVideo() {
    }
}
