namespace GALVENO.Services.Prestress
{
	/// <summary>A tendon as the prestress calculations take it.</summary>
	public interface ITendonCalculationData
	{
	}
}
