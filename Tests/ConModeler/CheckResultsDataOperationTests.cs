using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using Xunit;

namespace Tests.ConModeler
{
    public class CheckResultsDataOperationTests
    {
        // the fire temperatures of plates, bolts, welds, tension anchors, compressed anchors and
        // preloaded bolts, in that order, repeats kept
        [Fact]
        public void TemperaturesGatherEveryCheckedItem()
        {
            var data = CheckResultsData.Default;
            data.Plates[1] = new PlateCheckResData { FireTemperature = 500 };
            data.Plates[2] = new PlateCheckResData { FireTemperature = 450 };
            data.Bolts[1] = new BoltCheckResData { FireTemperature = 400 };
            data.Welds[1] = new WeldCheckResData { FireTemperature = 500 };
            data.BoltsAnchor[1] = new BoltCheckResData { FireTemperature = 300 };
            data.BoltsAnchorCompression[1] = new BoltCheckResData { FireTemperature = 200 };
            data.PreBolts[1] = new BoltCheckResData { FireTemperature = 100 };
            data.BoltsInfo[1] = new BoltCheckResDataInfo();

            Assert.Equal(new List<double> { 500, 450, 400, 500, 300, 200, 100 }, CheckResultsDataOperation.Temperatures(data));
            Assert.Empty(CheckResultsDataOperation.Temperatures(CheckResultsData.Default));
        }
    }
}
