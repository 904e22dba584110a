using System;
using System.Collections.Generic;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.Concrete.SingleCheckProject.Builder.Column;
using GALVENO.StructModel.Loading;
using Xunit;

namespace Tests.Concrete
{
    public class SpanEndInternalForcesTests
    {
        private sealed class CombiInput : ICombiInput
        {
            public Guid ContainerID => Guid.Empty;
            public int Id { get; set; }
            public string Name { get; set; }
            public TypeOfCombi CombiType() => default;
            public void Modify() { }
            public void NotifyAllChanges() { }
        }

        private static SpanEndInternalForces End(ICombiInput combi, double begin, double end, int yz, int beginEnd) =>
            new SpanEndInternalForces(combi, new ColumnSpanRelation { PositionBegin = begin, PositionEnd = end }, yz, beginEnd);

        // a span end is one item for the same combination (by reference), span bounds within 1e-6,
        // the same plane (yz) and the same end; a set keyed by it keeps one per end
        [Fact]
        public void SpanEndsAreTheSameForOneCombinationSpanPlaneAndEnd()
        {
            var c1 = new CombiInput { Id = 7 };
            var key = End(c1, 0.0, 3.5, 1, 0);

            Assert.True(key.Equals(key, End(c1, 0.0000005, 3.5000005, 1, 0)));
            Assert.False(key.Equals(key, End(c1, 0.00001, 3.5, 1, 0)));
            Assert.False(key.Equals(key, End(c1, 0.0, 3.49, 1, 0)));
            Assert.False(key.Equals(key, End(c1, 0.0, 3.5, 2, 0)));
            Assert.False(key.Equals(key, End(c1, 0.0, 3.5, 1, 1)));
            Assert.False(key.Equals(key, End(new CombiInput { Id = 7 }, 0.0, 3.5, 1, 0)));

            var set = new HashSet<SpanEndInternalForces>(key) { key, End(c1, 0.0, 3.5, 1, 0), End(c1, 0.0, 3.5, 1, 1) };
            Assert.Equal(2, set.Count);
        }
    }
}
