/*
 * User connection values for the plugin: wifi or three_g.
 */
namespace FyberPlugin
{
	public enum UserConnection
	{
		wifi,
		three_g
	}
}
