/*
 * Builds dimension lines, angular dimensions and dashed auxiliary lines for the item currently
 * selected in a design model and adds them to a target data model. ExecuteTask first removes
 * everything listed in the shared cache from the previous pass, then picks a 3D or 2D path
 * depending on whether a 3D model is present. Each path sets the three scale fields from the
 * member size and, for the design task, tests which attribute-bearing groups contain the selected
 * part, load effect or reinforcement to choose a drawing routine. Most routines fetch string-keyed
 * point sets from a presenter and hand them to DrawDimensionLinesFromDictionaryData, which merges
 * collinear segments by direction into multi-level dimension lines. Wall routines build
 * DimLineLinearVM entities directly from the region outline. The scale fields must be set before
 * any drawing routine runs, because the dimension entities multiply their arrow size and dimension
 * position by one of them.
 */
namespace DRDModeler.DRDPlugIn.Service.Scene3D;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GiCL2D;
using CI.GraphicModel;
using CI.GraphicModel.DataModelExtensions;
using CI.Math;
using CI.SceneDrw2D;
using DRDModeler.DRDPlugIn.Service;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Wrapper;
using SyneLin.DRDesignPresenter;
using SyneLin.Presentation.Scene3D;
using PrideZa.Translation;
using static SyneLin.DRDesign.DRDesignCmdTypes;
using Point = System.Windows.Point;

/// <summary>
/// Class for building dimension lines in 2D and 3D scenes.
/// </summary>
internal class AddDimensionLines_DALMETIX : ISceneBuilderTask<IDRDesignDataRepository, DRDSceneBuilderSetup>
{
	/// <summary>
	/// Scale factors recomputed on every ExecuteTask pass as fixed fractions of the member's
	/// dimension-to-calculation scale divided by three. For example, a presenter scale of 3 gives
	/// 1, so this field becomes 0.5, scaleMEM becomes 1 and scaleOP becomes 0.75.
	/// </summary>
	private double scaleBP;
	/// <summary>
	/// Scale used by nearly every dimension entity this class creates, including the wall, bearing
	/// plate, stirrup and dictionary-driven lines.
	/// </summary>
	private double scaleMEM;
	/// <summary>
	/// Scale used only by the opening border dimension lines, so opening dimensions come out at
	/// three quarters of the member dimension size.
	/// </summary>
	private double scaleOP;

	/// <summary>
	/// Initializes a new instance of the <see cref="AddDimensionLines_DALMETIX"/> class.
	/// </summary>
	public AddDimensionLines_DALMETIX()
	{
	}

	/// <summary>
	/// Entry point of the scene builder task. The cache is owned by the caller and persists between
	/// calls. It holds every item this task added last time, so the task can replace its own output
	/// without touching other items in the target.
	/// </summary>
	public void ExecuteTask(
		IDRDesignDataRepository source,
		DRDSceneBuilderSetup setup,
		IDataModel target,
		List<IModelItem> cache)
	{
		// Old items are removed from the target before the list is cleared. Clearing first would
		// lose the references and leave stale dimension lines in the scene.
		if (cache.Count > 0)
		{
			target.RemoveDataElements(cache);
			cache.Clear();
		}

		// A missing 3D model selects the 2D path. The 2D path returns on its own if the 2D model
		// is also null, so a repository with neither model draws nothing after the cache is
		// emptied.
		if (source.DRDesignOperations.DRDesignModel3D == null)
			ExecuteTask2D(source, setup, target, cache);
		else
			ExecuteTask3D(source, setup, target, cache);
	}

	/// <summary>
	/// 3D variant of the dispatch. It reads the 3D model and, only for the design task, tests the
	/// groups that contain the selected member part, then the selected load effect, then the
	/// selected reinforcement. Each matching category adds its own entities, so several categories
	/// can contribute in one pass.
	/// </summary>
	private void ExecuteTask3D(
		IDRDesignDataRepository source,
		DRDSceneBuilderSetup setup,
		IDataModel target,
		List<IModelItem> cache)
	{
		var model = source.DRDesignOperations.DRDesignModel3D;

		// With dimension lines switched off the method returns after ExecuteTask has already
		// removed the previous lines, so switching the option off clears them from the scene.
		if (!setup.DrawSetup.DrawDimensionLines)
		{
			return;
		}

		// Set scaling factors for dimension lines
		var scale = DRModel3DPresenter.GetDimensionToCalcScale(model.Member, true) / 3;
		// The three fields keep the ratio 0.5 : 1 : 0.75 whatever the member size, so only the
		// overall magnitude follows the model.
		this.scaleBP = 0.5 * scale;
		this.scaleMEM = 1 * scale;
		this.scaleOP = 0.75 * scale;

		// Check if the main task is the design task
		if (setup.DrawSetup.ActualTaskID == TaskIdent.mDRDDesign)
		{
			// The wall Z offset is passed as the yOffset argument for openings, bearing plates,
			// line supports and distributed point supports, but not for hangings or point
			// supports, which fall back to 0.
			double zOffset = model.GetWallZOffsetFromModel3D(null);
			// Where returns a lazy sequence, so every Any call below enumerates the member's
			// groups again against the current ActualMemberPartId.
			var masterGroup = model.Member.Groups.Where(g => g.Members.Any(m => m.OperationId == setup.DrawSetup.ActualMemberPartId));
			if (masterGroup == null)
				return;

			var _01 = masterGroup.Any(g => g.HasAttribute<IMember1DParam>());
			var _02 = model.Member.Groups.FirstOrDefault(g => g.OperationId == setup.DrawSetup.ActualMemberPartId && g.HasAttribute<FrameJointAttribute>());
			var _02Atr = _02 != null ? _02.GetAttribute<FrameJointAttribute>() : null;
			if (_02Atr != null && _02Atr.Members != null)
			{
				foreach (var _022 in _02Atr.Members)
				{
				}
			}

			// Wall dimensions are drawn only when the selected part is a SweptSolid3DConstant with
			// a wall parameter. The first attribute of that part is taken as the wall region.
			var _03 = masterGroup.Any(g => g.HasAttribute<IWallParam>());
			if (_03)
			{
				// Check if it is a wall
				var _031 = model.Member.Parts.FirstOrDefault(p => p.OperationId == setup.DrawSetup.ActualMemberPartId);
				if (_031 != null && _031 is SweptSolid3DConstant)
				{
					// It is a wall
					var masterComponent = _031 as ModelBase;
					IWallParam wallParam = model.Member.GetWallParamByOperationId(masterComponent.OperationId);
					if (wallParam != null)
					{
						var attributes = masterComponent.GetAttributesOfType<object>().ToList();
						if (attributes.Count > 0)
						{
							// The cast yields null when the first attribute is not a DRDRegion3D.
							// Both wall routines return early on a null wall.
							var wall = attributes.FirstOrDefault() as DRDRegion3D;
							// ShapeCode 2 selects the rectangular routine and 1 the general
							// routine; any other code draws no wall dimensions here.
							if (wallParam.ShapeCode == 2)
							{
								this.DrawDimensionLinesForWallRectangular(setup, source, target, wall, cache, wallParam);
							}
							else if (wallParam.ShapeCode == 1)
							{
								this.DrawDimensionLinesForWallGeneral(setup, source, target, wall, cache);
							}
						}
					}
				}
			}

			// Unlike the other checks, this one looks at every group of the member rather than
			// only the groups holding the selected part. Any opening in the member therefore
			// requests opening dimensions for the selected part id.
			var _04 = model.Member.Groups.Any(g => g.HasAttribute<IOpeningParam>());
			if (_04)
			{
				// It is an opening 
				this.DrawDimensionLinesFor3D(setup, source, target, cache, null, CreateOpeningCommandGuid, setup.DrawSetup.ActualMemberPartId, zOffset);
			}

			var _05 = model.Member.Groups.Any(g => g.HasAttribute<IDappedEndParam>());
			// Hanging dimensions are requested without an offset, so the default yOffset of 0
			// applies.
			var _06 = masterGroup.Any(g => g.HasAttribute<IHangingParam>());
			if (_06)
			{
				// It is a hanging
				this.DrawDimensionLinesFor3D(setup, source, target, cache, null, CreateHangingCommandGuid, setup.DrawSetup.ActualMemberPartId);
			}

			var _07 = masterGroup.Any(g => g.HasAttribute<IFixingDeviceParam>());
			var _08 = masterGroup.Any(g => g.HasAttribute<IRectBearingPlateParam>());
			// The bearing parameter travels as the generic parameter argument.
			// DrawDimensionLinesFor3D adds its depth line only when the object is a
			// RectBearingPlateWrp.
			if (_08)
			{
				IRectBearingPlateParam bearing = model.Member.GetRectBearingPlateByOperationId(setup.DrawSetup.ActualMemberPartId);
				this.DrawDimensionLinesFor3D(setup, source, target, cache, bearing, CreateRectBearingPlateCommandGuid, setup.DrawSetup.ActualMemberPartId, zOffset);
			}

			var _09 = masterGroup.Any(g => g.HasAttribute<IPointSupportParam>());
			if (_09)
			{
				this.DrawDimensionLinesFor3D(setup, source, target, cache, null, CreatePointSupportCommandGuid, setup.DrawSetup.ActualMemberPartId);
			}

			var _10 = masterGroup.Any(g => g.HasAttribute<ILineSupportParam>());
			if (_10)
			{
				this.DrawDimensionLinesFor3D(setup, source, target, cache, null, CreateLineSupportCommandGuid, setup.DrawSetup.ActualMemberPartId, zOffset);
			}

			var _11 = masterGroup.Any(g => g.HasAttribute<IPointSupportDistributedParam>());
			if (_11)
			{
				this.DrawDimensionLinesFor3D(setup, source, target, cache, null, CreatePointSupportDistributedCommandGuid, setup.DrawSetup.ActualMemberPartId, zOffset);
			}

			var _12 = masterGroup.Any(g => g.HasAttribute<IPartiallyLoadedAreaParam>());
			var _13 = masterGroup.Any(g => g.HasAttribute<IDiaphragmParam>());

			// Load-effect dimensions need a calculation case matching the selected load case id.
			// Analysis cases are skipped, and only point and line load impulses produce lines.
			if (model.Cases.Count > 0)
			{
				var _14 = model.Cases.OfType<IDRCalcCase3D>().FirstOrDefault(x => (x as ModelBase).OperationId == setup.DrawSetup.ActualIdLoadCase);

				if (_14 != null && _14.CalcCaseType != CalcCaseType.Analysis)
				{
					//dim lines for point and line impulse
					var _15 = _14.Impulses.FirstOrDefault(x => x.OperationId == setup.DrawSetup.ActualIdOfLoadEffect);
					if (_15 is PointLoadImpulse3D)
					{
						// The impulse's own GeometricPositionZ is the offset, while the point set
						// is requested with the selected member part id.
						this.DrawDimensionLinesFor3D(setup, source, target, cache, null, CreatePointLoadCommandGuid, setup.DrawSetup.ActualMemberPartId, _15.GeometricPositionZ);
					}

					if (_15 is LineLoadImpulse3D)
					{
						this.DrawDimensionLinesFor3D(setup, source, target, cache, null, CreateLineLoadCommandGuid, setup.DrawSetup.ActualMemberPartId, _15.GeometricPositionZ);
					}
				}
			}

			if (model.Member.Reinforcements.Count > 0)
			{
				// The selected reinforcement and the groups that contain it are looked up by
				// ActualReinforcementId. The groups decide which reinforcement command's dimension
				// points are drawn.
				var _16 = model.Member.Reinforcements.FirstOrDefault(x => x.OperationId == setup.DrawSetup.ActualReinforcementId);
				var _17 = model.Member.Groups.Where(g => g.Members.Any(m => m.OperationId == setup.DrawSetup.ActualReinforcementId));

				if (_16 != null && _17 != null)
				{
					var attributesY = new List<IMemberAttributes>() { _16 };
					// The offset is the smallest Y found on the selected reinforcement's
					// attributes, as computed by the static helper.
					var yOffset = StaticHelperMethodsFor3DScene.GetMinYValueFromAttributes(attributesY);

					// 3D reinf
					if (_16 is Stirrup2D)
					{
						this.DrawDimensionLinesForStirrups(setup, source, target, cache, _16 as Stirrup2D);
					}

					var _18 = _17.Any(g => g.HasAttribute<IInclinedReinfBarParam>());

					var _19 = _17.Any(g => g.HasAttribute<IGroupReinfBarsParam>());
					if (_19)
					{
						this.DrawDimensionLinesFor3D(setup, source, target, cache, null, CreateGroupReinfBarsCommandGuid, setup.DrawSetup.ActualReinforcementId, yOffset);
					}

					var _20 = _17.Any(g => g.HasAttribute<IReinforcementNetParam>() && g.HasAttribute<BarDesignData>());
					if (_20)
					{
						// Reinforcement nets are dimensioned only when the same group also carries
						// BarDesignData. The point set is requested with the member part id, not
						// the reinforcement id.
						this.DrawDimensionLinesFor3D(setup, source, target, cache, null, CreateReinforcementNetWholeWallCommandGuid, setup.DrawSetup.ActualMemberPartId, yOffset);
					}
				}
			}
		}
	}

