// Stands in for the Advance Steel API's object ids and handles (host program's API, not rebuilt).
using System;
using System.Globalization;

namespace Autodesk.AdvanceSteel.CADLink.Database
{
    /// <summary>A drawing object's handle: a number, shown in hex.</summary>
    public struct Handle : IEquatable<Handle>
    {
        public Handle(long value) { Value = value; }
        public long Value { get; }
        public static implicit operator long(Handle h) => h.Value;
        public static implicit operator string(Handle h) => h.ToString();
        public override string ToString() => Value.ToString("X", CultureInfo.InvariantCulture);
        public bool Equals(Handle other) => Value == other.Value;
        public override bool Equals(object obj) => obj is Handle h && Equals(h);
        public override int GetHashCode() => Value.GetHashCode();
        internal static long Parse(string s) => long.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long v) ? v : -1;
    }

    /// <summary>Id of an object of the model (see CADAccess.DatabaseManager).</summary>
    public class ObjectId : IEquatable<ObjectId>
    {
        private readonly long id;
        public ObjectId(long oldId) { id = oldId; }
        public long AsOldId() => id;
        public Handle Handle => new Handle(id);
        public bool IsNull => id == 0;
        public string keyAsStr => Handle.ToString();
        public string ToHandleStr() => Handle.ToString();
        public CADAccess.FilerObject GetObject() => CADAccess.FilerObject.GetFilerObject(id);
        public CADAccess.FilerObject GetFilerObject() => GetObject();
        public bool Equals(ObjectId other) => other is object && other.id == id;
        public override bool Equals(object obj) => Equals(obj as ObjectId);
        public override int GetHashCode() => id.GetHashCode();
        public override string ToString() => Handle.ToString();
    }
}
