namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// String keys used to look up special object parameters in design data. Stored data refers to
    /// these exact strings, so changing a value breaks the lookup of parameters saved under the old
    /// key.
    /// </summary>
    public static class SpecialDRDesignParams
    {
        /// <summary>
        /// Object active flag Parameter number
        /// </summary>
        public const string IsActiveParamId = "IsActive";
        /// <summary>
        /// Reinforcement object diameter
        /// </summary>
        public const string ReinfDiameterObjParamId = "ReinfDiameterObj";
        /// <summary>
        /// End type for long reinforcements parameter number
        /// </summary>
        public const string LongReinfEndTypeObjParamId = "LongReinfEndTypeObj";
        /// <summary>
        /// End type for stirrups reinforcements parameter number
        /// </summary>
        public const string StirrupEndTypeObjParamId = "StirrupEndTypeObj";
        /// <summary>
        /// The number of stirrup cuts parameter number
        /// </summary>
        public const string StirrupCutNumberObjParamId = " StirrupCutNumberObj";
        /// <summary>
        /// Concrete diagram type
        /// </summary>
        public const string ConcreteDiagramTypeObjParamId = "ConcreteDiagramTypeObj";
        /// <summary>
        /// Diagram type for steel reinforcement or reinforcement nonlintype
        /// </summary>
        public const string ReinfDiagramTypeObjParamId = "ReinfDiagramTypeObj";
        /// <summary>
        /// Diameter of mandrel for FIB/ No/ Pure power curve
        /// </summary>
        public const string DiameterOfMandrelObjParamId = "DiameterOfMandrelObj";
    }
}
