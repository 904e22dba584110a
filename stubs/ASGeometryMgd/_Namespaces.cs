// Stands in for Advance Steel's ASGeometryMgd assembly (host program's API, not rebuilt): the code imports
// its namespace without using any member, so an internal placeholder type only makes the namespace exist.
namespace ASGeometryMgd { internal class NamespacePlaceholder { } }
