using System.Globalization;
using System.Resources;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using Xunit;

namespace Tests.Report
{
    public class ColValHeadTests
    {
        private sealed class Texts : IResourceProvider
        {
            public string GetString(string key) => key == "UltimateStrength" ? "ultimate strength" : key;
        }

        private sealed class References : ResourceManager
        {
            public override string GetString(string name) => name == "Clause" ? "cl. {0}.{1}" : null;
        }

        // a check table column shows its symbol with subscript and explains it, capitalised, with the
        // code reference after " - "
        [Fact]
        public void ColumnHeadShowsSubscriptAndExplanationWithReference()
        {
            var head = new ColValHead(new HeaderSymbol("f", "u"), "UltimateStrength", "EN 1993-1-8", new Texts());

            Assert.Equal("f<sub>u</sub>", head.GetHeaderString(CultureInfo.InvariantCulture));
            Assert.Equal("Ultimate strength - EN 1993-1-8", head.GetExplanationString());
        }

        // a superscript is written only over a subscript (shifted 3px left onto it); alone it is dropped
        [Fact]
        public void SuperscriptNeedsASubscript()
        {
            string Head(HeaderSymbol symbol) => new ColValHead(symbol, "x", new Texts()).GetHeaderString(CultureInfo.InvariantCulture);

            Assert.Equal("f", Head(new HeaderSymbol("f")));
            Assert.Equal("f", Head(new HeaderSymbol("f", null, "2")));
            Assert.Equal("f<sub>u</sub><sup style=\"position: relative; left: -3px;\">2</sup>", Head(new HeaderSymbol("f", "u", "2")));
        }

        // a reference looked up by key is filled with its specifications; a key the code lacks adds none
        [Fact]
        public void ReferenceByKeyIsFormattedOrLeftOut()
        {
            var references = new References();

            Assert.Equal("Ultimate strength - cl. 3.6", new ColValHead(new HeaderSymbol("f"), "UltimateStrength", references, "Clause", new[] { "3", "6" }, new Texts()).GetExplanationString());
            Assert.Equal("Ultimate strength", new ColValHead(new HeaderSymbol("f"), "UltimateStrength", references, "Missing", new Texts()).GetExplanationString());
        }
    }
}
