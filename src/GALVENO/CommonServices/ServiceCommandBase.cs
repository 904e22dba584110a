namespace GALVENO.CommonServices
{
	/// <summary>Base of the service commands a main window runs; none of its members is called yet.</summary>
	public abstract class ServiceCommandBase
	{
	}
}
