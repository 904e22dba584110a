using System.Globalization;
using System.Threading;
using Autodesk.AdvanceSteel.Geometry;
using PrideZa.AdvanceSteelBIMApiLinkPlugin;
using Xunit;

namespace Tests.Links
{
    public class AdvanceSteelPointIdTests
    {
        // a connection point's id holds its coordinates to three decimals in US format whatever
        // the user's culture, and reads back to the point; a wrong part count or a part that is
        // no number reads as no point
        [Fact]
        public void PointIdRoundTrip()
        {
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            try
            {
                var client = new ModelClient(null);
                string id = client.GetPointId(new Point3d(1.23456, 2, -0.5));
                Assert.Equal("1.235;2;-0.5", id);

                Point3d back = client.GetPoint3D(id);
                Assert.Equal(1.235, back.X, 9);
                Assert.Equal(2.0, back.Y, 9);
                Assert.Equal(-0.5, back.Z, 9);

                Assert.Null(client.GetPoint3D("1;2"));
                Assert.Null(client.GetPoint3D("1;2;3;4"));
                Assert.Null(client.GetPoint3D("1;x;3"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
            }
        }
    }
}
