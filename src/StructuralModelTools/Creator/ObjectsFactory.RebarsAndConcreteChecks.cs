/*
 * Converts point imperfections, reinforcement bars, stirrups and their shapes from open-model
 * objects into the matching structural-model objects, plus three concrete check handlers that only
 * forward their arguments. The handlers share one signature: they cast the open object and the
 * prepared target, skip the work if either cast fails, copy plain values, and rebuild vectors and
 * points as double-based geometry. Referenced objects such as material, shape, cross-section rebar
 * and position are resolved through CreateSMObject with a member name from MemberElementNamer.
 * Shape types, shape properties and stirrup patterns are resolved through GetReference instead.
 * The small helpers build value objects for hooks, points, rebar points and stirrup patterns.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Message;
using CommonExtensions;
using CI.BasicTypes;
using CI.Geometry3D;
using CI.ServiceTypes;
using CI.StructuralElements.General;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using DotNetServices.Trace;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Model;
using StructuralModelTools.ModelIntegrity;
using System;
using CI.StructuralElements.CrossSections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		/// <summary>
		/// Fills a structural-model point imperfection from its open-model source and returns true.
		/// If either cast fails, nothing is changed and true is still returned, so a mismatched
		/// pair is skipped without a message.
		/// </summary>
		private bool ConvertInitialImperfectionOfPoint(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			GALVENO.StructModel.Structure.InitialImperfectionOfPoint initialImperfectionOfPoint = smObj as GALVENO.StructModel.Structure.InitialImperfectionOfPoint;
			if (initialImperfectionOfPoint != null)
			{
				InitialImperfectionOfPoint initialImperfectionOfPoint2 = openObj as InitialImperfectionOfPoint;
				if (initialImperfectionOfPoint2 != null)
				{
					// CreateSMObject resolves the open object's Point reference. The result is
					// cast with "as", so anything that is not an IPoint3D leaves IPoint3D set to
					// null.
					CI.Geometry3D.IPoint3D p = this.CreateSMObject(creator, initialImperfectionOfPoint2, this.MemberElementNamer.Create(50546, 2), initialImperfectionOfPoint2.Point, openModel, refMap, messages) as CI.Geometry3D.IPoint3D;
					initialImperfectionOfPoint.IPoint3D = p;
					// Each component is cast to double explicitly; the other vector copies in this
					// file use the same pattern.
					initialImperfectionOfPoint.Imperfection = new CI.Geometry3D.Vector3D((double)initialImperfectionOfPoint2.Imperfection.X, (double)initialImperfectionOfPoint2.Imperfection.Y, (double)initialImperfectionOfPoint2.Imperfection.Z);
				}
			}
			return true;
		}

		/// <summary>
		/// A null hook gives null. Only the RebarHookBend subtype is converted, and any other
		/// subtype throws NotSupportedException.
		/// </summary>
		private GALVENO.StructModel.Structure.IRebarHookBase ConvertRebarHook(RebarHookBase hook)
		{
			if (hook == null)
			{
				return null;
			}
			GALVENO.StructModel.Structure.IRebarHookBase result = null;
			if (hook is RebarHookBend)
			{
				result = new GALVENO.StructModel.Structure.RebarHookBend();
				GALVENO.StructModel.Structure.RebarHookBend rebarHookBend = result as GALVENO.StructModel.Structure.RebarHookBend;
				RebarHookBend rebarHookBend2 = hook as RebarHookBend;
				// The direction is rebuilt as a new double-based vector, while bending diameter,
				// length, hook shape and angle are copied unchanged.
				rebarHookBend.DirectionVector = new CI.Geometry3D.Vector3D((double)rebarHookBend2.DirectionVector.X, (double)rebarHookBend2.DirectionVector.Y, (double)rebarHookBend2.DirectionVector.Z);
				rebarHookBend.BendingDiameter = rebarHookBend2.BendingDiameter;
				rebarHookBend.Length = rebarHookBend2.Length;
				rebarHookBend.RebarHookShape = rebarHookBend2.RebarHookShape;
				rebarHookBend.Angle = rebarHookBend2.Angle;
			}
			else
			{
				throw new NotSupportedException();
			}
			return result;
		}

		/// <summary>
		/// Builds a new point from the three components; for example (1, 2, 3) becomes Point3D(1.0,
		/// 2.0, 3.0).
		/// </summary>
		private CI.Geometry3D.IPoint3D ConvertPoint3D(SyneLin.OpenModel.Geometry3D.Point3D point)
		{
			return new CI.Geometry3D.Point3D((double)point.X, (double)point.Y, (double)point.Z);
		}

		/// <summary>
		/// Unlike ConvertPoint3D, this keeps the source Diameter next to the coordinates.
		/// </summary>
		private GALVENO.StructModel.Structure.IRebarPoint3D ConvertRebarPoint3D(RebarPoint3D rebarPoint3D)
		{
			return new GALVENO.StructModel.Structure.RebarPoint3D((double)rebarPoint3D.X, (double)rebarPoint3D.Y, (double)rebarPoint3D.Z, rebarPoint3D.Diameter);
		}

		/// <summary>
		/// Copies the pattern type, the three counts and the boost flag as they are, and rebuilds
		/// OrthogonalMeshArea as a double-based vector.
		/// </summary>
		private GALVENO.StructModel.Structure.IRebarStirrupPattern ConvertRebarStirrupPattern(RebarStirrupPattern rebarStirrupPattern)
		{
			GALVENO.StructModel.Structure.RebarStirrupPattern rebarStirrupPattern2 = new GALVENO.StructModel.Structure.RebarStirrupPattern();
			rebarStirrupPattern2.RebarStirrupPatternType = rebarStirrupPattern.RebarStirrupPatternType;
			rebarStirrupPattern2.NumberOfDiagonalDirections = rebarStirrupPattern.NumberOfDiagonalDirections;
			rebarStirrupPattern2.NumberOfCrossTies = rebarStirrupPattern.NumberOfCrossTies;
			rebarStirrupPattern2.NumberOfCrossTiesForDiagonal = rebarStirrupPattern.NumberOfCrossTiesForDiagonal;
			rebarStirrupPattern2.OrthogonalMeshArea = new CI.Geometry3D.Vector3D((double)rebarStirrupPattern.OrthogonalMeshArea.X, (double)rebarStirrupPattern.OrthogonalMeshArea.Y, (double)rebarStirrupPattern.OrthogonalMeshArea.Z);
			rebarStirrupPattern2.IsBoostEnabled = rebarStirrupPattern.IsBoostEnabled;
			return rebarStirrupPattern2;
		}

		/// <summary>
		/// Rebuilds the shape's Start polyline from the source start point and segments, then
		/// resolves the shape type and properties references. Returns true without changes if
		/// either cast fails.
		/// </summary>
		private bool ConvertRebarShape(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			RebarShape rebarShape = openObj as RebarShape;
			GALVENO.StructModel.Structure.RebarShape rebarShape2 = smObj as GALVENO.StructModel.Structure.RebarShape;
			if (rebarShape2 == null || rebarShape == null)
			{
				return true;
			}
			GALVENO.StructModel.Structure.RebarPolyLine3D rebarPolyLine3D = new GALVENO.StructModel.Structure.RebarPolyLine3D();
			rebarPolyLine3D.StartPoint = this.ConvertRebarPoint3D(rebarShape.Start.StartPoint);
			// rebarPolyLine3D2 is the same instance as rebarPolyLine3D, not a copy.
			GALVENO.StructModel.Structure.RebarPolyLine3D rebarPolyLine3D2 = rebarPolyLine3D;
			// Segments are appended in source order. A line segment carries one rebar point. An
			// arc carries its Point3D as a rebar point and Point3D1 as a plain point.
			foreach (RebarSegment3DBase obj in rebarShape.Start.Segments)
			{
				GALVENO.StructModel.Structure.IRebarSegment3DBase arg = null;
				if (obj is RebarSegment3DLine)
				{
					arg = new GALVENO.StructModel.Structure.RebarSegment3DLine(this.ConvertRebarPoint3D(((RebarSegment3DLine)obj).Point3D));
				}
				else if (obj is RebarSegment3DArc3Pts)
				{
					RebarSegment3DArc3Pts rebarSegment3DArc3Pts = obj as RebarSegment3DArc3Pts;
					arg = new GALVENO.StructModel.Structure.RebarSegment3DArc3Pts(this.ConvertRebarPoint3D(((RebarSegment3DArc3Pts)obj).Point3D), this.ConvertPoint3D(rebarSegment3DArc3Pts.Point3D1));
				}
				else
				{
					// Any other segment subtype stops the conversion here.
					throw new NotSupportedException();
				}
				rebarPolyLine3D2.AddSegment(arg);
			}
			// Start is assigned only after every segment has converted, so a NotSupportedException
			// leaves the target's Start as it was.
			rebarShape2.Start = rebarPolyLine3D2;
			// Shape type and shape properties go through GetReference, not CreateSMObject, so no
			// member name is created for them.
			rebarShape2.RebarShapeTypeRef = this.GetReference(rebarShape.ShapeCodeRef);
			rebarShape2.RebarShapePropertiesRef = this.GetReference(rebarShape.ShapePropertiesRef);
			return true;
		}

		/// <summary>
		/// Fills a general rebar in a fixed order: material, diameter, cleared adjustment, lever
		/// arm, rebar type, shape, cross-section rebar reference, then position reference. Returns
		/// true without changes if either cast fails.
		/// </summary>
		private bool ConvertRebarGeneral(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			RebarGeneral rebarGeneral = openObj as RebarGeneral;
			GALVENO.StructModel.Structure.RebarGeneral rebarGeneral2 = smObj as GALVENO.StructModel.Structure.RebarGeneral;
			if (rebarGeneral2 == null || rebarGeneral == null)
			{
				return true;
			}
			// The material is resolved as IMatReinforcement; any other result type leaves
			// MaterialMember null.
			GALVENO.StructModel.Libraries.Material.IMatReinforcement imatReinforcement = this.CreateSMObject(creator, rebarGeneral, this.MemberElementNamer.Create(19111, 3), rebarGeneral.MaterialReinforcementRef, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMatReinforcement;
			rebarGeneral2.MaterialMember = imatReinforcement;
			GALVENO.StructModel.Structure.RebarGeneral rebarGeneral3 = rebarGeneral2;
			double diameter = (double)rebarGeneral.Diameter;
			rebarGeneral3.Diameter = diameter;
			// Adjustment is cleared on every conversion rather than copied from the source.
			rebarGeneral2.Adjustment = null;
			SyneLin.OpenModel.Geometry3D.Vector3D leverArm = rebarGeneral.LeverArm;
			// A missing lever arm becomes a zero vector, so the target never receives a null lever
			// arm from this method.
			if (leverArm != null)
			{
				rebarGeneral2.LeverArm = new CI.Geometry3D.Vector3D((double)rebarGeneral.LeverArm.X, (double)rebarGeneral.LeverArm.Y, (double)rebarGeneral.LeverArm.Z);
			}
			else
			{
				rebarGeneral2.LeverArm = new CI.Geometry3D.Vector3D(0.0, 0.0, 0.0);
			}
			GALVENO.StructModel.Structure.RebarGeneral rebarGeneral4 = rebarGeneral2;
			RebarGeneralType rebarGeneralType = rebarGeneral.RebarGeneralType;
			rebarGeneral4.RebarGeneralType = rebarGeneralType;
			GALVENO.StructModel.Structure.IRebarShape rebarShape = null;
			rebarShape = (this.CreateSMObject(creator, rebarGeneral, this.MemberElementNamer.Create(51918, 2), rebarGeneral.ShapeRef, openModel, refMap, messages) as GALVENO.StructModel.Structure.IRebarShape);
			rebarGeneral2.MemberRebarShape = rebarShape;
			// The cross-section rebar is attached through the two-argument SetReference with null
			// as the second argument. It is attached only when the result is an IModelItem.
			CI.DataModel.IModelItem modelItem = this.CreateSMObject(creator, rebarGeneral, this.MemberElementNamer.Create(51939, 3), rebarGeneral.CrossSectionRebarRef, openModel, refMap, messages) as CI.DataModel.IModelItem;
			if (modelItem != null)
			{
				rebarGeneral2.SetReference(modelItem, null);
			}
			// The position uses the one-argument SetReference overload, again only for a non-null
			// IModelItem.
			modelItem = (this.CreateSMObject(creator, rebarGeneral, this.MemberElementNamer.Create(51976, 3), rebarGeneral.PositionRef, openModel, refMap, messages) as CI.DataModel.IModelItem);
			if (modelItem != null)
			{
				rebarGeneral2.SetReference(modelItem);
			}
			return true;
		}

		/// <summary>
		/// Same steps as ConvertRebarGeneral, applied to a single rebar; Diameter is assigned
		/// without an explicit cast.
		/// </summary>
		private bool ConvertRebarSingle(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			RebarSingle rebarSingle = openObj as RebarSingle;
			GALVENO.StructModel.Structure.RebarSingle rebarSingle2 = smObj as GALVENO.StructModel.Structure.RebarSingle;
			if (rebarSingle2 == null || rebarSingle == null)
			{
				return true;
			}
			GALVENO.StructModel.Libraries.Material.IMatReinforcement mat = this.CreateSMObject(creator, rebarSingle, this.MemberElementNamer.Create(19111, 3), rebarSingle.MaterialReinforcementRef, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMatReinforcement;
			rebarSingle2.MaterialMember = mat;
			rebarSingle2.Diameter = rebarSingle.Diameter;
			rebarSingle2.Adjustment = null;
			if (rebarSingle.LeverArm != null)
			{
				rebarSingle2.LeverArm = new CI.Geometry3D.Vector3D((double)rebarSingle.LeverArm.X, (double)rebarSingle.LeverArm.Y, (double)rebarSingle.LeverArm.Z);
			}
			else
			{
				// As for general rebars, an absent lever arm is stored as (0, 0, 0).
				rebarSingle2.LeverArm = new CI.Geometry3D.Vector3D(0.0, 0.0, 0.0);
			}
			rebarSingle2.RebarGeneralType = rebarSingle.RebarGeneralType;
			GALVENO.StructModel.Structure.IRebarShape memberRebarShape = null;
			memberRebarShape = (this.CreateSMObject(creator, rebarSingle, this.MemberElementNamer.Create(51918, 2), rebarSingle.ShapeRef, openModel, refMap, messages) as GALVENO.StructModel.Structure.IRebarShape);
			rebarSingle2.MemberRebarShape = memberRebarShape;
			CI.DataModel.IModelItem modelItem = this.CreateSMObject(creator, rebarSingle, this.MemberElementNamer.Create(51939, 3), rebarSingle.CrossSectionRebarRef, openModel, refMap, messages) as CI.DataModel.IModelItem;
			if (modelItem != null)
			{
				rebarSingle2.SetReference(modelItem, null);
			}
			modelItem = (this.CreateSMObject(creator, rebarSingle, this.MemberElementNamer.Create(51976, 3), rebarSingle.PositionRef, openModel, refMap, messages) as CI.DataModel.IModelItem);
			if (modelItem != null)
			{
				rebarSingle2.SetReference(modelItem);
			}
			return true;
		}

		/// <summary>
		/// Fills stirrups like the rebar handlers above but without lever arm or rebar type, and
		/// adds pattern references before the position is set.
		/// </summary>
		private bool ConvertRebarStirrups(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			RebarStirrups rebarStirrups = openObj as RebarStirrups;
			GALVENO.StructModel.Structure.IRebarStirrups irebarStirrups = smObj as GALVENO.StructModel.Structure.IRebarStirrups;
			if (irebarStirrups == null || rebarStirrups == null)
			{
				return true;
			}
			GALVENO.StructModel.Libraries.Material.IMatReinforcement mat = this.CreateSMObject(creator, rebarStirrups, this.MemberElementNamer.Create(19111, 3), rebarStirrups.MaterialReinforcementRef, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMatReinforcement;
			irebarStirrups.MaterialMember = mat;
			irebarStirrups.Diameter = rebarStirrups.Diameter;
			irebarStirrups.Adjustment = null;
			GALVENO.StructModel.Structure.IRebarShape memberRebarShape = null;
			memberRebarShape = (this.CreateSMObject(creator, rebarStirrups, this.MemberElementNamer.Create(51918, 2), rebarStirrups.ShapeRef, openModel, refMap, messages) as GALVENO.StructModel.Structure.IRebarShape);
			irebarStirrups.MemberRebarShape = memberRebarShape;
			CI.DataModel.IModelItem modelItem = this.CreateSMObject(creator, rebarStirrups, this.MemberElementNamer.Create(51939, 3), rebarStirrups.CrossSectionRebarRef, openModel, refMap, messages) as CI.DataModel.IModelItem;
			if (modelItem != null)
			{
				irebarStirrups.SetReference(modelItem, null);
			}
			int i = 0;
			// Each pattern reference is resolved with GetReference and appended in index order.
			// Existing entries in RebarPatterns are kept, and an empty list adds nothing.
			while (i < rebarStirrups.RebarPattern3DRefs.Count)
			{
				irebarStirrups.RebarPatterns.Add(this.GetReference(rebarStirrups.RebarPattern3DRefs[i]));
				i++;
			}
			// The position is resolved after the patterns and attached only if it is an
			// IModelItem.
			modelItem = (this.CreateSMObject(creator, rebarStirrups, this.MemberElementNamer.Create(51976, 3), rebarStirrups.PositionRef, openModel, refMap, messages) as CI.DataModel.IModelItem);
			if (modelItem != null)
			{
				irebarStirrups.SetReference(modelItem);
			}
			return true;
		}

		/// <summary>
		/// Passes every argument unchanged to ConvertConcreteStandardCheckSectionLegacy and returns
		/// its result.
		/// </summary>
		private bool ConvertConcreteStandardCheckSection(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			return this.ConvertConcreteStandardCheckSectionLegacy(creator, openObj, smObj, openModel, refMap, messages);
		}

		/// <summary>
		/// Passes every argument unchanged to ConvertConcreteStagedCheckSectionLegacy and returns
		/// its result.
		/// </summary>
		private bool ConvertConcreteStagedCheckSection(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			return this.ConvertConcreteStagedCheckSectionLegacy(creator, openObj, smObj, openModel, refMap, messages);
		}

		/// <summary>
		/// Passes every argument unchanged to ConvertConcreteMemberDataEc2Legacy and returns its
		/// result.
		/// </summary>
		private bool ConvertConcreteMemberDataEc2(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			return this.ConvertConcreteMemberDataEc2Legacy(creator, openObj, smObj, openModel, refMap, messages);
		}
	}
}
