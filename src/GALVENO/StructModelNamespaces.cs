// Namespaces of the structural model and UI that the connection checks (119) name in a using
// directive but take no type from that this code base holds: an empty declaration makes each
// namespace exist so those usings compile. A type written later for one of them goes in its own file.
namespace GALVENO.StructModel.Algorithms { }
namespace GALVENO.StructModel.Libraries.Bolt { }
namespace GALVENO.StructModel.Libraries.Connection { }
namespace GALVENO.StructModel.Libraries.Section.SteelSection { }
namespace GALVENO.StructModel.Libraries.Template { }
namespace GALVENO.StructModel.Model { }
namespace GALVENO.StructModel.Settings { }
namespace GALVENO.StructModel.Structure.CrossSection { }
namespace GALVENO.StructModel.Structure.IGeometry { }
namespace GALVENO.StructModel.Structure.Utils.Basic { }
namespace GALVENO.StructModel.Structure.Utils.Combinations.Basic { }
namespace GALVENO.StructModel.Sections.BaseGeometry { }
