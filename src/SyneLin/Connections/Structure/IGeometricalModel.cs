using System.Collections.Generic;
using CI.Geometry3D;
using GALVENO.Services;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;
using SyneLin.Connections.NonConformity;

namespace SyneLin.Connections.Structure
{
  /// <summary>
  /// Contains information about all defined design members in all members in substructure,
  /// connections and discretizations of design model.
  /// </summary>
  public interface IGeometricalModel
  {
    /// <summary>
    /// Connections placed in the substructure.
    /// </summary>
    ICollection<IConnInSubstructModel> Connections { get; }

    /// <summary>
    /// Member models, one for each design member.
    /// </summary>
    ICollection<IMemberInSubstructureModel> MembersInSubstructure { get; }

    #region public Attributes

    /// <summary>
    /// Geometrical and mechanical issues.
    /// </summary>
    INonConformityIssues NonConformityIssues { get; }

    #endregion

    /// <summary>
    /// Repository that supplies identifiers and items to the geometrical model.
    /// </summary>
    IModelItemsRepository Repository { get; }

    /// <summary>
    /// Point supports of the substructure.
    /// </summary>
    IList<IPointSupportNode> Supports { get; }

    /// <summary>
    /// Builds a connection model from a connection point in the structure.
    /// </summary>
    IConnectionModel CreateConnection(IConnectionPoint cp);

    /// <summary>
    /// Creates the model of one design member within the script context.
    /// </summary>
    IMemberInSubstructureModel CreateContMemberModel(IScriptExecutionContext context, IDesignMemberInSubStructure dm);

    /// <summary>
    /// GetMemberModel by Id
    /// </summary>
    IMemberInSubstructureModel GetMemberModel(int designMemberId);
  }
}
