// Namespaces of SyneLin connection code that the connection checks name in a using directive
// but take no type from that this code base holds: an empty declaration makes each namespace exist
// so those usings compile. A type written later for one of them goes in its own file.
namespace SyneLin.Connections.Base { }
namespace SyneLin.Connections.Common { }
namespace SyneLin.Connections.CostEstimation { }
namespace SyneLin.Connections.Data.CommandProperties { }
namespace SyneLin.Connections.Data.ConnectionResults { }
namespace SyneLin.Connections.Design { }
namespace SyneLin.Connections.Services.ResultsFromOpenModel { }
namespace SyneLin.Connections.Templates { }
namespace SyneLin.Connections.Tools.Welding { }
namespace SyneLin.Connections.Validation { }
namespace SyneLin.FEModel3D { }
namespace SyneLin.LibCss { }
namespace SyneLin.LibMaterials { }
namespace SyneLin.Models { }
namespace SyneLin.ResultsConnection { }
namespace SyneLin.WsLibCssService.ConnectionCheckResultResourceKeys { }