	/// <summary>
	/// 2D variant of the dispatch. It reads the 2D model and splits the design task by the kind of
	/// tree item selected: geometry items get member, wall, opening, support and similar
	/// dimensions, calc-case items get load impulse dimensions, and reinforcement items get stirrup
	/// and bar dimensions.
	/// </summary>
	private void ExecuteTask2D(
		IDRDesignDataRepository source,
		DRDSceneBuilderSetup setup,
		IDataModel target,
		List<IModelItem> cache)
	{
		var model = source.DRDesignOperations.DRDesignModel2D; ;

		// Returns when there is no 2D model or dimension lines are switched off. The previous
		// lines are already gone at this point.
		if (model == null || !setup.DrawSetup.DrawDimensionLines)
		{
			return;
		}

		// Set scaling factors for dimension lines
		var scale = DRModel2DPresenter.GetDimensionToCalcScale(model.Member, true) / 3;
		this.scaleBP = 0.5 * scale;
		this.scaleMEM = 1 * scale;
		this.scaleOP = 0.75 * scale;

		// Check if the main task is the design task
		if (setup.DrawSetup.ActualTaskID == TaskIdent.mDRDDesign)
		{
			// Geometry dimensions are drawn only when the selected tree node belongs to a geometry
			// group.
			if (setup.DrawSetup.TreeDescriptor != null && DRDTypeIds.IsItemGeometryType(setup.DrawSetup.TreeDescriptor.GroupIdentifier))
			{
				// For a wall viewed outside the real 3D scene mode the offset stays 0. Otherwise a
				// wall or member helper supplies the offset that places the lines beside the
				// member.
				var yOffset = 0d;
				var typeOfMember = model.Member.GetMemberType();
				if (setup.DrawSetup.MainSceneMode == MainSceneMode.Mode3DReal || typeOfMember != DRDType.Wall)
				{
					yOffset = typeOfMember == DRDType.Wall ? StaticHelperMethodsFor3DScene.GetYOffsetForWallDimension(model) : StaticHelperMethodsFor3DScene.GetYOffsetForMemberDimension(model);
				}

				var masterGroup = model.Member.Groups.Where(g => g.Members.Any(m => m.OperationId == setup.DrawSetup.ActualMemberPartId));
				if (masterGroup == null)
					return;

				// A 1D member is dimensioned through the member-1D command with the selected part
				// id.
				var _01 = masterGroup.Any(g => g.HasAttribute<IMember1DParam>());
				if (_01)
				{
					// It is a member 1D
					this.DrawDimensionLines(setup, source, target, cache, CreateMember1DCommandGuid, setup.DrawSetup.ActualMemberPartId, yOffset);
				}

				// Dim line for frame joint
				var _020 = model.Member.Groups.FirstOrDefault(g => g.OperationId == setup.DrawSetup.ActualMemberPartId && g.HasAttribute<FrameJointAttribute>());
				var _02Atr = _020 != null ? _020.GetAttribute<FrameJointAttribute>() : null;

				// Each member listed on the frame joint attribute of the selected group is
				// dimensioned as a 1D member under its own Id, using the same offset as the
				// selected part.
				if (_02Atr != null && _02Atr.Members != null)
				{
					foreach (var _022 in _02Atr.Members)
					{
						this.DrawDimensionLines(setup, source, target, cache, CreateMember1DCommandGuid, _022.Id, yOffset);
					}
				}

				var _02 = masterGroup.Any(g => g.HasAttribute<IWallParam>());
				if (_02)
				{
					// Check if it is a wall
					var _021 = model.Member.Parts.FirstOrDefault(p => p.OperationId == setup.DrawSetup.ActualMemberPartId);
					// Walls in the 2D model are Wall2D parts. The same first-attribute region and
					// ShapeCode choice as in the 3D path follows.
					if (_021 != null && _021 is Wall2D)
					{
						// It is a wall
						var masterComponent = _021 as ModelBase;
						IWallParam wallParam = model.Member.GetWallParamByOperationId(masterComponent.OperationId);
						if (wallParam != null)
						{
							var attributes = masterComponent.GetAttributesOfType<object>().ToList();
							if (attributes.Count > 0)
							{
								var wall = attributes.FirstOrDefault() as DRDRegion3D;
								if (wallParam.ShapeCode == 2)
								{
									this.DrawDimensionLinesForWallRectangular(setup, source, target, wall, cache, wallParam);
								}
								else if (wallParam.ShapeCode == 1)
								{
									this.DrawDimensionLinesForWallGeneral(setup, source, target, wall, cache);
								}
							}
						}
					}
				}

				// As in the 3D path, any opening group in the member triggers opening dimensions
				// for the selected part id.
				var _03 = model.Member.Groups.Any(g => g.HasAttribute<IOpeningParam>());
				if (_03)
				{
					// It is an opening
					this.DrawDimensionLines(setup, source, target, cache, CreateOpeningCommandGuid, setup.DrawSetup.ActualMemberPartId, yOffset);
				}

				var _04 = model.Member.Groups.Any(g => g.HasAttribute<IDappedEndParam>());
				if (_04)
				{
					this.DrawDimensionLines(setup, source, target, cache, CreateDappedEndCommandGuid, setup.DrawSetup.ActualMemberPartId, yOffset);
				}

				var _05 = masterGroup.Any(g => g.HasAttribute<IHangingParam>());
				if (_05)
				{
					// It is a hanging
					this.DrawDimensionLines(setup, source, target, cache, CreateHangingCommandGuid, setup.DrawSetup.ActualMemberPartId);
				}

				var _06 = masterGroup.Any(g => g.HasAttribute<IFixingDeviceParam>());
				if (_06)
				{
					this.DrawDimensionLines(setup, source, target, cache, CreateFixingDeviceCommandGuid, setup.DrawSetup.ActualMemberPartId, yOffset);
				}

				var _07 = masterGroup.Any(g => g.HasAttribute<IRectBearingPlateParam>());
				if (_07)
				{
					// Bearing plates use the dedicated 2D routine, which adds a thickness line.
					// The routine is called only when a bearing parameter is found for the
					// selected part id.
					IRectBearingPlateParam bearing = model.Member.GetRectBearingPlateByOperationId(setup.DrawSetup.ActualMemberPartId);
					if (bearing != null)
					{
						this.DrawDimensionLinesForBearingPlate2D(setup, source, target, cache, bearing);
					}
				}

				var _08 = masterGroup.Any(g => g.HasAttribute<IPointSupportParam>());
				if (_08)
				{
					this.DrawDimensionLines(setup, source, target, cache, CreatePointSupportCommandGuid, setup.DrawSetup.ActualMemberPartId);
				}

				var _09 = masterGroup.Any(g => g.HasAttribute<ILineSupportParam>());
				if (_09)
				{
					this.DrawDimensionLines(setup, source, target, cache, CreateLineSupportCommandGuid, setup.DrawSetup.ActualMemberPartId, yOffset);
				}

				var _10 = masterGroup.Any(g => g.HasAttribute<IPointSupportDistributedParam>());
				if (_10)
				{
					this.DrawDimensionLines(setup, source, target, cache, CreatePointSupportDistributedCommandGuid, setup.DrawSetup.ActualMemberPartId, yOffset);
				}

				var _11 = masterGroup.Any(g => g.HasAttribute<IPartiallyLoadedAreaParam>());
				if (_11)
				{
					this.DrawDimensionLines(setup, source, target, cache, CreatePartiallyLoadedAreaCommandGuid, setup.DrawSetup.ActualMemberPartId, yOffset);
				}

				var _12 = masterGroup.Any(g => g.HasAttribute<IDiaphragmParam>());
				if (_12)
				{
					this.DrawDimensionLines(setup, source, target, cache, CreateDiaphragmCommandGuid, setup.DrawSetup.ActualMemberPartId, yOffset);
				}
			}

			// Load effects are drawn only when the selected tree node is a calculation-case item
			// and the model has cases. The point set here is requested with the impulse's own
			// OperationId.
			if (setup.DrawSetup.TreeDescriptor != null && DRDTypeIds.IsItemCalcCaseType(setup.DrawSetup.TreeDescriptor.GroupIdentifier) && model.Cases.Count > 0)
			{
				var _13 = model.Cases.OfType<IDRCalcCase2D>().FirstOrDefault(x => (x as ModelBase).OperationId == setup.DrawSetup.ActualIdLoadCase);

				if (_13 != null && _13.CalcCaseType != CalcCaseType.Analysis)
				{
					// dim lines for point and line impulse
					var _14 = _13.Impulses.FirstOrDefault(x => x.OperationId == setup.DrawSetup.ActualIdOfLoadEffect);
					if (_14 is PointLoadImpulse2D)
					{
						// dim lines for point imput
						this.DrawDimensionLines(setup, source, target, cache, CreatePointLoadCommandGuid, _14.OperationId);
					}

					if (_14 is LineLoadImpulse2D)
					{
						this.DrawDimensionLines(setup, source, target, cache, CreateLineLoadCommandGuid, _14.OperationId);
					}
				}
			}

			// Reinforcement dimensions require a reinforcement tree node and at least one
			// reinforcement on the member.
			if (setup.DrawSetup.TreeDescriptor != null && DRDTypeIds.IsItemReinforcementType(setup.DrawSetup.TreeDescriptor.GroupIdentifier) && model.Member.Reinforcements.Count > 0)
			{
				var _15 = model.Member.Reinforcements.FirstOrDefault(x => x.OperationId == setup.DrawSetup.ActualReinforcementId);
				var _16 = model.Member.Groups.Where(g => g.Members.Any(m => m.OperationId == setup.DrawSetup.ActualReinforcementId));

				if (_15 != null && _16 != null)
				{
					var attributesY = new List<IMemberAttributes>() { _15 };
					// The offset is the minimum Y of the selected reinforcement's attributes. It
					// is used for inclined bars and bar groups, while stirrups compute their own
					// offset.
					var yOffset = StaticHelperMethodsFor3DScene.GetMinYValueFromAttributes(attributesY);

					// 2D reinf
					if (_15 is Stirrup2D)
					{
						this.DrawDimensionLinesForStirrups(setup, source, target, cache, _15 as Stirrup2D);
					}

					var _17 = _16.Any(g => g.HasAttribute<IInclinedReinfBarParam>());
					if (_17)
					{
						this.DrawDimensionLines(setup, source, target, cache, CreateInclinedReinfBarCommandGuid, setup.DrawSetup.ActualReinforcementId, yOffset);
					}

					var _18 = _16.Any(g => g.HasAttribute<IGroupReinfBarsParam>());
					if (_18)
					{
						this.DrawDimensionLines(setup, source, target, cache, CreateGroupReinfBarsCommandGuid, setup.DrawSetup.ActualReinforcementId, yOffset);
					}
				}
			}
		}
	}

