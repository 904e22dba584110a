/*
 * An immutable record that bundles a fastener's name, its numeric id and its connector properties.
 */
using SyneLin.Connections.Model;

namespace PrideZa.Connections.Report.DTOs;

internal sealed record FastenerDto(string Name, int Id, IConnectorProperties Props);
