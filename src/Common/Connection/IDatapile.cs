/*
 * Datapile contract whose only member returns an IDatapileTransaction.
 */
namespace Common.Connection
{
	public interface IDatapile
	{
		IDatapileTransaction transaction();
	}
}