	/// <summary>
	/// Chooses between the 2D and 3D bearing plate routines with the same test ExecuteTask uses:
	/// the presence of a 3D model.
	/// </summary>
	private void DrawDimensionLinesForBearingPlate(
		DRDSceneBuilderSetup setup,
		IDRDesignDataRepository source,
		IDataModel target,
		List<IModelItem> cache,
		IRectBearingPlateParam bearing)
	{
		if (source.DRDesignOperations.DRDesignModel3D == null)
			this.DrawDimensionLinesForBearingPlate2D(setup, source, target, cache, bearing);
		else
			this.DrawDimensionLinesForBearingPlate3D(setup, source, target, cache, bearing);
	}

	/// <summary>
	/// Draws the bearing plate's shape dimensions at the plate's lower face, a depth line across
	/// the plate, and a vertical line from the member offset level up to the plate. The depth line
	/// and the vertical line read the first "shape" point list, which needs at least two points.
	/// </summary>
	private void DrawDimensionLinesForBearingPlate3D(
		DRDSceneBuilderSetup setup,
		IDRDesignDataRepository source,
		IDataModel target,
		List<IModelItem> cache,
		IRectBearingPlateParam bearing)
	{
		IDictionary<string, IDictionary<int, IList<Point3D>>> allDimPointsAsSets = DRModel3DPresenter.GetDimensionLinePoints(source.DRDesignOperations.DRDesignModel3D,
			CreateRectBearingPlateCommandGuid,
			bearing.OperationId);
		if (allDimPointsAsSets != null)
		{
			Vector3D dimShowPlane = new Vector3D(0, 1, 0);
			double zOffset = (bearing.MasterComponent as SweptSolid3DConstant).GeometricOffsetZ;
			double geometricPositionZ = bearing.GeometricPositionZ;
			// The lower face lies half the depth below the plate's position above the member
			// offset. For example, depth 0.2, offset 1.0 and position 0.5 give -0.1 + 1.0 + 0.5 =
			// 1.4.
			var yOffset = -bearing.Depth / 2 + zOffset + geometricPositionZ;

			this.DrawDimensionLinesFromDictionaryData(target, cache, allDimPointsAsSets, dimShowPlane, yOffset, this.scaleMEM);

			if (allDimPointsAsSets.TryGetValue("shape", out var xpoints))
			{
				// In this 2D-style point list, Y holds the plan coordinate, so it is placed into Z
				// of the 3D points below.
				IList<Point3D> gpoints = xpoints.Values.FirstOrDefault();
				var vecX = -(gpoints[1].X - gpoints[0].X);
				// The show-plane vector points from the second shape point back to the first. This
				// turns the depth dimension toward the plate's own edge.
				var vecZ = -(gpoints[1].Y - gpoints[0].Y);
				Vector3D plane = new Vector3D(vecX, 0, vecZ);
				// The depth line stands at the second shape point and runs from the lower face to
				// the upper face. With the numbers above, that is from 1.4 to 1.6.
				Point3D p1 = new Point3D(gpoints[1].X, -(bearing.Depth / 2) + zOffset + geometricPositionZ, gpoints[1].Y);
				Point3D p2 = new Point3D(gpoints[1].X, (bearing.Depth / 2) + zOffset + geometricPositionZ, gpoints[1].Y);
				var de = this.GetDimensionLineLinearEntity(p1, p2, plane, this.scaleMEM);
				target.AddDataElement(de);
				cache.Add(de);
			}

			var points = xpoints.Values.FirstOrDefault();

			// Sloupek
			double plateHeight = bearing.GeometricPositionZ + zOffset;
			// The vertical line is drawn at the plate's PositionOnEdge along X, at the plan
			// coordinate of the first shape point.
			var edgeX = bearing.PositionOnEdge;
			var posY = points[0].Y;
			// The length works out to minus GeometricPositionZ. For example, offset 1.0 and
			// position 0.5 give plateHeight 1.5, length -0.5 and show-plane vector (0.5, 0, 0).
			var sloupekL = zOffset - plateHeight;
			Vector3D plane2 = new Vector3D(Math.Abs(sloupekL), 0, 0);
			Point3D sloupekPointStart = new Point3D(edgeX, zOffset, posY);
			Point3D sloupekPointEnd = new Point3D(edgeX, plateHeight, posY);

			// A plate resting at the offset level has zero height, so no vertical dimension is
			// added for it.
			if (zOffset != plateHeight)
			{
				var sloupek = this.GetDimensionLineLinearEntity(sloupekPointStart, sloupekPointEnd, plane2, this.scaleMEM);
				target.AddDataElement(sloupek);
				cache.Add(sloupek);
			}
		}
	}

	/// <summary>
	/// 2D bearing plate variant. It draws the shape dimensions on the front face of the master part
	/// and adds a line across the part's thickness at the second shape point.
	/// </summary>
	private void DrawDimensionLinesForBearingPlate2D(
		DRDSceneBuilderSetup setup,
		IDRDesignDataRepository source,
		IDataModel target,
		List<IModelItem> cache,
		IRectBearingPlateParam bearing)
	{
		IDictionary<string, IDictionary<int, IList<System.Windows.Point>>> allDimPointsAsSets = DRModel2DPresenter.GetDimensionLinePoints(source.DRDesignOperations.DRDesignModel2D,
			CreateRectBearingPlateCommandGuid,
			bearing.OperationId);
		if (allDimPointsAsSets != null)
		{
			Vector3D dimShowPlane = new Vector3D(0, 1, 0);
			// The offset puts the lines on the face half the master part's thickness away. A
			// thickness of 0.3 gives -0.15.
			double yOffset = -(bearing.MasterComponent as MemberPart2D).Thickness / 2;
			this.DrawDimensionLinesFromDictionaryData(target, cache, allDimPointsAsSets, dimShowPlane, yOffset, this.scaleMEM);

			if (allDimPointsAsSets.TryGetValue("shape", out var xpoints))
			{
				IList<System.Windows.Point> gpoints = xpoints.Values.FirstOrDefault();
				var vecX = -(gpoints[1].X - gpoints[0].X);
				var vecZ = -(gpoints[1].Y - gpoints[0].Y);
				Vector3D plane = new Vector3D(vecX, 0, vecZ);
				// The thickness line runs from -t/2 to +t/2 in Y, where t is the master part's
				// thickness. The 2D point's Y becomes the 3D Z, as in the dictionary drawing
				// routine.
				Point3D p1 = new Point3D(gpoints[1].X, -((bearing.MasterComponent as MemberPart2D).Thickness / 2), gpoints[1].Y);
				Point3D p2 = new Point3D(gpoints[1].X, (bearing.MasterComponent as MemberPart2D).Thickness / 2, gpoints[1].Y);
				var de = this.GetDimensionLineLinearEntity(p1, p2, plane, this.scaleMEM);
				target.AddDataElement(de);
				cache.Add(de);
			}
		}
	}

