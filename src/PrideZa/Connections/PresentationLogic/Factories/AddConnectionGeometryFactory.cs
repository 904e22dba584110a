/*
 * Maps wizard geometry input into add-connection geometry. It copies one bearing member and any
 * connected members through CreateAddMember, which carries over only continuity type, direction
 * and pitch.
 */
using PrideZa.Connections.PresentationLogic.Dto;
using PrideZa.ConnectionChecks.Service;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.Connections.PresentationLogic.Factories;
public class AddConnectionGeometryFactory : IAddConnectionGeometryFactory
{
	public IAddConnectionGeometry Create(WizardCreateGeometry createGeometry)
	{
		if (createGeometry == null)
		{
			return null;
		}
		AddConnectionGeometry addConnectionGeometry = new AddConnectionGeometry()
		{
			BearingMember = CreateAddMember(createGeometry.BearingMember)
		};
		ICollection<WizardCreateMember> connectedMembers = createGeometry.ConnectedMembers;
		// A null ConnectedMembers stays null rather than becoming an empty list, and a null entry
		// inside it stays a null entry, because CreateAddMember returns null for it.
		addConnectionGeometry.ConnectedMembers = connectedMembers?.Select(CreateAddMember).ToList();
		return addConnectionGeometry;
	}

	private IAddConnectionMember CreateAddMember(WizardCreateMember member)
	{
		if (member == null)
		{
			return null;
		}
		return new AddConnectionMember
		{
			ContinuityType = member.ContinuityType,
			Direction = member.Direction,
			Pitch = member.Pitch
		};
	}
}
