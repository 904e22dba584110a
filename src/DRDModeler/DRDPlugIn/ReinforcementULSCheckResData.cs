/*
 * Stores the results of a reinforcement ULS check as a data contract derived from
 * BaseCheckResData. It adds a single serialized list of detail results.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using DRDModeler.DRDPlugIn;
using SyneLin.WsLibCssService;

namespace DRDModeler.DRDPlugIn
{
  [DataContract]
  public class ReinforcementULSCheckResData : BaseCheckResData
  {
    /// <summary>
    /// The results of evaluation in points of reinforcements
    /// </summary>
    [DataMember]
    public List<UlsStrengthCheckReinforcementResData> DetailResults;
    public ReinforcementULSCheckResData()
    {
    }

    public ReinforcementULSCheckResData(CodeType code) : base(code) { }

    public static void Copy(ReinforcementULSCheckResData from, ReinforcementULSCheckResData to)
    {
      BaseCheckResData.Copy(from, to);
      // A new list holding the same elements keeps later list changes on either side apart. A null
      // source list gives a null target list.
      to.DetailResults = from.DetailResults != null ? new List<UlsStrengthCheckReinforcementResData>(from.DetailResults) : null;
    }
  }
}
