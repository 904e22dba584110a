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

        /// <summary>Modes the application runs in; none until the host sets them.</summary>
        public static AppUserModeType AppUserMode { get; set; }

        /// <summary>True when the application runs in the given mode.</summary>
        public static bool IsAppUserMode(AppUserModeType mode) => (AppUserMode & mode) == mode;
    }
}
