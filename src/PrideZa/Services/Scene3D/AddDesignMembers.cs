/*
 * Builds design member view models with their ordered connection point zones, plus one structure
 * node per distinct member end point. It first creates a view model for every connection point,
 * projecting the point's center onto each connected design member to get a relative position.
 * Then, for each design member that has structural members, it sorts that member's connection
 * points along it, shortens zones of neighbouring points that overlap, and adds a DesignMemberVM.
 * The lookup dictionary must hold every connection point before the member loop runs, because that
 * loop indexes it directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using CI.StructuralElements.DesignMemberTools;
using SyneLin.ConnectionPresenter;
using SyneLin.Log;
using SyneLin.Presentation.Scene3D;
using PrideZa.Plugin;
using PrideZa.Services.Common;
using PrideZa.Store.Presentation;

namespace PrideZa.Services.Scene3D
{
	/// <summary>
	/// Add design members and structure nodes to the scene
	/// </summary>
	internal class AddDesignMembers : ISceneBuilderTask<PrideZa.Store.Presentation.IPresentationData, PrideZa.Store.Presentation.SceneBuilderSetup>
	{
		/// <summary>
		/// Length tolerance used in joints - it tries to fit cps to boundary or drop off
		/// </summary>
		private const double LengthTolerance = 0.000001;
		public AddDesignMembers()
		{
		}

		/// <summary>
		/// Executes the task.
		/// </summary>
		/// <param name="source">Source.</param>
		/// <param name="target">Target.</param>
		public void ExecuteTask(PrideZa.Store.Presentation.IPresentationData source, PrideZa.Store.Presentation.SceneBuilderSetup setup, CI.DataModel.IDataModel target, List<CI.DataModel.IModelItem> cache)
		{
			if (cache.Count > 0)
			{
				SceneBuilderSetup.CacheStructureMembers(target, cache);
				SceneBuilderSetup.CacheStructuralLayers(cache);
			}
			CI.DataModel.IContainerStorage contStorage = source.GetContainerStorage();
			if ((contStorage != null) && contStorage.TryGetContainer<IDesignMember>(out var dmCont))
			{
				if (contStorage.TryGetContainer<IConnectionPoint>(out var cpCont))
				{
					// create connection points dictionary: key = CI.StructModel.Structure.IConnectionPoint
					Dictionary<IConnectionPoint, SyneLin.ConnectionPresenter.ConnectionPointVM> ipDict = new Dictionary<IConnectionPoint, ConnectionPointVM>(cpCont.Count);

					// loop all connection points
					foreach (var cp in cpCont)
					{
						var ipVM = CreateConnectionPointVM(cp);
						ipDict.Add(cp, ipVM);
					}

					// loop all design members
					foreach (var dm in dmCont)
					{
						// Design members without any structural members get no view model.
						if (dm.GetMembers().Count != 0)
						{
							// connection points of the design member ordered along the member
							var memberCps = cpCont.Where(c => c.ConnectedMembers.Any(cm => cm.DesignMember == dm)).ToList();
							memberCps.Sort(new RelativePositionComparer(dm));

							int cpCount = memberCps.Count;
							var cpDescriptors = new List<DesignMemberVM.ConnectionPointDescriptor>(cpCount);
							for (int i = 0; i < cpCount; i++)
							{
								var current = ipDict[memberCps[i]].DesignMembers.Find(d => d.DesignMember == dm);
								// The last connection point has no successor, so its zones are
								// kept as created.
								if (i < cpCount - 1)
								{
									Vector3D cpDistance = memberCps[i + 1].Center.Subtract(memberCps[i].Center);
									double distance = cpDistance.Magnitude;
									var next = ipDict[memberCps[i + 1]].DesignMembers.Find(d => d.DesignMember == dm);

									// zones of neighbouring connection points overlap - shorten them
									if (current.LengthAfter + next.LengthBefore + Math.Max(current.LengthAfter, next.LengthBefore) > distance)
									{
										// After shortening, both lengths are distance / 3 (2 in
										// the example), and the sum d/3 + d/3 + d/3 equals the
										// distance, so the check no longer holds.
										current.LengthAfter = next.LengthBefore = distance / 3.0;
									}
								}

								cpDescriptors.Add(new DesignMemberVM.ConnectionPointDescriptor(memberCps[i], current.RelativePosition, current.LengthBefore, current.LengthAfter));
							}

							var dmVM = new DesignMemberVM(dm, cpDescriptors);
							target.AddItem(dmVM);
							cache.Add(dmVM);
						}
					}
				}

				// begin and end points of all structural members of design members
				var nodePoints = dmCont
					.SelectMany(x => x.GetMembers().Select(y => y as IMember1D))
					.SelectMany(m => new IPoint3D[] { m.Elements[0].Segment.StartPoint, m.Elements[m.Elements.Count - 1].Segment.EndPoint })
					.Distinct();

				// One matrix instance is shared as the transformation of every node.
				var lcs = new Matrix44();
				// Distinct uses the points' default equality, so a point that ends one member and
				// starts another appears once.
				foreach (var point in nodePoints)
				{
					var pointItem = point as IModelItem;
					string name = pointItem.Name;
					// A node with no name is labelled with its Id as text.
					if (string.IsNullOrEmpty(name))
					{
						name = pointItem.Id.ToString();
					}

					var nodeVM = new StructureNodeVM
					{
						Id = pointItem.Id,
						Point = point,
						Transformation = lcs,
						Name = name
					};
					target.AddItem(nodeVM);
					cache.Add(nodeVM);
				}
			}
		}

		/// <summary>
		/// Creates ConnectionPointVM
		/// </summary>
		private static ConnectionPointVM CreateConnectionPointVM(IConnectionPoint cp)
		{
			var zones = new List<DesignMemberDescriptor>();
			foreach (var connectedMember in cp.ConnectedMembers)
			{
				if (connectedMember.DesignMember is IDesignMember dItem)
				{
					var member = dItem.GetMembers()?.OfType<IMember1D>().SelectMany(m => m.Geometry.Segments).ToArray();
					// The direction used for the projection comes from the first segment only.
					StraightLine line = StraightLine.CreateStraightLineFromPoints(member[0].StartPoint, member[0].EndPoint);
					Vector3D direction = line.Direction.ToVector3D();

					PlaneIntersectionOperation pi = new PlaneIntersectionOperation(new PolyLine3D(member));
					var ipInter = new PlaneIntersectionOperation.PlaneIntersection();

					// When the intersection fails, the parameter is clamped into 0..1, for example
					// -0.2 becomes 0 and 1.3 becomes 1; the tolerance is LengthTolerance
					// (0.000001).
					if (!pi.Intersect(direction, cp.Center, ref ipInter, LengthTolerance))
					{
						if (ipInter.Parameter < 0.0)
						{
							ipInter.SetParameter(0.0);
						}
						else if (ipInter.Parameter > 1)
						{
							ipInter.SetParameter(1.0);
						}
					}

					// The remaining two descriptor values are passed as zero.
					double hlpParam = 0.0;
					double GlobalGap = 0.0;
					zones.Add(new DesignMemberDescriptor(dItem, ipInter.Parameter, hlpParam, GlobalGap));
				}
			}

			// The view model holds one descriptor per connected design member, in the order of
			// ConnectedMembers.
			return new ConnectionPointVM(cp, zones);
		}
	}
}
