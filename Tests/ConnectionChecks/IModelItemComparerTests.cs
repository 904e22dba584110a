using CI.DataModel;
using CI.Geometry3D;
using PrideZa.ConnectionChecks.Service.ConnectionToIFC;
using SyneLin.Connections.Model;
using Xunit;

namespace Tests.ConnectionChecks
{
    public class IModelItemComparerTests
    {
        // the IFC export tells items apart by id within their kind, and vectors by their direction
        // to three decimals; anything else never matches
        [Fact]
        public void ItemsMatchByIdOfTheirKindAndVectorsToThreeDecimals()
        {
            var comparer = new IModelItemComparer();
            var item5 = InterfaceFake.Of<IModelItem>(("Id", 5));
            var part5 = InterfaceFake.Of<IConnectionPart>(("Id", 5));

            Assert.True(comparer.Equals(item5, InterfaceFake.Of<IModelItem>(("Id", 5))));
            Assert.False(comparer.Equals(item5, InterfaceFake.Of<IModelItem>(("Id", 6))));
            Assert.True(comparer.Equals(part5, InterfaceFake.Of<IConnectionPart>(("Id", 5))));
            Assert.False(comparer.Equals(item5, part5));
            Assert.Equal(comparer.GetHashCode(item5), comparer.GetHashCode(part5));

            var v = new Vector3D(0.5, 0, 1);
            var near = new Vector3D(0.5004, 0, 0.9996);
            Assert.True(comparer.Equals(v, near));
            Assert.Equal(comparer.GetHashCode(v), comparer.GetHashCode(near));
            Assert.False(comparer.Equals(v, new Vector3D(0.501, 0, 1)));
            Assert.False(comparer.Equals("a", "a"));
        }
    }
}
