namespace PrideZa.BimApiLink.Identifiers
{
	using PrideZa.BimApi;

	/// <summary>
	/// Identifies a member as connected in a connection point: the member it stands on (same id)
	/// and the role it plays there.
	/// </summary>
	public class ConnectedMemberIdentifier<T> : ImmutableIdentifier<T>
		where T : IIdeaConnectedMember
	{
		public ConnectedMemberIdentifier(string id)
			: this(id, IdeaConnectedMemberType.Beam)
		{
		}

		public ConnectedMemberIdentifier(string id, IdeaConnectedMemberType type)
			: base(id)
		{
			Member1D = new StringIdentifier<IIdeaMember1D>(id);
			Type = type;
		}

		/// <summary>The member this connected member stands on.</summary>
		public StringIdentifier<IIdeaMember1D> Member1D { get; }

		/// <summary>Role of the member in the connection.</summary>
		public IdeaConnectedMemberType Type { get; set; }

		public IdeaConnectedMemberType RoleType => Type;
	}
}
