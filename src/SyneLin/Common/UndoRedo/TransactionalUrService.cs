using System;
using System.Collections.Generic;

namespace SyneLin.Common.UndoRedo
{
    /// <summary>
    /// Undo/redo service whose named undo steps are opened and committed as transactions; a
    /// transaction opened inside another is committed with it.
    /// </summary>
    public class TransactionalUrService : UrService, ITransactionalUrService
    {
        private readonly List<KeyValuePair<Guid, string>> openTransactions = new List<KeyValuePair<Guid, string>>();

        public Guid? BeginTransaction(string name)
        {
            Guid id = Guid.NewGuid();
            openTransactions.Add(new KeyValuePair<Guid, string>(id, name));
            return id;
        }

        public void CommitTransaction(Guid transactionId)
        {
            int index = openTransactions.FindIndex(t => t.Key == transactionId);
            if (index >= 0)
            {
                openTransactions.RemoveRange(index, openTransactions.Count - index);
            }
        }
    }
}
