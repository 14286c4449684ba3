/*
 * Platform ad service contract; SetThis hands it the Interstitial wrapper.
 */
namespace Game3
{
    public interface IAdmobInterstitial
    {
        void SetThis(Game3.Ads.Interstitial interstitial);
    }
}
