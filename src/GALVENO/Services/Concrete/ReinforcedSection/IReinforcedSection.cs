namespace GALVENO.Services.Concrete.ReinforcedSection
{
	public interface IReinforcedSection
	{

	}
}
