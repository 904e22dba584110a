using SyneLin.Common.UndoRedo;
using Unity;

namespace SyneLin.Common
{
    /// <summary>
    /// Wrapper controller of data T under an undo/redo service; Context is the container in which
    /// the wrapper registers what it offers.
    /// </summary>
    public class WrController<T> where T : class
    {
        public WrController(IUrService ur)
        {
            UrService = ur;
            Context = new UnityContainer();
        }

        protected IUrService UrService { get; }

        public IUnityContainer Context { get; }

        public T Data { get; private set; }

        public virtual void InitializeData(T dataInput)
        {
            Data = dataInput;
        }
    }
}
