using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PrideZa.DataModel;
using Xunit;

namespace Tests.DataModel
{
    public class DataModelRootTests
    {
        // writes need a transaction; a transaction disposed without commit leaves the root as it
        // was; a commit reaches the root and its listeners
        [Fact]
        public async Task WritesNeedATransactionAndReachTheRootOnCommit()
        {
            using var root = new DataModelRoot();
            var heard = new List<Guid>();
            Action<IReadOnlyCollection<Guid>> h = heard.AddRange;
            root.OnDataChanged += h;
            var repo = root.GetRepository();
            var a = new Part { Name = "a" };

            Assert.Throws<InvalidOperationException>(() => repo.Update(a));

            using (root.BeginTransaction())
            {
                repo.Update(a);
                Assert.Equal("a", repo.GetById<Part>(a.Id).Name);
            }
            Assert.Null(repo.GetById<Part>(a.Id));

            await root.ExecuteInTransactionAsync(() => repo.Update(a));
            Assert.Equal("a", repo.GetById<Part>(a.Id).Name);
            Assert.Equal(new[] { a.Id }, heard);
            GC.KeepAlive(h);
        }

        // an inner transaction commits into the outer one only: the root hears of it when the
        // outer one commits
        [Fact]
        public async Task NestedCommitGoesToTheOuterTransaction()
        {
            using var root = new DataModelRoot();
            var heard = new List<Guid>();
            Action<IReadOnlyCollection<Guid>> h = heard.AddRange;
            root.OnDataChanged += h;
            var repo = root.GetRepository();
            var b = new Part { Name = "b" };

            using (var outer = root.BeginTransaction())
            {
                using (var inner = root.BeginTransaction())
                {
                    repo.Update(b);
                    await inner.CommitAsync();
                }
                Assert.Equal("b", repo.GetById<Part>(b.Id).Name);
                Assert.Empty(heard);
                await outer.CommitAsync();
            }

            Assert.Equal(new[] { b.Id }, heard);
            Assert.Equal("b", repo.GetById<Part>(b.Id).Name);
            GC.KeepAlive(h);
        }
    }
}
