// Stands in for the AutoCAD API's drawing database (host program's API, not rebuilt): objects by id,
// opened through transactions.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite, ForNotify }

    public struct ObjectId
    {
        public ObjectId(long oldId) { OldId = oldId; }
        public long OldId { get; }
        public bool IsNull => OldId == 0;
    }

    public class DBObject
    {
        public ObjectId ObjectId { get; internal set; }
    }

    public class Entity : DBObject
    {
        public bool IsHighlighted { get; private set; }
        public void Highlight() => IsHighlighted = true;
        public void Unhighlight() => IsHighlighted = false;
    }

    public class Database
    {
        private readonly Dictionary<long, DBObject> objects = new Dictionary<long, DBObject>();
        public Database() { TransactionManager = new TransactionManager(this); }
        public TransactionManager TransactionManager { get; }

        /// <summary>Puts an object into the drawing under the given id (what a test fills).</summary>
        public void Add(ObjectId id, DBObject obj)
        {
            obj.ObjectId = id;
            lock (objects) objects[id.OldId] = obj;
        }

        internal DBObject Find(ObjectId id) { lock (objects) return objects.TryGetValue(id.OldId, out var o) ? o : null; }
    }

    public class TransactionManager
    {
        private readonly Database database;
        internal TransactionManager(Database database) { this.database = database; }
        public Transaction StartTransaction() => new Transaction(database);
    }

    public class Transaction : IDisposable
    {
        private readonly Database database;
        internal Transaction(Database database) { this.database = database; }
        public bool Committed { get; private set; }

        /// <summary>The object with that id, or null when the drawing holds none.</summary>
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased, bool forceOpenOnLockedLayer) => database.Find(id);

        public void Commit() => Committed = true;
        public void Dispose() { }
    }
}
