namespace AnalysisModel
{
	/// <summary>A zone around a tendon or bar where it is embedded in the concrete: its position and its lower and upper bounds.</summary>
	public interface IEmbedmentZone
	{
		/// <summary>Lower bound across the zone.</summary>
		double Bottom { get; set; }

		double LowerLimit { get; set; }

		double ZMinus { get; set; }

		/// <summary>Upper bound across the zone.</summary>
		double Top { get; set; }

		double UpperLimit { get; set; }

		double ZPlus { get; set; }

		/// <summary>Position of the zone along its tendon or bar.</summary>
		double Position { get; set; }

		double Origin { get; set; }

		double RelativePosition { get; set; }
	}
}
