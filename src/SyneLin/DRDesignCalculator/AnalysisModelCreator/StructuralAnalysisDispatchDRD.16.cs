/*
 * Converts 2D line load impulses into nodal forces or moments on the given solver load case. Each
 * line load is split into segments per member part. A mapper is looked up for each part and reused
 * while consecutive entries share that part. Each segment's impulses are scaled, rotated when the
 * load basis is Global, and split into X, Y and Z components. Each component is turned into nodal
 * results, and the non-zero ones are added to the load case.
 */
using SyneLin.DRDesign.Nonconformity;
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign.Builders;
using AnalysisModel;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Properties;
using GALVENO.StructModel.Loading;
using CI;
using CI.Math;
using static SyneLin.DRDesignCalculator.GeometryHelpers;
using CI.Geometry3D;
using PrideZa.Diagnostics;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		private void DispatchLoadImpulses(SolverLoadCase  mEForceSolverLoadCase, IEnumerable<LoadImpulse2D> loadImpulses)
		{
			// Cache of the current part and its mapper, so consecutive entries for the same part
			// reuse one mapper; a mapper is disposed only when replaced or at the end.
			MemberPart2D lastRecognized2DMemberPart = null;
			FreeLoadMapper lastRecognized3DMemberPart = null;

			foreach (var singleLineLoad in loadImpulses.OfType<LineLoadImpulse2D>())
			{
				GetLoadGeometricCoordinateSystem(singleLineLoad, nonConformities);
				var memberPartToLineSegmentsDict = singleLineLoad.GetMemberPartToLineSegment(drModel);
				if (memberPartToLineSegmentsDict != null)
				{
					bool transformCrossSection = singleLineLoad.Basis == LoadDirection.Global;
					foreach (var memberPartWithSegments in memberPartToLineSegmentsDict)
					{
						if (lastRecognized2DMemberPart != memberPartWithSegments.Key)
						{
							// The previous mapper is disposed before the lookup, even if the new
							// lookup fails.
							if (lastRecognized3DMemberPart != null)
							{
								lastRecognized3DMemberPart.Dispose();
							}
							lastRecognized3DMemberPart = FindMemberRecord(memberPartWithSegments.Key);
							if (lastRecognized3DMemberPart == null)
							{
								// A part with no record has its segments skipped. The cached key
								// is cleared, so a later entry for the same part looks it
								// up again.
								lastRecognized2DMemberPart = null;
								continue;
							}
							lastRecognized2DMemberPart = memberPartWithSegments.Key;
						}

						foreach (var segment in memberPartWithSegments.Value)
						{
							var p1 = GetGlobalPoint(segment.BeginPoint.Position);
							var p2 = GetGlobalPoint(segment.EndPoint.Position);

							// Scaling happens before any rotation; with a load factor of 1.5, a
							// start X of 2 becomes 3.
							LoadImpulse startImpulse = ScaleImpulse(segment.StartImpulse, modelSetup.LoadFactor);
							LoadImpulse endImpulse = ScaleImpulse(segment.EndImpulse, modelSetup.LoadFactor);

							// The rotation matrix is built from the segment's own global
							// endpoints, so each segment is rotated separately.
							if (transformCrossSection)
							{
								var rotationMatrix = GetLocalCoordinateSystem(p1, p2);
								Vector3D loadVector = new Vector3D(startImpulse.X, startImpulse.Y, startImpulse.Z);

								Vector3D endVector = new Vector3D(endImpulse.X, endImpulse.Y, endImpulse.Z);

								Vector3D globalCSLoadVector = Matrix44.Multiply(rotationMatrix, loadVector);
								Vector3D globalCSEndVector = Matrix44.Multiply(rotationMatrix, endVector);

								startImpulse = new LoadImpulse(globalCSLoadVector.DirectionX, globalCSLoadVector.DirectionY, globalCSLoadVector.DirectionZ);
								endImpulse = new LoadImpulse(globalCSEndVector.DirectionX, globalCSEndVector.DirectionY, globalCSEndVector.DirectionZ);

							}

							// Each axis becomes its own edge load, and the index i tells
							// ComputeForces which direction it carries.
							for (int i = 0; i < 3; i++)
							{
								double f1 = 0, f2 = 0;
								switch (i)
								{
									case 0:
										f1 = startImpulse.X;
										f2 = endImpulse.X;
										break;
									case 1:
										f1 = startImpulse.Y;
										f2 = endImpulse.Y;
										break;
									case 2:
										f1 = startImpulse.Z;
										f2 = endImpulse.Z;
										break;
								}

								// An axis is skipped only when both ends are zero within 1e-9;
								// start (0,5,0) and end (0,2,0) yield one edge load, for i = 1,
								// with f1 = 5 and f2 = 2.
								if (!f1.IsZero(1e-9) || !f2.IsZero(1e-9))
								{
									var f2d = new FreeLoadMapper.EdgeLoad(p1, p2, f1, f2);
									var nodalForces = lastRecognized3DMemberPart.ComputeForces(f2d, i, 1e-5);
									// Results below 1e-5 are dropped. Load types other than Force
									// and Moment add nothing.
									if (singleLineLoad.LoadType == LoadType.Force)
									{
										foreach (var nodeForce in nodalForces)
										{
											if (nodeForce.IsNotZero(1e-5))
											{
												nodeForce.SolverLoadCase = mEForceSolverLoadCase.ID;
												mEForceSolverLoadCase.ForceInNode.Add(nodeForce);
											}
										}
									}
									else if (singleLineLoad.LoadType == LoadType.Moment)
									{
										foreach (var nodeForce in nodalForces)
										{
											if (nodeForce.IsNotZero(1e-5))
											{
												// A moment takes its node, index, direction and
												// value straight from the computed nodal force.
												var nodeMoment = new MomentInNode();
												nodeMoment.Node = nodeForce.Node;
												nodeMoment.SolverLoadCase = mEForceSolverLoadCase.ID;
												nodeMoment.Index = nodeForce.Index;
												nodeMoment.Direction = nodeForce.Direction;
												nodeMoment.Value = nodeForce.Value;
												mEForceSolverLoadCase.MomentInNode.Add(nodeMoment);
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// The loop disposes a mapper only when the part changes, so the last one is released
			// here.
			if (lastRecognized3DMemberPart != null)
			{
				lastRecognized3DMemberPart.Dispose();
			}
		}
	}
}
