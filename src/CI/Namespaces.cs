// Namespaces of the project that files name in a using directive but take no type from that this
// code base holds: an empty declaration makes each namespace exist so those usings compile. A type
// written later for one of them goes in its own file under src/<Namespace>/.
namespace CI.ApplicationSettings.FireDesign { }
namespace CI.ArithmeticExpressions { }
namespace CI.ArithmeticVectorExpressions { }
namespace CI.CSBL.Range { }
namespace CI.Catalogue { }
namespace CI.CheckResultStorage { }
namespace CI.Common.CrossSection { }
namespace CI.Common.Log { }
namespace CI.Common.Tools { }
namespace CI.ConLocString { }
namespace CI.ConcCalculations { }
namespace CI.ConcreteResults { }
namespace CI.ConcreteSetup { }
namespace CI.Connections.Data.Detailing { }
namespace CI.CssOperations { }
namespace CI.DataModel.BasicTypes { }
namespace CI.DataModel.Common { }
namespace CI.DataModel.Selection { }
namespace CI.DataModel.Settings.Transformations { }
namespace CI.DataModel.Setup { }
namespace CI.DataModel.Structure { }
namespace CI.Diagnostics { }
namespace CI.Enum_SAS { }
namespace CI.GlobalVariables { }
namespace CI.Imports { }
namespace CI.LocStrings { }
namespace CI.Mail { }
namespace CI.MathX { }
namespace CI.PrestressCalculations { }
namespace CI.ServicesCommon { }
namespace CI.ServicesPresentTypes { }
namespace CI.SingleCheckProject { }
namespace CI.SubWSProxy { }
namespace CI.Translation { }
namespace CI.UserMessage { }
