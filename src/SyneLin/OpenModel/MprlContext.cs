using Unity;

namespace SyneLin.OpenModel
{
    /// <summary>The Unity container the open model's services (units, fastener library, MPRL manager) are registered in.</summary>
    public static class MprlContext
    {
        private static IUnityContainer unityContainer;

        /// <summary>The container; null until one is set.</summary>
        public static IUnityContainer GetUnityContainer()
        {
            return unityContainer;
        }

        public static void SetUnityContainer(IUnityContainer container)
        {
            unityContainer = container;
        }
    }
}
