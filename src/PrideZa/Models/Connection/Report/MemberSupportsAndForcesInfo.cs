namespace PrideZa.Models.Connection.Report
{
	/// <summary>
	/// One row of the supports and forces table of the report: the member, how it is supported and
	/// where its forces act.
	/// </summary>
	public class MemberSupportsAndForcesInfo
	{
		public string Name { get; set; }

		public string SupportType { get; set; }

		public string ForcesPositionType { get; set; }

		public double ForcesPosition { get; set; }
	}
}
