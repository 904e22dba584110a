using System;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Structure
{
	/// <summary>
	/// A connected beam standing for a member in the substructure: a beam of the substructure's
	/// connection model that keeps the member of the original model it represents (connector grids
	/// and welds on that member count as being on this beam).
	/// </summary>
	public class MemberInSubstructure : ConnectedBeam
	{
		/// <summary>
		/// A new beam of the model with the beam id <paramref name="id"/>, made by the operation the
		/// script context is running.
		/// </summary>
		public MemberInSubstructure(int id, IScriptExecutionContext context)
			: base(id, context)
		{
		}

		/// <summary>
		/// The member of the original model this substructure member stands for; null when it
		/// stands for none.
		/// </summary>
		public IConnectedBeam OriginalMember { get; set; }

		/// <summary>
		/// Whether the member is the substructure's secondary member "A" (its cut end is flipped in
		/// CutCommand.ApplyCut).
		/// </summary>
		public bool IsSecondaryMemberA()
		{
			// which substructure member is secondary member "A" is given nowhere (no role, flag or data names it)
			throw new NotSupportedException();
		}
	}
}
