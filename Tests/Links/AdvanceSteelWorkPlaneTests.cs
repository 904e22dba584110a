using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using PrideZa.AdvanceSteelBIMApiLinkPlugin;
using PrideZa.BimApi;
using Singletons;
using Xunit;

namespace Tests.Links
{
    public class AdvanceSteelWorkPlaneTests
    {
        // a beam shortening ("beam;feature") gives a work plane named by its origin, with the
        // normal x cross y of its system, flipped at the beam end; an id without a feature part or
        // a feature that is no shortening gives none
        [Fact]
        public void ShorteningGivesWorkPlane()
        {
            FilerObject.ClearDatabase();
            var beam = new Beam();
            beam.AddToDatabase();
            var shortening = new BeamShortening { End = Beam.eEnd.kEnd };
            shortening.CS.SetCoordSystem(new Point3d(1, 2, 3), new Vector3d(1, 0, 0), new Vector3d(0, 1, 0), new Vector3d(0, 0, 1));
            shortening.AddToDatabase();
            beam.Features.Add(shortening);
            var factory = new WorkPlaneFactory(new ModelClient(null));

            IIdeaWorkPlane plane = factory.Create(beam.Handle + ";" + shortening.Handle);

            Assert.Equal("1;2;3", plane.Name);
            Assert.Equal((0.0, 0.0, -1.0), (plane.Normal.X, plane.Normal.Y, plane.Normal.Z));
            Assert.Null(factory.Create(beam.Handle.ToString()));
            Assert.Null(factory.Create(shortening.Handle + ";" + beam.Handle));
        }
    }
}
