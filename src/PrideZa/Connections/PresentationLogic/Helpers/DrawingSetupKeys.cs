/*
 * Holds string key constants for drawing-setup values, each built as "DrawingSetup." followed by
 * the member name. This keeps the keys apart from the CheckSetupKeys and ViewportSettingsKeys
 * constants, even where member names repeat.
 */
namespace PrideZa.Connections.PresentationLogic.Helpers
{
    public static class DrawingSetupKeys
    {
        /// <summary>
        /// Keys are plain strings, so changing any literal here means a value looked up by the old
        /// string no longer matches.
        /// </summary>
        public const string ActualTaskID = "DrawingSetup.ActualTaskID";
        public const string ActualViewType = "DrawingSetup.ActualViewType";
        public const string AnalysisModelDeformed = "DrawingSetup.AnalysisModelDeformed";
        public const string DisplayLoad = "DrawingSetup.DisplayLoad";
        public const string DisplayMemberLabel = "DrawingSetup.DisplayMemberLabel";
        public const string DisplayPlateLabel = "DrawingSetup.DisplayPlateLabel";
        public const string DrawBeamLCS = "DrawingSetup.DrawBeamLCS";
        public const string PerspectiveProjection = "DrawingSetup.PerspectiveProjection";
        public const string SceneView = "DrawingSetup.SceneView";
        public const string SelectedPresentation = "DrawingSetup.SelectedPresentation";
        public const string Transparency = "DrawingSetup.Transparency";
        public const string ActualIdOfLoadEffect = "DrawingSetup.ActualIdOfLoadEffect";
        /// <summary>
        /// Shares its member name with CheckSetupKeys.ActualIdLoadCase but has a different string,
        /// so a value kept under one key is not found under the other.
        /// </summary>
        public const string ActualIdLoadCase = "DrawingSetup.ActualIdLoadCase";
        public const string ActualIdOfOPCommand = "DrawingSetup.ActualIdOfOPCommand";
        public const string BoltForces = "DrawingSetup.BoltForces";
        public const string DeformationIncrease = "DrawingSetup.DeformationIncrease";
        public const string DrawMesh = "DrawingSetup.DrawMesh";
        public const string IsClippingBox = "DrawingSetup.IsClippingBox";
        public const string ActualClippingBoxId = "DrawingSetup.ActualClippingBoxId";
        public const string ResultNodesElements = "DrawingSetup.ResultNodesElements";
    }
}
