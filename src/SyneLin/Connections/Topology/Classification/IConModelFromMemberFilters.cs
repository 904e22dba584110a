using SyneLin.Connections.Model;
using PrideZa.ConDesignProposer.Common;
using System.Collections.Generic;
using PrideZa.Connections;

namespace SyneLin.Connections.Topology.Classification
{
  /// <summary>
  /// Create connection model from member filters
  /// </summary>
  public interface IConModelFromMemberFilters
  {
    /// <summary>
    /// Create connection model
    /// </summary>
    /// <param name="connectedMembers">List of members</param>
    /// <returns>ConnectionModel.</returns>
    IConnectionModel Create(List<MemberFilter> connectedMembers);
  }
}
