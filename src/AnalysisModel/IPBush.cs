using System;

namespace AnalysisModel
{
	/// <summary>The property of a bush (spring) element.</summary>
	public interface IPBush : ICloneable
	{
		int Id { get; set; }

		int ID { get; set; }
	}
}