	/// <summary>
	/// Draws one row of linear dimension lines per point row supplied by the presenter for the
	/// selected stirrup group. Each row is pushed further out than the one before. It reads the 2D
	/// model whichever path called it.
	/// </summary>
	private void DrawDimensionLinesForStirrups(
		DRDSceneBuilderSetup setup,
		IDRDesignDataRepository source,
		IDataModel target,
		List<IModelItem> cache,
		Stirrup2D actualReinf)
	{
		var model = source.DRDesignOperations.DRDesignModel2D;
		var groupOfStrirrupsParam = model.Member.GetGroupStirrupsByOperationId(setup.DrawSetup.ActualReinforcementId);
		System.Windows.Point[][] allDimPointsAsSets = null;
		string[][] labels = null;
		IPolyLine2D dimShowPlane = null;
		System.Windows.Point middlePoint = default;

		// The presenter fills the point rows, labels, show plane and middle point through ref
		// arguments and returns whether anything applies. Only the point rows and labels are used
		// here.
		if (DRModel2DPresenter.GetInputStirrupDimLinesParameters(model, groupOfStrirrupsParam, ref allDimPointsAsSets, ref labels, ref dimShowPlane, ref middlePoint))
		{
			// Dim lines
			Vector3D dimShowPlaneForStirrup = new Vector3D(0, 1, 0);
			double yOffsetForStirrup = -0;

			if (actualReinf.HasAttribute<Reinforcement2DGeometry>())
			{
				// The first row sits in front of the stirrup by 0.7 times the widest geometry
				// bound. A width of 0.2 gives -0.14. A stirrup without Reinforcement2DGeometry
				// starts at 0.
				yOffsetForStirrup =
					-(actualReinf.GetAttributesOfType<Reinforcement2DGeometry>().Max(sh => sh.Geometry.Bounds.Width) * 0.7);
			}

			for (int i = 0; i < allDimPointsAsSets.Length; i++)
			{
				var item = allDimPointsAsSets[i];

				for (int j = 0; j < (item.Length - 1); j++)
				{
					var pt1 = item[j];
					var pt2 = item[j + 1];
					Point3D p1 = new Point3D(item[j].X, yOffsetForStirrup, item[j].Y);
					Point3D p2 = new Point3D(item[j + 1].X, yOffsetForStirrup, item[j + 1].Y);
					string label = null;
					try
					{
						// A missing label row or column leaves the label null, so that segment
						// keeps its default label instead of failing.
						label = labels[i][j];
					}
					catch
					{
					}

					// The PLConverter becomes the unit converter for the displayed length, and the
					// label, when present, overrides the entity name.
					var de = this.GetDimensionLineLinearEntity(p1, p2, dimShowPlaneForStirrup, this.scaleMEM, null, new PLConverter(), label);
					target.AddDataElement(de);
					cache.Add(de);
				}

				// Moving by one layer offset per row stacks consecutive rows instead of drawing
				// them on top of each other.
				yOffsetForStirrup += -DimLineLinearVM.GetOffsetOfLayer(this.scaleMEM);
			}
		}
	}

	/// <summary>
	/// Requests the dimension points for a command and operation id from the 2D presenter and draws
	/// them at yOffset. The end points of every wall outline in the member are passed on as
	/// collision points for the dimension entities.
	/// </summary>
	private void DrawDimensionLines(DRDSceneBuilderSetup setup, IDRDesignDataRepository source, IDataModel target, List<IModelItem> cache, Guid commandGuid, int operationId, double yOffset = 0)
	{
		var model = source.DRDesignOperations.DRDesignModel2D; ;
		// Each wall region contributes the end point of every outline segment. For a closed
		// outline this is each vertex once.
		IList<IPoint3D> wallPoints = new List<IPoint3D>(); // Get points of wall borders

		foreach (var part in model.Member.Parts)
		{
			if (part != null && part is Wall2D)
			{
				var masterComponent = part as ModelBase;
				IWallParam wallParam = model.Member.GetWallParamByOperationId(masterComponent.OperationId);
				if (wallParam != null)
				{
					var attributes = masterComponent.GetAttributesOfType<object>().ToList();
					if (attributes.Count > 0)
					{
						var region = attributes.FirstOrDefault() as DRDRegion3D;
						var polyline = region.Region.Outline;
						var segments = polyline.Segments;
						foreach (var s in segments)
						{
							wallPoints.Add(s.EndPoint);
						}
					}
				}
			}
		}

		var allDimPointsAsSets = DRModel2DPresenter.GetDimensionLinePoints(model,
			commandGuid,
			operationId);
		if (allDimPointsAsSets != null)
		{
			Vector3D dimShowPlane = new Vector3D(0, 1, 0);
			this.DrawDimensionLinesFromDictionaryData(target, cache, allDimPointsAsSets, dimShowPlane, yOffset, this.scaleMEM, wallPoints);
		}
	}

	/// <summary>
	/// Draws dimension lines in the 3D scene for the given command and operation.
	/// </summary>
	/// <param name="setup">The scene builder setup.</param>
	/// <param name="source">The data repository containing the model and member data.</param>
	/// <param name="target">The data model to which the dimension line entities will be added.</param>
	/// <param name="cache">A list to cache the created dimension line entities.</param>
	/// <param name="parameter">An optional parameter of the dimensioned item.</param>
	/// <param name="commandGuid">The identifier of the command which created the item.</param>
	/// <param name="operationId">The operation identifier of the item.</param>
	/// <param name="yOffset">The offset of the dimension lines in the Y direction.</param>
	private void DrawDimensionLinesFor3D(
		DRDSceneBuilderSetup setup,
		IDRDesignDataRepository source,
		IDataModel target,
		List<IModelItem> cache,
		object parameter,
		Guid commandGuid,
		int operationId,
		double yOffset = 0)
	{
		var model = source.DRDesignOperations.DRDesignModel3D;

		IDictionary<string, IDictionary<int, IList<Point3D>>> allDimPointsAsSets = null;
		IList<IPoint3D> wallPoints = new List<IPoint3D>(); // Get points of wall borders

		// For a bearing plate wrapper, the point sets are fetched here so the depth line can be
		// drawn first. The fetched sets are reused below instead of being requested again.
		if (parameter != null && parameter is RectBearingPlateWrp bearingWrp)
		{
			allDimPointsAsSets = DRModel3DPresenter.GetDimensionLinePoints(model,
				commandGuid,
				operationId);

			if (allDimPointsAsSets != null)
			{
				double zOffset = (bearingWrp.MasterComponent as SweptSolid3DConstant).GeometricOffsetZ;
				double geometricPositionZ = bearingWrp.GeometricPositionZ;

				if (allDimPointsAsSets.TryGetValue("shape", out var xpoints))
				{
					IList<Point3D> gpoints = xpoints.Values.FirstOrDefault();
					var vecX = -(gpoints[1].X - gpoints[0].X);
					// Unlike the 2D-style bearing routines, these are true 3D points, so the plan
					// coordinate is read from Z.
					var vecZ = -(gpoints[1].Z - gpoints[0].Z);
					Vector3D plane = new Vector3D(vecX, 0, vecZ);
					Point3D p1 = new Point3D(gpoints[1].X, -bearingWrp.Depth / 2 + zOffset + geometricPositionZ, gpoints[1].Z);
					Point3D p2 = new Point3D(gpoints[1].X, bearingWrp.Depth / 2 + zOffset + geometricPositionZ, gpoints[1].Z);
					var de = this.GetDimensionLineLinearEntity(p1, p2, plane, this.scaleMEM);
					target.AddDataElement(de);
					cache.Add(de);
				}
			}
		}

		// Wall borders
		foreach (var part in model.Member.Parts)
		{
			if (part != null && part is SweptSolid3DConstant)
			{
				var masterComponent = part as ModelBase;
				IWallParam wallParam = model.Member.GetWallParamByOperationId(masterComponent.OperationId);
				if (wallParam != null)
				{
					var attributes = masterComponent.GetAttributesOfType<object>().ToList();
					if (attributes.Count > 0)
					{
						var region = attributes.FirstOrDefault() as DRDRegion3D;
						var polyline = region.Region.Outline;
						var segments = polyline.Segments;
						foreach (var s in segments)
						{
							wallPoints.Add(s.EndPoint);
						}
					}
				}
			}
		}

		// Only one presenter call is made per invocation: either the bearing branch above made it,
		// or this one does.
		if (allDimPointsAsSets == null)
		{
			allDimPointsAsSets = DRModel3DPresenter.GetDimensionLinePoints(model,
				commandGuid,
				operationId);
		}

		if (allDimPointsAsSets != null)
		{
			Vector3D dimShowPlane = new Vector3D(0, 1, 0);

			// For general walls - accessing level above the mids 
			if (allDimPointsAsSets.TryGetValue("y-position", out var points))
			{
				foreach (var point in points.Values)
				{
					for (int i = 0; i < point.Count - 1; i++)
					{
						Point3D p1 = new Point3D(point[i].X, point[i].Y, point[i].Z);
						Point3D p2 = new Point3D(point[i + 1].X, point[i + 1].Y, point[i + 1].Z);

						if (p1.Y != p2.Y)
						{
							// The show-plane vector points along X with the height difference as
							// its length. For example, Y values 0 and 2.5 give dist -2.5 and
							// vector (2.5, 0, 0). yOffset ends up as the start Y of the last such
							// pair.
							var dist = point[i].Y - point[i + 1].Y;
							yOffset = point[i].Y;
							Vector3D plane2 = new Vector3D(Math.Abs(dist), 0, 0);
							var de2 = this.GetDimensionLineLinearEntity(p1, p2, plane2, this.scaleMEM);
							target.AddDataElement(de2);
							cache.Add(de2);
						}
					}
				}
			}

			this.DrawDimensionLinesFromDictionaryData(target, cache, allDimPointsAsSets, dimShowPlane, yOffset, this.scaleMEM);
		}
	}

