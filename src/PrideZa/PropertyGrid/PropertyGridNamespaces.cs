// Namespaces of the property grid and of the cross-section editor that files name in a using
// directive but take no type from that this code base holds: an empty declaration makes each
// namespace exist so those usings compile. A type written later for one of them goes in its own
// file under src/<Namespace>/.
namespace PrideZa.LibItemsInProjectEditor.PropertyGridView { }
namespace PrideZa.LibItemsInProjectEditor.Resources.CrossSection { }
namespace PrideZa.CssShapes.Parsers { }
namespace PrideZa.PropertyGrid.Builder.OtherProperties { }
namespace PrideZa.PropertyGrid.Builder.OtherProperties.Tags { }
namespace PrideZa.PropertyGrid.Toolkit.ConditionalVisibility { }
namespace PrideZa.PropertyGrid.Toolkit.Localization { }
namespace PrideZa.PropertyGrid.Toolkit.Predefined { }
namespace PrideZa.PropertyGrid.Toolkit.ReconcilableCs { }
namespace PrideZa.PropertyGrid.Toolkit.Shapes { }
namespace PrideZa.PropertyGrid.Toolkit.Translation { }
namespace PrideZa.PropertyGrid.WsLib { }
namespace PrideZa.PropertyGrid.WsLib.Shapes { }
namespace SyneLin.Controls.CssControls { }
namespace SyneLin.Messages.Messages.Base { }
namespace PrideZa.PropertyGrid.Services { }
namespace PrideZa.PropertyGrid.Controls.Interfaces { }
namespace PrideZa.PropertyGrid.Toolkit.Mvvm { }
namespace PrideZa.PropertyGrid.Core.Utils { }
namespace PrideZa.UserMprl.Mprl.WsLibStructure { }
