// Namespaces of SyneLin code (common/WPF controls, 2D block library, licence tools, basic security
// types) that files name in a using directive but take no type from that this code base holds: an
// empty declaration makes each namespace exist so those usings compile. A type written later for one
// of them goes in its own file.
namespace SyneLin.LTools.Data { }
namespace SyneLin.WsBasicTypes.Security { }
namespace SyneLin.WsCommon { }
namespace SyneLin.WsCommon.Export { }
namespace SyneLin.WsCommon.WpfControls { }
namespace SyneLin.WsLibBlock2DData { }
namespace SyneLin.DRDesign.Section { }
namespace SyneLin.DRDesignPresenter.Model { }
namespace SyneLin.WsLibCss { }
namespace SyneLin.FEModel1D { }
namespace SyneLin.OpenModelBase { }
namespace SyneLin.BimToConnections.Model { }
namespace SyneLin.IdeaProject.Containers { }
namespace SyneLin.Common.IO { }
namespace SyneLin.PropertyGrid { }
namespace SyneLin.Common.Tasks { }
namespace SyneLin.Common.UI.USC { }
namespace SyneLin.StructModel.Libraries.Analysis.LimitationCheck { }
namespace SyneLin.Common.Common { }
namespace SyneLin.ConResultsServices.NonConformity { }
namespace SyneLin.ConnectionService.SessionViewer { }
namespace SyneLin.CsReportControl.Data { }
namespace SyneLin.Grcs.Commands { }
namespace SyneLin.IdeaProject.BridgeFace.Calculation { }
namespace SyneLin.ResultsConnectionPresenter { }
namespace SyneLin.Services.MprlBuilder { }
namespace SyneLin.StucturalModelFromOpenModel { }
namespace SyneLin.WebCom.Common { }
namespace SyneLin.WsMaterialSolutionClientLibrary { }
namespace SyneLin.WsResources { }
namespace SyneLin.ConModel { }
namespace SyneLin.ConnectionPresenter.Base { }
namespace SyneLin.ConnectionPresenter.Structure { }
