/*
 * Removes a design member from a sub structure and updates the connection points, supports, loads
 * and model items tied to it, and provides two public edits that copy a storage, change the copy
 * and return it with a change log. The private removal works directly on the storage passed to it.
 * It first edits connection points and a copy of the geometry, then works through each load case,
 * and then deletes the design member with its members, elements, polylines and segments. Last, it
 * drops supports that the element checks no longer match.
 */
#region using

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using CI.Geometry3D;
using GALVENO.Services.Common;
using CI.Common.CheckMember;
using CI.DataModel;
using PrideZa.Diagnostics;
using GALVENO.StructModel.Loading;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Services;

#endregion

namespace PrideZa.SMember
{
	internal partial class DeploymentDesigner : ISubStructureService
	{
		#region private methods

		/// <summary>
		/// Removes the design member from the sub structure and cleans up its connections, loads, members and supports.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private void TogglePlugin(int dmisId, ISubStructure item, ContainerStorageImmutable currentStorage, ChangeLogger log)
		{
			// scope carries the design member in sub structure found by id and, later, the member
			// geometries; its TogglePlugin overloads serve as the filters for connected members,
			// point loads and line loads below.
			DeploymentDesigner.TextFileType scope = new DeploymentDesigner.TextFileType();
			scope.dmis = currentStorage.DesignMembersInSubStructure.GetItem(dmisId);

			var connectionStorage = currentStorage.GetContainer<IConnectionPoint>();

			ISubStructureGeometry geom = item.Geometry.CreateCopy();

			// Declared once outside the loop and passed by ref, so the extreme values found at one
			// connection point are carried into the call for the next one.
			double eccAxMin = 0, eccAxMax = 0;

			foreach (var cp in scope.dmis.ConnectionPoints)
			{
				var cpNew = ModelItemHelper.CreateShallowCopy(cp);

				IList<IConnectedMember> connectedMembers = cpNew.ConnectedMembers;

				// If nothing matches, member is null and the Remove below finds nothing to remove.
				IConnectedMember member = connectedMembers.FirstOrDefault(scope.TogglePlugin);

				// A new list is assigned before removing, so the removal changes a list owned by
				// the copy rather than the list it was read from.
				cpNew.ConnectedMembers = new List<IConnectedMember>(cpNew.ConnectedMembers);

				cpNew.ConnectedMembers.Remove(member);

				connectionStorage.Update(cpNew, cpNew.Id);

				//add support if only one member remains on the connection point
				if (cpNew.ConnectedMembers.Count == 1)
				{
					// A new support is created only when the last remaining member is not already
					// supported at this point.
					if (!cpNew.ConnectedMembers[0].IsSupported)
					{
						IStructurePointSupportNode node = currentStorage.ModelFactory.CreatePointSupportNode();
						node.Point = cp.Point;

						DesignMemberWrapper designMember = new DesignMemberWrapper(cpNew.ConnectedMembers[0].DesignMember as IDesignMember);

						var eccentricity = designMember.ComputeSectionEccentricity(node.DistanceToClosestSectionEdge, false);

						// When no member is returned, the node keeps its default eccentricity.
						IMember1D tempMem = designMember.CalculateExtremeEccentricity(eccentricity, false, true, ref eccAxMin, ref eccAxMax, 1e-10);

						if (tempMem != null)
						{
							node.SetEccentricity(TogglePlugin(tempMem.GetEccentricityAt(eccAxMin)));
						}

						TogglePlugin(node as ISupportGeneral);

						geom.AddSupport(node);
					}
				}

				// Every connection point of the design member is logged, whether or not a support
				// was added.
				log.LogChange(new ModelChange(cpNew.Id, cpNew.GetType(), ""));
			}

			// The design member is removed from the geometry copy only after all of its connection
			// points are processed, and the copy then replaces the stored geometry under its own
			// id.
			geom.RemoveDesignMember(dmisId);
			currentStorage.GetContainer<ISubStructureGeometry>().Update(geom, (geom as IModelItem).Id);

			// Materialized before the design member is deleted, because the member, element and
			// segment removal at the end still needs them.
			IMember1D[] members = scope.dmis.DesignMember.Items.OfType<IMember1D>().ToArray();
			// Lazy projection: the geometries are only read when scope's load filters run.
			scope.membersGeom = members.Select(m => m.Geometry);

			// --- LOADS
			ISubStructureLoading loading = ModelItemHelper.CreateShallowCopy(item.Loading);
			var loadCaseContainer = currentStorage.GetContainer<IStructureLoadCase>();
			var loadOnLineContainer = currentStorage.GetContainer<IPointLoadOnLine>();
			for (int iLC = 0; iLC < loading.LoadCases.Count; iLC++)
			{
				IStructureLoadCase lc = ModelItemHelper.CreateShallowCopy(loading.LoadCases[iLC]);
				// Converted to a new list so the removals below do not modify the list shared with
				// the original load case.
				lc.PointLoadsOnLine = lc.PointLoadsOnLine.ToList();

				IPointLoadOnLine[] loadsOnLine = Array.Empty<IPointLoadOnLine>();

				// For a joint, point loads are taken from the first design member matched through
				// the joint's single connection point, keeping only loads at the end of that
				// member which meets the joint.
				if (scope.dmis.IsJoint)
				{
					DeploymentDesigner.DriveResolver pdsgr = new DeploymentDesigner.DriveResolver();
					pdsgr.connection = scope.dmis.ConnectionPoints.FirstOrDefault(); //only one connection in joint

					var connectedDMInSubStructure = item.Geometry.DesignMembers.Where(pdsgr.TogglePlugin);
					var primaryElemWrapper = connectedDMInSubStructure.FirstOrDefault();

					// With no matching member, loadsOnLine stays empty and no point loads are
					// removed from this load case.
					pdsgr.loadingGeometry = primaryElemWrapper == null ? null : primaryElemWrapper.Geometry;

					if (pdsgr.loadingGeometry != null)
					{
						DeploymentDesigner.ControlSite cp = new DeploymentDesigner.ControlSite();

						var firstSegment = pdsgr.loadingGeometry.Segments.FirstOrDefault();
						IPoint3D startPoint = firstSegment == null ? null : firstSegment.StartPoint;

						var connection = scope.dmis.ConnectionPoints.FirstOrDefault();
						IPoint3D connectionPoint = connection == null ? null : connection.Point;

						// Uses reference equality: if the first segment starts with the same point
						// object as the connection, the position is 0, otherwise 1, even for a
						// separate point object at the same coordinates.
						cp.relativePosition = ReferenceEquals(startPoint, connectionPoint) ? 0 : 1;

						loadsOnLine = lc.PointLoadsOnLine.Where(pdsgr.TogglePlugin).Where(cp.TogglePlugin)
							.ToArray();
					}
				}
				else
				{
					loadsOnLine = lc.PointLoadsOnLine.Where(scope.TogglePlugin).ToArray();
				}

				// Each selected point load is removed both from its container and from the load
				// case's list.
				foreach (var ploOnLine in loadsOnLine)
				{
					loadOnLineContainer.Remove(ploOnLine.Id);

					lc.PointLoadsOnLine.Remove(ploOnLine);
				}

				lc.LoadsOnLine = lc.LoadsOnLine.ToList();

				// ToArray takes a snapshot first, so removing from lc.LoadsOnLine does not disturb
				// the enumeration; these loads are removed only from the load case list.
				foreach (var loadOnLine in lc.LoadsOnLine.Where(scope.TogglePlugin).ToArray())
				{
					lc.LoadsOnLine.Remove(loadOnLine);
				}

				loadCaseContainer.Update(lc, lc.Id);
			}

			currentStorage.GetContainer<ISubStructureLoading>().Update(loading, loading.Id);

			// Deleted only after the loads are handled, because the load filters still read
			// scope.dmis.
			currentStorage.GetContainer<IDesignMemberInSubStructure>().Remove(scope.dmis.Id);
			currentStorage.GetContainer<IDesignMember>().Remove(scope.dmis.DesignMember.Id);

			LoadPlugin(scope.dmis.DesignMember.Id, currentStorage);

			var memberContainer = currentStorage.GetContainer<IMember1D>();
			var elementContainer = currentStorage.GetContainer<IElement1D>();
			var polyLineContainer = currentStorage.GetContainer<IPolyLine3D>();
			var segmentContainer = currentStorage.GetContainer<ILineSegment3D>();

			// The support clean-up runs inside this loop, so it repeats once per member against
			// the elements still in the container.
			foreach (var modelMem in members)
			{
				memberContainer.Remove(modelMem.Id);
				polyLineContainer.Remove(modelMem.Geometry.Id);

				foreach (var elem in modelMem.Elements)
				{
					elementContainer.Remove(elem.Id);
					segmentContainer.Remove((elem.Segment as IModelItem).Id);
				}

				//Remove supports of the sub structure which are not on any element
				var removeOn = new List<IStructurePointSupportNode>();
				foreach (var pointSupport in geom.Supports)
				{
					DeploymentDesigner.ImageInfo supportOnMember = new DeploymentDesigner.ImageInfo();
					supportOnMember.support = pointSupport;

					// A support is kept if at least one remaining element satisfies the check;
					// otherwise it is queued for removal.
					if (!elementContainer.Any(supportOnMember.TogglePlugin))
					{
						removeOn.Add(supportOnMember.support);
					}
				}

				// For a joint, the support found at its single connection point is also queued for
				// removal.
				if (scope.dmis.IsJoint)
				{
					DeploymentDesigner.ActivatorTable supportOnConnection = new DeploymentDesigner.ActivatorTable();
					supportOnConnection.connection = scope.dmis.ConnectionPoints.FirstOrDefault();

					IStructurePointSupportNode connectionSupport = geom.Supports.FirstOrDefault(supportOnConnection.TogglePlugin);
					if (connectionSupport != null)
					{
						removeOn.Add(connectionSupport);
					}
				}

				var supportNodeContainer = currentStorage.GetContainer<IStructurePointSupportNode>();
				// Removal is deferred to this list so geom.Supports is not changed while it is
				// being enumerated.
				foreach (var eRemove in removeOn)
				{
					geom.RemoveSupport(eRemove.Id);
					supportNodeContainer.Remove(eRemove.Id);
				}

				//Remove point supports which are not on any element
				var pointSupportContainer = currentStorage.GetContainer<IPointSupportNode>();
				var removePointSupports = new List<IPointSupportNode>();
				// The same collect-then-remove pattern keeps the point support container from
				// changing during its own enumeration.
				foreach (var pointSupport in pointSupportContainer)
				{
					DeploymentDesigner.PathDesigner supportOnElement = new DeploymentDesigner.PathDesigner();
					supportOnElement.support = pointSupport;

					if (!elementContainer.Any(supportOnElement.TogglePlugin))
					{
						removePointSupports.Add(supportOnElement.support);
					}
				}

				foreach (var r in removePointSupports)
				{
					pointSupportContainer.Remove(r.Id);
				}
			}
		}

