/*
 * Contract for a collection that exposes a settable integer ActualId.
 */
namespace SyneLin.WsBase;

public interface ICollectionWithSelection
{
    int ActualId { get; set; }
}
