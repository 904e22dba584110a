using System;
using AnalysisModel.UniFEMGen;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Template;
using CI.Info;
using CI.GlobalVariables;
using System.Windows;
using ConModeler.ConnectionPlugIn;
using GALVENO.StructModel.Algorithms;
using CI.Loads;
using CI.GlobalVariablesGui;
using CI.LocStrings;
using CI.ApplicationSettings;
using CI.GUI.ConToolBox;
using System.Windows.Threading;
using CI.SubWSProxy;
using ConUsers.UI.Main.BrowserIO;
using CI.ServicesCommon;
using CI.GUI;
using System.Resources;
using GeometryGymIFCcore.Ifc4;
using CI.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection;
using PrideZa.Diagnostics;
using PrideZa.Projects;
using PrideZa.Users;
using PrideZa.ConnectionChecks.Interfaces.Data;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Scene views ConModeler
	/// </summary>
	public enum eSceneView
	{
		/// <summary>
		/// catdist: view along z axis
		/// </summary>
		viewZ, 
		/// <summary>
		/// catdist: view along -z axis
		/// </summary>
		viewZminus, 
		/// <summary>
		/// catdist: view along y axis
		/// </summary>
		viewY, 
		/// <summary>
		/// catdist: view along -y axis
		/// </summary>
		viewYminus, 
		/// <summary>
		/// catdist: view along x axis
		/// </summary>
		viewX, 
		/// <summary>
		/// catdist: view along -x axis
		/// </summary>
		viewXminus,
		/// <summary>
		/// catdist: zoom all objects
		/// </summary>
		zoomAll, 
		/// <summary>
		/// catdist: zoom window
		/// </summary>
		zoomW,
		/// <summary>
		/// catdist: axonometry
		/// </summary>
		axo,   
		/// <summary>
		/// catdist: trimetric
		/// </summary>
		trimetric
	}

	#region Data container
	/// <summary>
	/// Scene presentation types
	/// </summary>
	public enum eSelectedPresentation
	{
		/// <summary>
		/// The explicit numbers in this enum are ids; inserting a member shifts the implicit values
		/// after it.
		/// </summary>
		eDefault = 0,
		/// <summary>
		/// CAB206: plastic strain
		/// </summary>
		eeqStrain = 22,
		/// <summary>
		/// CAB206: plastic strain checking
		/// </summary>
		eeqStrainCheck, 
		/// <summary>
		/// CAB206: Von mises stress
		/// </summary>
		eeqStress, 
		/// <summary>
		/// CAB206: von mises stress - checking
		/// </summary>
		eeqStressCheck, 
		/// <summary>
		/// CAB206: foundations - friction
		/// </summary>
		eFondationStress, 
		/// <summary>
		/// CAB206: plastic strain - x
		/// </summary>
		eDefx, 
		/// <summary>
		/// CAB206: plastic strain - y
		/// </summary>
		eDefy, 
		/// <summary>
		/// CAB206: plastic strain - z
		/// </summary>
		eDefz, 
		/// <summary>
		/// CAB206: plastic strain components
		/// </summary>
		eDefxyz = eDefx + 6,

		/// <summary>
		/// CAB206: foundation checking
		/// </summary>
		eFondationStressCheck = 40,

		/// <summary>
		/// CAB206: buckling presentation
		/// </summary>
		ebucklingShape,
        
        /// <summary>
        /// CAB206: contact stress presentation
        /// </summary>
        eContactStress,
        
        /// <summary>
        /// CAB206: temperature presentation
        /// </summary>
        eTemperature,

        /// <summary>
        /// CAB206: overall check presentation
        /// </summary>
        eOverallCheck = 100,

        CFTMatch,

        Undefined = eDefault,
        None = eDefault,
        Temperature = eTemperature,
        /// <summary>
        /// The selected part alone, its assembly not filtered in (the clipping box caps the cut).
        /// </summary>
        SELECTED_PART_NO_ASSEMBLY_FILTER,
	}

	/// <summary>
	/// Element types for node result setting
	/// </summary>
	public enum eResultNodesElements
	{
		/// <summary>
		/// Nodes
		/// </summary>
		eNodes = 0, 
		/// <summary>
		/// Elements
		/// </summary>
		eElements,
		/// <summary>
		/// No node or element results drawn
		/// </summary>
		Off,
		/// <summary>
		/// Results drawn on the beam (member) elements
		/// </summary>
		Beam,
		/// <summary>
		/// Results drawn on the plate surfaces
		/// </summary>
		Surface
	}

	/// <summary>
	/// Basic scene action
	/// </summary>
	public enum eSceneAction
	{
		/// <summary>
		/// Display loads.
		/// </summary>
		displayLoad,
		/// <summary>
		/// Display bolt forces
		/// </summary>
		displayBoltForces,
		/// <summary>
		/// Deformation scale
		/// </summary>
		deformationScale,
		/// <summary>
		/// Display labels
		/// </summary>
		displayLabels,
		/// <summary>
		/// Selected item
		/// </summary>
		selectedItem,
		clippingBox,
		defaultAction,
		MeshEditor,
		frnTopClippingBox
	}

	/// <summary>
	/// Connection transparency
	/// </summary>
	public enum eConnectionTransparency
	{
		/// <summary>
		/// Only solid model visible
		/// </summary>
		AllSolid,
		/// <summary>
		/// Only transparent model visible
		/// </summary>
		AllTransparent,
		/// <summary>
		/// Beam model visible
		/// </summary>
		AllBeamModel, 
		/// <summary>
		/// Results model visible
		/// </summary>
		AllResutsModel,
		WireFrame,
		/// <summary>
		/// Highly transparent model
		/// </summary>
		High,
		/// <summary>
		/// Transparent parts hidden
		/// </summary>
		IDEA_TRANSPARENT_PART_HIDDEN,
		/// <summary>
		/// The transparency the scene is drawn with now
		/// </summary>
		Current,
		/// <summary>
		/// Everything but the design member
		/// </summary>
		allbutdesignmember
	}
	#endregion
}

