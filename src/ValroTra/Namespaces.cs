// Namespaces of ValroTra that files name in a using directive but take no type from that this code
// base holds: an empty declaration makes each namespace exist so those usings compile. A type
// written later for one of them goes in its own file under src/<Namespace>/.
namespace ValroTra.Events { }
namespace ValroTra.Helpers { }
namespace ValroTra.JsonProject.Providers { }
namespace ValroTra.Presentation { }
namespace ValroTra.Providers { }
namespace ValroTra.Results.Interfaces { }
namespace ValroTra.Results.Service { }
namespace ValroTra.Serialization.MultiCheck { }
namespace ValroTra.Serialization.Reports { }
namespace ValroTra.Services.EmbeddedPluginsService.Interfaces { }
namespace ValroTra.Services.QualityService { }
namespace ValroTra.Services.QualityService.Interfaces { }
namespace ValroTra.Services.ResAssembly { }
namespace ValroTra.Services.ResAssembly.Common { }
namespace ValroTra.Settings { }
namespace ValroTra.Settings.Helpers { }
namespace ValroTra.States { }
namespace ValroTra.Store { }
namespace ValroTra.Store.Actions { }
namespace ValroTra.Store.Entities { }
namespace ValroTra.Store.Middleware { }
namespace ValroTra.Store.Reducers { }
namespace ValroTra.Windows.Results { }
namespace ValroTra.Windows.Results.Utils { }
