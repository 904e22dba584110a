using System.Collections.Generic;

namespace SyneLin.Services.Concrete.ServiceOne
{
	/// <summary>
	/// The constant stiffness zones of a member.
	/// </summary>
	public interface IConstantStiffnessZones : IList<IConstantStiffnessZone>
	{
	}
}
