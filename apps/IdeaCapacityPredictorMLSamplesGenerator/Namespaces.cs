// Namespaces that the program's files name in a using directive but take no type from that this
// code base holds. An empty declaration in Suite does not reach this assembly (a namespace exists in
// a referenced assembly only through its types), so they are declared here.
namespace ConModeler.Misc { }
namespace PrideZa.Api.PluginsAdapter { }
namespace PrideZa.Common.Services.Logging.Plugins { }
namespace PrideZa.Communication.Abstractions.API { }
namespace PrideZa.Communication.Abstractions.Protocol { }
namespace PrideZa.Communication.Protocol { }
namespace PrideZa.Diagnostics.Appenders { }
namespace PrideZa.ConnectionChecks.CheckProvider { }
namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service.Tools { }
namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service.Tools.FunctionEvaluators { }
namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Utils.MprlUserElements { }
namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Utils.Services { }
namespace PrideZa.ConnectionChecks.Service.Controls { }
namespace PrideZa.ConnectionJointChecks.CheckProvider { }
namespace PrideZa.ConnectionsLib.Preprocessor { }
namespace PrideZa.ConnectionsLib.WsClasses { }
namespace PrideZa.Licence { }
namespace PrideZa.Plugin.Utils { }
namespace PrideZa.ReportTools.Factories { }
namespace PrideZa.WindowsTools { }
namespace PrideZa.WindowsTools.Tools { }
namespace SyneLin.MPRL.CircularFlanges { }
namespace SyneLin.WsLibCssService.ConFem { }
namespace SyneLin.WsLibCssService.FEM.Mesh { }
namespace SyneLin.WsLibCssService.SimulationCrossSections { }
namespace SyneLin.WsLibCssService.Threads { }
