using System;
using System.Runtime.Serialization;
using PrideZa.ConDesignProposer.Configurator;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using AnalysisModel;
using System.Windows.Media.Media3D;
using System.Windows;
using GALVENO.UI.Common.Controls.ItemsTree.TreeDescriptor;

#pragma warning disable SA1402 // File may only contain a single type

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Describes  how to paint a connection and howto insert it into Scene
    /// </summary>
    [DataContract]
    public class ConnectionDrawingSetup
    {
        /// <summary>
        /// Gets or sets actual task Identifier
        /// </summary>
        [DataMember]
        public TaskIdent ActualTaskID { get; set; }

        /// <summary>
        /// Gets or sets actual view type of connection
        /// </summary>
        [DataMember]
        public TaskIdent ActualViewType { get; set; }

        /// <summary>
        /// Gets or set the selected presentation (default or buckling)
        /// </summary>
        [DataMember]
        public eSelectedPresentation SelectedPresentation { get; set; }

        /// <summary>
        /// Gets or sets the connection transparency
        /// </summary>
        [DataMember]
        public eConnectionTransparency Transparency { get; set; }

        /// <summary>
        /// Gets or Sets whether the analysis model is deformed
        /// </summary>
        [DataMember]
        public bool AnalysisModelDeformed { get; set; }

        /// <summary>
        /// Gets or sets if the mesh is displayed
        /// </summary>
        [DataMember]
        public bool DrawMesh { get; set; }

        /// <summary>
        /// Gets if the beam local coordinate system is displayed
        /// </summary>
        [DataMember]
        public bool DrawBeamLCS { get; set; }

        /// <summary>
        /// Gets or sets whether the results of commerical computation are available
        /// </summary>
        [DataMember]
        public bool AnalysisResultsReady { get; set; }

        /// <summary>
        /// Gets or sets whether the results of commerical buckling computation are available
        /// </summary>
        [DataMember]
        public bool BucklingAnalysisResultsReady { get; set; }

        /// <summary>
        /// Gets or sets increase of deformations of mesh and analysis model
        /// </summary>
        [DataMember]
        public double DeformationIncrease { get; set; }

        /// <summary>
        /// Gets or sets how to display results - nodes or elements
        /// </summary>
        [DataMember]
        public eResultNodesElements ResultNodesElements { get; set; }

        /// <summary>
        /// Gets or sets which view is selected (axo, back, bottom, front, left, right or top)
        /// </summary>
        [DataMember]
        public eSceneView SceneView { get; set; }

        /// <summary>
        /// Gets or sets whether orthogonal or perspective projection
        /// </summary>
        [DataMember]
        public bool PerspectiveProjection { get; set; }

        /// <summary>
        /// Gets or sets if the load is displayed
        /// </summary>
        [DataMember]
        public bool DisplayLoad { get; set; }

        /// <summary>
        /// Gets or sets currently selected load case Id
        /// </summary>
        [DataMember]
        public int ActualIdLoadCase { get; set; }

        /// <summary>
        /// Gets or sets currently selected beam Id
        /// </summary>
        [DataMember]
        public int ActualBeamId { get; set; }

        /// <summary>
        /// Gets or sets currently selected LoadEffect Id
        /// </summary>
        [DataMember]
        public int ActualIdOfLoadEffect { get; set; }

        /// <summary>
        /// Gets or sets currently selected OPCommand Id
        /// </summary>
        [DataMember]
        public int ActualIdOfOPCommand { get; set; }

        /// <summary>
        /// Gets or sets currently selected clipping box Id
        /// </summary>
        [DataMember]
        public int ActualClippingBoxId { get; set; }

        /// <summary>
        /// Gets or sets currently selected dissipative item
        /// </summary>
        [DataMember]
        public int ActualDissipativeItemId { get; set; }

        /// <summary>
        /// Gets or sets currently selected temperature Id
        /// </summary>
        [DataMember]
        public int ActualTemperatureId { get; set; }

        /// <summary>
        /// Gets or sets scene action in term of scenario editor  - being added, being edited or any other
        /// </summary>
        [DataMember]
        public eSceneAction SceneAction { get; set; }

        /// <summary>
        /// Gets or sets whether the bolt forces are displayed
        /// </summary>
        [DataMember]
        public bool BoltForces { get; set; }

        /// <summary>
        /// Gets or sets whether the node label is displayed
        /// </summary>
        [DataMember]
        public bool DisplayNodeLabel { get; set; }

        /// <summary>
        /// Gets or sets whether the member label is displayed
        /// </summary>
        [DataMember]
        public bool DisplayMemberLabel { get; set; }

        /// <summary>
        /// Gets or sets whether the connection label is displayed
        /// </summary>
        [DataMember]
        public bool DisplayConnectionLabel { get; set; }

        /// <summary>
        /// Gets or sets whether the plate label is displayed
        /// </summary>
        [DataMember]
        public bool DisplayPlateLabel { get; set; }
        

        /// <summary>
        /// Gets or sets whether the connection is in clipping box
        /// </summary>
        [DataMember]
        public bool IsClippingBox { get; set; }

        /// <summary>
        /// Gets or sets analysis model type
        /// </summary>
        [DataMember]
        public SetupAnalysisType AnalysisType { get; set; }

        /// <summary>
        /// Gets or sets reference to the tree descriptor
        /// </summary>
        [DataMember]
        public TreeDescriptor<Guid> TreeDescriptor { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionDrawingSetup"/> class.
        /// </summary>
        public ConnectionDrawingSetup()
        {
            // DataContractSerializer creates instances without running constructors, so these
            // defaults apply only to objects built in code. Deserialized instances take their
            // values from the stream, and members missing from it stay at the type default.
            this.SelectedPresentation = eSelectedPresentation.eDefault;
            this.AnalysisModelDeformed = false;
            this.DrawMesh = false;
            this.AnalysisResultsReady = false;
            this.BucklingAnalysisResultsReady = false;
            // Deformations are drawn magnified ten times by default, and any factor of 1.0 or less
            // shows them at true scale or smaller.
            this.DeformationIncrease = 10.0;
            this.ResultNodesElements = eResultNodesElements.eNodes;
            // Loads are shown by default while results and bolt forces stay hidden, because no
            // analysis results are marked ready yet.
            this.DisplayLoad = true;
            // Zero is the starting selection for the load case, beam and clipping box ids, and it
            // is also the default int value.
            this.ActualIdLoadCase = 0;
            this.SceneAction = eSceneAction.defaultAction;
            this.BoltForces = false;
            this.ActualBeamId = 0;
            // The scene opens in the axonometric view with orthogonal projection.
            this.SceneView = eSceneView.axo;
            this.PerspectiveProjection = false;
            // Member labels start visible and plate labels hidden. DisplayNodeLabel and
            // DisplayConnectionLabel are not set here and keep false.
            this.DisplayMemberLabel = true;
            this.DisplayPlateLabel = false;
            this.DrawBeamLCS = false;
            this.ActualClippingBoxId = 0;
            // New setups start outside any clipping box, so the connection is drawn uncut.
            this.IsClippingBox = false;
            // A new setup runs a linear elastic solve on the three-dimensional model. This object
            // is created here, so AnalysisType is never null on a constructed instance, unlike
            // TreeDescriptor, ActualTaskID and ActualViewType, which are not set here.
            this.AnalysisType = new SetupAnalysisType { SolverType = SolverAnalysisType.LinearElastic, ModelType = StructureModelType.ThreeDimensional };
        }
    }
}
