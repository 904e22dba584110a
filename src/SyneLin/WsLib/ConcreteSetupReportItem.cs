/*
 * Data contract for one report entry: each property serializes under the member name given.
 * Because none is required, absent members deserialize as null, and this includes the three string
 * lists.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;


namespace SyneLin.WsLib
{
  [DataContract]
  public class ConcreteSetupReportItem
  {
    [DataMember(Name = "Clause", IsRequired = false)]
    public String Clause { get; set; }

    [DataMember(Name = "Name", IsRequired = false)]
    public String Name { get; set; }

    [DataMember(Name = "AddNames", IsRequired = false)]
    public IList<String> AddNames { get; set; }

    [DataMember(Name = "Values", IsRequired = false)]
    public IList<String> Values { get; set; }

    [DataMember(Name = "Descriptions", IsRequired = false)]
    public IList<String> Descriptions { get; set; }
  }
}
