/*
 * Says whether to show the global banner, straight from the model's flag.
 */
namespace Common.Managers
{
	public class GlobalBannerModule : ModelModule
	{
		public bool enabled;

		public bool HasToShowGlobalBanner()
		{
			return enabled;
		}
	}
}
