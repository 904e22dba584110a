/*
 * Keeps a per-async-flow stack of open transactions through AsyncLocal, where Current is the
 * innermost one. TryPop removes only the top entry.
 */
using System.Collections.Generic;
using System.Threading;
namespace PrideZa.DataModel;

internal class TransactionManager : ITransactionManager
{
    private readonly AsyncLocal<Stack<Transaction>?> _currentTransaction = new();

    public Transaction? Current => _currentTransaction.Value?.Count > 0 ? _currentTransaction.Value?.Peek() : null;

    public void Push(Transaction transaction)
    {
        // The stack is created lazily and shared by reference with the flows that inherit it. A
        // stack created inside a child async flow is not seen by its caller.
        _currentTransaction.Value ??= new Stack<Transaction>();
        _currentTransaction.Value.Push(transaction);
    }

    public bool TryPop(Transaction transaction)
    {
        var current = _currentTransaction.Value;
        if (current is null)
        {
            return false;
        }

        // return false if the transaction is not the current one
        if (current.Count == 0 || current.Peek() != transaction)
        {
            return false;
        }

        current.Pop();
        return true;
    }
}
