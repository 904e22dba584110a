using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>A group of single bars of a design member.</summary>
	public interface IRebarSingleGroup : IRebarBaseGroup
	{
		/// <summary>The bars of the group.</summary>
		IList<IRebarSingle> Rebars { get; }
	}
}
