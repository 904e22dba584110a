namespace PrideZa.ConnectionCheck.Detailing
{
	/// <summary>Bolt data the design-code detailing limits are worked out from.</summary>
	public interface IBoltDetailingData
	{
	}
}
