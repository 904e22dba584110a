using Unity;

using SyneLin.Common.UndoRedo;

namespace SyneLin.Common
{
  /// <summary>
  /// Base of a data controller that is also the main plug-in <typeparamref name="P"/> of data
  /// <typeparamref name="D"/>: keeps the container and the data access model and registers its
  /// undo/redo service in the container, where the view models resolve it.
  /// </summary>
  public abstract class DataControllerAndPlugIn<D, P>
  where D : class
  where P : class, IMainPlugIn<D>
  {
    protected DataControllerAndPlugIn(IUnityContainer container, IDalModel<D> model)
    {
      Container = container;
      Model = model;
      UndoRedo = GetUrServiceInstance();
      container.RegisterInstance(UndoRedo);
    }

    public IUnityContainer Container { get; }

    public IDalModel<D> Model { get; }

    public IUrService UndoRedo { get; }

    protected virtual IUrService GetUrServiceInstance()
    {
      return new UrService();
    }
  }
}
