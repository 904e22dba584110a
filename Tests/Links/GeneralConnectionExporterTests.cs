using System;
using System.Collections.Generic;
using System.Linq;
using App.Singletons;
using PrideZa.TeklaStructuresPlugin.Exporters;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Xunit;
using Member1D = SyneLin.OpenModel.Model.Member1D;
using Point = Tekla.Structures.Geometry3d.Point;
using Vector = Tekla.Structures.Geometry3d.Vector;

namespace Tests.Links
{
    public class GeneralConnectionExporterTests
    {
        private sealed class ByOpenModelId : IExporter
        {
            private readonly Func<object, object> convert;

            public ByOpenModelId(Func<object, object> convert) => this.convert = convert;

            public object GetTeklaStructureObject(object no) => convert(no);
        }

        // the picked point becomes the connection's position; a connected member goes into the
        // model, and one the connection data records as added is renamed and goes in too; a cut of
        // the member becomes a cut plane of its beam through the cut point moved along the normal
        // by its offset, with axes across the normal, and a cut whose point lies beyond the beam
        // gets a fitting of the beam as well
        [Fact]
        public void MembersAreInsertedAndCutsBecomeCutPlanesAndFittingsOfTheirBeams()
        {
            var column = new Member1D { Id = 1, Name = "C1" };
            var added = new Member1D { Id = 2, Name = "A1" };
            var open = new OpenModel();
            open.AddObject(column);
            open.AddObject(added);
            var cut = new CutData { PlanePoint = new Point3D { X = 1, Y = 0, Z = 0 }, NormalVector = new Vector3D { X = 1, Y = 0, Z = 0 }, Offset = 0.01 };
            var beyond = new CutData { PlanePoint = new Point3D { X = 3, Y = 0, Z = 0 }, NormalVector = new Vector3D { X = -1, Y = 0, Z = 0 } };
            var data = new ConnectionData { ConNo = 5 };
            data.Beams.Add(new BeamData { Id = 1, Cuts = { cut, beyond } });
            data.Beams.Add(new BeamData { Id = 2, IsAdded = true, AddedMember = new ReferenceElement(added) });
            open.Connections.Add(data);
            var connection = new ConnectionPoint { Id = 5, Name = "CP5" };
            connection.ConnectedMembers.Add(new ConnectedMember { Id = 1, MemberId = new ReferenceElement(column) });
            connection.ConnectedMembers.Add(new ConnectedMember { Id = 2, MemberId = new ReferenceElement(added) });

            var beams = new Dictionary<int, Beam>
            {
                [1] = new Beam(new Point(0, 0, 0), new Point(2000, 0, 0)),
                [2] = new Beam(new Point(0, 0, 0), new Point(0, 1000, 0)),
            };
            var exporter = new Exporter();
            exporter.AddExporter(typeof(Beam), new ByOpenModelId(no => beams[((OpenElementId)no).Id]));
            exporter.AddExporter(typeof(Point), new ByOpenModelId(no => no is Point3D p ? new Point(p.X * 1000, p.Y * 1000, p.Z * 1000) : null));
            exporter.AddExporter(typeof(CutPlane), new CutPlaneExporter(exporter));
            exporter.AddExporter(typeof(Fitting), new FittingExporter(exporter));

            Model.Clear();
            Picker.NextPicks.Clear();
            var origin = new Point(10, 20, 30);
            Picker.NextPicks.Enqueue(origin);
            try
            {
                new GeneralConectionExporter(exporter).ModelConnection(open, connection);

                Assert.Same(origin, exporter.PositionPoint);
                Assert.Same(open, exporter.OpenModel);
                Assert.Same(data, exporter.ActualConnectionData);
                Assert.True(beams[1].Identifier.IsValid());
                Assert.True(beams[2].Identifier.IsValid());
                Assert.Equal("general.exportobjecttype.plate", beams[2].Name);

                var booleans = new List<ModelObject>();
                for (ModelObjectEnumerator e = beams[1].GetBooleans(); e.MoveNext();)
                {
                    booleans.Add(e.Current);
                }

                var planes = booleans.OfType<CutPlane>().ToList();
                Assert.Equal(2, planes.Count);
                Assert.All(planes, p => Assert.Same(beams[1], p.Father));
                CutPlane first = planes[0];
                Assert.Equal((1010.0, 0.0, 0.0), (first.Plane.Origin.X, first.Plane.Origin.Y, first.Plane.Origin.Z));
                Assert.Equal(0.0, Vector.Dot(first.Plane.AxisX, new Vector(1, 0, 0)), 9);
                Assert.Equal(0.0, Vector.Dot(first.Plane.AxisY, new Vector(1, 0, 0)), 9);

                Fitting fitting = Assert.Single(booleans.OfType<Fitting>());
                Assert.Same(beams[1], fitting.Father);
                Assert.Equal(0.0, Vector.Dot(fitting.Plane.AxisX, new Vector(1, 0, 0)), 9);
                Assert.Equal(0.0, Vector.Dot(fitting.Plane.AxisY, new Vector(1, 0, 0)), 9);
            }
            finally
            {
                Picker.NextPicks.Clear();
                Model.Clear();
            }
        }
    }
}
