using SyneLin.Connections.Structure;
using Xunit;

namespace Tests.Connections
{
    public class MemberInSubstructureModelFactoryTests
    {
        // each beam the factory makes has its own key as its id, so a look-up by id finds that beam
        [Fact]
        public void EachNewBeamHasItsKeyAsId()
        {
            var model = new MemberInSubstructureModel(null, null);
            var first = model.Factory.CreateConnectedBeam(null);
            var second = model.Factory.CreateConnectedBeam(null);

            Assert.Same(first, model.GetBeam(1));
            Assert.Same(second, model.GetBeam(2));
        }
    }
}
