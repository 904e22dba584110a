/*
 * Public read and write API over a DataModelRoot. Writes become change objects applied to the
 * current transaction of the calling async flow, and they throw InvalidOperationException when no
 * transaction is open. Reads use the open transaction's storage, or the root's committed storage
 * when there is none. They return entities attached to a StorageAccessor over that same storage,
 * so references resolve from the same view.
 */
using System.Linq;
using PrideZa.DataModel.Changes;
using System;
using System.Collections.Generic;

namespace PrideZa.DataModel;

internal class Repository(DataModelRoot dataModelRoot, ITransactionManagerSource transactionManagerSource) : IRepository
{
    private Transaction? CurrentTransaction => transactionManagerSource.TransactionManager.Current;

    public void Update<T>(T entity) where T : Entity
    {
        var transaction = GetTransactionOrThrow();
        var change = new EntitySaved(entity);
        transaction.ApplyChange(change);
    }

    public void UpdateRange<T>(IReadOnlyCollection<T> entities) where T : Entity
    {
        var transaction = GetTransactionOrThrow();
        var change = new EntitiesSaved(entities);
        transaction.ApplyChange(change);
    }

    public bool Remove(Guid id)
    {
        var transaction = GetTransactionOrThrow();
        var change = new EntityRemoved(id);
        // True when applying the removal reports any changed Id. The removal is already applied
        // whatever the result.
        return transaction.ApplyChange(change).Any();
    }

    public IEnumerable<T> GetAll<T>() where T : Entity
    {
        var storage = GetStorage();
        var entityAccessor = new StorageAccessor(storage);
        // The query is deferred, so it reads the captured storage when enumerated, and each item
        // is a fresh attached copy.
        return storage.Data.Values.OfType<T>()
            .Select(x => x.Attach(entityAccessor))
            .Cast<T>();
    }

    public IEnumerable<Entity> GetAll()
    {
        var storage = GetStorage();
        var entityAccessor = new StorageAccessor(storage);

        return storage.Data.Values.Select(x => x.Attach(entityAccessor));
    }

    public T? GetById<T>(Guid id) where T : Entity
    {
        var storage = GetStorage();
        var entityAccessor = new StorageAccessor(storage);
        // An entity stored under this id but of another type yields null, the same as a missing
        // id.
        if (storage.Data.TryGetValue(id, out var entity) && entity is T entityT)
        {
            return (T)entityT.Attach(entityAccessor);
        }

        return null;
    }
    
    public Entity? GetById(Guid id)
    {
        var storage = GetStorage();
        var entityAccessor = new StorageAccessor(storage);
        if (storage.Data.TryGetValue(id, out var entity))
        {
            return entity.Attach(entityAccessor);
        }

        return null;
    }

    private Transaction GetTransactionOrThrow() => CurrentTransaction ?? throw new InvalidOperationException("Updating the model outside of a transaction");
    private Storage GetStorage() => CurrentTransaction?.Storage ?? dataModelRoot.Storage;
}
