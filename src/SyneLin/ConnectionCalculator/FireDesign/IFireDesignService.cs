namespace SyneLin.ConnectionCalculator.FireDesign
{
	/// <summary>
	/// Fire design of the connection parts (FireDesignService), handed to the analysis; no caller
	/// here calls a member of it through this interface yet.
	/// </summary>
	public interface IFireDesignService
	{
	}
}
