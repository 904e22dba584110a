/*
 * Holds serializable choices for checking results: the chosen result table, several integer
 * positions and identifiers, and the stiffness kind, all written and read together as data
 * members.
 */
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	[DataContractAttribute]
  public class CheckSetupData
  {
    [DataMemberAttribute]
    public TypeTable SelectedTable { get; set; }
    [DataMemberAttribute]
    public int ActualItemTable { get; set; }
    [DataMemberAttribute]
    public int CurrentExtremCaseItemData { get; set; }
    [DataMemberAttribute]
    public int ActualIdLoadCase { get; set; }
    [DataMemberAttribute]
    public int ActualItemBucklingTable { get; set; }
    [DataMemberAttribute]
    public TypeStiffness ActualStiffness { get; set; }
    /// <summary>
    /// Although marked obsolete, it keeps its data member attribute, so it is still written and
    /// read during serialization.
    /// </summary>
    [DataMemberAttribute]
    [System.Obsolete]
    public TypeBoltTable ActualBoltTable { get; set; }

    /// <summary>
    /// The data contract serializer writes these values by member name, so renaming a member breaks
    /// reading of data saved earlier.
    /// </summary>
    public enum TypeTable
      {
        Summary,
        Analysis,
        Plate,
        Bold,
        PreBold,
        Anchor,
        Weld,
        ConBlock,
        BasePlateShear,
        StiffnessBending,
        Buckling,
        StiffnessAxial,
        TotalCapacity,
        PlateDeformation,
        BoltTimber,
        FatigueWeldSection,
        FatigueSections,
        FatigueBolts,
        FatigueAnchors,
        FatigueWelds,
        PlateFire,
        BoltFire,
        WeldFire,
      }
      public enum TypeBoltTable
      {
        Bolt,
        BoltPre,
        Anchor,
      }
      public enum TypeStiffness
      {
        Bending,
        Axial,
      }

    }
}
