/*
 * One step of an ad waterfall. It shows interstitial, rewarded or banner ads for a tag, and
 * reports failure and rewarded completion through the declared delegates.
 */
namespace Common.Waterfall
{

	public delegate void OnShowAdFailed();
	public delegate void OnShowRewardedAdCompleted(bool watchedAdTillTheEnd);

	public interface IAdWaterfallStep
	{
		void ShowInterstitialAd(string adTag, OnShowAdFailed onShowAdFailed);
		void ShowRewardedAd(string adTag, OnShowRewardedAdCompleted onShowRewardedAdCompleted, OnShowAdFailed onShowAdFailed);
		void ShowBanner(string adTag, OnShowAdFailed onShowAdFailed);
		void HideBanner();
	}
}
