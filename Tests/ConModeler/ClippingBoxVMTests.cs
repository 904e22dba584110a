using System;
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using SyneLin.Common.UndoRedo;
using Unity;
using Xunit;

namespace Tests.ConModeler
{
    public class ClippingBoxVMTests
    {
        private sealed class UndoLog : ITransactionalUrService
        {
            public readonly List<string> Begun = new List<string>();
            public readonly List<Guid> Committed = new List<Guid>();
            public Guid? BeginTransaction(string name) { Begun.Add(name); return Guid.NewGuid(); }
            public void CommitTransaction(Guid transactionId) => Committed.Add(transactionId);
        }

        private sealed class PlainUndo : IUrService
        {
        }

        private static ClippingBoxVM Vm(ClippingBoxData box, IUrService undo)
        {
            var container = new UnityContainer();
            container.RegisterInstance<IUrService>(undo);
            var vm = new ClippingBoxVM(container);
            vm.Initialize(new ClippingBoxWr(box));
            return vm;
        }

        // reversing swaps the front and back depths, writes them into the box and makes one undo step
        [Fact]
        public void ReverseSwapsDepthsInOneUndoStep()
        {
            var box = new ClippingBoxData { Name = "B", Front = 120, Back = 40 };
            var undo = new UndoLog();
            var vm = Vm(box, undo);

            vm.Reverse = true;

            Assert.True(box.Reverse);
            Assert.Equal(40, box.Front);
            Assert.Equal(120, box.Back);
            Assert.Equal(new[] { "Clipping box: Reverse" }, undo.Begun);
            Assert.Single(undo.Committed);

            // the same value again swaps nothing and opens no step
            vm.Reverse = true;
            Assert.Equal(40, box.Front);
            Assert.Single(undo.Begun);
        }

        // a new name is saved with an undo step, and also where the undo service keeps no steps
        [Fact]
        public void NameIsSavedWithOrWithoutUndoSteps()
        {
            var box = new ClippingBoxData { Name = "A" };
            var undo = new UndoLog();
            Vm(box, undo).Name = "Top cut";
            Assert.Equal("Top cut", box.Name);
            Assert.Equal(new[] { "Clipping box: Edit name" }, undo.Begun);
            Assert.Single(undo.Committed);

            var other = new ClippingBoxData { Name = "A" };
            Vm(other, new PlainUndo()).Name = "Side cut";
            Assert.Equal("Side cut", other.Name);
        }
    }
}
