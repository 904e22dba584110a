// Namespaces of the structural model that files name in a using directive but take no type from
// that this code base holds: an empty declaration makes each namespace exist so those usings
// compile. A type written later for one of them goes in its own file.
namespace GALVENO.StructModel.Entities { }
namespace GALVENO.StructModel.Enums { }
namespace GALVENO.StructModel.Libraries.Common { }
namespace GALVENO.StructModel.Libraries.Communicator { }
namespace GALVENO.StructModel.Libraries.CrossSection.ThinWall { }
namespace GALVENO.StructModel.Libraries.Geometry { }
namespace GALVENO.StructModel.Load { }
namespace GALVENO.StructModel.Parametric.Stiffener { }
namespace GALVENO.StructModel.Settings { }
namespace GALVENO.StructModel.Stages { }
namespace GALVENO.StructModel.Steel { }
namespace GALVENO.StructModel.Libraries.CrossSection.SurfaceAttachment { }
namespace GALVENO.StructModel.Structure.Reinforcement3D { }
namespace GALVENO.StructModel.CheckbotTools { }
namespace GALVENO.StructModel.FEM1D { }
