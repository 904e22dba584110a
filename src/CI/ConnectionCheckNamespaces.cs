// Namespaces of the project that the connection checks name in a using directive but take no
// type from that this code base holds: an empty declaration makes each namespace exist so those
// usings compile. A type written later for one of them goes in its own file under src/<Namespace>/.
namespace CI.CADCompute { }
namespace CI.Common.MathOps { }
namespace CI.ConExpress_System { }
namespace CI.ConnectionCheck.DataProcessing { }
namespace CI.Geometry { }
namespace CI.Geometry2D.Extensions { }
namespace CI.Geometry3D.Extensions { }
namespace CI.Info { }
namespace CI.JOM.Physical.Math3D { }
namespace CI.Library.Basics { }
namespace CI.Library.Geometry { }
namespace CI.Library.StructModel { }
namespace CI.MprlHeader { }
namespace CI.OpenModel { }
namespace CI.PropellersProc { }
namespace CI.WadPlugIn { }
