/*
 * Turns each point-to-point foundation link of the design model into analysis-model nodes, an RBE3
 * distribution element and optional support springs. Wall meshes stored in MemberPartResults are
 * merged into one FreeLoadMapper grid. Around every link point a hexagonal patch is triangulated
 * and mapped onto that grid to get nodal forces. Those forces, with their Fz sum given to a
 * scaler, become the weights tying grid nodes to a new foundation node. nodeCounter,
 * analysisModel, supportNodes and linkEndpoints are updated in place, and the grid is cleared once
 * all links are done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI;
using CI.Geometry2D.Triangulation2D;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using SyneLin.DRDesign;
using Singletons;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;
using Wall2D = SyneLin.DRDesign.Wall2D;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		/// <summary>
		/// The solution maps member parts to a width, and only the largest wall width is used, as
		/// the radius of the load patches. Returns without changes when the model has no
		/// Point2DLink.
		/// </summary>
		private void BuildStructuralModel(IDictionary<MemberPart2D, double> solution)
		{
			//No foundation link from DRD -> no next steps
			if (!drModel.Links2D.OfType<Point2DLink>().Any())
				return;

			//struct elem
			List<CI.Geometry3D.IPoint3D> nodes = new List<CI.Geometry3D.IPoint3D>();
			List<AnalysisModel.IFemElement2D> elements = new List<AnalysisModel.IFemElement2D>();

			// Stays at double.MinValue if no wall has an entry in solution.
			double maxLength = double.MinValue;

			foreach (Wall2D wall in drModel.ParticlePartsList.OfType<Wall2D>())
			{
				MeshInput2D mesh;
				if (MemberPartResults.TryGetValue(wall, out mesh))
				{
					// Except yields distinct nodes not already collected, so nodes shared by
					// neighbouring walls, or repeated within one mesh, are added once. Elements
					// are added without such filtering.
					nodes.AddRange(mesh.Nodes.Except(nodes));
					elements.AddRange(mesh.Elements);
				}

				if (solution.TryGetValue(wall, out double width))
				{
					maxLength = Math.Max(maxLength, width);
				}
			}

			FreeLoadMapper grid = new FreeLoadMapper(nodes, elements, 2);
			foreach (Point2DLink link in drModel.Links2D.OfType<Point2DLink>())
			{
				var linkFilter = new PointSupportLinkFilter();
				linkFilter.Link = link;

				Point p1 = link.P1.ToWindows();
				var foundationNode = new Node(p1.X, p1.Y, 0);
				// Pre-increment gives each new node the next id from the counter shared with the
				// rest of the dispatcher.
				foundationNode.LocalId = ++nodeCounter;
				analysisModel.Nodes.Add(foundationNode);

				IList<FreeLoadMapper.TriangleLoad> triangleLoads = new List<FreeLoadMapper.TriangleLoad>();

				for (int i = 0; i < link.Points.Count; i++)
				{
					Point linkPoint = link.Points[i].ToWindows();
					var pointNode = new Node(linkPoint.X, linkPoint.Y, 0);

					IList<Point> grillage;
					IList<Triangle2D> mesh;
					Dictionary<Point, Point3D> grillagePoint3DDictionary;

					// Builds a 6-sided patch of radius maxLength centred on the link point,
					// returning lenght, grillage and mesh as out values.
					TriangulateRegularPolygon(new Point(pointNode.X, pointNode.Y), maxLength, 6, out double lenght, out grillage, out mesh);

					grillagePoint3DDictionary = grillage.ToDictionary(x => x, x => x.ToPoint3D());

					foreach (var triangle2D in mesh)
					{
						// Each triangle corner is looked up by its position in grillage and
						// converted to Point3D. The same lenght is passed for all three corners.
						triangleLoads.Add(new FreeLoadMapper.TriangleLoad(
							grillagePoint3DDictionary[grillage[grillage.IndexOf(triangle2D.P1)]],
							grillagePoint3DDictionary[grillage[grillage.IndexOf(triangle2D.P2)]],
							grillagePoint3DDictionary[grillage[grillage.IndexOf(triangle2D.P3)]],
							lenght, lenght, lenght));
					}
				}

				const double FORCE_VAL_TOL = 1e-5;
				IList<ForceInNode> forces = grid.ComputeForces(triangleLoads, 2, FORCE_VAL_TOL);

				// With no mapped forces no RBE3 element is created for this link, but the support
				// and endpoint steps below still run.
				if (forces.Count > 0)
				{
					var forceScaler = new ForceScaler();
					forceScaler.Divisor = forces.Sum(f => f.Fz);
					forces.ForEach(forceScaler.ScaleForce);

					IRbe3Advanced rbeSupport = new Rbe3Advanced();
					rbeSupport.NodeId = foundationNode.LocalId;
					rbeSupport.PropertyName = "DummyNodalSupportRigidity";

					foreach (ForceInNode forceInNode in forces)
					{
						// A force is kept only if it passes the tolerance check and its Fz is not
						// zero within 1e-8, so nodes with only in-plane components stay out of the
						// RBE.
						if (forceInNode.IsNonZero(FORCE_VAL_TOL))
						{
							if (!MathUtils.CompareDoubles(forceInNode.Fz, 0, 1e-8))
							{
								rbeSupport.AddToRBE(forceInNode.Node, forceInNode.Fz, "DummyNodalSupportRigidity");
							}
						}
					}

					rbeSupport.TabelRigidityProperties = cBushPropertySetter.CreateRigidityProperties();
					cBushPropertySetter.SetProperties(rbeSupport as AnalysisElemBase, rbeSupport.Id);
					analysisModel.Rbe3Advanceds.Add(rbeSupport);
				}

				{
					IEnumerable<PointSupport2D> pointSupport2Ds =
						drModel.Supports.OfType<PointSupport2D>().Where(linkFilter.IsPointAtLink);

					if (pointSupport2Ds.Any())
					{
						Point p1S = link.P1.ToWindows();
						var foundationNodeSupport = new Node(p1S.X, p1S.Y, 0);
						foundationNodeSupport.LocalId = ++nodeCounter;
						analysisModel.Nodes.Add(foundationNodeSupport);

						var firstOrDefault = drModel.ParticlePartsList.OfType<Wall2D>().FirstOrDefault();
						// Spring stiffness comes from the first wall in the model, E times width
						// times 100, and is used for x, y and zz.
						var length = firstOrDefault.Material.E * firstOrDefault.Width * 100;

						Dictionary<SupportDirrection, bool> restraintsDictionary = new Dictionary<SupportDirrection, bool>();
						Dictionary<SupportDirrection, double> restraintsParameterValuesDictionary = new Dictionary<SupportDirrection, double>();

						restraintsDictionary.Add(SupportDirrection.x, (true));
						restraintsDictionary.Add(SupportDirrection.y, (true));
						restraintsDictionary.Add(SupportDirrection.zz, (true));

						restraintsParameterValuesDictionary.Add(SupportDirrection.x, length);
						restraintsParameterValuesDictionary.Add(SupportDirrection.y, length);
						restraintsParameterValuesDictionary.Add(SupportDirrection.zz, length);

						CreateSprings(restraintsDictionary,
							foundationNode.LocalId, foundationNodeSupport.LocalId, restraintsParameterValuesDictionary);

						// Example: RestraintZ of -3 gives (-3, 0), normalized to (-1, 0), so only
						// the sign of RestraintZ picks the load direction.
						if (!pointSupport2Ds.First().RestraintZ.IsZero(1e-9))
						{
							Vector v = new Vector(1, 0);
							v = v * pointSupport2Ds.First().RestraintZ;
							v.Normalize();
							ApplyCordLoad(foundationNode, v);
							foundationNodeSupport.Loads = foundationNode.Loads;
						}

						foreach (var pointSupport2D in pointSupport2Ds)
						{
							supportNodes[pointSupport2D] = new List<Node> { foundationNodeSupport };
						}

						// From here the support node replaces the foundation node, so
						// linkEndpoints records the spring end rather than the RBE node.
						foundationNode = foundationNodeSupport;
					}
				}

				Vector localY = new Vector(1, 0);

				// For one point, localY is the vector from that point to P1 turned by (x, y) ->
				// (y, -x). For example, P1 (0, 2) and point (0, 0) give (0, 2), then (2, 0). With
				// several points it runs from the first to the last point.
				if (link.Points.Count == 1)
				{
					localY = Point.Subtract(link.P1.ToWindows(), link.Points[0].ToWindows());
					localY = new Vector(localY.Y, -localY.X);
				}
				else
				{
					localY = Point.Subtract(link.Points.Last().ToWindows(), link.Points[0].ToWindows());
				}

				var tupl = new Tuple<Node, Vector>(foundationNode, localY);
				linkEndpoints[link] = tupl;
			}

			// Clears the grid only after every link has been mapped.
			grid.Clear();
		}
	}
}
