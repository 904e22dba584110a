using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.DataModel;
using PrideZa.DataModel.Changes;
using PrideZa.DataModel.Collections;
using Xunit;

namespace Tests.DataModel
{
    public class ExecutorTests
    {
        // a change goes into the storage and listeners hear the changed ids; a failing change
        // reaches the caller and tells nobody; a cancelled one is not applied; an unsubscribed
        // listener hears no more
        [Fact]
        public async Task AppliesChangesAndTellsListeners()
        {
            var s = new Storage();
            var ex = new Executor(s);
            var heard = new List<Guid>();
            Action<IReadOnlyCollection<Guid>> h = heard.AddRange;
            ex.OnDataChanged += h;
            var a = new Part();
            var holder = new Holder { Ref = a, Parts = EntityList.Create<Part>() };

            await ex.ProcessChange(new EntitySaved(holder), default);
            Assert.Equal(2, heard.Count);
            Assert.Contains(a.Id, heard);

            heard.Clear();
            await Assert.ThrowsAsync<InvalidOperationException>(() => ex.ProcessChange(new EntityRemoved(a.Id), default));
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => ex.ProcessChange(new EntityRemoved(holder.Id), new CancellationToken(true)));
            Assert.Empty(heard);
            Assert.Equal(2, s.Data.Count);

            ex.OnDataChanged -= h;
            await ex.ProcessChange(new EntityRemoved(holder.Id), default);
            Assert.Empty(heard);
            Assert.Single(s.Data);
            GC.KeepAlive(h);
        }

        // a listener that throws reaches the caller of that change, and the next change still runs
        [Fact]
        public async Task ChangeAfterAThrowingListenerStillRuns()
        {
            var s = new Storage();
            var ex = new Executor(s);
            var calls = 0;
            Action<IReadOnlyCollection<Guid>> h = ids => { calls++; throw new InvalidOperationException(); };
            ex.OnDataChanged += h;
            var a = new Part();

            await Assert.ThrowsAnyAsync<Exception>(() => ex.ProcessChange(new EntitySaved(a), default));
            var next = ex.ProcessChange(new EntityRemoved(a.Id), default);
            Assert.Same(next, await Task.WhenAny(next, Task.Delay(5000)));
            await Assert.ThrowsAnyAsync<Exception>(() => next);
            Assert.Equal(2, calls);
            Assert.Empty(s.Data);
            GC.KeepAlive(h);
        }
    }
}
