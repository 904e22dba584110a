namespace GALVENO.Services.Concrete.SectionModel
{
	public interface IReinforcedSectModel
	{

	}
}
