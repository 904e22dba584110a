using System;
using PrideZa.BimApi;
using PrideZa.TeklaStructuresPlugin.Importers;
using Singletons;
using Xunit;

namespace Tests.Links
{
    public class UnitConverterTests
    {
        private sealed class Context : IImportContext
        {
            public UnitsSystem BaseUnit { get; set; }

            public IIdeaObject GetIdeaObject(Type type, object no) => null;
        }

        // the importer's coordinates become metres by the model's unit system: inches (x 0.0254)
        // for English, millimetres (x 0.001) otherwise
        [Fact]
        public void ImportedCoordinatesBecomeMetresByTheUnitSystem()
        {
            var english = UnitConverter.ToVector3D(new Context { BaseUnit = UnitsSystem.English }, 10, -100, 0.5);
            Assert.Equal(0.254, english.X, 12);
            Assert.Equal(-2.54, english.Y, 12);
            Assert.Equal(0.0127, english.Z, 12);

            var metric = UnitConverter.ToVector3D(new Context { BaseUnit = UnitsSystem.Metric }, 1500, -20, 0.5);
            Assert.Equal(1.5, metric.X, 12);
            Assert.Equal(-0.02, metric.Y, 12);
            Assert.Equal(0.0005, metric.Z, 12);
        }
    }
}
