/*
 * Builds an IIdeaConnectionPoint from a connection identifier in an Advance Steel model. Create
 * first passes the identifier to ValidateId, which gathers the part identifiers it lists, looks up
 * the matching model objects, asks BimIdentifierCollector to collect identifiers from those
 * objects around the node position, and then overwrites the identifier's part lists with the
 * result. Create then resolves each rewritten list through GetMaybe and drops parts that do not
 * resolve. The two GetObjects overloads supply the model objects for non-member parts, and every
 * lookup goes through the ModelClient given to the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using PrideZa.BimApiLink;
using PrideZa.BimApiLink.Identifiers;
using PrideZa.BimApiLink.Importers;
using PrideZa.BimApi;
using PrideZa.AdvanceSteelBIMApiLinkPlugin;
using PrideZa.AdvanceSteelBIMApiLinkPlugin.BimApi;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.ConstructionTypes;
using CI;

namespace Singletons
{
	/// <summary>
	/// The connection importer.
	/// </summary>
	/// <seealso cref="PrideZa.BimApiLink.Importers.ImporterConnectionIdentifier&lt;PrideZa.BimApi.IIdeaConnectionPoint&gt;" />
	class ConnectionPointImporter : ImporterConnectionIdentifier<IIdeaConnectionPoint>
	{
		/// <summary>
		/// Used for all object and node position lookups; set once in the constructor and exposed
		/// to subclasses through Model.
		/// </summary>
		private readonly ModelClient model;

		/// <summary>Initializes a new instance of the <see cref="ConnectionPointImporter"/> class.</summary>
		/// <param name="model">The model.</param>
		public ConnectionPointImporter(ModelClient model)
		{
			this.model = model;
		}

		/// <summary>
		/// Gets the model.
		/// </summary>
		protected ModelClient Model { get { return this.model; } }

		/// <summary>
		/// Creates the specified identifier.
		/// </summary>
		/// <param name="id">The identifier.</param>
		/// <returns><see cref="IIdeaConnectionPoint" /> based on <paramref name="id" />.</returns>
		public override IIdeaConnectionPoint Create(ConnectionIdentifier<IIdeaConnectionPoint> id)
		{
			// Must run before the lists below are read, because ValidateId replaces the
			// identifier's part lists in place.
			ValidateId(id);
			var connection = new ConnectionPoint(id.Id.ToString());
			connection.Node = Get<IIdeaNode>(id.NodeId);
			// A null list gives an empty list, and entries GetMaybe cannot resolve are left out,
			// so three member ids of which one fails to resolve give two members.
			connection.Members = id.Members?.Select(x => GetMaybe(x)).Where(x => x != null).ToList() ?? new List<IIdeaConnectedMember>();
			connection.Plates = id.Plates?.Select(x => GetMaybe(x)).Where(x => x != null).ToList() ?? new List<IIdeaPlate>();
			connection.BoltGrids = id.BoltGrids?.Select(x => GetMaybe(x)).Where(x => x != null).ToList() ?? new List<IIdeaBoltGrid>();
			connection.AnchorGrids = id.AnchorGrids?.Select(x => GetMaybe(x)).Where(x => x != null).ToList() ?? new List<IIdeaAnchorGrid>();
			connection.Welds = id.Welds?.Select(x => GetMaybe(x)).Where(x => x != null).ToList() ?? new List<IIdeaWeld>();
			connection.Cuts = id.Cuts?.Select(x => GetMaybe(x)).Where(x => x != null).ToList() ?? new List<IIdeaCut>();
			connection.FoldedPlates = id.FoldedPlates?.Select(x => GetMaybe(x)).Where(x => x != null).ToList() ?? new List<IIdeaFoldedPlate>();
			return connection;
		}

		/// <summary>
		/// Rewrites the part lists of conIdentifier in place from what BimIdentifierCollector
		/// finds, keeping the type of each member that was already listed.
		/// </summary>
		private void ValidateId(ConnectionIdentifier<IIdeaConnectionPoint> conIdentifier)
		{
			// Gathers every listed part identifier; this list is both the input and the output of
			// the collection step below.
			List<IIdentifier> checkIdentifiers = new List<IIdentifier>();
			if(conIdentifier.Members != null && conIdentifier.Members.Count() > 0)
			{
				checkIdentifiers.AddRange(conIdentifier.Members);
			}
			if (conIdentifier.Plates != null && conIdentifier.Plates.Count() > 0)
			{
				checkIdentifiers.AddRange(conIdentifier.Plates);
			}
			if (conIdentifier.BoltGrids != null && conIdentifier.BoltGrids.Count() > 0)
			{
				checkIdentifiers.AddRange(conIdentifier.BoltGrids);
			}
			if (conIdentifier.AnchorGrids != null && conIdentifier.AnchorGrids.Count() > 0)
			{
				checkIdentifiers.AddRange(conIdentifier.AnchorGrids);
			}
			if (conIdentifier.Welds != null && conIdentifier.Welds.Count() > 0)
			{
				checkIdentifiers.AddRange(conIdentifier.Welds);
			}
			if (conIdentifier.Cuts != null && conIdentifier.Cuts.Count() > 0)
			{
				checkIdentifiers.AddRange(conIdentifier.Cuts);
			}
			if (conIdentifier.FoldedPlates != null && conIdentifier.FoldedPlates.Count() > 0)
			{
				checkIdentifiers.AddRange(conIdentifier.FoldedPlates);
			}
			// With no parts listed, the identifier is left exactly as it came in.
			if (checkIdentifiers.Count() == 0)
			{
				return;
			}
			List<FilerObject> objs = new List<FilerObject>();
			// Members are looked up with GetConnectionPoint directly, while the other kinds go
			// through GetObjects, which also adds the model object for the id.
			conIdentifier.Members.ForEach(x =>
			{
				objs.Add(Model.GetConnectionPoint(x.Id.ToString()));
			});
			conIdentifier.Plates.ForEach(x =>
			{
				objs.AddRange(GetObjects(x.Id.ToString()));
			});
			conIdentifier.BoltGrids.ForEach(x =>
			{
				objs.AddRange(GetObjects(x.Id.ToString()));
			});
			conIdentifier.AnchorGrids.ForEach(x =>
			{
				objs.AddRange(GetObjects(x.Id.ToString()));
			});
			conIdentifier.Welds.ForEach(x =>
			{
				objs.AddRange(GetObjects(x.Id.ToString()));
			});
			conIdentifier.Cuts.ForEach(x =>
			{
				objs.AddRange(GetObjects(x.Id.ToString()));
			});
			conIdentifier.FoldedPlates.ForEach(x =>
			{
				objs.AddRange(GetObjects(x.Id.ToString()));
			});

			// Each object adds to the same list, which is passed by ref and reassigned, and every
			// call gets the position of the connection's node.
			objs.ForEach(filer =>
			{
				checkIdentifiers = BimIdentifierCollector.CollectIdentifiers(Model, filer, ref checkIdentifiers, null, true, Model.GetNodePosition(conIdentifier.NodeId.Id.ToString()));
			});
			// Collected members that were in the original list keep their earlier type; members
			// found only by collection are marked Ended. This lookup must run before Members is
			// cleared below.
			checkIdentifiers.Where(x => x is ConnectedMemberIdentifier<IIdeaConnectedMember>).ForEach(iden =>
				{
					var memberIdentifier = iden as ConnectedMemberIdentifier<IIdeaConnectedMember>;
					if (memberIdentifier != null)
					{
						var found = conIdentifier.Members.Find(x => x == memberIdentifier);
						if (found.IsSome && found.Case is ConnectedMemberIdentifier<IIdeaConnectedMember> existing)
						{
							memberIdentifier.Type = existing.Type;
							return;
						}
						memberIdentifier.Type = IdeaConnectedMemberType.Ended;
					}
				});
			// Each list is cleared and refilled with the collected identifiers of its own type, so
			// listed parts the collector did not return are dropped.
			conIdentifier.Members.Clear();
			checkIdentifiers.Where(x => x is ImmutableIdentifier<IIdeaConnectedMember>).ForEach(iden => conIdentifier.Members.Add(iden as ImmutableIdentifier<IIdeaConnectedMember>));
			conIdentifier.AnchorGrids.Clear();
			checkIdentifiers.Where(x => x is ImmutableIdentifier<IIdeaAnchorGrid>).ForEach(iden => conIdentifier.AnchorGrids.Add(iden as ImmutableIdentifier<IIdeaAnchorGrid>));
			conIdentifier.BoltGrids.Clear();
			checkIdentifiers.Where(x => x is ImmutableIdentifier<IIdeaBoltGrid>).ForEach(iden => conIdentifier.BoltGrids.Add(iden as ImmutableIdentifier<IIdeaBoltGrid>));
			conIdentifier.Cuts.Clear();
			checkIdentifiers.Where(x => x is ImmutableIdentifier<IIdeaCut>).ForEach(iden => conIdentifier.Cuts.Add(iden as ImmutableIdentifier<IIdeaCut>));
			conIdentifier.Plates.Clear();
			checkIdentifiers.Where(x => x is ImmutableIdentifier<IIdeaPlate>).ForEach(iden => conIdentifier.Plates.Add(iden as ImmutableIdentifier<IIdeaPlate>));
			conIdentifier.FoldedPlates.Clear();
			checkIdentifiers.Where(x => x is ImmutableIdentifier<IIdeaFoldedPlate>).ForEach(iden => conIdentifier.FoldedPlates.Add(iden as ImmutableIdentifier<IIdeaFoldedPlate>));
			conIdentifier.Welds.Clear();
			checkIdentifiers.Where(x => x is ImmutableIdentifier<IIdeaWeld>).ForEach(iden => conIdentifier.Welds.Add(iden as ImmutableIdentifier<IIdeaWeld>));
		}

		/// <summary>
		/// Returns the model object for the id, if there is one, followed by the objects found for
		/// the connection point with that id.
		/// </summary>
		private List<FilerObject> GetObjects(string id)
		{
			List<FilerObject> res = new List<FilerObject>();
			FilerObject check = Model.GetModelConnectionPointObjet(id);
			if (check != null)
			{
				res.Add(check);
			}
			res.AddRange(GetObjects(Model.GetConnectionPoint(id)));
			return res;
		}

		/// <summary>
		/// Only a construction element whose filer the model can find yields objects; anything
		/// else, including null, gives an empty list.
		/// </summary>
		private List<FilerObject> GetObjects(FilerObject constructionElement)
		{
			if(constructionElement is ConstructionElement element)
			{
				var check = Model.GetFiler(element);
				if(check != null)
				{
					return Model.GetModel(check);
				}
			}
			return new List<FilerObject>();
		}
	}
}
