// Namespaces of the GALVENO UI, presentation and results code that files name in a using directive
// but take no type from that this code base holds: an empty declaration makes each namespace exist
// so those usings compile. A type written later for one of them goes in its own file under src/GALVENO/.
namespace GALVENO.BasicTypes { }
namespace GALVENO.CommonUI { }
namespace GALVENO.Conventions { }
namespace GALVENO.GA_Connection { }
namespace GALVENO.GS_Connection { }
namespace GALVENO.JanetView { }
namespace GALVENO.MainApplicationProject { }
namespace GALVENO.MainApplicationProject.Service { }
namespace GALVENO.METCE { }
namespace GALVENO.RegionNames { }
namespace GALVENO.Results.Displacements { }
namespace GALVENO.Settings { }
namespace GALVENO.StructuralModelPresenter.DataModel { }
namespace GALVENO.SWCCCheckData { }
namespace GALVENO.UI.Common.Controls { }
namespace GALVENO.UI.Common.Modules { }
namespace GALVENO.UI.Common.Selection { }
namespace GALVENO.UI.CommonUI { }
namespace GALVENO.UI.Geometry.Dimensions { }
namespace GALVENO.UI.Geometry.Primitives { }
namespace GALVENO.UI.Geometry.Shapes { }
namespace GALVENO.UI.Presentation { }
namespace GALVENO.UI.Presentation2D.PresentStrategy { }
namespace GALVENO.UI.Presentation2D.Settings { }
namespace GALVENO.UI.Presentation3D { }
namespace GALVENO.UI.Services.BillOfMaterial { }
namespace GALVENO.UI.Services.Properties { }
namespace GALVENO.UI.StructModel.Controls { }
namespace GALVENO.UI.ViewModels { }
namespace GALVENO.View { }
namespace GALVENO.GA_Connection.DrawingEntities { }
