/*
 * Finds and resolves Advance Steel model objects for a linking layer. It collects object ids by
 * class filter, finds the plates, welds, features and footings related to given objects, and runs
 * interactive selections that it groups into joints. It also converts points to and from text ids
 * and chooses a project path the user can write to. Handles can arrive as "parent;child" strings,
 * which GetItemByHandler and GetParentItemByHandler split. The only shared state is the dispatcher
 * passed to the constructor, which the Dispatcher property hands back.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Modelling.AisDB;
using Autodesk.AdvanceSteel.ProfileDatabase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Windows.Threading;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.Profiles;
using ASDataObjects.AstorBase;
using ObjectId = Autodesk.AdvanceSteel.CADLink.Database.ObjectId;
using ASRepository;
using PrideZa.AdvanceSteelBIMApiLinkPlugin.Common;
using Joint = PrideZa.BIM.Common.Joint;
using PrideZa.Diagnostics;
using Nito.Disposables.Internals;

namespace PrideZa.AdvanceSteelBIMApiLinkPlugin
{
	public partial class ModelClient
	{
		private Dispatcher _dispatcher;

		public ModelClient(Dispatcher dispatcher)
		{
			this._dispatcher = dispatcher;
		}

		public Dispatcher Dispatcher { get { return _dispatcher; } }

		public IEnumerable<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> GetAllMembers()
		{
			var filter = new ClassTypeFilter();
			// Starts from an empty accept set so that only the classes appended next pass the
			// filter.
			filter.RejectAllFirst();
			filter.AppendAcceptedClass(FilerObject.eObjectType.kBeam);

			Autodesk.AdvanceSteel.CADLink.Database.ObjectId[] oIds;
			DbHelper.GetObjectIds(out oIds, filter);
			// The array is returned as read, while the plate and weld queries drop null entries.
			return oIds;
		}

		public IEnumerable<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> GetAllPlates()
		{
			var filter = new ClassTypeFilter();
			filter.RejectAllFirst();
			filter.AppendAcceptedClass(FilerObject.eObjectType.kPlate);
			filter.AppendAcceptedClass(FilerObject.eObjectType.kSlab);
			Autodesk.AdvanceSteel.CADLink.Database.ObjectId[] oIds;
			DbHelper.GetObjectIds(out oIds, filter);
			return oIds.WhereNotNull();
		}

		public IEnumerable<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> GetAllWelds()
		{
			var filter = new ClassTypeFilter();
			filter.RejectAllFirst();
			filter.AppendAcceptedClass(FilerObject.eObjectType.kWeldPattern);
			filter.AppendAcceptedClass(FilerObject.eObjectType.kWeldStraight);
			filter.AppendAcceptedClass(FilerObject.eObjectType.kWeldPolyline);
			Autodesk.AdvanceSteel.CADLink.Database.ObjectId[] oIds;
			DbHelper.GetObjectIds(out oIds, filter);
			return oIds.WhereNotNull();
		}

		/// <summary>
		/// An exact contour match returns at once. Otherwise the method keeps any plate whose
		/// normal is parallel to the given one and whose contour lies in the given polyline's
		/// plane. Later candidates overwrite earlier ones, so the last such plate in enumeration
		/// order wins. It returns null when nothing matches.
		/// </summary>
		public Plate GetSamePlateByPolyline(Polyline3d polyline3D, Vector3d normal)
		{
			Plate finalCandidate = null;

			foreach (var oId in GetAllPlates())
			{
				var item = (Plate)GetItemByObjectId(oId);
				var platePolyline = new Polyline3d();
				item.GetBaseContourPolygon(0, ref platePolyline);

				if (polyline3D.IsEqualTo(platePolyline, Tolerance.Global))
				{
					return item;
				}

				var pisInPlane = platePolyline.IsInPlane(polyline3D);

				if (item.Normal.IsParallelTo(normal) && pisInPlane)
				{
					finalCandidate = item;
				}
			}
			return finalCandidate;
		}

		/// <summary>
		/// Returns the first weld whose parent auto construction object lists both handles among
		/// its dependent ids, or null. Welds with no parent, or with a parent of another type, are
		/// skipped. Handles are compared with string.Compare's default culture-sensitive,
		/// case-sensitive rules.
		/// </summary>
		public WeldPattern IsBeamsWelded(string cutBeamHandle, string modBeamHandle)
		{
			foreach (var oId in GetAllWelds())
			{
				var item = (WeldPattern)GetItemByObjectId(oId);

				if (item.HasParentConstructionObject())
				{
					var parent = item.ParentConstructionObject as UserAutoConstructionObject;

					if (parent != null)
					{
						var dependentItems = parent.DependentObjectIds;
						bool match1 = false;
						bool match2 = false;
						foreach (var i in dependentItems)
						{
							if (string.Compare(i.Handle, cutBeamHandle) == 0)
							{
								match1 = true;
							}

							if (string.Compare(i.Handle, modBeamHandle) == 0)
							{
								match2 = true;
							}
						}

						if (match1 && match2)
						{
							return item;
						}
					}
				}
			}

			return null;
		}

		public (Autodesk.AdvanceSteel.Geometry.Point3d, Autodesk.AdvanceSteel.Geometry.Vector3d, Autodesk.AdvanceSteel.Geometry.Vector3d, Autodesk.AdvanceSteel.Geometry.Vector3d) GetItemCoordinateSystem(ActiveConstructionElement item)
		{
			// Unpacks the element's coordinate system into its origin and its three axis vectors.
			item.CS.GetCoordSystem(out var origin, out var x, out var y, out var z);
			return (origin, x, y, z);
		}

		/// <summary>
		/// The feature is used only if its handle is among the beam's feature ids. If the beam
		/// handle does not resolve to a Beam, the list is empty and the all-null tuple is returned.
		/// </summary>
		public (Autodesk.AdvanceSteel.Geometry.Point3d, Autodesk.AdvanceSteel.Geometry.Vector3d, Autodesk.AdvanceSteel.Geometry.Vector3d, Autodesk.AdvanceSteel.Geometry.Vector3d) GetItemCoordinateSystem(string beamHandle, string featureHandle)
		{
			var beam = DbHelper.GetObject(beamHandle) as Beam;
			var items = beam?.GetPartOfFeaturesIds(true) ?? Enumerable.Empty<ObjectId>();

			foreach (var item in items)
			{
				if (item.Handle == featureHandle)
				{
					var feature = DbHelper.GetObject(featureHandle) as FeatureObject;
					return GetItemCoordinateSystem(feature);
				}
			}

			return (null, null, null, null);
		}

		/// <summary>
		/// Follows the same membership check as the coordinate-system overload. It returns the
		/// notch's physical 3D contours, or null when the beam is missing or the feature is not one
		/// of its features.
		/// </summary>
		public Autodesk.AdvanceSteel.Geometry.Polyline3d GetBeamMultiContourNotchPolygon(string beamHandle, string featureHandle)
		{
			Autodesk.AdvanceSteel.Geometry.Polyline3d polyline3d = null;

			var beam = DbHelper.GetObject(beamHandle) as Beam;
			var items = beam?.GetPartOfFeaturesIds(true) ?? Enumerable.Empty<ObjectId>();

			foreach (var item in items)
			{
				if (item.Handle == featureHandle)
				{
					var multiContourNotch = DbHelper.GetObject(featureHandle) as BeamMultiContourNotch;
					return multiContourNotch.GetPhysicalContours3D();
				}
			}
			return polyline3d;
		}

		/// <summary>
		/// Gathers the ids of objects that use the element in the shop assembly location, resolves
		/// each by handle and copies the results into a list.
		/// </summary>
		public IEnumerable<FilerObject> GetConnectedElements(AtomicElement bolt)
		{
			IEnumerable<ObjectId> iEnumerable;
			bolt.GetUsedByObjects(out iEnumerable, AtomicElement.eAssemblyLocation.kInShop);
			return iEnumerable.ToArray().Select(id => DbHelper.GetObject(id.Handle)).ToList();
		}

		/// <summary>
		/// Searches the dependent ids of the anchor's parent auto construction object for the first
		/// isolated footing. It returns null when there is no parent, the parent has another type,
		/// or no footing is found.
		/// </summary>
		public AtomicElement GetConcreteBlock(AnchorPattern anchor)
		{
			if (anchor.HasParentConstructionObject())
			{
				if (anchor.ParentConstructionObject is UserAutoConstructionObject parent)
				{
					foreach (var itemId in parent.DependentObjectIds)
					{
						var item = DatabaseManager.Open(itemId);
						if (item.ObjectType == FilerObject.eObjectType.kFootingIsolated)
						{
							return item as FootingIsolated;
						}
					}
				}
			}
			return null;
		}

		public Autodesk.AdvanceSteel.CADAccess.FilerObject GetItemByHandler(string handle)
		{
			// "1A2;3F" resolves 3F and "1A2" resolves 1A2. Any segments after the second are
			// ignored.
			var splitHandle = handle.Split(';');
			var handleToFind = splitHandle[0];
			if (splitHandle.Length > 1)
			{
				handleToFind = splitHandle[1];
			}
			return DbHelper.GetObject(handleToFind);
		}

		/// <summary>
		/// The parent is the first segment of a compound handle, so "1A2;3F" gives the object for
		/// 1A2. A single-segment handle gives null.
		/// </summary>
		public Autodesk.AdvanceSteel.CADAccess.FilerObject GetParentItemByHandler(string handle)
		{
			var splitHandle = handle.Split(';');
			if (splitHandle.Length > 1)
			{
				return GetItemByHandler(splitHandle[0]);
			}

			return null;
		}

		public Autodesk.AdvanceSteel.CADAccess.FilerObject GetItemByObjectId(Autodesk.AdvanceSteel.CADLink.Database.ObjectId id)
		{
			return DbHelper.GetObject(id);
		}

		public Autodesk.AdvanceSteel.CADAccess.FilerObject GetParentObject(ConstructionElement element)
		{
			if (element.HasParentConstructionObject())
			{
				return element.ParentConstructionObject;
			}
			return null;
		}

		/// <summary>
		/// An auto construction object yields its dependent items. A passive object with a parent
		/// yields a one-item list holding that parent. Every other case yields an empty list, never
		/// null.
		/// </summary>
		public List<FilerObject> GetChildsOfParent(FilerObject element)
		{
			if (element is UserAutoConstructionObject userConstructionElement)
			{
				return userConstructionElement.DependentItems.ToList();
			}

			if (element is PassiveConstructionObject pasiveConstructionElement)
			{
				if (pasiveConstructionElement.HasParentConstructionObject())
				{
					var result = new List<FilerObject>();
					result.Add(pasiveConstructionElement.ParentConstructionObject);
					return result;
				}
			}

			return new List<FilerObject>();
		}

		/// <summary>
		/// Uses the active drawing's full name when the user may write there, otherwise a per-user
		/// backup location derived from it.
		/// </summary>
		public string GetProjectPath()
		{
			var activeDrawingPath = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Name;
			if (HasWritePermissionOnDir(activeDrawingPath))
			{
				return activeDrawingPath;
			}

			return GetBackUpProjectPath(activeDrawingPath);
		}

		public Autodesk.AdvanceSteel.Geometry.Point3d GetConnectionPoint()
		{
			Workspace.GetCurrent().SelectObjects(null, null);
			return Workspace.GetCurrent().SelectPoint(new Autodesk.AdvanceSteel.Geometry.Point3d(0, 0, 0));
		}

		/// <summary>
		/// Only BooleanPart objects can be selected. An empty selection returns null rather than an
		/// empty sequence, so callers must check for null.
		/// </summary>
		public IEnumerable<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> GetSelectBeams()
		{
			Workspace.GetCurrent().SelectObjects(new Type[1] { typeof(BooleanPart) });
			var result = Workspace.GetCurrent().GetSelectedObjects();
			if (result == null || result.Count() == 0)
			{
				return null;
			}

			return result;
		}

		public IEnumerable<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> GetSelectObjects()
		{
			Workspace.GetCurrent().SelectObjects();
			return Workspace.GetCurrent().GetSelectedObjects();
		}

		/// <summary>
		/// Either every object id in the database or the user's selection of active construction
		/// elements is passed to FindJoints. Each joint becomes a tuple of its centroid, its
		/// primary member ids and its secondary ids. Secondary ids come from plates, connected
		/// members, fastener grids and welds, in that order.
		/// </summary>
		public List<(Autodesk.AdvanceSteel.Geometry.Point3d, List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId>, List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId>)> GetBulkSelection(bool selectWholeModel = false)
		{
			var returnList = new List<(Autodesk.AdvanceSteel.Geometry.Point3d, List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId>, List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId>)>();
			List<ObjectId> selectedObjects = null;
			Workspace.GetCurrent().SelectObjects(null, null);
			if (selectWholeModel)
			{
				// No class filter is given here, so ids of all types are taken.
				DbHelper.GetObjectIds(out ObjectId[] topLevelItems);
				selectedObjects = topLevelItems.ToList();
			}
			else
			{
				try
				{
					Workspace.GetCurrent().SelectObjects(new Type[1] { typeof(ActiveConstructionElement) });
					// If the selection throws ApplicationException, selectedObjects stays null and
					// is still passed to FindJoints.
					selectedObjects = Workspace.GetCurrent().GetSelectedObjects();
				}
				catch (ApplicationException)
				{
					//somehow no bolt is selected expection occured
				}
			}

			var selectionData = Utils.BulkSelectionHelper.FindJoints(selectedObjects);
			foreach (var item in selectionData.Joints)
			{
				var objList = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId>();
				var secondaryList = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId>();
				foreach (var member in item.Members)
				{
					//the condition skips all the boolean parts in customer model
					//this is needed due to a bug in AS (the boolean parts are marked with IsTopLevelAteJoint() property)
					if (member.Object is FilerObject fo)
					{
						if (fo is StraightBeam sb)
						{
							if (sb.Role == "BooleanPart")
							{
								continue;
							}
						}


						objList.Add(fo.ObjectId);
					}
				}

				foreach (var plate in item.Plates)
				{
					if (plate.Object is FilerObject fo)
					{
						secondaryList.Add(fo.ObjectId);
					}
				}

				foreach (var member in item.ConnectedMembers)
				{
					if (member.Object is FilerObject fo)
					{
						secondaryList.Add(fo.ObjectId);
					}
				}

				foreach (var grid in item.FastenerGrids)
				{
					if (grid.Object is FilerObject fo)
					{
						secondaryList.Add(fo.ObjectId);
					}
				}

				foreach (var weld in item.Welds)
				{
					if (weld.Object is FilerObject fo)
					{
						secondaryList.Add(fo.ObjectId);
					}
				}

				// The centroid is rebuilt component by component as an Advance Steel point.
				returnList?.Add((new Autodesk.AdvanceSteel.Geometry.Point3d(item.Centroid.X, item.Centroid.Y, item.Centroid.Z), objList, secondaryList));
			}

			return returnList;
		}

		/// <summary>
		/// Each coordinate is rounded to at most three decimals with trailing zeros dropped, so an
		/// x of 2.0 gives "2". Values are formatted with Cultures.Us rather than the current
		/// culture and joined with ';'. GetPoint3D reads this format back, but precision beyond
		/// three decimals is lost.
		/// </summary>
		public string GetPointId(Autodesk.AdvanceSteel.Geometry.Point3d point)
		{
			return point.X.ToString("0.###", Cultures.Us) + ";" + point.Y.ToString("0.###", Cultures.Us) + ";" + point.Z.ToString("0.###", Cultures.Us);

		}

		/// <summary>
		/// Exactly three segments are required. Another segment count, or any segment that fails to
		/// parse with Cultures.Us, gives null.
		/// </summary>
		public Autodesk.AdvanceSteel.Geometry.Point3d GetPoint3D(string nodeNo)
		{
			var data = nodeNo.Split(';');
			if (data.Length == 3)
			{
				double x, y, z;
				if (!double.TryParse(data[0], System.Globalization.NumberStyles.Any, Cultures.Us, out x))
				{
					return null;
				}

				if (!double.TryParse(data[1], System.Globalization.NumberStyles.Any, Cultures.Us, out y))
				{
					return null;
				}

				if (!double.TryParse(data[2], System.Globalization.NumberStyles.Any, Cultures.Us, out z))
				{
					return null;
				}

				return new Autodesk.AdvanceSteel.Geometry.Point3d(x, y, z);
			}

			return null;
		}

		/// <summary>
		/// Returns the first material in the repository whose name matches exactly, or null when
		/// none does.
		/// </summary>
		public ASDataObjects.AstorBase.Material GetMaterial(string name)
		{
			return RepositoryFactory.GetRepository<ASDataObjects.AstorBase.Material>(eDatabase.AstorBase, -1).Where(c => c.Name == name).FirstOrDefault();
		}

		/// <summary>
		/// Resolves the profile name to a record id in the standard section table, then fetches
		/// that record.
		/// </summary>
		public ProfileType GetCrossSection(string name)
		{
			return Tables.GetTableRecord(Tables.ProfileSectionStandardTable.GetRecordId(name));
		}

		/// <summary>
		/// Takes the last segment of the chosen path without its extension, so both the drawing
		/// path and the backup path give the drawing's bare name.
		/// </summary>
		public string GetProjectName()
		{
			return System.IO.Path.GetFileNameWithoutExtension(GetProjectPath());
		}

		/// <summary>
		/// Reads the file's access rules if the file exists, otherwise those of its directory,
		/// inherited rules included. Only rules carrying any Write bit count, and only for
		/// identities the current user belongs to. A matching Deny returns false at once; otherwise
		/// the result is true if a matching Allow was seen. Any exception, such as an unreadable or
		/// missing directory, gives false.
		/// </summary>
		public static bool HasWritePermissionOnDir(string FilePath)
		{
			try
			{
				FileSystemSecurity security;
				if (System.IO.File.Exists(FilePath))
				{
					security = System.IO.File.GetAccessControl(FilePath);
				}
				else
				{
					security = System.IO.Directory.GetAccessControl(System.IO.Path.GetDirectoryName(FilePath));
				}
				var rules = security.GetAccessRules(true, true, typeof(NTAccount));

				var currentuser = new WindowsPrincipal(WindowsIdentity.GetCurrent());
				bool result = false;
				foreach (FileSystemAccessRule rule in rules)
				{
					if ((rule.FileSystemRights & FileSystemRights.Write) > 0)
					{
						// Identities that cannot be translated to an account name appear as SID
						// strings, so those are checked by SecurityIdentifier and the rest by role
						// name.
						if (rule.IdentityReference.Value.StartsWith("S-1-"))
						{
							var sid = new SecurityIdentifier(rule.IdentityReference.Value);
							if (!currentuser.IsInRole(sid))
							{
								continue;
							}
						}
						else
						{
							if (!currentuser.IsInRole(rule.IdentityReference.Value))
							{
								continue;
							}
						}

						if (rule.AccessControlType == AccessControlType.Deny)
							return false;
						if (rule.AccessControlType == AccessControlType.Allow)
							result = true;
					}
				}
				return result;
			}
			catch
			{
				return false;
			}
		}

		public static string GetBackUpProjectPath(string originalPath)
		{
			return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"SteelIdeaBackups\", GetHashString(originalPath), System.IO.Path.GetFileNameWithoutExtension(originalPath));

		}

		protected static byte[] GetHash(string inputString)
		{
			// Hashes the UTF-8 bytes of the string, giving 16 bytes.
			using (System.Security.Cryptography.HashAlgorithm algorithm = System.Security.Cryptography.MD5.Create())
				return algorithm.ComputeHash(System.Text.Encoding.UTF8.GetBytes(inputString));
		}

		protected static string GetHashString(string inputString)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in GetHash(inputString))
				sb.Append(b.ToString("X2"));

			return sb.ToString();
		}
	}
}
