using System;
using System.Collections.Generic;
using System.Linq;
using CI.Analysis;
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.StructModel.Loading;
using Xunit;

namespace Tests.Concrete
{
    public class SectionExtremeBuilder2DTests
    {
        // a slab section (no slab section kind is in the repo): makes slab extremes
        private sealed class SlabSection : ISectionBase
        {
            public string Description { get; set; }
            public List<ISectionExtremeBase> SectionExtremes { get; } = new List<ISectionExtremeBase>();
            public ISectionExtremeBase CreateSectionExtreme()
            {
                var extreme = new StandardSlabExtreme();
                SectionExtremes.Add(extreme);
                return extreme;
            }
        }

        private sealed class CombiInput : ICombiInput
        {
            public Guid ContainerID => Guid.Empty;
            public int Id { get; set; }
            public string Name { get; set; }
            public TypeOfCombi CombiType() => default;
            public void Modify() { }
            public void NotifyAllChanges() { }
        }

        private static CheckCombiInternalForces2D Combi(int id, string name, InternalForceMember2D force, string input = null) =>
            new CheckCombiInternalForces2D(new CheckCombi { Combi = new CombiDescription { Id = id, Name = name, CombinationInput = input == null ? null : new CombiInput { Name = input } } }, force);

        // the n-th combination of each type goes to the n-th extreme: 3 ULS, 1 accidental and
        // 1 frequent give three extremes, the first holding all three kinds; each kind switched on
        // gets one force load with the combination's forces (SLS ones with Qx, Qy cleared) and an
        // attribute entry; the description lists ULS - [acc -] SLS char - frequent - quasi-perm. -
        // fire with Nil for an empty fixed slot
        [Fact]
        public void CombinationsArePackedIntoExtremesOnePerTypeAndDescribed()
        {
            var section = new SlabSection();
            var uls1 = new InternalForceMember2D { Qx = 1, Qy = 2 };
            var frequent = new InternalForceMember2D { Qx = 5, Qy = 7 };
            var builder = new SectionExtremeBuilder2D(section,
                new[] { Combi(1, "C1", uls1, "ULS-set"), Combi(2, "C2", new InternalForceMember2D()), Combi(3, "C3", new InternalForceMember2D()) },
                new[] { Combi(4, "A1", new InternalForceMember2D { Qx = 3 }) },
                null,
                new[] { Combi(5, "F1", frequent) },
                new CheckCombiInternalForces2D[0]);

            builder.Build();

            Assert.Equal(3, section.SectionExtremes.Count);
            var first = (StandardSlabExtreme)section.SectionExtremes[0];
            Assert.True(first.LoadingInSlab.UseFundamental);
            Assert.True(first.LoadingInSlab.UseAccidental);
            Assert.True(first.LoadingInSlab.UseFrequent);
            Assert.False(first.LoadingInSlab.UseCharacteristic);
            Assert.False(first.LoadingInSlab.UseQuasiPermanent);
            Assert.Equal(new[] { CombinationType.Fundamental, CombinationType.Accidental, CombinationType.Frequent }, first.LoadingInSlab.Loads.Select(l => l.CombiType).ToArray());
            Assert.All(first.LoadingInSlab.Loads, l => Assert.Equal(CI.Analysis.LoadType.Force, l.LoadType));
            Assert.Same(uls1, first.LoadingInSlab.Loads[0].LoadImpulse);
            Assert.Equal(1, uls1.Qx);
            Assert.Equal(0, frequent.Qx);
            Assert.Equal(0, frequent.Qy);
            var attribute = (SectionExtremeAttribute)first.GetAttribute<ISectionExtremeAttribute>();
            Assert.Equal("ULS-set(1)", attribute.Combinations[CombinationType.Fundamental].CombiName);
            Assert.Equal(4, attribute.Combinations[CombinationType.Accidental].IdCombi);
            Assert.True(first.IsModified);
            Assert.Equal("ULS-set(1) - A1 - Nil - F1 - Nil - Nil", first.Description);

            var third = (StandardSlabExtreme)section.SectionExtremes[2];
            Assert.True(third.LoadingInSlab.UseFundamental);
            Assert.False(third.LoadingInSlab.UseFrequent);
            Assert.Single(third.LoadingInSlab.Loads);
            Assert.Equal("C3 - Nil - Nil - Nil - Nil", third.Description);
        }
    }
}
