// Namespaces that the connection plug-in names in a using directive but takes no type from
// that this code base holds: an empty declaration makes each namespace exist so those usings compile.
// A type written later for one of them goes in its own file.
namespace ConModeler.ErrorsAndWarnings { }
namespace ConModeler.Other { }
namespace ConModeler.ConnectionPlugIn.App.Calculation { }
namespace ConModeler.ConnectionPlugIn.BillOfQuantities { }
namespace ConModeler.ConnectionPlugIn.Checks { }
namespace ConModeler.ConnectionPlugIn.DataProviderService.Model { }
namespace ConModeler.ConnectionPlugIn.FeaItemCreator { }
namespace ConModeler.ConnectionPlugIn.Service.CrossSection.TimberJointSettings { }
namespace ConModeler.ConnectionPlugIn.Service.Loads { }
namespace ConModeler.ConnectionPlugIn.Service.Service { }
namespace ConModeler.ConnectionPlugIn.Tools { }
namespace AnalysisModelCreator { }
namespace AnalysisModelCreatorConnection.Calculation { }
namespace ConnectionDrawing { }
namespace ConUsers.UI.Main.BrowserIO { }
namespace CrossSectionTools.Profiles.SpEN1993 { }
namespace CrossSectionTools.Profiles.SpISO28923_1 { }
namespace DataModelExtensions.Selection { }
namespace K2Solver { }
namespace PropertyObjects.Forms { }
namespace StructModelExport { }
namespace StructModelTools { }
