using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SyneLin.TeklaLink;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Xunit;

namespace Tests.Links
{
    public class IxvolixProjectFactoryTests
    {
        // a selection file is written (its folder made first) with the model's bare name, the
        // design code, the connection point and the identifiers of beams and parts, and read
        // back; a file that is missing or no selection reads as null
        [Fact]
        public void SelectionFileIsWrittenAndReadBack()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sel-" + Guid.NewGuid().ToString("N"));
            try
            {
                string file = Path.Combine(folder, "sub", "a.selection");
                var beams = new List<Beam> { new Beam { Identifier = new Identifier(5) }, new Beam { Identifier = new Identifier(6) } };
                var parts = new List<Part> { new ContourPlate { Identifier = new Identifier(7) } };

                IxvolixProjectFactory.CreateProjectFile(3, new Point(1, 2, 3), beams, parts, "/models/Frame.db1", file);
                var read = IxvolixProjectFactory.ReadProjectFromFile(file);

                Assert.Equal("Frame", read.TeklaProjectFileName);
                Assert.Equal(3, read.DesignCode);
                Assert.Equal((1.0, 2.0, 3.0), (read.ConnectionPoint.X, read.ConnectionPoint.Y, read.ConnectionPoint.Z));
                Assert.Equal(new[] { 5, 6 }, read.Beams.Select(i => i.ID));
                Assert.Equal(new[] { 7 }, read.Parts.Select(i => i.ID));

                Assert.Null(IxvolixProjectFactory.ReadProjectFromFile(Path.Combine(folder, "none.selection")));
                File.WriteAllText(Path.Combine(folder, "bad.selection"), "<other/>");
                Assert.Null(IxvolixProjectFactory.ReadProjectFromFile(Path.Combine(folder, "bad.selection")));
            }
            finally
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }
    }
}
