/*
 * Specializes the data controller and plugin base so it supplies a transactional undo/redo
 * service.
 */
using Unity;

using SyneLin.Common.UndoRedo;

namespace SyneLin.Common
{
  public abstract class TransactionalDataControllerAndPlugIn<D, P> : DataControllerAndPlugIn<D, P> 
  where D : class
  where P : class, IMainPlugIn<D>
  {

    protected TransactionalDataControllerAndPlugIn(IUnityContainer container, IDalModel<D> model) : base(container, model)
    {
    }

    protected override IUrService GetUrServiceInstance()
    {
      // Each call returns a new instance, not a shared one.
      return new TransactionalUrService();
    }
  }
}
