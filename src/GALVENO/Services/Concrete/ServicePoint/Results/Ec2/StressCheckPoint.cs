namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>A point of a section where a stress is checked: the stress and its limit.</summary>
	public class StressCheckPoint
	{
		public double Stress { get; set; }

		public double LimStress { get; set; }
	}
}
