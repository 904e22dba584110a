// Stands in for Advance Steel's ASObjectsMgd assembly (host program's API, not rebuilt): the code imports
// its namespace without using any member, so an internal placeholder type only makes the namespace exist.
namespace ASObjectsMgd { internal class NamespacePlaceholder { } }
