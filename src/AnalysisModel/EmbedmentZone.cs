using System;

namespace AnalysisModel
{
	/// <summary>A zone around a tendon or bar where it is embedded in the concrete.</summary>
	[Serializable]
	public class EmbedmentZone : IEmbedmentZone
	{
		public double Bottom { get; set; }

		public double LowerLimit { get { return Bottom; } set { Bottom = value; } }

		public double ZMinus { get { return Bottom; } set { Bottom = value; } }

		public double Top { get; set; }

		public double UpperLimit { get { return Top; } set { Top = value; } }

		public double ZPlus { get { return Top; } set { Top = value; } }

		public double Position { get; set; }

		public double Origin { get { return Position; } set { Position = value; } }

		public double RelativePosition { get { return Position; } set { Position = value; } }
	}
}
