/*
 * Wraps the platform interstitial ad service from DependencyService, handing it this instance when
 * one is registered.
 */
using Xamarin.Forms;

namespace Game3.Ads
{
    public class Interstitial
    {
        private readonly IAdmobInterstitial ad;

        public Interstitial()
        {
            ad = DependencyService.Get<IAdmobInterstitial>();
            ad?.SetThis(this);

        }

    }

}
