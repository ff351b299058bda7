namespace Common.Connection
{
	/// <summary>
	/// What IDatapileTransaction's row calls return.
	/// </summary>
	public class DatapileIdRef
	{
	}
}
