using SyneLin.Common;
using SyneLin.OpenModel.CrossSection;
using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
  [DataContract]
  [WsDataRecord]
  public class SectionResultSettings
  {
    public SectionResultSettings()
    {
      Id = 0;
    }

    [DataMember]
    public int Id { get; set; }

    [DataMember]
    public double BeginX { get; set; }

    [DataMember]
    public double BeginY { get; set; }

    [DataMember]
    public double VectorX { get; set; }

    [DataMember]
    public double VectorY { get; set; }


    /// <summary>
    /// Copies every serialized member, Id included, so the target matches the source field for
    /// field; a member added later must be added here too or copies will drop it.
    /// </summary>
    static public void Copy(SectionResultSettings from, SectionResultSettings to)
    {
      to.Id = from.Id;
      to.BeginX = from.BeginX;
      to.BeginY = from.BeginY;
      to.VectorX = from.VectorX;
      to.VectorY = from.VectorY;
    }

    /// <summary>
    /// Returns a new instance on each get, so callers may change the result without affecting other
    /// users of Default.
    /// </summary>
    static public SectionResultSettings Default
    {
      get { return new SectionResultSettings(); }
    }
  }
  /// <summary>
  /// Selected Opening:
  /// So that the Select Operation command can store the properties needed for the Undo Redo operations
  /// </summary>
  [DataContract]
  public class SelectOpCmdProp : ISelectOpCmdProp
  {
    /// <summary>
    /// a constructor
    /// </summary>
    public SelectOpCmdProp()
    {
    }

    /// <summary>
    /// the selected opening Id
    /// </summary>
    [DataMember]
    public int ActualId { get; set; }

    /// <summary>
    /// Shows only the id, which is enough to identify the selection in undo and redo lists.
    /// </summary>
    public override string ToString()
    {
      return ActualId.ToString();
    }
  }
}
