/*
 * Turns open-model objects into Tekla Structures beams. A ConnectedMember or a BeamData is reduced
 * to a related Member1D and handed back to
 * ExportDispatcherExtensions.GetTeklaStructureObject<Beam>, so only a Member1D is turned into
 * geometry here. For a Member1D, profile and material come from the member's cross-section, or
 * else from its first or last element. The start point and local coordinate system come from the
 * first element's segment, and the end point from the last element's segment. The Beam is built in
 * that local system, and GetProfileCentroid shifts its offsets; any other input gives null.
 */
using System.Linq;
using CI.Geometry2D;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Catalogs.Sections;
using Tekla.Structures.Model;
using PrideZa.TeklaStructuresPlugin.Utilities;
using SyneLinOpenModel = SyneLin.OpenModel.Model;
using Point = Tekla.Structures.Geometry3d.Point;
using Vector3D = CI.Geometry3D.Vector3D;

namespace Singletons{
    
    
    /// <summary>
    /// The only state is the export context, so each conversion call is independent of earlier
    /// ones.
    /// </summary>
    internal class TeklaStructureExporter : PrideZa.TeklaStructuresPlugin.Exporters.IExporter
    {

        /// <summary>
        /// Passed to every ExportDispatcherExtensions call and to the helper calls that resolve
        /// references, so nested objects such as sections, points and members are converted through
        /// the same context.
        /// </summary>
        private readonly PrideZa.TeklaStructuresPlugin.Exporters.IExportContext exportContext;

        public TeklaStructureExporter(PrideZa.TeklaStructuresPlugin.Exporters.IExportContext exportContext)
        {
            this.exportContext = exportContext;
        }

