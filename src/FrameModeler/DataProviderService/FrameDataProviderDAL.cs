using System;
using System.Collections.Generic;
using FrameModeler.DataProviderService.Data;
using SyneLin.Common;

namespace FrameModeler.DataProviderService
{
    /// <summary>
    /// <see cref="IFrameDataProviderDAL"/> over a pipe: each call invokes the method of the same
    /// name of <see cref="IFrameDataProvider"/> and hands its answer to the callback.
    /// </summary>
    public class FrameDataProviderDAL : IFrameDataProviderDAL
    {
        protected IWsPipe myService;

        public FrameDataProviderDAL(IWsPipe service)
        {
            myService = service;
        }

        public void GetReservedId(ReservedIdData status, Action<List<int>> callback)
        {
            myService.Invoke<IFrameDataProvider, List<int>>(null, "GetReservedId", new object[] { status }, callback);
        }

        public void ResultsTable(FramePictureStatusData status, Action<ResultsTableClass> callback)
        {
            myService.Invoke<IFrameDataProvider, ResultsTableClass>(null, "ResultsTable", new object[] { status }, callback);
        }

        public void ReinforcementTable(FramePictureStatusData status, Action<ResultsTableClass> callback)
        {
            myService.Invoke<IFrameDataProvider, ResultsTableClass>(null, "ReinforcementTable", new object[] { status }, callback);
        }

        public void AnalysisModelInfo(AnalysisModelInfoData data, Action<AnalysisModelInfoData> callback)
        {
            myService.Invoke<IFrameDataProvider, AnalysisModelInfoData>(null, "AnalysisModelInfo", new object[] { data }, callback);
        }

        public void StructuralModelInfo(Action<StructuralModelInfoData> callback)
        {
            myService.Invoke<IFrameDataProvider, StructuralModelInfoData>(null, "StructuralModelInfo", new object[0], callback);
        }
    }
}
