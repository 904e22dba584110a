using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// A temperature component of the connection (fire design), by its id.
	/// </summary>
	[DataContract]
	public class TemperatureData
	{
		[DataMember]
		public int Id { get; set; }

		public static TemperatureData Default => new TemperatureData();

		public static void Copy(TemperatureData from, TemperatureData to)
		{
			to.Id = from.Id;
		}
	}
}
