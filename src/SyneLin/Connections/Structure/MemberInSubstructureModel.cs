/*
 * Provides a connection model tied to one design member of a substructure, plus two wrappers that
 * present an existing plate or rebar as a connection part. The model's constructor builds a
 * MemberInSubstructureModelFactory bound to the model itself and to the given repository, then
 * stores the design member. Each wrapper forwards almost every property and method straight to the
 * part it wraps, so reads and writes go to that part. The one exception is LCS. Each wrapper keeps
 * its own matrix field, so assigning LCS on a wrapper never changes the wrapped part's LCS.
 */
using System;
using System.Collections.Generic;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Serialization.Xml;
using CI.Serialization.Xml.Serializable.Annotation;
using CI.Serialization.Xml.Serializable.BaseTypes;
using CI.Serialization.Xml.Serializable.GraphicModelTypes;
using CI.Serialization.Xml.Serializable.GraphicTypes;
using CI.Serialization.Xml.StreamAccess;
using GALVENO.StructModel.Enums;
using GALVENO.StructModel.Entities;
using GALVENO.StructModel.Load;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Settings;
using SyneLin.Connections.Base;
using SyneLin.Connections.Helpers;
using SyneLin.OpenModel.Model;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data.PlateEditor;

namespace SyneLin.Connections.Structure
{
	/// <summary>
	/// Adds only the design member to what ConnectionModel provides; the factory it sets up numbers
	/// new beams and plates for this model.
	/// </summary>
	public class MemberInSubstructureModel : ConnectionModel, IMemberInSubstructureModel, IConnectionModel
	{
		public MemberInSubstructureModel(IModelItemsRepository repository, IDesignMemberInSubStructure designMember) : base()
		{
			// The factory's constructor reads this model's AllPlates to seed its plate counter, so
			// whatever plates exist at this point decide where new plate Ids start. It runs before
			// DesignMember is assigned.
			Factory = new MemberInSubstructureModelFactory(this, repository);
			this.DesignMember = designMember;
		}

		/// <summary>
		/// Plain storage with no checks, so it holds null if the constructor was given null.
		/// </summary>
		public IDesignMemberInSubStructure DesignMember { 
			get => designMember; 
			set => designMember = value; 
		}

		#region privateFields
		private IDesignMemberInSubStructure designMember;
		#endregion
	}
	public partial class PlateWrapper : IPlate, IWeldable, IConnectionPart
	{
		/// <summary>
		/// wrappedPlate and its Geometry must not be null, because the LCS is built from
		/// Geometry.LCS without a null check.
		/// </summary>
		public PlateWrapper(IPlate wrappedPlate)
		{
			this.wrappedPlate = wrappedPlate;
			// A new Matrix44 built from the plate geometry's LCS becomes the wrapper's own field.
			// Assigning LCS later replaces only this field.
			lcs = new Matrix44(wrappedPlate.Geometry.LCS);
		}
		public IPlate GetWrappedPlate()
		{
			return this.wrappedPlate;
		}

		public ICompoundConnectionPart Assembly => wrappedPlate.Assembly;

		/// <summary>
		/// After LCS has been reassigned on the wrapper, Geometry.LCS can differ from the wrapper's
		/// LCS, since Geometry still comes from the wrapped plate.
		/// </summary>
		public IRegion3D Geometry => wrappedPlate.Geometry;

		public IRegion3D OriginalGeometry => wrappedPlate.OriginalGeometry;
		public IRegion3D Region { get => wrappedPlate.Region; set => wrappedPlate.Region = value; }
		public Plane3D Plane => wrappedPlate.Plane;

		/// <summary>
		/// The only member backed by the wrapper's own state rather than forwarded to the wrapped
		/// plate.
		/// </summary>
		public IMatrix44 LCS { get => lcs; set => lcs = value; }
		public ConnectionPartType PartType { get => wrappedPlate.PartType; set => wrappedPlate.PartType = value; }
		public PlateSurface CenterPlane => wrappedPlate.CenterPlane;
		public PlateSurface UpperPlane => wrappedPlate.UpperPlane;
		public PlateSurface LowerPlane => wrappedPlate.LowerPlane;

		public int PartTypeSequenceNum { get => wrappedPlate.PartTypeSequenceNum; set => wrappedPlate.PartTypeSequenceNum = value; }
		public string OriginalModelId { get => wrappedPlate.OriginalModelId; set => wrappedPlate.OriginalModelId = value; }

		public double Thickness { get => wrappedPlate.Thickness; set => wrappedPlate.Thickness = value; }

		public IList<IWeld> MyWelds => wrappedPlate.MyWelds;

		public bool IsValidForAnalysis { get => wrappedPlate.IsValidForAnalysis; set => wrappedPlate.IsValidForAnalysis = value; }

		public int OperationId => wrappedPlate.OperationId;

