/*
 * Holds serializable state for picking a combination type: integer-keyed entries, each a string
 * and a flag, plus the selected key and the IsUls flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
  [DataContract]
  public class CombiSelectTypeCmdProp
  {
    public CombiSelectTypeCmdProp()
    {
      // DataContractSerializer skips constructors, so these defaults apply only to objects created
      // in code.
      IsUls = true;
      ActualCombiType = 0;
      CombiTypes = new Dictionary<int, Tuple<string, bool>>();
    }

    [DataMember]
    public bool IsUls { get; set; }

    [DataMember]
    public Dictionary<int, Tuple<string, bool>> CombiTypes { get; set; }

    [DataMember]
    public int ActualCombiType { get; set; }
  }
}
