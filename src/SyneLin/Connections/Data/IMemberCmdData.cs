/*
 * Command data that exposes a read-only design member id.
 */
namespace SyneLin.Connections.Data
{
    public interface IMemberCmdData
    {
        int DesignMemberId { get; }
     }
}
