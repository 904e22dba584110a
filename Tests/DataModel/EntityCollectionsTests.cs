using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.DataModel;
using PrideZa.DataModel.Changes;
using PrideZa.DataModel.Collections;
using Xunit;

namespace Tests.DataModel
{
    public class EntityListTests
    {
        // the copy loops of Insert/InsertRange/RemoveRange put items at the asked positions
        [Fact]
        public void EditsKeepOrder()
        {
            Part a = new(), b = new(), c = new(), x = new(), y = new();
            var l = EntityList.Create(a, b, c);

            Assert.Equal(new[] { a, x, b, c }, l.Insert(1, x));
            Assert.Equal(new[] { a, b, c, x }, l.Insert(3, x));
            Assert.Equal(new[] { a, x, y, b, c }, l.InsertRange(1, new[] { x, y }));
            Assert.Equal(new[] { a, b, c, x, y }, l.InsertRange(3, new[] { x, y }));
            Assert.Equal(new[] { a }, l.RemoveRange(1, 2));
            Assert.Equal(new[] { a, y, c }, l.Replace(b, y, null));
            Assert.Equal(new[] { b, c }, l.RemoveAll(p => p == a));
            // [a,b,c,a]: searching backwards from 3 over 4 items finds index 3; 2 down to 1 holds no a
            Assert.Equal(3, l.Add(a).LastIndexOf(a, 3, 4, null));
            Assert.Equal(-1, l.Add(a).LastIndexOf(a, 2, 2, null));
        }

        // an empty list has nothing to find: Remove and Replace give it back, IndexOf gives -1
        [Fact]
        public void EmptyListSearchFindsNothing()
        {
            Part a = new(), b = new();
            var l = EntityList.Create<Part>();

            Assert.Same(l, l.Remove(a, null));
            Assert.Equal(-1, l.IndexOf(a, 0, 0, null));
            Assert.Same(l, l.Replace(a, b, null));
        }

        // an attached list keeps only ids and reads the stored entities; a missing id throws by index
        [Fact]
        public void AttachedListResolvesThroughStorage()
        {
            var s = new Storage();
            Part a = new() { Name = "a" }, gone = new();
            s.ApplyChange(new EntitySaved(a));

            var l = ((IEntityListInternal)EntityList.Create(a, gone)).Attach(new StorageAccessor(s)).Cast<Part>();

            Assert.Equal("a", l[0].Name);
            Assert.NotSame(a, l[0]);
            Assert.Throws<InvalidOperationException>(() => l[1]);
            Assert.Null(l.ElementAt(1));
        }
    }

    public class EntityDictionaryTests
    {
        // Entity keys are matched by id (EntityIdComparer), so an edited copy of the key finds the
        // entry; SetItem swaps the local value, Remove drops it
        [Fact]
        public void EntityKeysMatchById()
        {
            Part k = new(), v1 = new(), v2 = new();
            var d = EntityDictionary.Create<Entity, Part>(k, v1);

            Assert.Same(v1, d[k with { Name = "copy" }]);
            d = d.SetItem(k with { }, v2);
            Assert.Equal(1, d.Count);
            Assert.Equal(new Entity[] { v2 }, d.GetLocalEntities());
            Assert.Empty(d.Remove(k).GetLocalEntities());
        }

        // Clear keeps the id comparer, so a cleared dictionary still finds an edited copy of a key
        [Fact]
        public void ClearKeepsTheKeyComparer()
        {
            Part k = new(), v = new();
            var d = EntityDictionary.Create<Entity, Part>(new Part(), new Part()).Clear().Add(k, v);

            Assert.True(d.ContainsKey(k with { Name = "copy" }));
        }
    }

    public class ImmutableHashMapTests
    {
        private sealed class OneHash : IEqualityComparer<int>
        {
            public bool Equals(int x, int y) => x == y;
            public int GetHashCode(int x) => 7;
        }

        // hashes in 5-bit slots: 1 -> (1,0,0), 33 -> (1,1), 1025 -> (1,0,1), 2 -> (2): 33 and 1025
        // push 1 down one and two levels; adding 33 again replaces its value, count stays 4
        [Fact]
        public void KeysSharingLowBitsGoDeeper()
        {
            var m = ImmutableHashMap<int, string>.Empty.Add(1, "a").Add(33, "b").Add(1025, "c").Add(2, "d").Add(33, "B");

            Assert.Equal(4, m.Count);
            Assert.Equal(new[] { "a", "B", "c", "d" }, new[] { m[1], m[33], m[1025], m[2] });
            Assert.False(m.ContainsKey(65));
            Assert.Equal(new[] { 1, 2, 33, 1025 }, m.Select(x => x.Key).OrderBy(x => x));
        }

        // equal full hashes share one collision bucket; each key is still found, a repeat replaces
        [Fact]
        public void EqualHashesShareBucket()
        {
            var m = ImmutableHashMap<int, string>.Create(new OneHash()).Add(1, "a").Add(2, "b").Add(3, "c").Add(2, "B");

            Assert.Equal(3, m.Count);
            Assert.Equal(new[] { "a", "B", "c" }, new[] { m[1], m[2], m[3] });
            Assert.False(m.TryGetValue(4, out _));
            Assert.Equal(new[] { 1, 2, 3 }, m.Select(x => x.Key).OrderBy(x => x));
        }

        // a new comparer places the entries again by its own hashes: keys are found through it and
        // a key equal to one already in gives no second entry
        [Fact]
        public void WithComparerFindsTheEntriesByTheNewHashes()
        {
            var m = ImmutableHashMap<string, int>.Empty.Add("a", 1).Add("b", 2).WithComparer(StringComparer.OrdinalIgnoreCase);

            Assert.Equal(new[] { 1, 2 }, new[] { m["A"], m["B"] });
            Assert.Equal(2, m.Add("A", 3).Count);
        }
    }
}

namespace Tests.DataModel
{
    public class EntityEqualityTests
    {
        // entities are equal by id, referenced entities and list contents
        [Fact]
        public void EqualityFollowsReferencesAndLists()
        {
            var h = new Holder { Ref = new Part(), Parts = EntityList.Create(new Part()) };

            Assert.Equal(h, h with { });
            Assert.NotEqual(h, h with { Ref = new Part() });
            Assert.NotEqual(h, h with { Parts = h.Parts.Add(new Part()) });
            Assert.NotEqual(h, h with { Id = Guid.NewGuid() });
        }
    }
}
