using PrideZa.AdvanceSteelBIMApiLinkPlugin;
using PrideZa.BimApi;
using PrideZa.BimApiLink;
using PrideZa.BimApiLink.BimApi;
using PrideZa.BimApiLink.Identifiers;
using PrideZa.BimApiLink.Importers;

namespace Singletons
{
	/// <summary>
	/// Importer to get connected member from Advace Steel model on the based of identifier
	/// </summary>
	internal class ConnectedMemberImporter : ImporterConnectedMemberIdentifier<IIdeaConnectedMember>
	{
		private readonly ModelClient CheckModel;

		protected ModelClient Model => CheckModel;


		public ConnectedMemberImporter(ModelClient model)
		{
			CheckModel = model;
		}

		/// <summary>
		/// Create connected member on based of it identifier
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public override IIdeaConnectedMember? Create(ConnectedMemberIdentifier<IIdeaConnectedMember> id)
		{
			// A member that cannot be resolved gives no connected member instead of failing.
			IIdeaMember1D? idm =  GetMaybe<IIdeaMember1D>(id.Member1D);
			if(idm == null)
			{
				return null;
			}

			// The connected member reuses the member's id as its own.
			IdeaConnectedMember icm = new IdeaConnectedMember(id.Member1D.Id.ToString());
			// Every connected member gets the same defaults here: capacity and SLS checks on,
			// forces at the centre, singular geometry, automatic segments and an empty name.
			icm.CalculateAtCapacity= true;
			icm.CalculateSls= true;
			icm.Member= idm;
			icm.Role= id.RoleType;
			icm.ForcesOption = IdeaForcesIn.Center;
			icm.Geometry = IdeaGeometricalType.Singular;
			icm.IncludeDegreesOfFreedom = false;
			icm.Name = "";
			icm.SegmentModelType = IdeaBeamSegmentModelType.Automatic;

			return icm;
		}

	}
}
