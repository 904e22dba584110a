namespace PrideZa.ConnectionCheck.Detailing
{
	/// <summary>Weld data the design-code detailing limits are worked out from.</summary>
	public interface IWeldDetailingData
	{
	}
}
