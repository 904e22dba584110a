using System;
using System.Globalization;
using System.Resources;
using PrideZa.Connections.Report.Providers;
using Xunit;

namespace Tests.Report
{
    public class ResourceProviderTests
    {
        // the report's texts come from the resources in the report's culture; an empty key is a
        // caller's error and a key without a text stops the report instead of printing a blank
        [Fact]
        public void TextIsReadAndAMissingOneIsRefused()
        {
            var texts = new ConnectionChecksResourceProvider(CultureInfo.InvariantCulture);

            Assert.Equal("Steel", texts.GetString("Steel"));
            Assert.Throws<ArgumentException>(() => texts.GetString(""));
            Assert.Throws<ArgumentException>(() => texts.GetString(null));
            Assert.Throws<MissingManifestResourceException>(() => texts.GetString("NoSuchKey_tb4"));
        }
    }
}
