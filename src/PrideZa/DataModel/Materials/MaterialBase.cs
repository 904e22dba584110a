namespace PrideZa.DataModel.Materials;

/// <summary>
/// A material of the model; cross-sections, plates and welds refer to it by reference.
/// </summary>
public abstract record MaterialBase : Entity
{
    public string Name { get; init; } = string.Empty;
}
