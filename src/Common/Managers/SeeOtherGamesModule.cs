namespace Common.Managers
{
	/// <summary>
	/// The "see other games" link: enabled only when the model gives an address too.
	/// </summary>
	public class SeeOtherGamesModule : ModelModule
	{
		public bool enabled;
		public string url;

		public bool IsSOGEnabled()
		{
			return enabled && !string.IsNullOrEmpty(url);
		}

		public string GetSOGURL()
		{
			return url;
		}
	}
}