		/// <summary>
		/// Returns a Beam, or null when the input is of none of the three handled types or when no
		/// coordinate system can be derived for a Member1D.
		/// </summary>
		public object GetTeklaStructureObject(object no)
		{
			LibraryProfileItem profileItem = null;
			MaterialItem materialItem = null;
			// Rotation and offsets stay 0 when no element supplies them; rotationOffset is added
			// to across steps, while the two offsets are overwritten by each element read.
			double rotationOffset = 0d;
			double offsetY = 0d;
			double offsetX = 0d;
			// Stays null unless the first element's segment carries a CoordSystemByVector, and a
			// null here makes the Member1D branch return null.
			CI.Geometry3D.IMatrix44 coordinateSystem = null;
			{
				SyneLin.OpenModel.Connection.ConnectedMember connectedMember = no as SyneLin.OpenModel.Connection.ConnectedMember;
				if (connectedMember != null)
				{
					// The connected member is not exported itself: the object its reference
					// resolves to is cast to Member1D (null if the cast fails) and dispatched as a
					// Beam.
					SyneLinOpenModel.Member1D member = SingletonHolder1254.Invoke(InstanceHolder086.Invoke(exportContext), SingletonHolder0722.Invoke(InstanceHolder67.Invoke(connectedMember))) as SyneLinOpenModel.Member1D;
					return PrideZa.TeklaStructuresPlugin.Exporters.ExportDispatcherExtensions.GetTeklaStructureObject<Beam>(exportContext, member);
				}
				SyneLin.OpenModel.Connection.BeamData beamData = no as SyneLin.OpenModel.Connection.BeamData;
				if (beamData != null)
				{
					// When this check on beamData passes, its own reference is resolved to a
					// member as above; otherwise a matching connected member is searched for
					// instead.
					if (SingletonSlot093.Invoke(beamData))
					{
						SyneLinOpenModel.Member1D member = SingletonHolder1254.Invoke(InstanceHolder086.Invoke(exportContext), SingletonHolder0722.Invoke(InstanceHolder0103.Invoke(beamData))) as SyneLinOpenModel.Member1D;
						return PrideZa.TeklaStructuresPlugin.Exporters.ExportDispatcherExtensions.GetTeklaStructureObject<Beam>(exportContext, member);
					}
					// The predicate matches a candidate whose JasperEmitter value equals that of
					// beamData, and the result is dispatched as a Beam like the connected-member
					// case.
					SyneLin.OpenModel.Connection.ConnectedMember @as = AnchorGolf.Invoke(SingletonHolder30.Invoke(SingletonHolder0843.InvokeStatic(exportContext, ContextHolder.Invoke(exportContext))), delegate(SyneLin.OpenModel.Connection.ConnectedMember candidate)
					{
						return JasperEmitter.Invoke(candidate) == JasperEmitter.Invoke(beamData);
					});
					return PrideZa.TeklaStructuresPlugin.Exporters.ExportDispatcherExtensions.GetTeklaStructureObject<Beam>(exportContext, @as);
				}
				SyneLinOpenModel.Member1D member1D = no as SyneLinOpenModel.Member1D;
				if (member1D != null)
				{
					Point startPoint = null;
					Point endPoint = null;
					// The member's own cross-section wins; the first and then the last element are
					// consulted only while profileItem is still null.
					if (SingletonHolder1184.Invoke(member1D) != null)
					{
						SyneLin.OpenModel.OpenElementId crossSection = SingletonHolder1254.Invoke(InstanceHolder086.Invoke(exportContext), SingletonHolder0722.Invoke(SingletonHolder1184.Invoke(member1D)));
						profileItem = PrideZa.TeklaStructuresPlugin.Exporters.ExportDispatcherExtensions.GetTeklaStructureObject<LibraryProfileItem>(exportContext, crossSection);
						materialItem = PrideZa.TeklaStructuresPlugin.Exporters.ExportDispatcherExtensions.GetTeklaStructureObject<MaterialItem>(exportContext, crossSection);
					}
					// First() from System.Linq throws on an empty sequence, so the member must
					// list at least one element.
					SyneLinOpenModel.Element1D firstElement = SingletonHolder1254.Invoke(InstanceHolder086.Invoke(exportContext), SingletonHolder0722.Invoke(SingletonSlot022.Invoke(member1D).First())) as SyneLinOpenModel.Element1D;
					if (firstElement != null)
					{
						if (profileItem == null)
						{
							SyneLin.OpenModel.OpenElementId crossSection = SingletonHolder1254.Invoke(InstanceHolder086.Invoke(exportContext), SingletonHolder0722.Invoke(Sentinel70.Invoke(firstElement)));
							profileItem = PrideZa.TeklaStructuresPlugin.Exporters.ExportDispatcherExtensions.GetTeklaStructureObject<LibraryProfileItem>(exportContext, crossSection);
							materialItem = PrideZa.TeklaStructuresPlugin.Exporters.ExportDispatcherExtensions.GetTeklaStructureObject<MaterialItem>(exportContext, crossSection);
						}
						SyneLin.OpenModel.Geometry3D.LineSegment3D firstSegment = SingletonHolder1254.Invoke(InstanceHolder086.Invoke(exportContext), SingletonHolder0722.Invoke(InstanceHolder28.Invoke(firstElement))) as SyneLin.OpenModel.Geometry3D.LineSegment3D;
						if (firstSegment != null)
						{
							SyneLin.OpenModel.Geometry3D.Point3D beginNode = SingletonHolder1254.Invoke(InstanceHolder086.Invoke(exportContext), SingletonHolder0722.Invoke(InstanceHolder0652.Invoke(firstSegment))) as SyneLin.OpenModel.Geometry3D.Point3D;
							if (beginNode != null)
							{
								startPoint = PrideZa.TeklaStructuresPlugin.Exporters.ExportDispatcherExtensions.GetTeklaStructureObject<Point>(exportContext, beginNode);
							}
							// Building the system reads startPoint.X, Y and Z, so this step relies
							// on the begin node having been resolved to a point just above.
							SyneLin.OpenModel.Geometry3D.CoordSystemByVector localSystem = AnchorSierra.Invoke(firstSegment) as SyneLin.OpenModel.Geometry3D.CoordSystemByVector;
							if (localSystem != null)
							{
								coordinateSystem = SingletonHolder0352.InvokeStatic(
									SingletonHolder042.InvokeStatic(startPoint.X, startPoint.Y, startPoint.Z),
									new Vector3D(InstanceHolder722.Invoke(SingletonHolder75.Invoke(localSystem)), SingletonSlot078.Invoke(SingletonHolder75.Invoke(localSystem)), SingletonHolder012.Invoke(SingletonHolder75.Invoke(localSystem))),
									new Vector3D(InstanceHolder722.Invoke(AxisHolder.Invoke(localSystem)), SingletonSlot078.Invoke(AxisHolder.Invoke(localSystem)), SingletonHolder012.Invoke(AxisHolder.Invoke(localSystem))),
									new Vector3D(InstanceHolder722.Invoke(SharedHolder011.Invoke(localSystem)), SingletonSlot078.Invoke(SharedHolder011.Invoke(localSystem)), SingletonHolder012.Invoke(SharedHolder011.Invoke(localSystem))));
								// The angle measured about the X axis of the new system is the
								// first part of the beam rotation.
								rotationOffset += DoubleConverter.ToTeklaAngle(AngleHolder.Invoke(coordinateSystem, coordinateSystem, CI.Geometry3D.Axis.X));
							}
						}
						rotationOffset += DoubleConverter.ToTeklaAngle(InstanceHolder1405.Invoke(firstElement));
						// Lengths are converted to Tekla units before being stored; the last
						// element may overwrite them below.
						offsetY = DoubleConverter.ToTeklaLength(SingletonHolder1422.Invoke(firstElement));
						offsetX = DoubleConverter.ToTeklaLength(Sentinel40.Invoke(firstElement));
					}
					// Last() also needs a non-empty element list; with a single element, first and
					// last are the same element.
					SyneLinOpenModel.Element1D lastElement = SingletonHolder1254.Invoke(InstanceHolder086.Invoke(exportContext), SingletonHolder0722.Invoke(SingletonSlot022.Invoke(member1D).Last())) as SyneLinOpenModel.Element1D;
					if (lastElement != null)
					{
						if (profileItem == null)
						{
							SyneLin.OpenModel.OpenElementId crossSection = SingletonHolder1254.Invoke(InstanceHolder086.Invoke(exportContext), SingletonHolder0722.Invoke(EmberDispatch.Invoke(lastElement)));
							profileItem = PrideZa.TeklaStructuresPlugin.Exporters.ExportDispatcherExtensions.GetTeklaStructureObject<LibraryProfileItem>(exportContext, crossSection);
							materialItem = PrideZa.TeklaStructuresPlugin.Exporters.ExportDispatcherExtensions.GetTeklaStructureObject<MaterialItem>(exportContext, crossSection);
						}
						SyneLin.OpenModel.Geometry3D.LineSegment3D lastSegment = SingletonHolder1254.Invoke(InstanceHolder086.Invoke(exportContext), SingletonHolder0722.Invoke(InstanceHolder28.Invoke(lastElement))) as SyneLin.OpenModel.Geometry3D.LineSegment3D;
						if (lastSegment != null)
						{
							SyneLin.OpenModel.Geometry3D.Point3D endNode = SingletonHolder1254.Invoke(InstanceHolder086.Invoke(exportContext), SingletonHolder0722.Invoke(SingletonHolder0353.Invoke(lastSegment))) as SyneLin.OpenModel.Geometry3D.Point3D;
							if (endNode != null)
							{
								endPoint = PrideZa.TeklaStructuresPlugin.Exporters.ExportDispatcherExtensions.GetTeklaStructureObject<Point>(exportContext, endNode);
							}
						}
						// The last element's rotation is added only when the check of
						// rotationOffset against 0 with tolerance 1e-10 passes.
						if (SingletonHolder130.InvokeStatic(rotationOffset, 0d, 1e-10))
						{
							rotationOffset += DoubleConverter.ToTeklaAngle(InstanceHolder1405.Invoke(lastElement));
						}
						// Assignment, not addition: if the first element gave offsetY 20 and the
						// last gives 35, offsetY becomes 35.
						offsetY = DoubleConverter.ToTeklaLength(SingletonHolder1422.Invoke(lastElement));
						offsetX = DoubleConverter.ToTeklaLength(Sentinel40.Invoke(lastElement));
					}
					if (coordinateSystem == null)
					{
						return null;
					}
					// The Tekla coordinate system takes two axes and the origin of the derived
					// system, after conversion to Tekla vector and point types.
					Tekla.Structures.Geometry3d.CoordinateSystem teklaSystem = SingletonHolder0593.InvokeStatic();
					SharedHolder009.Invoke(teklaSystem, TeklaExtensions.ToTeklaVector(InstanceHolder0352.Invoke(coordinateSystem)));
					SentinelHolder038.Invoke(teklaSystem, TeklaExtensions.ToTeklaVector(InstanceHolder0332.Invoke(coordinateSystem)));
					InstanceHolder1302.Invoke(teklaSystem, TeklaExtensions.ToTeklaPoint(SentinelHolder054.Invoke(coordinateSystem)));
					CI.Geometry3D.Point3D origin = TeklaExtensions.ToPoint3D(startPoint);
					// Beam length is derived from the converted end point and start point; both
					// must have resolved.
					double length = Sentinel91.InvokeStatic(InstanceHolder1383.InvokeStatic(TeklaExtensions.ToPoint3D(endPoint), origin));
					Vector3D direction = default(Vector3D);
					// The direction is taken from the system's axis, passed through the coordinate
					// system and normalized before it is used to place the far end.
					SentinelHolder110.InvokeStatic(ref direction, InstanceHolder0352.Invoke(coordinateSystem));
					Vector3D localDirection = SingletonHolder073.Invoke(coordinateSystem, direction);
					direction = NormalizeHolder.InvokeStatic(ref localDirection);
					CI.Geometry3D.Point3D localEnd = SingletonHolder042.InvokeStatic(0d, 0d, 0d);
					// localEnd starts at the local origin and is moved by the direction and
					// length, so beamStart lies along that direction while beamEnd stays at (0, 0,
					// 0); both are local to teklaSystem.
					SingletonSlot080.InvokeStatic(localEnd, Sentinel82.InvokeStatic(direction, length));
					Point beamEnd = InstanceHolder84.InvokeStatic(0d, 0d, 0d);
					Point beamStart = TeklaExtensions.ToTeklaPoint(localEnd);
					// This call takes teklaSystem and an object from the export context, and it
					// runs before the Beam is created from the local points.
					InstanceHolder1442.Invoke(SingletonSlot109.Invoke(InstanceHolder0872.Invoke(exportContext)), InstanceHolder98.InvokeStatic(teklaSystem));
					Beam beam = InstanceHolder125.InvokeStatic(beamStart, beamEnd);
					// Material and profile are set from the catalog items found earlier, and the
					// accumulated rotation goes onto the beam position.
					SingletonHolder084.Invoke(InstanceHolder0922.Invoke(beam), MaterialHolder.Invoke(materialItem));
					InstanceHolder1284.Invoke(SentinelHolder063.Invoke(beam), SignalYankee.Invoke(profileItem));
					InstanceHolder792.Invoke(PositionHolder.Invoke(beam), rotationOffset);
					Point centroid = GetProfileCentroid(profileItem);
					// The profile centroid shifts the offsets in opposite senses: offsetY 10 with
					// centroid Y 4 gives 6, and offsetX 0 with centroid X 2 gives 2.
					offsetY -= centroid.Y;
					offsetX += centroid.X;
					IrisGateway.Invoke(PositionHolder.Invoke(beam), offsetY);
					OffsetHolder.Invoke(PositionHolder.Invoke(beam), offsetX);
					// Both depth and plane are set to MIDDLE after the offsets have been applied.
					DepthHolder.Invoke(PositionHolder.Invoke(beam), Tekla.Structures.Model.Position.DepthEnum.MIDDLE);
					SingletonHolder1123.Invoke(PositionHolder.Invoke(beam), Tekla.Structures.Model.Position.PlaneEnum.MIDDLE);
					return beam;
				}
				return null;
			}
		}

