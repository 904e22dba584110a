using System.Collections.Generic;

namespace GALVENO.Services.NonConformity
{
	/// <summary>The non-conformities found in a section for one check.</summary>
	public interface INonConformityInSection
	{
		IEnumerable<INonConformity> Items { get; }
	}
}
