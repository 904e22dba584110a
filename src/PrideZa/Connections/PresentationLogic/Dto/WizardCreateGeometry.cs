using System.Collections.Generic;

namespace PrideZa.Connections.PresentationLogic.Dto
{
	/// <summary>
	/// The members a wizard tile creates: one bearing member and the members connected to it.
	/// </summary>
	public class WizardCreateGeometry
	{
		public WizardCreateMember BearingMember { get; set; }

		public ICollection<WizardCreateMember> ConnectedMembers { get; set; }
	}
}