	/// <summary>
	/// Builds a single-segment linear dimension from sp to ep. Its coordinate system comes from the
	/// segment direction and the given show-plane vector. Arrow size, dimension position and
	/// extension-line offset are multiplied by scale, so a scale of 0.5 halves each default. The
	/// label override goes into Name, and the converter replaces the default only when one is
	/// given.
	/// </summary>
	private DimLineLinearVM GetDimensionLineLinearEntity(
		IPoint3D sp,
		IPoint3D ep,
		Vector3D dimShowPlane,
		double scale,
		IList<IPoint3D> collicionPoints = null,
		BaseLengthConverter converter = null,
		string overwriteLabel = null)
	{
		// The points are cast to Point3D for the subtraction. Callers in this class pass Point3D
		// instances.
		var v = (Point3D)ep - (Point3D)sp;
		var pls = new List<IList<IPoint3D>>();
		var pl = new List<IPoint3D>() { sp, ep };
		pls.Add(pl);
		DimLineLinearVM dloEnt = new DimLineLinearVM(pls);
		dloEnt.LCS = new Matrix44(v, dimShowPlane);
		dloEnt.ArrowSize *= scale;
		dloEnt.DimensionPosition *= scale;
		dloEnt.ExtensionLineOffset *= scale;
		dloEnt.Name = overwriteLabel;
		dloEnt.OppositeSide = true;
		dloEnt.CollisionPoints = collicionPoints;

		if (converter != null)
		{
			dloEnt.UnitConverter = converter;
		}

		return dloEnt;
	}

	/// <summary>
	/// Same as the single-segment builder, but takes several point chains and a ready-made
	/// coordinate system. The dictionary routines and the plate-editor style outline use it to draw
	/// one multi-level dimension per direction.
	/// </summary>
	private DimLineLinearVM GetMultiDimensionLineEntity(IList<IList<IPoint3D>> dimPoints, Matrix44 dimShowPlane, double scale, IList<IPoint3D> collicionPoints = null, BaseLengthConverter converter = null, string overwriteLabel = null)
	{
		DimLineLinearVM dloEnt = new DimLineLinearVM(dimPoints);

		dloEnt.LCS = dimShowPlane;
		dloEnt.ArrowSize *= scale;
		dloEnt.DimensionPosition *= scale;
		dloEnt.ExtensionLineOffset *= scale;
		dloEnt.Name = overwriteLabel;
		dloEnt.OppositeSide = true;
		dloEnt.CollisionPoints = collicionPoints;

		if (converter != null)
		{
			dloEnt.UnitConverter = converter;
		}

		return dloEnt;
	}

	/// <summary>
	/// Builds an angular dimension from a centre point, a base point and an angle, with a fixed (0,
	/// 1, 0) vector. Its arrow size, position and extension-line offset are scaled like those of
	/// the linear entities.
	/// </summary>
	private DimLineAngularVM GetDimensionLineAngularEntity(
		IPoint3D cp,
		IPoint3D bp,
		double angle,
		double scale)
	{
		DimLineAngularVM dloEnt = new DimLineAngularVM(cp, bp, angle, new Vector3D(0, 1, 0));
		dloEnt.ArrowSize *= scale;
		dloEnt.DimensionPosition *= scale;
		dloEnt.ExtensionLineOffset *= scale;
		return dloEnt;
	}

	/// <summary>
	/// Creates a one-segment dashed line in the palette's auxiliary colour with width 1 and an
	/// empty name. The dictionary routines request Dashed3 for axis lines.
	/// </summary>
	private AuxiliaryLineVM GetAuxiliaryLineEntity(IPoint3D sp, IPoint3D ep, LinePattern linePattern = LinePattern.Dashed1)
	{
		var color = new PaletteSettingData().AuxiliaryVisible;
		return new AuxiliaryLineVM(new List<IPolyLine3D>() { new PolyLine3D(new List<ISegment3D>() { new LineSegment3D(sp, ep) }) }, color, 1f, string.Empty, linePattern);
	}

	/// <summary>
	/// Overload for 3D point sets, whose coordinates are used as they are. Segments from the shape,
	/// position, "cssLeft" and "cssRight" sets are merged by direction into dimMap, and one
	/// multi-level dimension is then emitted per direction. Axis sets become dashed auxiliary lines
	/// and angle sets become angular dimensions. Each list in a set is read as a polyline, so n
	/// points give n - 1 segments.
	/// </summary>
	private void DrawDimensionLinesFromDictionaryData(IDataModel target, List<IModelItem> cache, IDictionary<string, IDictionary<int, IList<Point3D>>> allDimPoints, Vector3D dimShowPlane, double yOffset, double scale, IList<IPoint3D> collicionPoints = null)
	{
		Dictionary<Vector3D, IList<IList<IPoint3D>>> dimMap = new Dictionary<Vector3D, IList<IList<IPoint3D>>>();

		if (allDimPoints.TryGetValue(DRModel2DPresenter.GetShapeDimPointsStr(), out var points))
		{
			foreach (var item in points.Values)
			{
				for (int i = 0; i < (item.Count - 1); i++)
				{
					Point3D pt1 = new Point3D(item[i].X, item[i].Y, item[i].Z);
					Point3D pt2 = new Point3D(item[i + 1].X, item[i + 1].Y, item[i + 1].Z);
					AddDimensionIntoMap(dimShowPlane, dimMap, pt1, pt2);
				}
			}
		}

		if (allDimPoints.TryGetValue(DRModel2DPresenter.GetPositionDimPointsStr(), out points))
		{
			foreach (var item in points.Values)
			{
				for (int i = 0; i < (item.Count - 1); i++)
				{
					Point3D pt1 = new Point3D(item[i].X, item[i].Y, item[i].Z);
					Point3D pt2 = new Point3D(item[i + 1].X, item[i + 1].Y, item[i + 1].Z);
					AddDimensionIntoMap(dimShowPlane, dimMap, pt1, pt2);
				}
			}
		}

		if (allDimPoints.TryGetValue("cssLeft", out points))
		{
			foreach (var item in points.Values)
			{
				for (int i = 0; i < (item.Count - 1); i++)
				{
					Point3D pt1 = new Point3D(item[i].X, item[i].Y, item[i].Z);
					Point3D pt2 = new Point3D(item[i + 1].X, item[i + 1].Y, item[i + 1].Z);
					AddDimensionIntoMap(dimShowPlane, dimMap, pt1, pt2);
				}
			}
		}

		if (allDimPoints.TryGetValue("cssRight", out points))
		{
			foreach (var item in points.Values)
			{
				for (int i = 0; i < (item.Count - 1); i++)
				{
					Point3D pt1 = new Point3D(item[i].X, item[i].Y, item[i].Z);
					Point3D pt2 = new Point3D(item[i + 1].X, item[i + 1].Y, item[i + 1].Z);
					AddDimensionIntoMap(dimShowPlane, dimMap, pt1, pt2);
				}
			}
		}

		// All linear segments must be in the map before this loop runs. Emitting earlier would
		// split one direction into several separate dimension entities.
		foreach (var dimPoints in dimMap)
		{
			Matrix44 lcs = new Matrix44(dimPoints.Key, dimShowPlane);
			// The first matrix is built only to get its Z axis, which then serves as the second
			// vector of the entity's coordinate system together with the chain direction.
			DimLineVM de = this.GetMultiDimensionLineEntity(dimPoints.Value, new Matrix44(dimPoints.Key, lcs.AxisZ), scale, collicionPoints);
			target.AddDataElement(de);
			cache.Add(de);
		}

		if (allDimPoints.TryGetValue(DRModel2DPresenter.GetAxisDimPointsStr(), out points))
		{
			// Only two-point lists are drawn as axis lines. Lists of any other length are skipped.
			foreach (var item in points.Values.Where(p => p.Count == 2))
			{
				Point3D pt1 = new Point3D(item[0].X, item[0].Y, item[0].Z);
				Point3D pt2 = new Point3D(item[1].X, item[1].Y, item[1].Z);
				AuxiliaryLineVM lineEnt = this.GetAuxiliaryLineEntity(pt1, pt2, LinePattern.Dashed3);
				target.AddDataElement(lineEnt);
				cache.Add(lineEnt);
			}
		}

		if (allDimPoints.TryGetValue(DRModel2DPresenter.GetAngleDimPointsStr(), out points))
		{
			// An angle entry holds the circle centre, a base point, and in the third point's X the
			// angle value. That value is negated before use, so 30 becomes -30.
			foreach (var item in points.Values.Where(p => p.Count == 3))
			{
				if (item != null)
				{
					Point3D pt1 = new Point3D(item[0].X, item[0].Y, item[0].Z); // circle middle
					Point3D pt2 = new Point3D(item[1].X, item[1].Y, item[1].Z);
					var angle = -item[2].X;
					var de = this.GetDimensionLineAngularEntity(pt1, pt2, angle, scale);
					target.AddDataElement(de);
					cache.Add(de);
				}
			}
		}
	}

