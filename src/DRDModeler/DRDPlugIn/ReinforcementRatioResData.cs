/*
 * Stores the results of a reinforcement ratio check as a data contract on top of BaseCheckResData.
 * It adds two integer identifiers plus maximum and minimum ratios, each in an Eff and a Geom
 * variant. Every added member is serialized, and Copy moves them into an existing instance.
 */
using System.Linq;
using System.Runtime.Serialization;
using DRDModeler.DRDPlugIn;
using SyneLin.WsLibCssService;

namespace DRDModeler.DRDPlugIn
{
  [DataContract]
  public class ReinforcementRatioResData : BaseCheckResData
  {
    public ReinforcementRatioResData()
    {
    }

    public ReinforcementRatioResData(CodeType code) : base(code) { }

    [DataMember]
    public int WsReinfDataId { get; set; }
    [DataMember]
    public int WsReinfDataUniqueId { get; set; }
    [DataMember]
    public double ReinfRatioMax_Eff { get; set; }
    [DataMember]
    public double ReinfRatioMin_Eff { get; set; }
    [DataMember]
    public double ReinfRatioMax_Geom { get; set; }
    [DataMember]
    public double ReinfRatioMin_Geom { get; set; }

    /// <summary>
    /// Copies the base members first, then assigns the six value-type properties, so the target
    /// ends up independent of the source for these members. A null from or to ends in an exception.
    /// </summary>
    public static void Copy(ReinforcementRatioResData from, ReinforcementRatioResData to)
    {
      BaseCheckResData.Copy(from, to);
      to.WsReinfDataId = from.WsReinfDataId;
      to.WsReinfDataUniqueId = from.WsReinfDataUniqueId;
      to.ReinfRatioMax_Eff = from.ReinfRatioMax_Eff;
      to.ReinfRatioMin_Eff = from.ReinfRatioMin_Eff;
      to.ReinfRatioMax_Geom = from.ReinfRatioMax_Geom;
      to.ReinfRatioMin_Geom = from.ReinfRatioMin_Geom;
    }
  }
}
