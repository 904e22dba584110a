using Unity;

namespace SyneLin.WsBase
{
    /// <summary>Data shared by the whole application.</summary>
    public static class SharedAppData
    {
        /// <summary>Container of the application's shared services; null until the host sets it.</summary>
        public static IUnityContainer Container { get; set; }

        /// <summary>Name of the sub-application running (for example "beam" or "column"); null for the full application.</summary>
        public static string SubApp { get; set; }
    }
}
