namespace AnalysisModelCreator
{
	/// <summary>Tension stiffening input parameters of a member, kept per member index by the dispatchers.</summary>
	public class TensionStiffeningInputParametrContainer
	{
	}
}
