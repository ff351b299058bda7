/*
 * Three ad formats a waterfall handles: interstitial, rewarded, banner.
 */
namespace Common.Waterfall
{
	public enum AdWaterfallType {
		INTERSTITIAL,
		REWARDED,
		BANNER
	}
}
