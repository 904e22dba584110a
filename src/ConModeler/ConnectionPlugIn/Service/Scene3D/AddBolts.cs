/*
 * Rebuilds the 3D scene items for the connection's fastener grids. Each run first removes the
 * items listed in the shared cache from the previous run, then walks every grid in the connection
 * model. For each grid valid for analysis it adds a contact plane when the grid has no original
 * fasteners, bolt or anchor view models, and optional leader labels and a mortar plate. Every
 * added item is also recorded in the cache so the next run can remove it. CreateMortar and
 * CreateShearIron build standalone geometry items from plate, block and fastener data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AnalysisModelCreatorConnection;
using CI.DataModel;
using CI.GraphicModel.Strategy.DonutStrategy;
using static CI.GraphicModel.Strategy.PointStrategy;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Model2D.Strategy;
using GALVENO.StructModel.Libraries.Section;
using SyneLin.OpenModel.Connection;
using SyneLin.Presentation.Scene3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections;
using SyneLin.ConnectionPresenter;
using SyneLin.ConnectionPresenter.Connection;
using SyneLin.Public.Serialization;
using Pure.Model;
using ILB = SyneLin.Connections.Model.ILegBend;
using PLB = SyneLin.Connections.Model.ProfileLegBend;
using Length = GALVENO.StructModel.Length;
using SyneLin.Connections.Commands;
using IModelItem = CI.DataModel.IModelItem;
using PrideZa.Public;
using Microsoft.Extensions.DependencyInjection;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	internal class AddBolts : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
	{
		public AddBolts()
		{
		}

		/// <summary>
		/// The caller must pass the same cache list on every run, because it is the only record of
		/// which items this task put into the target.
		/// </summary>
		public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			// Without this removal, each rebuild would stack new items on top of the previous
			// ones.
			if (Enumerable.Any(cache))
			{
				target.RemoveDataElements(cache);
				cache.Clear();
			}

			foreach (IFastenerGrid grid in source.ConnectionOperations.ConnectionModel.ConnectorGrids.Values)
			{
				if (grid.IsValidForAnalysis == false)
					continue;

				// A grid with no original fasteners still continues to the fastener loops below
				// after its contact plane is added.
				if (Enumerable.Any(grid.OriginalFasteners) == false)
				{
					ContactPlaneVM cpVM = new ContactPlaneVM(grid);
					target.AddDataElement(cpVM);
					cache.Add(cpVM);
				}

				if (grid is IBoltGrid)
				{
					// A label is drawn only while a clipping box is active and its id exists in
					// the workspace's clipping boxes.
					if (setup.DrawSetup.IsClippingBox)
					{
						if (source.DataWs.ClippingBox.ContainsKey(setup.DrawSetup.ActualClippingBoxId))
						{
							IBolt firstBolt = grid.Fasteners.FirstOrDefault() as IBolt;
							if (firstBolt != null)
							{
								var connectedParts = grid.ConnectedParts;
								var pos = new System.Windows.Point(firstBolt.PositionInGrid.X, firstBolt.PositionInGrid.Y);
								// The label anchor sits below the first bolt at 0.6 times the
								// first connected plate's thickness in grid coordinates, so a 20
								// mm plate gives z = -12 mm.
								var originPoint = new CI.Geometry3D.Point3D(pos.X, pos.Y, -connectedParts[0].Plate.Thickness * 0.6);
								var origin = grid.LCS.TransformToGCS(originPoint);
								LeaderLineVM vm = new LeaderLineVM()
								{
									Text = grid.Fasteners.Count + "x" + grid.FastenerProperties.BoltAssemblyName,
									Origin = origin,
									TypeStrategy = PointStrategyTypes.Oval,
									Quadrant = PresenterOperations.GetQuadrant(origin)
								};
								target.AddDataElement(vm);
								cache.Add(vm);
							}
						}
					}

					foreach (IBolt bolt in grid.Fasteners.OfType<IBolt>())
					{
						IModelItem mi = new BoltVM(grid, bolt);
						target.AddDataElement(mi);
						cache.Add(mi);
					}
				}
				else if (grid is IAnchorGrid agrid)
				{
					foreach (IAnchor anchor in grid.Fasteners.OfType<IAnchor>())
					{
						if (setup.DrawSetup.IsClippingBox)
						{
							if (setup.DrawSetup.ActualClippingBoxId > 0)
							{
								IAnchor firstBolt = grid.Fasteners.FirstOrDefault() as IAnchor;
								if (firstBolt != null)
								{
									var plate = grid.ConnectedParts[0].Plate;
									// The anchor label is shifted sideways by half the diagonal
									// head diameter and lifted to head plus washer thickness plus
									// half the plate; head 10, washer 3 and plate 20 give z = 23.
									var pos = new System.Windows.Point(firstBolt.PositionInGrid.X + ((IFastenerGrid)agrid).FastenerProperties.DiagonalHeadDiameter / 2, firstBolt.PositionInGrid.Y);
									var originPoint = new CI.Geometry3D.Point3D(pos.X, pos.Y, ((IFastenerGrid)agrid).FastenerProperties.HeadThickness + ((IFastenerGrid)agrid).FastenerProperties.WasherThickness + plate.Thickness * 0.5);
									var origin = grid.LCS.TransformToGCS(originPoint);
									LeaderLineVM vm = new LeaderLineVM()
									{
										Text = grid.Fasteners.Count + "x" + grid.FastenerProperties.BoltAssemblyName,
										Origin = origin,
										TypeStrategy = PointStrategyTypes.Oval,
										Quadrant = PresenterOperations.GetQuadrant(origin)
									};
									target.AddDataElement(vm);
									cache.Add(vm);
								}
							}
						}

						IModelItem mi = new AnchorVM(grid, anchor);
						target.AddDataElement(mi);
						cache.Add(mi);
					}

					// The mortar layer is drawn only for mortar contact, and not when everything
					// is transparent.
					if (agrid.BasePlateContact != null && agrid.BasePlateContact.Type == BasePlateContactType.Mortar)
					{
						// create mortar layer
						if (setup.DrawSetup.Transparency != eConnectionTransparency.AllTransparent)
						{
							var block = CreateMortar(agrid.BasePlate, agrid.ConcreteBlock, agrid.BasePlateContact);
							if (block != null)
							{
								target.AddDataElement(block);
								cache.Add(block);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns null when the plate or block is missing or their outlines do not overlap;
		/// otherwise a new plate with the mortar thickness and the block's material and name.
		/// </summary>
		internal static IModelItem CreateMortar(IPlate plate, IConcreteBlock concreteBlock, IBasePlateContact mortar)
		{
			if (plate is null || concreteBlock is null)
			{
				return null;
			}

			GALVENO.StructModel.Libraries.Material.IMaterial material = concreteBlock.Material;
			string name = concreteBlock.Name;

			// Both outlines are expressed in the plate's coordinate system so they can be clipped
			// in 2D.
			IPolyLine2D polyLine2D1 = GeometryTools.ConvertTo2D(plate.Geometry.Outline, plate.LCS);
			IPolyLine2D polyLine2D2 = GeometryTools.ConvertTo2D(concreteBlock.Geometry.Outline, plate.LCS);

			ClipperController clip = new ClipperController(5, 100000000, false);
			clip.Add(polyLine2D1, ClipperLib.PolyType.ptSubject);
			clip.Add(polyLine2D2, ClipperLib.PolyType.ptClip);
			// Only the first polygon of the intersection is used.
			IPolyLine2D outline = clip.Intersection().FirstOrDefault()?.Outline;
			if (outline is null)
			{
				return null;
			}

			Region3D region3D = new Region3D();
			region3D.Outline = GeometryTools.ConvertTo3D(outline, plate.LCS);

			// move and thicken the region
			Vector3D vector3D = (Vector3D)concreteBlock.LCS.AxisZ * -(plate.Thickness + mortar.Thickness) / 2.0;
			GeomOperation.Move(region3D, vector3D);
			Plate plate2 = new Plate();
			plate2.ResetGeometry(region3D);
			plate2.Thickness = mortar.Thickness;
			plate2.Material = material;
			plate2.Name = name;

			return plate2;
		}

		/// <summary>
		/// Builds a one-dimensional member for the shear iron below the plate, or null when there
		/// is no plate.
		/// </summary>
		internal static IModelItem CreateShearIron(IPlate plate, IMatrix44 blockLcs, IShearIron shearIron)
		{
			if (plate is null)
			{
				return null;
			}

			// The shear iron position is applied as an offset in the plate's local X and Y before
			// converting back to global coordinates.
			IPoint3D point3D = plate.LCS.TransformToLCS(plate.LCS.Origin);
			point3D.X += shearIron.Position.X;
			point3D.Y += shearIron.Position.Y;
			point3D = plate.LCS.TransformToGCS(point3D);

			IPoint3D origin = GeomOperation.Add(point3D, (Vector3D)((IVector3D)blockLcs.AxisZ) * -plate.Thickness / 2.0);
			// The member starts half a plate thickness below the plate and reaches the iron length
			// further; plate 20 and length 100 give offsets of 10 and 110 along the block's
			// negative Z.
			IPoint3D end = GeomOperation.Add(point3D, (Vector3D)((IVector3D)blockLcs.AxisZ) * (-(plate.Thickness / 2.0 + shearIron.Length)));
			Matrix44 matrix = new Matrix44(origin, (Vector3D)((IVector3D)blockLcs.AxisZ), (Vector3D)((IVector3D)plate.LCS.AxisX));
			matrix.Origin = origin;
			// The member frame uses the block's Z axis and the plate's X axis, then is turned by
			// the iron's rotation about its own X axis.
			matrix.Rotate(shearIron.Rotation, (IVector3D)matrix.AxisX);

			GALVENO.StructModel.Structure.IMember1D member1D = AnalysisModelCreatorOperations.CreateMember(end, origin, matrix);
			member1D.Elements1D[0].SetCrossSection(shearIron.CrossSection);

			return member1D;
		}
	}
}
