/*
 * A model module with no fields, so its model line sets nothing.
 */
namespace Common.Managers
{
	public class AdWaterfallOrdersModule : ModelModule
	{
	}
}