	/// <summary>
	/// Overload for 2D point sets. Each 2D point (X, Y) becomes the 3D point (X, yOffset, Y), which
	/// puts every dimension in the horizontal plane at the given offset. Apart from that, the order
	/// and the grouping match the 3D overload.
	/// </summary>
	private void DrawDimensionLinesFromDictionaryData(IDataModel target, List<IModelItem> cache, IDictionary<string, IDictionary<int, IList<Point>>> allDimPoints, Vector3D dimShowPlane, double yOffset, double scale, IList<IPoint3D> collicionPoints = null)
	{
		Dictionary<Vector3D, IList<IList<IPoint3D>>> dimMap = new Dictionary<Vector3D, IList<IList<IPoint3D>>>();

		if (allDimPoints.TryGetValue(DRModel2DPresenter.GetShapeDimPointsStr(), out var points))
		{
			foreach (var item in points.Values)
			{
				for (int i = 0; i < (item.Count - 1); i++)
				{
					// With yOffset -0.15, the 2D point (2, 1) becomes (2, -0.15, 1).
					Point3D pt1 = new Point3D(item[i].X, yOffset, item[i].Y);
					Point3D pt2 = new Point3D(item[i + 1].X, yOffset, item[i + 1].Y);
					AddDimensionIntoMap(dimShowPlane, dimMap, pt1, pt2);
				}
			}
		}

		if (allDimPoints.TryGetValue(DRModel2DPresenter.GetPositionDimPointsStr(), out points))
		{
			foreach (var item in points.Values)
			{
				for (int i = 0; i < (item.Count - 1); i++)
				{
					Point3D pt1 = new Point3D(item[i].X, yOffset, item[i].Y);
					Point3D pt2 = new Point3D(item[i + 1].X, yOffset, item[i + 1].Y);
					AddDimensionIntoMap(dimShowPlane, dimMap, pt1, pt2);
				}
			}
		}

		if (allDimPoints.TryGetValue("cssLeft", out points))
		{
			double colisionYPlane = yOffset;
			foreach (var item in points.Values)
			{
				for (int i = 0; i < (item.Count - 1); i++)
				{
					Point3D pt1 = new Point3D(item[i].X, colisionYPlane, item[i].Y);
					Point3D pt2 = new Point3D(item[i + 1].X, colisionYPlane, item[i + 1].Y);
					AddDimensionIntoMap(dimShowPlane, dimMap, pt1, pt2);
				}
			}
		}

		if (allDimPoints.TryGetValue("cssRight", out points))
		{
			double colisionYPlane = yOffset;
			foreach (var item in points.Values)
			{
				for (int i = 0; i < (item.Count - 1); i++)
				{
					Point3D pt1 = new Point3D(item[i].X, colisionYPlane, item[i].Y);
					Point3D pt2 = new Point3D(item[i + 1].X, colisionYPlane, item[i + 1].Y);
					AddDimensionIntoMap(dimShowPlane, dimMap, pt1, pt2);
				}
			}
		}

		foreach (var dimPoints in dimMap)
		{
			Matrix44 lcs = new Matrix44(dimPoints.Key, dimShowPlane);
			DimLineVM de = this.GetMultiDimensionLineEntity(dimPoints.Value, new Matrix44(dimPoints.Key, lcs.AxisZ), scale, collicionPoints);
			target.AddDataElement(de);
			cache.Add(de);
		}

		if (allDimPoints.TryGetValue(DRModel2DPresenter.GetAxisDimPointsStr(), out points))
		{
			foreach (var item in points.Values.Where(p => p.Count == 2))
			{
				Point3D pt1 = new Point3D(item[0].X, yOffset, item[0].Y);
				Point3D pt2 = new Point3D(item[1].X, yOffset, item[1].Y);
				AuxiliaryLineVM lineEnt = this.GetAuxiliaryLineEntity(pt1, pt2, LinePattern.Dashed3);
				target.AddDataElement(lineEnt);
				cache.Add(lineEnt);
			}
		}

		if (allDimPoints.TryGetValue(DRModel2DPresenter.GetAngleDimPointsStr(), out points))
		{
			foreach (var item in points.Values.Where(p => p.Count == 3))
			{
				if (item != null)
				{
					Point3D pt1 = new Point3D(item[0].X, yOffset, item[0].Y); // circle middle
					Point3D pt2 = new Point3D(item[1].X, yOffset, item[1].Y);
					var angle = -item[2].X;
					var de = this.GetDimensionLineAngularEntity(pt1, pt2, angle, scale);
					target.AddDataElement(de);
					cache.Add(de);
				}
			}
		}
	}

	/// <summary>
	/// Adds the segment pt1→pt2 to the chain list kept for its normalized direction. Opposite
	/// directions therefore land under different keys. The segment is appended to the last chain of
	/// that direction when its points continue that chain's extent along the local X axis;
	/// otherwise it starts a new chain. Points are added in pairs, so chains repeat shared joint
	/// points.
	/// </summary>
	private static void AddDimensionIntoMap(Vector3D dimShowPlane, Dictionary<Vector3D, IList<IList<IPoint3D>>> dimMap, Point3D pt1, Point3D pt2)
	{
		Vector3D vec = pt2 - pt1;

		// The coordinate system is built from the unnormalized direction before it is normalized.
		// It is only used to project points onto its X axis.
		Matrix44 lcs = new Matrix44(vec, dimShowPlane);

		vec = vec.Normalize;

		// must be different points
		if (pt1.X.IsEqual(pt2.X) && pt1.Y.IsEqual(pt2.Y) && pt1.Z.IsEqual(pt2.Z))
		{
			return;
		}

		// add point into dictionary
		if (!dimMap.TryGetValue(vec, out var dimPointsSet))
		{
			dimPointsSet = new List<IList<IPoint3D>>();
			dimMap.Add(vec, dimPointsSet);
		}

		if (dimPointsSet.Count == 0)
		{
			dimPointsSet.Add(new List<IPoint3D>());
		}

		// Only the most recent chain of a direction is tested. A segment that would fit an earlier
		// chain still starts a new one.
		IList<IPoint3D> points = dimPointsSet.Last();

		if (points.Count > 0)
		{
			// test, if line can be connected
			List<double> testXpoints = new List<double>();
			foreach (var p in points)
			{
				testXpoints.Add(lcs.TransformToLCS(p).X);
			}

			testXpoints.Add(lcs.TransformToLCS(pt1).X);
			testXpoints.Add(lcs.TransformToLCS(pt2).X);
			double min = double.MaxValue, max = double.MinValue;
			bool first = true;
			bool bothPointMatches = true;
			// Each projected value must reach or pass the current maximum, or reach or pass the
			// current minimum; a value strictly inside the range breaks the chain. For example, a
			// chain at X 0, 2 accepts the segment 2→5 (values 2 and 5 only extend it), but the
			// segment 1→3 gives 1, which lies between 0 and 2, so a new chain starts.
			foreach (var p in testXpoints)
			{
				if (first)
				{
					min = p;
					max = p;
					first = false;
					continue;
				}

				// The upper test comes first. A value equal to the minimum after the range has
				// grown, for example 0 after 0 and 2, fails here and breaks the chain.
				if (p.IsGreaterOrEqual(min))
				{
					if (p.IsGreaterOrEqual(max))
					{
						max = p;
						continue;
					}
					else
					{
						bothPointMatches = false;
						break;
					}
				}

				if (p.IsLesserOrEqual(max))
				{
					if (p.IsLesserOrEqual(min))
					{
						min = p;
						continue;
					}
					else
					{
						bothPointMatches = false;
						break;
					}
				}
			}

			if (!bothPointMatches)
			{
				points = new List<IPoint3D>();
				dimPointsSet.Add(points);
			}

			points.Add(pt1);
			points.Add(pt2);
		}
		else
		{
			points.Add(pt1);
			points.Add(pt2);
		}
	}

	/// <summary>
	/// Dimensions a rectangular wall. Outlines with fewer than three segments are ignored. Anything
	/// beyond a plain four-sided outline with zero offsets goes to the plate-editor style outline
	/// dimensions. Otherwise it draws three lines: along the first segment, along the second
	/// segment, and across the thickness at the end of the second segment.
	/// </summary>
	private void DrawDimensionLinesForWallRectangular(DRDSceneBuilderSetup setup, IDRDesignDataRepository source, IDataModel target, DRDRegion3D wall, List<IModelItem> cache, IWallParam wallParam)
	{
		if (wall is null || wall.Region.Outline.Segments.Count() < 3)
			return;

		if (wall.Region.Outline.Segments.Count() > 4 || !wallParam.Offset1.IsZero() || !wallParam.Offset2.IsZero())
		{
			// custom shape of rectangular wall
			this.DrawDimensionLinesForWallRectangularEdgeCut(source, target, wall, cache);
			return;
		}
		else
		{
			var model = source.DRDesignOperations.DRDesignModel3D;
			var data = target;
			var thickness = wall.Thickness;
			// In steps 0 and 1 the segment end points are moved to the wall face half the
			// thickness below the region plane. For example, with thickness 0.3, Y drops by 0.15.
			for (int i = 0; i < 3; i++)
			{
				IList<IPoint3D> pointsColl = new List<IPoint3D>();
				// The thickness line starts and ends at the second segment's end point, spread
				// from -t/2 to +t/2 in Y, where t is the wall thickness. With t = 0.3 it runs from
				// -0.15 to +0.15 around that point.
				if (i == 2)
				{
					Point3D colP1 = new Point3D(wall.Region.Outline.Segments.ElementAt(1).EndPoint);
					Point3D colP2 = new Point3D(wall.Region.Outline.Segments.ElementAt(1).EndPoint);
					colP1.Y -= thickness / 2;
					colP2.Y += thickness / 2;
					pointsColl.Add(colP1);
					pointsColl.Add(colP2);
				}
				else
				{
					Point3D colP1 = new Point3D(wall.Region.Outline.Segments.ElementAt(i).StartPoint);
					Point3D colP2 = new Point3D(wall.Region.Outline.Segments.ElementAt(i).EndPoint);
					colP1.Y -= thickness / 2;
					colP2.Y -= thickness / 2;
					pointsColl.Add(colP1);
					pointsColl.Add(colP2);
				}

				IList<IList<IPoint3D>> pl0 = new List<IList<IPoint3D>>();
				pl0.Add(pointsColl);
				DimLineLinearVM dloEnt = new DimLineLinearVM(pl0);
				dloEnt.OppositeSide = true;
				// Each line gets a coordinate system matching its direction in the wall region: X
				// for the first edge, Z for the second, Y for the thickness. Only the first line
				// is drawn on the opposite side.
				if (i == 0)
				{
					dloEnt.LCS = new Matrix44(wall.Region.LCS.VecX, wall.Region.LCS.VecZ);
					dloEnt.OppositeSide = true;
				}
				else if (i == 1)
				{
					dloEnt.LCS = new Matrix44(wall.Region.LCS.VecZ, wall.Region.LCS.VecX);
					dloEnt.OppositeSide = false;
				}
				else if (i == 2)
				{
					dloEnt.LCS = new Matrix44(wall.Region.LCS.VecY, wall.Region.LCS.VecZ);
					dloEnt.OppositeSide = false;
				}

				// Only arrow size and dimension position are scaled here. The extension-line
				// offset keeps its default, unlike entities made by GetDimensionLineLinearEntity.
				dloEnt.ArrowSize *= this.scaleMEM;
				dloEnt.DimensionPosition *= this.scaleMEM;
				data.AddDataElement(dloEnt);
				cache.Add(dloEnt);
			}
		}
	}

