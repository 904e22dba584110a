namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{    
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// State of model - CrackedModel for all trajectories from SLS short and long load type or UncrackedModel for all trajectories from SLS short and short load type
        /// </summary>
        public enum SLSModelType
        {            
            /// <summary>
            /// CrackedModel for all trajectories from SLS short and long load type
            /// </summary>
            LongShort = 0,
            /// <summary>
            /// UncrackedModel for all trajectories from SLS short and short load type
            /// </summary>
            ShortShort = 1
        }
    }
}
