using System;
using System.Linq;
using PrideZa.DataModel;
using PrideZa.DataModel.Changes;
using PrideZa.DataModel.Common.Entities;
using PrideZa.DataModel.CrossSections;
using PrideZa.DataModel.CrossSections.Shapes.SteelWelded;
using PrideZa.DataModel.Materials.Steel;
using Xunit;

namespace Tests.SMember
{
    public class CrossSectionEntityTests
    {
        // a cross-section is saved after its shape, material and enforced characteristics; read
        // back, and in a 'with' copy, it keeps its references and its own values
        [Fact]
        public void SavedCrossSectionKeepsReferencesAndValuesInCopy()
        {
            var shape = new SteelWeldedI { WebHeight = 0.3 };
            var steel = new MaterialSteelEN { Name = "S355" };
            var enforced = new CrossSectionCharacteristics { A = 5.38e-3, Iy = 8.356e-5 };
            var library = new LibraryReference();
            var cs = new SingleComponentCrossSection { Shape = shape, Material = steel, EnforcedCharacteristics = enforced, UserName = "IPE300", CrossSectionRotation = Math.PI / 2, LibraryReference = library };
            var s = new Storage();

            var ids = s.ApplyChange(new EntitySaved(cs)).ToList();
            Assert.Equal(new[] { shape.Id, steel.Id, enforced.Id }.OrderBy(x => x), ids.Take(3).OrderBy(x => x));
            Assert.Equal(cs.Id, ids[3]);

            var stored = (SingleComponentCrossSection)s.Data[cs.Id].Attach(new StorageAccessor(s));
            var copy = stored with { UserName = "IPE300 copy" };
            foreach (var c in new[] { stored, copy })
            {
                Assert.Equal(0.3, ((SteelWeldedI)c.Shape).WebHeight);
                Assert.Equal("S355", c.Material.Name);
                Assert.Equal((5.38e-3, 8.356e-5), (c.EnforcedCharacteristics.A, c.EnforcedCharacteristics.Iy));
                Assert.Equal(Math.PI / 2, c.CrossSectionRotation);
                Assert.Same(library, c.LibraryReference);
            }
            Assert.Equal(("IPE300", "IPE300 copy"), (stored.UserName, copy.UserName));

            // enforced characteristics are optional
            Assert.Null(new SingleComponentCrossSection { Shape = shape, Material = steel }.EnforcedCharacteristics);
        }
    }
}
