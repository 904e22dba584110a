using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Sections;
using Xunit;

namespace Tests.Report
{
    public class ChecksHelperTests
    {
        private static BaseCheckResData Result(int id, bool ok, double unityCheck) =>
            new BaseCheckResData { Id = id, CheckStatus = ok, MaxUnityCheck = unityCheck };

        // the brief report shows one governing row of a check: a failed result before any passed one
        // (false sorts first), then the highest unity check; no results give no row
        [Fact]
        public void GoverningRowIsTheWorstFailedResultBeforeAnyPassedOne()
        {
            var mixed = new List<BaseCheckResData> { Result(1, true, 0.95), Result(2, false, 0.4), Result(3, false, 0.7) };
            Assert.Equal(3, ChecksHelper.GetExtremeResultAsMaxUnityCheck(mixed).Single().Id);

            var passed = new List<BaseCheckResData> { Result(1, true, 0.3), Result(2, true, 0.8), Result(3, true, 0.5) };
            Assert.Equal(2, ChecksHelper.GetExtremeResultAsMaxUnityCheck(passed).Single().Id);

            Assert.Empty(ChecksHelper.GetExtremeResultAsMaxUnityCheck(new List<BaseCheckResData>()));
        }
    }
}
