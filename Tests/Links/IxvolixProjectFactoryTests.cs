using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrideZa.Tekla;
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

        // saved with no path and no number, a selection goes to the working folder under the
        // next free number, so a second save does not overwrite the first
        [Fact]
        public void SelectionsSavedWithoutPathAreNumberedOnwards()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sel-" + Guid.NewGuid().ToString("N"));
            string current = Directory.GetCurrentDirectory();
            Directory.CreateDirectory(folder);
            try
            {
                Directory.SetCurrentDirectory(folder);
                var beams = new List<Beam> { new Beam { Identifier = new Identifier(5) } };
                var first = new SelectedItemsInTS { ConnectionPoint = new Point(0, 0, 0), Beams = beams };
                var second = new SelectedItemsInTS { ConnectionPoint = new Point(0, 0, 0), Beams = beams };

                IxvolixProjectFactory.Save(first, string.Empty);
                IxvolixProjectFactory.Save(second, string.Empty);

                Assert.Equal((1, 2), (first.Index, second.Index));
                Assert.Equal(1, IxvolixProjectFactory.ReadProjectFromFile(Path.Combine(folder, "TS2Idea_1.selection")).Id);
                Assert.Equal(2, IxvolixProjectFactory.ReadProjectFromFile(Path.Combine(folder, "TS2Idea_2.selection")).Id);
            }
            finally
            {
                Directory.SetCurrentDirectory(current);
                Directory.Delete(folder, true);
            }
        }
    }
}
