namespace SyneLin.Connections
{
	public partial interface IAddedMemberParam
	{
		/// <summary>
		/// Thickness of the single plate that makes up a member added as one plate
		/// (ConnectedBeamTools.CreateBySinglePlate gives it to that plate).
		/// </summary>
		double Thickness { get; }
	}
}
