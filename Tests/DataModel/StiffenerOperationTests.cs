using System;
using PrideZa.DataModel;
using PrideZa.DataModel.Changes;
using PrideZa.DataModel.Connection.Entities;
using PrideZa.DataModel.Materials.Welding;
using Xunit;

namespace Tests.DataModel
{
    public class StiffenerOperationTests
    {
        // the welds and the plate of an operation are optional (declared nullable): an operation
        // that leaves some unset is saved with the ones it has, and reads the others back as null
        [Fact]
        public void OperationsWithoutOptionalWeldsAreSaved()
        {
            var s = new Storage();
            var weld = new WeldData { Size = 0.005 };
            var stiffener = new StiffenerOperation { Name = "st", IsActive = true, Width = 0.1, WebsWeld = weld };
            var cut = new CutOperation { Name = "cut", IsActive = true, Offset = 0.02 };

            Assert.Equal(new[] { weld.Id, stiffener.Id }, s.ApplyChange(new EntitySaved(stiffener)));
            Assert.Equal(new[] { cut.Id }, s.ApplyChange(new EntitySaved(cut)));

            var accessor = new StorageAccessor(s);
            var storedStiffener = (StiffenerOperation)s.Data[stiffener.Id].Attach(accessor);
            var storedCut = (CutOperation)s.Data[cut.Id].Attach(accessor);
            Assert.Equal(0.005, storedStiffener.WebsWeld.Size);
            Assert.Null(storedStiffener.FlangesWeld);
            Assert.Null(storedStiffener.PlateData);
            Assert.Null(storedCut.WebsWeld);
            Assert.Null(storedCut.FlangesWeld);
        }

        // the stiffener's own equality covers each of its values; an unchanged copy is equal
        [Fact]
        public void StiffenersDifferByAnyOfTheirValues()
        {
            var st = new StiffenerOperation { Name = "st", IsActive = true, Width = 0.1, Gap = 0.05, RepeatCount = 2, ChamferedCorners = true, ChamferSize = 0.01 };

            Assert.Equal(st, st with { });
            Assert.Equal(st.GetHashCode(), (st with { }).GetHashCode());
            Assert.NotEqual(st, st with { Gap = 0.06 });
            Assert.NotEqual(st, st with { RepeatCount = 3 });
            Assert.NotEqual(st, st with { ChamferedCorners = false });
            Assert.NotEqual(st, st with { Inclination = 0.1 });
            Assert.NotEqual(st, st with { Name = "other" });
        }
    }
}
