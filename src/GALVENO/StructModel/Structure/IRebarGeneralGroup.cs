using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>A group of general (freely shaped) bars of a design member; each bar has its own path and shape.</summary>
	public interface IRebarGeneralGroup : IRebarBaseGroup
	{
		/// <summary>The bars of the group.</summary>
		IList<IRebarSingle> Rebars { get; }
	}
}
