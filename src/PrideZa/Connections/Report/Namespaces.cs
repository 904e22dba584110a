// Namespaces of the report (110) and its presentation logic that files name in a using directive
// but take no type from that this code base holds: an empty declaration makes each namespace exist
// so those usings compile. A type written later for one of them goes in its own file.
namespace PrideZa.Connections.Report.Checks { }
namespace PrideZa.Connections.Report.Common { }
namespace PrideZa.Connections.Report.FormulaHelpers.CheckProviders { }
namespace PrideZa.Connections.Report.Intentions { }
namespace PrideZa.Connections.Report.ModelProviders { }
namespace PrideZa.Connections.Report.Providers.CheckResults { }
namespace PrideZa.Connections.Report.Providers.FormulasComplexTypes { }
namespace PrideZa.Connections.Report.Providers.Section { }
namespace PrideZa.Connections.Report.Settings { }
namespace PrideZa.Connections.Report.Static { }
namespace PrideZa.Connections.Report.Tables.RS { }
namespace PrideZa.Connections.PresentationLogic.AnchorageCalculationHelpers { }
namespace PrideZa.Connections.PresentationLogic.Detailing { }
namespace PrideZa.Connections.PresentationLogic.Models { }
namespace PrideZa.Connections.PresentationLogic.Results { }
namespace PrideZa.Connections.PresentationLogic.Utils { }
