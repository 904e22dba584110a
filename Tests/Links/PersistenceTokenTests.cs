using System;
using PrideZa.BimApi;
using PrideZa.TeklaStructuresPlugin.BimApi;
using Xunit;

namespace Tests.Links
{
    public class PersistenceTokenTests
    {
        // an exported object's token keeps its number under the name of its exchange interface,
        // the first that fits (a negative plate is kept as a plate); an object of no listed
        // interface gets no token
        [Fact]
        public void TokensAreNamedByTheExchangeInterface()
        {
            var node = new Node("N1", null);
            var plate = new Plate(null, "P7");
            var negative = new NegativePlate(null, "P8");
            var weld = new Weld(null, "W3");

            Assert.Equal(typeof(IIdeaNode).FullName, ((PersistenceToken)node.Token).Type);
            Assert.Equal(typeof(IIdeaPlate).FullName, ((PersistenceToken)plate.Token).Type);
            Assert.Equal(typeof(IIdeaPlate).FullName, ((PersistenceToken)negative.Token).Type);
            Assert.Equal(typeof(IIdeaWeld).FullName, ((PersistenceToken)weld.Token).Type);
            Assert.Equal("P7", plate.Token.ToString());
            Assert.Throws<NotImplementedException>(() => new PersistenceToken(new PrideZa.TeklaStructuresPlugin.BimApi.Library.MaterialByName("S355")));
        }
    }
}
