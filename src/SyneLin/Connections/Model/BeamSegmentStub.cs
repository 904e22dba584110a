namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A stub segment of a connected beam, used for cutting the beam and its stiffeners: a connected
	/// beam of the stub kind (BeamType.Stub) that keeps the beam it belongs to; placement and
	/// parameters are read from that parent beam.
	/// </summary>
	public class BeamSegmentStub : ConnectedBeam, IBeamSegmentStub
	{
		/// <summary>
		/// A stub of <paramref name="parentBeam"/> whose part factory works with the given connection
		/// factory; its beam type is Stub.
		/// </summary>
		public BeamSegmentStub(ConnectionFactory connectionFactory, IConnectedBeam parentBeam)
			: base(connectionFactory)
		{
			ParentBeam = parentBeam;
			BeamType = BeamType.Stub;
		}

		/// <summary>
		/// True where the connected member is a plate: the added members are then made as plates.
		/// </summary>
		public bool IsExplodedToPlates { get; set; }

		public IConnectedBeam ParentBeam { get; }
	}
}
