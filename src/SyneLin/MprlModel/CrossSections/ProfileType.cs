/*
 * Lists cross-section profile kinds, each with a fixed integer code from 1 to 21.
 */
namespace SyneLin.MprlModel.CrossSections
{
  public enum ProfileType
  {
    /// <summary>
    /// Codes start at 1, so a default value of 0 matches no named member.
    /// </summary>
    RSJ = 1,
    UB = 2,
    UC = 3,
    UKB = 4,
    UKBP = 5,
    UKC = 6,
    HD = 7,
    HD_Arcellor = 8,
    HD_Arbed = 9,
    HE = 10,
    HEA = 11,
    HEB = 12,
    HEC = 13,
    HEM = 14,
    HHD = 15,
    HL = 16,
    HL_SZS = 17,
    HP = 18,
    I = 19,
    INP = 20,
    IPE = 21,
  }
}
