/*
 * Holds a single report-type value in a data contract, so it can be serialized as one unit.
 */
using System;
using SyneLin.Common;
using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
  [DataContract]
  public class ReportStatusData
  {
    public ReportStatusData()
    {
    }

    /// <summary>
    /// Type of report
    /// </summary>
    [DataMember]
    public TypeReport TypeReport { get; set; }
  }
}
