namespace PrideZa.Connections.Report.Tables
{
	/// <summary>
	/// Utilization of a check; its member name gives the Ut symbol of the report tables.
	/// </summary>
	public class Utilization
	{
		public double Ut { get; set; }
	}
}
