/*
 * Stores a tensile strain result as a data contract on BaseCheckResData. It adds a geometry
 * identifier, the strain Eps1, and an X and Z position.
 */
using System.Runtime.Serialization;
using SyneLin.WsLibCssService;

namespace DRDModeler.DRDPlugIn
{
  [DataContract]
  public class TensileStrainResData : BaseCheckResData
  {
    public TensileStrainResData() { }
    public TensileStrainResData(CodeType code) : base(code) { }
    [DataMember]
    public int WsGeomDataId { get; set; }
    [DataMember]
    public double Eps1 { get; set; }

    [DataMember]
    public double PositionX { get; set; }

    [DataMember]
    public double PositionZ { get; set; }

    /// <summary>
    /// Copies the base members first, then the four value-type properties by plain assignment.
    /// </summary>
    public static void Copy(TensileStrainResData from, TensileStrainResData to)
    {
      BaseCheckResData.Copy(from,to);
      to.WsGeomDataId = from.WsGeomDataId;
      to.Eps1 = from.Eps1;
      to.PositionX = from.PositionX;
      to.PositionZ = from.PositionZ;
    }
  }
}
