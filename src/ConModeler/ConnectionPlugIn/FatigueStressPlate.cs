namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Fatigue stresses of one node of a plate (a reference or a calculation node).
	/// </summary>
	public class FatigueStressPlate
	{
	}
}
