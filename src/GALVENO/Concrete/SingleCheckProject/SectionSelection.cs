using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.Concrete.ServicePoint;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>The sections chosen for a calculation.</summary>
	public class SectionSelection
	{
		public SectionSelection(IEnumerable<ISingleCheckSection> sections)
		{
			Sections = sections.ToList();
		}

		public IList<ISingleCheckSection> Sections { get; }

		/// <summary>How many section extremes the chosen sections have in all.</summary>
		public int ExtremesCount => Sections.OfType<ISectionBase>().Sum(s => s.SectionExtremes.Count);
	}
}
