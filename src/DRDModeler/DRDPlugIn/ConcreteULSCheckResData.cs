/*
 * Stores the results of a concrete ULS check as a serializable data contract. It builds on
 * BaseCheckResData and adds two lists of detail results, one averaged and one not.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.WsLibCssService;
namespace DRDModeler.DRDPlugIn
{

  [DataContract]
  public class ConcreteULSCheckResData : BaseCheckResData
  {
    /// <summary>
    /// The results of evaluation in points of reinforcements
    /// </summary>
    [DataMember]
    public List<UlsStrengthCheckConcreteResData> DetailResults;
    /// <summary>
    /// The non-averaged results of evaluation
    /// </summary>
    [DataMember]
    public List<UlsStrengthCheckConcreteResData> DetailResultsNonAverage;

    public ConcreteULSCheckResData()
    {
    }

    public ConcreteULSCheckResData(CodeType code) : base(code) { }

    /// <summary>
    /// Fills an existing target from a source. The base members are copied first, then each
    /// non-null list is duplicated into a new list with the same elements, so adding to or removing
    /// from one list later leaves the other unchanged. A null list stays null in the target.
    /// </summary>
    public static void Copy(ConcreteULSCheckResData from, ConcreteULSCheckResData to)
    {
      BaseCheckResData.Copy(from, to);
      to.DetailResults = from.DetailResults != null ? new List<UlsStrengthCheckConcreteResData>(from.DetailResults) : null;
      to.DetailResultsNonAverage = from.DetailResultsNonAverage != null ? new List<UlsStrengthCheckConcreteResData>(from.DetailResultsNonAverage) : null;
    }
  }
}
