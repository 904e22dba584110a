/*
 * Turns the negative (solid) members, negative plates and bolt grids of a connection descriptor
 * into imported operation commands, which it adds to connectionData.OpCommands keyed by the shared
 * OperationId. That counter goes up after each command, and CurrentBeamId and BeamShorteningInx
 * number the command names. AddSolidMember records each solid member in BeamIdMap and
 * AllBeamOperationIdMap. AddSolidPlate records each solid plate in PltIdMap. AddBolts resolves
 * connected parts only through PltIdMap, BeamIdMap and the connection model, so a bolt can attach
 * only to parts registered before it runs.
 */
using CI;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.MPRL;
using SyneLin.OpenModel.Connection;
using BeamData = SyneLin.OpenModel.Connection.BeamData;
using BoltShearType = SyneLin.OpenModel.Parameters.BoltShearType;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace PrideZa.OpenModelLink
{
    internal partial class IdeaConProjFactory : IDisposable
	{
		#region Members
		/// <summary>
		/// For each added beam flagged as a negative object, emits one negative-volume member
		/// command. Each cut on that beam then adds a work plane command followed by a cut beam
		/// command that references both the plane and the member.
		/// </summary>
		void AddSolidMember(ConnectionDescriptor conDescriptor, ConModeler.Data.ConDataContract project, ConModeler.Data.ConnData connectionData, IMprlManager mprl, ConModeler.ConnectionPlugIn.IConnectionEditorContextProvider contextProvider, Point3D conPoint)
		{
			IIdeaLogger ideaLogger = this.ideaLogger;

			foreach (BeamDescriptor item in conDescriptor.AddedBeams)
			{
				if(item.BeamOM.IsNegativeObject)
				{
					// Computed before OperationId advances, so it is the member's operation id
					// offset by a fixed constant; for example, OperationId 5 gives 1073741829.
					// This value is the key stored in the maps and the id used in the cut
					// command's BeamByOperationId path.
					int modelId = OperationId + 1073741824;

					MaterialDescriptor material = MatProvider.GetSteelMaterial(item.Material, mprl, MaterialType.STEEL);

						ICrossSection cs = null;
						// A null descriptor skips the beam entirely: no command is written, no map
						// entry is made and no counter moves.
						CssDescriptor csDescriptor = GetCrossSection(project, CrossSections, item.CrossSection, material, ref cs);
						if (csDescriptor != null)
						{
							NegativeVolumeLibCmd cmd = null;
							cmd = new ConModeler.ConnectionPlugIn.NegativeVolumeLibCmd(contextProvider, NvolType.Member);

							NegativeVolumeData p = new NegativeVolumeData
							{
								NvolType = NvolType.Member,
							};

							// The cross section is referenced by "#" plus its id. The full length
							// goes into AddedMemberLen1 and zero into AddedMemberLen2.
							p.AddedMemberData = new AddedMemberData
							{
								DefineBy = DefineBy.Coordinates,
								CrossSectionType = "#" + csDescriptor.IdeaId,
								Length = item.Length,
								AddedMemberLen1 = item.Length,
								AddedMemberLen2 = 0,
								AddedMemberType = AddedMemberType.DiagonalBrace,
								RotationRx = item.RotationX,
								MirrorY = false,
								MirrorZ = false,
								Imported = true // do not check bolt points
							};

							// Maps the connected end to a relative position on the reference line:
							// end gives 1.0, middle 0.5 and start 0.0. Any other value leaves the
							// default insertion point.
							switch (item.ConnectedEnd)
							{
								case BeamEnd.eEnd:
									p.AddedMemberData.InsertPointOnRefLine = 1.0;
									break;
								case BeamEnd.eMid:
									p.AddedMemberData.InsertPointOnRefLine = 0.5;
									break;
								case BeamEnd.eStart:
									p.AddedMemberData.InsertPointOnRefLine = 0.0;
									break;
							}

							p.AddedMemberData.PlacementDefinition = PlacementDefinitionType.Lcs;

							// Writes the orthogonalized beam axes. After that, the mirror flags
							// start from false, so only the model's MirrorY flag and the
							// opposite-orientation flag can set them.
							SetLCS(item, p.AddedMemberData);
                            p.AddedMemberData.MirrorY = false;
                            p.AddedMemberData.MirrorZ = false;
                            if (item.BeamOM.MirrorY)
                            {
                                p.AddedMemberData.MirrorY = true;
                            }
                            // Because MirrorZ was just reset to false, toggling it here means an
                            // oppositely oriented beam always ends with MirrorZ true.
                            if (item.IsOpositeOrient)
                            {
                                p.AddedMemberData.MirrorZ = !(p.AddedMemberData.MirrorZ);
                            }
                            // Offset from the reference line to the centre of gravity in local
                            // axes. X is zero, Y comes from the section's X and Z from its Y, and
                            // each sign is positive when the matching mirror is set. For example,
                            // a CG of (0.05, 0.1) with no mirrors gives (0, -0.05, -0.1).
                            Vector3D csOffsetCG = new Vector3D(0_0, (p.AddedMemberData.MirrorZ ? 1 : -1) * csDescriptor.CenterOfGravity.X, (p.AddedMemberData.MirrorY ? 1 : -1) * csDescriptor.CenterOfGravity.Y);
							p.AddedMemberData.EccentricityBeginX = item.EccentricityX;
							p.AddedMemberData.EccentricityBeginY = item.EccentricityY;
							p.AddedMemberData.EccentricityBeginZ = item.EccentricityZ;
							// If the reference line is not at the centre of gravity, the CG offset
							// is added to the given Y and Z eccentricities so the member shifts
							// onto the reference line. Otherwise the eccentricities pass through
							// unchanged.
							if (!item.BeamOM.RefLineInCenterOfGravity)
							{
								p.AddedMemberData.EccentricityBeginY = item.EccentricityY + csOffsetCG.Y;
								p.AddedMemberData.EccentricityBeginZ = item.EccentricityZ + csOffsetCG.Z;
							}
							else
							{
								// values are in LCS
								p.AddedMemberData.EccentricityBeginY = item.EccentricityY;
								p.AddedMemberData.EccentricityBeginZ = item.EccentricityZ;
							}
							// Stores the offset on the beam descriptor in global coordinates,
							// transformed with the original matrix rather than the orthogonalized
							// one.
							item.CentOfGravityOffsetGCS = item.LcsOriginalMatrix.TransformToGCS(csOffsetCG);
							

							p.AddedMemberData.InsertPtX = item.InsertPoint.X;
							p.AddedMemberData.InsertPtY = item.InsertPoint.Y;
							p.AddedMemberData.InsertPtZ = item.InsertPoint.Z;

							// Starts from the command's default library data and fills it from the
							// member description.
							var raData= cmd.GetDefaultLibData();
							cmd.FromCM(raData, p, null);

							OpCommandData ct = OpCommandData.Default;
							ct.Data = raData;
							ct.Id = OperationId;
							ct.Name = string.Format("{0} {1}", SyneLin.Connections.Properties.Resources.CmdName_Solid, CurrentBeamId);
							ct.CommandId = ConnectionCmdTypes.NegativeVolumeCommandGuid;
							ct.Imported = true;
							connectionData.OpCommands.Add(OperationId, ct);
							// Maps the original model id to modelId, which is the key AddBolts
							// uses to look up this member.
							conDescriptor.BeamIdMap.Add(item.BeamOM.OriginalModelId, modelId);
							conDescriptor.AllBeamOperationIdMap.Add(modelId, item);

							ideaLogger.LogDebug($"Added {ct.Name}");

							// The member command owns the id just used, so each following work
							// plane and cut gets its own fresh id.
							OperationId++;
							CurrentBeamId++;
							if (item.BeamOM.Cuts != null && item.BeamOM.Cuts.Count > 0)
							{
								foreach (CutData c in item.BeamOM.Cuts)
								{
                                    WorkPlaneCmd cmd23 = new WorkPlaneCmd(contextProvider);
									WorkPlaneData wpd = new WorkPlaneData
									{
										Method = WorkPlaneInputMethod.ByNormalVector,
										Imported = true
                                    };

                                    Vector3D wpNormDir = new Vector3D(c.NormalVector.X, c.NormalVector.Y, c.NormalVector.Z);
									Point3D pointOnWorkPlane = new Point3D(c.PlanePoint.X, c.PlanePoint.Y, c.PlanePoint.Z);
									
                                    // The plane point is stored relative to the connection point,
                                    // which is the same shift AddBolts applies to bolt origins.
                                    Vector3D wpPointOnWorkPlane = pointOnWorkPlane - conPoint;
									wpd.Plane = new CI.Geometry3D.Plane3D { PointOnPlane = (Point3D)wpPointOnWorkPlane, NormalVector = wpNormDir };
									wpd.Param1 = wpNormDir.X;
									wpd.Param2 = wpNormDir.Y;
									wpd.Param3 = wpNormDir.Z;
									wpd.OperationId = OperationId;

                                    wpd.Method = WorkPlaneInputMethod.ByNormalVector;
									var raData23 = cmd23.GetDefaultLibData();
									cmd23.FromCM(raData23, wpd, null);

									OpCommandData ct23 = OpCommandData.Default;
									ct23.Data = raData23;
									ct23.CommandId = ConnectionCmdTypes.WorkPlaneCommandGuid;
									ct23.Id = OperationId;
									ct23.Name = string.Format("Work plane {0}", BeamShorteningInx);
									ct23.Imported = true;
									connectionData.OpCommands.Add(OperationId, ct23);

									ideaLogger.LogDebug($"Added {ct23.Name}");

									OperationId++;

									// create cut beam command
									CI.Geometry3D.Point3D pntSt = item.StartPoint;
									CI.Geometry3D.Point3D pntEn = item.EndPoint;

									// Distances from the plane point to the beam start and end
									// decide which side of the cut is kept.
									double d1 = GeomOperation.ToMediaVector((GeomOperation.ToIndoPoint3D(pointOnWorkPlane) as CI.Geometry3D.Point3D) - pntSt).Length;
									double d2 = GeomOperation.ToMediaVector((GeomOperation.ToIndoPoint3D(pointOnWorkPlane) as CI.Geometry3D.Point3D) - pntEn).Length;

									CutBeamLibCmd cmd24 = new ConModeler.ConnectionPlugIn.CutBeamLibCmd(contextProvider);
									CutBeamData cmdData24 = new CutBeamData();
									cmdData24.ExtendToPlane = false;
									// For a start at 0, an end at 2 and a plane point at 1.5 along
									// the beam, d1 = 1.5 and d2 = 0.5, so the part is marked Keep.
									// Equal distances give Cut.
									cmdData24.CutPartOnMem1 = d1 > d2 ? CutPart.Keep : CutPart.Cut;
									cmdData24.IsWeld = false;
									// ct23.Id holds the operation id the work plane took before
									// the counter advanced, so this path points at the plane
									// created just above.
									cmdData24.CuttingObjectPath = $"WorkPlaneByOperationId({ct23.Id})"; // id of the current WorkPlane
									cmdData24.ModifiedObjectPath = $"BeamByOperationId({modelId})"; // id of the added beam
									cmdData24.Imported = true;

									var data24 = cmd24.GetDefaultLibData();
                                    cmd24.FromCM(data24, cmdData24, null);

									OpCommandData ct24 = OpCommandData.Default;
									ct24.Data = data24;
									ct24.CommandId = ConnectionCmdTypes.CutBeamCommandGuid;

									ct24.Id = OperationId;
									ct24.Imported = true;
									ct24.Name = string.Format("Cut {0}", BeamShorteningInx);
									connectionData.OpCommands.Add(OperationId, ct24);

									ideaLogger.LogDebug($"Added {ct24.Name}");
									OperationId++;

									// The work plane and its cut share one BeamShorteningInx, so
									// their names carry the same number.
									BeamShorteningInx++;
								}


							}
						}
                    
                }
            }
		}

		/// <summary>
		/// For each negative plate, emits one negative-volume plate command and records its
		/// operation id in PltIdMap under the plate's original id. Unlike members, this id is
		/// stored without an offset.
		/// </summary>
		private void AddSolidPlate(ConnectionDescriptor conDescriptor, ConModeler.Data.ConDataContract project, ConModeler.Data.ConnData connectionData, IMprlManager mprl, ConModeler.ConnectionPlugIn.IConnectionEditorContextProvider contextProvider)
		{
			IIdeaLogger ideaLogger = this.ideaLogger;
			foreach (PlateDescriptor item in conDescriptor.Plates)
			{
				if(item.Plate.IsNegativeObject)
				{
					// A plate whose original id is already mapped is logged and skipped, so
					// repeated plates produce only one command.
					if (conDescriptor.PltIdMap.ContainsKey(item.Plate.OriginalModelId))
					{
						ideaLogger.LogDebug("Duplicity plate " + item.Plate.Name + " Id: " + item.Plate.OriginalModelId);
						continue;
					}

					NegativeVolumeLibCmd cmdSolid = new NegativeVolumeLibCmd(contextProvider, NvolType.Plate);
					NegativeVolumeData p = new NegativeVolumeData();
					p.NvolType = NvolType.Plate;
					p.GeneralPlateData = GetPlateData(conDescriptor, mprl, item);
					p.Imported = true;

					var tena = cmdSolid.GetDefaultLibData();
					cmdSolid.FromCM(tena,p,null);

					OpCommandData ct = OpCommandData.Default;
					ct.Data = tena;
                    ct.Imported = true;

					ct.Id = OperationId;
					ct.Name = string.Format("{0} {1}", SyneLin.Connections.Properties.Resources.CmdName_Solid, CurrentBeamId);
					ct.CommandId = ConnectionCmdTypes.NegativeVolumeCommandGuid;
					connectionData.OpCommands.Add(OperationId, ct);
					if (!conDescriptor.PltIdMap.ContainsKey(item.Plate.OriginalModelId))
					{
						conDescriptor.PltIdMap.Add(item.Plate.OriginalModelId, OperationId);
					}

					ideaLogger.LogDebug($"Added {ct.Name}");
					OperationId++;
					CurrentBeamId++;
				}
			}
		}

		/// <summary>
		/// Multiplies the first two axes. If the absolute value of that product combined with the
		/// third axis differs from 1 by more than 1e-18, it returns the product with its sign
		/// flipped to match the third axis. Otherwise it returns the third axis unchanged.
		/// </summary>
		private static CI.Geometry3D.Vector3D GetReallyPerpendicularVector(CI.Geometry3D.Vector3D axis1, CI.Geometry3D.Vector3D axis2, CI.Geometry3D.Vector3D axis3)
		{
			CI.Geometry3D.Vector3D vector3D = axis1 * axis2;
			double num = vector3D | axis3;
			if (!Math.Abs(num).IsEqual(1.0, 1e-18))
			{
				if (num < 0.0)
				{
					vector3D = vector3D * -1.0;
				}

				return vector3D;
			}

			return axis3;
		}

		/// <summary>
		/// Keeps the X axis and rebuilds Z from X and Y, then rebuilds Y from the new Z and X.
		/// </summary>
		private static IMatrix44 Orthogonalize(IMatrix44 matrix)
		{
			Matrix44 matrix2 = new Matrix44(matrix);
			matrix2.AxisZ = GetReallyPerpendicularVector(matrix.AxisX, matrix.AxisY, matrix.AxisZ);
			matrix2.AxisY = GetReallyPerpendicularVector(matrix2.AxisZ, matrix.AxisX, matrix.AxisY);
			return matrix2;
		}

		/// <summary>
		/// Copies the direction components of the orthogonalized X, Y and Z axes into the nine LCS
		/// fields of the member data.
		/// </summary>
		private static void SetLCS(BeamDescriptor beamDescriptor, ILcsMemberData segmentData)
		{
			IMatrix44 matrix = beamDescriptor.LcsOriginalMatrix;
			matrix = Orthogonalize(matrix);
			segmentData.DirVectX = matrix.AxisX.DirectionX;
			segmentData.DirVectY = matrix.AxisX.DirectionY;
			segmentData.DirVectZ = matrix.AxisX.DirectionZ;
			segmentData.LCSYVectX = matrix.AxisY.DirectionX;
			segmentData.LCSYVectY = matrix.AxisY.DirectionY;
			segmentData.LCSYVectZ = matrix.AxisY.DirectionZ;
			segmentData.LCSZVectX = matrix.AxisZ.DirectionX;
			segmentData.LCSZVectY = matrix.AxisZ.DirectionY;
			segmentData.LCSZVectZ = matrix.AxisZ.DirectionZ;
		}

		/// <summary>
		/// The diameter is divided by 0.001 and printed with no decimals, then a space and the
		/// material are added. For example, a diameter of 0.016 gives "16" followed by the
		/// material. This name is matched against the names of existing assemblies.
		/// </summary>
		private static string GetBoltAssemblyName(BoltGrid bolt)
		{
			return $"{(bolt.Diameter / 0.001).ToString("F0")} {bolt.Material}";
		}

		/// <summary>
		/// For each bolt grid, it finds or creates a bolt assembly by name and resolves at least
		/// two connected plates. It then converts the bolt positions into 2D nodes in the grid's
		/// coordinate system and emits one connector grid command.
		/// </summary>
		private void AddBolts(ConnectionDescriptor conDescriptor, ConModeler.Data.ConDataContract project, MaterialProvider materialProvider, ConModeler.Data.ConnData connectionData, IConnectionModel connectionModel, ConModeler.ConnectionPlugIn.IConnectionEditorContextProvider contextProvider)
		{
			ConModeler.ConnectionPlugIn.IConnectionEditorContext conCGcontext = contextProvider.ActualContext;

			Point3D point3D = conDescriptor.GetConnectionPoint();
			// Ends up one past the highest existing assembly id; for example, ids 1 and 3 give 4.
			// New assemblies take ids from here upward.
			int num = 0;
			// Maps assembly name to id. When names repeat, the first one wins and a warning is
			// logged.
			Dictionary<string, int> boltAssName = new Dictionary<string, int>();
			// Numbers the bolt command names and advances only when a command is actually emitted.
			int num2 = 1;
			ideaLogger.LogDebug($"AddBolts adds project bolts");

			foreach (SyneLin.WsLibCssService.BoltAssemblyData value in project.BoltAssembly.Values)
			{
				if (boltAssName.ContainsKey(value.MprlId.Name))
				{
					ideaLogger.LogWarning("Bolt Assembly Map with name exist " + value.MprlId.Name);
				}
				else
				{
					boltAssName.Add(value.MprlId.Name, value.Id);
				}

				num = Math.Max(num, value.Id);
			}

			num++;

			foreach (BoltGrid bold in conDescriptor.Bolts)
			{
				ideaLogger.LogDebug($"Process new bolt id: {bold.Id}");

				ConModeler.ConnectionPlugIn.ConnectorGridCmd cmd = new ConModeler.ConnectionPlugIn.ConnectorGridCmd(contextProvider);
                ConnectorGridData a5 = new ConnectorGridData { Anchoring = null };
                a5.Imported = true;

				ConnectorGridData data = a5;
				Point3D P_bolt_center = new Point3D(bold.Origin.X, bold.Origin.Y, bold.Origin.Z);
				Vector3D bold_normal = new Vector3D(bold.AxisZ.X, bold.AxisZ.Y, bold.AxisZ.Z);
				bold_normal.Normalize();
				Point3D p3 = (Point3D)(P_bolt_center - point3D);
				string boltAss = GetBoltAssemblyName(bold);
				// Reuses an assembly with the same name. Otherwise it creates one with the next
				// free id and registers it under both the id and the name.
				if (!boltAssName.TryGetValue(boltAss, out var value5))
				{
					ideaLogger.LogDebug("AddBolts create new bolt {boltName}");
					value5 = num;

					BoltAssemblyData iDBoltAss = CreateBoltAssemblyData(bold, DesignCode, materialProvider);
					iDBoltAss.Id = num;
					if (project.BoltAssembly.ContainsKey(num))
					{
						ideaLogger.LogWarning("AddBolts bolt with id exist " + num.ToString());
					}
					else
					{
						project.BoltAssembly.Add(num, iDBoltAss);
					}

					if (boltAssName.ContainsKey(boltAss))
					{
						ideaLogger.LogWarning("AddBolts bolt with name exist " + boltAss);
					}
					else
					{
						boltAssName.Add(boltAss, value5);
					}

					num++;
				}

				// fill data class
				data.Fastening.ShearPlaneThread = bold.ShearInThread;
				// Converts the value by its enum name. The assertion only runs in debug builds.
				Debug.Assert(Enum.IsDefined(typeof(BoltShearType), (int)bold.BoltInteraction), $"SyneLin model has incompatible enum value for tension/shear interaction {bold.BoltInteraction}");
				data.Fastening.BoltInteraction = (BoltShearType)Enum.Parse(typeof(BoltShearType), bold.BoltInteraction.ToString());
				// TensionOnly is always replaced by TensionShear.
				if (data.Fastening.BoltInteraction == BoltShearType.TensionOnly) // TensionOnly
				{
					data.Fastening.BoltInteraction = BoltShearType.TensionShear;
				}

				data.Fastening.CustomLcsAngle = 0.0;
				BoltGridEditorData boltGreateData = BoltGridEditorData.Default;
                boltGreateData.MyFlags = BoltGridEditorData.Flags.ShearInThread;
                data.Fastening.EditorData = AnchoringEditorData2.Default;
				data.Fastening.EditorData.BoltGrids.Add(boltGreateData);
				// The fastener refers to the assembly by "#" plus its id.
				data.Fastening.FastenerName = $"#{value5}";
				data.Fastening.IsCustomLcs = true;
				data.Fastening.Rows = SyneLin.OpenModel.Parameters.NumberGroups.Create(0);
				data.Fastening.Cols = SyneLin.OpenModel.Parameters.NumberGroups.Create(0);

				// The same list is attached to the grid editor data and filled with bolt positions
				// further down.
				List<BoltData> userBolts = new List<BoltData>(bold.ConnectedPartIds.Count);
				boltGreateData.UserBolts = userBolts;

				StringBuilder contactedObj = new StringBuilder();
				// Keyed by plate UniqueId, so a plate reached through several connected parts is
				// listed only once.
				var appliedConOperIds = new HashSet<int>();
				int plCnt = 0;

				#region Create connected objects
				Vector3D AxisX = new Vector3D(bold.AxisX.X, bold.AxisX.Y, bold.AxisX.Z);
				AxisX.Normalize();
				Vector3D AxisY = new Vector3D(bold.AxisY.X, bold.AxisY.Y, bold.AxisY.Z);
				AxisY.Normalize();
				Vector3D AxisZ = new Vector3D(bold.AxisZ.X, bold.AxisZ.Y, bold.AxisZ.Z);
				AxisZ.Normalize();


				// The grid's coordinate system uses the bolt origin relative to the connection
				// point and the normalized bolt axes. It is stored as 12 numbers: the origin, then
				// the X, Y and Z axes.
				Matrix44 newOrigM = new Matrix44(new CI.Geometry3D.Point3D(bold.Origin.X - point3D.X, bold.Origin.Y - point3D.Y, bold.Origin.Z - point3D.Z), GeomOperation.ToIndoVector3D(AxisX), GeomOperation.ToIndoVector3D(AxisY), GeomOperation.ToIndoVector3D(AxisZ));

                data.DefinedBy = DefinedBy.CoordSys;
                data.CoordSystem = (new List<double> {
                     newOrigM.Origin.X, newOrigM.Origin.Y, newOrigM.Origin.Z,
                     newOrigM.AxisX.DirectionX, newOrigM.AxisX.DirectionY, newOrigM.AxisX.DirectionZ,
                     newOrigM.AxisY.DirectionX, newOrigM.AxisY.DirectionY, newOrigM.AxisY.DirectionZ,
                     newOrigM.AxisZ.DirectionX, newOrigM.AxisZ.DirectionY, newOrigM.AxisZ.DirectionZ} );

                for (var j = 0; j < bold.ConnectedPartIds.Count; j++)
				{
					string connectedPartId = bold.ConnectedPartIds[j];
					BeamData beamData = ConnectionDescriptorFactory.FindBeamById(conDescriptor.OpenModel, connectedPartId, conDescriptor.OpenModelIndex);
					// The plate check comes first, so an id that matches both a plate and a beam
					// is treated as a plate.
					PlateData plateData = ConnectionDescriptorFactory.FindPlateById(conDescriptor.OpenModel, connectedPartId, conDescriptor.OpenModelIndex);
                    if (plateData != null)
					{
						if (conDescriptor.PltIdMap.TryGetValue(connectedPartId, out var value7))
						{
							if (connectionModel.PartByOperationId(value7) is IPlate plt)
							{
								int uniqueId = plt.UniqueId;
								if (!appliedConOperIds.Contains(uniqueId))
								{
									CI.Geometry3D.Plane3D centerPlane = (CI.Geometry3D.Plane3D)plt.CenterPlane;
									// Only a mapped plate whose normal is parallel to the bolt
									// axis, within a tolerance of 0.002, joins the connected list.
									// Other plates are only logged.
									if (!GeomOperation.IsParallel(new CI.Geometry3D.Vector3D(centerPlane.NormalVector.X, centerPlane.NormalVector.Y, centerPlane.NormalVector.Z), new CI.Geometry3D.Vector3D(bold_normal.X, bold_normal.Y, bold_normal.Z), 0.002))
									{
										ideaLogger.LogInformation($"Plate name:{plateData.Name} originalID:{plateData.OriginalModelId} is not parallel");
									}
									else 
									{ 
                                        if (plCnt > 0)
									    {
										    contactedObj.Append(",");
									    }
									    contactedObj.AppendFormat("PartByOperationId({0})", (int)ConnectionModelTools.GetIdentifier((uint)value7, 1));
									    appliedConOperIds.Add(uniqueId);
									    plCnt++;
                                    }
								}
							}
						}
					}
					else if (beamData != null && conDescriptor.BeamIdMap.TryGetValue(beamData.OriginalModelId, out var value9))
					{
						ICompoundConnectionPart compConPart = connectionModel.BeamByOperationId(value9);
						// For a mapped beam, it takes the plates perpendicular to the bolt axis
						// and picks the one whose distance from the bolt origin is closest to the
						// anchor length. For example, distances 0.01, 0.03 and 0.05 with an anchor
						// length of 0.028 give differences 0.018, 0.002 and 0.022, so the plate at
						// 0.03 is chosen.
						if (compConPart != null && ConnectionModelTools.GetPerpendicularPlatesToVector(compConPart.Plates.Values, bold_normal, out List<IPlate> perPlates, 0.001) && perPlates.Count > 0)
						{
							var tupList = new List<Tuple<double, IPlate>>();
							foreach (IPlate plt in perPlates)
							{
								double length = Math.Abs(((CI.Geometry3D.Plane3D)plt.CenterPlane).GetPointDistance(ref p3));
								tupList.Add(new Tuple<double, IPlate>(length, plt));
							}

							tupList.Sort(PlateExtensions.TupleDoublePltComparer);

							double minDis = double.MaxValue;
							IPlate selPlate = tupList[0].Item2;
							double boltAnchLen = bold.AnchorLen;
							// The strict comparison means a tie keeps the earlier plate in sorted
							// order.
							foreach (var item2 in tupList)
							{
								double absLen = Math.Abs(item2.Item1 - boltAnchLen);
								if (minDis > absLen)
								{
									minDis = absLen;
									selPlate = item2.Item2;
								}
							}

							// Skips only this connected part, not the whole bolt grid.
							if (appliedConOperIds.Contains(selPlate.UniqueId))
							{
								continue;
							}

                            if (plCnt > 0)
							{
								contactedObj.Append(",");
							}

							contactedObj.AppendFormat("BeamByOperationId({0}).GetPlate({1})", value9, selPlate.Id);
							appliedConOperIds.Add(selPlate.UniqueId);
							plCnt++;
						}
					}
				}
				#endregion
				// With fewer than two plates, no command is written and neither OperationId nor
				// num2 advances, though a newly created assembly stays in the project.
				if (plCnt < 2) // 2 is the minimum for cover plated connection
				{
					continue;
				}

				ideaLogger.LogDebug($"AddBolts found connected objects{plCnt}");

				// Each position is shifted by the connection point and transformed into the grid's
				// coordinate system. Only X and Y are kept as the node, so the Z component is
				// dropped.
				for (int i1 = 0; i1 < bold.Positions.Count; i1++)
				{
					SyneLin.OpenModel.Geometry3D.Point3D point4 = bold.Positions[i1];
					point4.X -= point3D.X;
					point4.Y -= point3D.Y;
					point4.Z -= point3D.Z;

					IPoint3D rd = newOrigM.TransformToLCS(new CI.Geometry3D.Point3D(point4.X, point4.Y, point4.Z));
					userBolts.Add(new BoltData
					{
						Node = new System.Windows.Point(rd.X, rd.Y)
					});

				}

				ideaLogger.LogDebug("AddBolts add bolt positions");

				data.ConnectedPlatesPath = contactedObj.ToString();
				// Overrides the earlier copy of the bolt's ShearInThread value, so every emitted
				// grid has the thread in the shear plane.
				data.Fastening.ShearPlaneThread = true;

				var cgBoltData= cmd.GetDefaultLibData();
				// Unlike the solid and cut commands, this conversion receives the actual editor
				// context instead of null.
				cmd.FromCM(cgBoltData, data, conCGcontext);

				OpCommandData ct = OpCommandData.Default;
				ct.Data = cgBoltData;
				ct.CommandId = ConnectionCmdTypes.ConnectorGridCommandGuid;
				ct.Imported = true;
                ct.Id = OperationId;
				ct.Name = $"Bolts {num2}";
				connectionData.OpCommands.Add(OperationId, ct);
				ideaLogger.LogDebug($"Added {ct.Name}");
				OperationId++;
				num2++;
			}
		}
		#endregion
	}
}
