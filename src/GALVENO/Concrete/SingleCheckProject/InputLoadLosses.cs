using GALVENO.Services.Prestress;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>Impulse of a prestressing load given by its losses.</summary>
	public class InputLoadLosses
	{
		public IShortTermLosses ShortTermLosses { get; set; }
	}
}