	/// <summary>
	/// Rectangular walls with cut edges or offsets reuse the outline dimensioning done for plate
	/// outlines.
	/// </summary>
	private void DrawDimensionLinesForWallRectangularEdgeCut(IDRDesignDataRepository source, IDataModel target, DRDRegion3D wall, List<IModelItem> cache)
	{
		this.OutlineDimensionLines_LikePlateEditor(target, wall, cache);
	}

	/// <summary>
	/// Projects the wall outline into the wall's X/Z plane and lets the 2D drawing helper compute
	/// outline dimensions in a temporary Scene2D. Each resulting multi-level dimension is then
	/// mapped back into global coordinates. The outline's segment end points serve as collision
	/// points.
	/// </summary>
	private void OutlineDimensionLines_LikePlateEditor(IDataModel target, DRDRegion3D wall, List<IModelItem> cache)
	{
		var outlinePoints = new List<IPoint3D>();
		foreach (ISegment3D segment in wall.Region.Outline.Segments)
		{
			outlinePoints.Add(segment.EndPoint);
		}

		var mat = new Matrix44(wall.Region.LCS.VecX, wall.Region.LCS.VecZ);
		// The second argument of Convert is passed as false.
		var path2D = CI.Geometry2D.ConvertorGeometry2DToPath2D.Convert(CI.Geometry3D.GeomOperation.ConvertTo2D(mat, wall.Region.Outline), false);
		var aaa = new Scene2D();
		GALVENO.UI.Presentation2D.DrawingHelper.DrawOutlineDimension(aaa, path2D);
		foreach (var item in aaa.SceneItems)
		{
			if (item is Scene2D.DimMultiLevel dimLinearMulti)
			{
				IList<IList<IPoint3D>> dimLinearMultiArray = new List<IList<IPoint3D>>();
				foreach (var dimLinedMultiLine in dimLinearMulti.DimMulti)
				{
					// Lines with fewer than two points carry no length and are left out of the
					// converted dimension.
					if (dimLinedMultiLine.Length > 1)
					{
						IList<IPoint3D> dimLinearMultiLineArray = new List<IPoint3D>(dimLinedMultiLine.Length);
						dimLinearMultiArray.Add(dimLinearMultiLineArray);

						foreach (var pointWCS in dimLinedMultiLine)
						{
							// Helper points lie in the local plane, so Z is set to 0 before
							// transforming back with the same matrix used for the projection.
							dimLinearMultiLineArray.Add(mat.TransformToGCS(new Point3D(pointWCS.X, pointWCS.Y, 0d)));
						}
					}
				}

				// The direction of the whole multi-level dimension is taken from the first two
				// points of its first line, so at least one line must have survived the filter
				// above.
				var a = dimLinearMultiArray[0];
				Vector3D v = new Vector3D(a[1].X - a[0].X, a[1].Y - a[0].Y, a[1].Z - a[0].Z);
				// A near-zero first step (1e-10 or less) gives no usable direction, and that
				// dimension group is skipped.
				if (v.Magnitude > 1e-10)
				{
					Matrix44 dimShowPlane = new Matrix44(v, new Vector3D(0, 1, 0));
					DimLineVM de = this.GetMultiDimensionLineEntity(dimLinearMultiArray, new Matrix44(v, dimShowPlane.AxisZ), this.scaleMEM, outlinePoints);
					target.AddDataElement(de);
					cache.Add(de);
				}
			}
		}

		return;
	}

	/// <summary>
	/// Dimensions a general wall. Outlines with fewer than three segments are ignored, and outlines
	/// of more than ten segments get bounding-box dimensions only. Otherwise every segment gets a
	/// horizontal and a vertical projection line, one thickness line is drawn at the rightmost
	/// start point, and dashed auxiliary boxes outline both faces.
	/// </summary>
	private void DrawDimensionLinesForWallGeneral(DRDSceneBuilderSetup setup, IDRDesignDataRepository source, IDataModel target, DRDRegion3D wall, List<IModelItem> cache)
	{
		if (wall is null || wall.Region.Outline.Segments.Count() < 3)
			return;

		if (wall.Region.Outline.Segments.Count() > 10)
		{
			this.DrawDimensionLinesForWallGeneralBorder(source, target, wall, cache);
			return;
		}

		var thickness = wall.Thickness;
		var data = target;
		// p1 ends up at the segment start with the largest X. Because the comparison uses >=, a
		// later start with equal X replaces an earlier one. It marks where the thickness line
		// goes.
		Point3D p1 = new Point3D(wall.Region.Outline.Segments.FirstOrDefault().StartPoint);
		foreach (var segment in wall.Region.Outline.Segments)
		{
			IList<IPoint3D> pointsColl = new List<IPoint3D>();
			Point3D colP1 = new Point3D(segment.StartPoint);
			Point3D colP2 = new Point3D(segment.EndPoint);
			colP1.Y -= thickness / 2;
			colP2.Y -= thickness / 2;

			if (colP1.X >= p1.X)
			{
				p1.X = colP1.X;
				p1.Y = colP1.Y;
				p1.Z = colP1.Z;
			}

			// Lowering the start Z to the end Z flattens the first line to its horizontal extent.
			// For example, the segment (0,0,3)→(4,0,0) with thickness 0.2 becomes
			// (0,-0.1,0)→(4,-0.1,0), which measures 4.
			if (colP1.Z.IsGreater(colP2.Z))
				colP1.Z = colP2.Z;
			pointsColl.Add(colP1);
			pointsColl.Add(colP2);

			IList<IList<IPoint3D>> pl0 = new List<IList<IPoint3D>>();
			pl0.Add(pointsColl);
			DimLineLinearVM dloEnt = new DimLineLinearVM(pl0);
			dloEnt.LCS = new Matrix44(wall.Region.LCS.VecX, wall.Region.LCS.VecY);

			dloEnt.OppositeSide = true;
			dloEnt.ArrowSize *= this.scaleMEM;
			dloEnt.DimensionPosition *= this.scaleMEM;
			data.AddDataElement(dloEnt);
			cache.Add(dloEnt);

			pointsColl = new List<IPoint3D>();
			colP1 = new Point3D(segment.StartPoint);
			colP2 = new Point3D(segment.EndPoint);
			colP1.Y -= thickness / 2;
			colP2.Y -= thickness / 2;
			// Moving the start X to the end X leaves only the vertical extent. For example, the
			// segment (0,0,0)→(4,0,3) becomes (4,-0.1,0)→(4,-0.1,3), which measures 3. Segments
			// that do not rise keep their start point.
			if (colP1.Z.IsLesser(colP2.Z))
				colP1.X = colP2.X;
			pointsColl.Add(colP1);
			pointsColl.Add(colP2);

			IList<IList<IPoint3D>> pl1 = new List<IList<IPoint3D>>();
			pl1.Add(pointsColl);
			DimLineLinearVM dloEnt2 = new DimLineLinearVM(pl1);
			dloEnt2.LCS = new Matrix44(wall.Region.LCS.VecZ, wall.Region.LCS.VecY);

			dloEnt2.OppositeSide = true;
			dloEnt2.ArrowSize *= this.scaleMEM;
			dloEnt2.DimensionPosition *= this.scaleMEM;
			data.AddDataElement(dloEnt2);
			cache.Add(dloEnt2);
		}

		// The thickness line runs from p1 by one full thickness in +Y. p1 already sits on the
		// lower face when it came from a shifted start point.
		Point3D pOut = new Point3D(p1);
		pOut.Y += thickness;
		IList<IPoint3D> pointsColl2 = new List<IPoint3D>();
		pointsColl2.Add(p1);
		pointsColl2.Add(pOut);
		IList<IList<IPoint3D>> pl2 = new List<IList<IPoint3D>>();
		pl2.Add(pointsColl2);
		DimLineLinearVM dloEnt3 = new DimLineLinearVM(pl2);
		dloEnt3.OppositeSide = false;
		dloEnt3.LCS = new Matrix44(wall.Region.LCS.VecY, wall.Region.LCS.VecZ);

		dloEnt3.ArrowSize *= this.scaleMEM;
		dloEnt3.DimensionPosition *= this.scaleMEM;
		data.AddDataElement(dloEnt3);
		cache.Add(dloEnt3);

		// Auxiliaty lines
		var boundaryPoints = StaticHelperMethodsFor3DScene.GetBoundaryPoints(wall.Region.Outline as PolyLine3D);
		IList<IPolyLine3D> lines = new List<IPolyLine3D>();
		var lineSeg1 = new LineSegment3D(boundaryPoints[0], boundaryPoints[1]);
		var lineSeg2 = new LineSegment3D(boundaryPoints[1], boundaryPoints[2]);
		var lineSeg3 = new LineSegment3D(boundaryPoints[2], boundaryPoints[3]);
		var lineSeg4 = new LineSegment3D(boundaryPoints[3], boundaryPoints[0]);

		var pl = new PolyLine3D(new List<ISegment3D>() { lineSeg1, lineSeg2, lineSeg3, lineSeg4 });
		foreach (var l in pl.Segments)
		{
			l.StartPoint.Y -= thickness / 2;
			l.EndPoint.Y -= thickness / 2;
		}

		lines.Add(pl);

		// The inner copy is placed at the level of the first boundary point plus half the
		// thickness. From each of its segment start points a connector drops one full thickness,
		// linking the two faces.
		var pl2_inner = new PolyLine3D(pl);
		foreach (var l in pl2_inner.Segments)
		{
			l.StartPoint.Y = boundaryPoints[0].Y + thickness / 2;
			l.EndPoint.Y = boundaryPoints[0].Y + thickness / 2;
			Point3D p3 = new Point3D(l.StartPoint.X, l.StartPoint.Y - thickness, l.StartPoint.Z);
			var list4 = new List<ISegment3D>();
			var lineS = new LineSegment3D(l.StartPoint, p3);
			list4.Add(lineS);
			var pl4 = new PolyLine3D(list4);
			lines.Add(pl4);
		}

		lines.Add(pl2_inner);
		// The rectangle, the connectors and the inner copy are all passed to the helper together,
		// which adds them as auxiliary dimension lines and records them in the cache.
		StaticHelperMethodsFor3DScene.AddAuxiliaryLinesDimensions(source, target, lines, cache);
	}

