using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.BimApi;
using PrideZa.TeklaStructuresPlugin.BimApi;
using PrideZa.TeklaStructuresPlugin.Importers;
using SyneLin.OpenModel.Geometry2D;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Xunit;

namespace Tests.Links
{
    public class NegativePlateImporterTests
    {
        // routes negative plates to the importer the plug-in registers for them (RalleNix), cuts
        // and members as the link makes them; the model is in millimetres
        private sealed class Context : IImportContext
        {
            public UnitsSystem BaseUnit => UnitsSystem.Metric;

            public IIdeaObject GetIdeaObject(Type type, object no)
            {
                if (type == typeof(IIdeaNegativePlate)) return new NegativePlateImporter(this).GetIdeaObject(no);
                if (type == typeof(Cut)) return new Cut(this, (string)no);
                if (type == typeof(IIdeaMember1D)) return new Member1D(this, "m", new List<IIdeaElement1D>(), null);
                return null;
            }
        }

        // a contour plate cutting a beam is the cut's negative plate: 20 mm -> 0.02 m thick, its
        // contour (1000,0),(1300,0),(1300,200) mm about origin (1000,0,0) with axes X, Y becomes
        // (0,0),(0.3,0),(0.3,0.2) m, closed back to (0,0)
        [Fact]
        public void AContourPlateCutterBecomesTheCutsNegativePlate()
        {
            var plate = new ContourPlate { Identifier = new Identifier { GUID = Guid.NewGuid() } };
            plate.SetProperty("THICKNESS", 20.0);
            plate.CoordinateSystem = new CoordinateSystem(new Point(1000, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
            foreach (var p in new[] { new Point(1000, 0, 0), new Point(1300, 0, 0), new Point(1300, 200, 0) })
                plate.AddContourPoint(new ContourPoint(p, null));
            var cutting = new BooleanPart { Father = new Beam(), OperativePart = plate, Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT, Identifier = new Identifier { GUID = Guid.NewGuid() } };

            var cut = Assert.IsType<Cut>(new CutImporter(new Context()).GetIdeaObject(Tuple.Create<Part, object>(new Beam(), cutting)));
            var negative = Assert.IsAssignableFrom<IIdeaNegativePlate>(cut.ConnectedMember2);
            Assert.Equal(plate.Identifier.GUID.ToString(), ((Plate)negative).NoToString);
            Assert.Equal(0.02, negative.Thickness, 12);
            var outline = negative.Geometry.Outline;
            var points = new[] { outline.StartPoint }.Concat(outline.Segments.Select(s => ((LineSegment2D)s).EndPoint)).Select(q => (Math.Round(q.X, 9), Math.Round(q.Y, 9)));
            Assert.Equal(new[] { (0.0, 0.0), (0.3, 0.0), (0.3, 0.2), (0.0, 0.0) }, points);
        }
    }
}