		public int OperationSubId => wrappedPlate.OperationSubId;

		public int UniqueId { get => wrappedPlate.UniqueId; set => wrappedPlate.UniqueId = value; }
		public int Id { get => wrappedPlate.Id; set => wrappedPlate.Id = value; }

		public object Parameters { get => wrappedPlate.Parameters; set => wrappedPlate.Parameters = value; }

		public string Name { get => wrappedPlate.Name; set => wrappedPlate.Name = value; }

		public IMaterial Material { get => wrappedPlate.Material; set => wrappedPlate.Material = value; }

		/// <summary>
		/// Reading returns the wrapped plate's own list, so changes to it reach that plate.
		/// Assigning a new list always throws NotSupportedException.
		/// </summary>
		public IList<IPlate> RelatedPlates { get => wrappedPlate.RelatedPlates; set => throw new NotSupportedException(); }

		/// <summary>
		/// All arguments pass through unchanged, and the wrapper's LCS field is not refreshed
		/// afterwards.
		/// </summary>
		public void AdaptPlateGeometry(IScriptExecutionContext context, IConnectionModel model, IRegion2D newGeometry, IDictionary<int, int> edgeConversionTable, IList<int> supportedEdges)
		{
			wrappedPlate.AdaptPlateGeometry(context, model, newGeometry, edgeConversionTable, supportedEdges);
		}

		public BoundingBox3D GetBoundingBox()
		{
			return wrappedPlate.GetBoundingBox();
		}

		public PlateEditorSource GetPlateEditorSource()
		{
			return wrappedPlate.GetPlateEditorSource();
		}

		/// <summary>
		/// A null argument is passed on as null; what it means is decided by the wrapped plate.
		/// </summary>
		public void ResetGeometry(IRegion3D pltGeometry = null)
		{
			wrappedPlate.ResetGeometry(pltGeometry);
		}

		/// <summary>
		/// Only the wrapped plate's geometry changes; the wrapper's separate LCS stays as it was.
		/// </summary>
		public void SetModifiedGeometry(IRegion3D modifiedGeometry)
		{
			wrappedPlate.SetModifiedGeometry(modifiedGeometry);
		}

		#region privateFields
		private IPlate wrappedPlate;
		private IMatrix44 lcs;
		#endregion
	}
	/// <summary>
	/// Follows the same pattern as PlateWrapper, with its own LCS field and every other member
	/// forwarded to the wrapped rebar.
	/// </summary>
	public class RebarWrapper : IRebar, IConnectionPart
	{
		public RebarWrapper(IRebar wrappedRebar)
		{
			this.wrappedRebar = wrappedRebar;
			// A rebar may have no LCS yet; the copy then stays null until it is set.
			if (wrappedRebar.LCS != null)
				lcs = new Matrix44(wrappedRebar.LCS);
		}
		public IRebar GetWrappedRebar()
		{
			return this.wrappedRebar;
		}
		public ICompoundConnectionPart Assembly => wrappedRebar.Assembly;

		/// <summary>
		/// Null whenever the wrapped rebar had no LCS at construction, until something assigns one
		/// here.
		/// </summary>
		public IMatrix44 LCS { get => lcs; set => lcs = value; }
		public ConnectionPartType PartType { get => this.wrappedRebar.PartType; set => wrappedRebar.PartType = value; }

		public string OriginalModelId { get => this.wrappedRebar.OriginalModelId; set => wrappedRebar.OriginalModelId = value; }

		public int OperationId => wrappedRebar.OperationId;

		public int OperationSubId => wrappedRebar.OperationSubId;

		public int UniqueId { get => wrappedRebar.UniqueId; set => wrappedRebar.UniqueId = value; }
		public int Id { get => wrappedRebar.Id; set => wrappedRebar.Id = value; }

		public object Parameters { get => wrappedRebar.Parameters; set => wrappedRebar.Parameters = value; }

		public string Name { get => wrappedRebar.Name; set => wrappedRebar.Name = value; }
		public IMaterial Material { get => wrappedRebar.Material; set => wrappedRebar.Material = value; }
		public double Diameter { get => wrappedRebar.Diameter; set => wrappedRebar.Diameter = value; }

		public int PartTypeSequenceNum { get => wrappedRebar.PartTypeSequenceNum; set => wrappedRebar.PartTypeSequenceNum = value; }
		public bool IsValidForAnalysis { get => wrappedRebar.IsValidForAnalysis; set => wrappedRebar.IsValidForAnalysis = value; }

		/// <summary>
		/// Forwards to the wrapped rebar and does not use the wrapper's LCS field.
		/// </summary>
		public BoundingBox3D GetBoundingBox()
		{
			return wrappedRebar.GetBoundingBox();
		}

		#region privateFields
		private IRebar wrappedRebar;
		private IMatrix44 lcs;
		#endregion
	}
}