	/// <summary>
	/// Bounding-box dimensions for complex general walls. The helper adds auxiliary lines from the
	/// four boundary points and the thickness. The points are then moved to the wall face, and
	/// three lines are drawn: from point 0 to 1, from 1 to 2, and across the thickness at point 2.
	/// </summary>
	private void DrawDimensionLinesForWallGeneralBorder(IDRDesignDataRepository source, IDataModel target, DRDRegion3D wall, List<IModelItem> cache)
	{
		var thickness = wall.Thickness;
		var data = target;
		var boundaryPoints = StaticHelperMethodsFor3DScene.GetBoundaryPoints(wall.Region.Outline as PolyLine3D);
		// This call receives the boundary points before the half-thickness shift below is applied
		// to them.
		StaticHelperMethodsFor3DScene.AddAuxiliaryLines(source, target, cache, boundaryPoints, thickness, true);

		// dat dimline from left outer bottom to the left outer top
		foreach (var item in boundaryPoints)
		{
			// The boundary points are shifted in place, so every dimension line below starts from
			// the lowered face. With thickness 0.2, Y drops by 0.1.
			item.Y -= thickness / 2;
		}

		IList<IPoint3D> pointsColl = new List<IPoint3D>();
		pointsColl.Add(boundaryPoints[0]);
		pointsColl.Add(boundaryPoints[1]);
		IList<IList<IPoint3D>> pl0 = new List<IList<IPoint3D>>();
		pl0.Add(pointsColl);
		DimLineLinearVM dloEnt = new DimLineLinearVM(pl0);
		dloEnt.LCS = new Matrix44(wall.Region.LCS.VecX, wall.Region.LCS.VecY);
		dloEnt.OppositeSide = true;
		dloEnt.ArrowSize *= this.scaleMEM;
		dloEnt.DimensionPosition *= this.scaleMEM;
		data.AddDataElement(dloEnt);
		cache.Add(dloEnt);

		// parallel to the wall external side
		var pointsColl1 = new List<IPoint3D>();
		pointsColl1.Add(boundaryPoints[1]);
		pointsColl1.Add(boundaryPoints[2]);
		IList<IList<IPoint3D>> pl1 = new List<IList<IPoint3D>>();
		pl1.Add(pointsColl1);
		DimLineLinearVM dloEnt2 = new DimLineLinearVM(pl1);
		dloEnt2.LCS = new Matrix44(wall.Region.LCS.VecZ, wall.Region.LCS.VecY);
		dloEnt2.OppositeSide = true;
		dloEnt2.ArrowSize *= this.scaleMEM;
		dloEnt2.DimensionPosition *= this.scaleMEM;
		data.AddDataElement(dloEnt2);
		cache.Add(dloEnt2);

		// dim line vertical to the right
		Point3D pOut = new Point3D(boundaryPoints[2]);
		// The thickness line goes from the lowered point 2 by one full thickness in +Y.
		pOut.Y += thickness;
		IList<IPoint3D> pointsColl2 = new List<IPoint3D>();
		pointsColl2.Add(boundaryPoints[2]);
		pointsColl2.Add(pOut);
		IList<IList<IPoint3D>> pl2 = new List<IList<IPoint3D>>();
		pl2.Add(pointsColl2);
		DimLineLinearVM dloEnt3 = new DimLineLinearVM(pl2);
		dloEnt3.OppositeSide = false;
		dloEnt3.LCS = new Matrix44(wall.Region.LCS.VecY, wall.Region.LCS.VecZ);
		dloEnt3.ArrowSize *= this.scaleMEM;
		dloEnt3.DimensionPosition *= this.scaleMEM;
		data.AddDataElement(dloEnt3);
		cache.Add(dloEnt3);
	}

	/// <summary>
	/// Dimensions an opening from its bounding box in the member's local system, using the opening
	/// scale. The outline is moved into member coordinates so the box is axis-aligned there, and
	/// the box corners are then transformed back to global coordinates. Circular openings get a
	/// single width line through the centre; other openings also get a height line.
	/// </summary>
	private void DrawDimensionLinesForOpeningGeneralBorder(
		DRDSceneBuilderSetup setup,
		IDRDesignDataRepository source,
		IDataModel target,
		PolyLine3D polyline,
		Matrix44 memberLCS,
		List<IModelItem> cache,
		double thickness,
		bool isCircular)
	{
		var data = target;
		var uu = new Vector3D(0, 1, 0);

		var vecX = memberLCS.AxisX;
		var vecZ = memberLCS.AxisZ;
		var outerPoints = CI.Geometry3D.GeomOperation.GetPoints(polyline);
		var outerPointsLCS = new List<IPoint3D>();
		foreach (var item in outerPoints)
		{
			var ttt = memberLCS.TransformToLCS(item);
			outerPointsLCS.Add(ttt);
		}

		// The local points are closed into segments, with the last point joined back to the first,
		// so the boundary helper sees a closed polyline.
		var lst = new List<ISegment3D>();
		for (int i = 0; i < outerPointsLCS.Count; i++)
		{
			if (i == outerPointsLCS.Count - 1)
				lst.Add(new LineSegment3D(outerPointsLCS[i], outerPointsLCS[0]));
			else
				lst.Add(new LineSegment3D(outerPointsLCS[i], outerPointsLCS[i + 1]));
		}

		polyline = new PolyLine3D(lst);

		var boundaryPoints = StaticHelperMethodsFor3DScene.GetBoundaryPoints(polyline);

		var boundaryPointsGCSList = new List<IPoint3D>();
		int cc = 0;
		foreach (var item in boundaryPoints)
		{
			var uhb = memberLCS.TransformToGCS(item);
			boundaryPointsGCSList.Add(uhb);
			// The array entries are replaced with the global points, so everything below works in
			// global coordinates.
			boundaryPoints[cc++] = uhb as Point3D;
		}

		{
			StaticHelperMethodsFor3DScene.AddAuxiliaryLines(source, target, cache, boundaryPoints, thickness, true);

			// For a circle, points 0 and 1 move to the midpoints of the box edges 0–3 and 1–2. For
			// example, X values 0 and 2 give 1. The single dimension then crosses the circle
			// through its middle.
			if (isCircular)
			{
				boundaryPoints[0].X = (boundaryPoints[0].X + boundaryPoints[3].X) / 2;
				boundaryPoints[1].X = (boundaryPoints[1].X + boundaryPoints[2].X) / 2;

				boundaryPoints[0].Z = (boundaryPoints[0].Z + boundaryPoints[3].Z) / 2;
				boundaryPoints[1].Z = (boundaryPoints[1].Z + boundaryPoints[2].Z) / 2;
			}

			IList<IPoint3D> pointsColl = new List<IPoint3D>();
			// Both ends are moved half the thickness down in Y, which places the width line on the
			// member face. The height line below reuses the already shifted point 1 and shifts
			// only point 2.
			boundaryPoints[0].Y -= thickness / 2;
			boundaryPoints[1].Y -= thickness / 2;

			pointsColl.Add(boundaryPoints[0]);
			pointsColl.Add(boundaryPoints[1]);
			IList<IList<IPoint3D>> pl0 = new List<IList<IPoint3D>>();
			pl0.Add(pointsColl);
			DimLineLinearVM dloEnt = new DimLineLinearVM(pl0);
			dloEnt.LCS = new Matrix44(vecX, uu);
			dloEnt.OppositeSide = true;
			dloEnt.ArrowSize *= this.scaleOP;
			dloEnt.DimensionPosition *= this.scaleOP;
			data.AddDataElement(dloEnt);
			cache.Add(dloEnt);

			// parallel to the wall external side
			if (!isCircular)
			{
				var pointsColl2a = new List<IPoint3D>();
				boundaryPoints[2].Y -= thickness / 2;
				pointsColl2a.Add(boundaryPoints[1]);
				pointsColl2a.Add(boundaryPoints[2]);
				IList<IList<IPoint3D>> pl1 = new List<IList<IPoint3D>>();
				pl1.Add(pointsColl2a);
				DimLineLinearVM dloEnt2 = new DimLineLinearVM(pl1);
				dloEnt2.LCS = new Matrix44(vecZ, uu);
				dloEnt2.OppositeSide = true;
				dloEnt2.ArrowSize *= this.scaleOP;
				dloEnt2.DimensionPosition *= this.scaleOP;
				data.AddDataElement(dloEnt2);
				cache.Add(dloEnt2);
			}
		}
	}
}
