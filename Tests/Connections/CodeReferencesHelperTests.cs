using System.Resources;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using Xunit;

namespace Tests.Connections
{
    public class CodeReferencesHelperTests
    {
        private sealed class Refs : ResourceManager
        {
            public override string GetString(string name) => name == "BoltShear" ? "{1}, {0} Bolt shear" : null;
        }

        // the resource text is a composite format: {0} takes the first specification, {1} the second
        [Fact]
        public void ReferenceTextTakesTheSpecificationsInTheirPlaces()
        {
            Assert.Equal("AISC, J3.6 Bolt shear", CodeReferencesHelper.GetCodeReferenceString(new Refs(), "BoltShear", "J3.6", "AISC"));
        }

        // no manager, no key or a key not in the resources give "", never null
        [Fact]
        public void MissingManagerKeyOrResourceGivesEmptyText()
        {
            Assert.Equal("", CodeReferencesHelper.GetCodeReferenceString(null, "BoltShear"));
            Assert.Equal("", CodeReferencesHelper.GetCodeReferenceString(new Refs(), ""));
            Assert.Equal("", CodeReferencesHelper.GetCodeReferenceString(new Refs(), "BoltTension"));
        }
    }
}