namespace ConModeler.Data
{
	/// <summary>
	/// Meant as a flag set; Seismicity is bit 0, but the enum has no [Flags] attribute.
	/// </summary>
	public enum ConnectionFunctionality
	{
		/// <summary>
		/// Default is 0, which means no extra functionality.
		/// </summary>
		Default,

		Seismicity = 1 << 0,
	}

	/// <summary>
	/// Model type of conneciton
	/// </summary>
	public enum ScenePresentationType
	{
		/// <summary>
		/// Capacity evalutation
		/// </summary>
		Design, 
		/// <summary>
		/// Capacity verification
		/// </summary>
		OverallCheck, 
		/// <summary>
		/// Strain of evaluation
		/// </summary>
		StrainCheck, 
		/// <summary>
		/// EQ Equivalent evaluation
		/// </summary>
		EquivalentStress,
		/// <summary>
		/// PSS Evaluation
		/// </summary>
		PlasticStrain
	}

	/// <summary>
	/// Scene view types
	/// </summary>
	public enum SceneViewType
	{
		/// <summary>
		/// Solid mode
		/// </summary>
		Solid,
		/// <summary>
		/// Transparent mode
		/// </summary>
		Transparent,
		/// <summary>
		/// Wireframe mode
		/// </summary>
		Wireframe
	}

	/// <summary>
	/// Data type
	/// </summary>
	public enum DataType
	{
		/// <summary>
		/// Code setup - setup of materials and boundary conditions
		/// </summary>
		cnCodeSetup = 0,
		/// <summary>
		/// material type for import from server
		/// </summary>
		Material	= 1,
		/// <summary>
		/// Cross-section
		/// </summary>
		cnCss		= 2,
		/// <summary>
		/// Project
		/// </summary>
		cnProject	= 3,
		/// <summary>
		/// Connection
		/// </summary>
		cnConn	= 4,
		/// <summary>
		///  Engineering report
		/// </summary>
		cnReportSetup = 5,
		/// <summary>
		/// Bolt
		/// </summary>
		cnBoltAssembly = 6,
	}
	/// <summary>
	/// Task ID
	/// </summary>
	public enum TaskID
	{
		/// <summary>
		/// Project
		/// </summary>
		conProject				= 0,
		/// <summary>
		/// Material
		/// </summary>
		conMaterial				= 1,
		/// <summary>
		/// Cross-Section
		/// </summary>
		conCrossSection			= 2,
		/// <summary>
		/// Connection
		/// </summary>
		conConnectionList		= 3,
		/// <summary>
		/// Bolt assembly
		/// </summary>
		conBoltAssembly			= 4,
	}

	/// <summary>
	/// Each bit marks one data version switch that has been applied; a contract may carry several.
	/// </summary>
	[Flags]
	public enum VersionFlags
	{
		Nothing		= 0,
		SwitchVersion3 = 1,
		SwitchVersion4 = 2,
		SwitchVersion9 = 4,
		SwitchVersion10 = 8,
		SwitchVersion10_1 = 16,
		/// <summary>
		/// Create ConMainBeam and ActiveBeams fields in ConData  
		/// </summary>
		SwitchVersion20 = 32,
		SwitchVersion21 = 64
	}
}

namespace ConModeler
{
	/// <summary>
	/// Process-wide switch read by all callers; setting it affects every connection.
	/// </summary>
	public static class ConModelerDataProviderSingleton
	{
		/// <summary>
		/// use remote solver
		/// </summary>
		public static bool UseRemoteConFemSolver;
	}
}
