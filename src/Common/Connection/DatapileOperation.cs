/*
 * Lists the three datapile operations: INSERT, LOOKUP and ENSURE.
 */
namespace Common.Connection
{
	public enum DatapileOperation
	{
		INSERT,
		LOOKUP,
		ENSURE
	}
}
