using System;
using PrideZa.Tekla;
using SyneLin.TeklaLink;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Xunit;

namespace Tests.Links
{
    public class TeklaSelectionTests
    {
        // a selection is kept as the identifiers of its beams and parts (bolts) with a copy of the
        // connection point, and is read back from the model: ids of objects no longer in the model,
        // or of a part that is no beam in the beam list, are dropped
        [Fact]
        public void ASelectionIsStoredByIdentifiersAndRestoredFromTheModel()
        {
            var beam = new Beam();
            var plate = new ContourPlate();
            Assert.True(beam.Insert());
            Assert.True(plate.Insert());
            var point = new Point(1, 2, 3);
            var selection = new SelectedItemsInTS { Index = 5, ConnectionPoint = point, DesignCode = 2 };
            selection.Beams.Add(beam);
            selection.Bolts.Add(plate);

            var stored = selection.ToIxvolixSelection();
            Assert.Equal(new[] { beam.Identifier }, stored.Beams);
            Assert.Equal(new[] { plate.Identifier }, stored.Parts);
            Assert.NotSame(point, stored.ConnectionPoint);
            Assert.Equal((1.0, 2.0, 3.0), (stored.ConnectionPoint.X, stored.ConnectionPoint.Y, stored.ConnectionPoint.Z));
            Assert.Equal(2, stored.DesignCode);
            Assert.Equal(string.Empty, stored.TeklaProjectFileName);

            stored.Id = 7;
            stored.Beams.Add(plate.Identifier);
            stored.Parts.Add(new Identifier(Guid.NewGuid()));
            var restored = stored.GetSelection(new Model());
            Assert.Equal(7, restored.Index);
            Assert.Equal(2, restored.DesignCode);
            Assert.Same(beam, Assert.Single(restored.Beams));
            Assert.Same(plate, Assert.Single(restored.Bolts));
            Assert.Equal((1.0, 2.0, 3.0), (restored.ConnectionPoint.X, restored.ConnectionPoint.Y, restored.ConnectionPoint.Z));
        }
    }
}
