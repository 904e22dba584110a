namespace PrideZa.DataModel.Connection.Enums
{
    /// <summary>
    /// Types of analysis
    /// </summary>
    public enum AnalysisType
    {
        /// <summary>
        /// Stress strain analysis.
        /// </summary>
        StressStrain,

        /// <summary>
        /// Stiffness analysis.
        /// </summary>
        Stiffness,

        /// <summary>
        /// Capacity design analysis.
        /// </summary>
        CapacityDesign,

        /// <summary>
        /// Joint design resistance analysis.
        /// </summary>
        JointDesignResistance,

        /// <summary>
        /// Fatigue analysis.
        /// </summary>
        Fatigue,

        /// <summary>
        /// Fire resistance analysis.
        /// </summary>
        FireResistance,

        /// <summary>
        /// Horizontal tying analysis.
        /// </summary>
        HorizontalTying,
    }
}
