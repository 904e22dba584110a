/*
 * Turns each anchor grid of a connection descriptor into an imported connector-grid operation in a
 * connection project. For each anchor it finds or creates a bolt assembly by name and builds a
 * local coordinate system from the grid axes, placed relative to the connection point. It then
 * collects paths to the anchored plates, projects the anchor positions into that system, and sizes
 * a new concrete block or reuses one already made for the same plate position. The filled data
 * goes through the command into library data, stored as an operation command under the shared
 * OperationId counter, which grows by one per anchor.
 */
using static CI.Extension;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Connection;
using BeamData = SyneLin.OpenModel.Connection.BeamData;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using AnchorType = SyneLin.Connections.Data.AnchorType;
using BoltData = SyneLin.Connections.Data.PlateEditor.BoltData;
using BoundingBox3D = CI.Geometry3D.BoundingBox3D;
using MaterialType = SyneLin.WsLibCssService.MaterialType;
using Matrix44 = CI.Geometry3D.Matrix44;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace PrideZa.OpenModelLink
{
	internal partial class IdeaConProjFactory : IDisposable
	{

		private bool disposed = false;

		internal const double CssUnitScale = 0.001;

		/// <summary>
		/// Receives one debug message per added anchor operation.
		/// </summary>
		private IIdeaLogger ideaLogger;

		private const double OnLineTolerance = 3e-3; //m
		private const double RelativePosTolerance = 1e-3; //m
		private const double DotProdPrecision = 0.0003;
		private const double OnSurfacePrecision = 0.0005;

		private void AddAnchor(ConnectionDescriptor conDescriptor, ConModeler.Data.ConDataContract project, MaterialProvider materialProvider, ConModeler.Data.ConnData connectionData, IConnectionModel connectionModel, IConnectionEditorContextProvider contextProvider)
		{
			IConnectionEditorContext connectionEditorContext = contextProvider.ActualContext;
			Point3D conPoint = conDescriptor.GetConnectionPoint();

			// Next free assembly id is one above the largest existing id; ids 1 and 4 give 5, and
			// an empty project gives 1.
			int baid = 0;
			Dictionary<string, int> baDic = new Dictionary<string, int>();
			int anchorCount = 1;
			foreach (BoltAssemblyData ba in project.BoltAssembly.Values)
			{
				// Existing assembly names must be unique here, since Dictionary.Add throws on a
				// duplicate key.
				baDic.Add(ba.MprlId.Name, ba.Id);
				baid = Math.Max(baid, ba.Id);
			}
			baid++;
			// Maps a plate-position string to the operation id whose concrete block later anchors
			// at that position reuse.
			var existingBlocks = new Dictionary<string, int>();

            foreach (AnchorDescriptor anchor in conDescriptor.Anchors)
            {
				AnchorGrid anchorGrid = anchor.Anchor;

				ConnectorGridCmd cmd = new ConnectorGridCmd(contextProvider);
				ConnectorGridData data = new ConnectorGridData() { Anchoring = null, Imported = true };

				Point3D origin = new Point3D(anchorGrid.Origin.X, anchorGrid.Origin.Y, anchorGrid.Origin.Z);
				Vector3D axisZ = new Vector3D(anchorGrid.AxisZ.X, anchorGrid.AxisZ.Y, anchorGrid.AxisZ.Z);
				Vector3D plateSideNormal = new Vector3D();
				Point3D nonEmptyBlockPosition = new Point3D();
				//get or create bolt assembly
				Point3D eccentricity = (Point3D)(origin - conPoint);
				string boltAssemblyName = GetBoltAssemblyName(anchorGrid);

				int baUniqueId;
				// Anchors with the same assembly name share one assembly; only unseen names add a
				// new entry and advance baid.
				if (!baDic.TryGetValue(boltAssemblyName, out baUniqueId))
				{
					BoltAssemblyData boltAss = CreateBoltAssemblyData(anchorGrid, DesignCode, materialProvider);
					boltAss.Id = baid;
					project.BoltAssembly.Add(baid, boltAss);
					baUniqueId = baid;
					baDic.Add(boltAssemblyName, baUniqueId);
					baid++;
				}

				//setup default
				data.FastenerType = Fastener.AnchorPlateHeadedAnchor;

				// Parsed by name, so every source anchor type name must also exist in the
				// connection AnchorType enum, or Enum.Parse throws.
				data.Fastening.AnchorTypeData = (AnchorType)Enum.Parse(typeof(AnchorType), (anchor.Anchor.AnchorType.ToString() ?? SyneLin.OpenModel.Parameters.AnchorType.Cut_ends__capped.ToString()));
				data.Fastening.AnchorTypeDataSize = anchor.Anchor.WasherSize;
				data.Fastening.ShearPlaneThread = anchorGrid.ShearInThread;
				data.Fastening.BoltInteraction = BoltShearType.PlacedIn_Loaded;
				data.Fastening.CustomLcsAngle = (double)0;

				BoltGridEditorData editorData = BoltGridEditorData.Default;
				editorData.MyFlags = BoltGridEditorData.Flags.Show_shear_check;

				data.Fastening.EditorData = AnchoringEditorData2.Default;
				data.Fastening.AnchorLength = anchorGrid.AnchorLen;
				data.Fastening.EditorData.BoltGrids.Add(editorData);
				// Refers to the assembly by id, e.g. "#5".
				data.Fastening.FastenerName = $"#{baUniqueId}";

				//overwrite custom values
				data.Fastening.IsCustomLcs = true;
				// No regular rows or columns: bolts are given one by one as user bolts built from
				// the grid positions below.
				data.Fastening.Rows = NumberGroups.Create(0);
				data.Fastening.Cols = NumberGroups.Create(0);

				List<BoltData> bolts = new List<BoltData>(anchorGrid.ConnectedPartIds.Count);
				// This list is still empty here; the position loop further down fills it.
				editorData.UserBolts = bolts;
				HashSet<int> processedParts = new HashSet<int>();
				int anchoredPartsCount = 0;

				Vector3D plateSideNormalTmp = new Vector3D(anchorGrid.AxisX.X, anchorGrid.AxisX.Y, anchorGrid.AxisX.Z);
				plateSideNormalTmp.Normalize();
				Vector3D axisYTmp = new Vector3D(anchorGrid.AxisY.X, anchorGrid.AxisY.Y, anchorGrid.AxisY.Z);
				axisYTmp.Normalize();
				Vector3D axisZTmp = new Vector3D(anchorGrid.AxisZ.X, anchorGrid.AxisZ.Y, anchorGrid.AxisZ.Z);
				axisZTmp.Normalize();
				// Origin is shifted by the connection point so it matches the relative positions
				// used below; axes are normalized X, Y, Z of the grid.
				Matrix44 lcs = new Matrix44(new CI.Geometry3D.Point3D(anchorGrid.Origin.X - conPoint.X, anchorGrid.Origin.Y - conPoint.Y, anchorGrid.Origin.Z - conPoint.Z),
					GeomOperation.ToIndoVector3D(plateSideNormalTmp),
					GeomOperation.ToIndoVector3D(axisYTmp),
					GeomOperation.ToIndoVector3D(axisZTmp));

				data.DefinedBy = SyneLin.Connections.Data.DefinedBy.CoordSys;
				// Twelve values in order: origin, then the X, Y and Z axis direction components.
				data.CoordSystem = new List<double>()
				{
					lcs.Origin.X, lcs.Origin.Y, lcs.Origin.Z,
					lcs.AxisX.DirectionX,lcs.AxisX.DirectionY, lcs.AxisX.DirectionZ,
					lcs.AxisY.DirectionX,lcs.AxisY.DirectionY,lcs.AxisY.DirectionZ,
					lcs.AxisZ.DirectionX,lcs.AxisZ.DirectionY,lcs.AxisZ.DirectionZ
				};


				//connected parts
				var connectedPartsPath = new StringBuilder();
				string conPPlatePath = "";
				double anchoredPltLenght = 0;
				double anchoredPltHeight = 0;

				// A plate id is tried first; only if no plate matches is the id treated as a beam,
				// whose plate is then chosen by geometry.
				for (int i = 0; i < anchorGrid.ConnectedPartIds.Count; i++)
				{
					string partId = anchorGrid.ConnectedPartIds[i];
					BeamData ConnectedBeam = ConnectionDescriptorFactory.FindBeamById(conDescriptor.OpenModel, partId, conDescriptor.OpenModelIndex);
					PlateData ConnectedPlate = ConnectionDescriptorFactory.FindPlateById(conDescriptor.OpenModel, partId, conDescriptor.OpenModelIndex);

					if (ConnectedPlate != null)
					{
						if (conDescriptor.PltIdMap.TryGetValue(partId, out int pltOperationId))
						{
							IConnectionPart part = connectionModel.PartByOperationId(pltOperationId);
							int uniqueId = part.UniqueId;
							// UniqueId guards against listing one part twice when several ids lead
							// to it.
							if (!processedParts.Contains(uniqueId))
							{

								if (anchoredPartsCount > 0)
								{
									connectedPartsPath.Append(",");
								}
								connectedPartsPath.AppendFormat("PartByOperationId({0})", (int)ConnectionModelTools.GetIdentifier((uint)pltOperationId, (uint)PartType.Plate));
								processedParts.Add(uniqueId);

								// get the largest connected plate for anchor plate
								Plate plt = part as Plate;
								if (plt != null)
								{
									BoundingBox3D ccPltBbox = plt.GetBoundingBox();
									// Keeps the plate with the largest width times length;
									// starting from 0 × 0, the first plate of positive area wins.
									// Plates of 0.12 and 0.25 area leave the second as anchor
									// plate, with its normal and origin.
									if (ccPltBbox.Width * ccPltBbox.Length > anchoredPltHeight * anchoredPltLenght)
									{
										anchoredPltHeight = ccPltBbox.Width;
										anchoredPltLenght = ccPltBbox.Length;
										plateSideNormal = new Vector3D(ConnectedPlate.AxisZ.X, ConnectedPlate.AxisZ.Y, ConnectedPlate.AxisZ.Z);
										nonEmptyBlockPosition = new Point3D(ConnectedPlate.Origin.X, ConnectedPlate.Origin.Y, ConnectedPlate.Origin.Z);
										conPPlatePath = string.Format("PartByOperationId({0})", (int)ConnectionModelTools.GetIdentifier((uint)pltOperationId, (uint)PartType.Plate));
									}

								}

								anchoredPartsCount++;
							}
						}
					}
					else if (ConnectedBeam != null)
					{
						if (conDescriptor.BeamIdMap.TryGetValue(ConnectedBeam.OriginalModelId, out int beamOperationId))
						{
							List<IPlate> parallelPlates = null;
							// Only continues when the call succeeds with at least one plate, found
							// among the beam's plates with tolerance 1e-6 against the grid Z axis.
							if (ConnectionModelTools.GetPerpendicularPlatesToVector(((ICompoundConnectionPart)connectionModel.BeamByOperationId(beamOperationId)).Plates.Values, axisZ, out parallelPlates, 1e-6) && parallelPlates.Count != 0)
							{
								List<Tuple<double, IPlate>> faceParallelDistancesPlatess = new List<Tuple<double, IPlate>>();
								foreach (IPlate pt in parallelPlates)
								{
									double pointPlatneDistance = Math.Abs(((Plane3D)pt.CenterPlane).GetPointDistance(ref eccentricity));
									faceParallelDistancesPlatess.Add(new Tuple<double, IPlate>(pointPlatneDistance, pt));
								}

								// After sorting, the plate whose centre-plane distance is nearest
								// the anchor length is picked; on ties the earlier one stays, as
								// the test is strict. Distances 0.01 and 0.3 with length 0.25
								// differ by 0.24 and 0.05, so the second is chosen.
								faceParallelDistancesPlatess.Sort(new Comparison<Tuple<double, IPlate>>(PlateExtensions.TupleDoublePltComparer));
								double smallestAnchorPlateDistance = double.MaxValue;
								IPlate anchorPlate = faceParallelDistancesPlatess[0].Item2;
								double anchorDistance = anchorGrid.AnchorLen;
								foreach (Tuple<double, IPlate> facedis in faceParallelDistancesPlatess)
								{
									double myDistance = Math.Abs(facedis.Item1 - anchorDistance);
									if (smallestAnchorPlateDistance > myDistance)
									{
										smallestAnchorPlateDistance = myDistance;
										anchorPlate = facedis.Item2;
									}
								}

								if (!processedParts.Contains(anchorPlate.UniqueId))
								{
									if (anchoredPartsCount > 0)
									{
										connectedPartsPath.Append(",");
									}
									connectedPartsPath.AppendFormat("BeamByOperationId({0}).GetPlate({1})", beamOperationId, anchorPlate.Id);
									processedParts.Add(anchorPlate.UniqueId);
									anchoredPartsCount++;
								}
							}
						}
					}
				}

				// Each position is shifted by the connection point, transformed into the local
				// system and stored with only X and Y, so anchors lie in the grid's XY plane.
				for (int i = 0; i < anchorGrid.Positions.Count; i++)
				{
					SyneLin.OpenModel.Geometry3D.Point3D point = anchorGrid.Positions[i];
					point.X -= conPoint.X;
					point.Y -= conPoint.Y;
					point.Z -= conPoint.Z;
					IPoint3D point3D = lcs.TransformToLCS(new CI.Geometry3D.Point3D(point.X, point.Y, point.Z));
					bolts.Add(new BoltData() { Node = new Point(point3D.X, point3D.Y) });
				}

				data.ConnectedPlatesPath = connectedPartsPath.ToString();
				data.AnchorPlatePath = conPPlatePath;
				data.NewConcreteBlock.ShearForceTransfer = ShearForceTransferMethods.WeldedDirectlyToPlate;
				// Default block height is twice the anchor length, e.g. 0.3 gives 0.6; a zero
				// result is replaced by 0.0001.
				double blockHeigthDefault = anchorGrid.AnchorLen * 2;
				if (blockHeigthDefault.IsZero()) // bug 1589 crash with zero block heigth
				{
					blockHeigthDefault = 0.0001;
				}


				//block size
				data.BlockType = ItemType.New;

				// The side follows the chosen plate's normal; when no plate was chosen the normal
				// stays zero, the product is 0 and Left is used.
				if (Vector3D.DotProduct(axisZ, plateSideNormal) > 0)
				{
					data.PlateSide = PlateSideCode.Right;
				}
				else
				{
					data.PlateSide = PlateSideCode.Left;
				}

				//bolt concrete marterial
				if (existingBlocks.TryGetValue(nonEmptyBlockPosition.ToString(), out int baseomId))
				{
					data.ExistingBlockPath = LibCmdTools.GetConcreteBlockPath(baseomId, connectionEditorContext);
					data.BlockType = ItemType.Existing;
				}
				else
				{
					// Without a given material the anchor uses an EC2 concrete named C20/25.
					if (anchorGrid.ConcreteBlock != null)
					{
						MatConcrete matCon;
						matCon = anchor.Material ?? new MatConcreteEc2()
						{
							Name = "C20/25",
						};
						MaterialDescriptor concrMatDescriptor = MatProvider.GetConcreteMaterial(matCon, MaterialType.Concrete);
						data.NewConcreteBlock.MatConcreteName = "#" + concrMatDescriptor.IdeaId.ToString();

						var blockLength = anchorGrid.ConcreteBlock.Lenght;
						var blockWidth = anchorGrid.ConcreteBlock.Width;
						var blockHeight = anchorGrid.ConcreteBlock.Height;
						// Block length and width are at least the anchor plate's length and width;
						// height must be positive and above the default, else the default is used.
						// A 0.5 height against a 0.6 default gives 0.6.
						blockLength = blockLength > anchoredPltLenght ? blockLength : anchoredPltLenght;
						blockWidth = blockWidth > anchoredPltHeight ? blockWidth : anchoredPltHeight;
						blockHeight = blockHeight > blockHeigthDefault && blockHeight > 0 ? blockHeight : blockHeigthDefault;

						// Offsets are half the block length and width.
						data.NewConcreteBlock.FoundationBlockOffset = NumberGroups.Create(new double[] { blockLength / 2, blockWidth / 2 });
						data.NewConcreteBlock.FoundationBlockHeight = blockHeight;
					}
					else
					{
						MatConcrete matCon;
						matCon = anchor.Material ?? new MatConcreteEc2()
						{
							Name = "C20/25",
						};
						MaterialDescriptor concrMatDescriptor = MatProvider.GetConcreteMaterial(matCon, MaterialType.Concrete);
						data.NewConcreteBlock.MatConcreteName = "#" + concrMatDescriptor.IdeaId.ToString();

						// With no concrete block in the source, offsets are the plate width and
						// length themselves, not halved, and the default height is used.
						data.NewConcreteBlock.FoundationBlockOffset = NumberGroups.Create(new double[] { anchoredPltHeight, anchoredPltLenght });
						data.NewConcreteBlock.FoundationBlockHeight = blockHeigthDefault;
					}
					// Stores the id this anchor's operation receives below, so a later anchor at
					// the same position gets Existing with a path to this block.
					existingBlocks.Add(nonEmptyBlockPosition.ToString(), OperationId);
				}

				SyneLin.WsLib.LibItemData defaultLibData = cmd.GetDefaultLibData();

				// Must run after data is complete, since it converts data into the library item
				// stored below.
				cmd.FromCM(defaultLibData, data, connectionEditorContext);


				OpCommandData commandData = OpCommandData.Default;
				commandData.Data = defaultLibData;
				commandData.CommandId = ConnectionCmdTypes.ConnectorGridCommandGuid;
				commandData.Id = OperationId;
				commandData.Name = $"Anchors {anchorCount}";
				commandData.Imported = true;
				// Keyed by OperationId, which must not be taken yet; Dictionary-style Add throws
				// on a duplicate.
				connectionData.OpCommands.Add(OperationId, commandData);
				ideaLogger.LogDebug($"Added {commandData.Name}");
				// Advancing the shared counter gives the next anchor, and any later operation, a
				// fresh id.
				OperationId++;
				anchorCount++;
			}
		}
	}
}
