using PrideZa.ConnectionChecks.Service;
using PrideZa.Connections.PresentationLogic.Dto;

namespace PrideZa.Connections.PresentationLogic.Factories;

/// <summary>
/// Turns the geometry a wizard tile describes into the geometry of the connection to add.
/// </summary>
public interface IAddConnectionGeometryFactory
{
	IAddConnectionGeometry Create(WizardCreateGeometry createGeometry);
}
