using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
  [DataContract]
  public class DiameterOfMandrelCmdProp
  {
    /// <summary>
    /// These defaults apply only to objects built in code. Deserialization bypasses the
    /// constructor, so a missing Value arrives as zero.
    /// </summary>
    public DiameterOfMandrelCmdProp()
    {
      UserValue = false;
      Value = 4;
    }

    /// <summary>
    /// Gets or sets whether the diameter of mandrel is user defined.
    /// </summary>
    [DataMember]
    public bool UserValue { get; set; }

    /// <summary>
    /// Gets or sets diameter of mandrel.
    /// </summary>
    [DataMember]
    public double Value { get; set; }
  }
}
