using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.BimApi;
using PrideZa.TeklaStructuresPlugin.BimApi;
using PrideZa.TeklaStructuresPlugin.BimApi.Library;
using PrideZa.TeklaStructuresPlugin.Importers;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Xunit;

namespace Tests.Links
{
    public class CutImporterTests
    {
        // hands out the link's objects as the importer asks for them: a cut by its key, a member for
        // a host beam, the work plane it is given, the section set on it; no negative plates
        private sealed class Context : IImportContext
        {
            public UnitsSystem BaseUnit => default;
            public IIdeaCrossSection Section;

            public IIdeaObject GetIdeaObject(Type type, object no)
            {
                if (type == typeof(Cut)) return new Cut(this, (string)no);
                if (type == typeof(IIdeaMember1D) && no is Beam beam) return new Member1D(this, beam.Identifier.GUID.ToString(), new List<IIdeaElement1D>(), null);
                if (type == typeof(IIdeaWorkPlane)) return no as IIdeaWorkPlane;
                if (type == typeof(IIdeaCrossSection)) return Section;
                return null;
            }
        }

        private static Beam Beam() => new Beam { Identifier = new Identifier { GUID = Guid.NewGuid() } };

        // a cut plane on a beam becomes a cut of the beam by a work plane whose normal is X x Y; a
        // cutting part found alone cuts by its member wrapped as a real (not nominal) beam; a part
        // that adds material is no cut
        [Fact]
        public void HostCutsBecomeCutsOfTheMemberByAPlaneOrAPart()
        {
            var importer = new CutImporter(new Context());
            var beam = Beam();
            var plane = new CutPlane { Father = beam, Identifier = new Identifier { GUID = Guid.NewGuid() } };
            plane.Plane = new Plane { Origin = new Point(0, 0, 100), AxisX = new Vector(0, 1, 0), AxisY = new Vector(0, 0, 1) };

            var byPlane = Assert.IsType<Cut>(importer.GetIdeaObject(Tuple.Create<Part, object>(beam, plane)));
            Assert.Equal(plane.Identifier.GUID.ToString(), byPlane.NoToString);
            Assert.Equal(beam.Identifier.GUID.ToString(), Assert.IsType<Member1D>(byPlane.ConnectedMember1).Name);
            // (0,1,0) x (0,0,1) = (1,0,0)
            var normal = Assert.IsType<WorkPlane>(byPlane.ConnectedMember2).Normal;
            Assert.Equal((1.0, 0.0, 0.0), (normal.X, normal.Y, normal.Z));

            var cutter = Beam();
            var cutting = new BooleanPart { Father = beam, OperativePart = cutter, Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT, Identifier = new Identifier { GUID = Guid.NewGuid() } };
            var byPart = Assert.IsType<Cut>(importer.GetIdeaObject(cutting));
            Assert.Equal(SyneLin.OpenModel.Connection.CutMethod.PerpendicularToEdgeContour, byPart.Method);
            var connected = Assert.IsType<ConnectedMemberTS>(byPart.ConnectedMember2);
            Assert.Equal(cutter.Identifier.GUID.ToString(), connected.Member1D.Name);
            Assert.Equal(IdeaConnectedMemberType.Beam, connected.Type);
            Assert.False(connected.IsNominal);

            cutting.Type = BooleanPart.BooleanTypeEnum.BOOLEAN_ADD;
            Assert.Null(importer.GetIdeaObject(cutting));
        }

        // a cutting member with a trapezoid section of height 0.2 gets a tube of radius 0.1 and
        // wall 0.001 in its place
        [Fact]
        public void TrapezoidCutterBecomesATubeWithItsSizes()
        {
            var context = new Context();
            var trapezoid = new SyneLin.OpenModel.CrossSection.CrossSectionParameter { Type = SyneLin.OpenModel.CrossSection.CrossSectionType.Trapezoid };
            trapezoid.Parameters.Add(new SyneLin.OpenModel.CrossSection.ParameterDouble { Name = "Height", Value = 0.2 });
            var section = new CrossSectionByParameters(context, "css", "S235", trapezoid);
            context.Section = section;
            new CutImporter(context).GetIdeaObject(new BooleanPart { Father = Beam(), OperativePart = Beam(), Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT, Identifier = new Identifier { GUID = Guid.NewGuid() } });

            Assert.Equal(SyneLin.OpenModel.CrossSection.CrossSectionType.RolledCHS, section.Type);
            Assert.Equal(new[] { 0.1, 0.001 }, section.Parameters.Select(p => ((SyneLin.OpenModel.CrossSection.ParameterDouble)p).Value).OrderByDescending(v => v));
        }
    }
}
