using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>A section checked on its own: the member it lies in and its reinforced section.</summary>
	public interface ISingleCheckSection : CI.DataModel.IModelItem
	{
		string Description { get; set; }

		ICheckMember CheckMember { get; }

		IReinforcedSection ReinfSection { get; }
	}
}
