namespace PrideZa.License.Tools
{
	/// <summary>The analytical data sent with a seat request: <see cref="AnalyticalDataModel"/> under the name the seat requests use.</summary>
	public class AnalyticsData : AnalyticalDataModel
	{
		public AnalyticsData(bool keepSeatReserved = false)
			: base(keepSeatReserved)
		{
		}
	}
}