		#endregion

		/// <summary>
		/// Resets the master connection of the connection point.
		/// </summary>
		public (ContainerStorageImmutable, ChangeLogger) ResetMasterConnection(IConnectionPoint connectionPoint, ContainerStorageImmutable currentStorage)
		{
			// All edits go to a copy, so the caller's storage stays unchanged.
			var storage = currentStorage.Copy();

			// Without a connection point container, the original storage is returned with an empty
			// log.
			if (storage.TryGetContainer<IConnectionPoint>(out var connectedPointContainer))
			{
				var copypoint = ModelItemHelper.CreateShallowCopy(connectionPoint);
				copypoint.MasterConnectionId = null;
				connectedPointContainer.Update(copypoint, connectionPoint.Id);
				ChangeLogger log = new ChangeLogger();
				log.LogChange(new ModelChange(connectionPoint.Id, connectionPoint.GetType(), ""));
				return (storage, log);
			}
			return (currentStorage, new ChangeLogger());
		}

		public Tuple<ContainerStorageImmutable, ChangeLogger> SetDesignMemberRotationX(SetDesignMemberRotationXParams param, ContainerStorageImmutable currentStorage)
		{
			DeploymentDesigner.PaneTable rotation = new DeploymentDesigner.PaneTable();
			rotation.param = param;

			ContainerStorageImmutable storage = currentStorage.Copy();
			ChangeLogger change = new ChangeLogger();

			// Lazy: each element is mapped by rotation.TogglePlugin only when the foreach below
			// runs.
			var elements = rotation.param.DesignMemberInSubStructure.DesignMember.Items.OfType<IMember1D>()
				.SelectMany(m => m.Elements)
				.Select<IElement1D, IElement1D>(rotation.TogglePlugin);

			var elementContainer = storage.GetContainer<IElement1D>();

			foreach (var elem in elements)
			{
				change.LogChange(new ModelChange(elem.Id, elem.GetType(), ""));

				elementContainer.Update(elem, elem.Id);
			}

			// The same update is applied at both the begin and end connection points of the design
			// member.
			TogglePlugin(storage, change, rotation.param.DesignMemberInSubStructure.DesignMember, rotation.param.BeginConnectionPoint);
			TogglePlugin(storage, change, rotation.param.DesignMemberInSubStructure.DesignMember, rotation.param.EndConnectionPoint);

			// The master connection is rewritten only when ConnectedMemberType has its default
			// value.
			if (rotation.param.DesignMemberInSubStructure.ConnectedMemberType == default(ConnectedMemberType))
			{
				// overwrite DM in master connection
				TogglePlugin(rotation.param.DesignMemberInSubStructure, storage, change);
			}

			return Tuple.Create(storage, change);
		}
	}
}
