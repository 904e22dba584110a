/*
 * Turns a cut-by-beam record from the open model into a Tekla boolean cut on the part being cut.
 * It finds the connection that owns the record and resolves both the cutting part and the cut part
 * through the export context. Depending on the cutting part's name and type, it inserts a
 * temporary copy of a beam, temporarily renames an existing part, or inserts the converted beam or
 * plate under a computed work plane. It then inserts a BooleanPart with the cutting part as its
 * operative part. Afterwards it deletes or renames back the cutting part and puts back the model's
 * work plane, which it changes along the way.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using PrideZa.Diagnostics;
using PrideZa.TeklaStructuresPlugin.Exporters;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using TSG = Tekla.Structures.Geometry3d;

namespace App.Singletons
{
    internal class CutBeamExporter : IExporter
	{
		/// <summary>
		/// Gives access to the Tekla model and the open model, and converts open-model objects into
		/// Tekla objects.
		/// </summary>
		private readonly IExportContext exportContext;

		public CutBeamExporter(IExportContext exportContext)
		{
			this.exportContext = exportContext;
		}
		private static readonly IIdeaLogger Logger = LogFactory.CreateLogger(ResourceStrings.Get(12838), LoggerCreationOptions.CreateLoggerOnly);
		/// <summary>
		/// Returns null when the argument is not a CutBeamByBeamData, or when the cutting part
		/// needs inserting but is neither a Beam nor a ContourPlate; otherwise returns the inserted
		/// BooleanPart.
		/// </summary>
		public object GetTeklaStructureObject(object no)
		{
			CutBeamByBeamData cutData = no as CutBeamByBeamData;
			if (cutData != null)
			{
				WorkPlaneHandler workPlaneHandler = exportContext.Model.GetWorkPlaneHandler();
				// Kept so the plane can be set back before returning, because the branches below
				// switch to a beam-local plane.
				TransformationPlane originalPlane = workPlaneHandler.GetCurrentTransformationPlane();
				ConnectionData connection = FindConnection(cutData);
				Part cuttingPart;
				// The part kind is chosen by comparing TypeName with the text "PlateData"; every
				// other type name is looked up among the connection's beams.
				if (cutData.CuttingObject.TypeName == typeof(PlateData).Name)
				{
					PlateData plate = connection.Plates.Find(p => p.Id == cutData.CuttingObject.Id);
					cuttingPart = exportContext.GetTeklaStructureObject<ContourPlate>(plate);
				}
				else
				{
					BeamData beam = connection.Beams.Find(b => b.Id == cutData.CuttingObject.Id);
					cuttingPart = exportContext.GetTeklaStructureObject<Beam>(beam);
				}
				Part cutPart;
				if (cutData.ModelObject.TypeName == typeof(PlateData).Name)
				{
					PlateData plate = connection.Plates.Find(p => p.Id == cutData.ModelObject.Id);
					cutPart = exportContext.GetTeklaStructureObject<ContourPlate>(plate);
				}
				else
				{
					BeamData beam = connection.Beams.Find(b => b.Id == cutData.ModelObject.Id);
					cutPart = exportContext.GetTeklaStructureObject<Beam>(beam);
				}
				string originalName = null;
				// This branch runs when the converted part does not yet carry the name from
				// ResourceStrings.Get(12509). Parts that already carry it are inserted as they are
				// by the else-if branches further down.
				if (cuttingPart.Name != ResourceStrings.Get(12509))
				{
					Beam cuttingBeam = cuttingPart as Beam;
					if (cuttingBeam != null)
					{
						List<Beam> beams = new List<Beam>();
						// Scans every beam in the model for one with the same identifier, so that
						// a stored beam's current points, offsets and profile are copied instead
						// of the converted object's values.
						ModelObjectEnumerator enumerator = exportContext.Model.GetModelObjectSelector().GetAllObjectsWithType(ModelObject.ModelObjectEnum.BEAM);
						while (enumerator.MoveNext())
						{
							Beam modelBeam = enumerator.Current as Beam;
							if (modelBeam != null)
							{
								beams.Add(modelBeam);
							}
						}
						Beam existingBeam = beams.FirstOrDefault(b => b.Identifier.ID == cuttingBeam.Identifier.ID);
						cuttingBeam = existingBeam ?? cuttingBeam;

						CoordinateSystem beamCoordinateSystem = cuttingBeam.GetCoordinateSystem();
						workPlaneHandler.SetCurrentTransformationPlane(new TransformationPlane(beamCoordinateSystem));
						// The start and end points are converted into the local coordinates of the
						// beam's own system, matching the work plane that was just set.
						Beam tempBeam = new Beam(MatrixFactory.ToCoordinateSystem(beamCoordinateSystem).Transform(cuttingBeam.StartPoint), MatrixFactory.ToCoordinateSystem(beamCoordinateSystem).Transform(cuttingBeam.EndPoint));
						tempBeam.Material = cuttingBeam.Material;
						tempBeam.Class = cuttingBeam.Class;
						tempBeam.Position = cuttingBeam.Position;
						tempBeam.StartPointOffset = cuttingBeam.StartPointOffset;
						tempBeam.EndPointOffset = cuttingBeam.EndPointOffset;
						tempBeam.Name = ResourceStrings.Get(12509);
						cuttingPart = tempBeam;
						LibraryProfileItem profileItem = new LibraryProfileItem();
						// For the Surface method, when the library has the profile, a profile
						// string is built from two library parameters with a separator between
						// them. In every other case the original profile is copied.
						if (cutData.Method == CutMethod.Surface && profileItem.Select(cuttingBeam.Profile.ProfileString))
						{
							Hashtable parameters = GetProfileParameters(profileItem);
							object firstValue = parameters[ResourceStrings.Get(8053)];
							object secondValue = parameters[ResourceStrings.Get(8064)];
							tempBeam.Profile.ProfileString = string.Concat(secondValue != null ? secondValue.ToString() : null, ResourceStrings.Get(12835), firstValue != null ? firstValue.ToString() : null);
						}
						else
						{
							tempBeam.Profile = cuttingBeam.Profile;
						}
						// originalName stays null on this path, so the temporary beam is deleted
						// once the cut exists.
						cuttingPart = tempBeam;
						cuttingPart.Insert();
					}
					else
					{
						// The original name is recorded so that the renamed part can be given it
						// back after the boolean part is inserted.
						originalName = cuttingPart.Name;
						cuttingPart.Name = ResourceStrings.Get(12509);
						cuttingPart.Modify();
						// When a plate cuts a beam, a fitting is also added to the beam on the
						// plate's plane, which is given by the plate's origin and its Z axis.
						if (cuttingPart is ContourPlate && cutPart is Beam)
						{
							PlateData cuttingPlate = connection.Plates.Find(p => p.Id == cutData.CuttingObject.Id);
							CutData cutPlane = new CutData();
							cutPlane.PlanePoint = cuttingPlate.Origin;
							cutPlane.NormalVector = cuttingPlate.AxisZ;
							Fitting fitting = exportContext.GetTeklaStructureObject<Fitting>(cutPlane);
							if (fitting != null)
							{
								fitting.Father = cutPart;
								fitting.Insert();
							}
						}
					}
				}
				else if (cuttingPart is Beam)
				{
					BeamData cuttingBeamData = connection.Beams.Find(b => b.Id == cutData.CuttingObject.Id);
					Member1D member = exportContext.OpenModel.GetObject(cuttingBeamData.AddedMember.Element) as Member1D;
					Element1D element = exportContext.OpenModel.GetObject(member.Elements1D.First().Element) as Element1D;
					LineSegment3D segment = exportContext.OpenModel.GetObject(element.Segment.Element) as LineSegment3D;
					CoordSystemByVector segmentCoordinateSystem = segment.LocalCoordinateSystem as CoordSystemByVector;
					Vector axisX = new Vector(segmentCoordinateSystem.VecZ.X, segmentCoordinateSystem.VecZ.Y, segmentCoordinateSystem.VecZ.Z);
					Vector axisY = new Vector(segmentCoordinateSystem.VecX.X, segmentCoordinateSystem.VecX.Y, segmentCoordinateSystem.VecX.Z);
					OpenElementId startPointElement = exportContext.OpenModel.GetObject(segment.StartPoint.Element);
					TSG.Point origin = exportContext.GetTeklaStructureObject<TSG.Point>(startPointElement);
					CoordinateSystem coordinateSystem = new CoordinateSystem();
					coordinateSystem.AxisX = axisX;
					coordinateSystem.AxisY = axisY;
					coordinateSystem.Origin = origin;
					workPlaneHandler.SetCurrentTransformationPlane(new TransformationPlane(coordinateSystem));
					cuttingPart.Insert();
				}
				else if (cuttingPart is ContourPlate)
				{
					cuttingPart.Insert();
				}
				else
				{
					return null;
				}
				// The boolean part is inserted while the current work plane is still active,
				// before the plane is set back.
				BooleanPart booleanPart = new BooleanPart();
				booleanPart.Father = cutPart;
				booleanPart.SetOperativePart(cuttingPart);
				booleanPart.Insert();
				// A null originalName means the cutting part was inserted by this method, so it
				// is deleted once the cut exists; a renamed existing part gets its name back
				// instead.
				if (originalName == null)
				{
					cuttingPart.Delete();
				}
				else
				{
					cuttingPart.Name = originalName;
					cuttingPart.Modify();
				}
				workPlaneHandler.SetCurrentTransformationPlane(originalPlane);
				return booleanPart;
			}
			return null;
		}
		/// <summary>
		/// Maps each parameter property to its value; when a property appears twice, the later
		/// value replaces the earlier one.
		/// </summary>
		private static Hashtable GetProfileParameters(LibraryProfileItem profileItem)
		{
			Hashtable parameters = new Hashtable();
			foreach (ProfileItemParameter parameter in profileItem.aProfileItemParameters)
			{
				if (parameters.ContainsKey(parameter.Property))
				{
					parameters[parameter.Property] = parameter.Value;
				}
				else
				{
					parameters.Add(parameter.Property, parameter.Value);
				}
			}
			return parameters;
		}
		/// <summary>
		/// Returns the first connection whose list holds this record, or null when no connection
		/// holds it.
		/// </summary>
		private ConnectionData FindConnection(CutBeamByBeamData cutData)
		{
			foreach (ConnectionData connection in exportContext.OpenModel.Connections)
			{
				if (connection.CutBeamByBeamData.Contains(cutData))
				{
					return connection;
				}
			}
			return null;
		}
    }
}
