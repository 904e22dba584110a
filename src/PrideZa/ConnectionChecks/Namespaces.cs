// Namespaces of the connection checks and design services that files name in a using directive
// but take no type from that this code base holds: an empty declaration makes each namespace exist
// so those usings compile. A type written later for one of them goes in its own file.
namespace PrideZa.Citations { }
namespace PrideZa.ConDesignProposer.Applicability { }
namespace PrideZa.ConDesignProposer.Configurator { }
namespace PrideZa.ConnectionBasicTypes.Model { }
namespace PrideZa.ConnectionBasicTypes.Results { }
namespace PrideZa.ConnectionCheck.Extensions { }
namespace PrideZa.ConnectionCheckEN.LookupTables { }
namespace PrideZa.ConnectionCheckEN.Utils { }
namespace PrideZa.ConnectionCheckService.Common { }
namespace PrideZa.ConnectionCheckService.Strategies.CommandStrategies { }
namespace PrideZa.ConnectionChecks.BasicObjects { }
namespace PrideZa.ConnectionChecks.Citations { }
namespace PrideZa.ConnectionChecks.ConnForce { }
namespace PrideZa.ConnectionChecks.Interfaces.Data { }
namespace PrideZa.ConnectionChecks.Model.PreDesign { }
namespace PrideZa.ConnectionChecks.Model.Prequalification { }
namespace PrideZa.ConnectionChecks.Service.AutoDesign.Boltsmanagers { }
namespace PrideZa.ConnectionChecks.Service.AutoDesign.Commons { }
namespace PrideZa.ConnectionChecks.Service.AutoDesign.Enums { }
namespace PrideZa.ConnectionChecks.Service.ConnectionLogic { }
namespace PrideZa.ConnectionChecks.Service.SProponent.Converters { }
namespace PrideZa.ConnectionChecks.Service.TestService { }
namespace PrideZa.ConnectionChecks.Services { }
namespace PrideZa.ConnectionModel { }
namespace PrideZa.Connections.External { }
namespace PrideZa.FEMDesign.Common.Extensions { }
namespace PrideZa.Projects { }
namespace PrideZa.Public.BackwardCompatibility { }
namespace PrideZa.Public.Connections.Parameters { }
namespace PrideZa.SettingsStore.Types { }
namespace PrideZa.Users { }
namespace PrideZa.Utils.Plugin { }
