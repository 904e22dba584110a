/*
 * Packages a combination rule with an operation id and a command Guid for data-contract
 * serialization, with the operation id starting at zero when constructed in code.
 */
using System;
using System.Runtime.Serialization;
using SyneLin.DRDesign.Data;

namespace DRDModeler.DRDPlugIn
{
  [DataContract]
  public class CombinationDataCmdProp
  {
    public CombinationDataCmdProp()
    {
      OperationId = 0;
    }

    [DataMember]
    public CombinationRule CombinationRule { get; set; }

    [DataMember]
    public int OperationId { get; set; }

    [DataMember]
    public Guid CommandId { get; set; }
  }
}
