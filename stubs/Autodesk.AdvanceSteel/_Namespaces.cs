// Namespaces of the Advance Steel API that the code imports without using any of their members: an
// internal placeholder type makes each namespace exist (host program's API, not rebuilt).
namespace Autodesk.AdvanceSteel.Arrangement { internal class NamespacePlaceholder { } }
namespace Autodesk.AdvanceSteel.CADLink { internal class NamespacePlaceholder { } }
namespace Autodesk.AdvanceSteel.CADLink.BasicTypes { internal class NamespacePlaceholder { } }
namespace Autodesk.AdvanceSteel.Connection.EventHandlers { internal class NamespacePlaceholder { } }
namespace Autodesk.AdvanceSteel.Connection.Special { internal class NamespacePlaceholder { } }
namespace Autodesk.AdvanceSteel.Connections { internal class NamespacePlaceholder { } }
namespace Autodesk.AdvanceSteel.ConstructionObjects { internal class NamespacePlaceholder { } }
namespace Autodesk.AdvanceSteel.DatabaseServices { internal class NamespacePlaceholder { } }
namespace Autodesk.AdvanceSteel.DotNetRoots.FilerObjectToolkit.Metadata { internal class NamespacePlaceholder { } }
namespace Autodesk.AdvanceSteel.DotNetRoots.Units { internal class NamespacePlaceholder { } }
namespace Autodesk.AdvanceSteel.DotNetRuntime { internal class NamespacePlaceholder { } }
namespace Autodesk.AdvanceSteel.ModelData { internal class NamespacePlaceholder { } }
namespace Autodesk.AdvanceSteel.Spatial { internal class NamespacePlaceholder { } }
namespace Autodesk.AdvanceSteel.Visualization { internal class NamespacePlaceholder { } }
namespace Autodesk.AdvanceSteel.Workplane { internal class NamespacePlaceholder { } }
namespace Autodesk.Connection.SaveLoadData { internal class NamespacePlaceholder { } }
