/*
 * Declares getting the default ICollectionView for a source behind an injectable service.
 */
using System.ComponentModel;

namespace PrideZa.Connections.PresentationLogic.Services
{
    public interface ICollectionViewService
    {
        ICollectionView GetDefaultView(object source);
    }
}
