/*
 * Adapts a model client to the CAD model interfaces by turning the client's object ids into
 * identifier objects keyed by handle strings. GetUserSelection and the three selection-list
 * methods all pass through CreateCadUserSelectionFromObjectIdList, which pairs a center point with
 * member ids and gathers identifiers from connection and beam objects. The only state is the
 * client given to the constructor, which every method reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AdvanceSteel.Geometry;
using SyneLin.OpenModel;
using Autodesk.AdvanceSteel.Modelling;
using PrideZa.BimApi;
using PrideZa.BimApiLink.Identifiers;
using PrideZa.BimApiLink.Plugin;
using CI;
using SyneLin.OpenModel.Geometry3D;
using Autodesk.AdvanceSteel.CADLink.Database;

namespace Singletons
{
	internal class AdvanceSteelCadModel : ICadModel, IModel
	{
		private readonly PrideZa.AdvanceSteelBIMApiLinkPlugin.ModelClient client;

		public AdvanceSteelCadModel(PrideZa.AdvanceSteelBIMApiLinkPlugin.ModelClient modelClient)
		{
			this.client = modelClient;
		}

		public IEnumerable<Identifier<IIdeaMember1D>> GetAllMembers()
		{
			// Each beam id becomes a string identifier built from its handle string; the
			// projection is deferred until the caller enumerates the result.
			return from id in this.client.GetAllBeams()
				select new StringIdentifier<IIdeaMember1D>(id.ToHandleStr());
		}

		public OriginSettings GetOriginSettings()
		{
			OriginSettings originSettings = new OriginSettings();
			originSettings.CountryCode = this.client.GetCountryCode();
			originSettings.CheckEquilibrium = true;
			originSettings.DateOfCreate = DateTime.Now;
			return originSettings;
		}

		public CadUserSelection GetUserSelection()
		{
			CadUserSelection result;
			// Any exception from the client or from building the selection is swallowed, so
			// callers get null instead of an error.
			try
			{
				Point3d userSelectionCenter = this.client.GetUserSelectionCenter();
				IEnumerable<ObjectId> source = this.client.GetUserSelectionObjectIds();
				// Distinct drops repeated connection ids, so each connection object is collected
				// once.
				IEnumerable<ObjectId> connectionNodesIds = this.client.GetUserSelectionConnectionIds().Distinct();
				result = this.CreateCadUserSelectionFromObjectIdList(userSelectionCenter, source, connectionNodesIds);
			}
			catch
			{
				result = null;
			}
			return result;
		}

		private CadUserSelection CreateCadUserSelectionFromObjectIdList(Point3d center, IEnumerable<ObjectId> objIdList, IEnumerable<ObjectId> cadIdList)
		{
			CadUserSelection selection = new CadUserSelection();
			selection.Origin = new Point3D(center.x, center.y, center.z);
			selection.Members = (from id in objIdList
				select new ConnectedMemberIdentifier<IIdeaConnectedMember>(id.ToHandleStr())).Cast<Identifier<IIdeaConnectedMember>>().ToList();
			selection.Objects = new List<IIdentifier>();
			List<IIdentifier> allMembers = new List<IIdentifier>();
			// Connection ids are collected first, with the flag true and no center, and beams
			// afterwards, with false and the selection center; each call receives the list built
			// so far by ref and assigns the returned list back to allMembers.
			cadIdList.ForEach(delegate(ObjectId id)
			{
				allMembers = BimIdentifierCollector.CollectIdentifiers(this.client, this.client.GetFilerObject(id), ref allMembers, null, true, null);
			});
			objIdList.ForEach(delegate(ObjectId id)
			{
				// Objects that are not Beam instances are skipped here but still appear in
				// Members.
				Beam beam = this.client.GetFilerObject(id) as Beam;
				if (beam != null)
				{
					allMembers = BimIdentifierCollector.CollectIdentifiers(this.client, beam, ref allMembers, null, false, center);
				}
			});
			allMembers.ForEach(delegate(IIdentifier member)
			{
				((List<IIdentifier>)selection.Objects).Add(member);
			});
			return selection;
		}

		public IEnumerable<CadUserSelection> GetUserSelections()
		{
			List<CadUserSelection> result = new List<CadUserSelection>();
			// Passing false here, where the two methods below pass true, is the only difference
			// between the three list builders; each tuple becomes one selection.
			foreach (ValueTuple<Point3d, List<ObjectId>, List<ObjectId>> tuple in this.client.GetConnectionCadCzechListAll(false))
			{
				result.Add(this.CreateCadUserSelectionFromObjectIdList(tuple.Item1, tuple.Item2, tuple.Item3));
			}
			return result;
		}

		public IEnumerable<CadUserSelection> GetSelectionsOfAllObjects()
		{
			List<CadUserSelection> result = new List<CadUserSelection>();
			foreach (ValueTuple<Point3d, List<ObjectId>, List<ObjectId>> tuple in this.client.GetConnectionCadCzechListAll(true))
			{
				result.Add(this.CreateCadUserSelectionFromObjectIdList(tuple.Item1, tuple.Item2, tuple.Item3));
			}
			return result;
		}

		public IEnumerable<CadUserSelection> GetSelectionOfWholeModel()
		{
			List<CadUserSelection> result = new List<CadUserSelection>();
			foreach (ValueTuple<Point3d, List<ObjectId>, List<ObjectId>> tuple in this.client.GetConnectionCadCzechListAll(true))
			{
				result.Add(this.CreateCadUserSelectionFromObjectIdList(tuple.Item1, tuple.Item2, tuple.Item3));
			}
			return result;
		}
	}
}
