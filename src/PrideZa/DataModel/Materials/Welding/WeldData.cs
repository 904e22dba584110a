using PrideZa.DataModel.Common.Enums;

namespace PrideZa.DataModel.Materials.Welding;

/// <summary>
/// A weld of a connection operation: its material, size and type.
/// </summary>
public record WeldData : Entity
{
    public MaterialWelding? Material
    {
        get => GetRefNullable<MaterialWelding>(nameof(Material));
        init => SetRef(value);
    }

    public double Size { get; init; }

    public WeldType Type { get; init; }
}
