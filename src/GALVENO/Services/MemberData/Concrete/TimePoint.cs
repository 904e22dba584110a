namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>A point of a member's time axis: a construction or service stage at a time (s) and concrete age (s).</summary>
	public class TimePoint
	{
		public string Name { get; set; }

		public double Time { get; set; }

		public string Description { get; set; }

		public int Stage { get; set; }

		public double Age { get; set; }

		public bool Prestressing { get; set; }

		public bool LastConstructionStage { get; set; }

		public bool AllowCheckInAgeLess3Days { get; set; }

		public bool Fix2DRotation { get; set; }
	}
}
