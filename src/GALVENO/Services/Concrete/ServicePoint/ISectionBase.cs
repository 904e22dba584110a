using System.Collections.Generic;

namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>A checked section with its extremes.</summary>
	public interface ISectionBase
	{
		string Description { get; set; }

		List<ISectionExtremeBase> SectionExtremes { get; }

		/// <summary>Adds a new extreme of the section's kind and returns it.</summary>
		ISectionExtremeBase CreateSectionExtreme();
	}
}