        /// <summary>
        /// Computes the profile's 2D centroid in Tekla length units from its cross-section outline.
        /// The result is returned as a point with Z 0.
        /// </summary>
        private Point GetProfileCentroid(LibraryProfileItem profileItem) {
            Point centroid = SingletonHolder1373.InvokeStatic();
            CrossSection crossSection = InstanceHolder692.Invoke(profileItem, 0d);
            System.Collections.Generic.List<CrossSectionPoint> x;
            // With no cross-section there are no points, and the initial value from
            // SingletonHolder1373 is returned unchanged.
            if ((object)crossSection == null) {
                x = null;
            }
            else {
                x = InstanceHolder0903.InvokeStatic(crossSection);
            }
            System.Collections.Generic.List<CrossSectionPoint> points = x;
            System.Collections.Generic.List<System.Windows.Point> polygonPoints;
            if (points != null) {
                polygonPoints = Sentinel74.InvokeStatic();
                // The enumerator is used by hand and disposed in finally, so it is released even
                // if a conversion throws.
                System.Collections.Generic.List<CrossSectionPoint>.Enumerator enumerator = InstanceHolder1404.Invoke(points);
                try {
                    while (InstanceHolder1003.InvokeStatic(ref enumerator)) {
                        CrossSectionPoint point = SingletonHolder08.InvokeStatic(ref enumerator);
                        System.Windows.Point windowsPoint = default(System.Windows.Point);
                        // Each outline point is converted from Tekla length before the polygon is
                        // built, and the centroid is converted back with ToTeklaLength, so the
                        // caller gets Tekla units.
                        SingletonHolder0264.InvokeStatic(ref windowsPoint, DoubleConverter.FromTeklaLength(((Point) point).X), DoubleConverter.FromTeklaLength(((Point) point).Y));
                        SentinelHolder031.Invoke(polygonPoints, windowsPoint);
                    }
                }
                finally {
                    enumerator.Dispose();
                }
                Polygon2D polygon = BirchCursor.InvokeStatic(polygonPoints);
                SingletonHolder071.Invoke(polygon);
                CI.Geometry2D.Characteristics.Characteristics characteristics = default(CI.Geometry2D.Characteristics.Characteristics);
                SingletonHolder0132.InvokeStatic(polygon, ref characteristics);
                // The two values read from the characteristics become the centroid's X and Y, with
                // Z fixed at 0.
                centroid = InstanceHolder84.InvokeStatic(DoubleConverter.ToTeklaLength(InstanceHolder014.InvokeStatic(ref characteristics)), DoubleConverter.ToTeklaLength(SentinelHolder056.InvokeStatic(ref characteristics)), 0d);
            }
            return centroid;
        }
    }
}
