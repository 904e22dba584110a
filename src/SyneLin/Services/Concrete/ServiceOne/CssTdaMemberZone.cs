namespace SyneLin.Services.Concrete.ServiceOne
{
	/// <summary>
	/// A zone of a member in the time-dependent analysis of cross-sections (an item of CssTdaMemberZones).
	/// </summary>
	public class CssTdaMemberZone
	{
	}
}
