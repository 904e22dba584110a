// Namespaces of the connection domain that files name in a using directive but take no type from
// that this code base holds: an empty declaration makes each namespace exist so those usings
// compile. A type written later for one of them goes in its own file.
namespace PrideZa.ConnectionBasicTypes.SharedSettings.Extensions { }
namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models.FactorySettings { }
namespace PrideZa.ConnectionCheckAISC.Calculators_Refactored { }
namespace PrideZa.ConnectionCheckAISC.Calculators_Refactored.Bolt { }
namespace PrideZa.ConnectionCheckAISC.Calculators_Refactored.SlipResistantBolt { }
namespace PrideZa.ConnectionChecks.AvailableObject { }
namespace PrideZa.ConnectionChecks.Facade { }
namespace PrideZa.ConnectionChecks.Factories { }
namespace PrideZa.ConnectionChecks.IdeaProject.Models { }
namespace PrideZa.ConnectionChecks.IdeaProject.Services { }
namespace PrideZa.ConnectionChecks.Service.ConnectionCheckRepository { }
namespace PrideZa.ConnectionChecks.Service.TemplateApplication { }
namespace PrideZa.ConnectionSharedSettings.UI.PropertyGridResources { }
namespace PrideZa.ConnectionSharedSettings.UI.PropertyGridResources.Member { }
namespace PrideZa.ConnectionSharedSettings.UI.ViewModels { }
namespace PrideZa.Connections.PresentationLogic.Properties { }
namespace PrideZa.Connections.PresentationLogic.Settings { }
namespace PrideZa.Connections.Wpf.Controls { }
namespace PrideZa.Connections.Wpf.Helpers { }
namespace PrideZa.CssData.Factories { }
