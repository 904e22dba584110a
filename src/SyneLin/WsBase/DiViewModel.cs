using SyneLin.Common;
using Unity;

namespace SyneLin.WsBase
{
    /// <summary>
    /// View model over one data-input item of wrapper type <typeparamref name="TWr"/>; the item is
    /// given by Initialize and read through Wrapper.
    /// </summary>
    public class DiViewModel<TWr> : DiViewModelBase, IDiViewModel where TWr : class, IDiWrapper
    {
        public DiViewModel(IUnityContainer container) : base(container)
        {
        }

        public TWr Wrapper { get; private set; }

        public int Id => Wrapper?.Id ?? 0;

        public IDiWrapper IDiWrapper => Wrapper;

        public void Initialize(IDiWrapper dataInput)
        {
            Wrapper = (TWr)dataInput;
            AllPropertyRefresh();
        }

        public void AllPropertyRefresh()
        {
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Hook for subclasses; the item itself is removed by the owning list.
        /// </summary>
        public virtual void AfterDelete()
        {
        }

        /// <summary>
        /// Hook for subclasses; the item itself is added by the owning list.
        /// </summary>
        public virtual void AfterAdd()
        {
        }

        public virtual void AfterModify()
        {
            AllPropertyRefresh();
        }
    }
}
