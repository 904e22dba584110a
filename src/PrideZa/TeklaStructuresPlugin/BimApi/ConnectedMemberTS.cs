namespace PrideZa.TeklaStructuresPlugin.BimApi
{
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
