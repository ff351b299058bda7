using System.Collections.Generic;

namespace Common.Waterfall
{
	/// <summary>
	/// The one waterfall. Each ad is asked of the first step, and of the next one each time a step
	/// reports failure; the steps are handed to it at start-up.
	/// </summary>
	public class AdWaterfall
	{
		public static readonly AdWaterfall get = new AdWaterfall();

		List<IAdWaterfallStep> steps = new List<IAdWaterfallStep>();

		public void SetSteps(params IAdWaterfallStep[] steps)
		{
			this.steps = new List<IAdWaterfallStep>(steps);
		}

		public void ShowInterstitialAd(string adTag)
		{
			ShowInterstitialAd(adTag, 0);
		}

		void ShowInterstitialAd(string adTag, int index)
		{
			if (index < steps.Count)
				steps[index].ShowInterstitialAd(adTag, () => ShowInterstitialAd(adTag, index + 1));
		}

		public void ShowRewardedAd(string adTag, OnShowRewardedAdCompleted onCompleted)
		{
			ShowRewardedAd(adTag, onCompleted, 0);
		}

		void ShowRewardedAd(string adTag, OnShowRewardedAdCompleted onCompleted, int index)
		{
			if (index < steps.Count)
				steps[index].ShowRewardedAd(adTag, onCompleted, () => ShowRewardedAd(adTag, onCompleted, index + 1));
		}

		public void ShowBanner(string adTag)
		{
			ShowBanner(adTag, 0);
		}

		void ShowBanner(string adTag, int index)
		{
			if (index < steps.Count)
				steps[index].ShowBanner(adTag, () => ShowBanner(adTag, index + 1));
		}

		public void HideBanner()
		{
			foreach (IAdWaterfallStep step in steps)
				step.HideBanner();
		}
	}
}
