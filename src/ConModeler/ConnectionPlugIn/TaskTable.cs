/*
 * Builds transaction ids through TaskTableHelper and decodes ids of the form "task|name" into a
 * task identifier and a name.
 */
using SyneLin.Common;
using PrideZa.BasicTypes;
using PrideZa.Plugin;
using System;

namespace ConModeler.ConnectionPlugIn
{
    public static class TaskTable
    {
		public static string TransactionID(object task, string name)
		{
			return TaskTableHelper.TransactionID(task, name);
		}

		public static bool TryDecodeTransaction(string transID, out Tuple<TaskIdent, string> decoded)
		{
			// "connGeometry|abc" decodes to (connGeometry, "abc"); text with no '|' or more than
			// one fails the length test.
			var idents = transID.Split(new char[] { '|' });
			if (idents.Length != 2)
			{
				// On failure the out value is still set: connGeometry with a null name.
				decoded = new Tuple<TaskIdent, string>(TaskIdent.connGeometry, null);
				return false;
			}
			TaskIdent task;
			if (!Enum.TryParse<TaskIdent>(idents[0], out task))
			{
				decoded = new Tuple<TaskIdent, string>(TaskIdent.connGeometry, null);
				return false;
			}
			decoded = new Tuple<TaskIdent, string>(task, idents[1]);
			return true;
		}
	}
}
