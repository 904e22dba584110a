using CI.Common.CheckMember;

namespace GALVENO.StructModel.Structure
{
	/// <summary>A member connected to a designed member of a substructure.</summary>
	public interface IConnectedMember
	{
		int Id { get; }

		/// <summary>The design member of the model the connected member stands for.</summary>
		IDesignMember DesignMember { get; }

		/// <summary>Whether the member is the bearing one of its connection point (the one the others are connected to).</summary>
		bool IsBearingMember { get; }

		/// <summary>Sets <see cref="IsBearingMember"/>.</summary>
		void SetIsBearingMember(bool isBearing);

		/// <summary>Whether the member runs on through its connection point (it is not a segment ending there).</summary>
		bool IsMemberContinous { get; }

		/// <summary>Sets <see cref="IsMemberContinous"/>.</summary>
		void SetIsMemberContinous(bool isContinuous);
	}
}
