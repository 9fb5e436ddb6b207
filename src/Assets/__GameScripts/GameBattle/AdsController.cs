/*
 * Sets up AdMob at Start through the shared AndroidAdMobController: banner ID, interstitial ID and
 * an interstitial load, then a bottom-centered banner held in a static field.
 */
using UnityEngine;

public class AdsController : MonoBehaviour {

	private const string MY_BANNERS_AD_UNIT_ID = "YOUR_BANNER_AD_UNIT_ID";
	private const string MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		
	public static GoogleMobileAdBanner banner;

	// Use this for initialization
	void Start () {
		SA_Singleton<AndroidAdMobController>.instance.Init (MY_BANNERS_AD_UNIT_ID);
		
		SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID (MY_INTERSTISIALS_AD_UNIT_ID);
		SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd ();
		CreateBanner();
	}
	public static void CreateBanner(){
		banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner (TextAnchor.LowerCenter, GADBannerSize.BANNER);
		// Hides the banner as soon as it loads, so it stays out of view until ShowBanner is
		// called.
		banner.OnLoadedAction = LoadCompelete;
	}
	public static void LoadCompelete(GoogleMobileAdBanner banner){
		banner.Hide();
	}
	public static void DestroyBanner(){
			banner.Hide();
	}
	public static void ShowBanner(){
		banner.Show();
	}
	// Update is called once per frame
	void Update () {
		
	}
}
