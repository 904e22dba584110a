using CI.Common.CheckMember;

namespace GALVENO.StructModel.Structure
{
	/// <summary>A member connected to a designed member of a substructure.</summary>
	public interface IConnectedMember
	{
		int Id { get; }

		/// <summary>The design member of the model the connected member stands for.</summary>
		IDesignMember DesignMember { get; }
	}
}
