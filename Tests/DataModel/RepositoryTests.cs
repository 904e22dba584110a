using System;
using System.Linq;
using System.Threading.Tasks;
using PrideZa.DataModel;
using PrideZa.DataModel.Changes;
using PrideZa.DataModel.Collections;
using Xunit;

namespace Tests.DataModel
{
    // an entity of every kind of property: two references, a list and a dictionary
    public record Group : Entity
    {
        public string Label { get; init; }
        public Part First { get => GetRef<Part>(); init => SetRef(value); }
        public Part Second { get => GetRefNullable<Part>(); init => SetRef(value); }
        public EntityList<Part> Parts { get => GetRefList<Part>(); init => SetRefList(value); }
        public EntityDictionary<string, Part> Named { get => GetRefDictionary<string, Part>(); init => SetRefDictionary(value); }
    }

    public class RepositoryTests
    {
        private static Group NewGroup(Part first, Part second, Part listed, Part named) => new Group
        {
            Label = "g",
            First = first,
            Second = second,
            Parts = EntityList.Create(listed),
            Named = EntityDictionary.Create("x", named),
        };

        // each reference kind has its own slots (two references: slots 0 and 1); a group read back
        // from the repository finds each part where it was put, the listed and named ones too
        [Fact]
        public async Task EachReferenceReadsBackFromItsOwnSlot()
        {
            using var root = new DataModelRoot();
            var repo = root.GetRepository();
            Part a = new() { Name = "a" }, b = new() { Name = "b" }, c = new() { Name = "c" }, d = new() { Name = "d" };
            var g = NewGroup(a, b, c, d);

            await root.ExecuteInTransactionAsync(() => repo.Update(g));
            var read = repo.GetById<Group>(g.Id);

            Assert.Equal(new[] { "g", "a", "b", "c", "d" }, new[] { read.Label, read.First.Name, read.Second.Name, read.Parts[0].Name, read.Named["x"].Name });
            Assert.Equal(4, repo.GetAll<Part>().Count());
            Assert.Equal(5, repo.GetAll().Count());
            Assert.Null(repo.GetById<Group>(a.Id));
        }

        // a required reference that can't be found throws; an optional one reads as null
        [Fact]
        public void MissingRequiredReferenceThrows()
        {
            var lonely = (Group)NewGroup(new Part(), null, new Part(), new Part()).Attach(new StorageAccessor(new Storage()));

            Assert.Throws<InvalidOperationException>(() => lonely.First);
            Assert.Null(lonely.Second);
        }

        // removing an entity drops it from the reverse index of everything it referred to, through
        // references, lists and dictionaries alike; then those can be removed as well
        [Fact]
        public void RemovedGroupNoLongerHoldsItsParts()
        {
            var s = new Storage();
            Part a = new(), b = new(), c = new(), d = new();
            var g = NewGroup(a, b, c, d);
            s.ApplyChange(new EntitySaved(g));
            Assert.All(new[] { a, b, c, d }, p => Assert.Equal(new[] { g.Id }, s.ReverseIndex[p.Id]));

            Assert.Equal(new[] { g.Id }, s.ApplyChange(new EntityRemoved(g.Id)));

            Assert.All(new[] { a, b, c, d }, p => Assert.Empty(s.ReverseIndex[p.Id]));
            Assert.Equal(new[] { c.Id }, s.ApplyChange(new EntityRemoved(c.Id)));
            Assert.Equal(new[] { d.Id }, s.ApplyChange(new EntityRemoved(d.Id)));
        }

        // Remove tells whether something went; a transaction whose work throws is disposed without
        // commit and leaves the stack, so a later write outside any transaction is refused
        [Fact]
        public async Task FailedTransactionCommitsNothingAndEnds()
        {
            using var root = new DataModelRoot();
            var repo = root.GetRepository();
            using (root.BeginTransaction()) { }
            var a = new Part { Name = "a" };

            await root.ExecuteInTransactionAsync(() => repo.UpdateRange(new[] { a, new Part() }));
            using (var t = root.BeginTransaction())
            {
                Assert.False(repo.Remove(Guid.NewGuid()));
                Assert.True(repo.Remove(a.Id));
                Assert.Null(repo.GetById(a.Id));
            }
            Assert.NotNull(repo.GetById(a.Id));

            await Assert.ThrowsAsync<ArithmeticException>(() => root.ExecuteInTransactionAsync((Action)(() => { repo.Update(new Part()); throw new ArithmeticException(); })));

            Assert.Equal(2, repo.GetAll().Count());
            Assert.Throws<InvalidOperationException>(() => repo.Update(new Part()));
        }
    }
}
