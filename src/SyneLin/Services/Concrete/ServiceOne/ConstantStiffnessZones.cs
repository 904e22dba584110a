using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SyneLin.Services.Concrete.ServiceOne
{
  /// <summary>
  /// Fixed GUID gives the class a stable COM identity; changing it breaks callers that bind to this
  /// identifier.
  /// </summary>
  [Guid("05D754BD-FAD3-4B03-AD9D-7FBF13C8F0F6")]
  public class ConstantStiffnessZones : List<IConstantStiffnessZone>, IConstantStiffnessZones
  {
    /// <summary>
    /// Constructs a object
    /// </summary>
    public ConstantStiffnessZones() { }

    /// <summary>
    /// Constructs a ConstantStiffnessZones object which prefilled with values.
    /// </summary>
    public ConstantStiffnessZones(IEnumerable<IConstantStiffnessZone> collection) : base(collection) { }
  }
}
