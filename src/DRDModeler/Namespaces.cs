// Namespaces of the detail design modeler that files name in a using directive but take no type
// from that this code base holds: an empty declaration makes each namespace exist so those usings
// compile. A type written later for one of them goes in its own file.
namespace DRDModeler.DRDPlugIn.ArcLengthPlugin.ViewModelChart { }
namespace DRDModeler.Controls { }
namespace DRDModeler.DRAnim { }
namespace DRDModeler.DRDPlugIn.Check.VM { }
namespace DRDModeler.DRDPlugIn.WCF { }
namespace DRDModeler.DRDPlugIn._00_Main.Service { }
namespace DRDModeler.Drawing { }
namespace DRDModeler.Models { }
namespace DRDModeler.Report.HtmlReport.Tools { }
namespace DRDModeler.SLSDesign { }
namespace DRDModeler.SignalService { }
namespace DRDModeler.SolutionSetting { }
namespace DRDModeler.ToolboxImplementation { }
namespace DRDModeler.DRDPlugIn.Design.Loads.Wrapper { }
namespace DRDModeler.DRDPlugIn.Design.Wrapper.Geometry { }
