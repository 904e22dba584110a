using System;
using System.Linq;
using PrideZa.DataModel;
using PrideZa.DataModel.Changes;
using PrideZa.DataModel.Collections;
using PrideZa.DataModel.Connection.Entities;
using Conn = PrideZa.DataModel.Connection.Entities.Connection;
using Xunit;

namespace Tests.DataModel
{
    // entity types of the tests: a plain value, a reference and a list
    public record Part : Entity
    {
        public string Name { get; init; }
    }

    public record Holder : Entity
    {
        public Part Ref { get => GetRefNullable<Part>(); init => SetRef(value); }
        public EntityList<Part> Parts { get => GetRefList<Part>(); init => SetRefList(value); }
    }

    public record Pair : Entity
    {
        public Holder Inner { get => GetRefNullable<Holder>(); init => SetRef(value); }
    }

    public class EntityChangesTests
    {
        private static Holder Save(Storage s, Part r, params Part[] parts)
        {
            var h = new Holder { Ref = r, Parts = EntityList.Create(parts) };
            s.ApplyChange(new EntitySaved(h));
            return (Holder)s.Data[h.Id];
        }

        // a new holder stages its child first (SaveNew before the parent), indexes the reference,
        // and the child can't go while the holder refers to it
        [Fact]
        public void SavedReferenceBlocksRemovalUntilHolderGoes()
        {
            var s = new Storage();
            var a = new Part();
            var h = new Holder { Ref = a, Parts = EntityList.Create<Part>() };

            Assert.Equal(new[] { a.Id, h.Id }, s.ApplyChange(new EntitySaved(h)));
            Assert.Equal(new[] { h.Id }, s.ReverseIndex[a.Id]);
            Assert.Throws<InvalidOperationException>(() => s.ApplyChange(new EntityRemoved(a.Id)));
            Assert.Equal(2, s.Data.Count);

            Assert.Equal(new[] { h.Id }, s.ApplyChange(new EntityRemoved(h.Id)));
            Assert.Empty(s.ReverseIndex[a.Id]);
            Assert.Equal(new[] { a.Id }, s.ApplyChange(new EntityRemoved(a.Id)));
            Assert.Empty(s.ApplyChange(new EntityRemoved(a.Id)));
        }

        // a connection is stored with its operations, each indexed under it
        [Fact]
        public void ConnectionSavesWithItsOperations()
        {
            var s = new Storage();
            var op = new OpeningOperation { Name = "o", IsActive = true };
            var c = new Conn { Name = "c", Description = "", AnalysisType = default, DesignCode = default, Members = EntityList.Create<Member>(), Operations = EntityList.Create<Operation>(op) };

            Assert.Equal(new[] { op.Id, c.Id }, s.ApplyChange(new EntitySaved(c)));
            Assert.Equal(new[] { c.Id }, s.ReverseIndex[op.Id]);
        }

        // an edited copy of a stored entity is reported as updated; an equal copy is not
        [Fact]
        public void OnlyChangedCopyCountsAsUpdate()
        {
            var s = new Storage();
            var p = new Part { Name = "a" };
            s.ApplyChange(new EntitySaved(p));
            var stored = (Part)s.Data[p.Id];

            Assert.Empty(s.ApplyChange(new EntitySaved(stored with { })));
            Assert.Equal(new[] { p.Id }, s.ApplyChange(new EntitySaved(stored with { Name = "b" })));
            Assert.Equal("b", ((Part)s.Data[p.Id]).Name);
        }

        // re-pointing the reference a -> b: a loses the holder in the index, b gains it; the
        // update comes before the new child in the result
        [Fact]
        public void RepointedReferenceMovesReverseIndex()
        {
            var s = new Storage();
            Part a = new(), b = new();
            var h = Save(s, a);

            Assert.Equal(new[] { h.Id, b.Id }, s.ApplyChange(new EntitySaved(h with { Ref = b })));
            Assert.Empty(s.ReverseIndex[a.Id]);
            Assert.Equal(new[] { h.Id }, s.ReverseIndex[b.Id]);
        }

