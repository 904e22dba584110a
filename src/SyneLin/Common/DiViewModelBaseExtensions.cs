/*
 * Gets the view model's registered IUrService as a transactional one.
 */
using SyneLin.Common.UndoRedo;
using Unity;

namespace SyneLin.Common
{
  public static class DiViewModelBaseExtensions
  {
    public static ITransactionalUrService GetTransactionalService(this DiViewModelBase viewModeBase)
    {
      // Returns null when the service is not transactional.
      return viewModeBase.Container.Resolve<IUrService>() as ITransactionalUrService;
    }
  }
}
