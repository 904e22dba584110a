using System;
using Newtonsoft.Json.Converters;
using PrideZa.SharedSettings;
using Xunit;

namespace Tests.Settings
{
    public class ConvertersProviderTests
    {
        private enum Grade { S235, S355 }

        private sealed class Nested { public int Count { get; set; } }

        // a type is a leaf of the settings tree when a registered converter takes it (an enum by
        // the string-enum converter) or it is bool/string/int/double; anything else (a class,
        // or a double? / long no converter takes) is walked into
        [Fact]
        public void LeafTypesAreThoseAConverterTakesAndTheFourPrimitives()
        {
            var provider = new ConvertersProvider(new[] { new StringEnumConverter() });

            Assert.True(provider.IsFinalType(typeof(Grade)));
            Assert.True(provider.IsFinalType(typeof(bool)));
            Assert.True(provider.IsFinalType(typeof(string)));
            Assert.True(provider.IsFinalType(typeof(int)));
            Assert.True(provider.IsFinalType(typeof(double)));
            Assert.False(provider.IsFinalType(typeof(long)));
            Assert.False(provider.IsFinalType(typeof(Nested)));

            // without the converter an enum is no leaf
            Assert.False(new ConvertersProvider(Array.Empty<Newtonsoft.Json.JsonConverter>()).IsFinalType(typeof(Grade)));
        }
    }
}
