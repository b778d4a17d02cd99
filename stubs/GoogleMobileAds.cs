// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), which can't be had here: no ad
// is fetched, and the banner prints when it appears and when it goes.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly AdPosition _position;
        bool _shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) => _position = position;

        public void LoadAd(AdRequest request) { }

        public void Show()
        {
            if (!_shown)
                Console.WriteLine("Banner ad shown at the " + _position);
            _shown = true;
        }

        public void Hide()
        {
            if (_shown)
                Console.WriteLine("Banner ad hidden");
            _shown = false;
        }
    }
}
