/*
 * User gender values for the plugin: male, female, other.
 */
namespace FyberPlugin
{
	public enum UserGender
	{
		male,
		female,
		other
	}
}
