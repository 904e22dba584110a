namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A plate that links other plates to a member: welds on the plates attached to it count as
    /// plate welds, welds on the link itself as member welds.
    /// </summary>
    public interface IPlateLink : IPlate
    {
    }
}
