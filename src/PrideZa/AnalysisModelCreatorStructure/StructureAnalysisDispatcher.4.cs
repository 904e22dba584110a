/*
 * Converts point loads placed on member lines into nodal forces and moments in a solver load case.
 * UpdateLoadStub resolves each load to its beam and analysis element and works out where the load
 * sits, possibly shifted by the element's eccentricity. It then finds a matching node, first among
 * the element's own nodes and then among all nodes, using TryGetBarPoint. AddImpuls writes the
 * force and the combined moment onto that node. The beam's local coordinate system is used
 * throughout, preferring the element rotation matrix over the beam's own system.
 */
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace PrideZa.AnalysisModelCreatorStructure
{
	public partial class StructureAnalysisDispatcher
	{
		private void UpdateLoadStub( AnalysisModelCreator.ConnectionAnalysisDispatch generator ,
			AnalysisModel.SolverLoadCase analysisLoadCase ,
			IList<IPointLoadOnLine> pointLoadsOnLine ,
			IDictionary<int,IPoint3D> mapNodes,
			double absTolerance )
		{
			foreach (var pointLoadLine in pointLoadsOnLine)
			{
				// Loads that are flagged zero produce nothing, so they are skipped before any
				// lookup.
				if (pointLoadLine.IsZero)
					continue;
				var beam = TryGetConnectedBeamById(pointLoadLine.LoadedObject);
				var element = TryGetAnalysisElementById(pointLoadLine.LoadedObject, pointLoadLine.IndexLoadedObject);

				// A load needs both a connected beam and an analysis element; if either lookup
				// fails, the load is dropped silently.
				if ((beam == null || element == null))
					continue;

				var mapElemPoints = GetElemPoints(element, mapNodes);

				// True when some element node lies on the loaded polyline. In that case the nodes
				// already sit on the member axis, and the eccentricity offset is not applied.
				bool isEccOnNode = ElemNodesOriginPos(pointLoadLine.LoadedObject, mapElemPoints);
				var lcsBeam = element.GetRotationBeam(0.01) as CI.Geometry3D.Matrix44;
				CI.Geometry3D.IPoint3D posBeam = pointLoadLine.LoadedObject.GetPointOnPolyLine(pointLoadLine.IndexLoadedObject);
				// Rotates the element's local eccentricity into global axes using only the beam
				// axes, with a zero origin, so the result is a pure offset vector.
				CI.Geometry3D.IPoint3D eccGlobal = new CI.Geometry3D.Matrix44
					(
					new CI.Geometry3D.Point3D(0, 0, 0),
					(lcsBeam ?? beam.CoordinateSystem).AxisX,
					(lcsBeam ?? beam.CoordinateSystem).AxisY,
					(lcsBeam ?? beam.CoordinateSystem).AxisZ
					).TransformToGlobal(new CI.Geometry3D.Point3D
						(element.GetEccentricityBeamAxisX(),
						element.GetEccentricityBeamAxisY(),
						element.GetEccentricityBeamAxisZ()
						));

				CI.Geometry3D.Vector3D beamEccLocal = new CI.Geometry3D.Vector3D(0, 0, 0);

				// When the nodes are offset from the polyline, the search point is moved by the
				// same eccentricity. The local eccentricity is also kept so that AddImpuls can
				// shorten the moment arm by it.
				if (!isEccOnNode)
				{
					posBeam = posBeam.Add(eccGlobal);
					beamEccLocal = new CI.Geometry3D.Vector3D
						(element.GetEccentricityBeamAxisX(),
						element.GetEccentricityBeamAxisY(),
						element.GetEccentricityBeamAxisZ()
						);
				}

				AnalysisModel.Node nd = null;
				// The element's own nodes are searched first, so a node of this element wins over
				// a coincident node of another element.
				if (TryGetBarPoint(mapElemPoints, posBeam, absTolerance, out nd))
				{
					AddImpuls(nd, analysisLoadCase, lcsBeam ?? beam.CoordinateSystem, pointLoadLine, beamEccLocal);
				}
				else
				{
					if (TryGetBarPoint(mapNodes, posBeam, absTolerance, out nd))
					{
						AddImpuls(nd, analysisLoadCase, lcsBeam ?? beam.CoordinateSystem, pointLoadLine, beamEccLocal);
					}
				}
			}
		}

		private bool ElemNodesOriginPos(CI.Geometry3D.IPolyLine3D geometryPolyLine, IDictionary<int, CI.Geometry3D.IPoint3D> mapElemPoints)
		{
			// Returns on the first element node whose curve parameter falls in [0, 1]. Points
			// found beyond either end of the polyline do not count.
			foreach (var p in mapElemPoints)
			{
				double param = 0;
				if (geometryPolyLine.isPointOnCurve(p.Value, ref param, 1e-4))
				{
					if (param >= 0.0 && param <= 1.0)
					{
						return true;
					}
				}
			}

			return false;
		}

		private IDictionary<int, CI.Geometry3D.IPoint3D> GetElemPoints(IElement1D elem, IDictionary<int, CI.Geometry3D.IPoint3D> mapNodes)
		{
			var mapElemPoints = new Dictionary<int, CI.Geometry3D.IPoint3D>();

			IList<AnalysisModel.IFemElement1D> femElements;

			// Collects the distinct end nodes of every FEM bar generated for this model element.
			// The result is empty when the element produced no bars.
			if (analysisModel.FemElement1DsByModelId.TryGetValue(elem.Id, out femElements))
			{
				foreach (var f in femElements)
				{
					if (!mapElemPoints.ContainsKey(f.NodeIId))
						mapElemPoints.Add(f.NodeIId, mapNodes[f.NodeIId]);

					if (!mapElemPoints.ContainsKey(f.NodeJId))
						mapElemPoints.Add(f.NodeJId, mapNodes[f.NodeJId]);
				}
			}

			return mapElemPoints;
		}

		private bool TryGetBarPoint(IDictionary<int, CI.Geometry3D.IPoint3D> mapNodes, CI.Geometry3D.IPoint3D point, double absTolerance, out AnalysisModel.Node node)
		{
			CI.Geometry3D.IPoint3D ptBeam;
			foreach (var bar in analysisModel.GetFemElement1Ds())
			{
				if (mapNodes.TryGetValue(bar.NodeIId, out ptBeam))
				{
					if (point.Equals3D(ptBeam, absTolerance))
					{
						// The result is whatever the cast yields, so a matched point that is not
						// an AnalysisModel.Node returns true with a null node.
						node = ptBeam as AnalysisModel.Node;
						return true;
					}
				}

				if (mapNodes.TryGetValue(bar.NodeJId, out ptBeam))
				{
					if (point.Equals3D(ptBeam, absTolerance))
					{
						node = ptBeam as AnalysisModel.Node;
						return true;
					}
				}
			}

			var analysisModelK2 = analysisModel as AnalysisModel.AnalysisModelK2;
			foreach (var c in analysisModelK2.GetRbe2Constr())
			{
				if (mapNodes.TryGetValue(c.NodeMId, out ptBeam))
				{
					if (point.Equals3D(ptBeam, absTolerance))
					{
						node = ptBeam as AnalysisModel.Node;
						return true;
					}
				}
			}


			node = null;
			return false;
		}

		private void AddImpuls( AnalysisModel.Node nd,
			AnalysisModel.SolverLoadCase analysisLoadCase,
			CI.Geometry3D.IMatrix44 lcsBeam,
			IPointLoadOnLine pointLoadLine,
			CI.Geometry3D.Vector3D beamEccLocal
		   )
		{
			CI.Geometry3D.Vector3D loadForceMoment = new CI.Geometry3D.Vector3D(0, 0, 0);

			// point loads - force
			if ((!pointLoadLine.Fx().IsEqual(0.0, 1e-10) ||
				!pointLoadLine.Fy().IsEqual(0.0, 1e-10) ||
				!pointLoadLine.Fz().IsEqual(0.0, 1e-10)))
			{
				CI.Geometry3D.Vector3D forceGlobal = new CI.Geometry3D.Vector3D(pointLoadLine.Fx(), pointLoadLine.Fy(), pointLoadLine.Fz());

				if (pointLoadLine.LoadDirection != LoadDirection.Global)
				{
					var localPoint = new CI.Geometry3D.Vector3D(pointLoadLine.Fx(), pointLoadLine.Fy(), pointLoadLine.Fz());
					forceGlobal = (lcsBeam as CI.Geometry3D.Matrix44).Transform(localPoint);
				}

				var res = new AnalysisModel.ForceInNode();

				res.SetForceXGlobalSystem(forceGlobal.X);
				res.SetForceYGlobalSystem(forceGlobal.Y);
				res.SetForceZGlobalSystem(forceGlobal.Z);

				res.SetLoadCase(analysisLoadCase.GetModelObject());

				res.SetInNode(nd.Id);
				analysisLoadCase.ForcesInNodes.Add(res);

				// moment - force x arm = moment
				CI.Geometry3D.Vector3D loadArmMomentBeam = new CI.Geometry3D.Vector3D(0, pointLoadLine.eY, pointLoadLine.eZ);
				// Subtracts the eccentricity already applied to the node position, leaving the arm
				// from the node to the load. For example, eY 0.3 with an element eccentricity Y of
				// 0.1 leaves an arm of 0.2.
				loadArmMomentBeam = loadArmMomentBeam - beamEccLocal;
				CI.Geometry3D.Vector3D loadArmMoment = (lcsBeam as CI.Geometry3D.Matrix44).Transform(loadArmMomentBeam);
				// Computes the cross product arm × force. For example, an arm of (0, 0.2, 0) and a
				// force of (0, 0, -10) give a moment of (-2, 0, 0).
				loadForceMoment = new CI.Geometry3D.Vector3D(
					-forceGlobal.Y * loadArmMoment.Z + forceGlobal.Z * loadArmMoment.Y,
					forceGlobal.X * loadArmMoment.Z - forceGlobal.Z * loadArmMoment.X,
					-forceGlobal.X * loadArmMoment.Y + forceGlobal.Y * loadArmMoment.X);
			}

			CI.Geometry3D.Vector3D loadMoment = new CI.Geometry3D.Vector3D(pointLoadLine.Mx, pointLoadLine.My, pointLoadLine.Mz);
			if (pointLoadLine.LoadDirection != LoadDirection.Global)
			{
				var localMoment = new CI.Geometry3D.Vector3D(pointLoadLine.Mx, pointLoadLine.My, pointLoadLine.Mz);
				loadMoment = (lcsBeam as CI.Geometry3D.Matrix44).Transform(localMoment);
			}

			// Applied moments and eccentricity moments are summed so that each node receives a
			// single moment entry.
			loadMoment = loadMoment + loadForceMoment;

			// The moment is added only when its total magnitude is non-zero, so a force applied at
			// the node itself adds no moment record.
			if (!loadMoment.Magnitude.IsEqual(0.0, 1e-10))
			{
				var momentInNode = new AnalysisModel.MomentInNode();
				momentInNode.SetMomentXGlobalSystem(loadMoment.X);
				momentInNode.SetMomentYGlobalSystem(loadMoment.Y);
				momentInNode.SetMomentZGlobalSystem(loadMoment.Z);

				momentInNode.SetLoadCase(analysisLoadCase.GetModelObject());
				momentInNode.SetInNode(nd.Id);
				analysisLoadCase.MomentsInNodes.Add(momentInNode);
			}
		}
	}
}
