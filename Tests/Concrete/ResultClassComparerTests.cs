using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.ConcreteBuilder.Builder;
using Xunit;

namespace Tests.Concrete
{
    public class ResultClassComparerTests
    {
        private sealed class Item : ISelectionItemForResults
        {
            public Item(object loadItem, double coeff) { LoadItem = loadItem; Coeff = coeff; }
            public object LoadItem { get; }
            public double Coeff { get; }
        }

        private sealed class ResultClass : IResultClass
        {
            public ResultClass(params ISelectionItemForResults[] items) { Items = items.ToList(); }
            public Guid ContainerID => Guid.Empty;
            public int Id { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public TypeResultsClass TypeResultClass { get; set; }
            public IList<ISelectionItemForResults> Items { get; }
            public void Modify() { }
            public void NotifyAllChanges() { }
        }

        private sealed class Slice : ISlicePosition
        {
            public IMember1D Member { get; set; }
            public double PositionAbsolute { get; set; }
            public double MemberPositionAbsolute { get; set; }
        }

        private static CheckPosition At(double absolute, double onMember = 0, IMember1D member = null) =>
            new CheckPosition { Position = new Slice { PositionAbsolute = absolute, MemberPositionAbsolute = onMember, Member = member } };

        // two result classes match when their items pair off one to one in any order: same load
        // item (by reference) and coefficients within 1e-10; a duplicate must find its own
        // duplicate; null never matches, not even null
        [Fact]
        public void ResultClassesMatchAsMultisetsOfLoadItemsWithCoefficients()
        {
            object g = new object(), q = new object();
            var comparer = new ResultClassComparer();

            var rc = new ResultClass(new Item(g, 1.35), new Item(q, 1.5));
            Assert.True(comparer.Equals(rc, new ResultClass(new Item(q, 1.5 + 5e-11), new Item(g, 1.35))));
            Assert.False(comparer.Equals(rc, new ResultClass(new Item(q, 1.5 + 1e-9), new Item(g, 1.35))));
            Assert.False(comparer.Equals(rc, new ResultClass(new Item(g, 1.35), new Item(new object(), 1.5))));
            Assert.False(comparer.Equals(rc, new ResultClass(new Item(g, 1.35))));

            var twiceG = new ResultClass(new Item(g, 1.0), new Item(g, 1.0));
            var gAndQ = new ResultClass(new Item(g, 1.0), new Item(q, 1.0));
            Assert.False(comparer.Equals(twiceG, gAndQ));
            Assert.False(comparer.Equals(gAndQ, twiceG));

            Assert.True(comparer.Equals(rc, rc));
            Assert.False(comparer.Equals(null, null));
            Assert.False(comparer.Equals(rc, null));

            Assert.Single(new[] { rc, new ResultClass(new Item(q, 1.5), new Item(g, 1.35)) }.Distinct(comparer));
        }

        // check positions within 0.0001 along the structure are one position and sort as equal;
        // with a member, the member must be the same and the position along it decides
        [Fact]
        public void CheckPositionsMatchAndSortWithinATenthOfAMillimetre()
        {
            var plain = new CheckPositionEqualityComparer();
            Assert.True(plain.Equals(At(2.0, 0.1), At(2.00005, 0.9)));
            Assert.False(plain.Equals(At(2.0), At(2.0002)));

            var byMember = new CheckPositionEqualityComparer(true);
            Assert.True(byMember.Equals(At(1.0, 0.5), At(7.0, 0.50005)));
            Assert.False(byMember.Equals(At(1.0, 0.5), At(1.0, 0.5003)));
            Assert.False(byMember.Equals(At(1.0, 0.5, null), At(1.0, 0.5, new Member())));

            var order = new CheckPositionComparer();
            Assert.Equal(0, order.Compare(At(3.0), At(3.00005)));
            Assert.Equal(-1, order.Compare(At(3.0), At(3.001)));
            Assert.Equal(1, order.Compare(At(3.001), At(3.0)));
            var sorted = new List<CheckPosition> { At(5.0), At(1.0), At(3.0) };
            sorted.Sort(order);
            Assert.Equal(new[] { 1.0, 3.0, 5.0 }, sorted.Select(p => p.Position.PositionAbsolute));
        }

        private sealed class Member : IMember1D
        {
            public GALVENO.StructModel.Libraries.CrossSection.ICrossSection CrossSection => null;
            public Guid ContainerID => Guid.Empty;
            public int Id { get; set; }
            public string Name { get; set; }
            public IList<IElement1D> Elements1D => null;
            public IList<IElement1D> Elements => null;
            public CI.Geometry3D.IPolyLine3D Geometry => null;
            public bool IsTapered => false;
            public bool HasSpans => false;
            public ISpanDefinition SpanDefinition => null;
            public CI.Geometry3D.ISegment3D GetPointAt(double position, out double chord, out int segmentIndex) { chord = 0; segmentIndex = 0; return null; }
            public double GetChord() => 0;
            public CI.Geometry3D.Matrix44 GetTransformationMatrix(double relativePosition) => null;
            public void Modify() { }
            public void NotifyAllChanges() { }
        }
    }
}
