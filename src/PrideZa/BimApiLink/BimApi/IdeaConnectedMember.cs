namespace PrideZa.BimApiLink.BimApi
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;

	/// <summary>Member as it takes part in a connection: its role and how its forces and segments are taken.</summary>
	public class IdeaConnectedMember : IdeaObject<IIdeaConnectedMember>, IIdeaConnectedMember
	{
		public IdeaConnectedMember(Identifier<IIdeaConnectedMember> identifier)
			: base(identifier)
		{
		}

		public IdeaConnectedMember(string id)
			: base(id)
		{
		}

		public IIdeaMember1D Member { get; set; }

		public IdeaConnectedMemberType Role { get; set; }

		public IdeaGeometricalType Geometry { get; set; }

		public IdeaForcesIn ForcesOption { get; set; }

		public IdeaBeamSegmentModelType SegmentModelType { get; set; }

		public bool CalculateAtCapacity { get; set; }

		public bool CalculateSls { get; set; }

		public bool IncludeDegreesOfFreedom { get; set; }

		IIdeaMember1D IIdeaConnectedMember.Member1D => Member;

		IdeaGeometricalType IIdeaConnectedMember.GeometricalType => Geometry;

		IdeaConnectedMemberType IIdeaConnectedMember.Type => Role;

		IdeaForcesIn IIdeaConnectedMember.IdeaForcesOut => ForcesOption;

		IdeaBeamSegmentModelType IIdeaConnectedMember.BeamSegmentModelType => SegmentModelType;
	}
}
