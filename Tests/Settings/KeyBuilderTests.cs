using System.Linq;
using Newtonsoft.Json;
using PrideZa.SharedSettings;
using PrideZa.SharedSettings.Models.Codes.Detail;
using Xunit;

namespace Tests.Settings
{
    public class KeyBuilderTests
    {
        // one key a leaf setting below the path: path, then the prefix of the class that declares the
        // property (inherited members keep the base's Shared), then the property name; version 1
        // where no CurrentVersion is set; ordinal order
        [Fact]
        public void KeysOfASubtreeTakeThePrefixOfTheDeclaringClass()
        {
            var builder = new KeyBuilder<DetailEN>(new ConvertersProvider(new JsonConverter[0]));

            var keys = builder.BuildKeys(root => root.AnalysisAndChecks).Select(key => key.ToString()).ToList();

            // AnalysisAndChecksEN adds one setting to the seven of its Shared base
            Assert.Equal(8, keys.Count);
            Assert.Equal("AnalysisAndChecks.EN.NumberOfPrestressingIncrements:1", keys[0]);
            Assert.Equal("AnalysisAndChecks.Shared.IrregularIncrements:1", keys[1]);
            Assert.Contains("AnalysisAndChecks.Shared.StopAtLimitStrainSlip:1", keys);
            Assert.DoesNotContain("AnalysisAndChecks.EN.IrregularIncrements:1", keys);
        }

        // the key of one leaf setting is the key the subtree scan gives it, the declaring class's
        // prefix included, so a value exported by its path is found again on import
        [Fact]
        public void KeyOfALeafTakesThePrefixOfTheDeclaringClass()
        {
            var builder = new KeyBuilder<DetailEN>(new ConvertersProvider(new JsonConverter[0]));

            var key = builder.BuildKeys(root => root.AnalysisAndChecks.IrregularIncrements).Single().ToString();

            Assert.Equal("AnalysisAndChecks.Shared.IrregularIncrements:1", key);
            Assert.Contains(key, builder.BuildKeys(root => root).Select(k => k.ToString()));
        }
    }
}
