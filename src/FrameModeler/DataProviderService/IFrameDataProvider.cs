using System.Collections.Generic;
using FrameModeler.DataProviderService.Data;

namespace FrameModeler.DataProviderService
{
    /// <summary>
    /// Service contract of the frame data provider; FrameDataProviderDAL calls these methods by name
    /// through the pipe.
    /// </summary>
    public interface IFrameDataProvider
    {
        List<int> GetReservedId(ReservedIdData status);

        ResultsTableClass ResultsTable(FramePictureStatusData status);

        ResultsTableClass ReinforcementTable(FramePictureStatusData status);

        AnalysisModelInfoData AnalysisModelInfo(AnalysisModelInfoData data);

        StructuralModelInfoData StructuralModelInfo();
    }
}
