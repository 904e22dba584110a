namespace PrideZa.TeklaStructuresPlugin.BimApi
{
	using System.Collections.Generic;
	using PrideZa.BimApi;

	/// <summary>
	/// A member as it takes part in a connection of the Tekla link.
	/// </summary>
	internal class ConnectedMemberTS : BimApiObject, IIdeaConnectedMember
	{
		public ConnectedMemberTS()
			: base(string.Empty)
		{
		}

		public ConnectedMemberTS(IIdeaMember1D member1D)
			: base(member1D.Name)
		{
			this.Member1D = member1D;
		}

		public IIdeaPersistenceToken Token => new PersistenceToken(this);

		/// <summary>The tokens ConnectedMemberImporter rebuilds the member from: its member, kinds and reference flags.</summary>
		public override object No => new List<PersistenceToken>
		{
			this.Member1D?.Token as PersistenceToken,
			new PersistenceToken { Type = typeof(IdeaGeometricalType).FullName, No = this.GeometricalType },
			new PersistenceToken { Type = typeof(IdeaConnectedMemberType).FullName, No = this.Type },
			new PersistenceToken { Type = typeof(IdeaForcesIn).FullName, No = this.IdeaForcesOut },
			new PersistenceToken { Type = typeof(IdeaBeamSegmentModelType).FullName, No = this.BeamSegmentModelType },
			new PersistenceToken { Type = "p_BeamRefStart", No = this.BeamRefStart },
			new PersistenceToken { Type = "p_BeamRefEnd", No = this.BeamRefEnd },
		};

		public IIdeaMember1D Member1D { get; set; }

		public IdeaGeometricalType GeometricalType { get; set; }

		public IdeaConnectedMemberType Type { get; set; }

		public IdeaForcesIn IdeaForcesOut { get; set; }

		public IdeaBeamSegmentModelType BeamSegmentModelType { get; set; }

		public bool IsNominal { get; set; }

		public bool AtNodeStart { get; set; }

		public bool BeamRefStart { get; set; }

		public bool BeamRefEnd { get; set; }
	}
}
