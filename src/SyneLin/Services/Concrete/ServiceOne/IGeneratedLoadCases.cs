using System.Collections.Generic;
using GALVENO.StructModel.Loading;

namespace SyneLin.Services.Concrete.ServiceOne
{
	/// <summary>
	/// Load cases generated on the CSC model.
	/// </summary>
	public interface IGeneratedLoadCases : IList<ILoadCase>
	{
	}
}
