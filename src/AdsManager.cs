using GoogleMobileAds.Api;
using UnityEngine;

public class AdsManager : MonoBehaviour
{

	public static AdsManager instance = null;

	public string bannerAdUnitId;

	private BannerView _bannerView;

	/// <summary>
	/// The banner is made and loaded here, hidden, because UIManager.CleanScreen may hide it
	/// before any Start has run.
	/// </summary>
	private void Awake()
	{
		if(instance == null){
			instance = this;
			DontDestroyOnLoad(gameObject);
		}else{
			Destroy(this);
			return;
		}

		_bannerView = new BannerView(bannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
		_bannerView.LoadAd(new AdRequest.Builder().Build());
		_bannerView.Hide();
	}

	//no banner once the "No More Ads!" good has been bought
	public void ShowBanner()
	{
		if(!GameData.instance.removeAdsWasPurchased){
			_bannerView.Show();
		}
	}

	public void HideBanner()
	{
		_bannerView.Hide();
	}

}
