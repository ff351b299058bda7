/*
 * Transaction contract with lookup, insert and ensure calls. Each takes a schema, a table and a
 * string-keyed value dictionary and returns a DatapileIdRef; commit is also declared.
 */
using System.Collections.Generic;

namespace Common.Connection
{
	public interface IDatapileTransaction
	{
		DatapileIdRef lookup(string schema, string table, Dictionary<string, object> dictionary);
		DatapileIdRef insert(string schema, string table, Dictionary<string, object> dictionary);
		DatapileIdRef ensure(string schema, string table, Dictionary<string, object> dictionary);

		void commit();
	}
}
