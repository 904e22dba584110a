using System;
using System.Collections.Generic;
using FrameModeler.DataProviderService.Data;

namespace FrameModeler.DataProviderService
{
    /// <summary>
    /// Asynchronous access to the frame data provider: each answer comes back through the callback.
    /// </summary>
    public interface IFrameDataProviderDAL
    {
        void GetReservedId(ReservedIdData status, Action<List<int>> callback);

        void ResultsTable(FramePictureStatusData status, Action<ResultsTableClass> callback);

        void ReinforcementTable(FramePictureStatusData status, Action<ResultsTableClass> callback);

        void AnalysisModelInfo(AnalysisModelInfoData data, Action<AnalysisModelInfoData> callback);

        void StructuralModelInfo(Action<StructuralModelInfoData> callback);
    }
}
