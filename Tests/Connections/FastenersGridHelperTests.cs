using System.Windows;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Param;
using SyneLin.OpenModel.Parameters;
using Xunit;

namespace Tests.Connections
{
    public class FastenersGridHelperTests
    {
        // section bounds x -100..100, y -50..50
        private static readonly Rect Bounds = new Rect(-100, -50, 200, 100);

        // a cartesian grid may shift across the bounds' height for rows and across their width for columns;
        // an axis left NotDefined adds no span
        [Fact]
        public void CartesianShiftSpansTheBoundsOfTheDefinedAxes()
        {
            var both = new FasteningParam { CoordinateSystem = CoordinateSystemMethod.Cartesian, RowsPosition = PositionRelatedTo.Center, ColsPosition = PositionRelatedTo.Center };
            Assert.Equal(new Rect(-100, -50, 200, 100), FastenersGridHelper.CalculateShift(both, Bounds));

            var rowsOnly = new FasteningParam { CoordinateSystem = CoordinateSystemMethod.Cartesian, RowsPosition = PositionRelatedTo.Center, ColsPosition = PositionRelatedTo.NotDefined };
            Assert.Equal(new Rect(0, -50, 0, 100), FastenersGridHelper.CalculateShift(rowsOnly, Bounds));

            var colsOnly = new FasteningParam { CoordinateSystem = CoordinateSystemMethod.Cartesian, RowsPosition = PositionRelatedTo.NotDefined, ColsPosition = PositionRelatedTo.Center };
            Assert.Equal(new Rect(-100, 0, 200, 0), FastenersGridHelper.CalculateShift(colsOnly, Bounds));
        }

        // a polar grid off centre may shift by half the larger side (200 x 100 gives 100); a centred one not at all
        [Fact]
        public void PolarShiftIsHalfTheLargerSideUnlessCentred()
        {
            var offCentre = new FasteningParam { CoordinateSystem = CoordinateSystemMethod.Polar, PolarPosition = PositionRelatedTo.TopFlange };
            Assert.Equal(new Rect(0, 0, 100, 0), FastenersGridHelper.CalculateShift(offCentre, Bounds));

            var centred = new FasteningParam { CoordinateSystem = CoordinateSystemMethod.Polar, PolarPosition = PositionRelatedTo.Center };
            Assert.Equal(new Rect(0, 0, 0, 0), FastenersGridHelper.CalculateShift(centred, Bounds));
        }
    }
}
