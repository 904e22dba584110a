// Namespaces of the design proposer and PrideZa tools that files name in a using directive but take
// no type from that this code base holds: an empty declaration makes each namespace exist so those
// usings compile. A type written later for one of them goes in its own file.
namespace PrideZa.Api.Connection.Model { }
namespace PrideZa.ConDesignProposer.Common.Interface { }
namespace PrideZa.ConDesignProposer.Common.Readers { }
namespace PrideZa.ConDesignProposer.ConnectionProposing.Topology.Patterns { }
namespace PrideZa.ConDesignProposer.Settings { }
namespace PrideZa.Connections.GraphicObjects { }
namespace PrideZa.DevAssistant.ViewModels { }
namespace PrideZa.Plugins { }
namespace PrideZa.ConDesignProposer.Applied { }
namespace PrideZa.ConDesignProposer.Utils { }
namespace PrideZa.ConDesignProposer.Common.Utils { }
