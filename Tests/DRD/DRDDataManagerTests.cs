using System;
using DRDModeler.DRDPlugIn;
using DRDModeler.DRDPlugIn.DRDPlugIn.Report;
using SyneLin.Common;
using Xunit;

namespace Tests.DRD
{
    public class DRDDataManagerTests
    {
        // a new manager counts as changed; a commit stores the data with its change record, clears
        // the flag, and the design id is read from the committed header
        [Fact]
        public void CommitStoresDataAndClearsTheChangeFlag()
        {
            var manager = new DRDDataManagerWS(null, DRDDataManagerData.Default);
            Assert.True(manager.IsChanged);

            var id = Guid.NewGuid();
            var data = new DRDDataContract { HeaderData = new DRDHeaderData { ItemID = id } };
            var info = new WsDataRecorderInfo();
            Assert.True(manager.CommitData(data, info));

            Assert.False(manager.IsChanged);
            Assert.Same(data, manager.ReadData());
            Assert.Same(info, manager.ResultData.RecorderInfo);
            Assert.Equal(id, manager.DRDesignID);
        }
    }
}
