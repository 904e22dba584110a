namespace SyneLin.Connections
{
	public partial interface IFastening
	{
		bool IsAnchorOnMember { get; }
	}
}