        // an edited copy that keeps its (unread) reference must save, not fail on the id-only crate
        [Fact]
        public void EditKeepingUnreadReferenceSaves()
        {
            var s = new Storage();
            var a = new Part();
            var h = Save(s, a, new Part());

            var ids = s.ApplyChange(new EntitySaved(h with { Parts = h.Parts.Clear() })).ToList();

            Assert.Equal(new[] { h.Id }, ids);
            Assert.Equal(new[] { h.Id }, s.ReverseIndex[a.Id]);
        }

        // list {p1,p2} -> {p2,p3}: p1 loses the holder, p2 keeps it once, p3 gains it
        [Fact]
        public void ListChangeUpdatesReverseIndexByDifference()
        {
            var s = new Storage();
            Part p1 = new(), p2 = new(), p3 = new();
            var h = Save(s, null, p1, p2);

            s.ApplyChange(new EntitySaved(h with { Parts = h.Parts.RemoveAt(0).Add(p3) }));

            Assert.Empty(s.ReverseIndex[p1.Id]);
            Assert.Equal(new[] { h.Id }, s.ReverseIndex[p2.Id]);
            Assert.Equal(new[] { h.Id }, s.ReverseIndex[p3.Id]);
            Assert.Equal(4, s.Data.Count);
        }

        // a new holder shared by two new pairs is staged once: it is reported once and its part is
        // indexed under it once, so dropping the reference frees the part for removal
        [Fact]
        public void SharedNewChildIsStagedOnce()
        {
            var s = new Storage();
            var a = new Part();
            var h = new Holder { Ref = a, Parts = EntityList.Create<Part>() };
            Pair p1 = new() { Inner = h }, p2 = new() { Inner = h };

            Assert.Equal(new[] { a.Id, h.Id, p1.Id, p2.Id }, s.ApplyChange(new EntitiesSaved(new Entity[] { p1, p2 })));
            Assert.Equal(new[] { h.Id }, s.ReverseIndex[a.Id]);

            s.ApplyChange(new EntitySaved((Holder)s.Data[h.Id] with { Ref = null }));
            Assert.Equal(new[] { a.Id }, s.ApplyChange(new EntityRemoved(a.Id)));
        }

        // a new holder naming its part both as reference and in its list is indexed under it once,
        // so dropping both frees the part for removal
        [Fact]
        public void PartNamedTwiceByNewHolderIsIndexedOnce()
        {
            var s = new Storage();
            var a = new Part();
            var h = Save(s, a, a);

            Assert.Equal(new[] { h.Id }, s.ReverseIndex[a.Id]);
            s.ApplyChange(new EntitySaved(h with { Ref = null, Parts = h.Parts.Clear() }));
            Assert.Equal(new[] { a.Id }, s.ApplyChange(new EntityRemoved(a.Id)));
        }

        // a bad entity in a batch (empty id, or another type under a stored id) leaves storage as it was
        [Fact]
        public void BadEntityRejectsWholeBatch()
        {
            var s = new Storage();
            var p = new Part();
            s.ApplyChange(new EntitySaved(p));

            Assert.Throws<ArgumentException>(() => s.ApplyChange(new EntitiesSaved(new Entity[] { new Part(), new Part { Id = Guid.Empty } })));
            Assert.Throws<ArgumentException>(() => s.ApplyChange(new EntitySaved(new Holder { Id = p.Id, Parts = EntityList.Create<Part>() })));
            Assert.Single(s.Data);
        }

        // a change set runs in order on the same data: save then remove leaves nothing
        [Fact]
        public void ChangeSetAppliesInOrder()
        {
            var s = new Storage();
            var p = new Part();

            var ids = s.ApplyChange(new ChangeSet(new() { new EntitySaved(p), new EntityRemoved(p.Id) }));

            Assert.Equal(new[] { p.Id, p.Id }, ids);
            Assert.Empty(s.Data);
        }
    
        // an attached entity reads the live storage; its 'with' copy reads a snapshot taken then
        [Fact]
        public void CopyResolvesAgainstSnapshot()
        {
            var s = new Storage();
            var a = new Part { Name = "a" };
            var h = (Holder)Save(s, a).Attach(new StorageAccessor(s));
            var copy = h with { };

            s.ApplyChange(new EntitySaved(a with { Name = "b" }));

            Assert.Equal("b", h.Ref.Name);
            Assert.Equal("a", copy.Ref.Name);
        }
    }
}
