namespace PrideZa.DataModel.Common.Enums;

/// <summary>
/// The kind of a weld: the plain kinds and the fillet and butt shapes.
/// </summary>
public enum WeldType
{
    Unspecified,
    Fillet,
    Butt,
    PartialPenetration,
    DoubleFilletOrPartialPenetration,
    Encap,
    KFillet,
    KSmooth,
    KConcave,
    BWeldBeveled,
    BWeldHalfVWSided,
    BWeldDoubleVWSided,
}
