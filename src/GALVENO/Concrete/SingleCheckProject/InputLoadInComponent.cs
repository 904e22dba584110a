namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>A load acting on given components of a section (tendons, cross-section components), distributed over them.</summary>
	public class InputLoadInComponent : InputLoad
	{
		public object[] Components { get; set; }

		public CI.Analysis.LoadDistribution LoadDistribution { get; set; }
	}
}
