/*
 * Lists four data kinds, numbered implicitly from 0 (Bond) to 3 (StirrupsGroup).
 */
namespace SyneLin.DRDesignCalculator.Result;

public enum DataType
{
    Bond,
    BondLimit,
    TensionStiffening,
    StirrupsGroup,
}
